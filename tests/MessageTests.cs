/*
 * Tests how Message saves and validates, both per property through its indexer and for the whole
 * object, along with CacheManager's contact-reason cache. Each test runs against the shared
 * database, which other tests may already have written to, so the tests use their own e-mail
 * addresses and names or compare counts rather than fixed totals.
 */
namespace HelloWorld.Tests
{
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using Code.DataAccess;
    using Code.Util;
    using Xunit;

    public class MessageTests : DatabaseTests
    {
        [Fact]
        public void SaveStoresAnAppreciationWhoseReasonLoadsLazily()
        {
            var message = new Message { Name = "Dan Fox", Email = "dan@example.com", ContactReasonId = 1, Subject = "Great", Message1 = "Keep on" };

            string result;
            Assert.True(message.Save(out result));
            // Save puts the generated key on the object; in this store it is read back through the
            // insert's RETURNING clause.
            Assert.NotEqual(0, message.MessageId);

            using (var dbContext = new MvcDemoEntities())
            {
                var saved = dbContext.Messages.FirstOrDefault(m => m.MessageId == message.MessageId);
                // ContactReason is not part of the query. Reading it inside the using block, while
                // the context is still open, lets it load lazily.
                Assert.Equal("I like your site", saved.ContactReason.ContactReasonText);
            }
        }

        [Theory]
        [InlineData("John", "Please enter your name and surname")]
        [InlineData("John Smith", "")]
        public void NameNeedsNameAndSurname(string name, string error)
        {
            // The indexer gives the property's error text, or an empty string when there is none.
            Assert.Equal(error, new Message { Name = name }["Name"]);
        }

        [Fact]
        public void ValidateRejectsASubjectEqualToTheMessage()
        {
            // " HELLO " differs from "Hello" only in case and surrounding spaces, yet it counts as
            // equal.
            var message = new Message { Name = "Eve Ash", Email = "eve@example.com", ContactReasonId = 1, Subject = "Hello", Message1 = " HELLO " };

            var error = message.Validate(new ValidationContext(message, null, null)).Single();

            Assert.Equal("The subject and the message can't be the same.", error.ErrorMessage);
        }

        [Fact]
        public void ValidateRejectsTheSameNameAndSubjectInAnyCase()
        {
            string result;
            new Message { Name = "Fay Gold", Email = "fay@example.com", ContactReasonId = 1, Subject = "Question", Message1 = "Why?" }.Save(out result);
            // Capitals and a trailing space in the name and a lower-case subject still make a
            // duplicate of Fay Gold's saved "Question"; a different subject passes.
            var again = new Message { Name = "FAY GOLD ", Email = "fay2@example.com", ContactReasonId = 1, Subject = "question", Message1 = "Why not?" };
            var otherSubject = new Message { Name = "Fay Gold", Email = "fay3@example.com", ContactReasonId = 1, Subject = "Answer", Message1 = "Why not?" };

            var error = again.Validate(new ValidationContext(again, null, null)).Single();

            Assert.Equal("A message with the same subject was previously saved in the DB.", error.ErrorMessage);
            Assert.Equal(new[] { "Subject" }, error.MemberNames);
            Assert.Empty(otherSubject.Validate(new ValidationContext(otherSubject, null, null)));
        }

        [Fact]
        public void ContactReasonsComeFromTheCacheOnlyWhenAsked()
        {
            var loaded = CacheManager.GetContactReasons(false).Count();
            // The row goes straight into SQLite behind the cache. If 2 reasons were loaded, the
            // cached call still gives 2 and a fresh read gives 3. The first call also refreshed
            // the cache, so the cached count equals loaded.
            Execute("INSERT INTO ContactReasons VALUES (3, 'Other')");

            Assert.Equal(loaded, CacheManager.GetContactReasons(true).Count());
            Assert.Equal(loaded + 1, CacheManager.GetContactReasons(false).Count());
        }
    }
}

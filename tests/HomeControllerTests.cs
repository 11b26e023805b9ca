/*
 * Tests HomeController against the shared database: its Index view data, the authorization filters
 * declared on the class, how ContactUs saves messages, and ValidateEmail. Parallelization is off
 * for the whole assembly, so tests run one at a time over the single database file and the ASP.NET
 * cache they all share.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace HelloWorld.Tests
{
    using System.IO;
    using System.Linq;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Routing;
    using Code.DataAccess;
    using Controllers;
    using Xunit;

    public class HomeControllerTests : DatabaseTests
    {
        [Fact]
        public void IndexShowsTheMessageAndTheId()
        {
            var result = (ViewResult)new HomeController().Index("7");

            Assert.Equal("This is a string created in the controller", result.ViewData["Message"]);
            Assert.Equal("7", result.ViewData["Id"]);
        }

        /// <summary>
        /// USER passes only if the name lookup ignores case, as the store's NOCASE comparison does.
        /// nobody has no Users row. A null name leaves the request unauthenticated.
        /// </summary>
        [Theory]
        [InlineData("admin", true)]
        [InlineData("USER", true)]
        [InlineData("nobody", false)]
        [InlineData(null, false)]
        public void OnlyUsersWithAnAllowedRoleGetIn(string userName, bool allowed)
        {
            var httpContext = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
            // With no name, no principal is set, so the filter finds HttpContext.User null and
            // refuses.
            if (userName != null)
                httpContext.User = new GenericPrincipal(new GenericIdentity(userName, "Basic"), new string[0]);
            var controller = new HomeController();
            var filterContext = new AuthorizationContext(
                new ControllerContext(new HttpContextWrapper(httpContext), new RouteData(), controller),
                new ReflectedActionDescriptor(typeof(HomeController).GetMethod("Index"), "Index", new ReflectedControllerDescriptor(typeof(HomeController))));

            // Runs only the AuthorizeAttribute filters on the controller class, inherited ones
            // included, not those on Index. A filter that refuses sets the result to
            // HttpUnauthorizedResult.
            foreach (var filter in typeof(HomeController).GetCustomAttributes(typeof(AuthorizeAttribute), true).Cast<AuthorizeAttribute>())
                filter.OnAuthorization(filterContext);

            // Allowed means no filter left a 401 result.
            Assert.Equal(allowed, !(filterContext.Result is HttpUnauthorizedResult));
        }

        [Fact]
        public void ContactUsSavesOnlyAnAppreciation()
        {
            var controller = new HomeController();

            // Reason 1 is saved with a thanks message. Reason 2 is turned away, and a new context
            // then confirms that no row was written for it.
            controller.ContactUs(new Message { Name = "Ann Lee", Email = "ann@example.com", ContactReasonId = 1, Subject = "Thanks", Message1 = "Nice site" });
            Assert.True(controller.ViewBag.SaveResult);
            Assert.Equal("Your message was saved successfully. Thank you for your appreciation!", controller.ViewBag.SaveResultMessage);

            controller.ContactUs(new Message { Name = "Bob Ray", Email = "bob@example.com", ContactReasonId = 2, Subject = "Bad", Message1 = "Bad site" });
            Assert.False(controller.ViewBag.SaveResult);
            Assert.Equal("We are sorry you were disappointed.", controller.ViewBag.SaveResultMessage);
            using (var dbContext = new MvcDemoEntities())
                Assert.False(dbContext.Messages.Any(m => m.Email == "bob@example.com"));
        }

        [Fact]
        public void ValidateEmailRejectsAnAddressAlreadyUsed()
        {
            // Only the saved row matters here, so the result text is discarded. The lookup then
            // finds the address despite its different case.
            new Message { Name = "Cy Dee", Email = "cy@example.com", ContactReasonId = 1, Subject = "Hello", Message1 = "Fine" }.Save(out _);

            Assert.Equal("This e-mail address is already used", new HomeController().ValidateEmail("CY@Example.com").Data);
            Assert.Equal(true, new HomeController().ValidateEmail("new@example.com").Data);
        }
    }
}

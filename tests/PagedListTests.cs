/*
 * Checks ToPagedList on in-memory queryables, so no database is needed. 25 items in pages of 10
 * give 3 pages.
 */
namespace HelloWorld.Tests
{
    using System.Linq;
    using Code.DataAccess.Paging;
    using Xunit;

    public class PagedListTests
    {
        [Fact]
        public void ToPagedListCountsAPartPageAndClampsThePageNumber()
        {
            var items = Enumerable.Range(1, 25).AsQueryable();

            // Page 9 is past the end and is clamped to the last page, 3, which holds the five
            // items 21 to 25. Page 0 is raised to 1.
            var lastPage = items.ToPagedList(9, 10);
            Assert.Equal(3, lastPage.TotalNumberOfPages);
            Assert.Equal(3, lastPage.CurrentPageNumber);
            Assert.Equal(new[] { 21, 22, 23, 24, 25 }, lastPage.CurrentPage);

            var firstPage = items.ToPagedList(0, 10);
            Assert.Equal(1, firstPage.CurrentPageNumber);
            Assert.Equal(Enumerable.Range(1, 10), firstPage.CurrentPage);
        }

        [Fact]
        public void ToPagedListOfAnEmptySourceIsOneEmptyPage()
        {
            // An empty source still counts as one empty page, numbered 1.
            IPagedList<int> page = Enumerable.Empty<int>().AsQueryable().ToPagedList(2, 10);

            Assert.Equal(1, page.TotalNumberOfPages);
            Assert.Equal(1, page.CurrentPageNumber);
            Assert.Empty(page.CurrentPage);
        }
    }
}

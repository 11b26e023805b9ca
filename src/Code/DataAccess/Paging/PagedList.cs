namespace HelloWorld.Code.DataAccess.Paging
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// An utility for creating paged lists populated by IQueryable instances
    /// </summary>
    public static class PagedListLinqExtentions
    {
        /// <summary>
        /// An IQueryable extension for creating paged lists
        /// </summary>
        public static PagedList<T> ToPagedList<T>(this IQueryable<T> allItems, int currentPageNumber, int pageSize)
        {
            // establish current page number
            if (currentPageNumber < 1)
                currentPageNumber = 1;

            // establish total number of pages so we can calculate skip size below
            var totalNumberOfItems = allItems.Count();
            // Ceiling division with at least one page, so an empty source still gives page 1. For
            // 25 items and pageSize 10: 25 / 10 = 2, plus 1 for the remainder, giving 3 pages. A
            // pageSize of zero throws DivideByZeroException.
            var totalNumberOfPages = totalNumberOfItems == 0 ? 1 : (totalNumberOfItems / pageSize) + (totalNumberOfItems % pageSize > 0 ? 1 : 0);
            // Clamping after counting keeps an out-of-range request on the last page instead of
            // returning an empty list.
            if (currentPageNumber > totalNumberOfPages)
                currentPageNumber = totalNumberOfPages;

            // Page 3 with pageSize 10 skips 20 items, so it holds items 21 to 30.
            var itemsToSkip = (currentPageNumber - 1) * pageSize;

            // create PagedList instance used by the View 
            var currentPage = allItems.Skip(itemsToSkip).Take(pageSize).ToList<T>();
            var onePageOfItems = new PagedList<T>(currentPage, currentPageNumber, pageSize, totalNumberOfItems);
            return onePageOfItems;
        }
    }

    /// <summary>
    /// A concrete implementation of the IPagedList interface
    /// </summary>
    public class PagedList<T> : IPagedList<T>
    {
        public int PageSize { get; private set; }
        public int TotalNumberOfItems { get; private set; }

        /// <summary>
        /// Gets the items of the current page
        /// </summary>
        public IList<T> CurrentPage { get; private set; }

        public int CurrentPageNumber { get; private set; }

        /// <summary>
        /// Computed from the stored totals with the same formula as ToPagedList, so both must
        /// change together.
        /// </summary>
        public int TotalNumberOfPages
        {
            get
            {
                return TotalNumberOfItems == 0 ? 1 : (TotalNumberOfItems / PageSize) + (TotalNumberOfItems % PageSize > 0 ? 1 : 0);
            }
        }

        public PagedList(IList<T> currentPage, int currentPageNumber, int pageSize, int totalNumberOfItems)
        {
            PageSize = pageSize;
            TotalNumberOfItems = totalNumberOfItems;
            CurrentPage = currentPage;
            CurrentPageNumber = currentPageNumber;
        }
    }
}

namespace HelloWorld.Code.DataAccess.Paging
{
    using System.Collections.Generic;

    /// <summary>
    /// One page of items together with the totals needed to page through them
    /// </summary>
    public interface IPagedList<T>
    {
        int PageSize { get; }
        int TotalNumberOfItems { get; }
        IList<T> CurrentPage { get; }
        int CurrentPageNumber { get; }
        int TotalNumberOfPages { get; }
    }
}

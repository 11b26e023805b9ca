namespace HelloWorld.Code.Util
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using DataAccess;

    /// <summary>
    /// Keeps lookup data from the database in the ASP.NET cache
    /// </summary>
    public static class CacheManager
    {
        private const string ContactReasonsKey = "ContactReasons";

        /// <summary>
        /// Reads the contact reasons from the database and refreshes the cache, unless fromCache is
        /// set and an earlier load is still cached.
        /// </summary>
        public static IEnumerable<ContactReason> GetContactReasons(bool fromCache)
        {
            var contactReasons = fromCache ? HttpRuntime.Cache[ContactReasonsKey] as List<ContactReason> : null;
            if (contactReasons == null)
            {
                using (var dbContext = new MvcDemoEntities())
                {
                    contactReasons = dbContext.ContactReasons.ToList();
                }
                HttpRuntime.Cache[ContactReasonsKey] = contactReasons;
            }
            return contactReasons;
        }
    }
}

namespace HelloWorld.Code.Security
{
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using DataAccess;

    /// <summary>
    /// Lets in only a signed-in user whose row in the Users table has one of the given roles; anyone
    /// else gets 401.
    /// </summary>
    public class UserRoleAuthorize : AuthorizeAttribute
    {
        private readonly UserRole[] _roles;

        public UserRoleAuthorize(params UserRole[] roles)
        {
            _roles = roles;
        }

        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            if (httpContext.User == null || !httpContext.User.Identity.IsAuthenticated)
                return false;

            var userName = httpContext.User.Identity.Name;
            using (var dbContext = new MvcDemoEntities())
            {
                var user = dbContext.Users.FirstOrDefault(u => u.UserName == userName);
                return user != null && _roles.Contains((UserRole)user.UserRoleId);
            }
        }
    }
}

// Stand-in for the host's sign-in (Windows sign-in under IIS), which is not rebuilt here: takes the
// account name from an HTTP Basic Authorization header, checking no password, and asks a browser for
// one on a 401. Whether that name may in is decided by UserRoleAuthorize against the Users table.
namespace HelloWorld.Stubs
{
    using System;
    using System.Security.Principal;
    using System.Text;
    using System.Web;

    public class SignInStandIn : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.AuthenticateRequest += (sender, e) =>
            {
                var header = application.Request.Headers["Authorization"];
                if (header != null && header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                {
                    var userName = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(':')[0];
                    application.Context.User = new GenericPrincipal(new GenericIdentity(userName, "Basic"), new string[0]);
                }
            };
            application.EndRequest += (sender, e) =>
            {
                if (application.Response.StatusCode == 401)
                    application.Response.AddHeader("WWW-Authenticate", "Basic realm=\"HelloWorld\"");
            };
        }

        public void Dispose()
        {
        }
    }
}

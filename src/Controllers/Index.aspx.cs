/*
 * MVC controller for the home page and the contact form, open only to the two roles listed in
 * UserRoleAuthorize. GET shows an empty Message. POST saves only when ModelState is valid and then
 * re-renders the same view, with the save result in ViewBag.
 */
using System;
using System.Web;

namespace HelloWorld.Controllers
{
    using System.Web.Mvc;

    [Code.Security.UserRoleAuthorize(Code.Security.UserRole.Administrator, Code.Security.UserRole.User)]
    public class HomeController : Controller
    {
        public ActionResult Index(string id)
        {
            ViewData["Message"] = "This is a string created in the controller";
            ViewBag.Id = id;
            return View();
        }

        [HttpGet]
        public ActionResult ContactUs()
        {
            return View(new Code.DataAccess.Message());
        }

        [HttpPost]
        public ActionResult ContactUs(Code.DataAccess.Message message)
        {
            if (ModelState.IsValid)
            {
                string resultMessage;
                // Save applies its own ContactReasonId rule, so a valid model can still return
                // false.
                ViewBag.SaveResult = message.Save(out resultMessage);
                ViewBag.SaveResultMessage = resultMessage;
            }
            return View(message);
        }

        public JsonResult ValidateEmail(string email)
        {
            string validationMessage;
            // Returns true for an unused address and the message string otherwise, which remote
            // validation shows as the error. AllowGet is needed because remote validation calls
            // this with GET.
            return Code.DataAccess.Message.EmailAlradyExists(email, out validationMessage)
                ? Json(validationMessage, JsonRequestBehavior.AllowGet)
                : Json(true, JsonRequestBehavior.AllowGet);
        }
    }
}

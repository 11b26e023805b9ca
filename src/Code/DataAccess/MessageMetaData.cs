/*
 * Holds the data-annotation rules that Message picks up through MetadataType. MVC model binding
 * checks them, together with Message.Validate, before the controller reads ModelState.
 */
namespace HelloWorld.Code.DataAccess
{
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    public class MessageMetaData
    {
        /// <summary>
        /// The 3–50 character length rule sits alongside OnNameChanging, which also requires at
        /// least two space-separated words.
        /// </summary>
        [Required(ErrorMessage = "Required")]
        [StringLength(50, MinimumLength = 3, ErrorMessage = "The name must be a string of at least 3 characters and at most 50 characters")]
        public string Name { get; set; }

        [StringLength(50, ErrorMessage = "The e-mail can't have more than 50 characters")]
        [Required(ErrorMessage = "Required")]
        [Display(Name = "E-mail")]
        [Remote("ValidateEmail", "Home")]
        [RegularExpression(@"^\w+([-+.]*[\w-]+)*@(\w+([-.]?\w+)){1,}\.\w{2,4}$", ErrorMessage = "Invalid e-mail")]
        public string Email { get; set; }

        /// <summary>
        /// Nullable with Required, so an unselected dropdown whose value is empty binds to null and
        /// fails validation.
        /// </summary>
        [Display(Name = "Contact reason")]
        [Required(ErrorMessage = "Required")]
        public int? ContactReasonId { get; set; }

        [Required(ErrorMessage = "Required")]
        [StringLength(100, ErrorMessage = "The subject must be a string with a maximum length of 100 characters")]
        public string Subject { get; set; }

        [Required(ErrorMessage = "Required")]
        [Display(Name = "Message")]
        public string Message1 { get; set; }        
    }
}

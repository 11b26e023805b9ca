/*
 * Defines the Entity Framework entity for a contact-form message, along with its own validation,
 * persistence and dropdown data. The Name setter records errors in a per-property dictionary,
 * which the IDataErrorInfo indexer reads back. Validate adds a cross-field check and a database
 * duplicate check, and the property-level annotations come from MessageMetaData through
 * MetadataType. Save and EmailAlradyExists each open their own short-lived MvcDemoEntities context
 * and dispose it before returning. ContactReasonsList builds the contact-reason dropdown from
 * CacheManager and depends on HttpContext.Current, so it needs a live request.
 */
namespace HelloWorld.Code.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Web;
    using System.Xml.Serialization;
    using System.Web.Mvc;
    using Util;

    [EdmEntityTypeAttribute(NamespaceName = "MvcDemoModel", Name = "Message")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    [MetadataType(typeof(MessageMetaData))]
    public class Message : EntityObject, IDataErrorInfo, IValidatableObject
    {
        #region Constructors

        public Message()
        {

        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Holds error text keyed by property name for the indexer. In this class only
        /// OnNameChanging adds or removes entries, so "Name" is the only key that can appear here.
        /// </summary>
        private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();

        /// <summary>
        /// Runs from the Name setter before the value is stored. Null, empty or single-word input
        /// records an error; a valid name clears it.
        /// </summary>
        private void OnNameChanging(string value)
        {
            // simulate an error
            if (string.IsNullOrEmpty(value) || value.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries).Length < 2)
                _errors["Name"] = "Please enter your name and surname";
            else
                _errors.Remove("Name");
        }

        private string _error;
        /// <summary>
        /// The setter is private, so only code inside this class can change the object-level error
        /// text.
        /// </summary>
        public string Error
        {
            get { return _error; }
            private set { _error = value; }
        }

        public string this[string columnName]
        {
            get
            {
                // Returns an empty string when there is no entry, which the IDataErrorInfo
                // contract reads as no error. For example, this["Email"] is always empty here.
                return _errors.ContainsKey(columnName) ? _errors[columnName] : string.Empty;
            }
        }

        #endregion

        #region IValidatableObject Members

        /// <summary>
        /// Iterator method, so nothing runs until the caller enumerates it. Both checks run when it
        /// is enumerated fully, and each failing check yields its own result.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Trims both values and compares ordinally, ignoring case. For example, "Hello " and
            // "hello" count as equal. This result carries no member name, so it becomes a
            // model-level error rather than one tied to a field.
            if (string.Compare(Subject.Trim(), Message1.Trim(), StringComparison.OrdinalIgnoreCase) == 0)
                yield return new ValidationResult("The subject and the message can't be the same.");

            // The context is disposed when the using block ends, which is when enumeration
            // finishes or the enumerator is disposed.
            using (var dbContext = new MvcDemoEntities())
            {
                // A match needs both the trimmed Name and the trimmed Subject to equal an existing
                // row, ignoring case. A same-subject message saved under a different name does not
                // match.
                var existingMessage = dbContext.Messages.FirstOrDefault(
                    m => string.Compare(m.Name.Trim(), Name.Trim(), StringComparison.InvariantCultureIgnoreCase) == 0
                        && string.Compare(m.Subject.Trim(), Subject.Trim(), StringComparison.InvariantCultureIgnoreCase) == 0);
                if (existingMessage != null)
                    yield return new ValidationResult("A message with the same subject was previously saved in the DB.", new[] { "Subject" });
            }
        }

        #endregion

        #region DataBinding Utilities

        public IEnumerable<SelectListItem> ContactReasonsList
        {
            get
            {
                // The "Select..." placeholder has an empty value and is selected only when
                // ContactReasonId is 0. When ContactReasonId is null, null == 0 is false, so the
                // placeholder is not marked selected. The flag passed to CacheManager is true only
                // when the current request is a POST. Union also removes duplicate items.
                return new[] { new SelectListItem
                                    { Selected = ContactReasonId == 0, Text = "Select...", Value = string.Empty } }
                            .Union(CacheManager.GetContactReasons(HttpContext.Current.Request.HttpMethod == "POST")
                            .Select(c => new SelectListItem { Selected = c.ContactReasonId == ContactReasonId, Text = c.ContactReasonText, Value = c.ContactReasonId.ToString(System.Globalization.CultureInfo.InvariantCulture) }));
            }
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Every path assigns the out message. Null or any ContactReasonId other than 1 returns
        /// false without touching the database. Any exception, including one thrown by SaveChanges,
        /// is caught and turned into a false result with a generic message.
        /// </summary>
        public bool Save(out string message)
        {
            try
            {
                using (var dbContext = new MvcDemoEntities())
                {
                    if (ContactReasonId == 1) // this is a plaintext value, but oh, well ... I insist on keeping this simple
                    {
                        // Attaches this instance to the new context in the Added state, so
                        // SaveChanges issues an insert.
                        dbContext.Messages.AddObject(this);
                        // The success text is assigned before SaveChanges. If the save throws, the
                        // catch block overwrites it, so callers never see success text alongside
                        // false.
                        message = "Your message was saved successfully. Thank you for your appreciation!";
                        dbContext.SaveChanges();
                        return true;
                    }
                    else
                    {
                        message = "We are sorry you were disappointed.";
                        return false;
                    }
                }
            }
            catch
            {
                message = "An unexpected error occured.";
                return false;
            }
        }

        /// <summary>
        /// Returns true and sets a user-facing message when any stored message has this e-mail,
        /// ignoring case. Otherwise it returns false with an empty message.
        /// HomeController.ValidateEmail uses this for remote validation.
        /// </summary>
        public static bool EmailAlradyExists(string email, out string validationMessage)
        {
            validationMessage = string.Empty;
            using (var dbContext = new MvcDemoEntities())
            {
                var emailAlreadyExists = dbContext.Messages.Any(
                    m => string.Compare(m.Email, email, StringComparison.CurrentCultureIgnoreCase) == 0);
                if (emailAlreadyExists)
                    validationMessage = "This e-mail address is already used";
                return emailAlreadyExists;
            }
        }

        #endregion

        #region Factory Method

        /// <summary>
        /// Create a new Message object.
        /// </summary>
        public static Message CreateMessage(int messageId, string name, string email, string subject, string message1)
        {
            // Name is assigned through its setter, so OnNameChanging runs here too. A single-word
            // name records an error, and a null name makes SetValidValue throw. ContactReasonId
            // stays null.
            Message message = new Message();
            message.MessageId = messageId;
            message.Name = name;
            message.Email = email;
            message.Subject = subject;
            message.Message1 = message1;
            return message;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public int MessageId
        {
            get
            {
                return _MessageId;
            }
            set
            {
                // Change notifications are raised only when the key actually changes. The other
                // scalar setters report a change even when the value is the same.
                if (_MessageId != value)
                {
                    ReportPropertyChanging("MessageId");
                    _MessageId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MessageId");
                }
            }
        }
        private int _MessageId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Runs before ReportPropertyChanging and before the store. For a null name, the
                // "Name" error is recorded first, and then SetValidValue throws because the
                // property is non-nullable.
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // The false argument marks the property as non-nullable, so a null value is
                // rejected here instead of being stored.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private string _Name;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Email
        {
            get
            {
                return _Email;
            }
            set
            {
                ReportPropertyChanging("Email");
                _Email = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Email");
            }
        }
        private string _Email;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<int> ContactReasonId
        {
            get
            {
                return _ContactReasonId;
            }
            set
            {
                ReportPropertyChanging("ContactReasonId");
                // This property is nullable, so null is accepted and stored as it is.
                _ContactReasonId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ContactReasonId");
            }
        }
        private Nullable<int> _ContactReasonId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Subject
        {
            get
            {
                return _Subject;
            }
            set
            {
                ReportPropertyChanging("Subject");
                _Subject = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Subject");
            }
        }
        private string _Subject;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Message1
        {
            get
            {
                return _Message1;
            }
            set
            {
                ReportPropertyChanging("Message1");
                _Message1 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Message1");
            }
        }
        private string _Message1;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MvcDemoModel", "FK_Messages_ContactReasons", "ContactReasons")]
        public ContactReason ContactReason
        {
            get
            {
                // Goes through the FK_Messages_ContactReasons relationship and returns the related
                // entity's Value, which can be null when nothing is loaded or related.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContactReason>("MvcDemoModel.FK_Messages_ContactReasons", "ContactReasons").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContactReason>("MvcDemoModel.FK_Messages_ContactReasons", "ContactReasons").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ContactReason> ContactReasonReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContactReason>("MvcDemoModel.FK_Messages_ContactReasons", "ContactReasons");
            }
            set
            {
                // A null assignment is ignored, so the existing reference stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContactReason>("MvcDemoModel.FK_Messages_ContactReasons", "ContactReasons", value);
                }
            }
        }

        #endregion
    }
}

/*
 * Maps the ContactReason entity of the MvcDemoModel model onto a change-tracked Entity Framework
 * object. The assembly attributes register the model's schema and the FK_Messages_ContactReasons
 * relationship, under which a message has zero or one reason and a reason has many messages. Each
 * setter writes its field between ReportPropertyChanging and ReportPropertyChanged, so the object
 * context records the change.
 */
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects.DataClasses;
using HelloWorld.Code.DataAccess;

[assembly: EdmSchemaAttribute()]
[assembly: EdmRelationshipAttribute("MvcDemoModel", "FK_Messages_ContactReasons", "ContactReasons", RelationshipMultiplicity.ZeroOrOne, typeof(ContactReason), "Messages", RelationshipMultiplicity.Many, typeof(Message), true)]

namespace HelloWorld.Code.DataAccess
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "MvcDemoModel", Name = "ContactReason")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class ContactReason : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public int ContactReasonId
        {
            get
            {
                return _ContactReasonId;
            }
            set
            {
                // Unlike the text setter, the key setter reports nothing when the new value equals
                // the old one, so assigning the same id never counts as a key change.
                if (_ContactReasonId != value)
                {
                    ReportPropertyChanging("ContactReasonId");
                    _ContactReasonId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ContactReasonId");
                }
            }
        }
        private int _ContactReasonId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string ContactReasonText
        {
            get
            {
                return _ContactReasonText;
            }
            set
            {
                // This setter reports a change on every assignment, even of an equal string.
                ReportPropertyChanging("ContactReasonText");
                // Passing false marks the text as non-nullable, so assigning null throws a
                // ConstraintException instead of storing null.
                _ContactReasonText = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ContactReasonText");
            }
        }
        private string _ContactReasonText;

        #endregion
    }
}

/*
 * Maps the UserRole rows of MvcDemoModel, each with a key and a name, as a change-tracked entity.
 * These keys line up with the Security.UserRole enum values, 1 for Administrator and 2 for User.
 */
namespace HelloWorld.Code.DataAccess
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "MvcDemoModel", Name = "UserRole")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class UserRole : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public int UserRoleId
        {
            get
            {
                return _UserRoleId;
            }
            set
            {
                if (_UserRoleId != value)
                {
                    // Only a different id is reported; an equal one changes nothing.
                    ReportPropertyChanging("UserRoleId");
                    _UserRoleId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UserRoleId");
                }
            }
        }
        private int _UserRoleId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string UserRoleName
        {
            get
            {
                return _UserRoleName;
            }
            set
            {
                ReportPropertyChanging("UserRoleName");
                // Non-nullable, so null throws, and every assignment is reported, even of an equal
                // name.
                _UserRoleName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("UserRoleName");
            }
        }
        private string _UserRoleName;

        #endregion
    }
}

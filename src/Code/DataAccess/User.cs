/*
 * Maps the User entity of MvcDemoModel: a key, a sign-in name and the id of the user's role, with
 * each setter reporting its change to the object context. UserRoleAuthorize finds a row by
 * UserName and casts its UserRoleId to the Security.UserRole enum, so these two fields decide
 * whether a signed-in user gets in.
 */
namespace HelloWorld.Code.DataAccess
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "MvcDemoModel", Name = "User")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class User : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public int UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                // An equal id reports no change, so re-assigning the current key is harmless.
                if (_UserId != value)
                {
                    ReportPropertyChanging("UserId");
                    _UserId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UserId");
                }
            }
        }
        private int _UserId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                // UserRoleAuthorize compares this value with the signed-in identity's name.
                ReportPropertyChanging("UserName");
                // Non-nullable: assigning null throws a ConstraintException.
                _UserName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("UserName");
            }
        }
        private string _UserName;


        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int UserRoleId
        {
            get
            {
                return _UserRoleId;
            }
            set
            {
                // This value is not a key, but its setter still skips the change reports when the
                // value is unchanged.
                if (_UserRoleId != value)
                {
                    ReportPropertyChanging("UserRoleId");
                    _UserRoleId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UserRoleId");
                }
            }
        }
        /// <summary>
        /// Cast straight to Security.UserRole, so an id with no enum member, such as 3, matches no
        /// allowed role.
        /// </summary>
        private int _UserRoleId;

        #endregion
    }
}

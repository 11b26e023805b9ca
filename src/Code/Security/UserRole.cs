namespace HelloWorld.Code.Security
{
    /// <summary>
    /// The roles a user can have; each value is the UserRoleId of its row in the UserRoles table.
    /// </summary>
    public enum UserRole
    {
        Administrator = 1,
        User = 2
    }
}

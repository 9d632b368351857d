namespace galvotor.Common.Objects.Profile
{
    public enum ProfileManagerTypeEnum
    {
        /// <summary>
        /// System is zero, so it is the default value.
        /// </summary>
        System,
        User,
        /// <summary>
        /// Another name of User: profiles the user manages.
        /// </summary>
        UserManaged = User,
    }
}

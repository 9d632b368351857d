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
        /// <summary>
        /// The names the profile managers use: a manager without an editor is custom (user
        /// managed), one with an editor is a default (system) manager.
        /// </summary>
        Custom = User,
        Default = System,
    }
}

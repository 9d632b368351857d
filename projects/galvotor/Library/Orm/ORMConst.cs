namespace galvotor.Library.Orm
{
    public static class ORMConst
    {
        /// <summary>
        /// Id of the version row (table DBVersion) of an account database.
        /// </summary>
        public const string DATABASE_VERSION_ID = "Account";
    }
}

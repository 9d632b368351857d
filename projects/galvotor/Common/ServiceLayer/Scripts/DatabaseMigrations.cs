namespace galvotor.Common.ServiceLayer.Scripts
{
    /// <summary>
    /// The numbered migration scripts of the account database. Its tables and columns come from
    /// the entity classes (AccountService.UpgradeDatabaseSchema creates them before the steps
    /// run), so no step has anything left to change: each is a statement that changes nothing
    /// (the database driver runs no empty script), and the step only moves the stored version on.
    /// </summary>
    internal static class DatabaseMigrations
    {
        private const string NoChange = "SELECT 1;";

        internal static string AccountMigration0 => NoChange;

        internal static string AccountMigration1 => NoChange;

        internal static string AccountMigration2 => NoChange;

        internal static string AccountMigration3 => NoChange;

        internal static string AccountMigration4 => NoChange;

        internal static string AccountMigration5 => NoChange;

        internal static string AccountMigration6 => NoChange;

        internal static string AccountMigration7 => NoChange;

        internal static string AccountMigration8 => NoChange;

        internal static string AccountMigration9 => NoChange;

        internal static string AccountMigration10 => NoChange;

        internal static string AccountMigration11 => NoChange;

        internal static string AccountMigration12 => NoChange;

        internal static string AccountMigration13 => NoChange;

        internal static string AccountMigration14 => NoChange;

        internal static string AccountMigration15 => NoChange;

        internal static string AccountMigration16 => NoChange;

        internal static string AccountMigration17 => NoChange;

        internal static string AccountMigration18 => NoChange;

        internal static string AccountMigration19 => NoChange;

        internal static string AccountMigration20 => NoChange;

        internal static string AccountMigration21 => NoChange;

        internal static string AccountMigration22 => NoChange;

        internal static string AccountMigration23 => NoChange;

        internal static string AccountMigration24 => NoChange;

        internal static string AccountMigration26 => NoChange;

        internal static string AccountMigration27 => NoChange;

        internal static string AccountMigration28 => NoChange;

        internal static string AccountMigration29 => NoChange;

        internal static string AccountMigration30 => NoChange;

        internal static string AccountMigration31 => NoChange;

        internal static string AccountMigration32 => NoChange;

        internal static string AccountMigration33 => NoChange;

        internal static string AccountMigration34 => NoChange;

        internal static string AccountMigration35 => NoChange;

        internal static string AccountMigration36 => NoChange;

        internal static string AccountMigration37 => NoChange;
    }
}

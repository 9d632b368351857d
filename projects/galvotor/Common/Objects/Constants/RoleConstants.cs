/*
 * Defines two role names as string constants, holding their exact display text.
 */
namespace galvotor.Common.Objects.Constants
{
    public static class RoleConstants
    {
        public const string RoleContractAdministrator = "Contract Administrator";
        public const string RoleContractOperationalUser = "Operational User";
    }
}

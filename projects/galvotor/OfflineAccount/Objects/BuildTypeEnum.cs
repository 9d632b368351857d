/*
 * Distinguishes production builds (value 0) from test builds (value 1).
 */
namespace galvotor.OfflineAccount.Objects
{
    public enum BuildTypeEnum
    {
        Production,
        Test
    }
}

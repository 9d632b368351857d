/*
 * Two collating sequence choices for the connection settings below.
 */
namespace galvotor.Library.DataProviders.VisualFoxPro.Objects
{
    public enum CollatingSequenceType
    {
        machine = 0,
        general = 1,
    }
}

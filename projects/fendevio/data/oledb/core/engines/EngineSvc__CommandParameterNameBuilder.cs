/*
 * Builds parameter names from an ordinal or a name, and placeholders from an ordinal.
 */
namespace fendevio.data.oledb.core.engines
{
    interface EngineSvc__CommandParameterNameBuilder: EngineSvc
    {
        string GetParameterName(int parameterOrdinal);
        string GetParameterName(string parameterName);
        string GetParameterPlaceholder(int parameterOrdinal);
    }
}

/*
 * Parses and formats a type location string of the form "number:data", where the number is an
 * OrmTypeLoadMethod value. A string with no colon is read as a fully qualified type name. Any
 * other form that yields no defined method throws. ToString writes the same "number:data" form
 * that the public constructor reads.
 */
using galvotor.Library.Orm.TypeLoader;
using System;

internal sealed class TypeLoadKey  
{
    private OrmTypeLoadMethod type;
    private string? loadData;

    internal TypeLoadKey(string locationString)
    {
        SetData(locationString);
    }
    private TypeLoadKey(OrmTypeLoadMethod oTLM, string? loadData)
    {
        this.type = oTLM;
        this.loadData = loadData;
    }

    public OrmTypeLoadMethod GetLoadMethod() => type;
    public string? GetName() => loadData;

    private void SetData (string locationString)
    {
        // check for enum
        var lidx = locationString.IndexOf(':');

        // Set as unknown
        OrmTypeLoadMethod type = OrmTypeLoadMethod.Unknown;
        string? loadData = null;  
        // With no colon, the whole untrimmed string becomes the name.
        if (lidx < 0)
        {
            // fallback, OrmTypeName, as all type locations had that before
            type = OrmTypeLoadMethod.FullyQualifiedTypeName;
            loadData = locationString;
        }
        // lidx = 0 would be an invalid filename, as starting with :
        else if (lidx > 0 && locationString.Length > lidx + 1)
        {
            var pre = locationString.Substring(0, lidx).Trim();

            int preNum = -1;
            if (int.TryParse(pre, out preNum))
            {
                // A number that is not a defined member falls through to the Unknown check.
                if (Enum.IsDefined(typeof(OrmTypeLoadMethod), preNum))
                {
                    type = (OrmTypeLoadMethod)preNum;
                    loadData = locationString.Substring(lidx + 1).Trim();
                }
            }
        }
        // A prefix equal to Unknown's own value is also rejected here.
        if (type == OrmTypeLoadMethod.Unknown) throw new Exception("Invalid load location.");
        this.type = type;
        this.loadData = loadData;
    }

    public override string ToString()
    {
        return $"{(int)type}:{loadData}";
    }

    internal static TypeLoadKey ForOrmTypeName(string ormTypeName) => new TypeLoadKey(OrmTypeLoadMethod.OrmTypeName, ormTypeName);
    internal static TypeLoadKey ForFullyQualifiedName(string fqtn) => new TypeLoadKey(OrmTypeLoadMethod.FullyQualifiedTypeName, fqtn);


}

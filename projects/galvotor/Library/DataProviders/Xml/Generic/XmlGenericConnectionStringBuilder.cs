/*
 * Specializes the base connection string builder for XmlGenericConnectionObject, adding no
 * members.
 */
namespace galvotor.Library.DataProviders.Xml.Generic
{
	public class XmlGenericConnectionStringBuilder : galvotor.Library.DataProviders.Base.BaseDbConnectionStringBuilder<XmlGenericConnectionObject>
    {
    }
}

/*
 * Declares a store that returns a list of samples for a connection object.
 */
using System.Collections.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Objects;

namespace galvotor.Library.DataProviders.Xml.Generic.Interfaces
{
	public interface ISampleStoreBase
	{
		List<Sample> GetSamples(XmlGenericConnectionObject connectionObject);
    }
}

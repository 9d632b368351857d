/*
 * Serves engine services from a local dictionary keyed by GUID and falls back to an optional base
 * provider. Layered providers can then add or override services while inheriting the rest.
 */
using System.Collections.Generic;


namespace fendevio.data.oledb.core.engines.std_impl
{

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591



internal sealed class StdImpl_EngineSvcProvider: EngineSvcProvider
{
private readonly EngineSvcProvider m_BaseProvider;

public StdImpl_EngineSvcProvider(EngineSvcProvider BaseProvider)
    { m_BaseProvider = BaseProvider; }


private readonly Dictionary<System.Guid, EngineSvc>
    m_Svcs = new Dictionary<System.Guid, EngineSvc>();

/// <summary>
/// Dictionary.Add throws ArgumentException if the ID is already registered at this level. An ID
/// held only by the base provider can still be registered here, and the local entry then shadows
/// it.
/// </summary>
public void RegSvc(System.Guid SvcID, EngineSvc Svc)
    { m_Svcs.Add(SvcID, Svc); return; }

public EngineSvc? QuerySvc(System.Guid SvcID)
{
Dictionary<System.Guid, EngineSvc>.Enumerator e = m_Svcs.GetEnumerator();
while (e.MoveNext() != false)
    if (e.Current.Key == SvcID)
	return e.Current.Value;

var base_provider = m_BaseProvider;
if (base_provider != null)
	return base_provider.QuerySvc(SvcID);

return null;
}
}//end class


}//end namespace

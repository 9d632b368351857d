/*
 * Post makes the dossier loader send POST; any other value sends GET.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Octopus
{
	public enum OctopusRequestType
	{
		Get,
        Post,
    }
}

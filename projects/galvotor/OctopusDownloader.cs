/*
 * Reads the source's command text into an Octopus download definition and its connection object
 * into the url, user, password and software house id. It takes one response from a fresh
 * enumerator over the loader and writes it through the source's file definition. The loader field
 * outlives each call, so its page counter carries from one Download to the next.
 */
using System;
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Octopus;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Octopus;

/// <summary>
/// Fetches Octopus data one response per Download call through the dossier loader, which keeps the
/// page count between calls.
/// </summary>
internal sealed class OctopusDownloader : XmlDownloaderBase
{
    private OctopusDossierLoader loader = new OctopusDossierLoader();

    public override Type GetDefinitionType()
    {
        return typeof(OctopusDownloadDefinition);
    }

    public override bool Download(IDefinitionSource source)
    {
        return FetchFile(source);
    }

    private bool FetchFile(IDefinitionSource source)
    {
        bool res = false;
        // Read before the fetch, so the file is numbered by the page count the previous call left;
        // with page 3 and resource Orders the file is Orders_3.json.
        fileSequence = loader.currentPage;

        var command = XmlHelper.DeserializeFromString<XmlGenericCommand>(source.GetCommandText());
        var downloadDefinition = XmlHelper.DeserializeFromString<OctopusDownloadDefinition>(command.DownloadDefinition);

        var config = new OctopusConfig();
        config.WebserviceUrl = source.GetConnectionObject().Octopus_WebserviceUrl;
        config.User = source.GetConnectionObject().Octopus_UserName;
        config.Password = source.GetConnectionObject().Octopus_Password;
        // UseGalvotor is the only software house account.
        if (source.GetConnectionObject().Octopus_SoftwareHouseAccount == XmlGenericConnectionObject.OctopusSoftwareHouseAccountEnum.UseGalvotor)
        {
            // Any other account choice leaves the software house id unset.
            config.SoftwareHouseUuid = OctopusConfig.SoftwareHouseUuid_Galvotor;
        }

        fileName = downloadDefinition.ResourceName + "_" + fileSequence.ToString() + ".json";

        ReportAction(fileName);
        results = loader.Enumerate(config, downloadDefinition, OnPageDownloaded, source).GetEnumerator();
        WaitBetweenRequests(fileName);
        // Only the first response is taken; when there is none, nothing is processed and Download
        // returns false.
        res = results.MoveNext();
        WaitForRateGate(fileName);

        if (res)
        {
            res = RestHelper.ProcessResultContentForXmlFile(source.GetFileDefinition(), results.Current);
        }

        return res;
    }

    /// <summary>
    /// Called by the loader after each request, so every request waits on the rate gate.
    /// </summary>
    private void OnPageDownloaded()
    {
        WaitForRateGate(fileName);
    }
}

/*
 * Downloads Simplicate data in a single request. On the first Download call it builds the service
 * URL from the connection's base URL and the operation, fetches the data with the API key and
 * secret through SimplicateServiceHelper, and passes the result to XML file processing. Every
 * later call returns false without a request.
 */
using System;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Simplicate;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Simplicate;
using galvotor.Library.Logging;

internal sealed class SimplicateDownloader : XmlDownloaderBase
{
    public override Type GetDefinitionType()
    {
        return typeof(SimplicateDownloadDefinition);
    }

    public override bool Download(IDefinitionSource source)
    {
        if (alreadyProcessed == false)
        {
            bool res = false;
            var helper = new SimplicateServiceHelper();

            string result = string.Empty;

            var command = XmlHelper.DeserializeFromString<XmlGenericCommand>(source.GetCommandText());
            var downloadDefinition = XmlHelper.DeserializeFromString<SimplicateDownloadDefinition>(command.DownloadDefinition);

            var config = new SimplicateConfig();
            // Trailing slashes are trimmed before one slash is added, so "base/" and "base" with
            // operation "projects" both give "base/projects".
            config.ServiceUrl = source.GetConnectionObject().Simplicate_ServiceUrl.TrimEnd('/') + @"/" + downloadDefinition.Operation;
            config.ApiKey = source.GetConnectionObject().Simplicate_ApiKey;
            config.ApiSecret = source.GetConnectionObject().Simplicate_ApiSecret;

            Logger.Instance.Info("Webservice URL: " + config.ServiceUrl);

            result = helper.GetData(config);
            res = RestHelper.ProcessResultContentForXmlFile(source.GetFileDefinition(), result);

            alreadyProcessed = true;
            return res;
        }
        else
        {
            return false;
        }
    }
}

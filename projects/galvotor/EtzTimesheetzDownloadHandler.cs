/*
 * Downloads data from a token-protected REST service for one file definition. Download copies the
 * connection's token settings into a config and fetches a token. It then uses that token to call
 * the service and passes the JSON reply to RestHelper for the file definition. The
 * alreadyProcessed flag makes later calls return false without another request once a download has
 * finished.
 */
using System;
using System.Linq;

using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.EtzTimesheetz;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.EtzTimesheetz;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using galvotor.Library.Logging;

internal sealed class EtzTimesheetzDownloadHandler : XmlDownloaderBase
{
	public override Type GetDefinitionType()
	{
		return typeof(EtzTimesheetzDownloadDefinition);
	}

	public override bool Download(IDefinitionSource command)
	{
		bool fileProcessed = false;

		if (!alreadyProcessed)
		{
			string jsonData = string.Empty;

			var xmlCommand = new XmlGenericCommand();
			// The command text is XML whose DownloadDefinition holds a second XML document, so it
			// is deserialized twice to reach the resource and operation names.
			var downloadDefinition = XmlHelper.DeserializeFromString<EtzTimesheetzDownloadDefinition>(XmlHelper.DeserializeFromString<XmlGenericCommand>(command.GetCommandText()).DownloadDefinition);

			//Build and execute request
			var helper = new EtzTimeSheetzServiceHelper();
			var config = new EtzTimesheetzConfig();
			config.TokenUrl = command.GetConnectionObject().EtzTimesheetz_Token_Url;
			config.ClientId = command.GetConnectionObject().EtzTimesheetz_Token_ClientId;
			config.ClientSecret = command.GetConnectionObject().EtzTimesheetz_Token_ClientSecret;
			config.GrantType = command.GetConnectionObject().EtzTimesheetz_Token_GrantType;
			config.Username = command.GetConnectionObject().EtzTimesheetz_Token_UserName;
			config.Password = command.GetConnectionObject().EtzTimesheetz_Token_Password;
			// Trailing slashes are trimmed so the join yields exactly one slash: a base ending
			// "api//" with resource "Orders" and operation "List" becomes "api/Orders/List".
			config.ServiceUrl = command.GetConnectionObject().EtzTimesheetz_ServiceUrl.TrimEnd('/') + "/" + downloadDefinition.ResourceName + "/" + downloadDefinition.OperationName;

			Logger.Instance.Info("Retrieving security token...");
			var token = helper.GetToken(config);
			if(token.valid == true)
			{
				Logger.Instance.Info("Retrieving data from service: " + config.ServiceUrl);
				jsonData = helper.GetData(config, token);
				fileProcessed = RestHelper.ProcessResultContentForXmlFile(command.GetFileDefinition(), jsonData);
			}
			else
			{
				// Throwing here skips setting the flag below, so a later call tries again.
				throw new System.Exception("Retrieving security token failed!");
			}
			alreadyProcessed = true;
		}
		return fileProcessed;
	}
}

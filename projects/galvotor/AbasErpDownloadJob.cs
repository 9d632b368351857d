/*
 * Downloads records from an Abas ERP web service and rewrites them as JSON for the XML file
 * pipeline. Download first builds a map from each configured field's last path segment to its path
 * type. DownloadFile then builds the request config and, unless the operation replaces the URL,
 * appends that field list to the resource URL. It pulls the first result from PagedDownloader and
 * hands the converted content to RestHelper. ConvertResponse keeps only fields named in the map,
 * so Download must run before DownloadFile and ConvertResponse can give correct results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using galvotor.Library.DataReaders.Xml.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Modes.AbasErp;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.AbasErp;
using static galvotor.Library.DataProviders.Xml.Generic.Webservices.AbasErp.AbasErpObjects;

internal sealed class AbasErpDownloadJob : XmlDownloaderBase
{
    private PagedDownloader downloader = new PagedDownloader();

    /// <summary>
    /// Keyed by the field name as the service returns it; ConvertResponse uses it both as a filter
    /// and to decide whether a name gets attribute treatment.
    /// </summary>
    private Dictionary<string, XmlFieldDefinition.XmlFieldPathTypeEnum> fieldPathTypes = new Dictionary<string, XmlFieldDefinition.XmlFieldPathTypeEnum>();

    public override Type GetDefinitionType() =>
        typeof(AbasErpDownloadDefinition);

    public override bool Download(IDefinitionSource connectionData)
    {
        // Rebuilt on every call so names from a previous definition cannot leak into this
        // download.
        fieldPathTypes = new Dictionary<string, XmlFieldDefinition.XmlFieldPathTypeEnum>();
        foreach (XmlFieldDefinition field in connectionData.GetFileDefinition().Fields)
        {
            // Takes the text after the last '/', e.g. "items/item/@^id" gives "@^id"; a path with
            // no '/' yields the whole path because LastIndexOf returns -1.
            string fieldName = field.SourceXPath.Substring(field.SourceXPath.LastIndexOf('/') + 1);
            XmlFieldDefinition.XmlFieldPathTypeEnum pathType = field.SourcePathType;
            // When two fields end in the same segment, the first one's path type wins; calling Add
            // without this check would throw on the duplicate key.
            if (!fieldPathTypes.ContainsKey(fieldName))
            {
                fieldPathTypes.Add(fieldName, pathType);
            }
        }

        return DownloadFile(connectionData);
    }

    private bool DownloadFile(IDefinitionSource connectionData)
    {
        bool returnValue = false;
        fileSequence = downloader.PageSize;
        fileName = connectionData.GetFileDefinition().SourceFile + ".xml";
        // The command text is serialized XML whose DownloadDefinition property is itself a
        // serialized definition, hence the two deserialization steps.
        AbasErpDownloadDefinition downloadDefinition = XmlHelper.DeserializeFromString<AbasErpDownloadDefinition>(XmlHelper.DeserializeFromString<XmlGenericCommand>(connectionData.GetCommandText()).DownloadDefinition);

        // Runs before the config is built because that step uses Operation, and this check throws
        // when Operation is blank.
        CheckDownloadDefinitionAndSetFileTypeToTextIfNeeded(connectionData, downloadDefinition);

        AbasErpConfig config = new AbasErpConfig
        {
            ApiURL = connectionData.GetConnectionObject().AbasErp_WebserviceUrl,
            UserName = connectionData.GetConnectionObject().AbasErp_UserName,
            Password = connectionData.GetConnectionObject().AbasErp_Password,
            Filter = downloadDefinition.Filters,
            ResourceUrl = RestHelper.CreateResourceUrl(connectionData.GetConnectionObject().AbasErp_WebserviceUrl, downloadDefinition.Operation)
        };
        // When Operation starts with this prefix, it is used as the complete resource URL and no
        // field list is appended.
        if (downloadDefinition.Operation.StartsWith(StringResources.GetString(-373312839)))
        {
            config.ResourceUrl = downloadDefinition.Operation;
        }
        else
        {
            string separator = string.Empty;
            // Joins the map keys in the order they were first added, so the field list follows the
            // order of the file definition.
            string fieldList = string.Join(StringResources.GetString(-373312853), fieldPathTypes.Keys);
            // The separator depends on how the operation ends, so the field list attaches
            // correctly whether or not the operation already ends in a delimiter.
            if (downloadDefinition.Operation.EndsWith(StringResources.GetString(-373312941)) || downloadDefinition.Operation.EndsWith(StringResources.GetString(-373312960)))
            {
                separator = StringResources.GetString(-373312909);
            }
            else
            {
                separator = StringResources.GetString(-373312915);
            }
            config.ResourceUrl = config.ResourceUrl + separator + fieldList;
        }

        // Replaces the name set above; the sequence number in it is the pager's page size, not a
        // running count.
        fileName = downloadDefinition.Operation + "_" + fileSequence.ToString() + downloadDefinition.GetFileExtension();
        ReportAction(downloader?.Counters?.PagingTitle() + fileName);
        results = downloader.EnumerateDownloads(config, downloadDefinition.DownloadType, increaseProgress, downloadDefinition.UsePaging, downloadDefinition.PageSize, connectionData).GetEnumerator();
        ReportAction(downloader?.Counters?.PagingTitle() + fileName);
        WaitBetweenRequests(downloader?.Counters?.PagingTitle() + fileName);
        // Only the first result is read here; false means the service returned nothing and no file
        // content is processed.
        returnValue = results.MoveNext();
        WaitForRateGate(downloader?.Counters?.PagingTitle() + fileName);
        if (returnValue)
        {
            string content = ConvertResponse(results.Current);
            returnValue = RestHelper.ProcessResultContentForXmlFile(connectionData.GetFileDefinition(), content);
        }

        return returnValue;
    }

    /// <summary>
    /// Every null step in the response chain falls back to an empty sequence, so a response without
    /// content or data serializes as an empty dataObjects list instead of throwing.
    /// </summary>
    private string ConvertResponse(string response)
    {
        string fieldName;
        AbasErpDownloadDefinition.ContentData contentData = new AbasErpDownloadDefinition.ContentData();
        AbasErpDownloadDefinition.DataObject newDataObject;
        foreach (AbasErpDataObject dataObject in JsonConvert.DeserializeObject<AbasErpResponse>(response)?.content?.data?.erpDataObjects ?? Enumerable.Empty<AbasErpDataObject>())
        {
            newDataObject = new AbasErpDownloadDefinition.DataObject();
            List<AbasErpField> fields = dataObject?.head?.fields;

            foreach (AbasErpField field in fields ?? new List<AbasErpField>())
            {
                fieldName = field.name;
                // Response fields must match a key exactly; fields the definition does not name
                // are dropped.
                if (fieldPathTypes.ContainsKey(fieldName))
                {
                    if (fieldPathTypes[fieldName] == XmlFieldDefinition.XmlFieldPathTypeEnum.Attribute)
                    {
                        // Only attribute fields get '^' replaced, e.g. "@^code" becomes "@_code"
                        // here and then "_code" once the '@' is stripped.
                        fieldName = fieldName.Replace('^', '_');
                    }
                    newDataObject.dataObject.Add(CreateField(fieldName.Replace("@", ""), field.value));
                }
            }

            // Added even when no field matched, so each ERP object still produces one, possibly
            // empty, entry.
            contentData.dataObjects.Add(newDataObject);
        }
        // Every '@' is removed from the field names above; the field values keep theirs.
        return JsonConvert.SerializeObject(contentData).ToString();
    }

    /// <summary>
    /// Wraps one name/value pair as a single-property JSON object, which is how each field appears
    /// in the output list.
    /// </summary>
    private JObject CreateField(string name, string value)
    {
        return new JObject
        {
            { name, value }
        };
    }

    /// <summary>
    /// Throws on a blank Operation; for Post downloads it also switches the file definition to Text
    /// before any content is processed.
    /// </summary>
    private void CheckDownloadDefinitionAndSetFileTypeToTextIfNeeded(
        IDefinitionSource connectionData,
        AbasErpDownloadDefinition downloadDefinition)
    {
        if (string.IsNullOrWhiteSpace(downloadDefinition.Operation))
        {
            throw new Exception(StringResources.GetString(-373312974));
        }

        if (downloadDefinition.DownloadType == AbasErpDownloadType.Post)
        {
            connectionData.GetFileDefinition().FileType = XmlFileDefinition.XmlFileTypeEnum.Text;
        }
    }

    /// <summary>
    /// Passed to the pager as its progress callback, so each progress step waits on the rate gate.
    /// </summary>
    private void increaseProgress()
    {
        WaitForRateGate(fileName);
    }
}

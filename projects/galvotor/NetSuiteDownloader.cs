/*
 * Runs a SOAP request once, then on each call writes the next returned document to the reader's
 * source file. The first Download call builds token-based account info from the connection object,
 * turns the command's download definition into a SoapRequest and starts an enumeration of
 * responses. The helper, the definition and the enumerator are kept in fields. Every call, the
 * first included, advances that enumerator by one item, so successive calls walk through the
 * responses in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Netsuite;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.NetSuite;

internal sealed class NetSuiteDownloader : XmlDownloaderBase
{

    /// <summary>
    /// Counts Download calls; the first call makes it 1, so file sequences start at 1.
    /// </summary>
    private int counter;
    private NetsuiteServiceHelper m_NetsuiteServiceHelper;
    private NetsuiteServiceHelperHttpRequest m_HttpRequest;

    public NetSuiteDownloader() : base() { }

    private NetsuiteDownloadDefinition m_CommandDefinition;
    private IEnumerator<string> rolling;

    public override Type GetDefinitionType() => typeof(NetsuiteDownloadDefinition);
    public override bool Download(IDefinitionSource reader)
    {
        counter++;
        fileSequence = counter;

        // Setup happens only on the first call; later calls skip it and continue the same
        // enumeration, so the command and connection values read then stay in force.
        if (m_NetsuiteServiceHelper == null)
        {
            m_HttpRequest = new NetsuiteServiceHelperHttpRequest();

            m_NetsuiteServiceHelper = new NetsuiteServiceHelper();

            NetsuiteServiceHelperHttpRequest.NetsuiteTokenBasedAccountInfo m_NetsuiteTokenBasedAccountInfo = new NetsuiteServiceHelperHttpRequest.NetsuiteTokenBasedAccountInfo();

            m_NetsuiteTokenBasedAccountInfo.account = reader.GetConnectionObject().Netsuite_Account;
            m_NetsuiteTokenBasedAccountInfo.consumerKey = reader.GetConnectionObject().Netsuite_ConsumerKey;
            m_NetsuiteTokenBasedAccountInfo.consumerSecret = reader.GetConnectionObject().Netsuite_ConsumerSecret;
            m_NetsuiteTokenBasedAccountInfo.token = reader.GetConnectionObject().Netsuite_TokenId;
            m_NetsuiteTokenBasedAccountInfo.tokenSecret = reader.GetConnectionObject().Netsuite_TokenSecret;
            m_NetsuiteTokenBasedAccountInfo.signatureMethod = reader.GetConnectionObject().Netsuite_SignatureMethod.Value;


            XmlGenericCommand command = XmlHelper.DeserializeFromString<XmlGenericCommand>(reader.GetCommandText());

            NetsuiteDownloadDefinition d = XmlHelper.DeserializeFromString<NetsuiteDownloadDefinition>(command.DownloadDefinition);


            m_CommandDefinition = d;

            SoapRequest soapRequest = new SoapRequest();

            soapRequest.RequestBody = d.RequestBody;

            soapRequest.SoapAction = d.Operation;

            // Only an operation spelled exactly "Search" (ordinal, case-sensitive comparison)
            // marks the request as a search.
            if (soapRequest.SoapAction == "Search")
            {
                soapRequest.IsSearch = true;
            }

            soapRequest.FileTitle = $"Results";

            soapRequest.FileTitle = reader.GetConnectionObject().File + ".Results";

            rolling = m_NetsuiteServiceHelper.ExecuteWebRequests_v2020_2(m_HttpRequest,
                 m_NetsuiteTokenBasedAccountInfo, soapRequest, false, reader.GetConnectionObject().Netsuite_ServiceUrl).GetEnumerator();
        }

        // With a file title "Sales" on the third call, this gives "Sales-3".
        fileName = m_CommandDefinition.FileTitle + "-" + fileSequence.ToString();
        ReportAction(fileName ?? string.Empty);
        WaitBetweenRequests(fileName);


        // Returns false once the enumeration has no more responses.
        bool Downloaded = rolling.MoveNext();//Get first part!
        WaitForRateGate(fileName);

        if (Downloaded)
        {
            // Each response overwrites the source file instead of appending, so the file holds
            // only the latest one.
            File.WriteAllText(reader.GetFileDefinition().SourceFile, rolling.Current);

            // When the response contains basic search rows, one resource string in the search path
            // list is replaced by another; the change stays on the shared file definition for
            // later calls.
            if (rolling.Current.Contains("<SearchRowBasic "))
            {
                reader.GetFileDefinition().SearchPathList = reader.GetFileDefinition().SearchPathList.Replace(StringResources.GetString(-373311519),
                    StringResources.GetString(-373311609));
            }
        }

        return Downloaded;

    }
}

/*
 * Wraps a SOAP client for the WingsWeb service. InitWebservice builds a transport-secured binding
 * from a WebserviceContext, and Login then stores the integer session handle that every later call
 * passes back. An SQL statement travels as an XML request, Base64-encoded and sent through
 * SendWAIFile; the result file is then fetched with GetSQLResult and decoded the same way. Service
 * failures become exceptions whose text includes the server's own error, fetched through
 * GetErrorAsERR. Calls must run in the order InitWebservice, Login, work calls, Logout.
 */
using System;
using System.IO;
using System.ServiceModel;
using galvotor.Library.Webservices;
using galvotor.Webservices.WingsCloud.WingsWeb.WingsCloudWingsWebSoap;
using System.Xml;
using System.Text;

namespace galvotor.Webservices.WingsCloud.WingsWeb
{
    /// <summary>
    /// General functions for the WCF clients.
    /// These functions take care of various issues such as building the connection as well as setting the context of the calls.
    /// </summary>
    public class ServiceHelper
    {
        #region Private properties
        private string m_urlService;
        private string m_appName;
        /// <summary>
        /// The folder and switch for saving a copy of each generated request XML; only
        /// SendWAIFile_SqlSqlStatement reads them.
        /// </summary>
        private string m_exportLocationResponses;
        private bool m_writeResponsesToDisk;
        /// <summary>
        /// Session handle returned by Login; 0 means no open session, which Logout and KeepAlive
        /// treat as nothing to do.
        /// </summary>
        private int m_handle;
        private WebserviceContext m_WingsWebWebserviceContext;
        private WingsWebClient m_client;
        #endregion

        public ServiceHelper()
        {
            
        }

        #region Public Properties



        public WingsWebClient Client
        {
            get { return m_client; }
        }
        #endregion

        /// <param name="webserviceContext"> WingsWeb webservice context</param>
        public void InitWebservice(WebserviceContext webserviceContext, bool enableWriteResponsesToDisk, string exportLocationResponses)
        {
            m_WingsWebWebserviceContext = webserviceContext;
            m_writeResponsesToDisk = enableWriteResponsesToDisk;
            m_exportLocationResponses = exportLocationResponses;
            m_urlService = webserviceContext.Url;
            // This must run before any other member, since Client stays null until it is assigned
            // here.
            m_client = InitWebService();
        }

        private bool IsMockEnabled()
        {
            return false;
        }

        private WingsWebClient InitWebService()
        {
            // Transport security means the context URL must use HTTPS; the one-hour timeouts and
            // int.MaxValue size limits let large result files arrive in a single response.
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            binding.Name = "SoapClient";
            binding.SendTimeout = new TimeSpan(1, 0, 0);
            binding.ReceiveTimeout = new TimeSpan(1, 0, 0);
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            EndpointAddress endpointAddress = new EndpointAddress(m_urlService);
            WingsWebClient client = new WingsWebClient(binding, endpointAddress);
            // Proxy settings come from the same context and are applied before the client is first
            // used.
            m_WingsWebWebserviceContext.Proxy.SetProxySettings<IWingsWeb>(client);
            return client;
        }

        public bool Close()
        {
            // Only the reference is dropped; any member that reads Client afterwards fails until
            // InitWebservice runs again.
            m_client = null;
            return true;
        }

        /// <returns>The current session handle</returns>
        public string Handle
        {
            get
            {
                // Exposed as text, so "0" means no session is open.
                return m_handle.ToString();
            }
        }

        public WebserviceResponse Login(string userName, string password)
        {

            WebserviceResponse webserviceResponse = new WebserviceResponse();
            if (!IsMockEnabled())
            {
                try
                {
                    m_handle = Client.Login(userName, password);
                    webserviceResponse.Status = WebserviceResponseStatus.Success;
                }
                catch (Exception ex)
                {
                    webserviceResponse.Severity = galvotor.Library.BaseObjects.SeverityEnum.Error;
                    webserviceResponse.Status = WebserviceResponseStatus.Error;
                    webserviceResponse.ErrorMessage = "Error during login: " + ex.Message;
                    // On failure the filled response object is not returned; callers get an
                    // exception carrying the same message.
                    throw new Exception(webserviceResponse.ErrorMessage);
                }
            }
            else
            {
                webserviceResponse.Status = WebserviceResponseStatus.Success;
            }
            return webserviceResponse;
        }

        public bool Logout()
        {

            if (!IsMockEnabled())
            {
                if (m_handle != 0)
                {
                    try
                    {
                        // A false reply keeps the handle so BuildException can still ask the
                        // server for its error; the thrown exception is caught below and wrapped,
                        // e.g. "Error during logout: [WingsWeb][Webservice][Logout]Error Logout:
                        // <decoded ERR text>".
                        if(Client.Logout(m_handle))
                        {
                            m_handle = 0;
                            return true;
                        }
                        throw BuildException("Logout");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Error during logout: " + ex.Message);
                    }
                }
                return true;
            }
            return true;
        }

        private Exception BuildException( string endpointMethod)
        {
            // GetErrorAsERR makes a service call with the current handle, so this must be built
            // before the handle is cleared.
            return new Exception("[WingsWeb][Webservice][" + endpointMethod + "]Error " + endpointMethod + ": " + GetErrorAsERR());
        }

        public void KeepAlive()
        {
            // Does nothing before Login or after a successful Logout, because the handle is 0
            // then.
            if (!IsMockEnabled() && m_handle != 0)
            {
                try
                {
                    Client.KeepAlive(m_handle);
                }
                catch (Exception ex)
                {
                    throw new Exception("Error during KeepAlive: " + ex.Message);
                }
            }
        }


        public bool SendWAIFile_SqlSqlStatement(string rootPath, string dossierId, string sqlStatement, string resultFile, string galvotor_SendWAIFile_SqlStatementRequestFileTitle, out string sqlResult)
        {
            // Stays empty when the service rejects the request, matching the false return.
            sqlResult = "";
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The writer is disposed at the end of this block, which flushes it; the stream is
                // read only after that, so its bytes hold the complete document.
                using (XmlWriter writer = XmlWriter.Create(memoryStream, settings))
                {  
                        writer.WriteStartDocument();
                        // Produces WingsAccounting/Session holding a Connection element (RootPath,
                        // DossierID) followed by an SQL element (SQLStatement, ResultFile).
                        writer.WriteStartElement("WingsAccounting");
                        writer.WriteStartElement("Session");

                            writer.WriteStartElement("Connection");
                            writer.WriteElementString("RootPath", rootPath);
                            writer.WriteElementString("DossierID", dossierId);
                            writer.WriteEndElement(); //end Connection


                            writer.WriteStartElement("SQL");
                            writer.WriteElementString("SQLStatement", sqlStatement);
                            writer.WriteElementString("ResultFile", resultFile);
                            writer.WriteEndElement(); //end SQL

                        writer.WriteEndElement(); //End Session
                    writer.WriteEndElement(); //End Wings
                    
           
                }

                if(m_writeResponsesToDisk)
                {
                    // Saves the raw request XML under the given file title in the export folder,
                    // before it is sent.
                    File.WriteAllBytes(Path.Combine(m_exportLocationResponses, galvotor_SendWAIFile_SqlStatementRequestFileTitle), memoryStream.ToArray());
                }

                string sqlString = Encoding.UTF8.GetString(memoryStream.ToArray());

                string encodedSql = EncodeContents(sqlString);
                if (SendWAIFile(encodedSql))
                {
                    //statement was successfully converted into WAI file. Now we can get the result file
                    string getSQLResult = "";

                   
                    // The result is fetched by the same file name written into ResultFile, which
                    // ties the two calls together.
                    getSQLResult = Client.GetSQLResult(m_handle, resultFile);
                    sqlResult = DecodeContents(getSQLResult);
                    
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts the input xml strings into a base64 encoding
        /// </summary>
        private string EncodeContents(string contents)
        {
            // Example: "<a/>" becomes the bytes 3C 61 2F 3E and then "PGEvPg==".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(contents));
        }
        /// <summary>
        /// Decodes a base64 xml string
        /// </summary>
        private string DecodeContents(string encodedContents)
        {
            // Throws FormatException when the text is not valid Base64.
            byte[] decodedData = Convert.FromBase64String(encodedContents);
            // Results are decoded as UTF-8, matching the encoding used for requests.
            return Encoding.UTF8.GetString(decodedData);
        }
        /// <summary>
        /// sends wai file given an encoded xml string
        /// </summary>
        private bool SendWAIFile(string encodedstring)
        {
            // Passes on the service's boolean as it is; a rejection raises no exception here.
            if(!Client.SendWAIFile(m_handle, encodedstring))
            {
                return false;
            }
            return true;
        }

        public string GetErrorAsERR()
        {
            string result = Client.GetErrorAsERR(m_handle);

            // Blank replies are returned as they are, without decoding.
            if (! string.IsNullOrWhiteSpace(result))
            {
                return DecodeContents(result);
            }

            return result;
        }

        public string GetErrorAsXML()
        {
            // Decoded without a blank check, so a null reply makes Convert.FromBase64String throw
            // ArgumentNullException.
            string result = Client.GetErrorAsXML(m_handle);
            result = DecodeContents(result);
            return result;
        }


    }
}

/*
 * Runs a paged search through CallNetsuitePostMethod and yields each page's raw response. The
 * first call sends a clone of the caller's request, made once, with a page-numbered file title.
 * After each yielded response the SOAP reply is parsed into a search result. Later calls then ask
 * for the next page by search id and page index, using a different SOAP action. The title now also
 * carries totalPages, and the loop stops on a parse failure, a zero pageIndex or a counter beyond
 * totalPages.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using RestSharp;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.NetSuite
{
    public partial class NetsuiteServiceHelper
    {
        public IEnumerable<String> GetCustomerSearchAdvanced(string wsPath, string modelString, string payloadName, NetsuiteServiceHelperHttpRequest customWsRequest, RestSharp.Method methodtype, bool storeHeaders)
        {
            NetsuiteServiceHelperHttpRequest pageRequest = customWsRequest.Clone();
            NetsuiteServiceHelperHttpRequest.NetsuiteSearchResult result = null;
            bool firstPageRead = false;
            int counter = 0;
            bool _continue;
            do
            {
                counter++;
                string returnValue;
                if (firstPageRead)
                {
                    // counter is incremented at the top, so with totalPages 3 the fourth pass ends
                    // before any request is made.
                    if (result != null && counter > result.totalPages)
                        yield break;
                    pageRequest.FileTitle = customWsRequest.FileTitle + StringResources.GetString(-373313923) + counter + StringResources.GetString(-373314017) + result.totalPages + StringResources.GetString(-373312782);
                    pageRequest.SoapAction = "DoSoapActionPage";
                    // The page asked for is one past the last parsed result: pageIndex 1 requests
                    // page 2.
                    pageRequest.RequestBody = String.Format(@"<searchId>{0}</searchId><pageIndex>{1}</pageIndex>", result.searchId, result.pageIndex + 1);
                    returnValue = CallNetsuitePostMethod(wsPath, modelString, payloadName, pageRequest, methodtype, storeHeaders);
                    yield return returnValue;
                }
                else
                {
                    pageRequest.FileTitle = customWsRequest.FileTitle + StringResources.GetString(-373313619) + counter + StringResources.GetString(-373312782);
                    returnValue = CallNetsuitePostMethod(wsPath, modelString, payloadName, pageRequest, methodtype, storeHeaders);
                    yield return returnValue;
                }

                // Parsing runs only after the consumer asks for the next item; a reply that
                // ParseNetsuiteSearchResult rejects ends the sequence.
                XmlDocument xMainDoc = GetDocFromSoap(returnValue);
                if (ParseNetsuiteSearchResult(xMainDoc, out result))
                {
                    // With counter 2 and totalPages 2 the loop still continues, and the check at
                    // the top then stops at counter 3 before sending.
                    _continue = result.pageIndex != 0;
                    if (counter > result.totalPages)
                        _continue = false;
                    firstPageRead = true;
                }
                else
                {
                    _continue = false;
                }
            } while (_continue);
        }
    }
}

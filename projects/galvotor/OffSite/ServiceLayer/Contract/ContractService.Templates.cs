/*
 * Holds the template side of the contract service: it fetches contract templates and report
 * styles, builds a report from a template with an optional style, and renders that report to a PDF
 * stream. GetReportFromContractTemplate produces the report object that GetTemplateReport takes
 * along with the data to print, and both return null rather than throwing when an input is
 * missing. Private helpers read, store and reset encrypted values by token and check mappings
 * against the registered config containers, and two small nested holder classes follow.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using IQToolkit;
using galvotor.Common.Objects.IoC;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Assemblies;
using galvotor.Library.FileHandlers;
using galvotor.Library.Reporting;
using galvotor.Library.Streams;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Mapping;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService, IIoC, IDisposable, ISettingsLockService
    {
        #region OffSiteContractTemplate

        public IQueryable<OffSiteContractTemplate> GetTemplates<T>(Expression<Func<T, IEnrichmentAction>> subTaskProperty, Type dummydataType)
        {
            // The template's DataType column stores a fully qualified type name, so the type
            // passed in is turned into the same form for the equality match.
            var assemblyString = AssemblyFunctions.GetFullyQualifiedName(dummydataType);
            // The contractId field decides which contract's templates come back, so results depend
            // on the contract this service is bound to.
            return GetTemplates().Where(a => a.ContractId == contractId && a.DataType == assemblyString);
        }

        #endregion

        #region OffSiteContractTemplateStyle
        public IQueryable<OffSiteContractTemplateStyle> GetTemplateStyles()
        {
            return storage.Session().GetTable<OffSiteContractTemplateStyle>();
        }

        public IQueryable<OffSiteContractTemplateStyle> GetTemplateStyles<T>(Expression<Func<T, IEnrichmentAction>> subTaskProperty, Type dummydataType)
        {
            // Shared styles with a null or empty ContractId come back alongside the contract's own
            // styles. The descending sort places a non-empty id ahead of an empty one.
            return GetTemplateStyles().Where(a => a.ContractId == contractId || string.IsNullOrEmpty(a.ContractId)).OrderByDescending(a => a.ContractId);
        }

        #endregion
        #region Template

        public object GetReportFromContractTemplate(OffSiteContractTemplate item, OffSiteContractTemplateStyle style)
        {
            if (item != null && item.Template != null)
            {
                ReportStyle reportStyle = null;

                // The style's Content is a JSON-serialized ReportStyle. An empty Content leaves
                // reportStyle null, but the style's Logo is still passed on.
                if (style != null && !string.IsNullOrEmpty(style.Content))
                    reportStyle = JsonObjectHandler.DeserializeFromJson<ReportStyle>(style.Content);

                // The template text is turned into a stream for the report helper. A null style
                // passes both a null style and a null logo.
                return galvotor.Common.UI.Reporting.ReportHelper.GetReportFromStream(item.Template.GenerateStreamFromString(),
                    reportStyle, style?.Logo);
            }

            // A missing item, or an item with no Template text, yields null instead of a report.
            return null;
        }

        public Stream GetTemplateReport(object report, System.Collections.IEnumerable data)
        {
            if (report != null && data != null)
            {
                // The caller gets this MemoryStream and is responsible for disposing it.
                var pdfStream = new MemoryStream();
                galvotor.Common.UI.Reporting.ReportHelper.CreatePdf(report, data, pdfStream);
                // CreatePdf leaves the position at the end of what it wrote, so it is rewound to
                // let the caller read the PDF from the first byte.
                pdfStream.Position = 0;
                return pdfStream;
            }

            return null;
        }

        #endregion
        #region Private Methods

        private bool IsHeadless()
        {
            return HasNoUi;
        }

        private string ReadEncryptedValue(string token)
        {
            // A new helper keyed by the token is made on each call. It is given this service, and
            // the store and reset helpers below do the same.
            var helper = new EncryptedOffSiteKeyValuePairHelper(this, token);

            return helper.GetDecryptedValue();
        }

        private void StoreEncryptedToken(string token, string value)
        {
            var helper = new EncryptedOffSiteKeyValuePairHelper(this, token);
            helper.StoreToken(value);
        }

        private bool ResetEncryptedToken(string token)
        {
            var helper = new EncryptedOffSiteKeyValuePairHelper(this, token);
            return helper.ResetToken();
        }

        private bool HasNoRegisteredConfigContainer(OffSiteMapping mapping)
        {
            // This returns true when no registered holder has a container whose Id equals the
            // mapping's ConfigItemContainerId, and also when no holders are registered at all.
            var containerHolder = MappingRegistrationService.ConfigItemContainerHolders.FirstOrDefault(a =>
                a.ConfigItemContainer.Id == mapping.ConfigItemContainerId);

            if (containerHolder == null)
                return true;

            return false;
        }
        #endregion

        #region Nested Types

        private sealed class ContractFileEntry
        {
            private string fileName;
            private string directoryPath;
            private bool isContractFile;

            public string GetFileName()
            {
                return fileName;
            }

            public void SetFileName(string value)
            {
                fileName = value;
            }

            public string GetDirectoryPath()
            {
                return directoryPath;
            }

            public void SetDirectoryPath(string value)
            {
                directoryPath = value;
            }

            public bool IsContractFile()
            {
                return isContractFile;
            }

            public void SetIsContractFile(bool value)
            {
                isContractFile = value;
            }
        }

        private sealed class ContractRecord
        {
            /// <summary>
            /// The order stays at -1 until SetOrder is called, so a fresh record can be told apart
            /// from one given order 0.
            /// </summary>
            private int order = -1;
            private bool flagged;

            public string Token { get; set; }
            public int Sequence { get; set; }

            public int GetOrder()
            {
                return order;
            }

            public void SetOrder(int value)
            {
                order = value;
            }

            public bool IsFlagged()
            {
                return flagged;
            }

            public void SetFlagged(bool value)
            {
                flagged = value;
            }
        }

        #endregion
    }
}

/*
 * Packs a report's template, data and optional PDF, thumbnail, style and logo streams into a zip
 * archive held in memory, and reads such an archive back into a GalvotorReportZipContent of byte
 * arrays. Both directions rely on the shared entry-name constants, so an archive only round-trips
 * when writer and reader agree on those exact names. The packing method returns a rewound
 * MemoryStream that the unpacking method can take directly. Unpacking first lists the entry names,
 * then extracts each known entry from that same stream.
 */
namespace galvotor.Library.Reporting
{
    using Library.Streams;
    using Library.Zips;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Packs a report's files into a zip in memory under fixed entry names, and unpacks them again.
    /// </summary>
    public static class ReportWithoutDevexpressAwarenessHelper
    {
        /// <summary>
        /// The packing method never writes this entry. The reader only checks whether an archive
        /// contains it, to set ShouldCreateNew.
        /// </summary>
        public const string CreateNewReportFileName   = "CreateNewReport.repx"; 
        public const string ReportDataFile            = "ReportData.json";
        public const string ReportStyleFile           = "ReportStyle.json";
        public const string ReportTemplate            = "Report.repx";
        public const string ReportPdfExampleFile      = "Report.pdf";
        public const string ReportThumbNail           = "Report.png";
        public const string ReportLogoFile            = "Logo.png";
        
        /// <summary>
        /// Each parameter name holds its own identifier as text through nameof, so renaming the
        /// constant also changes its value.
        /// </summary>
        public const string DataSourceParameter = nameof(DataSourceParameter);
        public const string StyleParameter = nameof(StyleParameter);
        public const string LogoParameter = nameof(LogoParameter);

        public const string GalvotorDataSource = nameof(GalvotorDataSource);
   

        /// <summary>
        /// The template entry is always written and is empty when report is null. The data entry is
        /// always written last. The other entries are added only when their stream is given.
        /// </summary>
        public static Stream CreateReportStreamFromDataWithOrWithoutExistingReport(string data, byte[] report = null,
            Stream pdf = null,
            Stream thumbNail = null, Stream reportStyle = null, Stream logo = null)
        {
            var memStream = new MemoryStream();
            ZipHandler.CreateZipOutputStream(memStream, 9);

            var zipStream = ZipHandler.CreateZipOutputStream(memStream, 9);

            // A null report still produces a zero-length template entry, so the reader finds it
            // and gets an empty array rather than leaving ReportTemplate unset.
            if (report == null)
            {
                ZipHandler.AddStreamToZipStream(zipStream, new MemoryStream(), string.Empty,
                    ReportTemplate);
            }
            else
            {
                ZipHandler.AddStreamToZipStream(zipStream,
                    StreamHandler.ReadByteArrayToStream(report), string.Empty,
                    ReportTemplate);
            }

            // A null optional stream skips its entry entirely, so the matching field stays unset
            // after unpacking.
            if (pdf != null)
            {
                ZipHandler.AddStreamToZipStream(zipStream, pdf, string.Empty,
                    ReportPdfExampleFile);
            }

            if (thumbNail != null)
            {
                ZipHandler.AddStreamToZipStream(zipStream, thumbNail, string.Empty,
                    ReportThumbNail);
            }

            if (reportStyle != null)
            {
                ZipHandler.AddStreamToZipStream(zipStream, reportStyle, string.Empty,
                    ReportStyleFile);
            }
            
            if (logo != null)
            {
                ZipHandler.AddStreamToZipStream(zipStream, logo, string.Empty,
                    ReportLogoFile);
            }

            // The data text is turned into a stream and stored under the JSON data entry name,
            // whatever its content.
            ZipHandler.AddStreamToZipStream(
                zipStream, StreamHandler.GenerateStreamFromString(data),
                string.Empty, ReportDataFile);

            // The zip stream is flushed and closed only after every entry has been added, so all
            // entries are in memStream before it is rewound.
            ZipHandler.FlushAndCloseZipStream(ref zipStream);
            // Rewinds the stream so the caller reads the archive from its start.
            memStream.Position = 0;
            return memStream;
        }

        /// <summary>
        /// Entry names are matched exactly, including case. An absent entry leaves its field unset.
        /// </summary>
        public static GalvotorReportZipContent GetReportZipContent(Stream zipFile)
        {
            var retValue = new GalvotorReportZipContent();
            var decodedReport = new StreamReader(zipFile);
            // The reader is used only for its BaseStream. The names are listed once, and every
            // later extraction reads from that same underlying stream.
            var filenames = ZipHandler.GetFileNames(decodedReport.BaseStream).ToList();

            // Only the presence of this entry matters; its content is never read.
            if (filenames.Where(q => q.Equals(CreateNewReportFileName)).Any())
            {
                retValue.ShouldCreateNew = true;
            }

            // For example, an archive built by the packing method with only data given holds
            // Report.repx and ReportData.json, so only ReportTemplate (empty) and ReportDataFile
            // are filled here.
            if (filenames.Where(q => q.Equals(ReportTemplate)).Any())
            {
                var template = ZipHandler.ExtractSpecificFileFromZip(decodedReport.BaseStream,
                    ReportTemplate);
                // Each extracted stream is rewound before copying, so the whole entry is read into
                // the array.
                template.Position = 0;
                retValue.ReportTemplate = StreamHandler.GetByteArrayFromStream(template);
            }

            if (filenames.Where(q => q.Equals(ReportDataFile)).Any())
            {
                var data = ZipHandler.ExtractSpecificFileFromZip(decodedReport.BaseStream,
                    ReportDataFile);
                data.Position = 0;
                retValue.ReportDataFile = StreamHandler.GetByteArrayFromStream(data);
            }

            if (filenames.Where(q => q.Equals(ReportThumbNail)).Any())
            {
                var thumbNail = ZipHandler.ExtractSpecificFileFromZip(decodedReport.BaseStream,
                    ReportThumbNail);
                thumbNail.Position = 0;
                retValue.ReportThumbNail = StreamHandler.GetByteArrayFromStream(thumbNail);
            }
            
            if (filenames.Where(q => q.Equals(ReportStyleFile)).Any())
            {
                var reportStyle = ZipHandler.ExtractSpecificFileFromZip(decodedReport.BaseStream,
                    ReportStyleFile);
                reportStyle.Position = 0;
                retValue.ReportStyleFile = StreamHandler.GetByteArrayFromStream(reportStyle);
            }
            
            if (filenames.Where(q => q.Equals(ReportPdfExampleFile)).Any())
            {
                var pdf = ZipHandler.ExtractSpecificFileFromZip(decodedReport.BaseStream,
                    ReportPdfExampleFile);
                pdf.Position = 0;
                retValue.ReportPdfExampleFile = StreamHandler.GetByteArrayFromStream(pdf);
            }

            // Each check is independent of the others, so the order of these blocks does not
            // change the result.
            if (filenames.Where(q => q.Equals(ReportLogoFile)).Any())
            {
                var logo = ZipHandler.ExtractSpecificFileFromZip(decodedReport.BaseStream,
                    ReportLogoFile);
                logo.Position = 0;
                retValue.ReportLogoFile = StreamHandler.GetByteArrayFromStream(logo);
            }
            
            // If no entry name matches, every field of the returned object is left unset.
            return retValue;
        }
    }
}

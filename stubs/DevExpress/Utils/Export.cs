// Stand-in for DevExpress (DevExpress.Export / DevExpress.XtraPrinting export options and the file writers behind them), written from the project's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using OfficeOpenXml;

namespace DevExpress.Export
{
    public enum ExportType
    {
        Default,
        /// <summary>Cells hold the values with their types (numbers, dates) rather than the shown text.</summary>
        DataAware,
        /// <summary>Cells hold the text as shown.</summary>
        WYSIWYG
    }
}

namespace DevExpress.XtraPrinting
{
    public class XlsxExportOptionsEx
    {
        public DevExpress.Export.ExportType ExportType { get; set; }
    }

    /// <summary>Writes a table (header line and rows) to CSV or, through EPPlus, to an xlsx workbook.</summary>
    internal static class TableExport
    {
        public static void WriteCsv(string path, IEnumerable<string> header, IEnumerable<IEnumerable<string>> rows)
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(",", header.Select(Quote)));
            foreach (var row in rows) sb.AppendLine(string.Join(",", row.Select(Quote)));
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(true));
        }

        /// <summary>Numbers, dates and booleans are written as such; anything else as its text.</summary>
        public static object CellValue(object value, string displayText)
        {
            if (value is DateTime || value is bool || value is decimal || value is double || value is float ||
                value is int || value is long || value is short || value is byte) return value;
            return displayText;
        }

        /// <param name="outlineLevels">Per row, the outline (grouping) level; null for a flat table.</param>
        public static void WriteXlsx(string path, IEnumerable<string> header, IEnumerable<IEnumerable<object>> rows, IList<int> outlineLevels)
        {
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Sheet1");
                var column = 1;
                foreach (var caption in header)
                {
                    sheet.Cells[1, column++].Value = caption;
                }

                sheet.Row(1).Style.Font.Bold = true;
                var rowNumber = 2;
                foreach (var row in rows)
                {
                    column = 1;
                    foreach (var value in row)
                    {
                        var cell = sheet.Cells[rowNumber, column++];
                        cell.Value = value;
                        if (value is DateTime) cell.Style.Numberformat.Format = "yyyy-mm-dd hh:mm:ss";
                    }

                    if (outlineLevels != null && outlineLevels[rowNumber - 2] > 0) sheet.Row(rowNumber).OutlineLevel = outlineLevels[rowNumber - 2];
                    rowNumber++;
                }

                package.SaveAs(new FileInfo(path));
            }
        }

        private static string Quote(string text)
        {
            text = text ?? string.Empty;
            return text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
        }
    }
}

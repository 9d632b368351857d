/*
 * Writes a sequence of objects to an EPPlus worksheet as a table. AddWorksheetTable creates the
 * sheet, and WriteTable writes a bold header of FieldNameAttribute values and then one row per
 * item through WriteObject. The header, row and column-count code all walk T's public properties
 * in MetadataToken order and skip any marked IsNotExportedAttribute. These must keep the same
 * filter and order, or values would not sit under their headings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galvotor.Library.Attributes;
using galvotor.Library.Attributes.Excel;
using galvotor.Library.Attributes.Support;
using OfficeOpenXml;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters
{
	public class ExportExcelFileWriter
	{
		public ExportExcelFileWriter()
		{
		}

		/// <summary>
		/// Takes the sheet name from ExcelWorksheetAttribute, or the type name when the attribute
		/// gives none; without the attribute it is Sheet_N, where N is one more than the current
		/// sheet count.
		/// </summary>
		public void AddWorksheetTable<T>(ExcelPackage package, IEnumerable<T> items)
		{
			string worksheetName = string.Empty;

			ExcelWorksheetAttribute attribute = typeof(T)
				.GetTypeInfo()
				.GetCustomAttribute<ExcelWorksheetAttribute>();

			if (attribute != null)
			{
				worksheetName = string.IsNullOrEmpty(attribute.Name) ? typeof(T).Name : attribute.Name;
			}
			else
			{
				worksheetName = $"Sheet_{package.Workbook.Worksheets.Count + 1}";
			}

			// EPPlus rejects a duplicate sheet name, so adding the same attributed T twice to one
			// package throws.
			var ws = package.Workbook.Worksheets.Add(worksheetName);

			if (attribute != null && attribute.FreezePanes)
			{
				ws.View.FreezePanes(attribute.FreezePanesRow, attribute.FreezePanesColumn);
			}

			this.WriteTable(ws, 1, 1, items);

			// Calculate evaluates formulas first, and then AutoFitColumns(0) sizes the used
			// columns with no minimum width.
			ws.Calculate();
			ws.Cells.AutoFitColumns(0);
		}

		public void WriteTable<T> (ExcelWorksheet worksheet, int startRow, int startCol, IEnumerable<T> items)
		{
			int rowOut = startRow;
			int colOut = startCol;
			int rowOutPoint = rowOut;

			int totalColumns = this.GetNumberOfColumns<T>();

			this.WriteHeaderFromPropertyFieldNameAttributes<T>(worksheet, rowOutPoint, colOut);
			// The thin top border covers the header row and the row below it, drawing lines above
			// and below the header.
			worksheet.Cells[rowOut, colOut, rowOut + 1, colOut + totalColumns - 1].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
			worksheet.Cells[rowOut, colOut, rowOut, colOut + totalColumns - 1].Style.Font.Bold = true;

			rowOutPoint += 1;

			foreach (T item in items)
			{
				this.WriteObject(worksheet, rowOutPoint, colOut, item);
				rowOutPoint += 1;
			}

			// The filter range starts at the header row and uses rowOutPoint, the row after the
			// last written item, as its bottom edge.
			worksheet.Cells[rowOut, startCol, rowOutPoint, colOut + totalColumns - 1].AutoFilter = true;
		}

		public BaseResultInfoWrapper WriteObject<T>(ExcelWorksheet worksheet, int startRow, int startCol, T source)
		{
			BaseResultInfoWrapper result = new BaseResultInfoWrapper();

			// Properties are read from T, not from the runtime type of source, so a derived object
			// passed as its base writes only the base's columns.
			foreach (PropertyInfo item in typeof(T).GetTypeInfo().GetProperties().OrderBy(s => s.MetadataToken))
			{
				bool isNotIncluded = false;

				IsNotExportedAttribute attribIsNotImported = item.GetCustomAttribute<IsNotExportedAttribute>();

				if (attribIsNotImported != null)
				{
					isNotIncluded = true;
				}

				if (!isNotIncluded)
				{
					ExcelNumberFormatAttribute excelNumberFormatAttribute = item.GetCustomAttribute<ExcelNumberFormatAttribute>();
					object itemValue = item.GetValue(source, null);
					// Values are stored unconverted, and the cell format is set only when
					// ExcelNumberFormatAttribute is present.
					worksheet.Cells[startRow, startCol].Value = itemValue;

					if (excelNumberFormatAttribute != null)
					{
						worksheet.Cells[startRow, startCol].Style.Numberformat.Format = excelNumberFormatAttribute.Value;
					}

					startCol += 1;
				}
			}

			// The returned wrapper is a new instance that this method never changes.
			return result;
		}

		public void WriteHeaderFromPropertyFieldNameAttributes<T>(ExcelWorksheet worksheet, int startRow, int startCol)
		{
			foreach (PropertyInfo item in typeof(T).GetTypeInfo().GetProperties().OrderBy(s => s.MetadataToken))
			{
				bool isNotIncluded = false;

				IsNotExportedAttribute attribIsNotImported = item.GetCustomAttribute<IsNotExportedAttribute>();

				if (attribIsNotImported != null)
				{
					isNotIncluded = true;
				}

				if (!isNotIncluded)
				{
					// Every exported property must carry FieldNameAttribute; without it, the
					// attribute is null and reading Value throws NullReferenceException.
					FieldNameAttribute attributeExcelColumn = item.GetCustomAttribute<FieldNameAttribute>();
					worksheet.Cells[startRow, startCol].Value = attributeExcelColumn.Value;
					startCol += 1;
				}
			}
		}

		public int GetNumberOfColumns<T>()
		{
			int numberOfColumns = 0;

			// Counts with the same filter as the header and row writers, and WriteTable uses the
			// count to size its border, bold and filter ranges.
			foreach (PropertyInfo item in typeof(T).GetTypeInfo().GetProperties().OrderBy(s => s.MetadataToken))
			{
				bool isNotIncluded = false;

				IsNotExportedAttribute attribIsNotImported = item.GetCustomAttribute<IsNotExportedAttribute>();

				if (attribIsNotImported != null)
				{
					isNotIncluded = true;
				}

				if (!isNotIncluded)
				{
					numberOfColumns += 1;
				}
			}

			return numberOfColumns;
		}
	}
}

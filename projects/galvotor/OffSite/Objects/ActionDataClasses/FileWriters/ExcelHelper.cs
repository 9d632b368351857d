/*
 * EPPlus extension methods that write and style a title cell or range, draw medium or dotted
 * borders on all four sides, and write a value with a two-decimal format. Two more adjust row
 * heights or column widths through a rounding formula before storing them.
 */
using OfficeOpenXml;
using System;
using System.Drawing;
using OfficeOpenXml.Style;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters
{
	public static class ExcelHelper
	{
		/// <summary>
		/// A range is selected only when both toCell and toRow are non-null; otherwise a single
		/// cell is used. EPPlus reads the indexer as row, column, row, column, so fromCell serves
		/// as the row and fromRow as the column.
		/// </summary>
		public static void SetTitle(this ExcelWorksheet ws, int fromCell, int fromRow, int? toCell = default, int? toRow = default, string title = null, bool merge = false, float? fontSize = default, Color? fontColor = default, Color? backgroundColor = default, bool bold = false, bool center = false, bool underline = false)
		{
			ExcelRange range = null;

			if (toCell != null && toRow != null)
			{
				range = ws.Cells[fromCell, fromRow, (int)toCell, (int)toRow];
			}
			else
			{
				range = ws.Cells[fromCell, fromRow];
			}
			// Merge, bold and underline are written only when true, so passing false leaves the
			// existing setting alone.
			if (merge)
			{
				range.Merge = merge;
			}
			range.Value = title;
			if (fontSize != null)
			{
				range.Style.Font.Size = (float)fontSize;
			}
			if (fontColor != null)
			{
				range.Style.Font.Color.SetColor((Color)fontColor);
			}
			if (backgroundColor != null)
			{
				// EPPlus needs a fill pattern before a background colour can be set, so Solid is
				// assigned first.
				range.Style.Fill.PatternType = ExcelFillStyle.Solid;
				range.Style.Fill.BackgroundColor.SetColor((Color)backgroundColor);
			}
			if (bold)
			{
				range.Style.Font.Bold = bold;
			}
			if (center)
			{
				range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
				range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
			}
			if (underline)
			{
				range.Style.Font.UnderLine = underline;
			}
		}

		public static void SetBorderMedium(this ExcelRange range)
		{
			range.Style.Border.Bottom.Style = ExcelBorderStyle.Medium;
			range.Style.Border.Left.Style = ExcelBorderStyle.Medium;
			range.Style.Border.Top.Style = ExcelBorderStyle.Medium;
			range.Style.Border.Right.Style = ExcelBorderStyle.Medium;
		}

		public static void SetBorderDot(this ExcelRange range)
		{
			range.Style.Border.Bottom.Style = ExcelBorderStyle.Dotted;
			range.Style.Border.Left.Style = ExcelBorderStyle.Dotted;
			range.Style.Border.Top.Style = ExcelBorderStyle.Dotted;
			range.Style.Border.Right.Style = ExcelBorderStyle.Dotted;
		}

		public static void SetNumber<T> (this ExcelRange range, T value)
		{
			// The format applies to any T, but only numeric values show two decimals; strings stay
			// as text.
			range.Style.Numberformat.Format = "0.00";
			range.Value = value;
		}

		public static void SetTrueRowHeigth(this ExcelRow row, double heigth)
		{
			// Traced for 10: val1 = round(65 / 7, 2) = 9.29, val2 = 0.71, and difference =
			// round(4.97) / 7 ≈ 0.714, so the height is about 10.714. For 0.5: val1 = (6 - 2) / 12
			// = 0.33 and difference = 2 / 12, so the height is about 0.667.
			double val1 = heigth >= 1 ? Math.Round((Math.Round(7.0 * heigth, 0) - 5) / 7.0, 2) : Math.Round((Math.Round(12.0 * heigth, 0) - Math.Round(5.0 * heigth, 0)) / 12, 2);
			double val2 = heigth - val1;
			double difference = heigth >= 1 ? Math.Round(7.0 * val2 - 0, 0) / 7.0 : Math.Round(12.0 * val2 - 0, 0) / 12.0 + 0;

			// val1 is positive for any input of 1 or more. Tiny, zero or negative inputs, such as
			// 0.04, give a height of 0.
			if (val1 > 0)
			{
				row.Height = heigth + difference;
			}
			else
			{
				row.Height = 0;
			}
		}

		public static void SetTrueColumnWidth(this ExcelColumn column, double width)
		{
			// Uses the same formula as SetTrueRowHeigth, so a width of 10 becomes about 10.714.
			double val1 = width >= 1 ? Math.Round((Math.Round(7.0 * width, 0) - 5) / 7.0, 2) : Math.Round((Math.Round(12.0 * width, 0) - Math.Round(5.0 * width, 0)) / 12, 2);
			double val2 = width - val1;
			double difference = width >= 1 ? Math.Round(7.0 * val2 - 0, 0) / 7.0 : Math.Round(12.0 * val2 - 0, 0) / 12.0 + 0;

			if (val1 > 0)
			{
				column.Width = width + difference;
			}
			else
			{
				column.Width = 0;
			}
		}
	}
}

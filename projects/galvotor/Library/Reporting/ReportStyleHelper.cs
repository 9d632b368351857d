/*
 * Converts report styles to and from JSON and resolves style inheritance over three levels: the
 * root style, its holder-typed properties found by reflection, and each holder's child styles.
 * GetInheritedReportStyle works on a JSON round-trip clone. It fills unset font values of a holder
 * from the root and of a child from its holder, and it can force one named holder or child to take
 * its parent's values outright. A null style or an empty string is replaced by
 * GetDefaultReportStyle. The reflection loops cast values, so ReportStyle's class-typed,
 * non-string properties must be ReportStyleHolder instances.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using galvotor.Library.Converters;

namespace galvotor.Library.Reporting
{
    public static class ReportStyleHelper
    {
        /// <summary>
        /// Root segment of dotted style paths such as "Default.&lt;holder&gt;.&lt;child&gt;";
        /// GetInheritedReportStyle compares only the second and third segments, never this one.
        /// </summary>
        public static string StyleRootNodeIdentification = "Default";

        /// <summary>
        /// A null or empty string yields a fresh default style; any other text must be JSON for a
        /// ReportStyle.
        /// </summary>
        public static ReportStyle GetReportStyleFromString(string reportStyle)
        {
            if (string.IsNullOrEmpty(reportStyle))
            {
                return GetDefaultReportStyle();
            }

            return JsonConverter.DeserializeObject<ReportStyle>(reportStyle);
        }

        public static string SerializeReportStyle(ReportStyle item)
        {
            var tempReportStyle = item;
            if (tempReportStyle == null)
            {
                tempReportStyle = GetDefaultReportStyle();
            }

            return JsonConverter.SerializeObject<ReportStyle>(tempReportStyle);
        }

        /// <summary>
        /// Produces one single-entry JSON object string for each style of the resolved style,
        /// numbered from 1: a holder's entry comes first and its children follow it, each child
        /// entry reusing the holder's node text.
        /// </summary>
        private static List<string> BuildNiceJsonFromReportstyle(ReportStyle reportStyle)
        {
            var tempReportStyle = reportStyle;
            if (tempReportStyle == null)
            {
                tempReportStyle = GetDefaultReportStyle();
            }

            tempReportStyle = GetInheritedReportStyle(tempReportStyle);

            var retValue = new List<string>();
            var counter = 1;
            foreach (var propertyInfo in typeof(ReportStyle).GetProperties().Where(q=> q.PropertyType.IsClass && q.PropertyType != typeof(string)))
            {
                var nodeText = $"{StyleRootNodeIdentification}.{propertyInfo.Name}";
                var value = (ReportStyleHolder) propertyInfo.GetValue(tempReportStyle);
                retValue.Add(BuildNiceJsonFromReportstyle(value,nodeText, counter));
                counter++;
                foreach (var childPropertyInfo in typeof(ReportStyleHolder).GetProperties().Where(x => x.PropertyType.IsClass && x.PropertyType != typeof(string)))
                {
                    var childValue = (ReportStyleBase) childPropertyInfo.GetValue(value);
                    retValue.Add(BuildNiceJsonFromReportstyle(childValue, nodeText, counter));
                    counter++;
                }
              
            }

            return retValue;
        }


        private static string BuildNiceJsonFromReportstyle(ReportStyleBase value, string nodeText, int counter)
        {
            // Example: FontName "Helvetica", FontSize 12, counter 1 and node "Default.X" give {"1"
            // : { "Default.X" : "Helvetica - 12"}}. The doubled braces in this interpolated
            // verbatim string produce literal braces.
            var formatValue = $"{value.FontName} - {value.FontSize}";
            return $@"{{""{counter}"" : {{ ""{nodeText}"" : ""{formatValue}""}}}}";
        }

        /// <summary>
        /// Returns a resolved copy and leaves source unchanged. A two-segment itemIdentifier names
        /// a holder, which takes all root values, while its children still inherit from the
        /// holder's own earlier values. A third segment names one child of that holder, which takes
        /// all of the holder's values. Example: root FontSize 12, holder 14, child null gives the
        /// child 14; with the two-segment path naming that holder, the holder becomes 12 and the
        /// child stays 14.
        /// </summary>
        public static ReportStyle GetInheritedReportStyle(ReportStyle source = null,string itemIdentifier = null)
        {
            var reportStyle = source;
            if (reportStyle == null)
            {
                reportStyle = GetDefaultReportStyle();
            }
            else
            {
                // make clone
                reportStyle =
                    JsonConverter.DeserializeObject<ReportStyle>(JsonConverter.SerializeObject(reportStyle));
            }

            // A null identifier gives an empty array, so no segment test matches and every style
            // is only null-filled.
            var necessaryInheritance = itemIdentifier?.Split('.') ?? new string[] { };
            foreach (var propertyInfo in typeof(ReportStyle).GetProperties().Where(x => x.PropertyType.IsClass && x.PropertyType != typeof(string)))
            {
                
                var value = (ReportStyleHolder) propertyInfo.GetValue(reportStyle);
                // Snapshot taken before the holder changes, so its children can inherit the
                // holder's own values even when the holder itself is overridden. It is null when
                // the holder is null.
                ReportStyleHolder tempholder = CreateNewCopy(value);
                
                if (necessaryInheritance.Length == 2 && necessaryInheritance[1] == propertyInfo.Name)
                {
                    HandleInheritance(reportStyle, value, true);
                    HandleInheritance(reportStyle, tempholder, false);
                }
                else
                {
                    HandleInheritance(reportStyle, value);
                    // Without an override, the holder, already filled from the root, is the
                    // children's parent directly.
                    tempholder = value;
                }

                foreach (var childPropertyInfo in
                    typeof(ReportStyleHolder).GetProperties().Where(x => x.PropertyType.IsClass && x.PropertyType != typeof(string)))
                {
                    // The holder's getters create missing children on read, so childValue is not
                    // null here.
                    var childValue = (ReportStyleBase) childPropertyInfo.GetValue(value);
                    
                    if (necessaryInheritance.Length == 3 && necessaryInheritance[1] == propertyInfo.Name && necessaryInheritance[2] == childPropertyInfo.Name)
                    {
                        HandleInheritance(tempholder,childValue, true);
                    }
                    else
                    {
                        HandleInheritance(tempholder,childValue);
                    }
                    childPropertyInfo.SetValue(value, childValue);
                }
                propertyInfo.SetValue(reportStyle, value);
            }

            return reportStyle;
        }

        /// <summary>
        /// Copies only the seven font values; children are not copied, so reading one from the copy
        /// creates a new instance.
        /// </summary>
        private static ReportStyleHolder CreateNewCopy(ReportStyleHolder value)
        {
            ReportStyleHolder retValue = null;
            if (value != null)
            {
                retValue = new ReportStyleHolder();
                retValue.FontBold = value.FontBold;
                retValue.FontForegroundColor = value.FontForegroundColor;
                retValue.FontItalic = value.FontItalic;
                retValue.FontName = value.FontName;
                retValue.FontSize = value.FontSize;
                retValue.FontStrikeout = value.FontStrikeout;
                retValue.FontUnderline = value.FontUnderline;
            }

            return retValue;
        }

        /// <summary>
        /// Only the root's font values are set here; holders and children get theirs through
        /// GetInheritedReportStyle.
        /// </summary>
        public static ReportStyle GetDefaultReportStyle()
        {
            var retValue = new ReportStyle();
            SetDefaultValues(retValue);
            return retValue;
        }

        /// <summary>
        /// All seven values are set, so the default root passes no nulls down.
        /// Color.Black.ToString() stores the text "Color [Black]".
        /// </summary>
        private static void SetDefaultValues(ReportStyleBase valueToFill)
        {
            valueToFill.FontBold = false;
            valueToFill.FontForegroundColor = Color.Black.ToString();
            valueToFill.FontItalic = false;
            valueToFill.FontName = "Helvetica";
            valueToFill.FontSize = 12;
            valueToFill.FontStrikeout = false;
            valueToFill.FontUnderline = false;
        }


        /// <summary>
        /// When ignoreInheritance is true, every value is overwritten from source, nulls included;
        /// otherwise only null targets are filled. Example: a target with size null and name
        /// "Arial", and a source with 12 and "Helvetica", ends as 12 and "Arial" when filling, or
        /// as 12 and "Helvetica" when overwriting.
        /// </summary>
        private static void HandleInheritance(IReportStyleBase source, IReportStyleBase valueToFill, bool ignoreInheritance = false)
        {
            if (ignoreInheritance)
            {
                valueToFill.FontBold = source.FontBold;
                valueToFill.FontForegroundColor = source.FontForegroundColor;
                valueToFill.FontItalic = source.FontItalic;
                valueToFill.FontName = source.FontName;
                valueToFill.FontSize = source.FontSize;
                valueToFill.FontStrikeout = source.FontStrikeout;
                valueToFill.FontUnderline = source.FontUnderline;
            }
            else
            {
                // handle not ignore inheritance
                valueToFill.FontBold = valueToFill.FontBold ?? source.FontBold;
                valueToFill.FontForegroundColor = valueToFill.FontForegroundColor ?? source.FontForegroundColor;
                valueToFill.FontItalic = valueToFill.FontItalic ?? source.FontItalic;
                valueToFill.FontName = valueToFill.FontName ?? source.FontName;
                valueToFill.FontSize = valueToFill.FontSize ?? source.FontSize;
                valueToFill.FontStrikeout = valueToFill.FontStrikeout ?? source.FontStrikeout;
                valueToFill.FontUnderline = valueToFill.FontUnderline ?? source.FontUnderline;
            }
         
        }
    }
}

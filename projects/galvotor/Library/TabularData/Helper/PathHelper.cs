using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace galvotor.Library.TabularData.Helper
{
    public static class PathHelper
    {
        private static readonly Regex nodeExpression = new Regex(@"^\s*([A-Za-z_][A-Za-z0-9_]*)\s*(\[\s*\])?\s*$");

        /// <summary>
        /// Splits a property path such as "Invoice.Lines[].Amount" into its steps; an empty path
        /// has none. A step that is not a property name (optionally followed by "[]") throws
        /// FormatException.
        /// </summary>
        public static List<PathNode> Parse(string path)
        {
            var result = new List<PathNode>();
            if (string.IsNullOrWhiteSpace(path))
            {
                return result;
            }

            foreach (var part in path.Split('.'))
            {
                var match = nodeExpression.Match(part);
                if (!match.Success)
                {
                    throw new FormatException(string.Format("'{0}' in the path '{1}' is not a property name.", part, path));
                }
                result.Add(new PathNode(match.Groups[1].Value, match.Groups[2].Success));
            }
            return result;
        }
    }
}

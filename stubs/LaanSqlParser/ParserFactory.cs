// Stand-in for Laan.Sql.Parser, written from its callers in this project (not the original library).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Laan.Sql.Parser.Entities;
using Laan.Sql.Parser.Expressions;

namespace Laan.Sql.Parser
{
    public class ParserException : Exception
    {
        public ParserException(string message) : base(message)
        {
        }
    }

    /// <summary>Parses SQL text into statements; only SELECT statements are understood.</summary>
    public static class ParserFactory
    {
        private static readonly string[] Clauses = { "FROM", "WHERE", "GROUP BY", "HAVING", "ORDER BY" };

        /// <summary>One statement per ';'-separated part; anything but a SELECT throws a <see cref="ParserException"/>.</summary>
        public static List<IStatement> Execute(string sql)
        {
            var statements = new List<IStatement>();
            foreach (var part in SplitTopLevel(sql ?? "", ';'))
            {
                if (string.IsNullOrWhiteSpace(part)) continue;
                // Laan.Sql.Parser also parses INSERT, UPDATE, DELETE and CREATE statements, but in
                // this stub every part must be a SELECT or ParseSelect throws.
                statements.Add(ParseSelect(part.Trim()));
            }
            return statements;
        }

        private static SelectStatement ParseSelect(string sql)
        {
            var match = Regex.Match(sql, @"^SELECT\s+", RegexOptions.IgnoreCase);
            if (!match.Success)
                throw new ParserException("Only SELECT statements are supported: " + sql);
            var statement = new SelectStatement();
            var rest = sql.Substring(match.Length);

            var distinct = Regex.Match(rest, @"^DISTINCT\s+", RegexOptions.IgnoreCase);
            if (distinct.Success)
            {
                statement.Distinct = true;
                rest = rest.Substring(distinct.Length);
            }
            var top = Regex.Match(rest, @"^TOP\s*(?:\(\s*(?<n>[^)]+?)\s*\)|(?<n>\d+))\s*", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                statement.Top = new Top(new Expression(top.Groups["n"].Value));
                rest = rest.Substring(top.Length);
            }

            var clauses = SplitClauses(rest);
            string fields;
            if (!clauses.TryGetValue("", out fields) || string.IsNullOrWhiteSpace(fields))
                throw new ParserException("SELECT without fields: " + sql);
            foreach (var raw in SplitTopLevel(fields, ','))
                statement.Fields.Add(ParseField(raw.Trim()));

            string from;
            if (clauses.TryGetValue("FROM", out from))
                foreach (var raw in SplitTopLevel(from, ','))
                {
                    var words = SplitWords(raw.Trim());
                    if (words.Count == 0) throw new ParserException("FROM without a table: " + sql);
                    // A table followed by a JOIN keeps only its first word here and gets no alias,
                    // whereas the library parses joins into their own entities.
                    var alias = words.Count == 3 && words[1].Equals("AS", StringComparison.OrdinalIgnoreCase) ? words[2] : words.Count == 2 ? words[1] : null;
                    statement.From.Add(new Table(words[0], alias));
                }

            string where;
            if (clauses.TryGetValue("WHERE", out where))
                statement.Where = new Expression(where.Trim());

            // GROUP BY and HAVING text is split off by SplitClauses but never stored on the
            // statement in this stub; the library parses both clauses.
            string orderBy;
            if (clauses.TryGetValue("ORDER BY", out orderBy))
            {
                statement.OrderBy = new List<SortedField>();
                foreach (var raw in SplitTopLevel(orderBy, ','))
                {
                    var text = raw.Trim();
                    var order = SortOrder.Implicit;
                    var direction = Regex.Match(text, @"\s+(ASC|DESC)$", RegexOptions.IgnoreCase);
                    if (direction.Success)
                    {
                        order = direction.Groups[1].Value.Equals("ASC", StringComparison.OrdinalIgnoreCase) ? SortOrder.Asc : SortOrder.Desc;
                        text = text.Substring(0, direction.Index).Trim();
                    }
                    statement.OrderBy.Add(new SortedField(new Expression(text), order));
                }
            }
            return statement;
        }

        private static Field ParseField(string raw)
        {
            var words = SplitWords(raw);
            if (words.Count >= 3 && words[words.Count - 2].Equals("AS", StringComparison.OrdinalIgnoreCase))
                return new Alias(raw, new Field(raw, string.Join(" ", words.Take(words.Count - 2))), Unquote(words[words.Count - 1]));
            if (words.Count == 2 && IsIdentifier(words[0]) && IsIdentifier(words[1]))
                return new Alias(raw, new Field(raw, words[0]), Unquote(words[1]));
            return new Field(raw, raw);
        }

        private static bool IsIdentifier(string word) => Regex.IsMatch(word, @"^(\[[^\]]+\]|""[^""]+""|[\w.@#$]+)$");

        private static string Unquote(string word) => word.Trim('[', ']', '"', '\'');

        /// <summary>The text before the first clause keyword (key "") and the text of each clause.</summary>
        private static Dictionary<string, string> SplitClauses(string text)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var current = "";
            var start = 0;
            var depth = 0;
            char quote = '\0';
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (quote != '\0') { if (c == quote) quote = '\0'; continue; }
                if (c == '\'' || c == '"') { quote = c; continue; }
                if (c == '[') { quote = ']'; continue; }
                if (c == '(') depth++;
                else if (c == ')') depth--;
                if (depth != 0 || (i > 0 && !char.IsWhiteSpace(text[i - 1]))) continue;
                foreach (var clause in Clauses)
                {
                    var m = Regex.Match(text.Substring(i), "^" + clause.Replace(" ", @"\s+") + @"(\s|$)", RegexOptions.IgnoreCase);
                    if (!m.Success) continue;
                    result[current] = text.Substring(start, i - start);
                    current = clause;
                    start = i + m.Length;
                    i = start - 1;
                    break;
                }
            }
            result[current] = text.Substring(start);
            return result;
        }

        private static List<string> SplitTopLevel(string text, char separator)
        {
            var parts = new List<string>();
            var sb = new StringBuilder();
            var depth = 0;
            char quote = '\0';
            foreach (var c in text)
            {
                if (quote != '\0') { if (c == quote) quote = '\0'; sb.Append(c); continue; }
                if (c == '\'' || c == '"') quote = c;
                else if (c == '[') quote = ']';
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == separator && depth == 0) { parts.Add(sb.ToString()); sb.Clear(); continue; }
                sb.Append(c);
            }
            parts.Add(sb.ToString());
            return parts;
        }

        private static List<string> SplitWords(string text)
        {
            var words = new List<string>();
            var sb = new StringBuilder();
            var depth = 0;
            char quote = '\0';
            foreach (var c in text)
            {
                if (quote != '\0') { if (c == quote) quote = '\0'; sb.Append(c); continue; }
                if (c == '\'' || c == '"') quote = c;
                else if (c == '[') quote = ']';
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (char.IsWhiteSpace(c) && depth == 0)
                {
                    if (sb.Length > 0) { words.Add(sb.ToString()); sb.Clear(); }
                    continue;
                }
                sb.Append(c);
            }
            if (sb.Length > 0) words.Add(sb.ToString());
            return words;
        }
    }
}

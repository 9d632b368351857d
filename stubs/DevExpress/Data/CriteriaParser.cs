// Stand-in for DevExpress (the criteria-text parser behind CriteriaOperator.Parse), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.Data.Filtering.Helpers
{
    /// <summary>
    /// Recursive-descent parser of the filter text:
    /// Or/||, And/&amp;&amp;, Not/!, = == &lt;&gt; != &lt; &gt; &lt;= &gt;= Like, Is [Not] Null, Between(a, b),
    /// + - * / %, [field] or field, 'text', numbers, #date#, True/False/Null, ? parameters, Name(args) functions
    /// and aggregates [collection][condition].Count()/Exists()/Sum(expr)/Avg/Min/Max/Single.
    /// </summary>
    internal sealed class CriteriaParser
    {
        private readonly string _text;
        private int _pos;

        private CriteriaParser(string text)
        {
            _text = text;
        }

        public static CriteriaOperator Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            var parser = new CriteriaParser(text);
            var result = parser.ParseOr();
            parser.SkipSpace();
            if (parser._pos < text.Length) throw parser.Error("unexpected '" + text[parser._pos] + "'");
            return result;
        }

        private FormatException Error(string message)
        {
            // Syntax errors surface as FormatException in this stub, whereas DevExpress's own
            // parser throws its CriteriaParserException.
            return new FormatException(string.Format("Filter text, position {0}: {1}", _pos + 1, message));
        }

        private CriteriaOperator ParseOr()
        {
            var operands = new List<CriteriaOperator> { ParseAnd() };
            while (TakeWord("Or") || TakeSymbol("||")) operands.Add(ParseAnd());
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.Or, operands);
        }

        private CriteriaOperator ParseAnd()
        {
            var operands = new List<CriteriaOperator> { ParseNot() };
            while (TakeWord("And") || TakeSymbol("&&")) operands.Add(ParseNot());
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.And, operands);
        }

        private CriteriaOperator ParseNot()
        {
            if (TakeWord("Not") || (!PeekSymbol("!=") && TakeSymbol("!"))) return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
            return ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            var left = ParseAdditive();
            if (TakeWord("Is"))
            {
                var negated = TakeWord("Not");
                if (!TakeWord("Null")) throw Error("'Null' expected after 'Is'");
                CriteriaOperator isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return negated ? new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }

            if (TakeWord("Between"))
            {
                Expect("(");
                var begin = ParseAdditive();
                Expect(",");
                var end = ParseAdditive();
                Expect(")");
                return new BetweenOperator(left, begin, end);
            }

            BinaryOperatorType type;
            // Only the comparison symbols below and Like are read here. A list such as [Id] In (1,
            // 2) is not parsed: it falls through to the unexpected-character error in Parse,
            // whereas DevExpress's parser builds an InOperator from it.
            if (TakeSymbol("==") || TakeSymbol("=")) type = BinaryOperatorType.Equal;
            else if (TakeSymbol("<>") || TakeSymbol("!=")) type = BinaryOperatorType.NotEqual;
            else if (TakeSymbol("<=")) type = BinaryOperatorType.LessOrEqual;
            else if (TakeSymbol(">=")) type = BinaryOperatorType.GreaterOrEqual;
            else if (TakeSymbol("<")) type = BinaryOperatorType.Less;
            else if (TakeSymbol(">")) type = BinaryOperatorType.Greater;
            else if (TakeWord("Like")) type = BinaryOperatorType.Like;
            else return left;

            return new BinaryOperator(left, ParseAdditive(), type);
        }

        private CriteriaOperator ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                if (TakeSymbol("+")) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Plus);
                else if (TakeSymbol("-")) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Minus);
                else return left;
            }
        }

        private CriteriaOperator ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                if (TakeSymbol("*")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Multiply);
                else if (TakeSymbol("/")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Divide);
                else if (TakeSymbol("%")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Modulo);
                else return left;
            }
        }

        private CriteriaOperator ParseUnary()
        {
            if (TakeSymbol("-")) return new UnaryOperator(UnaryOperatorType.Minus, ParseUnary());
            if (TakeSymbol("+")) return new UnaryOperator(UnaryOperatorType.Plus, ParseUnary());
            return ParsePrimary();
        }

        private CriteriaOperator ParsePrimary()
        {
            SkipSpace();
            if (_pos >= _text.Length) throw Error("value or field expected");
            var c = _text[_pos];

            if (c == '(')
            {
                _pos++;
                var inner = ParseOr();
                Expect(")");
                return inner;
            }

            if (c == '\'') return new ConstantValue(ReadString());
            if (c == '#') return new ConstantValue(ReadDate());
            if (c == '?')
            {
                _pos++;
                return new OperandValue(null);
            }

            if (char.IsDigit(c) || (c == '.' && _pos + 1 < _text.Length && char.IsDigit(_text[_pos + 1]))) return new ConstantValue(ReadNumber());

            if (c == '[')
            {
                _pos++;
                var end = _text.IndexOf(']', _pos);
                if (end < 0) throw Error("']' expected");
                var name = _text.Substring(_pos, end - _pos).Trim();
                _pos = end + 1;
                return ParseFieldSuffix(new OperandProperty(name));
            }

            if (char.IsLetter(c) || c == '_')
            {
                var word = ReadIdentifier();
                if (string.Equals(word, "True", StringComparison.OrdinalIgnoreCase)) return new ConstantValue(true);
                if (string.Equals(word, "False", StringComparison.OrdinalIgnoreCase)) return new ConstantValue(false);
                if (string.Equals(word, "Null", StringComparison.OrdinalIgnoreCase)) return new ConstantValue(null);
                if (PeekSymbol("(")) return ParseFunction(word);
                return ParseFieldSuffix(new OperandProperty(word));
            }

            throw Error("unexpected '" + c + "'");
        }

        /// <summary>After a field: an optional [condition] and .Aggregate(expression) make it an aggregate over a collection.</summary>
        private CriteriaOperator ParseFieldSuffix(OperandProperty property)
        {
            SkipSpace();
            CriteriaOperator condition = null;
            var hasCondition = false;
            if (_pos < _text.Length && _text[_pos] == '[')
            {
                _pos++;
                hasCondition = true;
                SkipSpace();
                if (!TakeSymbol("]"))
                {
                    condition = ParseOr();
                    Expect("]");
                }
            }

            var save = _pos;
            SkipSpace();
            if (_pos < _text.Length && _text[_pos] == '.')
            {
                _pos++;
                SkipSpace();
                var name = _pos < _text.Length && char.IsLetter(_text[_pos]) ? ReadIdentifier() : null;
                Aggregate aggregate;
                if (name != null && Enum.TryParse(name, true, out aggregate) && PeekSymbol("("))
                {
                    Expect("(");
                    CriteriaOperator expression = null;
                    if (!TakeSymbol(")"))
                    {
                        expression = ParseOr();
                        Expect(")");
                    }

                    return new AggregateOperand(property, expression, aggregate, condition);
                }
            }

            if (hasCondition) throw Error("aggregate such as .Count() expected after a collection condition");
            _pos = save;
            return property;
        }

        private CriteriaOperator ParseFunction(string name)
        {
            Expect("(");
            var operands = new List<CriteriaOperator>();
            if (!TakeSymbol(")"))
            {
                do
                {
                    operands.Add(ParseOr());
                } while (TakeSymbol(","));

                Expect(")");
            }

            FunctionOperatorType type;
            // Only the names in the stub's short FunctionOperatorType list are recognised.
            // Built-in DevExpress functions outside it, such as GetYear or AddDays, become Custom
            // here with their name as the first operand, whereas DevExpress maps them to their own
            // function types.
            if (!Enum.TryParse(name, true, out type) || type == FunctionOperatorType.Custom)
            {
                operands.Insert(0, new ConstantValue(name));
                type = FunctionOperatorType.Custom;
            }

            return new FunctionOperator(type, operands);
        }

        private string ReadString()
        {
            var sb = new StringBuilder();
            _pos++;
            while (true)
            {
                if (_pos >= _text.Length) throw Error("closing quote expected");
                var c = _text[_pos++];
                if (c == '\'')
                {
                    if (_pos < _text.Length && _text[_pos] == '\'')
                    {
                        sb.Append('\'');
                        _pos++;
                        continue;
                    }

                    return sb.ToString();
                }

                sb.Append(c);
            }
        }

        private DateTime ReadDate()
        {
            var end = _text.IndexOf('#', _pos + 1);
            if (end < 0) throw Error("closing '#' expected");
            var body = _text.Substring(_pos + 1, end - _pos - 1).Trim();
            DateTime value;
            if (!DateTime.TryParse(body, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)) throw Error("date '" + body + "' not understood");
            _pos = end + 1;
            return value;
        }

        private object ReadNumber()
        {
            var start = _pos;
            while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.')) _pos++;
            var body = _text.Substring(start, _pos - start);
            var suffix = _pos < _text.Length ? char.ToLowerInvariant(_text[_pos]) : '\0';
            switch (suffix)
            {
                case 'm':
                    _pos++;
                    return decimal.Parse(body, CultureInfo.InvariantCulture);
                case 'f':
                    _pos++;
                    return float.Parse(body, CultureInfo.InvariantCulture);
                case 'l':
                    _pos++;
                    return long.Parse(body, CultureInfo.InvariantCulture);
            }

            if (body.Contains(".")) return double.Parse(body, CultureInfo.InvariantCulture);
            int i;
            if (int.TryParse(body, NumberStyles.None, CultureInfo.InvariantCulture, out i)) return i;
            return long.Parse(body, CultureInfo.InvariantCulture);
        }

        private string ReadIdentifier()
        {
            var start = _pos;
            while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_' ||
                                           (_text[_pos] == '.' && _pos + 1 < _text.Length && char.IsLetter(_text[_pos + 1]) && !IsAggregateAhead(_pos + 1))))
                _pos++;
            return _text.Substring(start, _pos - start);
        }

        /// <summary>True when the text at <paramref name="at"/> is an aggregate name followed by '(' (so a dot before it ends the field name).</summary>
        private bool IsAggregateAhead(int at)
        {
            var end = at;
            while (end < _text.Length && char.IsLetter(_text[end])) end++;
            Aggregate aggregate;
            var rest = end;
            while (rest < _text.Length && char.IsWhiteSpace(_text[rest])) rest++;
            return Enum.TryParse(_text.Substring(at, end - at), true, out aggregate) && rest < _text.Length && _text[rest] == '(';
        }

        private void SkipSpace()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos])) _pos++;
        }

        private bool PeekSymbol(string symbol)
        {
            SkipSpace();
            return string.CompareOrdinal(_text, _pos, symbol, 0, symbol.Length) == 0;
        }

        private bool TakeSymbol(string symbol)
        {
            if (!PeekSymbol(symbol)) return false;
            _pos += symbol.Length;
            return true;
        }

        private bool TakeWord(string word)
        {
            SkipSpace();
            if (_pos + word.Length > _text.Length || string.Compare(_text, _pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            var after = _pos + word.Length;
            if (after < _text.Length && (char.IsLetterOrDigit(_text[after]) || _text[after] == '_')) return false;
            _pos = after;
            return true;
        }

        private void Expect(string symbol)
        {
            if (!TakeSymbol(symbol)) throw Error("'" + symbol + "' expected");
        }
    }
}

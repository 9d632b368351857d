/*
 * Turns symbol sequences into function-call and quoted-string nodes. ParseCall reads a name made
 * of literal characters, requires an opening SecondarySymbol and a closing TerminatorSymbol, and
 * passes the inner symbols to the format or join builder. JoinExpression builds its arguments with
 * SplitArguments, which cuts the inner symbols at top-level TertiarySymbols and parses each piece
 * with Expression.Produce. ParseQuoted removes the outer PrimarySymbols and resolves backslash
 * escapes. Both node types produce their value through CreateLocalizedValue when the enclosing
 * expression is evaluated.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Serialization.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace galvotor.Library.Language.Serialization.Parser
{

internal abstract class FunctionCallExpression : LocalizedNode
{
    protected FunctionCallExpression()
    {
    }

    /// <summary>
    /// Returns null when the symbols do not have the call shape, so NospaceExpression.Produce can
    /// treat that as no match. A recognised shape with an unknown name throws instead. For example,
    /// j,o,i,n, Secondary, A, Tertiary, B, Terminator gives s = "join" and list = [A, Tertiary, B].
    /// </summary>
    public static FunctionCallExpression ParseCall(IEnumerable<Symbol> symbols)
    {
        string s = "";
        bool b = false;
        var list = new List<Symbol>();
        Symbol last = null;

        foreach (var sym in symbols)
        {
            // Before the opening symbol, only literal characters are allowed. An opening symbol
            // with no name in front of it, or any other symbol, rejects the whole sequence.
            if (!b)
            {
                if (sym is LiteralCharacterSymbol)
                {
                    s += sym.ToString();
                }
                else if (sym is SecondarySymbol && s.Length > 0)
                {
                    b = true;
                }
                else return null;
            }
            else
            {
                list.Add(sym);
            }
            last = sym;
        }
        // Input with no opening symbol at all, including empty input, is not a call.
        if (!b) return null;
        if (!(last is TerminatorSymbol))
            return null;
        // The closing terminator is removed, so the builders see only what lies between the
        // brackets.
        list.RemoveAt(list.Count - 1);
        switch (s)
        {
            case "format": return FormattedStringNode.FromSymbols(list);
            case "join": return JoinExpression.FromSymbols(list);
            default: throw new Exception("Identifier \"" + s + "\" is does not match any of the known operators.");
        }
    }

    /// <summary>
    /// Leading and trailing whitespace is trimmed first. Commas inside quotes or nested brackets
    /// stay in the current piece, and only depth-zero TertiarySymbols end an argument, which drops
    /// the separator itself. For example, A, Tertiary, f, Secondary, B, Tertiary, C, Terminator
    /// yields two arguments: A and f(B,C). An empty piece parses to null, and that null is still
    /// added to the list.
    /// </summary>
    public static List<Expression> SplitArguments(IEnumerable<Symbol> symbols)
    {
        var arguments = new List<Expression>();
        var current = new List<Symbol>();
        bool inQuotes = false;
        bool escaped = false;
        int depth = 0;

        foreach (var sym in symbols.NoSpaceSymbols())
        {
            // A PrimarySymbol closes the quote only when it is not escaped. Because the escape
            // flag is cleared by the very next symbol, a doubled backslash does not escape what
            // follows it.
            if (inQuotes)
            {
                if (sym is PrimarySymbol && !escaped)
                    inQuotes = false;
                if (escaped)
                    escaped = false;
                else if (sym is BackslashSymbol)
                    escaped = true;
                current.Add(sym);
            }
            else if (sym is PrimarySymbol)
            {
                inQuotes = true;
                current.Add(sym);
            }
            else if (sym is SecondarySymbol)
            {
                depth++;
                current.Add(sym);
            }
            else if (sym is TerminatorSymbol)
            {
                // A terminator with no open SecondarySymbol before it is rejected here.
                if (depth <= 0)
                    throw new Exception(StringResources.GetString(1265762362));
                depth--;
                current.Add(sym);
            }
            else if (sym is TertiarySymbol)
            {
                if (depth == 0)
                {
                    arguments.Add(Expression.Produce(current));
                    current.Clear();
                }
                else current.Add(sym);
            }
            else current.Add(sym);
        }
        // The final argument has no separator after it, so it is flushed here. Input with no
        // symbols returns an empty list.
        if (current.Count > 0)
        {
            arguments.Add(Expression.Produce(current));
            current.Clear();
        }
        return arguments;
    }
}

/// <summary>
/// Wraps a single input character as a one-character string; these are the symbols the tokenizer
/// receives.
/// </summary>
internal sealed class CharSymbol : Symbol
{
    private string _value;

    public CharSymbol(char c)
    {
        _value = c.ToString();
    }

    public override string ToString()
    {
        return _value;
    }
}

internal sealed class JoinExpression : FunctionCallExpression
{
    /// <summary>
    /// The first entry is the separator and every later entry is an item to join.
    /// </summary>
    private List<Expression> _arguments;

    public JoinExpression(List<Expression> arguments)
    {
        _arguments = arguments;
    }

    internal static JoinExpression FromSymbols(IEnumerable<Symbol> symbols)
    {
        return new JoinExpression(SplitArguments(symbols));
    }

    /// <summary>
    /// At least one argument is required, since index 0 is read unconditionally. An
    /// ILocalizedString separator is used as is; otherwise the separator is cast to string and
    /// wrapped in a LocalizedString. The items are passed on exactly as they evaluated.
    /// </summary>
    internal override object CreateLocalizedValue()
    {
        JoinedLocalizedString result;
        var separator = _arguments[0].Evaluate();
        var args = _arguments.Skip(1).Select(x => x.Evaluate()).ToArray();
        if (separator is ILocalizedString)
            result = new JoinedLocalizedString((ILocalizedString)separator, args);
        else
            result = new JoinedLocalizedString(new LocalizedString((string)separator), args);
        return result;
    }
}

/// <summary>
/// Its text comes from the string resource table rather than from constituent symbols.
/// </summary>
internal sealed class LiteralSymbol : Symbol
{
    public LiteralSymbol()
    {
    }

    public override string ToString()
    {
        return StringResources.GetString(1265762416);
    }
}

/// <summary>
/// Holds the unescaped text. Its value is a plain string, which
/// LocalizedStringSymbol.ToLocalizedString or JoinExpression wraps into a LocalizedString.
/// </summary>
internal sealed class QuotedStringExpression : LocalizedNode
{
    private string _value;

    public QuotedStringExpression(string value)
    {
        _value = value;
    }

    /// <summary>
    /// The input must both start and end with a PrimarySymbol, and the outer pair is removed.
    /// Inside, a backslash escapes the next symbol, which must be a quote or a backslash; anything
    /// else throws instead of returning null.
    /// </summary>
    public static QuotedStringExpression ParseQuoted(IEnumerable<Symbol> symbols)
    {
        // First would throw on empty input; NospaceExpression.Produce checks Any before calling
        // here. A lone PrimarySymbol counts as both first and last, so it yields an empty string.
        if (symbols.First() is PrimarySymbol && symbols.Last() is PrimarySymbol)
            symbols = symbols.Skip(1).SkipLast<Symbol>(1);
        else return null;

        var sb = new StringBuilder();
        bool escaped = false;
        foreach (var sym in symbols)
        {
            if (!escaped)
            {
                if (!(sym is BackslashSymbol))
                    sb.Append(sym.ToString());
                else escaped = true;
            }
            else
            {
                // Only the one symbol after a backslash is taken literally; the flag resets before
                // that symbol is checked.
                escaped = false;
                var s = sym.ToString();
                if (s == "\"" || s == "\\")
                {
                    sb.Append(sym.ToString());
                }
                else throw new Exception("Symbol \"\\\"\" or symbol \"\\\\\" was expected. Instead, we got \"" + s + "\".");
            }
        }

        return new QuotedStringExpression(sb.ToString());
    }

    public override string ToString()
    {
        return _value;
    }

    internal override object CreateLocalizedValue()
    {
        return _value;
    }
}
}

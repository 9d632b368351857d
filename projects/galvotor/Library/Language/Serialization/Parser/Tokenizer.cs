using System.Collections.Generic;
using System.Linq;
using System.Text;
using galvotor.Library.Language.Objects;
using Symbol = galvotor.Library.Language.Serialization.Parser.Symbol;
using Expression = galvotor.Library.Language.Serialization.Parser.Expression;

namespace galvotor.Library.Language.Serialization.Parser
{

#region Tokenizer

internal sealed class PrimarySymbol : Symbol
{
    /// <summary>
    /// Each bracket or separator token prints as its source character, so joining token strings
    /// rebuilds the key text.
    /// </summary>
    public override string ToString() => '"'.ToString();
}

internal sealed class SecondarySymbol : Symbol
{
    public override string ToString() => '('.ToString();
}

internal sealed class TertiarySymbol : Symbol
{
    public override string ToString() => ','.ToString();
}

internal sealed class BackslashSymbol : Symbol
{
    public override string ToString() => '\\'.ToString();
}

internal class CharacterSymbol : Symbol
{
    string val;
    public CharacterSymbol(char c)
    {
        this.val = c.ToString();
    }

    public override string ToString() => val;
}

/// <summary>
/// Marks a character that is kept as text rather than read as syntax: a plain character, or one that came after a backslash.
/// </summary>
internal sealed class LiteralCharacterSymbol : CharacterSymbol
{
    public LiteralCharacterSymbol(char c) : base(c)
    {
    }
}

internal sealed class TerminatorSymbol : Symbol
{
    public override string ToString() => ')'.ToString();
}

internal abstract class LocalizedNode : Symbol
{
    internal abstract object CreateLocalizedValue();
}

internal sealed class LocalizedKeyString : LocalizedNode
{
    string val;
    public LocalizedKeyString(string s)
    {
        val = s;
    }
    public static LocalizedKeyString FromSymbols(IEnumerable<Symbol> symbols)
    {
        // A run ending in the closing bracket is a function call, not a key, so null is returned
        // and the call form is tried next.
        if (symbols.LastOrDefault() is TerminatorSymbol)
            return null;

        StringBuilder sb = new StringBuilder();
        foreach (var symbol in symbols)
        {
            sb.Append(symbol.ToString());
        }

        return new LocalizedKeyString(sb.ToString());
    }
    internal override object CreateLocalizedValue()
    {
        return new TranslationKeyLocalizedString(val);
    }
}

internal sealed class FormattedStringNode : FunctionCallExpression
{
    List<Expression> exprs;

    public FormattedStringNode(List<Expression> exprs)
    {
        this.exprs = exprs;
    }
    internal static FormattedStringNode FromSymbols(IEnumerable<Symbol> symbols)
    {
        // Arguments are split by the base call; the node keeps them in the order they appear.
        return new FormattedStringNode(FunctionCallExpression.SplitArguments(symbols));
    }

    internal override object CreateLocalizedValue()
    {
        // The first expression is the format source; every later expression is evaluated in order
        // and passed as a format argument.
        object first = exprs[0].Evaluate();
        object[] args = exprs.Skip(1).Select(expr => expr.Evaluate()).ToArray();

        if (first is ILocalizedString)
            return new FormattedLocalizedString((ILocalizedString)first, args);

        // A non-localized first value must be a string here, or the cast throws
        // InvalidCastException.
        return new FormattedLocalizedString(new LocalizedString((string)first), args);
    }
}

/// <summary>
/// The tokenizer step: turns the characters of a serialized string (one <see cref="CharSymbol"/> each)
/// into the symbols the parser reads: '"' quote, '(' open, ')' close, ',' separator, '\\' escape and
/// ' ' space; every other character, and the character after a backslash, is a literal character.
/// </summary>
internal static class SymbolTokenizer
{
    public static IEnumerable<Symbol> Tokenize(IEnumerable<Symbol> characters)
    {
        bool escaped = false;
        foreach (var character in characters)
        {
            char c = character.ToString()[0];
            if (escaped)
            {
                escaped = false;
                yield return new LiteralCharacterSymbol(c);
                continue;
            }
            switch (c)
            {
                case '"': yield return new PrimarySymbol(); break;
                case '(': yield return new SecondarySymbol(); break;
                case ')': yield return new TerminatorSymbol(); break;
                case ',': yield return new TertiarySymbol(); break;
                case ' ': yield return new WhiteSpace(); break;
                case '\\':
                    escaped = true;
                    yield return new BackslashSymbol();
                    break;
                default: yield return new LiteralCharacterSymbol(c); break;
            }
        }
    }
}

#endregion
}

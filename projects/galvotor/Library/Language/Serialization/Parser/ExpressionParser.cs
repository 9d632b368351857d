/*
 * Defines the symbol tree for a serialized localized string and the pipeline that parses and
 * evaluates it. ParseLocalizedString tokenizes the characters and hands them to
 * LocalizedStringSymbol.Produce, then Expression.Produce trims whitespace and
 * NospaceExpression.Produce tries a quoted string, then a localized key, then a function call. Any
 * step returns null when nothing matches. Each wrapper stores the node below it as its single
 * constituent. Evaluation walks back down that chain to a LocalizedNode and calls
 * CreateLocalizedValue on it. MyExtensions provides the sequence helpers the parsers use.
 */
using galvotor.Library.Language.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace galvotor.Library.Language.Serialization.Parser
{
    // Base class for symbols in an Expression
    public abstract class Symbol
    {
        /// <summary>
        /// Stays null for symbols built with the parameterless constructor, such as WhiteSpace,
        /// CharSymbol and LiteralSymbol, which override ToString.
        /// </summary>
        private List<Symbol> constituentSymbols;

        // Every expression can be interpreted at a whole, but also be constructed by a list of symbols.
        public Symbol(params object[] symbols)
        {
            // Flattens the arguments: a Symbol is added whole and the contents of an
            // IEnumerable<Symbol> are spliced in. A null or any other value throws
            // ParserException. For example, new Expression(nospace) gives ConstituentSymbols =
            // [nospace].
            var symbs = new List<Symbol>();
            foreach(var sym in symbols)
            {
                if (sym is Symbol)
                    symbs.Add(sym as Symbol);
                else if (sym is IEnumerable<Symbol>)
                    foreach (var s in sym as IEnumerable<Symbol>)
                        symbs.Add(s);
                else throw new ParserException("Symbols array contains something that is neither an IEnumerable or a Symbol");
            }
            ConstituentSymbols = symbs;
        }
        public Symbol()
        {

        }

        /// <summary>
        /// For internal use
        /// </summary>
        public List<Symbol> ConstituentSymbols { get => constituentSymbols; set => constituentSymbols = value; }

        public override string ToString()
        {
            // Rebuilds the text by concatenating each constituent's own ToString, recursively.
            return ConstituentSymbols.Select(x => x.ToString()).StringConcatenate();
        }
    }
    public class ParserException : Exception
    {
        public ParserException(string message) : base(message)
        {
        }
    }
    public static class MyExtensions
    {
        /// <summary>
        /// Runs lazily and holds back the newest count items in a queue, yielding an item only once
        /// count newer ones have arrived. For example, [a,b,c,d] with count 1 yields a, b, c. A
        /// count of zero or less yields everything.
        /// </summary>
        public static IEnumerable<T> SkipLast<T>
            (this IEnumerable<T> source, int count)
        {
            var queue = new Queue<T>();
            int n = 0;
            foreach (var x in source)
            {
                if (n < count)
                {
                    queue.Enqueue(x);
                    n++;
                }
                else
                {
                    queue.Enqueue(x);
                    yield return queue.Dequeue();
                }
            }
        }
        /// <summary>
        /// An empty sequence gives an empty string.
        /// </summary>
        public static string StringConcatenate(this IEnumerable<string> source)
        {
            var builder = new StringBuilder();
            foreach (var text in source)
            {
                builder.Append(text);
            }
            return builder.ToString();
        }
        public static string StringConcatenate<T>(this IEnumerable<T> source, Func<T, string> projectionFunc)
        {
            return source.Aggregate(new StringBuilder(), (s, t) => s.Append(projectionFunc(t)), s => s.ToString());
        }

        /// <summary>
        /// Evaluates a function argument on a sequence and a seed value.
        /// </summary>
        /// <typeparam name="TSource">The type of the source sequence.</typeparam>
        /// <typeparam name="TResult">The type of the result. This can be any type.</typeparam>
        /// <param name="source">The source sequence.</param>
        /// <param name="seed">A startup value from which the accumulation begins.</param>
        /// <param name="projection">The accumulation function. Its result will be put as the next value to evaluate, but we will also add this result to our output.</param>
        /// <returns>Returns a sequence of results.</returns>
        public static IEnumerable<TResult> Rollup<TSource, TResult>
             (this IEnumerable<TSource> source, TResult seed, Func<TSource, TResult, TResult> projection)
        {
            // The seed itself is never yielded. For example, [1,2,3] with seed 0 and (x, acc) => x
            // + acc yields 1, 3, 6.
            foreach (TSource item in source)
            {
                seed = projection(item, seed);
                yield return seed;
            }
        }
        /// <summary>
        /// Only leading and trailing WhiteSpace symbols are removed; inner spaces stay. An
        /// all-whitespace input gives an empty list, because the start count already covers every
        /// symbol. The result is materialized as a List so callers can enumerate it repeatedly.
        /// </summary>
        public static IEnumerable<Symbol> NoSpaceSymbols(this IEnumerable<Symbol> symbols)
        {
            var spacesAtStart = symbols.TakeWhile(s => s is WhiteSpace).Count();
            var spacesAtEnd = symbols.Reverse().TakeWhile(s => s is WhiteSpace).Count();

            return symbols.Skip(spacesAtStart).SkipLast(spacesAtEnd).ToList();
        }
    }
    public class WhiteSpace : Symbol
    {
        public WhiteSpace()
        {

        }
        public override string ToString()
        {
            return " ";
        }
    }
    /// <summary>
    /// The top-level node of a parse; its single constituent is the Expression built by Produce.
    /// </summary>
    public class LocalizedStringSymbol : Symbol
    {

        public LocalizedStringSymbol(params object[] symbols) : base(symbols)
        {
        }

        public static LocalizedStringSymbol Produce(IEnumerable<Symbol> symbols)
        {
            var x = Expression.Produce(symbols);
            if (x != null)
                return new LocalizedStringSymbol(x);
            return null;
        }

        internal ILocalizedString ToLocalizedString()
        {
            var o = ((Expression)ConstituentSymbols[0]).Evaluate();
            if (o is ILocalizedString) return o as ILocalizedString;
            if (o is string) return new LocalizedString((string)o);
            // A null value also reaches this throw, and its type shows as empty in the message.
            throw new Exception(string.Format("The produced value {0} is neither a LocalizedString or a string.", o?.GetType()));
        }
    }
    public class Expression : Symbol
    {
        public Expression(params object[] symbols) : base(symbols)
        {
        }

        /// <summary>
        /// Whitespace is trimmed before parsing, so the quoted-string and call checks see the first
        /// and last real symbols.
        /// </summary>
        public static Expression Produce(IEnumerable<Symbol> symbols)
        {
            var x = NospaceExpression.Produce(symbols.NoSpaceSymbols() );
            if (x != null)
                return new Expression(x);
            return null;
        }
        internal virtual object Evaluate()
        {
            // Unwraps the NospaceExpression that Produce stored and evaluates it.
            return ((NospaceExpression)ConstituentHelper.Single<Symbol>(ConstituentSymbols)).EvaluateConstituent();
        }
    }
    public class NospaceExpression : Symbol
    {
        public NospaceExpression(params object[] symbols) : base(symbols)
        {
        }

        /// <summary>
        /// The first form that matches wins, in this order: quoted string, then localized key, then
        /// function call. Empty input, or input that matches none of them, gives null.
        /// </summary>
        public static NospaceExpression Produce(IEnumerable<Symbol> symbols)
        {
            if (!symbols.Any())
                return null;
            var str = QuotedStringExpression.ParseQuoted(symbols);
            if (str != null)
                return new NospaceExpression(str);
            var lsc = LocalizedKeyString.FromSymbols(symbols);
            if (lsc != null)
                return new NospaceExpression(lsc);
            var afc = FunctionCallExpression.ParseCall(symbols);
            if (afc != null)
                return new NospaceExpression(afc);
            return null;
        }

        /// <summary>
        /// Yields null when the constituent is not a LocalizedNode.
        /// </summary>
        internal object EvaluateConstituent()
        {
            var s = base.ConstituentSymbols[0];
            if (s is LocalizedNode)
            {
                return (s as LocalizedNode).CreateLocalizedValue();
            }
            return null;
        }
    }

    public class SerializedLocalizedStringParser
    {
        public static LocalizedStringSymbol ParseLocalizedString(string s)
        {
            // Every character becomes its own CharSymbol, and the tokenizer turns those into the
            // quote, bracket, separator, escape, space and literal symbols the parsers read.
            var x = LocalizedStringSymbol.Produce(SymbolTokenizer.Tokenize(s.Select(c => (Symbol)new CharSymbol(c))).ToList());
            // Only the case where no form matched arrives here as null. Malformed input can also
            // throw earlier from the parsers, for example on an unknown function name, a bad
            // escape or an unmatched terminator.
            if (x == null) throw new ParserException("Parse failed");
            return x;
        }
    }
}

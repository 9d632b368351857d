using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Language.Serialization.Parser
{
    public static class ConstituentHelper
    {
        /// <summary>
        /// The only constituent of a symbol, as T; throws ParserException when there is not exactly
        /// one or it is not a T.
        /// </summary>
        public static T Single<T>(IEnumerable<Symbol> constituentSymbols) where T : Symbol
        {
            if (constituentSymbols == null || constituentSymbols.Count() != 1 || !(constituentSymbols.First() is T))
                throw new ParserException("Exactly one constituent of type " + typeof(T).Name + " was expected.");
            return (T)constituentSymbols.First();
        }
    }
}

/*
 * Wraps one value and stores its ToString() text in a dictionary under a Guid key, then reads that
 * text back by position or by property name. The key is default(Guid) and only one entry is ever
 * added, so every lookup reads a one-element list. Property names only pick a position in that
 * list, and any position but 0 throws ArgumentOutOfRangeException.
 */
namespace galvotor.Library.Web.DbValue
{
    using System.Linq.Expressions;

    using System.Collections.Generic;
    using System.Linq;

    using System;

    [Serializable]
    public class Single<TFirst>
    {
        public Single(TFirst first) : this(first, new string[] { "Value" })
        {

        }

        private readonly System.Guid uniqueIdentifier = default;
        public Guid UniqueIdentifier => this.uniqueIdentifier;

        protected readonly Dictionary<Guid, List<string>> Collection = new Dictionary<Guid, List<string>>();

        public TFirst First { get; set; }

        public int KeyIndex { get; set; }
        protected readonly List<string> PropertyNames = new List<string>();
        public object this[int index]
        {
            get
            {
                return this.Collection[this.UniqueIdentifier][index];
            }
        }

        /// <summary>
        /// A name not in PropertyNames falls back to position 0; e.g. with the default names {
        /// "Value" }, both this["Value"] and this["x"] return the text of First.
        /// </summary>
        public object this[string name]
        {
            get
            {
                if (this.PropertyNames.Any(x => x == name))
                {
                    return this[this.PropertyNames.IndexOf(name)];
                }
                else
                {
                    return this[0];
                }

            }
        }
        public object ValueAtKeyIndex
        {
            get
            {
                return this[this.KeyIndex];
            }
        }

        public Single(TFirst first, string[] propertyNames)
        {
            this.uniqueIdentifier = default;
            this.PropertyNames.AddRange(propertyNames);

            this.First = first;
            // Only the text form is stored, so setting First later does not change what the
            // indexers return; a null reference passed as first makes this throw.
            Collection.Add(this.uniqueIdentifier, new List<string> { first.ToString() });
            this.KeyIndex = 0;
        }

        public Dictionary<Guid, List<string>> ToList()
        {
            return Collection;
        }
    }
}

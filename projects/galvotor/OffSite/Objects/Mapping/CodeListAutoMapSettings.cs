/*
 * Two plain settings classes: one flags whether a named property is automatically mapped, and the
 * other holds a list of those entries.
 */
using System.Collections.Generic;

namespace galvotor.OffSite.Objects.Mapping
{
    public class CodeListAutoMapProperty
    {
        public CodeListAutoMapProperty()
        {

        }

        private string _PropertyName;
        public string PropertyName
        {
            get { return this._PropertyName; }
            set { this._PropertyName = value; }
        }

        private bool _IsAutoMapProperty;
        public bool IsAutoMapProperty
        {
            get { return this._IsAutoMapProperty; }
            set { this._IsAutoMapProperty = value; }
        }
    }
    public class CodeListAutoMapSettings
    {
        public CodeListAutoMapSettings()
        {

        }

        /// <summary>
        /// No list is created by the constructor, so AutoMapProperties is null until assigned and
        /// callers must check before enumerating.
        /// </summary>
        private List<CodeListAutoMapProperty> _AutoMapProperties;
        public List<CodeListAutoMapProperty> AutoMapProperties
        {
            get { return this._AutoMapProperties; }
            set { this._AutoMapProperties = value; }
        }
    }
}

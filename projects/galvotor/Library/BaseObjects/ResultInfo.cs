/*
 * Describes one result message: a key, a severity that starts at ErrorSkip, free parameters, a
 * result type, groups of source field paths and a MethodInfo that produces the localized text.
 * GetSourceKey names where the result came from, built from the source field paths or else from
 * the plain Key. GetResultDescription invokes the stored method to get localized text.
 * GetResultDescriptionClass pairs that text with the severity in a ResultInfoDescriptionClass, for
 * callers that need only those two values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using galvotor.Library.Logging;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language;
using System.Reflection;

namespace galvotor.Library.BaseObjects
{
    public class ResultInfo
    {
        /// <summary>
        /// Namespace under which the language actions of result messages are registered.
        /// </summary>
        public const string AttributeNamespaceBaseObjects = "galvotor.Library.BaseObjects";

        #region Private Fields

        private Type _ResultType;
        /// <summary>
        /// The outer list holds groups and each inner list holds fields; GetSourceKey renders each
        /// group in brackets.
        /// </summary>
        private List<List<SourceFieldDescription>> _SourceDescriptionList;
        private SeverityEnum _Severity = SeverityEnum.ErrorSkip;
        private string _Key;
        private List<object> _Parameters;
        private MethodInfo _ResultMethod;

        #endregion Private Fields

        #region Public Constructors

        public ResultInfo()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public Type ResultType
        {
            get { return _ResultType; }
            set { _ResultType = value; }
        }
        public List<List<SourceFieldDescription>> SourceDescriptionList
        {
            get { return _SourceDescriptionList; }
            set { _SourceDescriptionList = value; }
        }

        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }

        /// <summary>
        /// For two groups holding fields p1,p2 and p3, where each p is a SourceFieldDescription
        /// path, this builds "[p1,p2],[p3]". The flag named first turns true after the first group,
        /// so commas land only between groups. An empty inner list gives "[]", and a field whose
        /// path is null adds nothing. With no groups at all, Key is returned, and it may be null.
        /// </summary>
        public string GetSourceKey()
        {
            string retVal = string.Empty;

            if(SourceDescriptionList != null && SourceDescriptionList.Count > 0)
            {
                bool first = false;
                foreach(var sdList in SourceDescriptionList)
                {
                    if(first)
                    {
                        retVal += ",";
                    }
                    retVal += "[";
                    bool start = false;
                    foreach (var sd in sdList)
                    {
                        if (start)
                        {
                            retVal += ",";
                        }
                        retVal += sd.GetPropertyPathWithRootType();
                        start = true;
                    }
                    retVal += "]";
                    first = true;

                }

                
            }
            else
            {
                return Key;
            }
            return retVal;

        }
        public SeverityEnum Severity
        {
            get { return _Severity; }
            set { _Severity = value; }
        }

        public List<object> Parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }
        public MethodInfo ResultMethod
        {
            get { return _ResultMethod; }
            set { _ResultMethod = value; }
        }

        #endregion Public Properties
        /// <summary>
        /// ResultMethod is invoked with a null target, so it must be static, take this ResultInfo
        /// as its one argument and return an ILocalizedString, which is then asked for text in the
        /// given language. Any exception, whether from a mismatched signature, a failing cast or
        /// the method itself, is caught and null is returned. Null is also returned when no method
        /// is set or the method returns null.
        /// </summary>
        public string GetResultDescription(string language = "En")
        {
            if(ResultMethod != null)
            {
                try {
                    var localizedResult = (ILocalizedString)ResultMethod.Invoke(null, new object[] { this });

                    if(localizedResult != null)
                    {
                        return localizedResult.GetString(language);
                    }
                }
                catch(Exception)
                {

                }
            }
            return null;
        }

        /// <summary>
        /// Description is null whenever GetResultDescription yields null; Severity is copied at
        /// call time.
        /// </summary>
        public ResultInfoDescriptionClass GetResultDescriptionClass(string language = "En")
        {
            return new ResultInfoDescriptionClass() { Description = GetResultDescription(language), Severity = Severity };
        }

    }

    /// <summary>
    /// Plain carrier; unlike ResultInfo, its Severity field has no initializer.
    /// </summary>
    public class ResultInfoDescriptionClass
    {
        private string _Description;
        private SeverityEnum _Severity;
        public ResultInfoDescriptionClass()
        { }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        public SeverityEnum Severity
        {
            get { return _Severity; }
            set { _Severity = value; }
        }

    }
}

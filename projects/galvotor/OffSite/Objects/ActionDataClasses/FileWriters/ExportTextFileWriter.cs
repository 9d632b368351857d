/*
 * Turns objects into delimited text lines and writes them through a StreamWriter over the stream
 * held by FileBase. For each object, an AttributeHandler supplies the ordered property
 * definitions. Formatting and validation attributes are applied to every property value, the
 * delimiter is optionally replaced inside values, and the values are joined with Delimiter and
 * ended with LineSeparator. WriteObjectParsed does this by reflection on every call, while
 * WriteObject compiles an expression tree once per source type and handler and caches it in the
 * base class list. Header lines are queued in _WriteAtInitList and written whenever a writer is
 * created over a stream, and the line being built waits in _bufferValue until FlushObject writes
 * it.
 */
using galvotor.Library.Attributes;
using galvotor.Library.Attributes.Containers;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.Attributes.Support;
using galvotor.Library.BaseObjects;
using galvotor.Library.Export;
using galvotor.Library.Generics;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters
{
    /// <summary>
    /// Export textfiles
    /// </summary>
    public class ExportTextFileWriter : FileBase
    {
        /// <summary>
        /// Read by GetStreamWriter when OpenStream or OpenFromAction creates the writer, where null
        /// means UTF-8 without byte order mark. Only the Encoding constructor sets it; the (Stream,
        /// Encoding) constructor hands its encoding straight to the writer without storing it.
        /// </summary>
        private Encoding _encoding;
        private StreamWriter _Writer;
        private bool _replaceDelimiterInValue;
        /// <summary>
        /// Text of the line being built by WriteObject or WriteObjectParsed. It is set to null
        /// after a completed write, so FlushObject then writes nothing.
        /// </summary>
        private string _bufferValue;
        /// <summary>
        /// Delimiter and line separator both start null. String concatenation and
        /// StreamWriter.Write treat null as empty, so unset values put nothing between fields or
        /// after lines.
        /// </summary>
        private string _delimiter;
        private string _lineSeparator;
        /// <summary>
        /// Header lines queued by the header methods. Each time a writer is created over a stream,
        /// every entry is written first, each followed by LineSeparator. Entries are never removed.
        /// </summary>
        private List<string> _WriteAtInitList = new List<string>();
        /// <summary>
        /// Empty by default, so with replacement switched on the delimiter is simply removed from
        /// values, for example "a;b" becomes "ab".
        /// </summary>
        private string _delimiterReplaceStringInValue = string.Empty;
        /// <summary>
        /// Init with Directory. File will be placed in the Directory. Will call <see cref="OpenFromAction(DirectoryInfo, IActionDataHolder{ActionDataFileClass}, bool)"/>
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="actionData"></param>
        public ExportTextFileWriter(DirectoryInfo directory, ref IActionDataHolder<ActionDataFileClass> actionData) : base(directory, actionData, false)
        {
            // The header queue is still empty when a constructor body runs, because only the
            // header methods add to it, so this call writes nothing. The other stream constructors
            // behave the same.
            SetWriter(new StreamWriter(FileStream, new UTF8Encoding(false), 1024, true));
            WriteLinesToWriter(_Writer, _WriteAtInitList);
        }
        /// <summary>
        /// Writes into a file at filestream
        /// </summary>
        /// <param name="fileStream"></param>
        public ExportTextFileWriter(Stream fileStream) : base(fileStream)
        {
            // Always UTF-8 without byte order mark, since this constructor leaves _encoding unset.
            SetWriter(new StreamWriter(FileStream, new UTF8Encoding(false), 1024, true));
            WriteLinesToWriter(_Writer, _WriteAtInitList);
        }
        /// <summary>
        /// Writes into a file at filestream with defined encoding
        /// </summary>
        /// <param name="fileStream"></param>
        /// <param name="encoding"></param>
        public ExportTextFileWriter(Stream fileStream, Encoding encoding) : base(fileStream)
        {
            // The encoding applies only to this writer. _encoding stays null, so a later
            // OpenStream on this instance falls back to UTF-8.
            SetWriter(new StreamWriter(FileStream, encoding, 1024, true));
            WriteLinesToWriter(_Writer, _WriteAtInitList);
        }

        /// <summary>
        /// Used for serilization
        /// </summary>
        public ExportTextFileWriter()
        {

        }
        /// <summary>
        /// Init with defined encoding
        /// </summary>
        /// <param name="encoding"></param>
        public ExportTextFileWriter(Encoding encoding)
        {
            // Only stored here. No writer exists until OpenStream or OpenFromAction is called, and
            // those create it with this encoding.
            _encoding = encoding;
        }
        /// <summary>
        /// <inheritdoc cref="FileBase.OpenFromAction(DirectoryInfo, IActionDataHolder{ActionDataFileClass}, bool)"/>
        /// </summary>
        public override void OpenFromAction(DirectoryInfo directory, IActionDataHolder<ActionDataFileClass> actionData, bool readOnly = true)
        {
            base.OpenFromAction(directory, actionData, readOnly);
            // The new writer wraps whatever FileStream holds after the base call and replaces the
            // previous _Writer reference.
            SetWriter(GetStreamWriter());
            // Queued header lines go to the start of the stream, so headers must be requested
            // before opening to be written this way.
            WriteLinesToWriter(_Writer, _WriteAtInitList);
        }
        /// <summary>
        /// Returns the stream writer
        /// </summary>
        /// <returns></returns>
        private StreamWriter GetStreamWriter()
        {
            // Without an encoding, StreamWriter uses its default, which is UTF-8 without a byte
            // order mark. The writer leaves the stream open: FileBase closes it after its last
            // flush into the archive.
            if (_encoding == null)
            {
                return new StreamWriter(FileStream, new UTF8Encoding(false), 1024, true);
            }
            return new StreamWriter(FileStream, _encoding, 1024, true);
        }
        /// <summary>
        /// <inheritdoc cref="FileBase.OpenStream(Stream)"/>
        /// </summary>
        public override void OpenStream(Stream fileStream)
        {
            base.OpenStream(fileStream);
            SetWriter(GetStreamWriter());
            WriteLinesToWriter(_Writer, _WriteAtInitList);
        }

        /// <summary>
        /// Writes each line followed by LineSeparator. StreamWriter.Write ignores a null string, so
        /// with no separator set the lines run together.
        /// </summary>
        private void WriteLinesToWriter(StreamWriter s, List<string> lines)
        {
            foreach (string line in lines)
            {
                s.Write(line);
                s.Write(LineSeparator);
            }
        }

        /// <summary>
        /// Defines the desired delimiter
        /// </summary>
        public string Delimiter
        {
            get
            {
                return _delimiter;
            }
            set { _delimiter = value; }
        }

        /// <summary>
        /// Defines the desired LineSeparator
        /// </summary>
        public string LineSeparator
        {
            get
            {
                return _lineSeparator;
            }
            set { _lineSeparator = value; }
        }



        /// <summary>
        /// Returns the StreamWriter. < see cref="OpenFromAction(DirectoryInfo, IActionDataHolder{ActionDataFileClass}, bool)"/> will be initiated for the streamwriter, hence the wirter remains open
        /// </summary>
        public StreamWriter Writer
        {
            // Null until a stream constructor, OpenStream or OpenFromAction has created a writer,
            // and FlushObject needs it set.
            get { return _Writer; }
        }

        private void SetWriter(StreamWriter s)
        {
            _Writer = s;
        }
        /// <summary>
        /// Gets or sets, if the delimiter is to be replaced by a value: default false
        /// </summary>
        public bool ReplaceDelimiterInValue
        {
            get
            {
                return _replaceDelimiterInValue;
            }
            // Both write paths read this on every call, including compiled delegates already
            // cached, so a change takes effect with the next object.
            set { _replaceDelimiterInValue = value; }
        }
        /// <summary>
        /// Gets or sets, with which replacement value the seperator shall be replaced, by _replaceDelimiterInValue
        /// </summary>
        public string DelimiterReplaceStringInValue
        {
            get
            {
                return _delimiterReplaceStringInValue;
            }
            set { _delimiterReplaceStringInValue = value; }
        }
        /// <summary>
        /// <inheritdoc cref="FileBase.WriteObjectParsed{T}(T, AttributeHandler)"/>
        /// <para>Parses <see cref="DelimiterReplaceStringInValue"/> in each value if <see cref="ReplaceDelimiterInValue"/> is true</para>
        /// </summary>
        public override BaseResultInfoWrapper WriteObjectParsed<T>(T source, AttributeHandler attributeHandler)
        {
            // Shared instance state used by both write paths; each call starts the line from
            // empty.
            _bufferValue = string.Empty;

            object fieldValue;
            PropertyInfo currentProperty;
            BaseResultInfoWrapper returnInfo = new BaseResultInfoWrapper();
            // Ordered property definitions for this source. Their order becomes the column order
            // of the line.
            List<AttributeOperationsDefinition> opsDefinition = attributeHandler.GetAttributeOperationsDefinition(source);
            for (int i = 0; i < opsDefinition.Count(); i++)
            {
                // Reset for each property, so the stop check after the inner loop only sees the
                // last validation run on this property.
                var currentResult = new BaseResultInfoWrapper();
                currentProperty = opsDefinition[i].Field;
                // Value read by reflection. Formatting attributes replace it in turn, so each one
                // receives the previous one's output.
                fieldValue = currentProperty.GetValue(source);
                foreach (var attr in opsDefinition[i].Operations)
                {
                    var attrType = attr.GetType();
                    if (_IFormattingAttributeType.IsAssignableFrom(attrType))
                    {
                        fieldValue = ((IFormattingAttribute)attr).Execute(fieldValue, currentProperty.Name);
                    }
                    else if (_IValidationAttributeType.IsAssignableFrom(attrType))
                    {
                        currentResult = ((IValidationAttribute)attr).Execute(new SourceFieldDescription { PropertyList = new List<PropertyInfo> { currentProperty }, Value = fieldValue });
                        returnInfo.ListOfResultInfo.AddRange(currentResult.ListOfResultInfo);
                        // A severity above ContinueWithActionState ends this attribute loop.
                        // Through the check below it also ends the whole line, leaving the buffer
                        // with only the earlier columns.
                        if (currentResult.Severity > SeverityEnum.ContinueWithActionState)
                        {
                            break;
                        }
                    }
                }
                if (currentResult.Severity > SeverityEnum.ContinueWithActionState)
                {
                    break;
                }
                if (_replaceDelimiterInValue)
                {
                    // The null-conditional Length check skips replacement when the delimiter is
                    // null or empty, and null values stay null.
                    if (_delimiter?.Length > 0 && fieldValue != null)
                    {
                        fieldValue = fieldValue.ToString().Replace(_delimiter, _delimiterReplaceStringInValue);
                    }
                }

                // Example with Delimiter ";", replacement "," switched on, and values 1, "x;y" and
                // null: the buffer becomes "1;x,y;" plus LineSeparator. A null value appends
                // nothing, but its delimiter or separator is still added.
                _bufferValue += fieldValue;
                if (i < opsDefinition.Count() - 1)
                {
                    _bufferValue += Delimiter;
                }
                else
                {
                    _bufferValue += LineSeparator;
                }
            }
            // ShouldSkip on the collected results decides the write. When it returns true, nothing
            // reaches the file and the buffer is left as built.
            if (!returnInfo.ShouldSkip())
            {
                FlushObject();
                // Cleared so a repeated FlushObject does not write the same line twice.
                _bufferValue = null;
            }
            return returnInfo;
        }

        /// <summary>
        /// Compiles and caches a write function per source type and attribute handler
        /// <para><inheritdoc cref="FileBase.WriteObject{T}(T, AttributeHandler)"/></para>
        /// </summary>
        public override BaseResultInfoWrapper WriteObject<T>(T source, AttributeHandler attributeHandler)
        {
            #region File Compiler

            _bufferValue = string.Empty;
            Type type = source.GetType();
            // Looks up the base list by exact runtime type and handler (compared with ==). OfType
            // ignores holders of other writer kinds.
            var acch = _AttributeCompilationHolder.Where(s => s.SourceType == type && s.AttributeHandler == attributeHandler).OfType<AttributeCompilationHolderForExportTextFileWriter>().FirstOrDefault();
            // Compilation happens only for the first object of a type and handler pair. That
            // object's property definitions and attribute instances are baked into the delegate
            // and reused for every later object.
            if (acch == null)
            {
                acch = new AttributeCompilationHolderForExportTextFileWriter();
                acch.SourceType = type;
                acch.AttributeHandler = attributeHandler;

                var methods = new List<Expression>();

                var severityPropName = ReflectionHelper.GetPropertyInfoFromExpression<BaseResultInfoWrapper, SeverityEnum>(s => s.Severity);
                // Severities are compared as ints inside the tree, so the constant is the enum
                // value converted to int.
                var compare = Expression.Constant((int)SeverityEnum.ContinueWithActionState);
                var fileBase = Expression.Parameter(typeof(FileBase), "fileBase");
                // The delegate receives the writer as FileBase and converts it back. Delimiter,
                // LineSeparator and the replacement settings are therefore read from the instance
                // at each invocation, not fixed at compile time.
                var fileBaseAsInst = Expression.Convert(fileBase, typeof(ExportTextFileWriter));
                var sourceObj = Expression.Parameter(typeof(object), "o");
                var sourceObjAsType = Expression.Convert(sourceObj, type);

                // Return label of the block. Every exit, early or at the end, hands back
                // returnResHolder.
                var returnTarg = Expression.Label(typeof(ResultHolderForClassTextFileWriter));
                // Declared as a variable but passed as a lambda parameter below. The caller
                // supplies the holder, and retVal and currentVal serve as scratch slots in the
                // same way.
                var returnResHolder = Expression.Variable(typeof(ResultHolderForClassTextFileWriter), "returnResHolder");
                var returnResHolderBufferValueProp = Expression.Property(returnResHolder, ReflectionHelper.GetPropertyInfoFromExpression<ResultHolderForClassTextFileWriter, string>(s => s.BufferValue));
                var returnResHolderResultInfoWrapper = Expression.Property(returnResHolder, ReflectionHelper.GetPropertyInfoFromExpression<ResultHolderForClassTextFileWriter, BaseResultInfoWrapper>(s => s.ResultInfoWrapper));

                var returnResHolderResultInfoWrapperListResultInfo = ReflectionHelper.GetPropertyInfoFromExpression<BaseResultInfoWrapper, List<ResultInfo>>(s => s.ListOfResultInfo);
                MethodInfo lstAddRange = ReflectionHelper.GetMethodInfo<BaseResultInfoWrapper>(s => s.ListOfResultInfo.AddRange(default(IEnumerable<ResultInfo>)));
                MethodInfo formattingExec = ReflectionHelper.GetMethodInfo<IFormattingAttribute>(s => s.Execute(default(object), default(string)));
                MethodInfo validationExec = ReflectionHelper.GetMethodInfo<IValidationAttribute>(s => s.Execute(default(SourceFieldDescription)));

                // Replaces whatever ResultInfoWrapper the caller put in the holder, so validation
                // results collect in a fresh wrapper.
                methods.Add(Expression.Assign(returnResHolderResultInfoWrapper, Expression.New(typeof(BaseResultInfoWrapper)))); // var attrResult = new BaseResultInfoWrapper();

                var attrResultListProp = Expression.Property(returnResHolderResultInfoWrapper, returnResHolderResultInfoWrapperListResultInfo);

                var retVal = Expression.Variable(typeof(BaseResultInfoWrapper), "retVal");

                var opsDefinition = attributeHandler.GetAttributeOperationsDefinition(source);
                var currentVal = Expression.Parameter(typeof(object), "currentVal");
                var fieldOutExp = Expression.Parameter(typeof(object), "fieldOutExp");
                var propOutExp = Expression.Parameter(typeof(string), "propOutExp");
                Expression.Lambda<Func<object, object, string, string>>(Expression.Call(Expression.Convert(fieldOutExp, typeof(IFormattingAttribute)), formattingExec, currentVal, propOutExp), currentVal, fieldOutExp, propOutExp);

                currentVal = Expression.Parameter(typeof(object), "currentVal");
                fieldOutExp = Expression.Parameter(typeof(object), "fieldOutExp");
                var sourcePropInfo = Expression.Parameter(typeof(PropertyInfo), "sourcePropInfo");
                Expression.Lambda<Func<object, object, PropertyInfo, BaseResultInfoWrapper>>(Expression.Call(Expression.Convert(fieldOutExp, typeof(IValidationAttribute)), validationExec, Expression.MemberInit(Expression.New(typeof(SourceFieldDescription)),
                    Expression.Bind(typeof(SourceFieldDescription).GetMethod("set_PropertyList"), Expression.ListInit(Expression.New(typeof(List<PropertyInfo>)),
                    Expression.ElementInit(typeof(List<PropertyInfo>).GetMethod("Add", new[] { typeof(PropertyInfo) }), sourcePropInfo))),
                    Expression.Bind(typeof(SourceFieldDescription).GetMethod("set_Value"), currentVal))), currentVal, fieldOutExp, sourcePropInfo);


                // Scratch slot the generated code uses for the current value. It becomes the last
                // lambda parameter and is passed null.
                currentVal = Expression.Variable(typeof(object));

                for (int i = 0; i < opsDefinition.Count(); i++)
                {
                    // Reads the property directly through the typed source and boxes it to object
                    // for the attribute calls.
                    var assVal = Expression.Assign(currentVal, Expression.Convert(Expression.Property(sourceObjAsType, opsDefinition[i].Field), typeof(object))); //currentVal = o.intProp;
                    methods.Add(assVal);

                    foreach (var attr in opsDefinition[i].Operations)
                    {
                        // Attribute instances are embedded as constants, so any state they carry
                        // is shared by every later call of the cached delegate.
                        var attrInst = Expression.Constant(attr);
                        var attrType = attr.GetType();
                        if (_IFormattingAttributeType.IsAssignableFrom(attrType))
                        {
                            var sourcePropInfoExp = Expression.Constant(opsDefinition[i].Field.Name);
                            var assField = Expression.Assign(currentVal, Expression.Call(attrInst, formattingExec, currentVal, sourcePropInfoExp)); //currentVal = ((IFormattingAttribute)attr).Execute(currentVal, propName);

                            methods.Add(assField);
                        }
                        else if (_IValidationAttributeType.IsAssignableFrom(attrType))
                        {
                            var currentValPropInfo = Expression.Parameter(typeof(PropertyInfo), "cVP");
                            var currentValFieldOutExp = Expression.Parameter(typeof(object), "cVFO");
                            var sourcePropInfoExpLam = Expression.Lambda<Func<PropertyInfo, object, SourceFieldDescription>>(Expression.MemberInit(Expression.New(typeof(SourceFieldDescription)),
                                Expression.Bind(typeof(SourceFieldDescription).GetMethod("set_PropertyList"), Expression.ListInit(Expression.New(typeof(List<PropertyInfo>)),
                                Expression.ElementInit(typeof(List<PropertyInfo>).GetMethod("Add", new[] { typeof(PropertyInfo) }), currentValPropInfo))),
                                Expression.Bind(typeof(SourceFieldDescription).GetMethod("set_Value"), currentValFieldOutExp)), currentValPropInfo, currentValFieldOutExp);

                            // An inline lambda builds a SourceFieldDescription from the property
                            // and the current value, which is then passed to the validation
                            // attribute.
                            var assField = Expression.Call(attrInst, validationExec, Expression.Invoke(sourcePropInfoExpLam, Expression.Constant(opsDefinition[i].Field), currentVal));
                            var assRet = Expression.Assign(retVal, assField);
                            var incRetValList = Expression.Call(attrResultListProp, lstAddRange, Expression.Property(retVal, returnResHolderResultInfoWrapperListResultInfo));

                            // Early return: the holder comes back at once, with the buffer holding
                            // only the columns added so far.
                            var ifThenRetVal = Expression.IfThen(Expression.GreaterThan(Expression.Convert(Expression.Property(retVal, severityPropName), typeof(int)), compare), Expression.Return(returnTarg, returnResHolder));

                            methods.Add(assRet);
                            methods.Add(incRetValList);
                            methods.Add(ifThenRetVal);
                        }
                    }
                    var rdvProp = ReflectionHelper.GetPropertyInfoFromExpression<ExportTextFileWriter, bool>(s => s.ReplaceDelimiterInValue);
                    var rdvPropExp = Expression.Property(fileBaseAsInst, rdvProp);
                    var ddvProp = ReflectionHelper.GetPropertyInfoFromExpression<ExportTextFileWriter, string>(s => s.DelimiterReplaceStringInValue);
                    var ddvPropExp = Expression.Property(fileBaseAsInst, ddvProp);
                    var obvProp = ReflectionHelper.GetPropertyInfoFromExpression<ExportTextFileWriter, string>(s => s.Delimiter);
                    var obvPropExp = Expression.Property(fileBaseAsInst, obvProp);
                    var lsProp = ReflectionHelper.GetPropertyInfoFromExpression<ExportTextFileWriter, string>(s => s.LineSeparator);
                    var lsPropExp = Expression.Property(fileBaseAsInst, lsProp);


                    var strLenProp = ReflectionHelper.GetPropertyInfoFromExpression<string, int>(s => s.Length);
                    var convertObjToStr = ReflectionHelper.GetMethodInfo<object>(s => s.ToString());
                    var convertStrToStrWrepl = ReflectionHelper.GetMethodInfo<string>(s => s.Replace(default(string), default(string)));

                    var rpdv = Expression.Equal(rdvPropExp, Expression.Constant(true));
                    var rpdvDelim = Expression.NotEqual(obvPropExp, Expression.Constant(null));
                    var rpdvDelimVal = Expression.GreaterThan(Expression.Property(obvPropExp, strLenProp), Expression.Constant(0));
                    var rpdvVal = Expression.NotEqual(currentVal, Expression.Constant(null));
                    var replVal = Expression.Assign(currentVal, Expression.Call(Expression.Call(currentVal, convertObjToStr), convertStrToStrWrepl, obvPropExp, ddvPropExp));

                    // AndAlso short-circuits, so Length is not read on a null delimiter and
                    // ToString is not called on a null value.
                    var ifDelimNWhereExistsReplaceVal = Expression.IfThen(Expression.AndAlso(Expression.AndAlso(Expression.AndAlso(rpdv, rpdvDelim), rpdvDelimVal), rpdvVal), replVal);
                    methods.Add(ifDelimNWhereExistsReplaceVal);

                    // string.Concat(string, string) treats null arguments as empty, so an unset
                    // Delimiter or LineSeparator adds nothing.
                    MethodInfo sConcat = typeof(string).GetMethod("Concat", new[] { typeof(string), typeof(string) });


                    // A null value adds nothing, but the delimiter or line separator below is
                    // still appended, which keeps column positions.
                    methods.Add(Expression.IfThen(rpdvVal, Expression.Assign(returnResHolderBufferValueProp, Expression.Call(sConcat, returnResHolderBufferValueProp, Expression.Call(currentVal, convertObjToStr)))));
                    // This loop runs while building the tree, so whether a delimiter or the line
                    // separator follows each column is fixed in the generated code.
                    if (i < opsDefinition.Count() - 1)
                    {
                        methods.Add(Expression.Assign(returnResHolderBufferValueProp, Expression.Call(sConcat, returnResHolderBufferValueProp, obvPropExp))); //textBuffer += delim;
                    }
                    else
                    {
                        methods.Add(Expression.Assign(returnResHolderBufferValueProp, Expression.Call(sConcat, returnResHolderBufferValueProp, lsPropExp))); //textBuffer += lineSep;
                    }
                }
                methods.Add(Expression.Return(returnTarg, returnResHolder));
                // A typed label needs a default value. Control reaches it through the return just
                // above, which carries returnResHolder.
                methods.Add(Expression.Label(returnTarg, Expression.New(typeof(ResultHolderForClassTextFileWriter))));
                BlockExpression fileCompFunction = Expression.Block(typeof(ResultHolderForClassTextFileWriter), methods);
                // Delegate parameters are the writer, the source, the result holder and the two
                // scratch slots retVal and currentVal.
                acch.CompiledWriteFunction = Expression.Lambda<Func<FileBase, object, ResultHolderForClassTextFileWriter, BaseResultInfoWrapper, object, ResultHolderForClassTextFileWriter>>(fileCompFunction, fileBase, sourceObj, returnResHolder, retVal, currentVal).Compile();
                _AttributeCompilationHolder.Add(acch);
            }

            // The holder starts with the buffer just cleared, so the generated concatenations
            // build the line from empty.
            var returnVal = new ResultHolderForClassTextFileWriter();
            returnVal.BufferValue = _bufferValue;
            returnVal.ResultInfoWrapper = new BaseResultInfoWrapper();
            var invokeFunc = new BaseResultInfoWrapper();
            // invokeFunc and null only seed the scratch slots retVal and currentVal.
            var res = acch.CompiledWriteFunction.Invoke(this, source, returnVal, invokeFunc, null);
            // As in WriteObjectParsed, ShouldSkip decides. The built text is copied into
            // _bufferValue only when it will be written.
            if (!res.ResultInfoWrapper.ShouldSkip())
            {
                _bufferValue = res.BufferValue;
                FlushObject();
                _bufferValue = null;
            }
            #endregion
            // Returns the wrapper created inside the delegate, which holds the validation results,
            // not the one assigned before the call.
            return res.ResultInfoWrapper;
        }
        /// <summary>
        /// Collects the values of the <see cref="FieldNameAttribute"/> of the exported properties in T as a header line, which is written when the writer is opened
        /// </summary>
        public void WriteHeaderFromPropertyFieldNameAttributes<T>(bool includeDelimiter, bool addQuotes = false)
        {
            List<string> attrList = new List<string>();
            var outString = String.Empty;

            // Takes public properties in metadata token order. The header lines up with the data
            // only when this order matches the column order the write methods produce.
            var fieldFilteredPropList = System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(T)).GetProperties().OrderBy(s => s.MetadataToken).ToList();
            var fieldFilteredPropListCount = fieldFilteredPropList.Count;
            for (int k = 0; k < fieldFilteredPropListCount; k++)
            {
                var s = fieldFilteredPropList.ElementAt(k);
                if (s.GetCustomAttribute<IsNotExportedAttribute>() == null)
                {
                    // Every exported property must carry FieldNameAttribute, because its Value is
                    // read without a null check.
                    attrList.Add(s.GetCustomAttribute<FieldNameAttribute>().Value);
                }
            }

            for (int i = 0; i < attrList.Count; i++)
            {
                // Example with Delimiter ";", names Id and Name, and both flags true: the result
                // is "Id";"Name" with each name in quotes. With includeDelimiter false the names
                // run together.
                outString += (includeDelimiter && i > 0 ? Delimiter : String.Empty) + (addQuotes ? "\"" : string.Empty) + attrList[i] + (addQuotes ? "\"" : string.Empty);
            }

            if (!string.IsNullOrEmpty(outString))
            {
                // Only queued. It reaches the file when OpenStream or OpenFromAction next creates
                // a writer, and each call queues another line.
                _WriteAtInitList.Add(outString);
            }
        }
        /// <summary>
        /// Gets the names of the properties in T, if a <see cref="FieldNameAttribute"/> is defined, then it will use its Value, see <see cref="AttributeOperationsDefinition"/>
        /// </summary>
        public void WriteHeaderFromPropertyNames<T>(bool includeDelimiter, AttributeHandler attributeHandler = null)
        {
            var buffer = string.Empty;
            List<PropertyInfo> fieldFilteredPropList = null;
            // The handler is asked with default(T), which is null for reference types. When it
            // returns no definitions, all public properties are used instead.
            var attrOps = attributeHandler?.GetAttributeOperationsDefinition(default(T));
            if (attrOps == null || (attrOps != null && !attrOps.Any()))
            {
                fieldFilteredPropList = System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(T)).GetProperties().OrderBy(s => s.MetadataToken).ToList();
            }
            else
            {
                fieldFilteredPropList = attrOps.Select(s => s.Field).ToList();
            }
            // Only value-type and string properties are kept for the header.
            fieldFilteredPropList = fieldFilteredPropList.Where(s => s.PropertyType.IsValueType || s.PropertyType == typeof(string)).ToList();
            var fieldFilteredPropListCount = fieldFilteredPropList.Count;
            for (int k = 0; k < fieldFilteredPropListCount; k++)
            {
                var s = fieldFilteredPropList.ElementAt(k);
                bool doContinue = false;

                if (s.GetCustomAttribute<IsNotExportedAttribute>() != null)
                {
                    doContinue = true;
                }
                if (!doContinue)
                {
                    var fieldNameAttr = s.GetCustomAttribute<FieldNameAttribute>();

                    // A missing or blank FieldNameAttribute value falls back to the property name.
                    if (fieldNameAttr != null && !string.IsNullOrWhiteSpace(fieldNameAttr.Value))
                    {
                        buffer += fieldNameAttr.Value;
                    }
                    else
                    {
                        buffer += s.Name;
                    }
                    // The delimiter is added only when an exported property follows, so there is
                    // no trailing delimiter. For A, B (not exported) and C the header is "A;C".
                    if (includeDelimiter && fieldFilteredPropList.Skip(k + 1).Any(p => p.GetCustomAttribute<IsNotExportedAttribute>() == null))
                    {
                        buffer += Delimiter;
                    }
                }
            }

            if (!string.IsNullOrEmpty(buffer))
            {
                // Queued and, when a writer is already open, also written at once. The queued copy
                // is written again if OpenStream or OpenFromAction later recreates the writer.
                _WriteAtInitList.Add(buffer);
                if (FileStream != null && _Writer != null)
                {
                    WriteLinesToWriter(_Writer, new List<string> { buffer });
                }
            }
        }
        /// <summary>
        /// Writes an object into file, the caller has to parse the object to string
        /// </summary>
        public void FlushObject()
        {
            // Null after a completed write, so repeating the call writes nothing.
            if (_bufferValue != null)
            {
                _Writer.Write(_bufferValue);
                // Flushing the StreamWriter pushes its buffered characters into FileStream before
                // the base Flush runs.
                _Writer.Flush();
                Flush();
            }
        }
        /// <summary>
        /// Flushes and closes the stream
        /// </summary>
        public override void FlushAndClose()
        {
            // The writer is null when only the parameterless or Encoding constructor was used and
            // no stream was opened.
            if (_Writer != null)
            {
                _Writer.Flush();
                // The writer was created with leaveOpen true, so closing it does not close
                // FileStream. base.FlushAndClose is called afterwards.
                _Writer.Close();
                _Writer.Dispose();
            }
            base.FlushAndClose();
        }
    }
}

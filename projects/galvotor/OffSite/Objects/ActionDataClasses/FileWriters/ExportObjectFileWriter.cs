/*
 * Writes a stream of T records as an XML document whose root Objects element holds one
 * ExportObjectHolder per record, with the record carried as JSON text in its D element, and reads
 * them back by scanning the same stream. Each way of opening the underlying FileBase stream builds
 * xmlWriter on it and at once writes the XML declaration and opens Objects, so WriteObject calls
 * add children under that root until FlushAndClose closes it. Elements parses the raw bytes itself
 * rather than going through xmlWriter. ValidateObject runs formatting and validation attributes
 * over a source's properties through a delegate compiled once per type and handler;
 * ValidateObjectOld does the same work by reflection on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using galvotor.Library.Attributes;
using galvotor.Library.Attributes.Containers;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.BaseObjects;
using galvotor.Library.Export;
using galvotor.Library.FileHandlers;
using galvotor.Library.Generics;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.Helpers;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters
{
    /// <summary>
    /// T is the record type written by WriteObject(T) and yielded by Elements; the generic X write
    /// methods from FileBase are refused in favour of these.
    /// </summary>
    public class ExportObjectFileWriter<T> : FileBase
    {
        /// <summary>
        /// Set by both parameterized constructors and both open methods on FileStream; stays unset
        /// after the parameterless constructor until an open method runs, and is null after
        /// FlushAndClose.
        /// </summary>
        XmlWriter xmlWriter { get; set; }


        /// <summary>
        /// actionData is taken by ref, but only its value is handed to the base constructor.
        /// </summary>
        public ExportObjectFileWriter(DirectoryInfo directory, ref IActionDataHolder<ActionDataFileClass> actionData) : base(directory, actionData, false)
        {
            XmlWriterSettings s = new XmlWriterSettings();
            // Auto conformance lets records be serialized into the writer after the declaration
            // and root element are already written.
            s.ConformanceLevel = ConformanceLevel.Auto;
            // Closing the writer therefore leaves elements open; FlushAndClose ends the Objects
            // root explicitly.
            s.WriteEndDocumentOnClose = false;
            this.xmlWriter = XmlWriter.Create(FileStream, s);
            this.xmlWriter.WriteStartDocument();
            this.xmlWriter.WriteStartElement("Objects");
        }

        /// <summary>
        /// Same setup as the first constructor except for the encoding; without it
        /// XmlWriterSettings defaults to UTF-8.
        /// </summary>
        public ExportObjectFileWriter(DirectoryInfo directory, IActionDataHolder<ActionDataFileClass> actionData, Encoding encoding) : base(directory, actionData, false)
        {
            XmlWriterSettings s = new XmlWriterSettings();
            s.ConformanceLevel = ConformanceLevel.Auto;
            s.WriteEndDocumentOnClose = false;
            s.Encoding = encoding;
            this.xmlWriter = XmlWriter.Create(FileStream, s);
            this.xmlWriter.WriteStartDocument();
            this.xmlWriter.WriteStartElement("Objects");
        }

        /// <summary>
        /// xmlWriter stays unset here, so OpenFromAction or OpenStream must run before WriteObject,
        /// Write or FlushAndClose.
        /// </summary>
        public ExportObjectFileWriter() : base()
        {
        }

        /// <summary>
        /// The base opens FileStream first and the writer is built on it; readOnly is forwarded
        /// unchanged, and the root is started either way.
        /// </summary>
        public override void OpenFromAction(DirectoryInfo directory, IActionDataHolder<ActionDataFileClass> actionData, bool readOnly = true)
        {
            base.OpenFromAction(directory, actionData, readOnly);
            XmlWriterSettings s = new XmlWriterSettings();
            s.ConformanceLevel = ConformanceLevel.Auto;
            s.WriteEndDocumentOnClose = false;
            this.xmlWriter = XmlWriter.Create(FileStream, s);
            this.xmlWriter.WriteStartDocument();
            this.xmlWriter.WriteStartElement("Objects");
        }

        /// <summary>
        /// Adopts an existing stream through the base and starts the document on it, as the other
        /// open paths do.
        /// </summary>
        public override void OpenStream(Stream fileStream)
        {
            base.OpenStream(fileStream);
            XmlWriterSettings s = new XmlWriterSettings();
            s.ConformanceLevel = ConformanceLevel.Auto;
            s.WriteEndDocumentOnClose = false;
            this.xmlWriter = XmlWriter.Create(FileStream, s);
            this.xmlWriter.WriteStartDocument();
            this.xmlWriter.WriteStartElement("Objects");
        }

        /// <summary>
        /// Formatting attributes replace the property's value in turn with their string output, and
        /// validation attributes run on the current value, all their result infos gathered into
        /// returnValue.
        /// </summary>
        public BaseResultInfoWrapper ValidateObjectOld<X>(X source, AttributeHandler attributeHandler)
        {
            BaseResultInfoWrapper returnValue = new BaseResultInfoWrapper();
            List<AttributeOperationsDefinition> aods = attributeHandler.GetAttributeOperationsDefinition<X>(source);
            for(int i = 0; i < aods.Count(); i++)
            {
                BaseResultInfoWrapper brw = new BaseResultInfoWrapper();
                AttributeOperationsDefinition aod = aods[i];
                // The value is read once per property, so each later attribute sees the output of
                // the formatting attributes before it.
                object executeObject = aod.Field.GetValue(source, null);
                foreach(IAttribute innerAtt in aod.Operations)
                {
                    Type attType = innerAtt.GetType();
                    if(_IFormattingAttributeType.IsAssignableFrom(attType))
                    {
                        IFormattingAttribute formAttribute = innerAtt as IFormattingAttribute;
                        string output = formAttribute.Execute(executeObject, aod.Field.Name);
                        executeObject = output;
                    }
                    else if (_IValidationAttributeType.IsAssignableFrom(attType))
                    {
                        IValidationAttribute valAttribute = innerAtt as IValidationAttribute;
                        SourceFieldDescription sfd = new SourceFieldDescription()
                        {
                            PropertyList = new List<PropertyInfo>() { aod.Field },
                            Value = executeObject,
                        };
                        brw = valAttribute.Execute(sfd);
                        returnValue.ListOfResultInfo.AddRange(brw.ListOfResultInfo);
                        // A result above NoChange skips this property's remaining attributes; the
                        // outer check on the same brw then skips the remaining properties, so only
                        // infos up to the first failing validation are returned.
                        if (brw.Severity > SeverityEnum.NoChange)
                            break;
                    }
                }
                // brw holds this property's last validation result, or a fresh wrapper if the
                // property had no validation attribute.
                if (brw.Severity > SeverityEnum.NoChange)
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Checks and formats the fields of source through a delegate compiled once per pair of
        /// runtime type and attributeHandler instance, then cached in _AttributeCompilationHolder for
        /// later calls.
        /// </summary>
        public BaseResultInfoWrapper ValidateObject<X>(X source, AttributeHandler attributeHandler)
        {
            // See if we already have a compiled version:
            Type sourceType = source.GetType();
            // The cache is keyed by the runtime type, not X, and by the handler reference compared
            // with ==.
            AttributeCompilationHolder attHolder = _AttributeCompilationHolder.Where(x => x.SourceType == sourceType && x.AttributeHandler == attributeHandler).FirstOrDefault();

            // Build one block whose statements unroll ValidateObjectOld over this type's
            // definitions.
            if (attHolder == null)
            {
                List<Expression> list = new List<Expression>();

                Expression<Func<BaseResultInfoWrapper, SeverityEnum>> severityExpression = (BaseResultInfoWrapper y) => y.Severity;
                var mie = Expression.Constant((int)SeverityEnum.NoChange);
                // Severity is compared as an int against mie because expression trees define no
                // GreaterThan for enum operands.
                PropertyInfo severityInfo = ReflectionHelper.GetPropertyInfoFromExpression(severityExpression);

                // The delegate takes the source as object and casts it to the runtime type for
                // each property read.
                ParameterExpression inputParam = Expression.Parameter(typeof(object), "objectAsObject");
                UnaryExpression convertToSource = Expression.Convert(inputParam, sourceType);
                
                // Setup a precompile for the return value :
                LabelTarget returnTarget = Expression.Label(typeof(BaseResultInfoWrapper));

                // Create a wrapper that we can use internally, and for a performance gain later...
                var brw = Expression.Variable(typeof(BaseResultInfoWrapper), "brw");

                // Member infos for ListOfResultInfo, AddRange and the two Execute methods are
                // taken from lambdas rather than looked up by name.
                PropertyInfo listOfResultsInfo = ReflectionHelper.GetPropertyInfoFromExpression((Expression<Func<BaseResultInfoWrapper, List<ResultInfo>>>)(obr => obr.ListOfResultInfo));
                var methodInfoAddRange = (Expression<Action<BaseResultInfoWrapper>>)(obr => obr.ListOfResultInfo.AddRange(null));
                MethodInfo methodAddRange = ReflectionHelper.GetMethodInfo(methodInfoAddRange);

                MethodInfo methodFormat = ReflectionHelper.GetMethodInfo((Expression<Action<IFormattingAttribute>>)(efa => efa.Execute(null, null)));

                MethodInfo methodValidate = ReflectionHelper.GetMethodInfo((Expression<Action<IValidationAttribute>>)(efa => efa.Execute(null)));

                // The first statement replaces whatever was passed for brw with a new wrapper, so
                // results never mix with the caller's wrapper.
                list.Add(Expression.Assign(brw, Expression.New(typeof(BaseResultInfoWrapper))));
                var bracketExpression = Expression.Property(brw, listOfResultsInfo);
                // Holds the result of the most recent validation call.
                var locationOfHNF = Expression.Variable(typeof(BaseResultInfoWrapper), "hnfLocation");

                // Definitions come from this first source and are baked into the delegate, so
                // later sources of the same type and handler reuse them.
                List<AttributeOperationsDefinition> aods = attributeHandler.GetAttributeOperationsDefinition<X>(source);
                // Manipulate the object and add validations

                ParameterExpression lastExecutedAttributeValue = Expression.Variable(typeof(object));

                for (int i = 0; i < aods.Count(); i++)
                {
                    // A property's value is read once, just before its first formatting or
                    // validation attribute; a property with neither adds no statements.
                    bool assignedVariable = false;
                    AttributeOperationsDefinition aod = aods[i];

                    BinaryExpression assignExecutionObject = Expression.Assign(lastExecutedAttributeValue, Expression.Convert(Expression.Property(convertToSource, aod.Field), typeof(object)));

                    foreach (IAttribute innerAtt in aod.Operations)
                    {
                        // The attribute instance is embedded as a constant, so the cached delegate
                        // keeps calling these same objects.
                        var output = Expression.Constant(innerAtt);
                        Type attType = innerAtt.GetType();
                        if (_IFormattingAttributeType.IsAssignableFrom(attType))
                        {
                            if(!assignedVariable)
                            {
                                list.Add(assignExecutionObject);
                                assignedVariable = true;
                            }
                            ConstantExpression fieldNameExpression = Expression.Constant(aod.Field.Name);
                            // Formatted output overwrites the running value, matching the chain in
                            // ValidateObjectOld.
                            BinaryExpression getFormattedObject = Expression.Assign(lastExecutedAttributeValue, Expression.Call(output, methodFormat, lastExecutedAttributeValue, fieldNameExpression));

                            list.Add(getFormattedObject);

                        }
                        else if (_IValidationAttributeType.IsAssignableFrom(attType))
                        {
                            if (!assignedVariable)
                            {
                                list.Add(assignExecutionObject);
                                assignedVariable = true;
                            }
                            // Through Expression.Invoke, each validation call gets a new
                            // SourceFieldDescription with a one-property list.
                            var result = (Expression<Func<PropertyInfo, object, SourceFieldDescription>>)((prop, value) => new SourceFieldDescription()
                            {
                                PropertyList = new List<PropertyInfo>() { prop },
                                Value = value
                            });
                            MethodCallExpression callIt = Expression.Call(output, methodValidate, Expression.Invoke(result, Expression.Constant(aod.Field), lastExecutedAttributeValue));

                            BinaryExpression getBrw = Expression.Assign(locationOfHNF, callIt);

                            MethodCallExpression callAddRange = Expression.Call(bracketExpression, methodAddRange, Expression.Property(locationOfHNF, listOfResultsInfo));

                            // Returns on the first validation whose severity exceeds NoChange,
                            // handing back brw with the infos gathered so far, as the two breaks
                            // do in ValidateObjectOld.
                            ConditionalExpression ifStatement = Expression.IfThen(Expression.GreaterThan(Expression.Convert(Expression.Property(locationOfHNF, severityInfo), typeof(int)), mie), Expression.Return(returnTarget, brw));

                            list.Add(getBrw);
                            list.Add( callAddRange);
                            list.Add(ifStatement);
                        }
                    }
                }


                // Both exits jump to the label carrying brw, so the label's default new wrapper is
                // not what callers receive.
                list.Add(Expression.Return(returnTarget, brw));
                list.Add(Expression.Label(returnTarget, Expression.New(typeof(BaseResultInfoWrapper))));

                var body = Expression.Block(list);

                attHolder = new AttributeCompilationHolder();
                attHolder.SourceType = sourceType;
                attHolder.AttributeHandler = attributeHandler;

                // brw, hnfLocation and the running value are lambda parameters rather than block
                // variables; the body assigns each before reading it.
                attHolder.CompiledValidateFunction = (Func<object, BaseResultInfoWrapper, BaseResultInfoWrapper, object, BaseResultInfoWrapper>)Expression.Lambda(body, inputParam, brw, locationOfHNF, lastExecutedAttributeValue).Compile();

                _AttributeCompilationHolder.Add(attHolder);
            }

            BaseResultInfoWrapper bt = new BaseResultInfoWrapper();
            BaseResultInfoWrapper original = new BaseResultInfoWrapper();

            // bt, original and null fill the brw, hnfLocation and running-value slots; since the
            // body assigns all three first, the returned wrapper is the one created inside.
            return attHolder.CompiledValidateFunction(source, bt, original, null);
        }

        private XmlSerializer GetSerializer()
        {
            // Created on first use and reused by every later WriteObject and Elements call.
            return this.xmlSerializer ?? (this.xmlSerializer = new XmlSerializer(typeof(ExportObjectHolder)));
        }

        private void Write(XmlSerializer s)
        {
            // Replaces the serializer that GetSerializer hands out.
            this.xmlSerializer = s;
        }

        private XmlSerializer xmlSerializer { get; set; }

        /// <summary>
        /// Needs xmlWriter open; each call appends one ExportObjectHolder under the Objects root.
        /// </summary>
        public void WriteObject(T source)
        {
            // Each record is stored as JSON text in the D field of an ExportObjectHolder element, and the file is
            // flushed after every record.
            GetSerializer().Serialize(xmlWriter, new ExportObjectHolder() { D = JsonObjectHandler.SerializeToJson(source) });
            Flush();
        }

        public override BaseResultInfoWrapper WriteObject<X>(X source, AttributeHandler attributeHandler)
        {
            // Records are written only through WriteObject(T); both generic X paths throw.
            throw new Exception("Not Supported, use generic version ExportObjectFileWriter<T>");
        }

        public override BaseResultInfoWrapper WriteObjectParsed<X>(X source, AttributeHandler attributeHandler)
        {
            throw new Exception("Not Supported, use generic version ExportObjectFileWriter<T>");
        }

        /// <summary>
        /// Lazily yields records by reading FileStream one byte at a time from wherever it stands
        /// when enumeration begins, keeping the name of the last tag in area and gathering the text
        /// after it in currentReadValue.
        /// </summary>
        public IEnumerable<T> Elements()
        {

            string data = "";
            string area = "";
            string currentReadValue = "";
            while (true)
            {
                // ReadByte returns -1 at end of stream, which casts to char 65535; the loop stops
                // after handling that character.
                int read = FileStream.ReadByte();
                char part = (char)read;
                // data holds the characters since the last tag boundary, so at a '>' it contains
                // the tag's text.
                data += part;
                // XML text must escape '<', so a raw '<' always begins markup and ends the current
                // text run.
                if (part == '<')
                {
                    data = "";
                    // Text gathered after an opening D tag forms one record.
                    if (area == "D")
                    {
                        var trimmedReadValue = currentReadValue.Trim();
                        if (!string.IsNullOrWhiteSpace(trimmedReadValue))
                        {
                            // The gathered text is wrapped in a small element so the ExportObjectHolder
                            // serializer can unescape it before JSON parsing.
                            ExportObjectHolder element = this.GetSerializer().Deserialize(new StringReader("<ExportObjectHolder><D>" + currentReadValue + "</D></ExportObjectHolder>")) as ExportObjectHolder;
                            T returnValue = JsonObjectHandler.DeserializeFromJson<T>(element.D);
                            yield return returnValue;
                        }
                        // currentReadValue is cleared only here, after a D element ends.
                        currentReadValue = "";
                    }
                    area = "";
                }
                else if (part == '>')
                {
                    if (area != "")
                    {
                        // A '>' met while area is already set is kept as text.
                        currentReadValue += part;
                    }
                    // The tag name is the text before its first space: "<D>" gives D, "</D>" gives
                    // /D, and attributes are dropped, so only text following an opening D tag is
                    // parsed.
                    area = data.TrimEnd('>').Split(' ')[0];
                    data = "";
                }
                else
                {
                    if (area != "")
                    {
                        currentReadValue += part;
                    }
                }
                if (part == 65535)
                    break;
            }

        }


        public void Write(string s)
        {
            // Encodes with the writer's encoding and writes the bytes straight to FileStream, not
            // through xmlWriter.
            FileStream.Write(xmlWriter.Settings.Encoding.GetBytes(s), 0, xmlWriter.Settings.Encoding.GetByteCount(s));
        }

        public override void FlushAndClose()
        {
            // The Objects root must be closed here because the settings stop the writer from doing
            // it on close; the flush then pushes the writer's output to FileStream before the base
            // closes it.
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Flush();
            base.FlushAndClose();
            if (xmlWriter != null)
            {
                xmlWriter = null;
            }
        }
    }
}

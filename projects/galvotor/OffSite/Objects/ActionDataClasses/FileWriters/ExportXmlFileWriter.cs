/*
 * Writes objects as XML into the stream that FileBase supplies, steered by the attributes an
 * AttributeHandler reports for each type and field. Opening through OpenFromAction or OpenStream
 * builds the XmlWriter on FileStream and may write the XML declaration, so nothing can be written
 * before one of them runs. WriteObject may open a root element, then walks the fields twice
 * through WriteBaseObject: first it emits XML attributes, then child content, because attributes
 * must come before any content of the open element. Nested objects and list items re-enter
 * WriteObject through reflection, and each object whose result does not call for skipping is
 * flushed through FileBase into the archive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using galvotor.Library.Attributes;
using galvotor.Library.Attributes.Containers;
using galvotor.Library.Attributes.Formatting;
using galvotor.Library.Attributes.Xml;
using galvotor.Library.Export;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters {
    public class ExportXmlFileWriter : FileBase {

        /// <summary>
        /// Encoding for the default settings CreateWriter builds; null falls back to UTF-8, and the
        /// value is ignored when OpenStreamWithSettings is set.
        /// </summary>
        private Encoding _CurrentEncoding;
        /// <summary>
        /// When true, CreateWriter keeps Settings exactly as the caller prepared it instead of
        /// replacing it with indented defaults.
        /// </summary>
        private bool _openStreamWithSettings {get; set;} = false;
        /// <summary>
        /// When true, CreateWriter writes no XML declaration at all.
        /// </summary>
        private bool _openStreamWithoutWriteStartDocument {get; set;} = false;
        /// <summary>
        /// Only true changes the declaration, which then carries standalone="yes"; false writes a
        /// declaration with no standalone attribute.
        /// </summary>
        private bool _standalone {get; set;} = false;
        private XmlWriter _writer;
        private string _XmlDateFormat;
        private bool? _DontWriteEmptyElements;

        /// <summary>
        /// Replaced by a fresh instance on every open unless OpenStreamWithSettings is true, so
        /// changes made here only take effect with that flag.
        /// </summary>
        public XmlWriterSettings Settings = new XmlWriterSettings();

        /// <summary>
        /// The base marks this stream as injected, so FileBase neither flushes it into an archive
        /// nor closes it; the XmlWriter still exists only after OpenStream or OpenFromAction runs.
        /// </summary>
        public ExportXmlFileWriter(Stream fileStream) : base(fileStream) {
            this.Standalone = false;
        }

        /// <summary>
        /// FileStream stays unset here and becomes a new MemoryStream the first time it is read.
        /// </summary>
        public ExportXmlFileWriter() {
            this.Standalone = false;
        }

        public Encoding CurrentEncoding {
            get { return this._CurrentEncoding; }
            set { this._CurrentEncoding = value; }
        }

        public bool OpenStreamWithSettings {
            get { return this._openStreamWithSettings; }
            set { this._openStreamWithSettings = value; }
        }

        public bool OpenStreamWithoutWriteStartDocument {
            get { return this._openStreamWithoutWriteStartDocument; }
            set { this._openStreamWithoutWriteStartDocument = value; }
        }

        public bool Standalone {
            get { return this._standalone; }
            set { this._standalone = value; }
        }

        /// <summary>
        /// The archive is opened through FileBase first because CreateWriter needs FileStream; in
        /// write mode FileBase leaves that stream unset, so the writer lands on a new MemoryStream
        /// whose bytes Flush later copies into the zip entry.
        /// </summary>
        public override void OpenFromAction(DirectoryInfo directory, IActionDataHolder<ActionDataFileClass> actionData, bool readOnly = true) {
            base.OpenFromAction(directory, actionData, readOnly);
            this.CreateWriter();
        }

        /// <summary>
        /// The stream is marked as injected before the writer is built on it, so output goes
        /// straight to the caller's stream and is never zipped or closed here.
        /// </summary>
        public override void OpenStream(Stream fileStream) {
            base.OpenStream(fileStream);
            this.CreateWriter();
        }

        /// <summary>
        /// Runs on every open and replaces any earlier writer in the Writer property.
        /// </summary>
        private void CreateWriter() {
            if (!OpenStreamWithSettings) {
                this.Settings = new XmlWriterSettings();
                this.Settings.Indent = true;
                if (this.CurrentEncoding == null) {
                    this.Settings.Encoding = System.Text.Encoding.UTF8;
                } else {
                    this.Settings.Encoding = this.CurrentEncoding;
                }
            }

            // With the settings built here CloseOutput stays false, so closing this writer later
            // leaves FileStream open for FileBase to flush and hash.
            this.Writer = XmlWriter.Create(this.FileStream, this.Settings);
            if (!this.OpenStreamWithoutWriteStartDocument) {
                if (this.Standalone) {
                    this.Writer.WriteStartDocument(this.Standalone);
                } else {
                    this.Writer.WriteStartDocument();
                }
            }
        }

        public XmlWriter Writer {
            get { return this._writer; }
            set { this._writer = value; }
        }

        /// <summary>
        /// These wrappers pass straight to Writer and throw if no open call has created it yet.
        /// </summary>
        public void WriteStartElement(string localName) {
            this.Writer.WriteStartElement(localName);
        }

        public void WriteStartElement(string localName, string ns) {
            this.Writer.WriteStartElement(localName, ns);
        }

        public void WriteAttributeString(string localName, string value) {
            this.Writer.WriteAttributeString(localName, value);
        }

        public void WriteAttributeString(string prefix, string localName, string ns, string value) {
            this.Writer.WriteAttributeString(prefix, localName, ns, value);
        }

        /// <summary>
        /// Format string for DateTime values; null, whether initial or assigned, reads back as
        /// yyyy-MM-dd, so by default the time of day is dropped.
        /// </summary>
        public string XmlDateFormat {
            get {
                if (this._XmlDateFormat == null) {
                    this._XmlDateFormat = "yyyy-MM-dd";
                }
                return this._XmlDateFormat;
            }
            set { this._XmlDateFormat = value; }
        }

        /// <summary>
        /// Never reads as null, because an unset or null value becomes true. When true, null
        /// values, empty element text and null nested objects produce no output; when false, they
        /// produce empty elements or default instances.
        /// </summary>
        public bool? DontWriteEmptyElements {
            get {
                if (!this._DontWriteEmptyElements.HasValue) {
                    this._DontWriteEmptyElements = true;
                }
                return this._DontWriteEmptyElements;
            }
            set { this._DontWriteEmptyElements = value; }
        }

        public void WriteEndElement() {
            this.Writer.WriteEndElement();
        }

        /// <summary>
        /// Fields go inside the type's XmlNodeAttribute root element when there is one, otherwise
        /// into whatever element is already open. The element pass repeats the validations of the
        /// attribute pass, and its result replaces the first one, so findings are not doubled.
        /// </summary>
        public override BaseResultInfoWrapper WriteObject<T>(T source, AttributeHandler attributeHandler) {
            BaseResultInfoWrapper result = new BaseResultInfoWrapper();
            var ap = attributeHandler.GetIAttributeOfTypeOnType(typeof(T), typeof(XmlNodeAttribute)).FirstOrDefault() as XmlNodeAttribute;
            if (ap != null) {
                this.WriteStartElement(ap.RootName);
            }

            // Attributes go first because XmlWriter accepts them only right after a start tag,
            // before any child content.
            result = this.WriteBaseObject(source, attributeHandler, ModeEnum.AsAttribute);
            if (!result.ShouldSkip()) {
                result = this.WriteBaseObject(source, attributeHandler, ModeEnum.AsElement);
            }

            // The end tag is written even when the element pass was skipped, which keeps the
            // document balanced.
            if (ap != null) {
                this.WriteEndElement();
            }

            if (!result.ShouldSkip()) {
                this.FlushObject();
            }

            return result;
        }

        /// <summary>
        /// Moves the bytes written since the last flush from FileStream into the zip entry through
        /// FileBase.Flush; with an injected stream it does nothing.
        /// </summary>
        public void FlushObject() {
            this.Flush();
        }

        /// <summary>
        /// The writer is flushed before base.FlushAndClose copies the buffer and computes the hash,
        /// so the tail of the XML still held inside XmlWriter reaches both the archive and the
        /// hash.
        /// </summary>
        public override void FlushAndClose() {
            this.FlushObject();
            if (this.Writer != null) {
                this.Writer.Flush();
                // Close also ends any still-open elements, and with CloseOutput false the
                // underlying stream stays open for the base class.
                this.Writer.Close();
                this.Writer.Dispose();
            }

            // Copies what remains into the zip entry, stores the content hash in ActionData and
            // closes the streams this instance owns.
            base.FlushAndClose();
        }

        /// <summary>
        /// Formatting attributes change the value in declaration order. Validation results are
        /// collected. The last attribute of Xml type decides whether the field becomes an
        /// attribute, an element, text, a list or a nested node.
        /// </summary>
        private BaseResultInfoWrapper WriteBaseObject<T>(T s, AttributeHandler attributeHandler, ModeEnum mode) {
            object v;

            BaseResultInfoWrapper result = new BaseResultInfoWrapper();
            BaseResultInfoWrapper fieldResult = new BaseResultInfoWrapper();

            // One definition per field, each holding its property and the ordered list of
            // attribute operations.
            List<AttributeOperationsDefinition> attributeContainer = attributeHandler.GetAttributeOperationsDefinition(s);

            for (var m = 0; m < attributeContainer.Count(); m++) {
                AttributeOperationsDefinition abstractContainerDefinition = attributeContainer[m];
                // The value is read fresh on each pass, so formatting attributes never change the
                // source object.
                v = abstractContainerDefinition.Field.GetValue(s, null);
                bool shouldWriteCData = false;
                Library.Attributes.Interfaces.IAttribute xbaXA = null;
                foreach (var x in abstractContainerDefinition.Operations) {
                    if (x.AttributeType == Library.Attributes.Interfaces.AttributeTypeEnum.Xml) {
                        xbaXA = x;
                    }

                    Type t = x.GetType();
                    // Matching is by type name, so any attribute class with that name turns on raw
                    // output; the value is then written with WriteRaw, unescaped and not wrapped
                    // in a CDATA section.
                    if (!shouldWriteCData && t.Name == typeof(FieldFormatHTMLEncodedAttribute).Name) {
                        shouldWriteCData = true;
                    }

                    if (_IFormattingAttributeType.IsAssignableFrom(t)) {
                        v = (x as Library.Attributes.Interfaces.IFormattingAttribute).Execute(v, abstractContainerDefinition.Field.Name);
                    } else if (_IValidationAttributeType.IsAssignableFrom(t)) {
                        // Each validation sees the value as formatted so far, so a validator
                        // placed after a formatter checks the formatted value.
                        fieldResult = (x as Library.Attributes.Interfaces.IValidationAttribute).Execute(new Library.BaseObjects.SourceFieldDescription() { PropertyList = new List<PropertyInfo> { abstractContainerDefinition.Field }, Value = v });
                        result.ListOfResultInfo.AddRange(fieldResult.ListOfResultInfo);

                        // A result above Warning stops the remaining operations on this field, and
                        // the check after the loop then ends the whole object, leaving later
                        // fields unwritten.
                        if (fieldResult.Severity > Library.BaseObjects.SeverityEnum.Warning) {
                            break;
                        }
                    }
                }

                if (fieldResult.Severity > Library.BaseObjects.SeverityEnum.Warning) {
                    break;
                }

                // ShouldSkip is checked on all results gathered so far, including those of earlier
                // fields.
                if (!result.ShouldSkip()) {
                    // Null values are dropped here, before the mode check, so they reach neither
                    // pass.
                    if ((v == null) && (DontWriteEmptyElements == true)) {
                        continue;
                    }

                    // When ApplyXmlElementToAllFieldsAttribute is among the general settings, a
                    // field with no Xml attribute is still written as a plain element; without it,
                    // such a field is skipped in both passes.
                    if (xbaXA == null) {
                        if (attributeHandler.GeneralAttributeOperationSettings.Any(p => p.GetType() == typeof(ApplyXmlElementToAllFieldsAttribute))) {
                            xbaXA = new XmlElementAttribute(281);
                        }
                    }
                    // A configured FieldName wins; otherwise the property name is used.
                    string fieldName = attributeContainer[m]?.FieldName;
                    if (string.IsNullOrEmpty(fieldName)) {
                        fieldName = attributeContainer[m]?.Field?.Name;
                    }

                    // Each field is written in only one pass: XmlAttributeAttribute fields here,
                    // the other Xml kinds in the element pass.
                    if (mode == ModeEnum.AsAttribute && xbaXA != null) {
                        if (xbaXA.GetType() == typeof(XmlAttributeAttribute)) {
                            this.Writer.WriteAttributeString(fieldName, Format(v));
                        }
                    } else if (mode == ModeEnum.AsElement && xbaXA != null) {
                        #region Xml Objects
                        if (xbaXA.GetType() == typeof(XmlElementAttribute)) {
                            string val = Format(v);
                            // Format returns null for non-primitive values, so an object marked as
                            // a plain element is skipped here when empty elements are suppressed,
                            // and is otherwise written as an empty element.
                            if (string.IsNullOrEmpty(val) && DontWriteEmptyElements == true) {
                                continue;
                            }

                            if (shouldWriteCData) {
                                this.Writer.WriteStartElement(fieldName);
                                this.Writer.WriteRaw(val);
                                this.Writer.WriteEndElement();
                            } else {
                                this.Writer.WriteElementString(fieldName, val);
                            }
                        } else if (xbaXA.GetType() == typeof(XmlTextAttribute)) {
                            // Text goes straight into the element that is currently open, such as
                            // the root started by WriteObject.
                            if (shouldWriteCData) {
                                this.Writer.WriteRaw(Format(v));
                            } else {
                                this.Writer.WriteString(Format(v));
                            }
                        } else if (xbaXA.GetType() == typeof(XmlListAttribute)) {
                            var ro = xbaXA as XmlListAttribute;
                            // The wrapper element takes the property name, not the FieldName
                            // override, and gets List="unordered" only for the Unordered type.
                            if (!ro.WithoutOpeningAndClosingTags) {
                                this.Writer.WriteStartElement(attributeContainer[m].Field.Name);
                                switch (ro.Type) {
                                    case XmlListAttributeTypeEnum.Unordered:
                                        this.Writer.WriteAttributeString("List", "unordered");
                                        break;
                                }
                            }

                            // A null list writes just the wrapper. Each item goes through
                            // WriteObject closed over its runtime type, so the item's own
                            // XmlNodeAttribute root and fields apply; item results are appended
                            // and do not stop the loop.
                            foreach (var lst in (v as IEnumerable) ?? new object[0]) {
                                var wrapper = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(method => method.Name == nameof(this.WriteObject) && method.IsGenericMethodDefinition).FirstOrDefault().GetGenericMethodDefinition().MakeGenericMethod(lst.GetType()).Invoke(this, new object[] { lst, attributeHandler }) as BaseResultInfoWrapper;
                                if (wrapper.ListOfResultInfo != null && wrapper.ListOfResultInfo.Any()) {
                                    result.ListOfResultInfo.AddRange(wrapper.ListOfResultInfo);
                                }
                            }
                            if (!ro.WithoutOpeningAndClosingTags) {
                                this.Writer.WriteEndElement();
                            }
                        } else if (xbaXA.GetType() == typeof(XmlNodeAttribute)) {
                            var writeMethod = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(method => method.Name == nameof(this.WriteObject) && method.IsGenericMethodDefinition).FirstOrDefault();
                            writeMethod = writeMethod.GetGenericMethodDefinition();
                            // When empty elements are allowed, a null nested object is replaced by
                            // a new instance of the property type, which needs a public
                            // parameterless constructor, so that its element still appears.
                            if (v == null) {
                                if (DontWriteEmptyElements != true) {
                                    v = Activator.CreateInstance(abstractContainerDefinition.Field.PropertyType);
                                }
                            }
                            if (v != null) {
                                // The nested WriteObject call flushes this object on its own once
                                // its write succeeds.
                                var wrapper = writeMethod.MakeGenericMethod(v.GetType()).Invoke(this, new object[] { v, attributeHandler }) as BaseResultInfoWrapper;
                                if (wrapper.ListOfResultInfo != null && wrapper.ListOfResultInfo.Any()) {
                                    result.ListOfResultInfo.AddRange(wrapper.ListOfResultInfo);
                                }
                            }
                        #endregion
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Converts scalars to XML text in invariant form: true becomes "true" rather than "True",
        /// and 1.5 becomes "1.5" whatever the current culture. Null gives an empty string, while
        /// any TypeCode.Object value gives null.
        /// </summary>
        private string Format(object s) {
            string writeValue = string.Empty;
            if (s != null) {
                switch (Type.GetTypeCode(s.GetType())) {
                    case TypeCode.Boolean:
                        writeValue = XmlConvert.ToString((bool)s);
                        break;

                    case TypeCode.DateTime:
                        // Uses XmlDateFormat, so with the default only the date part is kept.
                        writeValue = XmlConvert.ToString((DateTime)s, this.XmlDateFormat);
                        break;

                    case TypeCode.Double:
                        writeValue = XmlConvert.ToString((double)s);
                        break;

                    case TypeCode.String:
                        writeValue = (string)s;
                        break;

                    case TypeCode.Decimal:
                        writeValue = XmlConvert.ToString((decimal)s);
                        break;

                    case TypeCode.Int32:
                        writeValue = XmlConvert.ToString((int)s);
                        break;

                    case TypeCode.Int64:
                        writeValue = XmlConvert.ToString((long)s);
                        break;

                    case TypeCode.Single:
                        writeValue = XmlConvert.ToString((float)s);
                        break;

                    case TypeCode.Object:
                        writeValue = null;
                        break;

                    case TypeCode.UInt32:
                    case TypeCode.UInt64:
                    case TypeCode.Char:
                    default:
                        // Unsigned, char and the remaining codes such as Int16 or Byte fall back
                        // to invariant Convert.ToString.
                        writeValue = Convert.ToString(s, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
            return writeValue;
        }

        /// <summary>
        /// Selects which pass of WriteBaseObject writes a field.
        /// </summary>
        private enum ModeEnum {
            AsAttribute,
            AsElement
        }
    }
}

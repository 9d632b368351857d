using galvotor.Library.Attributes;
using galvotor.Library.Attributes.Containers;
using galvotor.Library.Attributes.Formatting;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.Attributes.Json;
using galvotor.Library.BaseObjects;
using galvotor.Library.Export;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

namespace galvotor.OffSite.Objects.ActionDataClasses.FileWriters
{
	/// <summary>
	/// Writes data holder object as json
	/// </summary>
	public class ExportJsonFileWriter : FileBase
	{
		private JsonWriter jw;
		private StreamWriter sw;
		private bool _RootWritten;
		private string _WriteAsArrayOfObjectsName;
		private bool _ArrayStarted;
		private string _JsonDateFormat;
		JsonSerializer js = new JsonSerializer();
		private bool? _DontWriteEmptyElements;

		public ExportJsonFileWriter(DirectoryInfo directory, IActionDataHolder<ActionDataFileClass> actionData) : this(directory, actionData, Encoding.UTF8) { }

		public ExportJsonFileWriter(DirectoryInfo directory, IActionDataHolder<ActionDataFileClass> actionData, Encoding encoding) : base(directory, actionData, false)
		{
			CommonInit(directory, encoding);
		}

		public ExportJsonFileWriter(Stream fileStream) : base(fileStream) { }
		public ExportJsonFileWriter() : base() { }

		public override void OpenFromAction(DirectoryInfo directory, IActionDataHolder<ActionDataFileClass> actionData, bool readOnly = true)
		{
			CommonInit(false);
			base.OpenFromAction(directory, actionData, readOnly);
			StreamWriter = new StreamWriter(FileStream);
			Writer = new JsonTextWriter(StreamWriter);
		}

		public override void OpenStream(Stream fileStream)
		{
			base.OpenStream(fileStream);

			StreamWriter = new StreamWriter(fileStream);
			Writer = new JsonTextWriter(StreamWriter);

			js = new JsonSerializer();
			js.NullValueHandling = NullValueHandling.Ignore;
			CommonInit(false);
		}

		private void CommonInit(DirectoryInfo s, Encoding encoding)
		{
			//Finish the constructor part before writing anything: the writers in the given encoding

			StreamWriter = new StreamWriter(FileStream, encoding);
			Writer = new JsonTextWriter(StreamWriter);
			CommonInit(false);
			_RootWritten = false;
		}

		#region Elements

		public JsonWriter Writer
		{
			get { return jw; }
			set { jw = value; }
		}

		public StreamWriter StreamWriter
		{
			get { return sw; }
			set { sw = value; }
		}

		public bool WriteAsArrayOfObjects
		{
			get; set;
		}

		public string WriteAsArrayOfObjectsName
		{
			get
			{
				return _WriteAsArrayOfObjectsName;
			}
			set
			{
				_WriteAsArrayOfObjectsName = value;
			}
		}

		private bool CommonInit()
		{
			return _ArrayStarted;
		}
		private void CommonInit(bool s)
		{
			_ArrayStarted = s;
		}

		public void SetNullValueHandling(bool include)
		{
			if (include)
				js.NullValueHandling = NullValueHandling.Include;
			else
				js.NullValueHandling = NullValueHandling.Ignore;
		}

		public string JsonDateFormat
		{
			get
			{
				if (_JsonDateFormat == null)
					_JsonDateFormat = "YYYY-MM-DD\'T\'HH:mm:ssZ";
				return _JsonDateFormat;
			}
			set
			{
				_JsonDateFormat = value;
			}
		}

		public bool? DontWriteEmptyElements
		{
			get
			{
				if (_DontWriteEmptyElements == null)
					_DontWriteEmptyElements = true;
				return _DontWriteEmptyElements;
			}
			set
			{
				_DontWriteEmptyElements = value;
			}
		}

		public void DumpObject<T>(T source, AttributeHandler attributeHandler)
		{
			js.Serialize(Writer, source);
		}

		#endregion

		/// <summary>
		/// Validates and writes a single row to the output strem
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="source"></param>
		public override BaseResultInfoWrapper WriteObject<T>(T source, AttributeHandler attributeHandler)
		{
			// Each record is written as its own JSON object. When WriteAsArrayOfObjects is set,
			// the first call opens "{ name: [" exactly once, and FlushAndClose closes it.
			BaseResultInfoWrapper result = new BaseResultInfoWrapper();
			if (WriteAsArrayOfObjects && CommonInit() == false)
			{
				//We write an opening array statement
				Writer.WriteStartObject();
				Writer.WritePropertyName(WriteAsArrayOfObjectsName);
				Writer.WriteStartArray();
				// Marks the array as open so later records go inside it and FlushAndClose knows to
				// close it.
				CommonInit(true);
			}

			// The record is written to a token first, so a record that validation marks as
			// skipped never reaches the file.
			JsonWriter fileWriter = Writer;
			Writer = new JTokenWriter();
			JToken record;
			try
			{
				result = WriteObjectInternal(source, attributeHandler);
				record = ((JTokenWriter)Writer).Token;
			}
			finally
			{
				Writer = fileWriter;
			}

			if (result.ShouldSkip() == false)
			{
				record.WriteTo(Writer);
				FlushObject();
			}

			return result;
		}

		public void FlushObject()
		{
			//write item
			Writer.Flush();
			StreamWriter.Flush();
			Flush();
		}

		/// <summary>
		///  Flushes and closes stream after writing all rows
		/// </summary>
		public override void FlushAndClose()
		{
			//This wraps up the data writing by performing normal file based stuff to end writing the file.

			//If we wrote an opening array statement, we close it
			if (WriteAsArrayOfObjects && CommonInit())
			{
				Writer.WriteEndArray();
				Writer.WriteEndObject();
			}

			// _RootWritten is only ever set to false in the code shown, so this WriteEnd does not
			// run.
			if (_RootWritten)
				Writer.WriteEnd();
			// The final flush has to come before base.FlushAndClose, or buffered JSON may be lost
			// when the stream is closed.
			FlushObject();
			base.FlushAndClose();
		}

		/// <summary>
		/// Will create and write a new file row based on the typename T
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="source"></param>
		private BaseResultInfoWrapper WriteObjectInternal<T>(T source, AttributeHandler attributeHandler)
		{
			BaseResultInfoWrapper result = new BaseResultInfoWrapper();

			// Each definition pairs a field with its operations. Formatting attributes change the
			// value in declaration order, so a validator only sees the value as formatted up to
			// that point.
			List<AttributeOperationsDefinition> attributeList = attributeHandler.GetAttributeOperationsDefinition(source);
			Writer.WriteStartObject();
			for (var i = 0; i < attributeList.Count(); i++)
			{
				BaseResultInfoWrapper rs = new BaseResultInfoWrapper();
				var aod = attributeList[i];
				object value = aod.Field.GetValue(source);
				IAttribute meth = null;
				foreach (IAttribute attr in aod.Operations)
				{
					if (attr.AttributeType == AttributeTypeEnum.Json)
						meth = attr;
					//if there is any export formatting, always do that directly
					Type attributeType = attr.GetType();
					if (_IFormattingAttributeType.IsAssignableFrom(attributeType))
					{
						value = ((IFormattingAttribute)attr).Execute(value, aod.FieldName);
					}
					else if (_IValidationAttributeType.IsAssignableFrom(attributeType))
					{
						rs = ((IValidationAttribute)attr).Execute(new SourceFieldDescription()
						{ PropertyList = new List<PropertyInfo>() { aod.Field }, Value = value });
						result.ListOfResultInfo.AddRange(rs.ListOfResultInfo);
						// The first validation result above Information stops the remaining
						// attributes of this field.
						if (rs.Severity > SeverityEnum.Information) break;
					}
				}
				// The same check then stops all remaining fields, so the object is closed with
				// only the fields written so far.
				if (rs.Severity > SeverityEnum.Information)
					break;


				if (result.ShouldSkip() == false)
				{
					// A null value is dropped before any JSON directive runs, except for JsonNode,
					// which handles null itself below.
					if (value == null && DontWriteEmptyElements == true)
						continue;
					// Falls back to the CLR property name when the attribute gives no explicit
					// name.
					string propertyName = attributeList[i]?.FieldName;
					if (String.IsNullOrEmpty(propertyName))
						propertyName = attributeList[i]?.Field?.Name;

					#region Handle json operation directives

					// Fields without a structural export attribute are validated and formatted but
					// never written.
					if (meth != null)
					{
						string dumpValue;
						if (meth.GetType() == typeof(JsonElementAttribute))
						{
							//Write as atomic json element
							dumpValue = value != null ? ConvertFormatObject(value) : null;
							// An empty string counts as empty here too, but only when
							// DontWriteEmptyElements is true. The value written is the raw value,
							// not dumpValue.
							if (value == null || String.IsNullOrEmpty(dumpValue) ==true)
							{
								if (DontWriteEmptyElements == true)
									continue;
							}
							Writer.WritePropertyName(propertyName);
							Writer.WriteValue(value);

						}
						#region Write list
						else if (meth.GetType() == typeof(JsonListAttribute))
						{
							//Write items consecutively in the form of aod.FieldName:[ { obj1 },{obj2},...]
							Writer.WritePropertyName(propertyName);
							Writer.WriteStartArray();
							// Each item is written through a recursive call to WriteObjectInternal
							// closed over the item's runtime type, so the list can hold mixed
							// types. Child messages are merged, but child severity does not stop
							// the parent.
							foreach (var item in (value as System.Collections.IEnumerable) ?? new object[0])
							{
								BaseResultInfoWrapper rs1 = (BaseResultInfoWrapper)GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
									.Where(s => s.Name == "WriteObjectInternal" && s.IsGenericMethodDefinition).FirstOrDefault().GetGenericMethodDefinition()
									.MakeGenericMethod(item.GetType()).Invoke(this, new object[] { item, attributeHandler });
								if (rs1.ListOfResultInfo != null && rs1.ListOfResultInfo.IsNotNullOrEmpty())
									result.ListOfResultInfo.AddRange(rs1.ListOfResultInfo);
							}
							Writer.WriteEndArray();

						}
						#endregion
						#region Write Json node
						else if (meth.GetType() == typeof(JsonNodeAttribute))
						{
							//Write fields contained in element under a new node name aod.FieldName as an coherent json node
							//the calling function knows which datatype to what declare the function with, so we can just execute it:
							var md = GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
									.Where(s => s.Name == "WriteObjectInternal" && s.IsGenericMethodDefinition).FirstOrDefault();
							MethodInfo miConstructed = md.GetGenericMethodDefinition();
							// When empty elements must be written, a null child is replaced by a
							// default instance, which needs a parameterless constructor.
							if (value == null && DontWriteEmptyElements == false)
							{
								value = System.Activator.CreateInstance(aod.Field.PropertyType);
							}
							if (value != null)
							{
								Writer.WritePropertyName(propertyName);
								BaseResultInfoWrapper rs1 = (BaseResultInfoWrapper)miConstructed.MakeGenericMethod(value.GetType()).Invoke(this, new object[] { value, attributeHandler });
								if (rs1.ListOfResultInfo != null && rs1.ListOfResultInfo.IsNotNullOrEmpty())
									result.ListOfResultInfo.AddRange(rs1.ListOfResultInfo);
							}
						}
						#endregion
						else
							throw new NotSupportedException();
					}
					#endregion
				}
			}
			Writer.WriteEndObject();
			return result;
		}

		private string ConvertFormatObject(object o)
		{
			string result = String.Empty;
			// The formatted string is used only for the emptiness test above. Object types such as
			// Guid give their string form, so they count as empty only when that is empty.
			switch (Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.Boolean:
					result = JsonConvert.ToString((bool)o);
					break;
				case TypeCode.DateTime:
					result = JsonConvert.ToString((DateTime)o);
					break;
				case TypeCode.Double:
					result = JsonConvert.ToString((Double)o);
					break;
				case TypeCode.String:
					result = (String)o; break;
				case TypeCode.Decimal:
					result = JsonConvert.ToString((Decimal)o); break;
				case TypeCode.Int32:
					result = JsonConvert.ToString((Int32)o); break;
				case TypeCode.Int64:
					result = JsonConvert.ToString((Int64)o); break;
				case TypeCode.Single:
					result = JsonConvert.ToString((Single)o); break;
				// Object types, and types not listed, such as Int16 or Char, are converted to their
				// string form.
				case TypeCode.Object:
				default: result = Convert.ToString(o); break;
			}
			return result;
		}
	}

}

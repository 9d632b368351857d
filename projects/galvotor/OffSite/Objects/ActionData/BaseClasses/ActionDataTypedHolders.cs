/*
 * Keeps reflection-based result data in a form that serializes to JSON, storing types, methods and
 * property paths as fully qualified name strings. ResultInfoClass converts both ways lazily:
 * reading ResultInfo when only the strings are set rebuilds it, and reading the string properties
 * when only ResultInfo is set derives them. Each side is cached once it is built and is not
 * refreshed, so changing one after the other is built leaves them out of step.
 * SourceFieldDescriptionClass is one serialized property path, and TypeWithContent pairs a value
 * with a type worked out from its name or from the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Assemblies;
using galvotor.Library.BaseObjects;
using Newtonsoft.Json;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
	public class ResultInfoClass : IActionDataResultInfoHolderClass
	{
		private ResultInfo _ResultInfo;
		private string _ResultTypeDescription;
		private List<List<SourceFieldDescriptionClass>> _SourceDescriptionClassList;
		private List<object> _Parameters;
		private SeverityEnum _Severity;
		private string _MethodDescription;

		#region Public Properties

		/// <summary>
		/// JsonIgnore keeps the live reflection objects out of JSON; the first read builds them
		/// from the string fields.
		/// </summary>
		[JsonIgnore]
		public ResultInfo ResultInfo
		{
			get
			{
				if (_ResultInfo == null)
				{
					this._ResultInfo = new ResultInfo();
					_ResultInfo.ResultType = AssemblyFunctions.GetTypeFromFullyQualifiedName(_ResultTypeDescription);

					_ResultInfo.SourceDescriptionList =new List<List<SourceFieldDescription>>();
					// When the list field is null, this property call builds it from the half-made
					// ResultInfo, whose list was just set empty, so it returns an empty list
					// rather than null.
					if(SourceDescriptionClassList != null)
					{
						foreach (var innerList in SourceDescriptionClassList)
						{
							var fieldDescriptionList = new List<SourceFieldDescription>();
							foreach (var sourceFieldDescriptionClass in innerList)
							{
								var sourceFieldDescription = new SourceFieldDescription();

								sourceFieldDescription.Value = sourceFieldDescriptionClass.Value;
								sourceFieldDescription.PropertyList = new List<System.Reflection.PropertyInfo>();
								// An entry without a TypeDescription is left out of its inner
								// list, so an inner list can come out shorter than its stored
								// form.
								if (sourceFieldDescriptionClass.TypeDescription != null)
								{
									// Walks the property path. Each name is looked up on the type
									// taken from the previous step's PropertyType.
									var type =
										AssemblyFunctions.GetTypeFromFullyQualifiedName(sourceFieldDescriptionClass.TypeDescription);
									foreach (var description in sourceFieldDescriptionClass.PropertyDescriptions)
									{
										// A name not found on the type gives null, and reading
										// PropertyType from it then throws.
										var propertyInfo = type.GetProperty(description);
										sourceFieldDescription.PropertyList.Add(type.GetProperty(description));
										if (propertyInfo.PropertyType != null)
										{
											type = propertyInfo.PropertyType;
										}
									}
									
									fieldDescriptionList.Add(sourceFieldDescription);
								}
							}
							
							// Every stored inner list gets a matching list here, even an empty
							// one, so outer positions line up with SourceDescriptionClassList.
							_ResultInfo.SourceDescriptionList.Add(fieldDescriptionList);
						}
					}

					_ResultInfo.Severity = Severity;

					// With no stored parameters, ResultInfo keeps whatever its own constructor
					// set.
					if(_Parameters!= null)
					_ResultInfo.Parameters = Parameters;

					if(_MethodDescription!=null)
					_ResultInfo.ResultMethod = AssemblyFunctions.GetMethodInfoFromFullyQualifiedName(_MethodDescription);

				}

				return this._ResultInfo;
			}
			set { this._ResultInfo = value; }
		}

		public int NumberOfInstances { get; set; }
		/// <summary>
		/// On first read with no description, this derives it from _ResultInfo.ResultType, so
		/// _ResultInfo must already be set at that point.
		/// </summary>
		public string ResultTypeDescription
		{
			get
			{
				if (_ResultTypeDescription == null)
				{
					_ResultTypeDescription = AssemblyFunctions.GetFullyQualifiedName(_ResultInfo.ResultType);
				}
				return _ResultTypeDescription;
			}
			set => _ResultTypeDescription = value;
		}

		/// <summary>
		/// Built on first read from ResultInfo, dropping empty inner lists and paths with no
		/// properties. The type name comes from the ReflectedType of the first property, which is
		/// the type the path starts on; for example, a path Customer then Name yields that starting
		/// type plus the names Customer and Name.
		/// </summary>
		public List<List<SourceFieldDescriptionClass>> SourceDescriptionClassList
		{
			get
			{
				if (_SourceDescriptionClassList == null)
				{
					_SourceDescriptionClassList=new List<List<SourceFieldDescriptionClass>>();

						if (this._ResultInfo != null)
						{
							foreach (var innerList in ResultInfo.SourceDescriptionList)
							{
								if (innerList.Any())
								{
									var sourceFieldDescriptionClassList = new List<SourceFieldDescriptionClass>();
									foreach (var sourceFieldDescription in innerList)
									{
										if (sourceFieldDescription.PropertyList.Any())
										{
											var sourceFieldDescriptionClass = new SourceFieldDescriptionClass();

											foreach (var propertyInfo in sourceFieldDescription.PropertyList)
											{
												sourceFieldDescriptionClass.PropertyDescriptions.Add(propertyInfo.Name);
											}

											sourceFieldDescriptionClass.TypeDescription =
												AssemblyFunctions.GetFullyQualifiedName(
													sourceFieldDescription.PropertyList[0].ReflectedType);
											sourceFieldDescriptionClass.Value = sourceFieldDescription.Value;

											sourceFieldDescriptionClassList.Add(sourceFieldDescriptionClass);
										}
									}

									_SourceDescriptionClassList.Add(sourceFieldDescriptionClassList);
								}
							}
						}
				}
				
					return _SourceDescriptionClassList;
			}
			set => _SourceDescriptionClassList = value;
		}

		/// <summary>
		/// When unset, this takes the very list held by ResultInfo, so both share one instance.
		/// </summary>
		public List<object> Parameters
		{
			get
			{
				if (_Parameters == null)
				{
					if (_ResultInfo != null)
					{
						_Parameters = _ResultInfo.Parameters;
					}
				}

				return _Parameters;
			}
			set => _Parameters = value;
		}

		public SeverityEnum Severity
		{
			get
			{
				// A zero value counts as unset and is replaced by the severity of ResultInfo when
				// one exists.
				if (_Severity == 0)
				{
					if (_ResultInfo != null)
					{
						_Severity = ResultInfo.Severity;
					}
				}


				return this._Severity;
			}
			set { this._Severity = value; }
		}

		public string MethodDescription
		{
			get
			{
				if (_MethodDescription == null)
				{
					if (_ResultInfo != null)
					{
						if (_ResultInfo.ResultMethod != null)
						{
							_MethodDescription = AssemblyFunctions.GetFullyQualifiedName(_ResultInfo.ResultMethod);
						}
					}
				}

				return _MethodDescription;
			}
			set => _MethodDescription = value;
		}

		#endregion Public Properties

		#region Public/Internal Methods

		#endregion Public/Internal Methods
	}

	/// <summary>
	/// TypeDescription names the type the path starts on, PropertyDescriptions holds the property
	/// names in order, and Value holds the recorded value.
	/// </summary>
	public class SourceFieldDescriptionClass
	{
		private List<string> _PropertyDescriptions = new List<string>();
		private string _TypeDescription;
		private object _Value;

		public string TypeDescription
		{
			get => _TypeDescription;
			set => _TypeDescription = value;
		}

		public List<string> PropertyDescriptions
		{
			get => _PropertyDescriptions;
			set => _PropertyDescriptions = value;
		}

		public object Value
		{
			get => _Value;
			set => _Value = value;
		}
	}

	public class TypeWithContent
	{
		private Type _ContentType;
		private object _ContentValue;
		private string _TypeDescription;

		[JsonIgnore]
		public Type ContentType
		{
			get
			{
				// Resolution order is the cached type, then the TypeDescription string, then the
				// runtime type of ContentValue; with none of these it throws.
				if(_ContentType == null)
				{
          if(_TypeDescription != null)
            _ContentType = AssemblyFunctions.GetTypeFromFullyQualifiedName(TypeDescription);
          else 
          {
            if (_ContentValue != null)
              _ContentType = _ContentValue.GetType();
            else 
              throw new Exception ( "@czu85c6-casWNEv7" );
          }

        }
				return _ContentType;
			}
			set => _ContentType = value;
		}

		public string TypeDescription
		{
			get
			{
				// Derived from ContentType when unset, so with neither a description nor a value
				// this read throws too.
				if(_TypeDescription == null)
				  _TypeDescription = AssemblyFunctions.GetFullyQualifiedName(ContentType);
				return _TypeDescription;
			}
			set => _TypeDescription = value;
		}

		public object ContentValue
		{
			get => _ContentValue;
			set => _ContentValue = value;
		}

	}
}

/*
 * SupportedTypes keeps Type objects for the plain and nullable forms of string, decimal, double,
 * int, Int64, DateTime and bool. ObjectTypeEnum names kinds of object, with alias names mapped
 * onto the same values. TypeDescriptor joins such a kind with an id string, a section name and a
 * CLR type, and UnderlyingType strips any Nullable wrapper from that type.
 */
using galvotor.Library.ConfigItems;
using galvotor.Library.Language;
using System;

namespace galvotor.Library.Mapping
{
	public class SupportedTypes
	{
		/// <summary>
		/// Public static fields that are not readonly, so any code can reassign them, and
		/// comparisons against them use whatever they hold at the time.
		/// </summary>
		public static Type StringType = typeof(string);
		public static Type DecimalType = typeof(decimal);
		public static Type DecimalNullableType = typeof(decimal?);
		public static Type DoubleType = typeof(double);
		public static Type DoubleNullableType = typeof(double?);
		public static Type IntType = typeof(int);
		public static Type IntNullableType = typeof(int?);
		public static Type Int64Type = typeof(Int64);
		public static Type Int64NullableType = typeof(Int64?);
		public static Type DateTimeType = typeof(DateTime);
		public static Type DateTimeNullableType = typeof(DateTime?);
		public static Type BoolType = typeof(Boolean);
		public static Type BoolNullableType = typeof(Boolean?);
	}

	public enum ObjectTypeEnum
	{
		Unknown,
		Query,
		Object,
		FixedValue,
		SettingObject,
		ContractObject,
		AccountObject,
		Processor,
		UseValue,
		Template,
		CodeList,
		ManagedList,
		DataRow,
		UserDefinedObject,

		// Other names the callers use for the kinds above.
		ObjectType = Object,
		/// <summary>
		/// These aliases share numbers with the names above, so ConfigItemContainerType and
		/// Configuration both equal SettingObject, and ToString may print any of the equal names.
		/// </summary>
		ConfigItemContainerType = SettingObject,
		Configuration = SettingObject,
		OrmTypeInfoType = ContractObject,
		MappingOrmTypeInfoType = ContractObject,
		ProcessorType = Processor,
		StandardType = FixedValue,
		Delegate = UseValue
	}

	public class TypeDescriptor
	{
		private ObjectTypeEnum _objecttype;
		public ObjectTypeEnum ObjectType
		{
			get
			{
				return _objecttype;
			}
			set
			{
				_objecttype = value;
			}
		}

		private string _objectid;
		public string ObjectId
		{
			get
			{
				return _objectid;
			}
			set
			{
				_objectid = value;
			}
		}

		private Type _type;
		public Type TypeHolder
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		/// <summary>
		/// The name of the section the described code list belongs to.
		/// </summary>
		public string SectionName { get; set; }

		/// <summary>
		/// The described type without Nullable.
		/// </summary>
		public Type UnderlyingType
		{
			get
			{
				// int? gives int, int stays int, and an unset type gives null.
				return _type == null ? null : (Nullable.GetUnderlyingType(_type) ?? _type);
			}
		}

        public override string ToString()
        {
			// Shows only id and kind: id "x" with Query prints "ObjectId: x - ObjectType: Query";
			// the type and section name are left out.
			return string.Format("ObjectId: {0} - ObjectType: {1}",this.ObjectId, this._objecttype);
        }
	}
}

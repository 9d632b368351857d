/*
 * Turns the columns of an IDataReader into property descriptions and into compiled setters that
 * copy one column into one property. CorrectPropertyName makes column names usable as identifiers,
 * and the name search applies the same correction, so a name from GetClassDescription or
 * GetDataReaderDescription leads back to its ordinal. AssignReads chooses a private Read helper by
 * the property's type and compiles a call to it with a fixed ordinal. Each helper returns null or
 * a default value for DBNull and passes read errors to CreateReadException, which adds the column
 * name, index and value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using galvotor.Library.Compilation.Objects;
using galvotor.Library.Generics;
using System.Diagnostics;
using galvotor.Library.Orm.TypeInfo;
namespace galvotor.Library.Compilation.Helpers
{
	public static partial class DataReaderHelper
	{
		/// <summary>
		/// Appends one property definition per reader column, in ordinal order, to the list on
		/// classDefinition, then adds the extra properties whose names no column already uses; on a
		/// name clash the column's definition is the one kept.
		/// </summary>
		public static void GetClassDescription(IDataReader reader, ref CompileClassDefinition classDefinition, Dictionary<string, Type> propertyToTypeOverride, List<CompilePropertyDefinition> propertiesToAdd)
		{

			CompilePropertyDefinition propertyDefinition;
			for (int ordinal = 0; ordinal < reader.FieldCount; ordinal++)
			{
				propertyDefinition = new CompilePropertyDefinition();
				propertyDefinition.PropertyName = GetFieldNameFromOrdinal(reader, ordinal);
				propertyDefinition.PropertyName = CorrectPropertyName(propertyDefinition.PropertyName, ordinal);
				// The override dictionary is keyed by the corrected name, not the raw column name,
				// so a column "2nd Qty" must be overridden under "_2nd_Qty".
				Type propertyType = reader.GetFieldType(ordinal);
				if (propertyToTypeOverride != null && propertyToTypeOverride.ContainsKey(propertyDefinition.PropertyName))
				{
					propertyType = propertyToTypeOverride[propertyDefinition.PropertyName];
				}
				// The chosen type goes through GenericsHelper.GetNullableType before it is stored,
				// so the stored type can differ from both the reader's type and the override.
				propertyDefinition.PropertyType = GenericsHelper.GetNullableType(propertyType);
				propertyDefinition.Ordinal = ordinal;
				classDefinition.CompilePropertyDefinitions.Add(propertyDefinition);
			}

			// Duplicates are checked only between the extra properties and the list built so far;
			// two columns whose names correct to the same string are both added.
			foreach (var propertyToAdd in propertiesToAdd)
			{
				if (!classDefinition.CompilePropertyDefinitions.Any(x => x.PropertyName == propertyToAdd.PropertyName))
				{
					classDefinition.CompilePropertyDefinitions.Add(propertyToAdd);
				}
			}
		}
		/// <summary>
		/// Yields lazily, so the reader is read only while the sequence is enumerated. Unlike
		/// GetClassDescription it applies no overrides and keeps the reader's own field type.
		/// </summary>
		public static IEnumerable<Tuple<string, Type, int>> GetDataReaderDescription(IDataReader reader)
		{
			for (int ordinal = 0; ordinal < reader.FieldCount; ordinal++)
			{
				string propertyName = GetFieldNameFromOrdinal(reader, ordinal);
				propertyName = CorrectPropertyName(propertyName, ordinal);
				Type propertyType = reader.GetFieldType(ordinal);

				yield return Tuple.Create(propertyName, propertyType,ordinal);
			}
		}

		/// <summary>
		/// Gives a usable property name for any column. If sanitizing leaves nothing, as for a
		/// column named "%" or an unnamed column, the name becomes "NoName" plus the ordinal, for
		/// example "NoName3" for ordinal 3.
		/// </summary>
		public static string CorrectPropertyName(string fieldName, int ordinal)
		{
			string correctedName = fieldName;
			correctedName = SanitizeFieldName(correctedName);
			if (string.IsNullOrEmpty(correctedName))
			{
				correctedName = $"NoName{ordinal}";
			}
			return correctedName;
		}

		/// <summary>
		/// Example trace for "2nd  Qty": no '%', '#' or '.' to remove; the two spaces become "__",
		/// giving "2nd__Qty"; this collapses to "2nd_Qty"; the leading digit then adds an
		/// underscore, giving "_2nd_Qty".
		/// </summary>
		private static string SanitizeFieldName(string fieldName)
		{
			string returnString = fieldName;
			// Remove illegal characters from variable names
			if (!string.IsNullOrEmpty(returnString))
			{
				// These three characters are dropped outright instead of becoming '_', so "a.b"
				// gives "ab" and not "a_b".
				returnString = returnString.Replace("%", string.Empty);
				returnString = returnString.Replace("#", string.Empty);
				returnString = returnString.Replace(".", string.Empty);
				// Every character that is neither a letter nor a digit, including '_' itself,
				// becomes an underscore.
				returnString = string.Join(string.Empty, returnString.AsEnumerable().Select(c => (char.IsLetter(c) || char.IsDigit(c)) ? c : '_'));
				// Repeats until no run of underscores is left, so "a___b" ends as "a_b".
				while (returnString.IndexOf("__") >= 0)
				{
					returnString = returnString.Replace("__", "_");
				}
				// An identifier cannot begin with a digit, so one underscore is put in front;
				// Any() guards the empty string.
				if ((returnString.Any()) && char.IsDigit(returnString.First()))
				{
					returnString = "_" + returnString;
				}
			}
			return returnString;
		}


		public static string GetFieldNameFromOrdinal(IDataReader reader, int ordinal)
		{
			return reader.GetName(ordinal);
		}

		/// <summary>
		/// Finds the first column whose raw name or corrected name equals fieldName. Reader errors
		/// during the scan are swallowed. A later fallback parses synthetic names made by
		/// CorrectPropertyName. On a miss, ordinal keeps its incoming value.
		/// </summary>
		public static bool TryGetOrdinalFromFieldName(IDataReader reader, string fieldName, ref int ordinal)
		{
			int iTmpOrdinal = -1;
			// Compare by exact name
			try
			{
				string currentFieldNameAt_i = null;
				for (int i = 0; i < reader.FieldCount; i++)
				{
					currentFieldNameAt_i = GetFieldNameFromOrdinal(reader, i);
					// Checking both forms lets callers pass either the name from the database or
					// the generated property name.
					if ((CorrectPropertyName(currentFieldNameAt_i, i) == fieldName) || (currentFieldNameAt_i == fieldName))
					{
						ordinal = i;
						return true;
					}
				}
			}
			catch { }
			// we did not have a hit by exact name comparison, so checking for NoName followed by the ordinal
			if (fieldName.StartsWith("NoName"))
			{
				// Reads the digits after the six letters of "NoName", so "NoName4" gives ordinal
				// 4. The number is not checked against FieldCount.
				if (int.TryParse(fieldName.Substring(6), out iTmpOrdinal))
				{
					ordinal = iTmpOrdinal;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Throwing form of TryGetOrdinalFromFieldName. The -1 start value is never returned,
		/// because a miss throws.
		/// </summary>
		public static int GetOrdinalFromFieldName(IDataReader reader, string fieldName)
		{
			int ordinal = -1;
			if (!TryGetOrdinalFromFieldName(reader, fieldName, ref ordinal))
			{
				throw new Exception($"Ordinal for field {fieldName} could not be found");
			}
			return ordinal;
		}

		/// <summary>
		/// Builds and compiles a delegate that in effect runs row.prop = Read...(ordinal, reader).
		/// The ordinal is baked in as a constant, so each delegate is tied to one column position
		/// and one property. Compiling costs far more than calling, so the result is meant to be
		/// reused.
		/// </summary>
		public static Action<X, IDataReader> AssignReads<X>(OrmTypeInfoContainer ormTypeInfoContainer, PropertyInfo prop, int ordinal)
		  where X : new()
		{
			Type ormType = null;

			if (ormTypeInfoContainer != null)
			{
				// When the container knows an ORM type for X, the row parameter is typed as its
				// ActualType; otherwise X is used.
				ormType = ormTypeInfoContainer.TryGetAndRegisterOrmType(typeof(X))?.ActualType;
			}

			if (ormType == null)
			{
				ormType = typeof(X);
			}

			ParameterExpression rowParameter = Expression.Parameter(ormType, "row");
			ParameterExpression readerParameter = Expression.Parameter(typeof(IDataReader), "datarecord");
			Expression fetch = null;
			bool isNullable = false;
			Type underlyingType = prop.PropertyType;
			MethodInfo readMethod = null;
			// For Nullable<T> properties the reader is picked by T, with a helper that returns
			// null on DBNull instead of a default.
			if (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
			{
				isNullable = true;
				underlyingType = prop.PropertyType.GetGenericArguments()[0];
			}

			if (underlyingType == typeof(string))
			{
				readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, string>)ReadString);
			}
			else if (underlyingType == typeof(byte))
			{
				if (isNullable)
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, byte?>)ReadNullableByte);
				}
				else
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, byte>)ReadByte);
				}
			}
			else if (underlyingType == typeof(Int16))
			{
				if (isNullable)
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, Int16?>)ReadNullableInt16);
				}
				else
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, Int16>)ReadInt16);
				}
			}
			else if (underlyingType == typeof(Int32))
			{
				if (isNullable)
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, Int32?>)ReadNullableInt32);
				}
				else
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, Int32>)ReadInt32);
				}
			}
			else if (underlyingType == typeof(Int64))
			{
				if (isNullable)
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, Int64?>)ReadNullableInt64);
				}
				else
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, Int64>)ReadInt64);
				}
			}
			else if (underlyingType == typeof(float))
			{
				if (isNullable)
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, float?>)ReadNullableFloat);
				}
				else
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, float>)ReadFloat);
				}
			}
			else if (underlyingType == typeof(decimal))
			{
				if (isNullable)
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, decimal?>)ReadNullableDecimal);
				}
				else
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, decimal>)ReadDecimal);
				}
			}
			else if (underlyingType == typeof(double))
			{
				if (isNullable)
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, double?>)ReadNullableDouble);
				}
				else
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, double>)ReadDouble);
				}
			}
			else if (underlyingType == typeof(DateTime))
			{
				if (isNullable)
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, DateTime?>)ReadNullableDateTime);
				}
				else
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, DateTime>)ReadDateTime);
				}
			}
			else if (underlyingType == typeof(bool))
			{
				if (isNullable)
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, bool?>)ReadNullableBool);
				}
				else
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, bool>)ReadBool);
				}
			}
			else if (underlyingType == typeof(Guid))
			{
				if (isNullable)
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, Guid?>)ReadNullableGuid);
				}
				else
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, Guid>)ReadGuid);
				}
			}
			else if (underlyingType == typeof(object))
			{
				// Example: spLastImportForProvider Returns a LastUpdated column that can have different data types,
				// so simply returning what we get
				readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, object>)ReadObject);
			}
			else if (underlyingType.BaseType == typeof(Enum))
			{
				// Enums are ints in the database
				if (isNullable)
				{
					// An enum property reads an Int32 column; the Convert added below turns the
					// int into the enum, for example int 2 into the enum member whose value is 2.
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, Int32?>)ReadNullableInt32);
				}
				else
				{
					readMethod = ReflectionHelper.GetMethodInfo((Func<int, IDataReader, Int32>)ReadInt32);
				}
			}
			else
			{
				// Any other property type, such as a byte array or char, throws when the setter is
				// built, not when a row is read.
				throw new Exception($"This type cannot be copied: {underlyingType}");
			}

			fetch = Expression.Call(
				readMethod,
				Expression.Constant(ordinal),
				readerParameter
			);
			// A Convert is added only when the helper's return type differs from the property
			// type. This covers enums, and object helpers assigned to a property of another type.
			if (fetch.Type != prop.PropertyType)
			{
				fetch = Expression.Convert(fetch, prop.PropertyType);
			}

			// Assign writes through the property's setter, so the property must have one.
			MemberExpression exp = Expression.Property(rowParameter, prop);
			return Expression.Lambda<Action<X, IDataReader>>(Expression.Assign(exp, fetch), rowParameter, readerParameter).Compile();
		}

		/// <summary>
		/// Wraps a read error in up to two extra layers: "Exception on reading column", then a
		/// message with the column name, index and value. StackFrame(1) names the caller, which is
		/// the Read helper that failed.
		/// </summary>
		private static Exception CreateReadException(int ordinal, IDataReader datarecord, Exception ex)
		{
			string fieldValue = null;
			string fieldName = null;
			Exception exReturn = new Exception("Exception on reading column", ex);
			bool faultTolerantPath = false;
			// The value is read again as a string only to put it in the message. If that read also
			// throws, the message holds whatever was fetched before the failure.
			try
			{
				fieldName = GetFieldNameFromOrdinal(datarecord, ordinal);
				fieldValue = datarecord.GetString(ordinal);
			}
			catch
			{
				// Fault tolerant path
				faultTolerantPath = true;
				exReturn = new Exception($"Exception for Column {fieldName} (Index:{ordinal}) [Value:{fieldValue}] in {new StackFrame(1, true).GetMethod().Name}", exReturn);
			}
			if (!faultTolerantPath)
			{
				exReturn = new Exception($"Exception for Column {fieldName} (Index:{ordinal}) [Value:{fieldValue}] in {new StackFrame(1, true).GetMethod().Name}", exReturn);
			}
			return exReturn;
		}

		/// <summary>
		/// Each Read helper follows the same pattern: check IsDBNull first, then call the typed
		/// getter. Any exception from either step is rethrown through CreateReadException with the
		/// column details.
		/// </summary>
		private static string ReadString(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}

				return datarecord.GetString(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}
		// Example spLastImportForProvider
		private static object ReadObject(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}

				// GetValue returns whatever .NET type the provider gives, so one column can yield
				// different types from row to row.
				return datarecord.GetValue(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}
		private static Int16 ReadInt16(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					// For non-nullable numeric helpers DBNull becomes 0, so a NULL column and a
					// stored zero look the same.
					return 0;
				}

				return datarecord.GetInt16(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		/// <summary>
		/// Returns the text form of the raw value, for example "3" for an int column, or null for
		/// DBNull.
		/// </summary>
		private static string ReadEnumString(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}

				return datarecord.GetValue(ordinal).ToString();
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}

		}

		private static byte? ReadNullableByte(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}

				return datarecord.GetByte(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static byte ReadByte(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return 0;
				}

				return datarecord.GetByte(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static Int16? ReadNullableInt16(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}

				return datarecord.GetInt16(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static Int32 ReadInt32(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return 0;
				}

				return datarecord.GetInt32(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static Int32? ReadNullableInt32(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}

				return datarecord.GetInt32(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static Int64 ReadInt64(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return 0;
				}

				return datarecord.GetInt64(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static Int64? ReadNullableInt64(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}

				return datarecord.GetInt64(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static float ReadFloat(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return 0;
				}

				return datarecord.GetFloat(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static float? ReadNullableFloat(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}

				return datarecord.GetFloat(ordinal);
			}
			catch (Exception ex)
			{

				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static decimal ReadDecimal(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return 0;
				}

				return datarecord.GetDecimal(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static decimal? ReadNullableDecimal(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}

				return datarecord.GetDecimal(ordinal);
			}
			catch (Exception ex)
			{

				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static double ReadDouble(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return 0;
				}

				return datarecord.GetDouble(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}


		private static double? ReadNullableDouble(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}

				return datarecord.GetDouble(ordinal);
			}
			catch (Exception ex)
			{

				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static DateTime ReadDateTime(int ordinal, IDataReader datarecord)
		{
			try
			{

				if (datarecord.IsDBNull(ordinal))
				{
					// A NULL date becomes DateTime.MinValue; a nullable DateTime property is
					// needed to tell NULL apart.
					return DateTime.MinValue;
				}

				return datarecord.GetDateTime(ordinal);
			}
			catch (Exception ex)
			{

				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static DateTime? ReadNullableDateTime(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}
				return datarecord.GetDateTime(ordinal);
			}
			catch (Exception ex)
			{

				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static bool ReadBool(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					// DBNull becomes false for non-nullable booleans.
					return false;
				}

				return datarecord.GetBoolean(ordinal);
			}
			catch (Exception ex)
			{

				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static bool? ReadNullableBool(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}

				return datarecord.GetBoolean(ordinal);
			}
			catch (Exception ex)
			{

				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static Guid ReadGuid(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					// DBNull becomes Guid.Empty, which looks the same as a stored all-zero GUID.
					return Guid.Empty;
				}

				return datarecord.GetGuid(ordinal);
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}

		private static Guid? ReadNullableGuid(int ordinal, IDataReader datarecord)
		{
			try
			{
				if (datarecord.IsDBNull(ordinal))
				{
					return null;
				}
				else
				{
					return datarecord.GetGuid(ordinal);
				} 
			}
			catch (Exception ex)
			{
				throw CreateReadException(ordinal, datarecord, ex);
			}
		}
	}
}

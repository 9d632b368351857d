/*
 * Maps between FieldTypeEnum values and the CLR types used for custom fields, in both directions.
 * Each value type maps to its nullable form, and string maps to itself. The reverse lookup is done
 * once, in a private method that returns null when nothing matches. The two public reverse methods
 * build on it: one throws on no match, the other returns a flag.
 */
using galvotor.Library.Orm.CustomFields.Objects.Config;
using System;

namespace galvotor.Library.Orm.CustomFields
{
  public static class FieldTypeConverter
  {
    public static Type GetTypeByFieldTypeEnum(FieldTypeEnum fieldType)
    {
      switch (fieldType)
      {
        case FieldTypeEnum.DateTime:
          return typeof (DateTime?);
        case FieldTypeEnum.Decimal:
          return typeof (Decimal?);
        case FieldTypeEnum.Int64:
          return typeof (Int64?);
        case FieldTypeEnum.Int32:
          return typeof (int?);
        case FieldTypeEnum.Int16:
          return typeof (Int16?);
        case FieldTypeEnum.String:
          return typeof (string);
        case FieldTypeEnum.Boolean:
          return typeof (bool?);
        case FieldTypeEnum.Double:
          return typeof (Double?);
        case FieldTypeEnum.Byte:
          return typeof (byte?);
        case FieldTypeEnum.Guid:
          return typeof (Guid?);
        // Any enum value not listed here throws, including an undefined integer cast to the enum.
        default:
          throw new ArgumentException();
      }
    }

    public static FieldTypeEnum GetFieldTypeEnumByType(Type type)
    {
      FieldTypeEnum? fieldTypeEnumByType = FieldTypeConverter.GetFieldTypeEnumByTypeOrNull(type);
      if (fieldTypeEnumByType.HasValue)
        return fieldTypeEnumByType.Value;
      // The null-conditional lets a null type reach this message without a NullReferenceException;
      // in that case the quotes stay empty.
      throw new ArgumentException(nameof(type) + " '" + type?.FullName + "' can not be converted to a " + nameof(FieldTypeEnum) + " value.");
    }

    public static bool IsConvertibleType(Type type)
    {
      return FieldTypeConverter.GetFieldTypeEnumByTypeOrNull(type).HasValue;
    }

    private static FieldTypeEnum? GetFieldTypeEnumByTypeOrNull(Type type)
    {
      // Matches exact types only. A non-nullable DateTime or int finds no match here and yields
      // null.
      if (type == typeof (DateTime?))
        return new FieldTypeEnum?(FieldTypeEnum.DateTime);
      if (type == typeof (Decimal?))
        return new FieldTypeEnum?(FieldTypeEnum.Decimal);
      if (type == typeof (Int64?))
        return new FieldTypeEnum?(FieldTypeEnum.Int64);
      if (type == typeof (int?))
        return new FieldTypeEnum?(FieldTypeEnum.Int32);
      if (type == typeof (Int16?))
        return new FieldTypeEnum?(FieldTypeEnum.Int16);
      if (type == typeof (string))
        return new FieldTypeEnum?(FieldTypeEnum.String);
      // Boolean is the one enum value reached from both bool and bool?. A round trip that starts
      // from bool therefore comes back as bool?, not bool.
      if (type == typeof (bool))
        return new FieldTypeEnum?(FieldTypeEnum.Boolean);
      if (type == typeof (bool?))
        return new FieldTypeEnum?(FieldTypeEnum.Boolean);
      if (type == typeof (Double?))
        return new FieldTypeEnum?(FieldTypeEnum.Double);
      if (type == typeof (byte?))
        return new FieldTypeEnum?(FieldTypeEnum.Byte);
      return type == typeof (Guid?) ? new FieldTypeEnum?(FieldTypeEnum.Guid) : new FieldTypeEnum?();
    }
  }
}

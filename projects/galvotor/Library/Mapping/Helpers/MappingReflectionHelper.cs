/*
 * Reads and writes a value at the end of a chain of properties using plain reflection, with one
 * recursive step per property. GetValueFromPropertiesList follows the chain and stops with null at
 * the first missing object. SetValueToPropertiesList follows it too, and asks
 * MapperHelper.CreateInstanceOfProperty for an object whenever a link below the top level is null.
 * It then converts the value for the final property with the same type rules as the compiled
 * setter helper. The two public wrappers take the property list from an ObjectMappingObject and
 * start both walks at index zero.
 */
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using C = System.Convert;

namespace galvotor.Library.Mapping.Helpers
{
  /// <summary>
  /// Contains reflection based helper methods related to mapping class properties.
  /// </summary>
  public class MappingReflectionHelper
  {
    /// <summary>
    /// Gets the value described by the provided mapping object from the source object.
    /// </summary>
    /// <param name="objectMappingObject">The mapping object which encapsulates the property mapping info.</param>
    /// <param name="sourceObject">The object from which the value is read.</param>
    /// <returns>The value read from the source object.</returns>
    public static object GetValueFromObjectMappingObject
      (ObjectMappingObject objectMappingObject, object sourceObject)
    {

      // The mapping object's full property list is walked from its first entry;
      // GetValueFromPropertiesList handles any nulls along the way.
      return GetValueFromPropertiesList
          (objectMappingObject.PropertiesList, sourceObject);
    }

    /// <summary>
    /// Sets the provided value to the destination of the provided mapping object.
    /// </summary>
    /// <param name="mappingObject">The mapping object which encapsulates the property mapping info.</param>
    /// <param name="destination">The destination on which the property has to be set.</param>
    /// <param name="value">The value which has to be set.</param>
    /// <param name="ormTypeInfoContainer">The type info container which helps to create objects when required.</param>
    public static void SetValueToDestination(ObjectMappingObject mappingObject,
        object destination, object value, OrmTypeInfoContainer ormTypeInfoContainer)
    {
      // Starts at index zero with no parent, so a null destination at the top level is ignored
      // rather than created.
      SetValueToPropertiesList(mappingObject.PropertiesList, destination, value, 0, ormTypeInfoContainer);
    }

    /// <summary>
    /// Gets the values from provided properties list on provided objects
    /// </summary>
    /// <param name="properties">The properties list</param>
    /// <param name="sourceObject">Object on which property value needs to be get</param>
    /// <param name="_currentIndex">default</param>
    /// <returns></returns>
    public static object GetValueFromPropertiesList
      (List<PropertyInfo> properties, object sourceObject, int _currentIndex = 0)
    {
      // A null at any level ends the walk. For [Order.Customer, Customer.Name] with Customer
      // unset, the second call receives null and the whole read returns null rather than throwing.
      if (sourceObject == null)
        return null;
      else if (_currentIndex < properties.Count - 1)
      {
        // Intermediate step: read this property and recurse with its value as the new source and
        // the next index.
        object _tempObject = properties[_currentIndex].GetValue(sourceObject, null);

        return GetValueFromPropertiesList(properties, _tempObject, _currentIndex + 1);
      }
      else
      {
        // Last property: its value is the result. An empty list also lands here, and indexing it
        // throws ArgumentOutOfRangeException.
        return properties[_currentIndex].GetValue(sourceObject);
      }
    }

    /// <summary>
    /// Sets the value to the destination
    /// </summary>
    /// <param name="properties">The property list</param>
    /// <param name="destination">The destination on which value needs to be set</param>
    /// <param name="value">The value which need to be set on the destination object</param>
    /// <param name="_currentIndex">default</param>
    public static void SetValueToPropertiesList(List<PropertyInfo> properties,
        object destination, object value, int _currentIndex = 0,
        OrmTypeInfoContainer ormTypeInfoContainer = null, object destinationParent = null)
    {
      // A null destination below the top level means the previous property on the parent read
      // null.
      if (destination == null)
      {
        if (_currentIndex > 0)
        {
          // The previous property and its parent are passed so the helper can build the missing
          // object; the returned object becomes the destination for this level.
          destination = MapperHelper.CreateInstanceOfProperty(properties[_currentIndex - 1], destinationParent, ormTypeInfoContainer);
        }

        // Still null at index zero, or when no instance was returned: the write is abandoned
        // without error.
        if (destination == null)
          return;
      }

      // Not yet at the last property: descend, passing the current object along as the parent in
      // case the next level is null.
      if (_currentIndex < properties.Count - 1)
      {
        object _tempObject = properties[_currentIndex].GetValue(destination, null);

        // The container and parent travel with every recursive call; the value is only used at the
        // final level.
        SetValueToPropertiesList(properties, _tempObject, value,
            _currentIndex + 1, ormTypeInfoContainer, destination);
      }
      else
      {
        // The final property's type selects the conversion, branch by branch, in the same order as
        // the compiled helper. Unlike the compiled setter, a null value still reaches this point
        // for chains of several properties.
        if (properties[_currentIndex].PropertyType == SupportedTypes.StringType)
        {
          if (value != null)
          {
            if (value.GetType() != SupportedTypes.StringType)
            {
              properties[_currentIndex].SetValue(destination, value.ToString(), null);
            }
            else
            {
              properties[_currentIndex].SetValue(destination, value, null);
            }
          }
          else
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
        }

        else if (properties[_currentIndex].PropertyType == SupportedTypes.DecimalType)
        {
          // Null or an empty string writes the type's default, 0m here.
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.DecimalType), null);
          }
          else if (value.GetType() == SupportedTypes.DecimalType || value.GetType() == SupportedTypes.DecimalNullableType)
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            // Other values pass through System.Convert, such as the int 3 or the string "3.75"
            // under a dot-separator culture; text that is not a number throws FormatException.
            properties[_currentIndex].SetValue(destination, C.ToDecimal(value), null);
          }
        }

        else if (properties[_currentIndex].PropertyType == SupportedTypes.DecimalNullableType)
        {
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            // Activator.CreateInstance of decimal? yields null once boxed, so the nullable
            // property is cleared.
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.DecimalNullableType), null);
          }
          else if (value.GetType() == SupportedTypes.DecimalType || value.GetType() == SupportedTypes.DecimalNullableType)
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            properties[_currentIndex].SetValue(destination, C.ToDecimal(value), null);
          }
        }

        else if (properties[_currentIndex].PropertyType == SupportedTypes.DoubleType)
        {
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.DoubleType), null);
          }
          else if (value.GetType() == SupportedTypes.DoubleType || value.GetType() == SupportedTypes.DoubleNullableType)
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            properties[_currentIndex].SetValue(destination, C.ToDouble(value), null);
          }
        }

        else if (properties[_currentIndex].PropertyType == SupportedTypes.DoubleNullableType)
        {
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.DoubleNullableType), null);
          }
          else if (value.GetType() == SupportedTypes.DoubleType || value.GetType() == SupportedTypes.DoubleNullableType)
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            properties[_currentIndex].SetValue(destination, C.ToDouble(value), null);
          }
        }
        else if (properties[_currentIndex].PropertyType == SupportedTypes.Int64Type)
        {
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.Int64Type), null);
          }

          else if (value.GetType() == SupportedTypes.Int64Type || value.GetType() == SupportedTypes.Int64NullableType)
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            // Convert.ToInt64 rounds halves to the even neighbour, so 2.5 becomes 2 and 3.5
            // becomes 4.
            properties[_currentIndex].SetValue(destination, C.ToInt64(value), null);
          }
        }

        else if (properties[_currentIndex].PropertyType == SupportedTypes.Int64NullableType)
        {
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.Int64NullableType), null);
          }

          else if (value.GetType() == SupportedTypes.Int64Type || value.GetType() == SupportedTypes.Int64NullableType)
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            properties[_currentIndex].SetValue(destination, C.ToInt64(value), null);
          }
        }

        else if (properties[_currentIndex].PropertyType == SupportedTypes.IntType)
        {
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.IntType), null);
          }
          else if (value.GetType() == SupportedTypes.IntType || value.GetType() == SupportedTypes.IntNullableType)
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            // An Int64 outside the int range, such as 3000000000, throws OverflowException here.
            properties[_currentIndex].SetValue(destination, C.ToInt32(value), null);
          }
        }

        else if (properties[_currentIndex].PropertyType == SupportedTypes.IntNullableType)
        {
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.IntNullableType), null);
          }
          else if (value.GetType() == SupportedTypes.IntType || value.GetType() == SupportedTypes.IntNullableType)
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            properties[_currentIndex].SetValue(destination, C.ToInt32(value), null);
          }
        }

        else if (properties[_currentIndex].PropertyType == SupportedTypes.DateTimeType)
        {
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            // Null or empty input gives DateTime.MinValue for a plain DateTime property.
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.DateTimeType), null);
          }
          else if ((value.GetType() == SupportedTypes.DateTimeType && value.GetType() != SupportedTypes.DateTimeNullableType))
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            // Non-DateTime values go through Convert.ToDateTime, and strings are parsed with the
            // current culture.
            properties[_currentIndex].SetValue(destination, C.ToDateTime(value), null);
          }
        }

        else if (properties[_currentIndex].PropertyType == SupportedTypes.DateTimeType || properties[_currentIndex].PropertyType == SupportedTypes.DateTimeNullableType)
        {
          // Only DateTime? targets reach this branch, since a plain DateTime property is handled
          // by the previous one.
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.DateTimeNullableType), null);
          }
          else if (value.GetType() == SupportedTypes.DateTimeType || value.GetType() == SupportedTypes.DateTimeNullableType)
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            properties[_currentIndex].SetValue(destination, C.ToDateTime(value), null);
          }
        }

        else if (properties[_currentIndex].PropertyType == SupportedTypes.BoolType)
        {
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.BoolType), null);
          }
          else if (value.GetType() == SupportedTypes.BoolType || value.GetType() == SupportedTypes.BoolNullableType)
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            // Convert.ToBoolean maps 0 to false and any other number to true, and parses "true" or
            // "false" without regard to case.
            properties[_currentIndex].SetValue(destination, C.ToBoolean(value), null);
          }
        }

        else if (properties[_currentIndex].PropertyType == SupportedTypes.BoolNullableType)
        {
          if (value == null || (value.GetType() == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
          {
            properties[_currentIndex].SetValue(destination, Activator.CreateInstance(SupportedTypes.BoolNullableType), null);
          }
          else if (value.GetType() == SupportedTypes.BoolType || value.GetType() == SupportedTypes.BoolNullableType)
          {
            properties[_currentIndex].SetValue(destination, value, null);
          }
          else
          {
            properties[_currentIndex].SetValue(destination, C.ToBoolean(value), null);
          }
        }

        else
        {
          // Any other property type, including nested objects and enums, receives the value
          // unchanged, and SetValue throws ArgumentException when the value does not fit.
          properties[_currentIndex].SetValue(destination, value, null);
        }
      }
    }

  }
}

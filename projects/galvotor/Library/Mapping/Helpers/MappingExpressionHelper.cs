/*
 * Turns a chain of property accessors into setter delegates, and normalises raw values before they
 * are written through a mapping object. CreatePropertySetExpression walks the list from the
 * outermost property to the innermost and builds one expression tree, which it then compiles. That
 * tree casts the untyped destination, fills null intermediate objects through
 * MapperHelper.CreateInstanceOfProperty and finally assigns the converted value.
 * SetValueToDestination picks a conversion from the type of the last property in the mapping's
 * list and passes the result to the mapping object's own setter. GetValueFromObjectMappingObject
 * simply defers to the mapping object's getter.
 */
using galvotor.Library.Expressions;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using C = System.Convert;

namespace galvotor.Library.Mapping.Helpers
{
  /// <summary>
  /// Contains helper methods related to mapping class properties .
  /// </summary>
  public class MappingExpressionHelper
  {
    /// <summary>
    /// Gets the value described by the provided mapping object from the source object.
    /// </summary>
    /// <param name="objectMappingObject">The mapping object which encapsulates the property mapping info.</param>
    /// <param name="sourceObject">The object from which the value is read.</param>
    /// <returns>The value read from the source object.</returns>
    public static object GetValueFromObjectMappingObject
      (ObjectMappingObject objectMappingObject, object sourceObject)
      => objectMappingObject.GetValueFromExpression(sourceObject);

    /// <summary>
    /// Creates a property set expression to be used in mapping of the provided properties
    /// </summary>
    /// <param name="source">The list of properties</param>
    /// <returns>Returns an expression which can be used to set values to object properties</returns>
#pragma warning disable S138 // Functions should not have too many lines of code
    public static Action<object, object, OrmTypeInfoContainer> CreatePropertySetExpression
      (List<PropertyInfo> source)
    {
      // A null or empty list has no property to assign, so it falls through to the exception at
      // the end instead of building a delegate.
      if (source != null && source.Any())
      {
        // Statements that run in order when the guard passes: one null check per intermediate
        // property whose default is null, then the final assignment.
        List<Expression> _expressionList = new List<Expression>();

      // Target placed at the end of the lambda body; jumping to it ends the delegate without
      // assigning anything.
      LabelTarget label = Expression.Label();

        // Marks whether the first property has been handled: that iteration creates the parameters
        // and the null guard, and every later one only extends the access chain.
        bool _isValueSet = false;

        // The three lambda parameters are created on the first iteration and reused in every later
        // expression and in the lambda itself, because an expression tree must use the same
        // ParameterExpression instances in its body and its parameter list.
        ParameterExpression destinationObject = null;
        ParameterExpression valueObject = null;
        ParameterExpression ormTypeInformationContainer = null;

        // Member access for the property reached so far; after the loop it is the left side of the
        // final assignment.
        Expression _expression = null;

        // Condition that makes the delegate return early; it starts as a null check on the
        // destination and may also test the value.
        Expression _ifNullExpression = null;

        // Type of the property handled last. It decides whether the next property needs a cast,
        // and after the loop it is the type the value is converted to.
        Type _lastPropertyType = null;

        var propertyArrayLength = source.Count();
        // Access expression for the parent object of the next property; it is passed as the parent
        // to CreateInstanceOfProperty.
        Expression _previousDestinationExpression = null;

        // Example: for [Order.Customer, Customer.Name] the loop builds
        // ((Order)destinationObject).Customer, then .Name on it, and the assignment becomes
        // ((Order)destinationObject).Customer.Name = (string)value.
        for (int i = 0; i < propertyArrayLength; i++)
        {
          var currentProperty = source[i];

          if (!_isValueSet)
          {
            _lastPropertyType = currentProperty.PropertyType;

            destinationObject = Expression.Parameter(typeof(object), "destinationObject");
            valueObject = Expression.Parameter(typeof(object), "value");
            ormTypeInformationContainer = Expression.Parameter(typeof(OrmTypeInfoContainer), "ormTypeInfoContainer");


            // The untyped destination is cast to the type that declares the first property so the
            // property can be read from it.
            _expression = Expression.Convert(destinationObject, currentProperty.DeclaringType);
            _isValueSet = true;

            _expression = Expression.Property
          (_expression, currentProperty);

            // Null guard for the whole delegate; with a single property it is the only condition,
            // so a null destination is skipped instead of throwing.
            _ifNullExpression = Expression.Equal
              (destinationObject, Expression.Constant(null, currentProperty.DeclaringType));

            // Only an intermediate property whose type defaults to null can read null at run time
            // and need an instance created before the chain continues; the last property is just
            // assigned.
            if (i != propertyArrayLength - 1 && currentProperty.PropertyType.GetDefaultValue() == null)
            {
              // When the chain is longer than one property and the first property qualifies, a
              // null value also makes the delegate return, so the nested objects are neither
              // created nor written.
              _ifNullExpression = Expression.OrElse
(_ifNullExpression, Expression.Equal
              (valueObject, Expression.Constant(null, currentProperty.PropertyType)));

              // The method is resolved by its exact parameter types; the call passes the property
              // itself as a constant, the raw destination as the parent, and the container.
              var _callFor_CreateInstanceOfProperty = Expression.Call
                                                      (typeof(MapperHelper).GetMethod("CreateInstanceOfProperty",

                                              new Type[] { typeof(PropertyInfo), typeof(object),
                                          typeof(OrmTypeInfoContainer)
                                              }),
                                               Expression.Constant(currentProperty), destinationObject, ormTypeInformationContainer);

              // Runs the creation call only when the first property currently reads null. Its
              // return value is not used, and later steps read the property again through the same
              // access expression.
              _expressionList.Add(Expression.IfThen(Expression.Equal(_expression, Expression.Constant(null, currentProperty.PropertyType)), _callFor_CreateInstanceOfProperty));
              // Remembered as the parent for the next property in the chain.
              _previousDestinationExpression = _expression;
            }
          }
          else
          {

            // When the previous property's type is not the type declaring this property, for
            // instance a property declared on a derived type, the parent expression is cast first
            // and the member is found by name.
            if (_lastPropertyType != currentProperty.DeclaringType)
            {
              _expression = Expression.PropertyOrField
            (Expression.Convert(_previousDestinationExpression, currentProperty.DeclaringType), currentProperty.Name);
            }
            else
            {
              // Types match, so the property is accessed directly on the parent expression.
              _expression = Expression.Property
            (_previousDestinationExpression, currentProperty);
            }
            
            // Updated after the access is built, so the next iteration compares against this
            // property's type.
            _lastPropertyType = currentProperty.PropertyType;

            // Same rule as for the first property: only non-final properties whose default is null
            // get a creation step, here with the parent expression instead of the raw destination.
            if (i != propertyArrayLength - 1 && currentProperty.PropertyType.GetDefaultValue() == null)
            {
              var _callFor_CreateInstanceOfProperty = Expression.Call
                                                      (typeof(MapperHelper).GetMethod("CreateInstanceOfProperty",
                                                      new Type[] { typeof(PropertyInfo), typeof(object),
                                          typeof(OrmTypeInfoContainer)
                                              }),
Expression.Constant(currentProperty), _previousDestinationExpression, ormTypeInformationContainer);

              // The block holds one conditional and runs in list order after the checks for the
              // outer properties, so each parent is examined before its child.
              _expressionList.Add(Expression.Block(


                 Expression.IfThen(Expression.Equal(_expression, Expression.Constant(null, currentProperty.PropertyType)), _callFor_CreateInstanceOfProperty)));

            }
            // This property becomes the parent of the next one.
            _previousDestinationExpression = _expression;
            
          }

        }

        // Final step: the object value is cast to the last property's type and assigned. A boxed
        // value of a different type, such as a long for an int property, throws
        // InvalidCastException when the delegate runs.
        _expressionList.Add(
              Expression.Assign(_expression,
              Expression.Convert(valueObject, _lastPropertyType)));





        // Shape of the compiled body: if the guard holds, return to the label; otherwise run the
        // collected statements in order. Compiling here means the tree is built once and callers
        // afterwards only invoke the delegate.
        return Expression.Lambda<Action<object, object, OrmTypeInfoContainer>>
          (Expression.Block(Expression.IfThenElse
          (_ifNullExpression, Expression.Return(label),
          Expression.Block(_expressionList)), Expression.Label(label)), destinationObject, valueObject, ormTypeInformationContainer).Compile();

      }
      else
      {
        // Reached for both a null and an empty list.
        throw new Exception("The property list is empty.");
      }
    }






#pragma warning restore S138 // Functions should not have too many lines of code

    /// <summary>
    /// Sets the provided value to the destination of the provided mapping object.
    /// </summary>
    /// <param name="mappingObject">The mapping object which encapsulates the property mapping info.</param>
    /// <param name="destination">The destibnation which which the property has to be set.</param>
    /// <param name="value">The value which has to be set.</param>
    /// <param name="ormTypeInfoContainer">The type info conatiner which helps to create object when required.</param>
    public static void SetValueToDestination(ObjectMappingObject mappingObject, object destination, object value, OrmTypeInfoContainer ormTypeInfoContainer)
    {
      // The last property in the chain decides every conversion below; earlier properties only
      // lead to the object that owns it.
      var expressionLastProperty = mappingObject.PropertiesList?.Last();

      // The source type is read once and stays null for a null value; every branch below tests the
      // value for null before comparing this type.
      Type sourceType = null;

      if(value != null)
      {
        sourceType = value.GetType();
      }


      // A null destination is ignored silently, so nothing is written and no instance is created.
      if (destination == null)
      {
        return;
      }

      // String targets take any non-null value through ToString, so 42 becomes "42"; a string or
      // null is written unchanged.
      if (expressionLastProperty.PropertyType == SupportedTypes.StringType)
      {
        if (value != null)
        {
          if (sourceType != SupportedTypes.StringType)
          {
            mappingObject.SetValueFromExpression(destination, value.ToString(), ormTypeInfoContainer);
          }
          else
          {
            mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
          }
        }
        else
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
      }

      else if (expressionLastProperty.PropertyType == SupportedTypes.DecimalType)
      {
        // Null or an empty string writes the default: Activator.CreateInstance of decimal gives
        // 0m. Whitespace is not treated as empty and goes to the conversion.
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.DecimalType), ormTypeInfoContainer);
        }
        else if (sourceType == SupportedTypes.DecimalType || sourceType == SupportedTypes.DecimalNullableType)
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          // Any other value goes through System.Convert. Under a culture that uses a dot as
          // separator, "12.5" becomes 12.5m; text that is not a number throws FormatException.
          mappingObject.SetValueFromExpression(destination, C.ToDecimal(value), ormTypeInfoContainer);
        }
      }

      else if (expressionLastProperty.PropertyType == SupportedTypes.DecimalNullableType)
      {
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          // For decimal? the created instance boxes to null, so null or an empty string clears the
          // property instead of writing 0.
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.DecimalNullableType), ormTypeInfoContainer);
        }
        else if (sourceType == SupportedTypes.DecimalType || sourceType == SupportedTypes.DecimalNullableType)
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          mappingObject.SetValueFromExpression(destination, C.ToDecimal(value), ormTypeInfoContainer);
        }
      }

      else if (expressionLastProperty.PropertyType == SupportedTypes.DoubleType)
      {
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.DoubleType), ormTypeInfoContainer);
        }
        else if (sourceType == SupportedTypes.DoubleType || sourceType == SupportedTypes.DoubleNullableType)
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          mappingObject.SetValueFromExpression(destination, C.ToDouble(value), ormTypeInfoContainer);
        }
      }

      else if (expressionLastProperty.PropertyType == SupportedTypes.DoubleNullableType)
      {
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.DoubleNullableType), ormTypeInfoContainer);
        }
        else if (sourceType == SupportedTypes.DoubleType || sourceType == SupportedTypes.DoubleNullableType)
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          mappingObject.SetValueFromExpression(destination, C.ToDouble(value), ormTypeInfoContainer);
        }
      }
      else if (expressionLastProperty.PropertyType == SupportedTypes.Int64Type)
      {
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.Int64Type), ormTypeInfoContainer);
        }

        else if ((sourceType == SupportedTypes.Int64Type || sourceType == SupportedTypes.Int64NullableType))
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          // Convert.ToInt64 rounds fractional input to the nearest integer, with halves going to
          // the even neighbour: 2.5 becomes 2 and 3.5 becomes 4. A value out of range throws
          // OverflowException.
          mappingObject.SetValueFromExpression(destination, C.ToInt64(value), ormTypeInfoContainer);
        }
      }

      else if (expressionLastProperty.PropertyType == SupportedTypes.Int64NullableType)
      {
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.Int64NullableType), ormTypeInfoContainer);
        }

        else if ((sourceType == SupportedTypes.Int64Type || sourceType == SupportedTypes.Int64NullableType))
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          mappingObject.SetValueFromExpression(destination, C.ToInt64(value), ormTypeInfoContainer);
        }
      }

      else if (expressionLastProperty.PropertyType == SupportedTypes.IntType)
      {
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.IntType), ormTypeInfoContainer);
        }
        else if ((sourceType == SupportedTypes.IntType || sourceType == SupportedTypes.IntNullableType))
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          // Same rounding for int, so 7.6 becomes 8; an Int64 above int.MaxValue throws
          // OverflowException.
          mappingObject.SetValueFromExpression(destination, C.ToInt32(value), ormTypeInfoContainer);
        }
      }

      else if (expressionLastProperty.PropertyType == SupportedTypes.IntNullableType)
      {
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.IntNullableType), ormTypeInfoContainer);
        }
        else if ((sourceType == SupportedTypes.IntType || sourceType == SupportedTypes.IntNullableType))
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          mappingObject.SetValueFromExpression(destination, C.ToInt32(value), ormTypeInfoContainer);
        }
      }

      else if (expressionLastProperty.PropertyType == SupportedTypes.DateTimeType)
      {
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          // A plain DateTime target gets DateTime.MinValue for null or empty input.
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.DateTimeType), ormTypeInfoContainer);
        }
        else if ((sourceType == SupportedTypes.DateTimeType && sourceType != SupportedTypes.DateTimeNullableType))
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          // Strings are parsed with the current culture's date format, and unparsable text throws
          // FormatException.
          mappingObject.SetValueFromExpression(destination, C.ToDateTime(value), ormTypeInfoContainer);
        }
      }

      else if (expressionLastProperty.PropertyType == SupportedTypes.DateTimeNullableType)
      {
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.DateTimeNullableType), ormTypeInfoContainer);
        }
        else if (sourceType == SupportedTypes.DateTimeType || sourceType == SupportedTypes.DateTimeNullableType)
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          mappingObject.SetValueFromExpression(destination, C.ToDateTime(value), ormTypeInfoContainer);
        }
      }

      else if (expressionLastProperty.PropertyType == SupportedTypes.BoolType)
      {
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.BoolType), ormTypeInfoContainer);
        }
        else if (sourceType == SupportedTypes.BoolType || sourceType == SupportedTypes.BoolNullableType)
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          // Convert.ToBoolean parses "true" or "false" in any case and treats any non-zero number
          // as true, so 0 becomes false and 5 becomes true.
          mappingObject.SetValueFromExpression(destination, C.ToBoolean(value), ormTypeInfoContainer);
        }
      }

      else if (expressionLastProperty.PropertyType == SupportedTypes.BoolNullableType)
      {
        if (value == null || (sourceType == SupportedTypes.StringType && string.IsNullOrEmpty((string)value)))
        {
          mappingObject.SetValueFromExpression(destination, Activator.CreateInstance(SupportedTypes.BoolNullableType), ormTypeInfoContainer);
        }
        else if (sourceType == SupportedTypes.BoolType || sourceType == SupportedTypes.BoolNullableType)
        {
          mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
        }
        else
        {
          mappingObject.SetValueFromExpression(destination, C.ToBoolean(value), ormTypeInfoContainer);
        }
      }

      else
      {
        // Types without a branch, such as enums or nested objects, are passed unchanged, so the
        // value must already fit the property.
        mappingObject.SetValueFromExpression(destination, value, ormTypeInfoContainer);
      }
    }
  }


}

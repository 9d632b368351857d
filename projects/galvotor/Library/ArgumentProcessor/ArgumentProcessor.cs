using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace galvotor.Library.ArgumentProcessor
{
    /// <summary>
    /// Turns an object into command-line arguments and back: one argument -Name=value per public
    /// property that has a value, the value quoted when it holds a space. Arguments of another form
    /// (flags such as -noupdater) and names no property has are skipped when reading.
    /// </summary>
    public static class ArgumentProcessor
    {
        /// <summary>
        /// The arguments that ConvertArgumentsToObject reads back into the same values, e.g.
        /// -AccountId=a1 -UserId=u1 for an object with those two properties set.
        /// </summary>
        public static string ConvertObjectToArguments(object argumentObject)
        {
            List<string> arguments = new List<string>();
            if (argumentObject != null)
            {
                foreach (PropertyInfo property in argumentObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                {
                    object value = property.GetValue(argumentObject);
                    if (value == null)
                    {
                        continue;
                    }

                    string argument = "-" + property.Name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture);
                    arguments.Add(argument.Contains(" ") ? "\"" + argument + "\"" : argument);
                }
            }

            return string.Join(" ", arguments);
        }

        /// <summary>
        /// Fills the properties named by the -Name=value (or /Name=value) arguments, names in any
        /// letter case, into the given object or, when it is null, into a new one.
        /// </summary>
        public static T ConvertArgumentsToObject<T>(string[] arguments, T argumentObject) where T : class, new()
        {
            T result = argumentObject ?? new T();
            if (arguments == null)
            {
                return result;
            }

            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite).ToArray();
            foreach (string argument in arguments)
            {
                string text = argument?.Trim().Trim('"');
                int separator = text?.IndexOf('=') ?? -1;
                if (string.IsNullOrEmpty(text) || (text[0] != '-' && text[0] != '/') || separator < 2)
                {
                    continue;
                }

                string name = text.Substring(1, separator - 1).Trim();
                PropertyInfo property = properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                if (property == null)
                {
                    continue;
                }

                string value = text.Substring(separator + 1);
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(result, type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
            }

            return result;
        }
    }
}

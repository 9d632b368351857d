using System.Linq;
using System.Reflection;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Language
{
	/// <summary>
	/// Contains extensions related to the <see cref="PropertyInfo"/> class and its subclasses.
	/// </summary>
	public static class PropertyInfoExtensions
	{
		/// <summary>
		/// Finds the <see cref="LanguageItemAttribute"/> applied to <paramref name="propertyInfo"/> and specifies if it could find one.
		/// </summary>
		/// <param name="propertyInfo">The member to which a <see cref="LanguageItemAttribute"/> might be applied.</param>
		/// <param name="attribute">Contains the found attribute.</param>
		/// <returns><c>True</c> if the <paramref name="propertyInfo"/> has a <see cref="LanguageItemAttribute"/> applied, <c>false</c> otherwise.</returns>
		public static bool TryGetLanguageItemAttribute(this PropertyInfo propertyInfo,
			out LanguageItemAttribute attribute)
		{
			attribute = null;

			if (propertyInfo == null)
			{
				return false;
			}

			// Same lookup as the MemberInfo overload: inherited attributes are ignored and only
			// the first match is used. The compiler picks this overload for PropertyInfo
			// arguments.
			attribute =
				(LanguageItemAttribute)propertyInfo.GetCustomAttributes(typeof(LanguageItemAttribute), false).FirstOrDefault();

			return attribute != null;
		}
	}
}

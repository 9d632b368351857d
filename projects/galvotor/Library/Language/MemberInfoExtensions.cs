/*
 * Extension methods read the language attributes on reflected members and pass display-name and
 * description lookups on to LanguageManager. The three Try methods share one pattern: they clear
 * the out value, return false for a null member, and otherwise take the first matching attribute
 * and report whether one was found. GetDisplayName and GetDescription call LanguageManager's Type
 * overload when the member is a Type, and its MemberInfo overload otherwise.
 */
using System;
using System.Linq;
using System.Reflection;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Reflection;

namespace galvotor.Library.Language
{
	public static class MemberInfoExtensions
	{
		public static bool TryGetLanguageItemAttribute(this MemberInfo memberInfo,
			out LanguageItemAttribute attribute)
		{
			attribute = null;

			if (memberInfo == null)
			{
				return false;
			}

			// With inherit set to false, attributes on base-class members are not searched.
			// FirstOrDefault yields null when none match, and the cast of null succeeds, so the
			// method returns false.
			attribute =
				(LanguageItemAttribute)memberInfo.GetCustomAttributes(typeof(LanguageItemAttribute), false).FirstOrDefault();

			return attribute != null;
		}

		public static bool TryGetLanguageDisplayNameAttribute(this MemberInfo memberInfo,
			out LanguageDisplayNameAttribute attribute)
		{
			attribute = null;

			if (memberInfo == null)
			{
				return false;
			}

			attribute =
				(LanguageDisplayNameAttribute)memberInfo.GetCustomAttributes(typeof(LanguageDisplayNameAttribute), false)
					.FirstOrDefault();

			return attribute != null;
		}

		public static bool TryGetLanguageDescriptionAttribute(this MemberInfo memberInfo,
			out LanguageDescriptionAttribute attribute)
		{
			attribute = null;

			if (memberInfo == null)
			{
				return false;
			}

			attribute =
				(LanguageDescriptionAttribute)memberInfo.GetCustomAttributes(typeof(LanguageDescriptionAttribute), false)
					.FirstOrDefault();

			return attribute != null;
		}

		/// <summary>
		/// The display name of the member (LanguageDisplayNameAttribute), as LanguageManager gives
		/// it for a type or another member.
		/// </summary>
		public static ILocalizedString GetDisplayName(this MemberInfo memberInfo)
		{
			// The static type here is MemberInfo, so without this check the call would always bind
			// to the MemberInfo overload, even for a Type.
			return memberInfo is Type type ? LanguageManager.GetDisplayName(type) : LanguageManager.GetDisplayName(memberInfo);
		}

		/// <summary>
		/// The description of the member (LanguageDescriptionAttribute).
		/// </summary>
		public static ILocalizedString GetDescription(this MemberInfo memberInfo)
		{
			return memberInfo is Type type ? LanguageManager.GetDescription(type) : LanguageManager.GetDescription(memberInfo);
		}
	}
}

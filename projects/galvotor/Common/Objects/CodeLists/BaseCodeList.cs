using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Common.Objects.CodeLists
{
	/// <summary>
	/// Base of the built-in code lists: the entries keyed by their Id string. Subclasses fill
	/// Values (the same dictionary as _Values) in their constructor.
	/// </summary>
	public abstract class BaseCodeList<T> : ICodeList<T>
		where T : ICodeListObject
	{
		protected Dictionary<string, T> _Values = new Dictionary<string, T>();

		public Dictionary<string, T> Values
		{
			get => _Values;
		}

		public Type ListType
		{
			get => typeof(T);
		}

		/// <summary>
		/// Built-in lists have no "not mapped" entry.
		/// </summary>
		public virtual bool AllowIsNotMapped
		{
			get => false;
		}

		/// <summary>
		/// Returns the entry for the key, or null when the key is null or unknown.
		/// </summary>
		public object GetValueFromKey(string key)
		{
			T value;
			if (key != null && _Values.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}

		public IEnumerable<ICodeListObject> GetValues()
		{
			return _Values.Values.Cast<ICodeListObject>();
		}
	}
}

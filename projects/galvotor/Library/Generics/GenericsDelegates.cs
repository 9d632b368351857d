using System;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Security;
using System.Security.Permissions;

namespace galvotor.Library.Generics
{	
	/// <summary>
	/// Invoke Delegate
	/// </summary>
	/// <param name="target">The object instance whose method will be invoked</param>
	/// <param name="arguments">
	/// An array containing the method parameters to be passed to the method.
	/// </param>
	public delegate object GenericInvoker(object target, params object[] arguments);
}

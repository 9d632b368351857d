/*
 * Builds fast late-bound invokers. A method is located by reflection, either from a lambda
 * expression or by name and exact parameter types, and closed over the given generic arguments. It
 * is then compiled into a DynamicMethod that takes a target object and an object array of
 * arguments. The emitted body casts or unboxes each argument to its parameter type, calls the
 * method virtually on the target, and returns the result boxed, or null for void. The returned
 * GenericInvoker can be cached and called repeatedly without further reflection.
 */
using galvotor.Library.Reflection;
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace galvotor.Library.Generics
{
    public static class DynamicMethods
    {
        /// <summary>
        /// Resolves a public instance method. With parameterTypes null the name alone is used
        /// through Type.GetMethod, so an overloaded name raises AmbiguousMatchException. Otherwise
        /// each method of that name is closed with typeArguments when generic, and accepted only if
        /// its parameter types equal parameterTypes exactly and in order; for example,
        /// typeof(string) selects M(string) but never M(object). The first match wins, and no match
        /// throws InvalidOperationException.
        /// </summary>
        private static void GetGenericMethodInfo(Type type, string methodName, Type[] typeArguments,
            Type[] parameterTypes, out MethodInfo methodInfo, out ParameterInfo[] parameters)
        {
            methodInfo = null;
            parameters = null;

            if (parameterTypes == null)
            {
                methodInfo = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);

                // A generic definition must be closed so that GetParameters yields concrete types
                // the emitted casts can use.
                if (methodInfo.IsGenericMethod || methodInfo.IsGenericMethodDefinition)
                    methodInfo = methodInfo.MakeGenericMethod(typeArguments);

                parameters = methodInfo.GetParameters();
            }
            else
            {
                foreach (var m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (m.Name == methodName)
                    {
                        MethodInfo genericMethod = null;
                        if (m.IsGenericMethod || m.IsGenericMethodDefinition)
                            genericMethod = m.MakeGenericMethod(typeArguments);
                        else
                            genericMethod = m;

                        parameters = genericMethod.GetParameters();
                        if (parameters.Length == parameterTypes.Length)
                        {
                            var isMatch = true;
                            for (var i = 0; i < parameters.Length; i++)
                            {
                                if (parameters[i].ParameterType != parameterTypes[i])
                                {
                                    // not the requested method
                                    isMatch = false;
                                    break;
                                }
                            }

                            if (!isMatch)
                                continue;

                            methodInfo = genericMethod;
                            break;
                        }
                    }
                }

                if (null == methodInfo)
                    throw new InvalidOperationException(n.ff(44313741) + methodName + n.ff(44313790) + type.FullName);
            }
        }

        /// <summary>
        /// Generics the method invoker method.
        /// </summary>
        /// <param name="action">The action.</param>
        public static GenericInvoker GenericMethodInvokerMethod<T>(Expression<Action<T>> action, Type[] typeArguments)
        {
            // The lambda only names the method; the expression is not compiled or run here, and
            // ReflectionHelper.GetMethodInfo extracts the MethodInfo from it.
            var methodInfo = ReflectionHelper.GetMethodInfo<T>(action);

            // Re-closes the method with new type arguments: from x => x.Load<object>() and
            // typeArguments holding typeof(int), GetGenericMethodDefinition gives Load<> and the
            // invoker calls Load<int>. A null or empty array keeps the method as written in the
            // lambda.
            if (typeArguments != null && typeArguments.Length > 0)
                methodInfo = methodInfo.GetGenericMethodDefinition().MakeGenericMethod(typeArguments);

            return GenericMethodInvokerMethod(methodInfo);
        }

        /// <summary>
        /// Emits object Invoke(object target, object[] args). Passing the declaring type as owner
        /// lets the dynamic method reach that type's non-public members. GenericInvoker must match
        /// that signature for CreateDelegate to succeed.
        /// </summary>
        private static GenericInvoker GenericMethodInvokerMethod(MethodInfo methodInfo)
        {
            var dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Format(n.ff(44313811), methodInfo.Name, methodInfo.DeclaringType.Name), typeof(object),
                                                       new Type[] { typeof(object), typeof(object[]) },
                                                       methodInfo.DeclaringType);

            //generate code
            var il = dynamicMethod.GetILGenerator();

            il.DeclareLocal(typeof(object));

            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0); // stack is [target]

            // A target that is not the declaring type or a subtype throws InvalidCastException
            // when the invoker runs; a null target passes the cast but fails at the call.
            il.Emit(System.Reflection.Emit.OpCodes.Castclass, methodInfo.DeclaringType); // stack is [target]

            //generate parameter
            var parameters = methodInfo.GetParameters();

            // Pushes args[i] for each parameter in order, so the array must hold at least as many
            // entries as the method has parameters, otherwise the invoker throws
            // IndexOutOfRangeException. Extra entries are ignored.
            for (int i = 0; i < parameters.Length; i++)
            {
                il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); // stack is [target][arguments]

                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, i); // stack is [target][arguments][index]

                il.Emit(System.Reflection.Emit.OpCodes.Ldelem_Ref); // stack is [target][argument]

                var paramType = parameters[i].ParameterType;
                // Reference-typed parameters are cast and value types are unboxed, so a boxed int
                // passed for a long parameter throws InvalidCastException, and null for an int
                // throws NullReferenceException. Interfaces are not IsClass and take the unbox.any
                // branch, which on a reference type behaves as castclass.
                if (paramType.IsClass)
                {
                    il.Emit(System.Reflection.Emit.OpCodes.Castclass, paramType); // stack is [target][argument]
                }
                else
                {
                    il.Emit(System.Reflection.Emit.OpCodes.Unbox_Any, paramType); // stack is [target][argument]
                }
            }

            // callvirt performs virtual dispatch, so an override in the target's runtime type
            // runs, and it null-checks the target.
            il.EmitCall(System.Reflection.Emit.OpCodes.Callvirt, methodInfo, null);  // stack is [return value]

            // Normalises the result to a single object: void methods return null, value types are
            // boxed, and reference results pass through unchanged.
            if (methodInfo.ReturnType == typeof(void))
            {
                il.Emit(System.Reflection.Emit.OpCodes.Ldnull); // stack is [null]
            }
            else if (methodInfo.ReturnType.IsValueType)
            {
                il.Emit(System.Reflection.Emit.OpCodes.Box, methodInfo.ReturnType); // stack is [return value]
            }

            il.Emit(System.Reflection.Emit.OpCodes.Stloc_0);
            il.Emit(System.Reflection.Emit.OpCodes.Ldloc_0); // stack is [return value]
            il.Emit(System.Reflection.Emit.OpCodes.Ret);

            return (GenericInvoker)dynamicMethod.CreateDelegate(typeof(GenericInvoker));
        }

        /// <summary>
        /// Same IL as the MethodInfo overload, but the method is found by GetGenericMethodInfo,
        /// whose parameters array, already closed over typeArguments, drives the argument loading.
        /// </summary>
        public static GenericInvoker GenericMethodInvokerMethod(Type type, string methodName, Type[] typeArguments,
            Type[] parameterTypes)
        {
            GetGenericMethodInfo(type, methodName, typeArguments, parameterTypes, out MethodInfo methodInfo, out ParameterInfo[] parameters);

            var dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Format(n.ff(44313811), methodInfo.Name, methodInfo.DeclaringType.Name), typeof(object),
                                                       new Type[] { typeof(object), typeof(object[]) },
                                                       methodInfo.DeclaringType);

            //generate code
            var il = dynamicMethod.GetILGenerator();

            il.DeclareLocal(typeof(object));

            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0); // stack is [target]

            il.Emit(System.Reflection.Emit.OpCodes.Castclass, methodInfo.DeclaringType); // stack is [target]

            //generate parameter
            for (int i = 0; i < parameters.Length; i++)
            {
                il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1); // stack is [target][arguments]

                il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, i); // stack is [target][arguments][index]

                il.Emit(System.Reflection.Emit.OpCodes.Ldelem_Ref); // stack is [target][argument]

                var paramType = parameters[i].ParameterType;
                if (paramType.IsClass)
                {
                    il.Emit(System.Reflection.Emit.OpCodes.Castclass, paramType); // stack is [target][argument]
                }
                else
                {
                    il.Emit(System.Reflection.Emit.OpCodes.Unbox_Any, paramType); // stack is [target][argument]
                }
            }

            il.EmitCall(System.Reflection.Emit.OpCodes.Callvirt, methodInfo, null);  // stack is [return value]

            if (methodInfo.ReturnType == typeof(void))
            {
                il.Emit(System.Reflection.Emit.OpCodes.Ldnull); // stack is [null]
            }
            else if (methodInfo.ReturnType.IsValueType)
            {
                il.Emit(System.Reflection.Emit.OpCodes.Box, methodInfo.ReturnType); // stack is [return value]
            }

            il.Emit(System.Reflection.Emit.OpCodes.Stloc_0);
            il.Emit(System.Reflection.Emit.OpCodes.Ldloc_0); // stack is [return value]
            il.Emit(System.Reflection.Emit.OpCodes.Ret);

            return (GenericInvoker)dynamicMethod.CreateDelegate(typeof(GenericInvoker));
        }

        /// <summary>
        /// Name-only lookup: passes null parameterTypes, so the name must be unique among the
        /// public instance methods of type.
        /// </summary>
        public static GenericInvoker GenericMethodInvokerMethod(Type type, string methodName, Type[] typeArguments)
        {
            return GenericMethodInvokerMethod(type, methodName, typeArguments, null);
        }
    }
}

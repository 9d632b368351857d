using galvotor.Library.Constants;
using galvotor.Library.Interfaces;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace galvotor.Library.Helpers
{
    /// <summary>
    /// Runs methods only when the caller's roles match the CustomPrincipalPermissionAttribute
    /// entries on them; methods without such attributes always run.
    /// </summary>
    public static class CallSecurityHelper
    {
        /// <summary>Execute a method if it has the correct security, and also set it up to the authentication service.</summary>
        /// <typeparam name="T">The return type of the method, or void/object</typeparam>
        /// <param name="expression">The expression with which you can get to the method you need to call</param>
        /// <param name="authenticationService">The <see cref="IAuthenticationService"/>Which can assure the security.</param>
        /// <param name="token">Optional. If not specified, it will check to the current message which the thread has.</param>
        /// <returns>The return value of the called method</returns>
        public static T CallMethodWithAuthentication<T>(Expression<Func<T>> expression, IAuthenticationService authenticationService, string token = null)
        {
            T returnValue = default(T);
            // The check reads attributes from the method that the expression's body calls, not
            // from the lambda itself.
            MethodSecurityEvaluationResult methodSecurity = GetMethodSecurity(((MethodCallExpression)expression.Body).Method, token, authenticationService);
            if (methodSecurity.CanExecute){returnValue = expression.Compile()();}
            else { throw new Exception("$$$ACCESS_DENIED"); }
            return returnValue;
        }

        /// <summary>Get the <see cref="MethodSecurityEvaluationResult"/> of a method.</summary>
        /// <param name="method">The method which needs to be evaluated.</param>
        /// <param name="token">Optional. If not specified, it will check to the current message which the thread has.</param>
        /// <param name="authenticationService">The <see cref="IAuthenticationService"/>Which validates the token.</param>
        /// <returns>The <see cref="MethodSecurityEvaluationResult"/> of a method</returns>
        public static MethodSecurityEvaluationResult GetMethodSecurity(MethodInfo method, string token, IAuthenticationService authenticationService)
        {
            // An explicit token wins; otherwise the token of the message attached to the current
            // thread is used, and with neither the token is null.
            token = token ?? StaticThreadHelper.GetMessage()?.Token;
            bool tokenIsValid = false;
            // With no authentication service the token counts as invalid, so attributed methods
            // can never execute.
            if (authenticationService != null){tokenIsValid = authenticationService.ValidateAndApplyToken(token);}
            MethodSecurityEvaluationResult methodSecurity = new MethodSecurityEvaluationResult();
            // Several attributes act as alternatives: the first one that matches grants execution.
            var attributes = method.GetCustomAttributes<Attributes.Security.CustomPrincipalPermissionAttribute>();
            if (attributes.Any())
            {
                if (tokenIsValid)
                {
                    var principal = authenticationService.GetCurrentPrincipal();
                    methodSecurity.IsAuthenticated = true;
                    foreach (Attributes.Security.CustomPrincipalPermissionAttribute attribute in attributes)
                    {
                        // A non-blank Role is tried first; Roles is only looked at when Role is
                        // blank or the principal lacks it.
                        if (!string.IsNullOrWhiteSpace(attribute.Role) && principal.IsInRole(attribute.Role)) { methodSecurity.CanExecute = true; break; }
                        else if (attribute.Roles != null && principal.IsInRole(attribute.Roles)) { methodSecurity.CanExecute = true; break; }
                        else if (attribute.Roles == null && string.IsNullOrWhiteSpace(attribute.Role)) { methodSecurity.CanExecute = true; break; }
                    }
                }
                else if (attributes.Where(c => string.IsNullOrWhiteSpace(c.Role) && c.Roles == null).Any()) { methodSecurity.NeedsAuthentication = true; }
            }
            else
            {
                // No permission attribute means no check, even when the token is invalid or
                // absent.
                methodSecurity.CanExecute = true;
            }
            return methodSecurity;
        }

        /// <summary>Call a method (can be of any class) also with the necessary security </summary>
        /// <param name="token">Optional. If not specified, it will check to the current message which the thread has.</param>
        /// <param name="method">The method which should be invoked.</param>
        /// <param name="instance">The instance of the object to evaluate. Put <code>null</code> if method is static.</param>
        /// <param name="parameters">The parameters to pass to the invoked method.</param>
        /// <param name="authenticationService">The <see cref="IAuthenticationService"/>which authenticates the token</param>
        /// <param name="resolver">The <see cref="IResolver"/> which is used to perform certain tasks</param>
        public static object CallMethodWithAuthentication(string token, MethodInfo method, object instance, object[] parameters, IAuthenticationService authenticationService, IResolver resolver)
        {
            object returnValue = null;
            MethodSecurityEvaluationResult methodSecurity = GetMethodSecurity(method, token, authenticationService);
            if (methodSecurity.CanExecute) { returnValue = CallMethod(method, instance, parameters); }
            else { throw new Exception("$$$ACCESS_DENIED"); }
            return returnValue;
        }

        /// <summary>Call a method (can be of any class)</summary>
        /// <param name="method">The method which should be invoked.</param>
        /// <param name="instance">The instance of the object to evaluate. Put <code>null</code> if method is static.</param>
        /// <param name="parameters">The parameters to pass to the invoked method.</param>
        public static object CallMethod(MethodInfo method, object instance, object[] parameters)
        {
            object returnValue = null;
            // A void method still gets invoked, but null is returned for it, the same as Invoke
            // would give.
            if (method.ReturnType == StaticTypesHelper.TypeOfVoid)
            {
                method.Invoke(instance, parameters);
                returnValue = null;
            }
            else
            {
                returnValue = method.Invoke(instance, parameters);
            }
            return returnValue;
        }
    }

    /// <summary>
    /// Defaults describe a denied, unauthenticated call that needs authentication;
    /// GetMethodSecurity only ever sets values to true.
    /// </summary>
    public class MethodSecurityEvaluationResult
    {
        private bool isAuthenticated = false;
        private bool canExecute = false;
        private bool needsAuthentication = true;
        public MethodSecurityEvaluationResult()
        {

        }
        /// <summary>Whether the method's token is authenticated.</summary>
        public bool IsAuthenticated { get => isAuthenticated; set => isAuthenticated = value; }
        /// <summary>Whether the method can be executed.</summary>
        public bool CanExecute { get => canExecute; set => canExecute = value; }
        /// <summary>Whether the method require authenitcation.</summary>
        public bool NeedsAuthentication { get => needsAuthentication; set => needsAuthentication = value; }
    }
}

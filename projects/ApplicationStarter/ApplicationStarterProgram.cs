/*
 * Starts a plug-in assembly from the command line. The arguments are parsed into a pipe
 * identifier, a DLL path and a symbol. The DLL is then loaded, and a type named MainProgram is
 * looked up in it. Its public Main is called on a fresh instance, with the identifier and symbol
 * as the two arguments when Main takes any. Exceptions from the loaded code are not handled here
 * and leave the process entry point.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace galvotor.Library.ApplicationStarterBase
{
    public static class ApplicationStarterProgram
    {
        
        /// <summary>
        /// Windows Forms UI in the loaded code needs the entry thread to be single-threaded
        /// apartment, and the attribute takes effect only on the process entry point.
        /// </summary>
        [STAThread]
        public static void Main(String[] args)
        {
            // Visual styles must be enabled before any control is created, so this runs before the
            // loaded code can open a form.
            Application.EnableVisualStyles();

            // The lookup compares only the simple type name, so a MainProgram in any namespace of
            // the DLL qualifies.
            String C_CLASSNAME = "MainProgram";
            String C_METHODNAME = "Main";
            try
            {
                //get pipeidentifier
                String pipeServerIdentifier = null;
                String function = null;
                String dllPath = null;
                
                String control = null;
                //get dllpath
                if (args != null)
                {
                    // Arguments are keyword/value pairs; "parameter", "dll" and "symbol" in any
                    // case pick the slot the following arguments fill. A later value overwrites an
                    // earlier one. Example: "dll a.dll symbol Run parameter 1234". Values before the
                    // first keyword are positional, as UpdaterAndStarter passes them: pipe
                    // identifier, dll, then the appearance, which is ignored.
                    for (int index = 0; index < args.Count(); index++)
                    {
                        
                        // A value spelled like a keyword, in any case or with spaces around it, is
                        // always taken as the keyword and so can never be passed as a value.
                        String arg = args[index];
                        if (arg.ToLower().Trim() == "parameter")
                        {
                            control = "parameter";
                            continue;
                        }
                        if (arg.ToLower().Trim() == "dll")
                        {
                            control = "dll";
                            continue;
                        }
                        if (arg.ToLower().Trim() == "symbol")
                        {
                            control = "symbol";
                            continue;
                        }
                        if (String.IsNullOrEmpty(control))
                        {
                            if (index == 0) pipeServerIdentifier = arg; else if (index == 1) dllPath = arg;
                            continue;
                        }
                        
                        if (control == "parameter")
                        {                            
                            pipeServerIdentifier = arg;                            
                            continue;
                        }
                        if(control == "dll")
                        {
                            dllPath = arg;                            
                            continue;
                        }
                        if (control == "symbol")
                        {
                            function = arg;
                            continue;
                        }                
                    }
                }
                
                // Removes at most one quote from each end, trimming first. Example: "
                // 'C:\app\a.dll' " becomes "C:\app\a.dll'" here, then the next step trims it again
                // and drops the trailing quote, giving "C:\app\a.dll".
                if (dllPath != null && dllPath.Trim().StartsWith("'"))
                    dllPath = dllPath.Trim().Substring(1);

                if (dllPath != null && dllPath.Trim().EndsWith("'"))
                    dllPath = dllPath.Trim().Substring(0, dllPath.Trim().Length - 1);
                
                // With no path, or a path to a file that does not exist, Main returns normally
                // without loading anything and without reporting an error.
                if ((dllPath != null) && (File.Exists(dllPath)))
                {
                    Assembly assembly = Assembly.LoadFrom(dllPath);
                    Type classType = null;
                    // GetTypes throws ReflectionTypeLoadException if any type in the DLL cannot be
                    // loaded, and that exception reaches the outer rethrow.
                    foreach (Type type in assembly.GetTypes())
                    {
                        // The loop does not stop at the first match, so when several types share
                        // the name, the last one in GetTypes order wins.
                        if (type.Name == C_CLASSNAME)
                            classType = type;
                    }

                    if (classType != null)
                    {
                        // GetMethod with a name alone finds only public methods, static or
                        // instance, and throws AmbiguousMatchException when Main is overloaded.
                        MethodInfo mainmethod = classType.GetMethod(C_METHODNAME);
                        if (mainmethod != null)
                        {
                            ParameterInfo[] parameters = mainmethod.GetParameters();
                            // The class needs a public parameterless constructor. The instance is
                            // created even for a static Main, in which case Invoke ignores it.
                            object classInstance = Activator.CreateInstance(classType, null);
                            try
                            {
                                // Any nonzero parameter count gets exactly two values, the pipe
                                // identifier then the symbol, and either may be null when not
                                // given. A Main with another count makes Invoke throw
                                // TargetParameterCountException, which the bare catch rethrows.
                                if (parameters.Length == 0)
                                {
                                    //entry without parameter
                                    mainmethod.Invoke(classInstance, null);
                                }
                                else
                                {
                                    //main entry
                                    Object[] parametersArray = new Object[] { pipeServerIdentifier, @function };
                                    mainmethod.Invoke(classInstance, parametersArray);
                                }

                            }
                            catch (System.Reflection.TargetInvocationException invocationException)
                            {                                
                                // Unwrapping makes the process fail with the loaded code's own
                                // exception rather than the reflection wrapper around it.
                                if(invocationException.InnerException != null)
                                {
                                    throw invocationException.InnerException;
                                }
                            }
                            catch
                            { throw; }                            
                        }
                    }
                }
                
            }
            catch
            {
                throw;
            }
        }
    }
}

/// <summary>
/// Declares the Win32 AllocConsole call, which gives the process a new console window and returns
/// false if the process already has one.
/// </summary>
internal static class NativeConsole
{
    [DllImport("kernel32.dll", EntryPoint = "AllocConsole")]
    internal static extern bool AllocConsole();
}

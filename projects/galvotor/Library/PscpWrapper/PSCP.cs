/*
 * Copies files and folders to or from a remote host by building a command line for an external
 * pscp.exe and running it as a child process. Each public transfer method picks one of three
 * argument layouts from the key file and password fields, quotes every value with quoteArgument,
 * and passes the result to PSCP_Execute. assemblyLocation finds the executable once and caches it
 * in pscpFile for later calls. Lines the process writes are filtered by two event handlers into
 * outputLog and errorLog, which keep growing across calls until a caller replaces them. The Debug
 * methods build the same argument strings as their matching transfer methods but return them
 * without starting a process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using galvotor.Library.Assemblies;

namespace galvotor.Library.PscpWrapper {
    /// <summary>
    /// Holds connection settings and shared log lists, so one instance that runs transfers from
    /// several threads at once would mix lines from different runs in the same logs.
    /// </summary>
    public class PSCP {
        /// <summary>
        /// Cached path to pscp.exe; null until assemblyLocation first finds it or setLocation
        /// assigns it.
        /// </summary>
        FileInfo pscpFile;
        /// <summary>
        /// Port is kept as a string and quoted like every other value, so it is never checked to be
        /// numeric. KeyFileLocation stays null when the four-argument constructor is used, which
        /// selects the password-only layout.
        /// </summary>
        internal string Hostname, Username, Password, Port, KeyFileLocation;

        /// <summary>
        /// Backing lists for the outputLog and errorLog properties; the constructors create them
        /// empty and the event handlers only ever append.
        /// </summary>
        private List<String> _outputLog;
        private List<String> _errorLog;

        //----------C O N S T R U C T O R-----------
        /// <summary>
        /// Create Instance of PSCP Wrapper
        /// </summary>
        /// <param name="hostname">Hostname of target server</param>
        /// <param name="username">Username for login on target server</param>
        /// <param name="password">Password for login on target server</param>
        /// <param name="thePort">Port for external connections on target sever</param>
        public PSCP(string hostname, string username, string password, string thePort) {
            this.Hostname = hostname;
            this.Username = username;
            this.Password = password;
            this.Port = thePort;
            this.outputLog = new List<string> { };
            this.errorLog = new List<string> { };
        }

        /// <summary>
        /// Create Instance of PSCP Wrapper
        /// </summary>
        /// <param name="hostname">Hostname of target server</param>
        /// <param name="username">Username for login on target server</param>
        /// <param name="passphrase">Passphrase for login key on target server / device / | leave empty for no password</param>
        /// <param name="thePort">Port for external connections on target sever</param>
        /// <param name="fileKeyLocation">Target FileLocatoin of key</param>
        public PSCP(string hostname, string username, string passphrase, string thePort, string fileKeyLocation) {
            // Password holds the key passphrase here; a blank value makes the transfer methods
            // pass -i without -pw.
            this.Hostname = hostname;
            this.Username = username;
            this.Password = passphrase;
            this.Port = thePort;
            this.KeyFileLocation = fileKeyLocation;
            this.outputLog = new List<string> { };
            this.errorLog = new List<string> { };
        }


        /// <summary>
        /// Returns the upload argument string that Transfer would build, without running anything.
        /// Exceptions are not caught here, so a failed pscp.exe lookup inside the format call
        /// reaches the caller.
        /// </summary>
        public String DebugTransfer(string local_location, string remote_location) {
            string arguments = String.Empty;
            // Layout choice: a non-blank key file adds -i, plus -pw only when the passphrase is
            // also non-blank; otherwise -pw is always passed, even if the password is blank.
            if (!String.IsNullOrWhiteSpace(this.KeyFileLocation)) {
                if (!String.IsNullOrWhiteSpace(this.Password)) {
                    arguments = String.Format("-scp -P {0} -l {1} -i {2} -pw {3} {4} {5}:{6}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Password), quoteArgument(local_location), quoteArgument(this.Hostname), quoteArgument(remote_location), assemblyLocation().FullName);
                } else {
                    arguments = String.Format("-scp -P {0} -l {1} -i {2} {3} {4}:{5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(local_location), quoteArgument(this.Hostname), quoteArgument(remote_location), assemblyLocation().FullName);
                }
            } else {
                // Example: Port "22", Username "deploy", Password "pw", local "C:\a.txt", host
                // "srv", remote "/tmp/" gives -scp -P "22" -l "deploy" -pw "pw" "C:\a.txt"
                // "srv":"/tmp/", and after Windows parsing the target becomes the single argument
                // srv:/tmp/.
                arguments = String.Format("-scp -P {0} -l {1} -pw {2} {3} {4}:{5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.Password), quoteArgument(local_location), quoteArgument(this.Hostname), quoteArgument(remote_location), assemblyLocation().FullName);
            }
            arguments.Replace(@"\", @"\\");
            return arguments;
        }


        /// <summary>
        /// Same as DebugTransfer but with pscp's -r for recursive copy and -q for quiet mode,
        /// matching FolderTransfer.
        /// </summary>
        public String DebugFolderTransfer(string local_location, string remote_location) {
            string arguments = string.Empty;

            if (!String.IsNullOrWhiteSpace(this.KeyFileLocation)) {
                if (!String.IsNullOrWhiteSpace(this.Password)) {
                    arguments = String.Format(@"-scp -P {0} -l {1} -i {2} -pw {3} -q -r {4} {5}:{6}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Password), quoteArgument(local_location), quoteArgument(this.Hostname), quoteArgument(remote_location), assemblyLocation().FullName);
                } else {
                    arguments = String.Format(@"-scp -P {0} -l {1} -i {2} -q -r {3} {4}:{5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(local_location), quoteArgument(this.Hostname), quoteArgument(remote_location), assemblyLocation().FullName);
                }
            } else {
                arguments = String.Format(@"-scp -P {0} -l {1} -pw {2} -q -r {3} {4}:{5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.Password), quoteArgument(local_location), quoteArgument(this.Hostname), quoteArgument(remote_location), assemblyLocation().FullName);
            }

            arguments.Replace(@"\", @"\\");
            return arguments;
        }


        /// <summary>
        /// Download counterpart: the host:remote pair comes before the local path, which is the
        /// order pscp uses to copy from the server.
        /// </summary>
        public String DebugRemoteTransfer(string remote_location, string local_location) {
            string arguments = String.Empty;
            if (!String.IsNullOrWhiteSpace(this.KeyFileLocation)) {
                if (!String.IsNullOrWhiteSpace(this.Password)) {
                    arguments = String.Format(@"-scp -P {0} -l {1} -i {2} -pw {3} {4}:{5} {6}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Password), quoteArgument(this.Hostname), quoteArgument(remote_location), quoteArgument(local_location), assemblyLocation().FullName);
                } else {
                    arguments = String.Format(@"-scp -P {0} -l {1} -i {2} {3}:{4} {5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Hostname), quoteArgument(remote_location), quoteArgument(local_location), assemblyLocation().FullName);
                }
            } else {
                arguments = String.Format(@"-scp -P {0} -l {1} -pw {2} {3}:{4} {5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.Password), quoteArgument(this.Hostname), quoteArgument(remote_location), quoteArgument(local_location), assemblyLocation().FullName);
            }

            return arguments;
        }


        /// <summary>
        /// Recursive download layout, matching RemoteFolderTransfer.
        /// </summary>
        public String DebugRemoteFolderTransfer(string remote_location, string local_location) {
            string arguments = String.Empty;
            if (!String.IsNullOrWhiteSpace(this.KeyFileLocation)) {
                if (!String.IsNullOrWhiteSpace(this.Password)) {
                    arguments = String.Format(@"-scp -P {0} -l {1} -i {2} -pw {3} -q -r {4}:{5} {6}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Password), quoteArgument(this.Hostname), quoteArgument(remote_location), quoteArgument(local_location), assemblyLocation().FullName);
                } else {
                    arguments = String.Format(@"-scp -P {0} -l {1} -i {2} -q -r {3}:{4} {5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Hostname), quoteArgument(remote_location), quoteArgument(local_location), assemblyLocation().FullName);
                }
            } else {
                arguments = String.Format(@"-scp -P {0} -l {1} -pw {2} -q -r {3}:{4} {5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.Password), quoteArgument(this.Hostname), quoteArgument(remote_location), quoteArgument(local_location), assemblyLocation().FullName);
            }

            return arguments;
        }


        /// <summary>
        /// Wraps a value in double quotes using the Windows command-line rules, so the child
        /// process gets the exact original text as one argument. Backslashes are counted and are
        /// only doubled where they come right before a quote.
        /// </summary>
        private static string quoteArgument(string value) {
            StringBuilder quoted = new StringBuilder("\"");
            int backslashes = 0;
            // A null value is treated as empty and becomes "", so pscp still sees an argument in
            // that position.
            foreach (char c in value ?? String.Empty) {
                if (c == '\\') {
                    backslashes++;
                    continue;
                }
                // A run of n backslashes before a literal quote becomes 2n+1: n escaped
                // backslashes plus one that escapes the quote. Example: a"b becomes "a\"b".
                if (c == '"') {
                    quoted.Append('\\', backslashes * 2 + 1);
                } else {
                    // Backslashes not followed by a quote are literal, so they are copied
                    // unchanged; C:\dir stays C:\dir inside the quotes.
                    quoted.Append('\\', backslashes);
                }
                quoted.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so they do not escape the closing quote: C:\dir\
            // becomes "C:\dir\\".
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }


        /// <summary>
        /// Search order: the executing assembly's folder, then its subfolders, then every folder
        /// below its parent, then every folder below its grandparent. The first match is cached, so
        /// later calls neither search again nor notice if the file moves.
        /// </summary>
        FileInfo assemblyLocation() {
            if (this.pscpFile == null) {
                DirectoryInfo executingMatrix = AssemblyFunctions.GetExecutingAssemblyLocation().Directory;
                FileInfo[] location = executingMatrix.GetFiles("pscp.exe", SearchOption.TopDirectoryOnly);
                // GetFiles gives no ordering promise, so when several copies exist under the
                // searched tree, which one is taken is not fixed.
                if (location.Any()) {
                    this.pscpFile = location.FirstOrDefault();
                } else {
                    location = executingMatrix.GetFiles("pscp.exe", SearchOption.AllDirectories);
                    if (location.Any()) {
                        this.pscpFile = location.FirstOrDefault();
                    } else {
                        executingMatrix = executingMatrix.Parent;
                        location = executingMatrix.GetFiles("pscp.exe", SearchOption.AllDirectories);
                        if (location.Any()) {
                            this.pscpFile = location.FirstOrDefault();
                        } else {
                            executingMatrix = executingMatrix.Parent;
                            location = executingMatrix.GetFiles("pscp.exe", SearchOption.AllDirectories);
                            if (location.Any()) {
                                this.pscpFile = location.FirstOrDefault();
                            } else {
                                // Thrown only when all four searches fail. The transfer methods
                                // turn it into false, while the Debug methods let it reach the
                                // caller.
                                throw new Exception("PSCP.exe Assembly not found");
                            }
                        }
                    }

                }
            }
            return this.pscpFile;
        }


        /// <summary>
        /// Overrides the searched path; because assemblyLocation returns any non-null cached value,
        /// a location set here is never searched for again.
        /// </summary>
        void setLocation(FileInfo newLocation) {
            this.pscpFile = newLocation;
        }


        /// <summary>
        /// Starts pscp with every stream redirected and no window, gathers its output through the
        /// event handlers, and blocks until it exits. The exit code is not read, so a failed copy
        /// can only be seen in errorLog.
        /// </summary>
        void PSCP_Execute(string arguments) {
            var proc1 = new ProcessStartInfo();

            proc1.FileName = assemblyLocation().FullName;
            proc1.Arguments = arguments;

            // Asynchronous line reading needs UseShellExecute false and redirected streams;
            // without them BeginOutputReadLine throws.
            proc1.RedirectStandardOutput = true;
            proc1.RedirectStandardError = true;
            proc1.RedirectStandardInput = true;
            proc1.UseShellExecute = false;
            proc1.CreateNoWindow = true;

            Process sysProcess = System.Diagnostics.Process.Start(proc1);

            // Attach event handlers to if error data is received
            sysProcess.ErrorDataReceived += new DataReceivedEventHandler(ErrorDataReceived_EventHandler);
            sysProcess.OutputDataReceived += new DataReceivedEventHandler(OutputDataReceived_EventHandler);
            sysProcess.EnableRaisingEvents = true;

            // Handlers are attached before reading starts, so no line arrives before a handler is
            // there to take it.
            sysProcess.BeginOutputReadLine();
            sysProcess.BeginErrorReadLine();

            // The parameterless WaitForExit also waits for the redirected async streams to finish,
            // so both logs are complete when this returns. It has no timeout, so a pscp that waits
            // for input blocks the caller.
            sysProcess.WaitForExit(); // Waits for PSCP to exit, otherwise a Thread.Sleep would have to be used.
        }

        /// <summary>
        /// Keeps only non-blank stdout lines ending in %, which are pscp's progress lines. With -q,
        /// pscp prints no progress, so folder transfers may add nothing here.
        /// </summary>
        private void OutputDataReceived_EventHandler(object sender, DataReceivedEventArgs e) {
            if (!String.IsNullOrWhiteSpace(e.Data) && e.Data.EndsWith("%")) {
                this._outputLog.Add(e.Data);
            }
        }


        /// <summary>
        /// Drops known connection and banner messages and box-drawing lines, and appends every
        /// other non-blank stderr line to errorLog.
        /// </summary>
        private void ErrorDataReceived_EventHandler(object sender, DataReceivedEventArgs e) {
            // Contains on the array compares whole lines, so a message is dropped only when the
            // line equals a listed text exactly, not when it merely contains it.
            string[] errorInformation = new string[] { "Private key file is in the wrong format", "Log Printed", "Server refused to start a shell/command", "received - 8 00 00 ", "Last login:", "C:\\Documents and Settings\\", "Connection abandoned.", "Connection closed.", "Connection timed out.", "Access denied", "Server unexpectedly closed network connection", "The server's host key does not match the one PuTTY has cached in the registry."    };
            // The substring checks remove lines with +---, | *** or |--, which look like banner
            // borders rather than errors.
            if (!String.IsNullOrWhiteSpace(e.Data) && !errorInformation.Contains(e.Data) && e.Data.IndexOf("+---") == -1 && e.Data.IndexOf("| ***") == -1 && e.Data.IndexOf("|--") == -1) {
                this._errorLog.Add(e.Data);
            }
        }

        /// <summary>
        /// Uploads one local file to remoteLocation. true means the arguments were built and pscp
        /// ran to exit; it does not confirm the copy worked.
        /// </summary>
        public Boolean Transfer(string localLocation, string remoteLocation) {
            try {
                string arguments = string.Empty;
                if (!String.IsNullOrWhiteSpace(this.KeyFileLocation)) {
                    if (!String.IsNullOrWhiteSpace(this.Password)) {
                        arguments = String.Format("-scp -P {0} -l {1} -i {2} -pw {3} {4} {5}:{6}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Password), quoteArgument(localLocation), quoteArgument(this.Hostname), quoteArgument(remoteLocation), assemblyLocation().FullName);
                    } else {
                        arguments = String.Format("-scp -P {0} -l {1} -i {2} {3} {4}:{5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(localLocation), quoteArgument(this.Hostname), quoteArgument(remoteLocation), assemblyLocation().FullName);
                    }
                } else {
                    arguments = String.Format("-scp -P {0} -l {1} -pw {2} {3} {4}:{5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.Password), quoteArgument(localLocation), quoteArgument(this.Hostname), quoteArgument(remoteLocation), assemblyLocation().FullName);
                }
                arguments.Replace(@"\", @"\\");
                this.PSCP_Execute(arguments);
                return true;
            } catch (Exception) {
                return false;
            }
        }






        /// <summary>
        /// Recursive upload of a local folder using -r and -q; the return value means the same as
        /// in Transfer.
        /// </summary>
        public Boolean FolderTransfer(string localLocation, string remoteLocation) {
            try {
                string arguments = string.Empty;
                
                if (!String.IsNullOrWhiteSpace(this.KeyFileLocation)) {
                    if (!String.IsNullOrWhiteSpace(this.Password)) {
                        // Argument layout matches DebugFolderTransfer, so that method shows
                        // exactly what runs here for the same inputs.
                        arguments = String.Format("-scp -P {0} -l {1} -i {2} -pw {3} -q -r {4} {5}:{6}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Password), quoteArgument(localLocation), quoteArgument(this.Hostname), quoteArgument(remoteLocation), assemblyLocation().FullName);
                    } else {
                        arguments = String.Format("-scp -P {0} -l {1} -i {2} -q -r {3} {4}:{5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(localLocation), quoteArgument(this.Hostname), quoteArgument(remoteLocation), assemblyLocation().FullName);
                    }
                } else {
                    arguments = String.Format("-scp -P {0} -l {1} -pw {2} -q -r {3} {4}:{5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.Password), quoteArgument(localLocation), quoteArgument(this.Hostname), quoteArgument(remoteLocation), assemblyLocation().FullName);
                }
                arguments.Replace(@"\", @"\\");
                this.PSCP_Execute(arguments);
                return true;
            } catch (Exception) {
                return false;
            }
        }




        /// <summary>
        /// Downloads one remote file to localLocation; the source comes first as host:path, and the
        /// result means the same as in Transfer.
        /// </summary>
        public Boolean RemoteTransfer(string remoteLocation, string localLocation) {
            try {
                string arguments = string.Empty;
                if (!String.IsNullOrWhiteSpace(this.KeyFileLocation)) {
                    if (!String.IsNullOrWhiteSpace(this.Password)) {
                        arguments = String.Format("-scp -P {0} -l {1} -i {2} -pw {3} {4}:{5} {6}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Password), quoteArgument(this.Hostname), quoteArgument(remoteLocation), quoteArgument(localLocation), assemblyLocation().FullName);
                    } else {
                        arguments = String.Format("-scp -P {0} -l {1} -i {2} {3}:{4} {5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Hostname), quoteArgument(remoteLocation), quoteArgument(localLocation), assemblyLocation().FullName);
                    }
                } else {
                    arguments = String.Format("-scp -P {0} -l {1} -pw {2} {3}:{4} {5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.Password), quoteArgument(this.Hostname), quoteArgument(remoteLocation), quoteArgument(localLocation), assemblyLocation().FullName);
                }
                arguments.Replace(@"\", @"\\");
                this.PSCP_Execute(arguments);
                return true;
            } catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// Recursive download of a remote folder, using the same layout choice and
        /// false-on-exception rule as the other transfer methods.
        /// </summary>
        public Boolean RemoteFolderTransfer(string remoteLocation, string localLocation) {
            try {
                string arguments = string.Empty;
                if (!String.IsNullOrWhiteSpace(this.KeyFileLocation)) {
                    if (!String.IsNullOrWhiteSpace(this.Password)) {
                        arguments = String.Format("-scp -P {0} -l {1} -i {2} -pw {3} -q -r {4}:{5} {6}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Password), quoteArgument(this.Hostname), quoteArgument(remoteLocation), quoteArgument(localLocation), assemblyLocation().FullName);
                    } else {
                        arguments = String.Format("-scp -P {0} -l {1} -i {2} -q -r {3}:{4} {5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.KeyFileLocation), quoteArgument(this.Hostname), quoteArgument(remoteLocation), quoteArgument(localLocation), assemblyLocation().FullName);
                    }
                } else {
                    arguments = String.Format("-scp -P {0} -l {1} -pw {2} -q -r {3}:{4} {5}", quoteArgument(this.Port), quoteArgument(this.Username), quoteArgument(this.Password), quoteArgument(this.Hostname), quoteArgument(remoteLocation), quoteArgument(localLocation), assemblyLocation().FullName);
                }
                arguments.Replace(@"\", @"\\");
                this.PSCP_Execute(arguments);
                return true;
            } catch (Exception) {
                return false;
            }
        }

        //--------------P U B L I C  M E T H O D S -----------
        /// <summary>
        /// Returns log of all output from executing pscp command
        /// </summary>
        public List<string> outputLog { get => this._outputLog; set => this._outputLog = value; }

        /// <summary>
        /// Returns log of all messages from STDERROUT pipe
        /// </summary>
        public List<string> errorLog { get => this._errorLog; set => this._errorLog = value; }

        /// <summary>
        /// Returns the last entry in ErrorLog.
        /// </summary>
        /// <returns>last entry in ErrorLog as string</returns>
        public string get_latest_error_output() {
            // On an empty log, ElementAt(-1) throws, and the exception's message comes back in
            // place of a log line, so callers cannot tell the two apart by type.
            try {
                return errorLog.ElementAt(this.errorLog.Count - 1);
            } catch (Exception e) {
                return e.Message;
            }
        }

        /// <summary>
        /// Returns the last entry in Outputlog.
        /// </summary>
        /// <returns>last entry of output as string</returns>
        public string get_latest_output() {
            // Same pattern as get_latest_error_output: with no progress lines yet, the exception
            // message is returned instead.
            try {
                return outputLog.ElementAt(this.outputLog.Count - 1);
            } catch (Exception e) {
                return e.Message;
            }
        }
    }
}

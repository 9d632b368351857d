using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using Path = System.IO.Path;
using galvotor.Library.Assemblies;
using galvotor.Library.Logging;
using galvotor.Library.Profile;

namespace galvotor.Library.PsftpWrapper
{	
	/// <summary>
	/// Each operation writes a temporary psftp batch file, runs psftp on it and judges the result
	/// from outputLog and errorLog. These lists belong to the instance, so overlapping calls would
	/// mix their lines.
	/// </summary>
	public class PsftpClient{

		#region MemberVariables
		//Default: is null. Gets the program when the GetPSFTPProgram() is called...
		private FileInfo _programm = null;

		//server to which to connect.
		internal string Hostname;
		//username for the server
		internal string Username;
		//password to use.
		internal string Password;
		//Port the SFTP follows. 22 for most servers.
		internal string Port;

		//Expected Server fingerpring
		internal string ServerFingerprint;

		//Prvate key location. If set, password is actually the passphrase for the certificate.
		internal string KeyFileLocation;

		#endregion

		#region Constructors
		/// <summary>
		/// Password login. A blank fingerprint means no -hostkey option is passed.
		/// </summary>
		public PsftpClient(string hostname, string username, string password, string thePort, string serverFingerPrint){
            Hostname = hostname;
            Username = username;
            Password = password;
            Port = thePort;
			ServerFingerprint = serverFingerPrint;
            // The logs are created here so the output handlers have lists to add to before any
            // method replaces them.
            _outputLog = new List<string>();
            _errorLog = new List<string>();
		}

		/// <summary>
		/// Key login. A blank passphrase leaves out -pw.
		/// </summary>
		public PsftpClient(string hostname, string username, string passphrase, string thePort, string fileKeyLocation, string serverFingerPrint){
            Hostname = hostname;
            Username = username;
            Password = passphrase;
            Port = thePort;
            KeyFileLocation = fileKeyLocation;
			ServerFingerprint = serverFingerPrint;
            _outputLog = new List<string>();
            _errorLog = new List<string>();
		 }
		#endregion

		#region ListDirectory_And_Suppoerting
		//linux style lines:
		// \-                     Anything
		// \t or \s               any amount of tabs or spaces, seprating the  entries in the list
		// (d|-)                  marking dir or simple file        (group 1)
		// ([rwx-]+)              permissions for user, group, and others (group 2)
		// \d+                    number of inodes associated (just an internal thing) (group 3)
		// ([a-zA-Z0-9]+)         Owner (group 4) - optional!
		// ([a-zA-Z0-9]+)         owning group  (group 5) - optional!
		// \d+                    filesize in bytes  (group 6)
		// ([a-zA-Z]{3})          abbreviation for the month (group 7)
		// ([0-9]{1,2})           day of papa (day (group 8)
		// (?:\d{4}|(\d{2}:\d{2})) optionally a year OR a time (is causing to trip ahead)
		// (?:[ \t:](\d{2}))?     seconds (optional) (group 9)
		// [ \t]+	              Any whitespace
		// (.+?)                  Actual name of the file or dir (minimal repeat) (group 10)
		// [\r\n]+ || $           Linebreaks or end of string
		private static Regex _reListLinux = new Regex(
            @".-\s*(d|-)([^\s]+)\s+(\d+)\s+([a-zA-Z0-9]+|)\s+([a-zA-Z0-9]+|)\s+(\d+)\s+([a-zA-Z]{3})\s+([0-9]{1,2})\s+(?:(?<year>\d{4})|(\d{2}:\d{2}))(?:[ \t:](\d{2}))?[ \t]+(.+?)[\r\n]+", 
													RegexOptions.Multiline  | RegexOptions.IgnorePatternWhitespace | RegexOptions.Compiled | RegexOptions.IgnoreCase);
		/// <summary>
		/// Spaces become slashes, giving "MMM/dd/ss/HH:mm/yyyy". Parsing uses the invariant
		/// culture, so month abbreviations must be English.
		/// </summary>
		private static readonly string _linuxDateFormat = "MMM dd ss HH:mm yyyy".Replace(" ", "/");

        public bool TestConnection(){
            List<string> commands = new List<string>();
            // The batch holds only the exit line, so psftp just logs in and quits.
            string tempFileName = CreateTempBatchFile(commands);
            try{
                outputLog = new List<string>();
                errorLog = new List<string>();
                ExecuteBatchFile(tempFileName);
                LogProcessOutput("TestConnection");
                // Counts as working only when both logs stay empty. Stdout lines are kept unless
                // blank or a "no hostkey" note. Stderr lines are kept unless they contain "PuTTY
                // Release" or "Using username".
                return outputLog.Count == 0 && errorLog.Count == 0;
            }
            catch (Exception){ return false; }
            finally{ DeleteTempBatchFile(tempFileName); }
        }

        public List<PSftpFileInfo> ListDirectory(string remoteDirectory){
            List<PSftpFileInfo> result = null;
            string directory = string.Empty;
            bool hasDirectory = !string.IsNullOrWhiteSpace(remoteDirectory);
            if (hasDirectory){
                // Backslashes become forward slashes and one trailing slash is dropped so the path
                // can be matched against the end of psftp's output lines.
                directory = remoteDirectory.Replace('\\', '/');
                if (directory.EndsWith("/"))
                    directory = directory.Substring(0, directory.Length - 1);
            }
            List<string> commands = new List<string>();
            if (hasDirectory)
                commands.Add("cd \"" + StripLineBreaks(directory) + "\"");
            commands.Add("ls");
            string tempFileName = CreateTempBatchFile(commands);
            try{
                outputLog = new List<string>();
                errorLog = new List<string>();
                ExecuteBatchFile(tempFileName);
                LogProcessOutput("ListDirectory");
                // Parsing happens only when there is stdout and the error log is empty; otherwise
                // result stays null.
                if (outputLog.Count > 0 && errorLog.Count == 0){
                    // Without a directory, ls runs in the login folder, so the output counts as
                    // reached at once. With one, some output line must end with the trimmed path,
                    // e.g. "data/in/" trimmed to "data/in". A line containing "no such file or
                    // directory" seen first ends the search.
                    bool directoryReached = !hasDirectory;
                    if (hasDirectory){
                        foreach (string line in outputLog){
                            if (line.Contains("no such file or directory")){
                                errorLog.Add(line + "\n");
                                break;
                            }
                            if (line.EndsWith(directory)){
                                directoryReached = true;
                                break;
                            }
                        }
                    }
                    if (directoryReached){
                        string rawList = string.Empty;
                        foreach (string line in outputLog)
                            rawList = rawList + line + "\n";
                        result = ParseRawListing(rawList);
                    }
                    else
                        errorLog.Add("Unable to change to remote directory: " + directory + "\n");
                }
                return result;
            }
            catch (Exception){ return result; }
            finally{ DeleteTempBatchFile(tempFileName); }
        }
		#endregion

        #region DeleteEntry

        public bool Delete(string fullRemotePath){
            List<string> commands = new List<string>();
            commands.Add("del \"" + StripLineBreaks(fullRemotePath.Replace('\\', '/')) + "\"");
            string tempFileName = CreateTempBatchFile(commands);
            try{
                _outputLog = new List<string>();
                _errorLog = new List<string>();
				ExecuteBatchFile(tempFileName);
                LogProcessOutput("Delete");
                // Success depends only on the error log; stdout is not inspected.
                if (_errorLog.Count == 0) return true;
                else return false;
            }
            catch (Exception){ return false; }
            finally{ DeleteTempBatchFile(tempFileName); }
        }

        #endregion
        #region GetFingerprint

        public void GetFingerprint() {
            int waitingTime = 30000;
			
            List<string> commands = new List<string>();
            string tempFileName = CreateTempBatchFile(commands);
            try {
                string arguments;
                //Building command to send fingerprint answer!
                if(!string.IsNullOrWhiteSpace(KeyFileLocation)){
                    // Same login choice as ExecuteBatchFile, but no -hostkey is passed, so the
                    // server's key is not matched against ServerFingerprint.
                    if(!string.IsNullOrWhiteSpace(Password))
						arguments = " -v -P " + QuoteArgument(Port) + " -l " + QuoteArgument(Username) + " -i " + QuoteArgument(KeyFileLocation) + " -pw " + QuoteArgument(Password) + " " + QuoteArgument(tempFileName) + " " + QuoteArgument(Hostname);
					else
						arguments = " -v -P " + QuoteArgument(Port) + " -l " + QuoteArgument(Username) + " -i " + QuoteArgument(KeyFileLocation) + " " + QuoteArgument(tempFileName) + " " + QuoteArgument(Hostname);
				}
				else
					arguments = " -v -P " + QuoteArgument(Port) + " -l " + QuoteArgument(Username) + " -pw " + QuoteArgument(Password) + " " + QuoteArgument(tempFileName) + " " + QuoteArgument(Hostname);


                using(Process myProcess = new Process()) {
                    myProcess.EnableRaisingEvents = true;

                    myProcess.StartInfo.UseShellExecute = false;
                    myProcess.StartInfo.CreateNoWindow = true;

                    myProcess.StartInfo.RedirectStandardInput = true;
                    myProcess.StartInfo.RedirectStandardOutput = true;
                    myProcess.OutputDataReceived += this_OutputDataReceived;
                    myProcess.StartInfo.RedirectStandardError = true;
                    myProcess.ErrorDataReceived += this_FingerprintErrorDataReceived;

                    myProcess.StartInfo.FileName = this.GetPSFTPProgram().FullName;
                    myProcess.StartInfo.Arguments = arguments;
                    myProcess.Start();
                    // AutoFlush sends the answer at once instead of leaving it buffered.
                    myProcess.StandardInput.AutoFlush = true;
                    // Answer to connect (yes / no / cancel)
                    myProcess.StandardInput.WriteLine("n");
                    myProcess.BeginErrorReadLine();
                    myProcess.BeginOutputReadLine();
                    // Waits at most 30 seconds (30000 ms). Unlike the parameterless overload, this
                    // timed wait does not wait for the asynchronous readers to finish.
                    myProcess.WaitForExit(waitingTime);
                }
            }
            catch (Exception err) {
                throw err;
            }
            finally {
                DeleteTempBatchFile(tempFileName);
            }
        }

        #endregion
        #region CreateTempBatchFile

        private string CreateTempBatchFile(List<string> commands) {
            string fileName = null;
            try {
                fileName = Path.GetTempFileName();
                StreamWriter sw = new StreamWriter(fileName);
                foreach (string command in commands)
                    sw.WriteLine(command);
                // Every batch ends with exit so psftp quits after the last command. An empty list
                // gives a batch with only this line.
                sw.WriteLine("exit");//END
                sw.Flush();
                sw.Close();
            }
            catch {
                throw;
            }
            return fileName;
        }

        //Removes line breaks so a value cannot add further commands to a batch file.
        private static string StripLineBreaks(string value) {
            if (value == null) return value;
            return value.Replace("\r", "").Replace("\n", "");
        }

        //Quotes a value as a single command-line argument.
        private static string QuoteArgument(string value) {
            // Follows the Windows command-line quoting rules: backslashes are literal unless they
            // come before a quote. A quote gets 2n+1 backslashes, so a\"b becomes "a\\\"b".
            // Trailing backslashes are doubled, so C:\dir\ becomes "C:\dir\\". Null becomes "", an
            // empty argument.
            if (value == null) value = string.Empty;
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value) {
                if (c == '\\') { backslashes++; continue; }
                if (c == '"') sb.Append('\\', backslashes * 2 + 1);
                else sb.Append('\\', backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
        #endregion
        #region DeleteTemporaryFile

        private void DeleteTempBatchFile(string fileName) {
            // Delete failures are swallowed so a leftover temp file never replaces the operation's
            // result.
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName)) {
                try {
                    File.Delete(fileName);
                }
                catch { }
            }
        }

        #endregion

        #region ExecuteBatchFile

        private void ExecuteBatchFile(string commandFilePath) {
            string arguments = "";
            try {
                // With a key file, Password is the key passphrase and -pw is passed only when it
                // is non-blank. Without one, Password is always sent with -pw.
                if(!string.IsNullOrWhiteSpace(KeyFileLocation)){
                    if(!string.IsNullOrWhiteSpace(Password))
						arguments = " -v -P " + QuoteArgument(Port) + " -l " + QuoteArgument(Username) + GetServerFingerprint() + " -i " + QuoteArgument(KeyFileLocation) + " -pw " + QuoteArgument(Password) + " -b  " + QuoteArgument(commandFilePath) + " " + QuoteArgument(Hostname);
					else
						arguments = " -v -P " + QuoteArgument(Port) + " -l " + QuoteArgument(Username) + GetServerFingerprint() + " -i " + QuoteArgument(KeyFileLocation) + " -b  " + QuoteArgument(commandFilePath) + " " + QuoteArgument(Hostname);
				}
				else
					arguments = " -v -P " + QuoteArgument(Port) + " -l " + QuoteArgument(Username) + " -pw " + QuoteArgument(Password) + GetServerFingerprint() + " -b  " + QuoteArgument(commandFilePath) + " " + QuoteArgument(Hostname);

                using (Process myProcess = new Process()) {
                    myProcess.EnableRaisingEvents = true;

                    myProcess.StartInfo.UseShellExecute = false;
                    myProcess.StartInfo.CreateNoWindow = true;

                    myProcess.StartInfo.RedirectStandardInput = false;
                    myProcess.StartInfo.RedirectStandardOutput = true;
                    myProcess.StartInfo.RedirectStandardError = true;

                    myProcess.StartInfo.FileName = this.GetPSFTPProgram().FullName;
                    myProcess.StartInfo.Arguments = arguments;

                    myProcess.ErrorDataReceived += this_ErrorDataReceived;
                    myProcess.OutputDataReceived += this_OutputDataReceived;

                    myProcess.Start();
                    myProcess.BeginErrorReadLine();
                    myProcess.BeginOutputReadLine();
                    // The parameterless WaitForExit also waits for the redirected streams to reach
                    // end of file, so every line is in outputLog and errorLog before the caller
                    // reads them.
                    myProcess.WaitForExit();
                    myProcess.WaitForExit();
                }
            }
            catch {
                throw;
            }
		}
        #endregion

        #region InternalHelpers

        #region Logging_And_Error_Mgmt

        private void LogProcessOutput(string command){
            foreach (string line in outputLog) 
                Logger.Instance.Debug("Outputlog: " + command + " | " + line);
            foreach (string line in errorLog) 
                Logger.Instance.Debug("ErrorLog: " + command + " | " + line);

        }
        private void this_OutputDataReceived(object sender, DataReceivedEventArgs args) {
            // Blank lines and the "no hostkey" note are left out so they do not count as output in
            // TestConnection.
            if (!string.IsNullOrWhiteSpace(args.Data) && args.Data.IndexOf("psftp: no hostkey for host") == -1) {
                outputLog.Add(args.Data);
            }
        }

        private void this_ErrorDataReceived(object sender, DataReceivedEventArgs args) {
            // A host key warning adds a fixed notice. The check below then also adds the raw line.
            if (!string.IsNullOrWhiteSpace(args.Data) && args.Data.IndexOf("psftp: unable to verify") != -1)
				errorLog.Add("Recieved Server Cert Fingerprint. Please verify in log window.");

            if (
                !string.IsNullOrWhiteSpace(args.Data) &&
                args.Data.IndexOf("PuTTY Release") == -1 &&  //Welcome to PuTTY!
				args.Data.IndexOf("Using username") == -1
                )
                errorLog.Add(args.Data);
		}

        //Same as above but ignores putty-info.
        private void this_FingerprintErrorDataReceived(object sender, DataReceivedEventArgs args) {
            // filters is matched against whole lines only, so "Access granted" and the other
            // entries are dropped only when a line equals them. The IndexOf checks below drop
            // lines that merely contain their text.
            string[] filters = new string[] { "PuTTY Release", "Remote working directory is", "Using username", "for help type help", "Access granted", "Access denied", "Starting secure file transfer session from psftp", "Your session has been opened" };
            if (
                !string.IsNullOrWhiteSpace(args.Data) &&
                !filters.Contains(args.Data) &&
                args.Data.IndexOf("PuTTY Release") == -1 &&  //Welcome to PuTTY!
                args.Data.IndexOf("Using username") == -1 &&
                args.Data.IndexOf("Remote working directory is") == -1 &&
                args.Data.IndexOf("for help type help") == -1 &&
                args.Data.IndexOf("psftp: no hostkey for host") == -1 &&
                args.Data.IndexOf("Access denied") == -1
                )
                errorLog.Add(args.Data);
        }

        #endregion

        private List<PSftpFileInfo> ParseRawListing(string rawList) {
            #region implementation

            PSftpFileInfo fileInfo; //gets set in the foreach-statement
            List<PSftpFileInfo> list = new List<PSftpFileInfo>();

            MatchCollection mc = _reListLinux.Matches(rawList);

            // Blank output gives an empty list, but non-blank output with no matching line gives
            // null, so an empty folder can be told apart from an unreadable listing.
            if (mc.Count == 0 && rawList.Trim(new char[] { '\r', '\n', '\t', ' ' }).Length != 0)
                return null;

            foreach (Match m in mc){
                fileInfo = new PSftpFileInfo();
                char firstChar = m.Groups[1].Value.ToLowerInvariant()[0]; //- or d
                fileInfo.IsDirectory = firstChar == 'd';
                fileInfo.Permissions = m.Groups[2].Value.ToCharArray(); //linux style rwx-rwx-rwx permission pattern
                int parseResult;
                fileInfo.NrOfInodes = (int.TryParse(m.Groups[3].Value, out parseResult) ? parseResult : 1);
                // The owner and group captures can match an empty string, so they always succeed
                // and User or Group becomes "" rather than null when the column is empty.
                fileInfo.User = (m.Groups[4].Success ? m.Groups[4].Value : null); //user
                fileInfo.Group = (m.Groups[5].Success ? m.Groups[5].Value : null);
                long filesize;
                long.TryParse(m.Groups[6].Value, out filesize);
                fileInfo.Size = filesize; //if the group is empty parsing will fail and return 0 -> no problem!

                string month = m.Groups[7].Value;
                // Days are padded to two digits for the dd format, e.g. "5" becomes "05".
                string day = m.Groups[8].Value.PadLeft(2, '0');
                string dateString = month + @"/" + day + @"/" + (m.Groups[10].Success ? m.Groups[10].Value : "00") + @"/" + (m.Groups[9].Success ? m.Groups[9].Value.PadLeft(5, '0') : "07:00") + @"/" + (m.Groups["year"].Success ? m.Groups["year"].Value : DateTime.Now.Year.ToString(CultureInfo.InvariantCulture));
                DateTime datetime;
                // Date text that does not fit the format leaves DateTime.MinValue instead of
                // throwing.
                if (!DateTime.TryParseExact(dateString, _linuxDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out datetime))
                    datetime = DateTime.MinValue;
                fileInfo.LastModifiedDate = datetime;

                fileInfo.Name = m.Groups[11].Value;
                list.Add(fileInfo);
            }
            return list;

            #endregion
        }

        //return the psftp.exe FileInfo-File
        private FileInfo GetPSFTPProgram() {
            // Looks for psftp.exe beside the executing assembly, then in its subfolders, then
            // anywhere under its parent folder. The first hit is cached for later calls. If none
            // is found, an exception is thrown.
            if (_programm == null) {
                DirectoryInfo di = AssemblyFunctions.GetExecutingAssemblyLocation().Directory;
                FileInfo[] fi = di.GetFiles("psftp.exe", SearchOption.TopDirectoryOnly);
                if (fi.Any()) _programm = fi.First();
                else {
                    fi = di.GetFiles("psftp.exe", SearchOption.AllDirectories);
                    if (fi.Any()) _programm = fi.First();
                    else {
                        di = di.Parent;
                        fi = di.GetFiles("psftp.exe", SearchOption.AllDirectories);
                        if (fi.Any()) _programm = fi.First();
                        else throw new Exception("Unable to find psftp.exe in the given directory or any subdirectory or the parent dir.");
                    }
                }
            }
            return _programm;
        }

        //Change the default location of the P-SFTP program.
        //Should be done PRIOR to calling the GetPSFTPProgram(), otherwise as soon as the method is called 
        //the changed file-info gets ignored!
        private void SetPSFTPProgram(FileInfo fi) {
            _programm = fi;
        }
		//starts psftp.exe with the given arguments and waits until it has finished
		private void ExecuteProgram(string arguments){
			ProcessStartInfo psi = new ProcessStartInfo();
				// The bare file name is resolved the way Process.Start resolves a relative name,
				// not through GetPSFTPProgram.
				psi.FileName = @"psftp.exe";
				psi.Arguments = arguments; 
				psi.RedirectStandardOutput = true;
				psi.RedirectStandardError = true;
				psi.RedirectStandardInput = true;
				psi.UseShellExecute = false;
				psi.CreateNoWindow = true;
				Process pro = Process.Start(psi);
				
				pro.ErrorDataReceived += this_ErrorDataReceived;
				pro.OutputDataReceived += OutputHandler;
				pro.EnableRaisingEvents = true;
				pro.BeginOutputReadLine();
				pro.BeginErrorReadLine();
				pro.WaitForExit();
		}
		private void OutputHandler(object sender, DataReceivedEventArgs args){
				//attach echos to the output log
				if (!string.IsNullOrWhiteSpace(args.Data)) {
					outputLog.Add(args.Data);
				}
		}
		private void this_ErrorDataReceived2(object sender, DataReceivedEventArgs args) {
            string[] filters = new string[] { "PuTTY Release", "Remote working directory is", "Using username", "for help type help", "Access granted", "Access denied", "Starting secure file transfer session from psftp", "Your session has been opened" };
            if (!string.IsNullOrWhiteSpace(args.Data) && !filters.Contains(args.Data) && args.Data.IndexOf("PuTTY Release") == -1 && args.Data.IndexOf("Using username") == -1 &&
                args.Data.IndexOf("Remote working directory is") == -1 && args.Data.IndexOf("for help type help") == -1 && args.Data.IndexOf("psftp: no hostkey for host") == -1 && args.Data.IndexOf("Access denied") == -1)
                //add to array
                errorLog.Add(args.Data);
		}
		public bool Transfer(string localLocation, string remoteLocation, bool transferToServer = true){
			//connection test first
			if(!this.TestConnection()) return false;
			StreamWriter sw = null;
			string tempfn = null;
            try{
                tempfn = Path.GetTempFileName();
                sw = new StreamWriter(tempfn);
				//note LastIndexOf(...) looks for last occurence of char
				//split backslashes from the remote path and puts them to the beginning of the txtfile...
				//note: localLocation==Directory\Filename
				int pos = remoteLocation.LastIndexOf(@"\");
				string adaptedRemoteLocation = remoteLocation;
				if(pos > -1){
					//path\remotefile.txt
					//                  ^dann substring(0, pos) = path,
					//                               substring(pos+1) = remotefile.txt
					//so if \ is found all the pwd must be set to the path...
					string directory = remoteLocation.Substring(0, pos);
					// Only a backslash splits off the folder, e.g. "in\sub\a.txt" gives cd in/sub
					// and the file a.txt. A path with only forward slashes goes whole to put or
					// get.
					adaptedRemoteLocation = remoteLocation.Substring(pos + 1);
					//Disables server errorlog if pwd already exists.
					sw.WriteLine("option cderrors off");
					sw.WriteLine("cd \"" + StripLineBreaks(directory.Replace('\\', '/')) + "\"");
				}
				//upload or download
				if(transferToServer)
					sw.WriteLine("put \"" + StripLineBreaks(localLocation) + "\" \"" + StripLineBreaks(adaptedRemoteLocation) + "\"");
				else
					sw.WriteLine("get \"" + StripLineBreaks(adaptedRemoteLocation) + "\" \"" + StripLineBreaks(localLocation) + "\"");
				sw.WriteLine("exit");
                sw.Flush();
                sw.Close();
                sw.Dispose();
                string arguments = string.Empty;
                if (!string.IsNullOrWhiteSpace(KeyFileLocation)) {
                    if (!string.IsNullOrWhiteSpace(Password))
                        arguments = ("-v" + GetPSFTPProgram().FullName + " -P " + QuoteArgument(Port) + " -l " + QuoteArgument(Username) + GetServerFingerprint() + " -i " + QuoteArgument(KeyFileLocation) + " -pw " + QuoteArgument(Password) + " -b " + QuoteArgument(tempfn) + " " + QuoteArgument(Hostname));
					else
						arguments = ("-v" + GetPSFTPProgram().FullName + " -P " + QuoteArgument(Port) + " -l " + QuoteArgument(Username) + GetServerFingerprint() + " -i " + QuoteArgument(KeyFileLocation) + " -b " + QuoteArgument(tempfn) + " " + QuoteArgument(Hostname));
				}
				else
					arguments = "-v" + GetPSFTPProgram().FullName + " -P " + QuoteArgument(Port) + " -l " + QuoteArgument(Username) + " -pw " + QuoteArgument(Password) + GetServerFingerprint() + " -b " + QuoteArgument(tempfn) + " " + QuoteArgument(Hostname);
                ExecuteProgram(arguments);
                // Returns true once psftp has exited with an empty errorLog. Failures of the transfer
                // itself show up only in errorLog.
                return errorLog.Count == 0;
            }
            catch (Exception) {
                return false;
            }
            finally {
                if (sw != null) {
                    // Closing again here after the close above is harmless, and it covers an
                    // exception thrown before that close.
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }
                if (!string.IsNullOrEmpty(tempfn) && File.Exists(tempfn)) {
                    try {
                        File.Delete(tempfn);
                    }
                    catch { }
                }
            }
		}
		#endregion
		#region Properties
		//List that holds the Entries of PSFTP ouotput
		private List<string> _outputLog;
		//List that holds the Entries of PSFTP error log
		private List<string> _errorLog;
		//The list that contains every std outputtet by the psftp process.
		public List<string> outputLog { get { return _outputLog; } set { _outputLog = value; } }
		//The list that contains every error outputted by the psftp process.
		public List<string> errorLog { get { return _errorLog; } set { _errorLog = value; } }
		//Do not use this but if you want to check whether the last action has succeeded. (i.e. if the error log is empty)
		public string get_latest_error_output() {
			// On an empty log ElementAt(-1) throws, so the exception message is returned in place
			// of a log line.
			try { return _errorLog.ElementAt(_errorLog.Count - 1); }
			catch (Exception err) { return err.Message; }
		}
		//Do not use, used to be nice.
		public string get_latest_output() {
			try { return _outputLog.ElementAt(_outputLog.Count - 1); }
			catch (Exception err) { return err.Message; }
		}
		private string GetServerFingerprint() {
			// With no expected fingerprint this returns an empty string, so no -hostkey option is
			// passed.
			if(string.IsNullOrWhiteSpace(ServerFingerprint)) return "";

			// Each part from SftpHelpers.FingerPrintSplitter gets its own -hostkey option. The
			// result starts with a space so it can follow the previous argument directly.
			string[] splitFP = SftpHelpers.FingerPrintSplitter(ServerFingerprint);
			StringBuilder strb = new StringBuilder().Append(' ');
			foreach(string fppart in splitFP)
				strb.Append("-hostkey " + QuoteArgument(fppart) + " ");
			return strb.ToString();
		}
		#endregion
		#region PSftpFileInfoClass
		public class PSftpFileInfo {
			// \-                     Anything
			// \t or \s               any amount of tabs or spaces, seprating the  entries in the list
			// (d|-)                  marking dir or simple file        (group 1) - if it is a folder (d) else it is a file (-)
			private bool _isDirectory;
			// ([rwx-]+)              permissions for user, group, and others (group 2) - array of 9 characters
			//					  	  The first 3 are the rights for the owner, the second are for the
			//					  	  main group and the last 3 are for the others. 
			private char[] _permissions;
			// \d+                    number of inodes associated - technical mumbo-jumbo for directories... I believe
			private int _nrOfInodes;
			// ([a-zA-Z0-9]+ or     file owner - main group - optional!
			// ([a-zA-Z0-9]+)         owning group  (group 5) - optional!
			private string _user;
			private string _group;
			// \d+                    filesize in bytes  (group 6)
			private long _size;
			// ([a-zA-Z]{3}) ([0-9]{1,2})  date last modified month and day
			// (?:\d{4}|(\d{2}:\d{2}))     or two characters of the year (in case it the same as today only the date is displayed
			// [ \t:](\d{2})?             seconds (optional) (group 9) sometimes the time contains the seconds (not very important)
			// [ \t]+	              Any whitespace
			private DateTime _lastModifiedDate;
			// (.+?)                  Actual name of the file or dir (minimal repeat) (group 10)
			private string _name;

			/// <summary>
			/// Default constructor - associate with PsftpClient class from above.
			/// </summary>
			public PSftpFileInfo() { }
			public bool IsDirectory { get { return _isDirectory; } set { _isDirectory = value; } }
			public char[] Permissions { get { return _permissions; } set { _permissions = value; } }
			public int NrOfInodes { get { return _nrOfInodes; } set { _nrOfInodes = value; } }
			public string User { get { return _user; } set { _user = value; } }
			public string Group { get { return _group; } set { _group = value; } }
			public long Size { get { return _size; } set { _size = value; } }
			public DateTime LastModifiedDate { get { return _lastModifiedDate; } set { _lastModifiedDate = value; } }
			public string Name { get { return _name; } set { _name = value; } }
		}
		#endregion
	}
}

/*
 * Tracks which program instances are using an account database by pairing OfflineSession rows with
 * lock files whose names are built from the session id. The lock files live in the database folder
 * and next to the running assembly. CreateSession loads or builds the session and, for a non-slave
 * instance, opens the software lock file. CloseSession releases the lock files, marks the session
 * inactive and sweeps leftover lock files. GetOtherActiveSessions counts a stored active session
 * as live only while its lock file exists and is reported locked, and writes the rest back as
 * inactive; synch actions are stored as OfflineSessionAction rows linked by SessionId.
 */
using galvotor.Common.Objects.Account;
using galvotor.Library.FileHandlers;
using IQToolkit.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Storage;
using galvotor.Storage.Sqlite;
using galvotor.Library.Generics;
using galvotor.Library.Assemblies;
using Newtonsoft.Json.Linq;
using IQToolkit;
using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.ServiceLayer.Helpers
{
    public static class SessionHelper
    {
        /// <summary>
        /// Prefix and extension are used both to build a lock file name and to form the
        /// "SessionLock*.lck" search pattern, so changing one without the other leaves existing
        /// lock files unseen by the scans.
        /// </summary>
        public static string _LockFilePrefix = "SessionLock";
        public static string _LockFileExtension = ".lck";


        /// <summary>
        /// Returns other live sessions keyed by session id, each as "user (computer)". synchingUser
        /// ends as null when no live session has a Synching action; if several do, the last one
        /// seen wins.
        /// </summary>
        public static Dictionary<string, string> GetOtherActiveSessions(IStorage db, OfflineSession currentSession, string databasePath, out string synchingUser)
        {
            synchingUser = null;

            Dictionary<string, string> otherActiveUsers = new Dictionary<string, string>();

            var sessionDirectory = new DirectoryInfo(databasePath);
            // The folder is listed once, before the loop, and only its top level is searched; each
            // session is then matched against this snapshot.
            var lockFiles = sessionDirectory.GetFiles(string.Format("{0}*{1}", _LockFilePrefix, _LockFileExtension), SearchOption.TopDirectoryOnly);

            var policy = new OrmTypeEntityPolicy(db.OrmTypeInfoContainer);
            // SessionActions is included in the load so the Synching check below can read each
            // session's actions.
            policy.Include<OfflineSession>(s => s.SessionActions);
            // The caller's own session is excluded, so it never appears in the result and is never
            // marked inactive here.
            var sessions = db.Session(null, policy).GetTable<OfflineSession>().Where(p => p.IsActive == true && p.Id != currentSession.Id);
            foreach (var session in sessions)
            {
                // Names are compared exactly: a session with id "a1" matches only
                // "SessionLocka1.lck".
                var fileMatch = lockFiles.Where(p => p.Name == GetFileNameFromId(session.Id)).FirstOrDefault();
            
                // A missing lock file, or one not reported as locked, means no running instance
                // holds that session.
                if (fileMatch != null && FileStreamHandler.IsFileLocked(fileMatch))
                {
                    otherActiveUsers.Add(session.Id, string.Format("{0} ({1})", session.WindowsUser, session.ComputerName));
                    if (session.SessionActions.Any(p => p.ActionState == Objects.Account.Enums.SessionActionStateEnum.Synching))
                    {
                        synchingUser = string.Format("{0} ({1})", session.WindowsUser, session.ComputerName);
                    }
                }
                else
                {
                    // Stale sessions are saved as inactive, so this query has a side effect on the
                    // database and later calls no longer see them.
                    session.IsActive = false;
                    var inactiveSession = session;
                    SaveSession(ref inactiveSession, db);
                }
            }

            return otherActiveUsers;
        }

        public static void DisposeCurrentLockFiles(string databasePath)
        {
            var sessionDirectory = new DirectoryInfo(databasePath);
            var lockFiles = sessionDirectory.GetFiles(string.Format("{0}*{1}", _LockFilePrefix, _LockFileExtension), SearchOption.TopDirectoryOnly);

            foreach (var lockFile in lockFiles)
            {
                // Any exception from Delete is swallowed, so a file that can't be removed, for
                // example one still held open by another running instance, is skipped and the
                // sweep goes on.
                try
                {
                    if (lockFile.Exists)
                    {
                        lockFile.Delete();
                    }
                }
                catch { }
            }

            // The second sweep covers the lock files kept in the folder of the executing assembly.
            var assemblyDirectory = new DirectoryInfo(Path.Combine(AssemblyFunctions.GetExecutingAssemblyLocation().Directory.FullName));
            var softwareLockFiles = assemblyDirectory.GetFiles(string.Format("{0}*{1}", _LockFilePrefix, _LockFileExtension), SearchOption.TopDirectoryOnly);

            foreach (var lockFile in softwareLockFiles)
            {
                try
                {
                    if (lockFile.Exists)
                    {
                        lockFile.Delete();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// For a non-slave instance, each lock stream is flushed and closed before File.Delete, so
        /// this process no longer holds the file. The session is then saved as inactive, the
        /// caller's reference is cleared through ref, and any remaining lock files in both folders
        /// are swept. A slave instance only refreshes its timestamps and leaves IsActive and the
        /// files untouched. A null session does nothing.
        /// </summary>
        public static void CloseSession(IStorage db, ref OfflineSession session, ref bool isSlave, ref FileStream lockFileSoftware, ref string currentLockFileFullPathSoftware, ref FileStream lockFileDatabase, ref string currentLockFileFullPathDatabase, string databasePath)
        {
            if (session != null)
            {
                if (!isSlave)
                {
                    if (lockFileSoftware != null)
                    {
                        lockFileSoftware.Flush();
                        lockFileSoftware.Close();
                        File.Delete(currentLockFileFullPathSoftware);
                    }

                    if (lockFileDatabase != null)
                    {
                        lockFileDatabase.Flush();
                        lockFileDatabase.Close();
                        File.Delete(currentLockFileFullPathDatabase);
                    }

                    session.LastActiveTime = DateTime.UtcNow;
                    session.LocalTimeStamp = DateTime.UtcNow;
                    session.IsActive = false;
                    SaveSession(ref session, db);
                    // Clearing the ref parameter makes the caller see null, so a second
                    // CloseSession call does nothing.
                    session = null;

                    DisposeCurrentLockFiles(databasePath);
                }
                else if (session != null)
                {
                    session.LastActiveTime = DateTime.UtcNow;
                    session.LocalTimeStamp = DateTime.UtcNow;
                    SaveSession(ref session, db);
                }
            }
        }

        /// <summary>
        /// InsertOrUpdate both adds a new session and overwrites a stored one.
        /// </summary>
        public static void SaveSession(ref OfflineSession session, IStorage db)
        {
            db.Session().GetTable<OfflineSession>().InsertOrUpdate(session);
        }

        /// <summary>
        /// A non-null currentSessionId marks this instance as a slave and loads that session. A new
        /// active session is built from the machine name, the Windows user and the authenticated
        /// user when no row has that id, or when the id is null and session was null on entry. With
        /// a null id, a session passed in is kept as it is.
        /// </summary>
        public static void CreateSession(ref OfflineSession session, string currentSessionId, SessionModeEnum sessionMode, IAuthenticationService authenticationService, string accountDatabasePath, ref bool isSlave, IStorage db, ref string currentLockFileFullPathDatabase, ref string currentLockFileFullPathSoftware, ref FileStream _LockFileSoftware)
        {
            if (currentSessionId != null)
            {
                isSlave = true;
                session = db.Session().GetTable<OfflineSession>().Where(p => p.Id == currentSessionId).FirstOrDefault();
            }
            else
            {
                isSlave = false;
            }

            if (session == null)
            {
                session = new OfflineSession();
                session.ComputerName = Environment.MachineName;
                session.UserId = authenticationService.UserId;
                session.WindowsUser = Environment.UserName;
                session.StartTime = DateTime.UtcNow;
                session.LastActiveTime = DateTime.UtcNow;
                session.LocalTimeStamp = DateTime.UtcNow;
                session.IsActive = true;
                session.SessionMode = sessionMode;
                session.IsDeleted = false;
            }

            // Both paths are computed even for a slave, but this method opens only the software
            // lock file; the database path is just handed back to the caller.
            currentLockFileFullPathDatabase = Path.Combine(accountDatabasePath, GetFileNameFromId(session.Id));
            currentLockFileFullPathSoftware = Path.Combine(AssemblyFunctions.GetExecutingAssemblyLocation().Directory.FullName, GetFileNameFromId(session.Id));

            if (!isSlave)
            {
                if (_LockFileSoftware != null)
                {
                    _LockFileSoftware.Dispose();
                    System.Threading.Thread.Sleep(200);
                }
                // File.Create creates the file or truncates an existing one; the stream is
                // returned through the ref parameter and stays open until CloseSession closes it.
                _LockFileSoftware = File.Create(currentLockFileFullPathSoftware);
            }
        }

        /// <summary>
        /// With a null session no action is built, the save below ignores null, and null is
        /// returned.
        /// </summary>
        public static OfflineSessionAction CreateSynchSessionAction(OfflineSession session, IStorage db)
        {
            OfflineSessionAction synchAction = null;

            if (session != null)
            {
                synchAction = new OfflineSessionAction();
                synchAction.SessionId = session.Id;
                synchAction.ActionType = "Synching";
                synchAction.ActionState = SessionActionStateEnum.Synching;
                synchAction.StartTime = DateTime.UtcNow;
                synchAction.LastActiveTime = DateTime.UtcNow;
                synchAction.LocalTimeStamp  = DateTime.UtcNow;
                synchAction.IsActive = true;
                synchAction.IsDeleted = false;
            }

            SaveSynchSessionAction(ref synchAction, db);
            return synchAction;
        }

        /// <summary>
        /// Only IsActive and the timestamps change; ActionState keeps the value set when the action
        /// was created.
        /// </summary>
        public static void CloseSynchSessionAction(ref OfflineSessionAction synchAction, IStorage db)
        {
            if (synchAction != null)
            {
                synchAction.LastActiveTime = DateTime.UtcNow;
                synchAction.LocalTimeStamp = DateTime.UtcNow;
                synchAction.IsActive = false;
                SaveSynchSessionAction(ref synchAction, db);
            }
        }

        public static void SaveSynchSessionAction(ref OfflineSessionAction synchAction, IStorage db)
        {
            if (synchAction != null)
            {
                db.Session().GetTable<OfflineSessionAction>().InsertOrUpdate(synchAction);
            }
        }

        /// <summary>
        /// For id "42" this gives "SessionLock42.lck".
        /// </summary>
        public static string GetFileNameFromId(string id)
        {
            return string.Format("{0}{1}{2}", _LockFilePrefix, id, _LockFileExtension);
        }



    }
}

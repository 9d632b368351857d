/*
 * Tests how the session helper tells live sessions of other processes from dead ones. A session
 * counts as alive while some process holds the lock on the first byte of its lock file in the
 * account folder. Here a python3 script holds that lock until its standard input closes. The tests
 * check that the current session's own lock is held and that an unheld lock file marks its session
 * inactive. They also check that a live session with a synch action is reported as the one
 * synching.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.ServiceLayer.Helpers;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Storage;
using galvotor.Tests.Portal;
using Xunit;

namespace galvotor.Tests.Accounts
{
    [Collection("Portal")]
    public class SessionHelperTests
    {
        public SessionHelperTests(PortalFixture portal)
        {
            Assert.True(new SystemClient().IsServiceOnline(true));
        }

        /// <summary>
        /// Another process holds a session's lock file the way the program's session does: with a
        /// lock on its first byte (python3's fcntl, the lock Mono's FileStream.Lock takes).
        /// </summary>
        static Process HoldLockInOtherProcess(string lockFile)
        {
            // The script opens the file for reading and writing, so the file must already exist.
            // It takes a non-blocking exclusive lock on one byte at offset 0, prints held, then
            // waits on standard input and keeps the lock until that input is closed.
            var process = Process.Start(new ProcessStartInfo("python3", "-c \"import fcntl,sys; f=open(sys.argv[1],'r+'); fcntl.lockf(f, fcntl.LOCK_EX | fcntl.LOCK_NB, 1, 0); print('held', flush=True); sys.stdin.read()\" \"" + lockFile + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            // Waiting for this line means the test goes on only once the lock is held; if locking
            // fails, the script prints nothing and the assertion fails.
            Assert.Equal("held", process.StandardOutput.ReadLine());
            return process;
        }

        /// <summary>
        /// Whether another process can take the lock on the file's first byte.
        /// </summary>
        static bool OtherProcessCanLock(string lockFile)
        {
            // This makes the same lock attempt without waiting, so the process exits at once and
            // releases any lock it got.
            var process = Process.Start(new ProcessStartInfo("python3", "-c \"import fcntl,sys; f=open(sys.argv[1],'r+'); fcntl.lockf(f, fcntl.LOCK_EX | fcntl.LOCK_NB, 1, 0)\" \"" + lockFile + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            });
            // Standard error is drained before waiting so the script cannot block on a full pipe;
            // a refused lock raises an error and gives a non-zero exit code.
            process.StandardError.ReadToEnd();
            process.WaitForExit();
            return process.ExitCode == 0;
        }

        [Fact]
        public void ASessionWhoseLockFileAnotherProcessHoldsIsAliveAndOneWithAnUnheldLockFileIsClosed()
        {
            string accountPath;
            IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
            IAccountService accountService = AccountServices.Get<IAccountService>();
            try
            {
                Assert.True(accountService.SelectAccount(AccountServices.AccountId, accountPath, authentication, SessionModeEnum.Online, true, () => true, false));
                // This process's own session holds its lock file against other processes.
                Assert.False(OtherProcessCanLock(Path.Combine(accountPath, SessionHelper.GetFileNameFromId(accountService.CurrentSession.Id))));
                IStorage db = accountService.AccountDatabase;
                var alive = new OfflineSession { ComputerName = "PC-2", WindowsUser = "anna" };
                var crashed = new OfflineSession { ComputerName = "PC-3", WindowsUser = "bert" };
                // Two more sessions are stored in the account database, and their ids name their
                // lock files below.
                SessionHelper.SaveSession(ref alive, db);
                SessionHelper.SaveSession(ref crashed, db);
                string aliveLockFile = Path.Combine(accountPath, SessionHelper.GetFileNameFromId(alive.Id));
                // Empty lock files are created for both sessions, since the locking script cannot
                // open a missing file.
                File.WriteAllText(aliveLockFile, "");
                File.WriteAllText(Path.Combine(accountPath, SessionHelper.GetFileNameFromId(crashed.Id)), "");

                Process holder = HoldLockInOtherProcess(aliveLockFile);
                try
                {
                    string synching;
                    // The current session is left out, the crashed one is dropped because nobody
                    // holds its lock, and each remaining session is shown as WindowsUser
                    // (ComputerName).
                    var others = SessionHelper.GetOtherActiveSessions(db, accountService.CurrentSession, accountPath, out synching);

                    Assert.Equal(new[] { alive.Id }, others.Keys.ToArray());
                    Assert.Equal("anna (PC-2)", others[alive.Id]);
                    // No other session has a synch action here, so nothing is reported as
                    // synching.
                    Assert.Null(synching);
                }
                finally
                {
                    // Closing the script's input ends its read, so it exits and the lock is
                    // released.
                    holder.StandardInput.Close();
                    holder.WaitForExit();
                }
                // Checking the locks also updated the stored sessions: the crashed one is now
                // inactive and the live one is still active.
                Assert.False(db.Session().GetTable<OfflineSession>().Single(s => s.Id == crashed.Id).IsActive);
                Assert.True(db.Session().GetTable<OfflineSession>().Single(s => s.Id == alive.Id).IsActive);
            }
            finally
            {
                accountService.Dispose();
                Directory.Delete(accountPath, true);
            }
        }

        [Fact]
        public void AnotherLiveSessionThatIsSynchingIsReported()
        {
            string accountPath;
            IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
            IAccountService accountService = AccountServices.Get<IAccountService>();
            try
            {
                Assert.True(accountService.SelectAccount(AccountServices.AccountId, accountPath, authentication, SessionModeEnum.Online, true, () => true, false));
                IStorage db = accountService.AccountDatabase;
                var other = new OfflineSession { ComputerName = "PC-2", WindowsUser = "anna" };
                SessionHelper.SaveSession(ref other, db);
                // A synch action for the other session is what makes it be reported through the
                // synching output.
                SessionHelper.CreateSynchSessionAction(other, db);
                string lockFile = Path.Combine(accountPath, SessionHelper.GetFileNameFromId(other.Id));
                File.WriteAllText(lockFile, "");

                Process holder = HoldLockInOtherProcess(lockFile);
                try
                {
                    string synching;
                    SessionHelper.GetOtherActiveSessions(db, accountService.CurrentSession, accountPath, out synching);
                    Assert.Equal("anna (PC-2)", synching);
                }
                finally
                {
                    holder.StandardInput.Close();
                    holder.WaitForExit();
                }
            }
            finally
            {
                accountService.Dispose();
                Directory.Delete(accountPath, true);
            }
        }
    }
}

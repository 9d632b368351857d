/*
 * Holds one offline contract's number, description and end date on top of the inherited
 * execution-state properties, which it fills from the contract's status file. Outside debug, a
 * background task polls for the file and passes its deserialized state, together with this object,
 * to ReflectionHelper.SimpleObjectClone. The task then sets up a FileSystemWatcher whose events
 * rerun it. Dispose tears the watcher down under the same lock the task uses.
 */
using galvotor.Common.Objects.Account;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.FileHandlers;
using galvotor.Library.Generics;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.OffSiteEnvironment;
using JetBrains.Annotations;
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using UIAttributes = galvotor.Library.Attributes.UI;

namespace galvotor.OffSite.Objects.Views {
    [PublicAPI]
    public class ContractConfigItemsForContractSelection : ContractExecutionState, IDisposable
    {
        #region Constructors

        public ContractConfigItemsForContractSelection() {
        }

        /// <summary>
        /// Writes the backing fields directly, so no change notifications fire during construction;
        /// a null contract throws NullReferenceException on its first read.
        /// </summary>
        public ContractConfigItemsForContractSelection( OfflineContract contract, IAccountService accountService ) {
            contractId = contract.Id;
            _Description = contract.Description;
            _ContractNumber = contract.ContractNumber;
            _EndDate = contract.EndDate;

            var contractStatusFile = accountService.GetContractStatusFile(contractId);
            this.contractStatusFile = contractStatusFile;
            // When GalvotorSettings.IsDebug is set, nothing is loaded or watched, and the state
            // properties stay null.
            if(!GalvotorSettings.IsDebug) {
                RegisterContractStateFileHandling();
            }
        }

        /// <summary>
        /// Returns at once; any exception raised while creating or starting the task is swallowed.
        /// </summary>
        private void RegisterContractStateFileHandling()
        {
            try {
                registrationTask = new Task(RegisterHandling);
                registrationTask.Start();
            } catch {
                //
            }
        }

        /// <summary>
        /// Makes up to five attempts. A missing file waits 5 s per try and a read or parse failure
        /// waits 1 s, so with no file the loop gives up after about 25 s. A file first found on the
        /// third check is read about 10 s after the task starts.
        /// </summary>
        private void RegisterHandling() {
            bool done = false;
            int tryCount = 0;

            while(!done && tryCount < 5 ) {
                try {
                    if(File.Exists(contractStatusFile)){
                        try {
                            var state = JsonObjectHandler.DeserializeFromJsonFile<ContractExecutionState>(contractStatusFile);
                            // A null result also ends the loop, without copying anything, so such
                            // a file is not retried.
                            if(state != null) {
                                ReflectionHelper.SimpleObjectClone( state, this );
                                done = true;
                            } else {
                                done = true;
                            }
                        } catch {
                            tryCount++;
                            Thread.Sleep(1000);
                        }
                    } else {
                        tryCount ++;
                        Thread.Sleep(5000);
                    }
                } catch {
                    tryCount++;
                    Thread.Sleep(1000);
                }
            }
            // Runs after the loop either way, so the watcher is created even when the file never
            // appeared; it is created once only, and not after Dispose.
            lock(watcherLock)
            if(fsWatcher == null && !disposed) {
                try {
                    // A null or empty path makes FileInfo throw; the catch then leaves fsWatcher
                    // null, so no reload ever follows.
                    var file = new FileInfo(contractStatusFile);
                    var directory = file.Directory;
                    if(directory != null) {
                        // Watches every file with the same extension in the folder, so changes to
                        // other contracts' status files also trigger a reload. Reads are not
                        // watched: each reload reads the file, and under Mono a read raises Changed.
                        fsWatcher = new FileSystemWatcher(directory.FullName) {
                            Filter = "*" + file.Extension,
                            NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime
                        };
                        // Renamed fits this handler because RenamedEventArgs derives from
                        // FileSystemEventArgs; deletions are not subscribed, so they trigger
                        // nothing.
                        fsWatcher.Changed += OnStatusFileChanged;
                        fsWatcher.Created += OnStatusFileChanged;
                        fsWatcher.Renamed += OnStatusFileChanged;

                        fsWatcher.EnableRaisingEvents = true;
                    }
                } catch {
                    //
                }
            }
        }

        /// <summary>
        /// Each event starts a fresh RegisterHandling task, so reloads can overlap; since fsWatcher
        /// is already set, these runs only reload.
        /// </summary>
        private void OnStatusFileChanged( object sender, FileSystemEventArgs e ) {
            RegisterContractStateFileHandling();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Like the setters below it, this setter stores the new value and then notifies, but only
        /// when the string differs.
        /// </summary>
        [Key]
        [UIAttributes.IsHidden]
        public string Id {
            get => contractId;
            set {
                if(value != contractId) {
                    contractId = value;
                    NotifyPropertyChanged(nameof(Id));
                }

                contractId = value;
            }
        }

        [LanguageDisplayName( "Contract number" )]
        public string ContractNumber {
            get => _ContractNumber;
            set {
                if(value != _ContractNumber) {
                    _ContractNumber = value;
                    NotifyPropertyChanged(nameof(ContractNumber));
                }

                _ContractNumber = value;
            }
        }

        [LanguageDisplayName( "Description" )]
        public string Description {
            get => _Description;
            set {
                if(value != _Description) {
                    _Description = value;
                    NotifyPropertyChanged(nameof(Description));
                }

                _Description = value;
            }
        }

        /// <summary>
        /// Values are stored in local time. DateTimeOffset equality compares instants, so setting
        /// 12:00+02:00 over a stored 11:00+01:00 raises no event.
        /// </summary>
        [LanguageDisplayName( "End date" )]
        public DateTimeOffset? EndDate {
            get => _EndDate;
            set {
                if(value?.ToLocalTime() != _EndDate) {
                    _EndDate = value?.ToLocalTime();
                    NotifyPropertyChanged(nameof(EndDate));
                }

                _EndDate = value?.ToLocalTime();
            }
        }

        #endregion

        #region Fields

        private string contractId;
        /// <summary>
        /// These backing fields are public; writing them directly bypasses change notification.
        /// </summary>
        public string _ContractNumber;
        public string _Description;
        public DateTimeOffset? _EndDate;
        private string contractStatusFile;
        private FileSystemWatcher fsWatcher;
        private Task registrationTask;
        private readonly object watcherLock = new object();
        /// <summary>
        /// Guarded by watcherLock, so a task finishing during Dispose either sees this flag set or
        /// has its new watcher torn down by Dispose.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// A running registration task is not cancelled and may still pass loaded state to
        /// SimpleObjectClone. A second call to Dispose does nothing.
        /// </summary>
        public void Dispose() {
            lock(watcherLock) {
                disposed = true;
                if(fsWatcher != null) {
                    fsWatcher.EnableRaisingEvents = false;
                    fsWatcher.Changed -= OnStatusFileChanged;
                    fsWatcher.Created -= OnStatusFileChanged;
                    fsWatcher.Renamed -= OnStatusFileChanged;
                    fsWatcher.Dispose();
                    fsWatcher = null;
                }
            }
        }

        #endregion
    }
}

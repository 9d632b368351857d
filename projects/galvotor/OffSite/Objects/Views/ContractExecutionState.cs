/*
 * Change-notifying snapshot of a session's execution state; every property is nullable, so a state
 * that was never loaded reads null. Each setter stores the value and raises NotifyPropertyChanged
 * only when it differs from the old one. The two time setters first convert the value to local
 * time.
 */
using galvotor.Library.BaseObjects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.OffSite.Enums;
using System;

namespace galvotor.OffSite.Objects.Views {
    public class ContractExecutionState : NotifyPropertyChangedBase
    {
        #region Constructors

        public ContractExecutionState() {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Uses lifted enum equality, so setting null over null raises no event. Aliases share
        /// values, so setting Work over a stored Created raises none either, as both are 0.
        /// </summary>
        [LanguageDisplayName( "State" )]
        public OffSiteDatabaseSessionStatusEnum? Status {
            get => lstatus;
            set {
                if(lstatus == value) {
                    lstatus = value;
                } else {
                    lstatus = value;
                    NotifyPropertyChanged(nameof(Status));
                }

                lstatus = value;
            }
        }

        [LanguageDisplayName( "Workflow" )]
        public string WorkflowName {
            get => workflowName;
            set {
                if(value != workflowName) {
                    workflowName = value;
                    NotifyPropertyChanged(nameof(WorkflowName));
                }

                workflowName = value;
            }
        }

        /// <summary>
        /// A flags value: Import | Export (5) differs from Import (1) and raises an event, while
        /// setting ExecuteImport over Import does not.
        /// </summary>
        [LanguageDisplayName( "AutoExecute" )]
        public AutoExecuteTypesEnum? AutoExecuteTypes {
            get => autoExecuteTypes;
            set {
                if(autoExecuteTypes == value) {
                    autoExecuteTypes = value;
                } else {
                    autoExecuteTypes = value;
                    NotifyPropertyChanged(nameof(AutoExecuteTypes));
                }

                autoExecuteTypes = value;
            }
        }

        /// <summary>
        /// Stored in local time; a value equal to the stored instant raises no event even when its
        /// offset differs.
        /// </summary>
        [LanguageDisplayName( "Start" )]
        public DateTimeOffset? StartTime {
            get => startTime;
            set {
                if(value?.ToLocalTime() != startTime) {
                    startTime = value?.ToLocalTime();
                    NotifyPropertyChanged(nameof(StartTime));
                }

                startTime = value?.ToLocalTime();
            }
        }

        /// <summary>
        /// Stored exactly as given; nothing here derives it from StartTime or LastActiveTime.
        /// </summary>
        [LanguageDisplayName( "Duration" )]
        public TimeSpan? Duration {
            get => duration;
            set {
                if(duration == value) {
                    duration = value;
                } else {
                    duration = value;
                    NotifyPropertyChanged(nameof(Duration));
                }

                duration = value;
            }
        }

        /// <summary>
        /// Follows the same local-time rule as StartTime.
        /// </summary>
        [LanguageDisplayName( "Last active" )]
        public DateTimeOffset? LastActiveTime {
            get => lastActiveTime;
            set {
                if(value?.ToLocalTime() != lastActiveTime) {
                    lastActiveTime = value?.ToLocalTime();
                    NotifyPropertyChanged(nameof(LastActiveTime));
                }

                lastActiveTime = value?.ToLocalTime();
            }
        }

        /// <summary>
        /// Has three states, null, false and true; switching between any two of them raises an
        /// event.
        /// </summary>
        [LanguageDisplayName( "Active" )]
        public bool? IsActive {
            get => bisActive;
            set {
                if(bisActive == value) {
                    bisActive = value;
                } else {
                    bisActive = value;
                    NotifyPropertyChanged(nameof(IsActive));
                }

                bisActive = value;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// All fields start null, so a fresh instance shows every property as unset.
        /// </summary>
        private OffSiteDatabaseSessionStatusEnum? lstatus;
        private string workflowName;
        private AutoExecuteTypesEnum? autoExecuteTypes;
        private DateTimeOffset? startTime;
        private TimeSpan? duration;
        private DateTimeOffset? lastActiveTime;
        private bool? bisActive;

        #endregion
    }
}

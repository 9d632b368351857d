/*
 * Runs a configured query against the contract database as a post-import step, or as a trial run
 * from a button in the settings UI. The query text sits in a lazily created code-editor config
 * item, and the button config item holds a single button that starts a trial. The button and
 * ExecutePostImport both call the private TestQuery(bool), which wraps the execution in a session
 * transaction. A trial rolls the transaction back and shows the outcome in a message box. A real
 * run commits and records the outcome on the session action.
 */
namespace galvotor.OffSite.ServiceLayer.PostImportActions.General
{
    using galvotor.Library.ConfigItems.Config;
    using galvotor.Library.ConfigItems.Config.ConfigItems;
    using galvotor.Library.ConfigItems.UIDefinition;
    using galvotor.Library.Generics;
    using galvotor.Library.Language.Objects;
    using galvotor.Library.Language.Objects.Attributes;
    using galvotor.Library.Logging;
    using galvotor.Library.Mapping;
    using galvotor.OffSite.Objects.ActionDataClasses.Records;
    using galvotor.OffSite.ServiceLayer.PostImportActions.Base;
    using galvotor.Plugins.Base;
    using System;
    using LanguageItems = galvotor.OffSite.ServiceLayer.PostImportActions.LanguageItems;

    [LanguageDisplayName("Execute query post import action")]
    public class ExecuteQueryPostImportAction : PostImportActionBase
    {
        private ConfigItemBase<string> _Query;
        private ButtonConfigItem<object> _Buttons;
        public ExecuteQueryPostImportAction()
        {
            base.DoNotEncapsulateInTransaction = Plugins.Base.Actions.DoNotEncapsulateInTransaction.PostImport;
        }

        [LanguageDisplayName("Query")]
        public ConfigItemBase<string> Query
        {
            get
            {
                // Created on first access with an empty value, so an unconfigured action reads an
                // empty query, which TestQuery treats as an error.
                if (_Query == null)
                {
                    _Query = new ConfigItemBase<string>();
                    _Query.Type = ConfigItemTypeEnum.CodeEditor;
                    _Query.Value = string.Empty;
                }
                return _Query;
            }
            set
            {
                this._Query = value;
            }
        }

        [LanguageDisplayName("Buttons")]
        public ButtonConfigItem<object> ButtonGroup
        {
            get
            {
                if (_Buttons == null)
                {
                    _Buttons = new ButtonConfigItem<object>();
                    _Buttons.Type = ConfigItemTypeEnum.Button;
                    // The caption is resolved once, in the global language code when the button is
                    // created, and then cached with the button.
                    var buttonText = new LocalizedString(new LocalizedString<LanguageItems>(x => x.ExecuteQueryPostImportActionTestQueryButtonText).GetString(Library.UI.Style.Helper.LanguageSetter.GlobalLanguageCode));
                    // The parameterless overload always runs in trial mode, so pressing the button
                    // never keeps its changes.
                    _Buttons.Add(new ButtonControl(() => TestQuery(), buttonText));
                }
                return _Buttons;
            }
            set
            {
                this._Buttons = value;
            }
        }

        private void TestQuery()
        {
            TestQuery(true);
        }

        public override MappingContainer Mapping
        {
            get
            {
                if (_Mapping == null)
                {
                    // Built once and keyed by this property's full path name; later reads return
                    // the cached container.
                    _Mapping = CreateMappingContainer(ReflectionHelper.PropertyNameWithFullPathFromExpr(() => Mapping), MappingContainerTypeEnum.Value);
                }

                return _Mapping;
            }
            set
            {
                _Mapping = value;
            }
        }
        public override void ExecutePostImport()
        {
            TestQuery(false);
        }

        /// <summary>
        /// Shared by the button and the post-import run; isTestRun selects both the transaction
        /// outcome and where the result is reported.
        /// </summary>
        private void TestQuery(bool isTestRun)
        {
            var database = base._ContractDatabase;
            var session = database.Session();
            string resultText = string.Empty;
            bool encounteredError = false;
            int numberOfRowsAffected = 0;
            var testResultTitle = new LocalizedString<LanguageItems>(x => x.ExecuteQueryPostImportActionTestResultDialogText).GetString(Library.UI.Style.Helper.LanguageSetter.GlobalLanguageCode);
            // Begun before the try so that the catch can roll back any failure, including the
            // empty-query case.
            session.BeginTransaction();
            try
            {
                string query = string.Empty;
                // Read through the stored settings rather than the backing field; the
                // null-conditional turns a missing setting into null, which the whitespace check
                // then catches.
                query = GetValueFromSetting<ExecuteQueryPostImportAction, ConfigItemBase<string>>(x => x.Query)?.Value;
                if (string.IsNullOrWhiteSpace(query))
                {
                    Logger.Instance.Info(@"The value for the query is empty, therefore the post import action will not be executed.");
                    // Throwing sends the empty query down the error path, so a real run ends as
                    // ActionCompletedWithError rather than silently succeeding.
                    throw new Exception(@"Query is empty, therefore query execution is skipped.");
                }
                Library.BaseObjects.ManageProgress.SetCurrentAction("Executing query for post import.");
                Logger.Instance.Info("Executing query for post import.");
                Logger.Instance.Debug(@"The query «" + query + @"» will besaa executed now");
                // Runs even in a trial, so the count reflects real rows; the rollback below then
                // undoes them.
                numberOfRowsAffected = database.ExecuteNonQueryWithResult(query);
                if (isTestRun)
                {
                    var successfulMessage = new LocalizedString<LanguageItems>(x => x.ExecuteQueryPostImportActionTheExectionCompletedSuccessfullyMessage).GetString(Library.UI.Style.Helper.LanguageSetter.GlobalLanguageCode);
                    var rowsMessage = new LocalizedString<LanguageItems>(x => x.ExecuteQueryPostImportActionTheExecutionWouldAffectXRecordsMessage).GetString(Library.UI.Style.Helper.LanguageSetter.GlobalLanguageCode);
                    // Fills the placeholder with the count; for example, 12 affected rows turn
                    // "{x}" into "12".
                    rowsMessage = rowsMessage.Replace("{x}", numberOfRowsAffected.ToString());
                    resultText = successfulMessage + Environment.NewLine + rowsMessage;
                    session.RollBackTransaction();
                }
                else
                {
                    var successfulMessage = new LocalizedString<LanguageItems>(x => x.ExecuteQueryPostImportActionTheExectionCompletedSuccessfullyMessage).GetString(Library.UI.Style.Helper.LanguageSetter.GlobalLanguageCode);
                    var rowsMessage = new LocalizedString<LanguageItems>(x => x.ExecuteQueryPostImportActionTheExecutionAffectedXRecordsMessage).GetString(Library.UI.Style.Helper.LanguageSetter.GlobalLanguageCode);
                    rowsMessage = rowsMessage.Replace("{x}", numberOfRowsAffected.ToString());
                    resultText = successfulMessage + Environment.NewLine + rowsMessage;
                    session.CommitTransaction();
                }
                encounteredError = false;
                Logger.Instance.Info(resultText);
            }
            catch (Exception ex)
            {
                encounteredError = true;
                session.RollBackTransaction();
                // On error the result is the localized error text followed by the raw exception
                // message, and numberOfRowsAffected keeps its last value, which is 0 if execution
                // never returned.
                resultText = new LocalizedString<LanguageItems>(x => x.ExecuteQueryPostImportActionTheExectionCompletedWithAnErrorMessage).GetString(Library.UI.Style.Helper.LanguageSetter.GlobalLanguageCode) + @" Message: " + ex.Message;
            }
            // Reporting happens after the transaction has already been committed or rolled back.
            if (isTestRun)
            {
                Library.Language.Objects.ILocalizedString resultDialogText = new LocalizedString(resultText);
                // The error flag is passed along so the dialog can present a failure differently
                // from a success.
                GetContractService().InfoMessageBox(testResultTitle, resultDialogText.GetString(Library.UI.Style.Helper.LanguageSetter.GlobalLanguageCode), encounteredError);
            }
            else
            {
                if (!encounteredError)
                {
                    this._SessionAction.ActionState = Common.Objects.Account.Enums.SessionActionStateEnum.ActionCompleted;
                }
                else
                {
                    this._SessionAction.ActionState = Common.Objects.Account.Enums.SessionActionStateEnum.ActionCompletedWithError;
                    // Adds the result text to the session action as an Error-severity validation,
                    // so the failure is recorded alongside the error state.
                    this._SessionAction.AddCustomValidation("Post import", new LocalizedString(resultText), Library.BaseObjects.SeverityEnum.Error, null);
                }
                // Two action data entries are created: the remark takes the result text and
                // NumberOfRecords takes the row count.
                var externalSystemResult = this._SessionAction.CreateActionData<OffSite.Objects.ActionDataClasses.Import.PostImportRemark>(false);
                this._SessionAction.CreateActionData<NumberOfRecords>(false).Data.SummaryData = numberOfRowsAffected;
                externalSystemResult.Data.SummaryData = resultText;
            }
            Library.BaseObjects.ManageProgress.SetCurrentAction("Finished executing query for post import.");
            Logger.Instance.Info("Info result: " + resultText);
        }

        public override UIDefinitionHolder GetUIDefinition()
        {
            // Built once and cached. The general group holds Name and IsEnabled, and the options
            // group holds the query editor and the test button. The base overload then completes
            // the definition.
            if (_UIDefinition == null)
            {
                UIDefinitionHolder def = new UIDefinitionHolder();

                var usergroup = def.AddGroup((Plugins.Base.LanguageItems x) => x.DisplayNameGeneralGroup);
                usergroup.AddElement<ExecuteQueryPostImportAction>(e => e.Name);
                usergroup.AddElement<ExecuteQueryPostImportAction>(e => e.IsEnabled);

                var customOptionsGroup = def.AddGroup((Plugins.Base.LanguageItems x) => x.DisplayNameOptionsGroup);
                customOptionsGroup.AddElement<ExecuteQueryPostImportAction>(e => e.Query);
                customOptionsGroup.AddElement<ExecuteQueryPostImportAction>(e => e.ButtonGroup);

                _UIDefinition = base.GetUIDefinition(def);
            }
            return _UIDefinition;
        }
    }
}

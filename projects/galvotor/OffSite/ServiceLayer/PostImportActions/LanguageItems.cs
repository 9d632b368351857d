/*
 * Holds the user-facing strings for post-import actions. Each property's default wording sits in
 * its LanguageItem attribute, and placeholders such as {0} are filled by callers with format
 * arguments.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Logging;
using galvotor.Library.Generics;
using galvotor.Library.Identification.CorporateRating;
using galvotor.Common.Objects;
using galvotor.OffSite.Objects.ActionDataClasses;
using galvotor.OffSite.Objects.ContextInterfaces;
using galvotor.OffSite.Objects;

namespace galvotor.OffSite.ServiceLayer.PostImportActions
{
  public class LanguageItems : LanguageItemsBase
  {
    /// <summary>
    /// Takes three arguments: the number of affected records, the property name, and sample record
    /// codes.
    /// </summary>
    [LanguageItem("{0} records have a property '{1}' with an unexpected null value (e.g. records with code {2})")]
    public string PostImportActionUnexpectedNullValueInProperty { get; set; }

    #region ExecuteQueryPostImportActionTestResultDialogText
    /// <summary>
    /// Title of the dialog that shows the outcome of testing a query.
    /// </summary>
    [LanguageItem("Test result")]
    public string ExecuteQueryPostImportActionTestResultDialogText { get; set; }
    #endregion

    #region ExecuteQueryPostImportActionTestQueryButtonText
    [LanguageItem("Test query")]
    public string ExecuteQueryPostImportActionTestQueryButtonText { get; set; }
    #endregion

    #region ExecuteQueryPostImportActionTheExectionCompletedSuccessfullyMessage
    /// <summary>
    /// Success and error outcomes of a query execution use this message and the next.
    /// </summary>
    [LanguageItem("The execution completed successfully.")]
    public string ExecuteQueryPostImportActionTheExectionCompletedSuccessfullyMessage { get; set; }
    #endregion
    #region ExecuteQueryPostImportActionTheExectionCompletedWithAnErrorMessage
    [LanguageItem("The execution completed with an error.")]
    public string ExecuteQueryPostImportActionTheExectionCompletedWithAnErrorMessage { get; set; }
    #endregion
    #region ExecuteQueryPostImportActionTheExecutionWouldAffectXRecordsMessage
    /// <summary>
    /// Reports how many records a test would touch, in contrast to the next message, which reports
    /// the records actually affected; both take the count as {0}.
    /// </summary>
    [LanguageItem("The execution would affect {0} record(s).")]
    public string ExecuteQueryPostImportActionTheExecutionWouldAffectXRecordsMessage { get; set; }
    #endregion
    #region ExecuteQueryPostImportActionTheExecutionAffectedXRecordsMessage
    [LanguageItem("The exection affected {0} record(s).")]
    public string ExecuteQueryPostImportActionTheExecutionAffectedXRecordsMessage { get; set; }
    #endregion


  }
}

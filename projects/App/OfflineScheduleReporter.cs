/*
 * Builds a report for one offline schedule run and delivers it through each profile linked to the
 * schedule. SendScheduleReport loads the schedule and its profiles, and ReportExecution picks a
 * channel by the profile's settings type: an XML file written to disk, or an email. If no profile
 * report finishes and the run did not succeed, a central report goes through SystemClient instead.
 * Every channel shares one subject and body, built from the language strings and the JSON
 * execution result. Failures are logged rather than thrown, so callers never see an exception.
 */
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.Profile;
using galvotor.Common.Objects.Scheduling;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Common.Profile.Tools;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Library.Converters;
using galvotor.Library.Language;
using galvotor.Library.Logging;
using galvotor.Library.Messages;
using galvotor.OffSite.Application.Scheduler;
using System;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// Holds the service used to load schedules and profiles, and the language strings resolved once in
/// the constructor for every subject and body.
/// </summary>
internal class OfflineScheduleReporter
{
    private readonly IAccountService accountServie;
    private readonly LanguageItems langItems;

    public OfflineScheduleReporter(IAccountService accountServie, string language)
    {
        this.accountServie = accountServie;
        this.langItems = LanguageManager.Language<LanguageItems>(language);
    }

    /// <summary>
    /// The flag becomes true once any profile report returns without throwing. For example, with
    /// two profiles where one throws and one succeeds, no central report is sent. With zero
    /// profiles and a failed run, the central report is sent. With zero profiles and a successful
    /// run, nothing is sent.
    /// </summary>
    public void SendScheduleReport(OfflineScheduleExecution execution)
    {
        // Send email / notification

        try
        {
            // The schedule's id doubles as the context id for the profile lookup.
            var schedule = accountServie.AccountDatabase.Session().GetTable<OfflineSchedule>().GetById(execution.ScheduleId);
            var profiles = accountServie.ScheduleProfileService.GetProfilesForContextId(execution.ScheduleId);
            bool sendViaCentralizedMethod = false;
            foreach (var profile in profiles)
            {
                // Each profile has its own try, so one failing channel does not stop the others.
                try
                {
                    this.ReportExecution(execution, schedule, profile);
                    sendViaCentralizedMethod = true;
                }
                catch (Exception ex)
                {
                    Logger.Instance.Error("Could not report execution for profile " + profile.ProfileId + " of type " + profile?.ProfileObjectType?.GetType().Name + "", ex);
                }
            }

            // If no profile reported a failed execution then use the central email
            if (!sendViaCentralizedMethod && !IsSuccess(execution))
                this.ReportExecutionCentralized(execution, schedule);
        }
        catch (Exception ex)
        {
            Logger.Instance.Error("Error sending schedule report", ex);
        }
    }
    /// <summary>
    /// IsAssignableFrom also accepts subclasses, and disk is checked first, so a type matching both
    /// goes to disk. An unknown type is only logged and returns normally, so SendScheduleReport
    /// still counts it as reported.
    /// </summary>
    private void ReportExecution(OfflineScheduleExecution execution, OfflineSchedule schedule, ProfileWrapper profile)
    {
        var profileObjectType = profile.ProfileObjectType;
        if (typeof(DiskTransferSettings).IsAssignableFrom(profileObjectType))
        {
            var settings = profile.ProfileObject as DiskTransferSettings;

            this.ReportExecution(execution, schedule, settings);
        }
        else if (typeof(SMTPTransferSettings).IsAssignableFrom(profileObjectType))
        {
            var settings = profile.ProfileObject as SMTPTransferSettings;

            this.ReportExecution(execution, schedule, settings);
        }
        else
        {
            Logger.Instance.Error("Don't know how to report to profile for type " + profileObjectType.FullName);
        }
    }
    /// <summary>
    /// Subject and Body are set on the JSON copy rather than on emailSettings, so the profile's own
    /// settings object keeps its values.
    /// </summary>
    private void ReportExecution(OfflineScheduleExecution execution, OfflineSchedule schedule, SMTPTransferSettings emailSettings)
    {
        Logger.Instance.Debug("Creating Email Settings Copy");
        SMTPTransferSettings settingsCopy = JsonConverter.JsonCopy<SMTPTransferSettings>(emailSettings);
        Logger.Instance.Debug("Readying Subject");
        settingsCopy.Subject = this.GetReportSubject(execution, schedule);
        Logger.Instance.Debug("Readying Body");
        settingsCopy.Body = this.GetReportBody(execution, schedule);
        Logger.Instance.Debug("Sending Message");
        SmtpMailer.Send(settingsCopy);
        Logger.Instance.Debug("Message Send Function Ended");
    }
    /// <summary>
    /// When the service is not online, nothing is sent and nothing is logged. Guid.Parse throws on
    /// a malformed UserId or AccountId, and the outer catch in SendScheduleReport logs that.
    /// </summary>
    private void ReportExecutionCentralized(OfflineScheduleExecution execution, OfflineSchedule schedule)
    {
        SystemClient systemClient = new SystemClient();
        if (systemClient.IsServiceOnline())
        {
            Logger.Instance.Debug("Sending Email To Centralized Method");
            var subject = this.GetReportSubject(execution, schedule);
            Logger.Instance.Debug("Prepared Subject");
            var body = this.GetReportBody(execution, schedule);
            Logger.Instance.Debug("Prepared Body");
            Logger.Instance.Debug("Sending Report");
            systemClient.SendCollectorSchedulerReport(Guid.Parse(schedule.UserId), Guid.Parse(schedule.AccountId), subject, body);
        }
    }
    /// <summary>
    /// The body comes from the JSON in execution.ExecutionResult. If that yields null, the body is
    /// only the no-tasks line. For example, error "X" with zero tasks gives the formatted error
    /// line, a blank line, then the no-tasks line.
    /// </summary>
    private string GetReportBody(OfflineScheduleExecution execution, OfflineSchedule schedule)
    {
        ScheduleExecutionResult executionResult;
        StringBuilder sb = new StringBuilder();
        executionResult = JsonConverter.DeserializeObject<ScheduleExecutionResult>(execution.ExecutionResult);
        if (!string.IsNullOrEmpty(executionResult?.ErrorMessage))
        {
            string errorMessage = executionResult?.ErrorMessage;
            Logger.Instance.Debug("Was Given Error");
            sb.AppendLine(string.Format(this.langItems.ScheduleReportErrorMessage, errorMessage));
            sb.AppendLine();
        }
        // ExecutedTasks is read without a null check once the result itself is non-null.
        if (executionResult != null && executionResult.ExecutedTasks.Count > 0)
        {
            sb.AppendLine(this.langItems.ScheduleReportTasksExecuted);
            foreach (var task in executionResult.ExecutedTasks)
            {
                this.AddTaskResult(sb, task);
            }
        }
        else
        {
            sb.AppendLine(this.langItems.ScheduleReportNoTasksExecuted);
        }
        return sb.ToString();
    }
    /// <summary>
    /// Appends the task heading, then a tab-indented info section and error section, each with
    /// double-tab "- " bullets. A section with a null or empty list is left out entirely. A null
    /// taskResult still adds a heading, with a null name.
    /// </summary>
    private void AddTaskResult(StringBuilder sb, ScheduleTaskResult taskResult)
    {
        var taskName = taskResult?.TaskName;
        sb.AppendLine(string.Format(this.langItems.ScheduleReportTaskHeading, taskName));
        var informationList = taskResult?.Result?.InformationList;
        if (informationList != null && informationList.Count > 0)
        {
            sb.Append("\t");
            sb.AppendLine(this.langItems.ScheduleReportTaskInfoHeading);
            foreach (var info in informationList)
            {
                sb.Append("\t\t- ");
                sb.AppendLine(info.Text);
            }
        }

        var errorList = taskResult?.Result?.ErrorList;
        if (errorList != null && errorList.Count > 0)
        {
            sb.Append("\t");
            sb.AppendLine(this.langItems.ScheduleReportTaskErrorHeading);
            foreach (var error in errorList)
            {
                sb.Append("\t\t- ");
                sb.AppendLine(error.Text);
            }
        }
    }
    /// <summary>
    /// The template gets the schedule name as its first argument, then " on " and the machine name
    /// are appended. For example, a template "Schedule {0} failed", the name "Nightly" and the
    /// machine "SRV1" give "Schedule Nightly failed on SRV1".
    /// </summary>
    private string GetReportSubject(OfflineScheduleExecution execution, OfflineSchedule schedule)
    {
        string subjectReport;
        if (IsSuccess(execution))
        {
            subjectReport = this.langItems.ScheduleReportSubjectSuccess;
        }
        else
        {
            subjectReport = this.langItems.ScheduleReportSubjectFail;
        }

        Logger.Instance.Debug("Got schedule:");
        Logger.Instance.Debug(nameof(schedule));
        Logger.Instance.Debug(subjectReport);
        Logger.Instance.Debug("Got schedule name:");
        Logger.Instance.Debug(schedule.Name);
        Logger.Instance.Debug("Got machin name:");
        Logger.Instance.Debug(Environment.MachineName);
        return string.Format(subjectReport, schedule.Name) + " on " + Environment.MachineName + "";
    }
    /// <summary>
    /// Writes a ScheduleReport root holding OfflineSchedule (Identifier, Name), Execution (Success
    /// or Failed) and Content (Subject, Body).
    /// </summary>
    private void ReportExecution(OfflineScheduleExecution execution, OfflineSchedule schedule, DiskTransferSettings diskSettings)
    {
        XmlDocument reportXml = new XmlDocument();
        XmlElement root = reportXml.CreateElement("ScheduleReport");
        reportXml.AppendChild(root);

        XmlElement scheduleReport = AppendXmlChildElement(root, "OfflineSchedule");

        AppendXmlElement(scheduleReport, "Identifier", execution.ScheduleId);
        AppendXmlElement(scheduleReport, "Name", schedule.Name);

        bool isSuccess = IsSuccess(execution);

        AppendXmlElement(root, "Execution", isSuccess ? "Success" : "Failed");
        XmlElement contentReport = AppendXmlChildElement(root, "Content");

        AppendXmlElement(contentReport, "Subject", GetReportSubject(execution, schedule));
        AppendXmlElement(contentReport, "Body", GetReportBody(execution, schedule));

        // Rewinding to position 0 lets DiskWriter read the saved XML from its start. The file name
        // uses local time down to hundredths of a second.
        using (MemoryStream stream = new MemoryStream())
        {
            reportXml.Save(stream);
            stream.Flush();
            stream.Position = 0;
            DiskWriter.WriteFile(diskSettings, "Schedule_Report_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmssff") + ".xml", stream);
        }
    }
    /// <summary>
    /// A completed run and one that triggered no tasks count as success. Every other status gets
    /// the fail subject, the "Failed" XML value, and may trigger the central report.
    /// </summary>
    private static bool IsSuccess(OfflineScheduleExecution execution)
    {
        return execution.ExecutionStatus == ScheduleExecutionStatusEnum.COMPLETED
            || execution.ExecutionStatus == ScheduleExecutionStatusEnum.Success_NoTasksTriggered;
    }
    /// <summary>
    /// The element is created by the parent's own document, because XmlDocument will not append a
    /// node that belongs to a different document.
    /// </summary>
    private static XmlElement AppendXmlChildElement(XmlElement parent, string localName)
    {
        var child = parent.OwnerDocument.CreateElement(localName);
        parent.AppendChild(child);
        return child;
    }
    /// <summary>
    /// A text node is used so characters such as &lt; or &amp; in the subject or body are escaped
    /// on save and the file stays well-formed.
    /// </summary>
    private static XmlElement AppendXmlElement(XmlElement parent, string localName, string innerText)
    {
        var child = AppendXmlChildElement(parent, localName);

        var data = parent.OwnerDocument.CreateTextNode(innerText);
        child.AppendChild(data);
        return child;
    }
}

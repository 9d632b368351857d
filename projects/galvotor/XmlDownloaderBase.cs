/*
 * Provides the shared state and pacing helpers for the XML generic downloaders. Configure must run
 * before WaitBetweenRequests, since it stores the definition source that method reads, and it
 * creates a rate gate only when rate limiting is enabled. Derived classes set fileName,
 * fileSequence and results while downloading. They call ReportAction, WaitBetweenRequests and
 * WaitForRateGate around each request.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using galvotor.Library.BaseObjects;
using galvotor.Library.CallLimiters;
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.Logging;

internal abstract class XmlDownloaderBase
{
    protected bool alreadyProcessed;
    protected int fileSequence;
    private IDefinitionSource definitionSource;
    protected IEnumerator<string> results;
    protected RateGate rateGate;
    protected string fileName = string.Empty;

    public abstract Type GetDefinitionType();

    public abstract bool Download(IDefinitionSource source);

    internal void Configure(IDefinitionSource source)
    {
        definitionSource = source;

        if (source.GetConnectionObject().RateLimitter_Enabled == true)
        {
            TimeSpan timeSpan;
            // Any unit other than Second, including Minute, gives a one-minute window. For
            // example, 10 occurrences with unit Second build a gate over a one-second window.
            switch (source.GetConnectionObject().RateLimitter_TimeSpanUnit)
            {
                case XmlGenericConnectionObject.TimeSpanUnitEnum.Minute:
                    timeSpan = TimeSpan.FromMinutes(1);
                    break;
                case XmlGenericConnectionObject.TimeSpanUnitEnum.Second:
                    timeSpan = TimeSpan.FromSeconds(1);
                    break;
                default:
                    timeSpan = TimeSpan.FromMinutes(1);
                    break;
            }

            // Enabled limiting without an occurrence count is rejected rather than defaulted.
            if (source.GetConnectionObject().RateLimitter_Occurences == null)
            {
                throw new Exception(StringResources.GetString(-373315685));
            }

            rateGate = new RateGate(source.GetConnectionObject().RateLimitter_Occurences.Value, timeSpan);
        }
    }

    public string GetFileName()
    {
        return fileName;
    }

    public void ReportAction(string action)
    {
        Logger.Instance.Debug(action ?? string.Empty);
        ManageProgress.SetCurrentAction(action ?? string.Empty);
    }

    /// <summary>
    /// Without a configured gate this returns immediately and logs nothing.
    /// </summary>
    public void WaitForRateGate(string action)
    {
        if (rateGate != null)
        {
            Logger.Instance.Debug(StringResources.GetString(-373315762) + action);
            ManageProgress.SetCurrentAction(StringResources.GetString(-373315716) + action);
            rateGate.WaitToProceed();
        }
    }

    public void WaitBetweenRequests(string action)
    {
        // Zero turns the pause off; any other value sleeps the current thread for that many
        // milliseconds.
        if (definitionSource.GetConnectionObject().MilliSecondsToWaitBetweenRequests != 0)
        {
            Logger.Instance.Debug(StringResources.GetString(-373315762) + action);
            ManageProgress.SetCurrentAction(StringResources.GetString(-373315716) + action);
            Thread.Sleep(definitionSource.GetConnectionObject().MilliSecondsToWaitBetweenRequests);
        }
    }
}

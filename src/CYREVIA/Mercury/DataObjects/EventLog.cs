/*
 * Keeps an in-memory list of timestamped event messages and, when enabled, also writes them to the
 * Windows event log. Settings come from the default environment configuration in the constructor;
 * Log then filters each message by the level thresholds and appends it to the list, and
 * GetLogFormatted returns the list as text with one event per line.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects
{
    public class EventLog
    {

        private string gAuditUser;
        private string gFileName;
        private string gFilePath;
        private string gEventViewerSource;
        private EventLogLevel gLevel;
        private bool gEventViewerEnabled;
        private EventLogLevel gEventViewerLogLevel;

        /// <summary>
        /// Initialized here so Events and Log never see a null list; Events hands out this same
        /// list object.
        /// </summary>
        private IList<string> gEvents  = new List<string>();
        
        /// <summary>
        /// Order matters: Error is 0, MethodStartEndAudit 1 and MethodProcessInfo 2, and Log keeps
        /// a message when its level is at or below a threshold, so a higher threshold lets more
        /// through.
        /// </summary>
        public enum EventLogLevel
        {
            Error,
            MethodStartEndAudit,
            MethodProcessInfo
        }

        /// <summary>
        /// constructor
        /// </summary>
        public EventLog()
        {
            // A null EventLog section is skipped and any exception while reading is swallowed,
            // leaving properties not yet set at their defaults: Level and EventViewerLogLevel
            // Error, EventViewerEnabled false, strings null.
            try
            {
                if (Base.Environment.DefaultEnvironmentConfiguration.EventLog != null)
                {
                    EventViewerEnabled = Base.Environment.DefaultEnvironmentConfiguration.EventLog.EventViewerEnabled;
                    EventViewerLogLevel = Base.Environment.DefaultEnvironmentConfiguration.EventLog.EventViewerLogLevel; 
                    EventViewerSource = Base.Environment.DefaultEnvironmentConfiguration.EventLog.EventViewerSource; 
                    AuditUser = Base.Environment.DefaultEnvironmentConfiguration.EventLog.AuditUser;
                    Level = Base.Environment.DefaultEnvironmentConfiguration.EventLog.Level; 
                    FileName = Base.Environment.DefaultEnvironmentConfiguration.EventLog.FileName; 
                    FilePath = Base.Environment.DefaultEnvironmentConfiguration.EventLog.FilePath;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// AuditUser
        /// </summary>
        public string AuditUser
        {
            get { return gAuditUser; }
            set { gAuditUser = value; }
        }

        /// <summary>
        /// FileName
        /// </summary>
        public string FileName
        {
            get { return gFileName; }
            set { gFileName = value; }
        }

        /// <summary>
        /// FilePath
        /// </summary>
        public string FilePath
        {
            get { return gFilePath; }
            set { gFilePath = value; }
        }

        public string EventViewerSource
        {
            get { return gEventViewerSource; }
            set { gEventViewerSource = value; }
        }

        /// <summary>
        /// Level
        /// </summary>
        public EventLogLevel Level
        {
            get { return gLevel; }
            set { gLevel = value; }
        }

        /// <summary>
        /// Events
        /// </summary>
        public IList<string> Events
        {
            get { return gEvents; }
        }

        /// <summary>
        /// EventViewerEnabled
        /// </summary>
        public bool EventViewerEnabled
        {
            get { return gEventViewerEnabled; }
            set { gEventViewerEnabled = value; }
        }

        public EventLogLevel EventViewerLogLevel
        {
            get { return gEventViewerLogLevel; }
            set { gEventViewerLogLevel = value; }
        }

        /// <summary>
        /// Log
        /// </summary>
        /// <param name="pEventMessage"></param>
        /// <param name="pLevel"></param>
        /// <returns>void</returns>
        /// <remarks>Gera um evento na coleção de eventos</remarks>
        public void Log(EventLogLevel pLevel, string pEventMessage)
        {
            // Example: with Level MethodStartEndAudit, Error and MethodStartEndAudit messages are
            // kept and MethodProcessInfo is dropped before either output.
            if (pLevel <= Level)
            {
                if (EventViewerEnabled)
                {
                    // The event-log write is nested in the Level check, so a message must pass
                    // both Level and EventViewerLogLevel to be written there; Error maps to an
                    // Error entry and both other levels to Information.
                    if (pLevel <= EventViewerLogLevel)
                    {
                        if (pLevel == EventLogLevel.Error)
                            System.Diagnostics.EventLog.WriteEntry(EventViewerSource, pEventMessage, System.Diagnostics.EventLogEntryType.Error);
                        else
                            System.Diagnostics.EventLog.WriteEntry(EventViewerSource, pEventMessage, System.Diagnostics.EventLogEntryType.Information);
                    }
            }
                // Uses the 24-hour "HH", so 14:05 is stored as 14:05:00.
                // DateTime.Now is read once, so the date and time parts come from the same instant.
                gEvents.Add(System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " - " + pEventMessage);
            }

        }

        public void PersistEvents()
        {
        }

        /// <summary>
        /// GetLogFormatted
        /// </summary>
        /// <returns>String</returns>
        public string GetLogFormatted()
        {
            System.Text.StringBuilder returnMsg = new System.Text.StringBuilder();
            try
            {
                foreach (string strEvent in gEvents)
                {
                    // AppendLine puts each event on its own line, so the text ends with a line
                    // break when there is at least one event; an empty list gives an empty string.
                    returnMsg.AppendLine(strEvent);
                }

              

            }
            catch (System.Exception)
            {
                // On an exception the fixed error text is appended after whatever events were
                // already added.
                returnMsg.Append("Erro ao retornar log");
            }
            return returnMsg.ToString();
        }

        public void Save()
        {
        }

    }







}

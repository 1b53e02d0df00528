/*
 * Holds an event log and connection info for business rules: the log is created on first read when
 * none was assigned, while ConnInfo stays null until a caller sets it.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects
{
    public class BusinessRuleBase
    {
        private EventLog pEventLog;
        public EventLog LogEvent
        {
            get
            {
                if (pEventLog == null)
                    pEventLog = new EventLog();
                return pEventLog;
            }
            set { pEventLog = value; }
        }
        private ConnectionInfo pConnInfo;
        public ConnectionInfo ConnInfo
        {
            get { return pConnInfo; }
            set { pConnInfo = value; }
        }

    }
}

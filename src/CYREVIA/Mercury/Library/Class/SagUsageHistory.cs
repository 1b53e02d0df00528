/*
 * Log records usage by inserting one SAGUSAGEHISTORY row per call with only SUH_PRV_ID set, so two
 * calls with the same id write two rows.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class {
    public class SagUsageHistory {
        #region publicos
        public static void Log(decimal pPRV_ID) {
            InsertCommand Cmd = new InsertCommand("SAGUSAGEHISTORY");
            Cmd.Fields.Add("SUH_PRV_ID", pPRV_ID);
            Cmd.Execute(DataBase.Instance.CreateDatabase());
        }
        #endregion

        public SagUsageHistory() {
            ;
        }
    }
}

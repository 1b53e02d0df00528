/*
 * Describes the columns of the RechargeInfoXUsagePlanApp table as static DataField objects, each
 * built once from a column name and a DataFieldType when the class is first used. Callers read the
 * table name, alias, key name and single columns through read-only properties. They get whole-row
 * and primary-key column sets from TableFields and PKFields, which return the same list instances
 * on every call.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class RechargeInfoXUsagePlanAppTd
    {
        #region Private Variables

        private static DataField gRIUPAPP_ID = new DataField("RIUPAPP_ID", DataFieldType.Number);
        private static DataField gRI_ID = new DataField("RI_ID", DataFieldType.Number);
        private static DataField gUPAPP_ID = new DataField("UPAPP_ID", DataFieldType.Number);
        private static DataField gUPCMT_ID_LASTCLOSUREPROCESS = new DataField("UPCMT_ID_LASTCLOSUREPROCESS", DataFieldType.Number);
        private static DataField gRIUPAPP_LASTCLOSUREPROCESS = new DataField("RIUPAPP_LASTCLOSUREPROCESS", DataFieldType.Date);
        private static DataField gRIUPAPP_NEXTCLOSUREPROCESS = new DataField("RIUPAPP_NEXTCLOSUREPROCESS", DataFieldType.Date);
        private static DataField gUPBMT_ID = new DataField("UPBMT_ID", DataFieldType.Number);
        private static DataField gRIUPAPP_REGDATE = new DataField("RIUPAPP_REGDATE", DataFieldType.Date);
        private static DataField gRIUPAPP_REGUSER = new DataField("RIUPAPP_REGUSER", DataFieldType.Varchar);
        private static DataField gRIUPAPP_STATUS = new DataField("RIUPAPP_STATUS", DataFieldType.Varchar);

        /// <summary>
        /// Static initializers run in textual order, so this list must stay below every DataField
        /// it names; moved above them, it would hold null entries. It places RIUPAPP_STATUS before
        /// REGDATE and REGUSER, unlike the declarations, and any code iterating TableFields sees
        /// this order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() { gRIUPAPP_ID, gRI_ID, gUPAPP_ID, gUPCMT_ID_LASTCLOSUREPROCESS, gRIUPAPP_LASTCLOSUREPROCESS, gRIUPAPP_NEXTCLOSUREPROCESS, gUPBMT_ID, gRIUPAPP_STATUS, gRIUPAPP_REGDATE, gRIUPAPP_REGUSER };

        /// <summary>
        /// The key is the single column RIUPAPP_ID; readonly fixes only the reference, so the list
        /// contents can still be changed.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gRIUPAPP_ID };

        #endregion

        #region Public Properties

        public static string TableName { get { return "RechargeInfoXUsagePlanApp"; } }

        public static string TableAlias { get { return "RIUPAPP"; } }

        /// <summary>
        /// Returns the same text as the key column name, RIUPAPP_ID.
        /// </summary>
        public static string SequenceName { get { return "RIUPAPP_ID"; } }

        //Public field names
        public static DataField _RIUPAPP_ID { get { return gRIUPAPP_ID; } }
        public static DataField _RI_ID { get { return gRI_ID; } }
        public static DataField _UPAPP_ID { get { return gUPAPP_ID; } }
        public static DataField _UPCMT_ID_LASTCLOSUREPROCESS { get { return gUPCMT_ID_LASTCLOSUREPROCESS; } }
        public static DataField _RIUPAPP_LASTCLOSUREPROCESS { get { return gRIUPAPP_LASTCLOSUREPROCESS; } }
        public static DataField _RIUPAPP_NEXTCLOSUREPROCESS { get { return gRIUPAPP_NEXTCLOSUREPROCESS; } }
        public static DataField _UPBMT_ID { get { return gUPBMT_ID; } }
        public static DataField _RIUPAPP_REGDATE { get { return gRIUPAPP_REGDATE; } }
        public static DataField _RIUPAPP_REGUSER { get { return gRIUPAPP_REGUSER; } }
        public static DataField _RIUPAPP_STATUS { get { return gRIUPAPP_STATUS; } }

        /// <summary>
        /// Returns the shared gTableFields instance, so an Add or Remove by one caller is seen by
        /// every later caller.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }

        public static List<DataField> PKFields { get { return _PKFields; } }

        #endregion

        #region Enums

        /// <summary>
        /// Members take char constants as their values, so (char)Status.Active is 'A' and
        /// (int)Status.Inactive is 73; the underlying type stays int.
        /// </summary>
        public enum Status { Active = 'A', Inactive = 'I' };

        #endregion
    }
}

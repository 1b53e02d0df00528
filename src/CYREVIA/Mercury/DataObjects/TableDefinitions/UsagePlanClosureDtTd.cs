/*
 * Describes the UsagePlanClosureDt table as static metadata: the name, the UPCDT alias and
 * sequence, twenty-one column descriptors, a nineteen-entry column list and the key list. Each
 * column is a private static DataField built once and exposed unchanged through a property. The
 * two usage-date bound fields exist only as properties and are absent from TableFields. A detail
 * row stores copies of user and card data, such as name, e-mail and card number, next to their
 * ids. The class only returns these fixed values.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Static description of the UsagePlanClosureDt table, which holds per-usage detail rows of a
    /// closure linked through UPCMT_ID.
    /// </summary>
    public static class UsagePlanClosureDtTd
    {
        #region Table Definition

        #region Table Name
        public static string TableName
        {
            get { return "UsagePlanClosureDt"; }
        }
        #endregion

        #region Table Alias
        /// <summary>
        /// UPCDT prefixes this table's own columns. UPCMT_ID, USR_ID, ISS_ID, CD_ID and CRD_SNR
        /// keep names that are shared with other tables.
        /// </summary>
        public static string TableAlias
        {
            get { return "UPCDT"; }
        }
        #endregion

        #region Table Sequence
        /// <summary>
        /// The sequence name equals the key column name UPCDT_ID.
        /// </summary>
        public static string SequenceName
        {
            get { return "UPCDT_ID"; }
        }
        #endregion

        #region Table Fields
        private static DataField gUPCDT_ID = new DataField("UPCDT_ID", (byte) DataFieldType.Integer);
        /// <summary>
        /// The same column name, UPCMT_ID, appears in UsagePlanBillClosure, but that class declares
        /// its own DataField object for it.
        /// </summary>
        private static DataField gUPCMT_ID = new DataField("UPCMT_ID", (byte) DataFieldType.Integer);
        private static DataField gUSR_ID = new DataField("USR_ID", (byte) DataFieldType.Integer);
        /// <summary>
        /// The user's name and e-mail are kept as String columns on the detail row itself, next to
        /// USR_ID.
        /// </summary>
        private static DataField gUPCDT_USRNAME = new DataField("UPCDT_USRNAME", (byte) DataFieldType.String);
        private static DataField gUPCDT_USREMAIL = new DataField("UPCDT_USREMAIL", (byte)DataFieldType.String);
        /// <summary>
        /// ISS_ID, CD_ID and CRD_SNR are Integer ids. UsagePlanXApplication also declares an ISS_ID
        /// column under the same name.
        /// </summary>
        private static DataField gISS_ID = new DataField("ISS_ID", (byte)DataFieldType.Integer);
        private static DataField gCD_ID = new DataField("CD_ID", (byte)DataFieldType.Integer);
        private static DataField gCRD_SNR = new DataField("CRD_SNR", (byte)DataFieldType.Integer);
        /// <summary>
        /// The card number is typed String, unlike the numeric CRD_SNR above.
        /// </summary>
        private static DataField gUPCDT_CARDNUMBER = new DataField("UPCDT_CARDNUMBER", (byte) DataFieldType.String);
        /// <summary>
        /// USAGEDATE is the only usage date that TableFields carries; the INI and FIM fields below
        /// share its DateTime type.
        /// </summary>
        private static DataField gUPCDT_USAGEDATE = new DataField("UPCDT_USAGEDATE", (byte) DataFieldType.DateTime);
        /// <summary>
        /// The INI and FIM bounds are not in TableFields.
        /// </summary>
        private static DataField gUPCDT_USAGEDATE_INI = new DataField("UPCDT_USAGEDATE_INI", (byte)DataFieldType.DateTime);
        private static DataField gUPCDT_USAGEDATE_FIM = new DataField("UPCDT_USAGEDATE_FIM", (byte)DataFieldType.DateTime);
        /// <summary>
        /// LINEDESC, LDDESC and BONUSDESC are three separate String description columns stored with
        /// each row.
        /// </summary>
        private static DataField gUPCDT_LINEDESC = new DataField("UPCDT_LINEDESC", (byte) DataFieldType.String);
        private static DataField gUPCDT_LDDESC = new DataField("UPCDT_LDDESC", (byte)DataFieldType.String);
        private static DataField gUPCDT_BONUSDESC = new DataField("UPCDT_BONUSDESC", (byte)DataFieldType.String);
        private static DataField gUPCDT_FAREVALUE = new DataField("UPCDT_FAREVALUE", (byte) DataFieldType.Integer);
        /// <summary>
        /// FAREVALUE and FAREVALUEWITHBONUS are both integers. Nothing in this class ties the
        /// bonus-adjusted value to the base fare.
        /// </summary>
        private static DataField gUPCDT_FAREVALUEWITHBONUS = new DataField("UPCDT_FAREVALUEWITHBONUS", (byte) DataFieldType.Integer);
        /// <summary>
        /// TOTALAPPBONUSDESC is a String, not a number, even though it sits next to the two Integer
        /// fare values.
        /// </summary>
        private static DataField gUPCDT_TOTALAPPBONUSDESC = new DataField("UPCDT_TOTALAPPBONUSDESC", (byte) DataFieldType.String);
        /// <summary>
        /// REGDATE, REGUSER and STATUS close both the declarations and TableFields, in the same
        /// order.
        /// </summary>
        private static DataField gUPCDT_REGDATE = new DataField("UPCDT_REGDATE", (byte) DataFieldType.DateTime);
        private static DataField gUPCDT_REGUSER = new DataField("UPCDT_REGUSER", (byte) DataFieldType.String);
        private static DataField gUPCDT_STATUS = new DataField("UPCDT_STATUS", (byte) DataFieldType.String);

        /// <summary>
        /// Each property returns the stored static instance, so reference comparisons with entries
        /// of TableFields match.
        /// </summary>
        public static DataField _UPCDT_ID
        {
            get { return gUPCDT_ID; }
        }

        public static DataField _UPCMT_ID
        {
            get { return gUPCMT_ID; }
        }

        public static DataField _USR_ID
        {
            get { return gUSR_ID; }
        }

        public static DataField _UPCDT_USRNAME
        {
            get { return gUPCDT_USRNAME; }
        }

        public static DataField _UPCDT_USREMAIL
        {
            get { return gUPCDT_USREMAIL; }
        }

        public static DataField _ISS_ID
        {
            get { return gISS_ID; }
        }

        public static DataField _CD_ID {
            get { return gCD_ID; }
        }

        public static DataField _CRD_SNR
        {
            get { return gCRD_SNR; }
        }

        public static DataField _UPCDT_CARDNUMBER
        {
            get { return gUPCDT_CARDNUMBER; }
        }

        public static DataField _UPCDT_USAGEDATE
        {
            get { return gUPCDT_USAGEDATE; }
        }

        /// <summary>
        /// Exposes a field that TableFields never includes, as does the FIM property below.
        /// </summary>
        public static DataField _UPCDT_USAGEDATE_INI
        {
            get { return gUPCDT_USAGEDATE_INI; }
        }

        public static DataField _UPCDT_USAGEDATE_FIM
        {
            get { return gUPCDT_USAGEDATE_FIM; }
        }

        public static DataField _UPCDT_LINEDESC
        {
            get { return gUPCDT_LINEDESC; }
        }

        public static DataField _UPCDT_LDDESC
        {
            get { return gUPCDT_LDDESC; }
        }

        public static DataField _UPCDT_BONUSDESC
        {
            get { return gUPCDT_BONUSDESC; }
        }

        public static DataField _UPCDT_FAREVALUE
        {
            get { return gUPCDT_FAREVALUE; }
        }

        public static DataField _UPCDT_FAREVALUEWITHBONUS
        {
            get { return gUPCDT_FAREVALUEWITHBONUS; }
        }

        public static DataField _UPCDT_TOTALAPPBONUSDESC
        {
            get { return gUPCDT_TOTALAPPBONUSDESC; }
        }

        public static DataField _UPCDT_REGDATE
        {
            get { return gUPCDT_REGDATE; }
        }

        public static DataField _UPCDT_REGUSER
        {
            get { return gUPCDT_REGUSER; }
        }

        public static DataField _UPCDT_STATUS
        {
            get { return gUPCDT_STATUS; }
        }

        #endregion

        #region Table Field List
        /// <summary>
        /// This list has 19 entries, two fewer than the 21 fields declared above, because
        /// USAGEDATE_INI and USAGEDATE_FIM are missing.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
                                                     { gUPCDT_ID,
                                                       gUPCMT_ID,
                                                       gUSR_ID,
                                                       gUPCDT_USRNAME,
                                                       gUPCDT_USREMAIL,
                                                       gISS_ID,
                                                       gCD_ID,
                                                       gCRD_SNR,
                                                       gUPCDT_CARDNUMBER,
                                                       gUPCDT_USAGEDATE,
                                                       gUPCDT_LINEDESC,
                                                       gUPCDT_LDDESC,
                                                       gUPCDT_BONUSDESC,
                                                       gUPCDT_FAREVALUE,
                                                       gUPCDT_FAREVALUEWITHBONUS,
                                                       gUPCDT_TOTALAPPBONUSDESC,
                                                       gUPCDT_REGDATE,
                                                       gUPCDT_REGUSER,
                                                       gUPCDT_STATUS
                                                     };
        /// <summary>
        /// Returns the shared list built once. With INI and FIM left out, LINEDESC sits at index 10
        /// right after USAGEDATE at index 9, whereas in declaration order it would be at index 12.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }
        #endregion

        #region Table PK Field List
        /// <summary>
        /// The key list holds one entry, the gUPCDT_ID object also found at TableFields[0].
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
                                                    { gUPCDT_ID
                                                    };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        #endregion
        #endregion

        /// <summary>
        /// Same 'A'/'I' char-code convention: Active is 65 and Inactive is 73.
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// A char cast gives the stored 'A' or 'I'; ToString() would give the member name
            /// instead.
            /// </summary>
            Active = 'A',
            Inactive = 'I'
        }
    }
}

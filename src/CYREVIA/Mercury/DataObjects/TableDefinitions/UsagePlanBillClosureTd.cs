/*
 * Describes the UsagePlanBillClosure table as static metadata: its name, alias and sequence name,
 * one DataField per column, an ordered column list and a one-column key list. Each column is a
 * private static DataField, built once when the class is first touched. A matching public property
 * returns that same instance, so the objects inside TableFields and PKFields are identical to the
 * ones the properties return. Four date-bound fields exist only as properties and appear in
 * neither list. The class has no logic beyond handing out these fixed values.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Static description of the UsagePlanBillClosure table: name, alias, sequence, typed columns,
    /// column list, primary key and status codes.
    /// </summary>
    public static class UsagePlanBillClosureTd
    {
        #region Table Definition

        #region Table Name
        /// <summary>
        /// Returned as a literal, so every call yields the same physical table name.
        /// </summary>
        public static string TableName
        {
            get { return "UsagePlanBillClosure"; }
        }
        #endregion

        #region Table Alias
        /// <summary>
        /// UPBC is also the prefix of this table's own columns. USR_ID, AT_ID, USRADD_SEQNBR,
        /// UPBCB_ID and UPCMT_ID lack that prefix and keep the names they carry elsewhere.
        /// </summary>
        public static string TableAlias
        {
            get { return "UPBC"; }
        }
        #endregion

        #region Table Sequence
        public static string SequenceName
        {
            // Sequence name used to generate UPBC_ID values; it has the same text as the key
            // column.
            get { return "UPBC_ID"; }
        }
        #endregion

        #region Table Fields
        /// <summary>
        /// Every field pairs a column name with a DataFieldType value cast to byte, so the
        /// DataField constructor receives the type as a number, not as the enum.
        /// </summary>
        private static DataField gUPBC_ID = new DataField("UPBC_ID", (byte) DataFieldType.Integer);
        private static DataField gUSR_ID = new DataField("USR_ID", (byte) DataFieldType.Integer);
        private static DataField gAT_ID = new DataField("AT_ID", (byte) DataFieldType.Integer);
        private static DataField gUSRADD_SEQNBR = new DataField("USRADD_SEQNBR", (byte) DataFieldType.Integer);
        /// <summary>
        /// The four _VALUE columns are all typed Integer, and nothing in this class relates total,
        /// discount, summary and additional rate to one another.
        /// </summary>
        private static DataField gUPBC_TOTALVALUE = new DataField("UPBC_TOTALVALUE", (byte) DataFieldType.Integer);
        private static DataField gUPBC_DISCOUNTVALUE = new DataField("UPBC_DISCOUNTVALUE", (byte) DataFieldType.Integer);
        private static DataField gUPBC_SUMMARYVALUE = new DataField("UPBC_SUMMARYVALUE", (byte) DataFieldType.Integer);
        private static DataField gUPBC_ADDITIONALRATEVALUE = new DataField("UPBC_ADDITIONALRATEVALUE", (byte) DataFieldType.Integer);
        /// <summary>
        /// GENERATIONDATE and PAYLIMITDATE are the two DateTime columns that TableFields carries,
        /// apart from REGDATE.
        /// </summary>
        private static DataField gUPBC_GENERATIONDATE = new DataField("UPBC_GENERATIONDATE", (byte) DataFieldType.DateTime);
        private static DataField gUPBC_PAYLIMITDATE = new DataField("UPBC_PAYLIMITDATE", (byte) DataFieldType.DateTime);
        /// <summary>
        /// The _MIN and _MAX date fields are declared but left out of TableFields below, so
        /// anything built from that list never reads or writes them.
        /// </summary>
        private static DataField gUPBC_PAYLIMITDATE_MIN = new DataField("UPBC_PAYLIMITDATE_MIN", (byte) DataFieldType.DateTime);
        private static DataField gUPBC_PAYLIMITDATE_MAX = new DataField("UPBC_PAYLIMITDATE_MAX", (byte) DataFieldType.DateTime);
        /// <summary>
        /// Like the pay-limit bounds above, these generation-date bounds are not in TableFields.
        /// </summary>
        private static DataField gUPBC_GENERATIONDATE_MIN = new DataField("UPBC_GENERATIONDATE_MIN", (byte)DataFieldType.DateTime);
        private static DataField gUPBC_GENERATIONDATE_MAX = new DataField("UPBC_GENERATIONDATE_MAX", (byte)DataFieldType.DateTime);
        /// <summary>
        /// REGDATE, REGUSER and STATUS follow the same pattern found in every table of this folder.
        /// </summary>
        private static DataField gUPBC_REGDATE = new DataField("UPBC_REGDATE", (byte) DataFieldType.DateTime);
        private static DataField gUPBC_REGUSER = new DataField("UPBC_REGUSER", (byte) DataFieldType.String);
        /// <summary>
        /// STATUS is typed String, while the Status enum below holds char codes, so callers must
        /// convert between the letter and the enum value themselves.
        /// </summary>
        private static DataField gUPBC_STATUS = new DataField("UPBC_STATUS", (byte) DataFieldType.String);
        /// <summary>
        /// UPBCB_ID and UPCMT_ID use other tables' key names. UsagePlanClosureDt declares a column
        /// with the same UPCMT_ID name, but as a separate DataField object.
        /// </summary>
        private static DataField gUPBCB_ID = new DataField("UPBCB_ID", (byte) DataFieldType.Integer);
        private static DataField gUPCMT_ID = new DataField("UPCMT_ID", (byte) DataFieldType.Integer);
        /// <summary>
        /// Declared last among the fields, but TableFields places it right after UPBC_PAYLIMITDATE.
        /// </summary>
        private static DataField gUPBC_BILLETHTML = new DataField("UPBC_BILLETHTML", (byte) DataFieldType.String);

        /// <summary>
        /// Each property returns the stored static instance, never a new DataField. A reference
        /// comparison against an entry of TableFields or PKFields therefore matches.
        /// </summary>
        public static DataField _UPBC_ID
        {
            get { return gUPBC_ID; }
        }

        public static DataField _USR_ID
        {
            get { return gUSR_ID; }
        }

        public static DataField _AT_ID
        {
            get { return gAT_ID; }
        }

        public static DataField _USRADD_SEQNBR
        {
            get { return gUSRADD_SEQNBR; }
        }

        public static DataField _UPBC_TOTALVALUE
        {
            get { return gUPBC_TOTALVALUE; }
        }

        public static DataField _UPBC_DISCOUNTVALUE
        {
            get { return gUPBC_DISCOUNTVALUE; }
        }

        public static DataField _UPBC_SUMMARYVALUE
        {
            get { return gUPBC_SUMMARYVALUE; }
        }

        public static DataField _UPBC_ADDITIONALRATEVALUE
        {
            get { return gUPBC_ADDITIONALRATEVALUE; }
        }

        public static DataField _UPBC_GENERATIONDATE
        {
            get { return gUPBC_GENERATIONDATE; }
        }

        public static DataField _UPBC_PAYLIMITDATE
        {
            get { return gUPBC_PAYLIMITDATE; }
        }

        /// <summary>
        /// Exposes a field that no list in this class contains. Anything that works only from
        /// TableFields never sees this field or the other three bound fields.
        /// </summary>
        public static DataField _UPBC_PAYLIMITDATE_MIN
        {
            get { return gUPBC_PAYLIMITDATE_MIN; }
        }

        public static DataField _UPBC_PAYLIMITDATE_MAX
        {
            get { return gUPBC_PAYLIMITDATE_MAX; }
        }

        public static DataField _UPBC_GENERATIONDATE_MIN  {
            get { return gUPBC_GENERATIONDATE_MIN; }
        }

        public static DataField _UPBC_GENERATIONDATE_MAX {
            get { return gUPBC_GENERATIONDATE_MAX; }
        }

        public static DataField _UPBC_REGDATE
        {
            get { return gUPBC_REGDATE; }
        }

        public static DataField _UPBC_REGUSER
        {
            get { return gUPBC_REGUSER; }
        }

        public static DataField _UPBC_STATUS
        {
            get { return gUPBC_STATUS; }
        }

        public static DataField _UPBCB_ID
        {
            get { return gUPBCB_ID; }
        }

        public static DataField _UPCMT_ID
        {
            get { return gUPCMT_ID; }
        }

        public static DataField _UPBC_BILLETHTML
        {
            get { return gUPBC_BILLETHTML; }
        }

        #endregion

        #region Table Field List
        /// <summary>
        /// Order here differs from the declaration order above: BILLETHTML and STATUS come before
        /// REGDATE and REGUSER. Code that matches values by position must follow this list, not the
        /// declarations.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
                                                     { gUPBC_ID,
                                                       gUSR_ID,
                                                       gAT_ID,
                                                       gUSRADD_SEQNBR,
                                                       gUPBC_TOTALVALUE,
                                                       gUPBC_DISCOUNTVALUE,
                                                       gUPBC_SUMMARYVALUE,
                                                       gUPBC_ADDITIONALRATEVALUE,
                                                       gUPBC_GENERATIONDATE,
                                                       gUPBC_PAYLIMITDATE,
                                                       gUPBC_BILLETHTML,
                                                       gUPBC_STATUS,
                                                       gUPBC_REGDATE,
                                                       gUPBC_REGUSER,
                                                       gUPBCB_ID,
                                                       gUPCMT_ID
                                                     };
        /// <summary>
        /// Returns the shared list itself, not a copy. A change made through it is visible to every
        /// later caller, because the list is built only once.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }
        #endregion

        #region Table PK Field List
        /// <summary>
        /// The single-column key is UPBC_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
                                                    { gUPBC_ID
                                                    };
        /// <summary>
        /// Its single entry is the same gUPBC_ID object that sits at index 0 of TableFields.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        #endregion
        #endregion

        /// <summary>
        /// Each member's value is the code of a char literal, so Active is 65 and Inactive is 73;
        /// cast to char to get the stored letter.
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// (char)Status.Active gives 'A', but Status.Active.ToString() gives "Active", so the
            /// two conversions produce different strings for the STATUS column.
            /// </summary>
            Active = 'A',
            Inactive = 'I'
        }
    }
}

/*
 * Maps the RECHARGEINFOCORPUSER table as static DataFields, one per column, each paired with a
 * Number, Date or Varchar type. Public properties return the private fields. PKFields names
 * RICUSR_ID as the only key, and TableFields lists all twenty-nine columns in declaration order.
 * Both lists are built by static initializers that run in textual order, which is why they are
 * declared after every field they hold. No alias or sequence name is defined.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class RechargeInfoCorpUserTd
    {
      
        public static string TableName { get { return "RECHARGEINFOCORPUSER"; } }

        public static DataField _RICUSR_ID { get { return gRICUSR_ID; } }
        public static DataField _RI_ID { get { return gRI_ID; } }
        /// <summary>
        /// DT_ID1 and DT_ID2 are two separate Number columns, each with its own DataField.
        /// </summary>
        public static DataField _DT_ID1 { get { return gDT_ID1; } }
        public static DataField _DT_ID2 { get { return gDT_ID2; } }
        public static DataField _RICUSR_DATEACTIVE { get { return gRICUSR_DATEACTIVE; } }
        public static DataField _RICUSR_DATEINACTIVE { get { return gRICUSR_DATEINACTIVE; } }
        public static DataField _RICUSR_NAME { get { return gRICUSR_NAME; } }
        public static DataField _RICUSR_BIRTHDATE { get { return gRICUSR_BIRTHDATE; } }
        public static DataField _RICUSR_GENDER { get { return gRICUSR_GENDER; } }
        public static DataField _RICUSR_NAMEMOTHER { get { return gRICUSR_NAMEMOTHER; } }
        public static DataField _RICUSR_NAMEFATHER { get { return gRICUSR_NAMEFATHER; } }
        public static DataField _RICUSR_DOCNBR1 { get { return gRICUSR_DOCNBR1; } }
        public static DataField _RICUSR_DOCNBR2 { get { return gRICUSR_DOCNBR2; } }
        public static DataField _RICUSR_HRID { get { return gRICUSR_HRID; } }
        public static DataField _RICUSR_QTYPERDAY { get { return gRICUSR_QTYPERDAY; } }
        public static DataField _RICUSR_ADDRESS { get { return gRICUSR_ADDRESS; } }
        public static DataField _RICUSR_ADDNBR { get { return gRICUSR_ADDNBR; } }
        public static DataField _RICUSR_ADDCOMP { get { return gRICUSR_ADDCOMP; } }
        public static DataField _RICUSR_DISTRICT { get { return gRICUSR_DISTRICT; } }
        public static DataField _RICUSR_CITY { get { return gRICUSR_CITY; } }
        public static DataField _RICUSR_STATE { get { return gRICUSR_STATE; } }
        public static DataField _RICUSR_ZIP { get { return gRICUSR_ZIP; } }
        public static DataField _RICUSR_EMAIL { get { return gRICUSR_EMAIL; } }
        public static DataField _RICUSR_PHONEAREA { get { return gRICUSR_PHONEAREA; } }
        public static DataField _RICUSR_PHONENUMBER { get { return gRICUSR_PHONENUMBER; } }
        public static DataField _RICUSR_STATUSGENERATIONCARD { get { return gRICUSR_STATUSGENERATIONCARD; } }
        public static DataField _RICUSR_STATUS { get { return gRICUSR_STATUS; } }
        public static DataField _RICUSR_REGDATE { get { return gRICUSR_REGDATE; } }
        public static DataField _RICUSR_REGUSER { get { return gRICUSR_REGUSER; } }
        /// <summary>
        /// This is the key column: the only entry in PKFields and the first entry in TableFields.
        /// </summary>
        private static DataField gRICUSR_ID = new DataField("RICUSR_ID", DataFieldType.Number);
        private static DataField gRI_ID = new DataField("RI_ID", DataFieldType.Number);
        private static DataField gDT_ID1 = new DataField("DT_ID1", DataFieldType.Number);
        private static DataField gDT_ID2 = new DataField("DT_ID2", DataFieldType.Number);
        /// <summary>
        /// RICUSR_DATEACTIVE and RICUSR_DATEINACTIVE are independent Date fields, and nothing in
        /// this class relates one to the other.
        /// </summary>
        private static DataField gRICUSR_DATEACTIVE = new DataField("RICUSR_DATEACTIVE", DataFieldType.Date);
        private static DataField gRICUSR_DATEINACTIVE = new DataField("RICUSR_DATEINACTIVE", DataFieldType.Date);
        private static DataField gRICUSR_NAME = new DataField("RICUSR_NAME", DataFieldType.Varchar);
        private static DataField gRICUSR_BIRTHDATE = new DataField("RICUSR_BIRTHDATE", DataFieldType.Date);
        private static DataField gRICUSR_GENDER = new DataField("RICUSR_GENDER", DataFieldType.Varchar);
        /// <summary>
        /// The column name string matches the column exactly. Any text built from this field uses
        /// that name as is.
        /// </summary>
        private static DataField gRICUSR_NAMEMOTHER = new DataField("RICUSR_NAMEMOTHER", DataFieldType.Varchar);
        private static DataField gRICUSR_NAMEFATHER = new DataField("RICUSR_NAMEFATHER", DataFieldType.Varchar);
        /// <summary>
        /// Both document-number columns are typed as Varchar. Values bound through these
        /// fields are handled with the Varchar type.
        /// </summary>
        private static DataField gRICUSR_DOCNBR1 = new DataField("RICUSR_DOCNBR1", DataFieldType.Varchar);
        private static DataField gRICUSR_DOCNBR2 = new DataField("RICUSR_DOCNBR2", DataFieldType.Varchar);
        /// <summary>
        /// RICUSR_HRID and RICUSR_QTYPERDAY are typed Number, unlike the surrounding personal and
        /// address columns, which are Varchar or Date.
        /// </summary>
        private static DataField gRICUSR_HRID = new DataField("RICUSR_HRID", DataFieldType.Number);
        private static DataField gRICUSR_QTYPERDAY = new DataField("RICUSR_QTYPERDAY", DataFieldType.Number);
        private static DataField gRICUSR_ADDRESS = new DataField("RICUSR_ADDRESS", DataFieldType.Varchar);
        /// <summary>
        /// RICUSR_ADDNBR and RICUSR_ZIP are declared Varchar, while RICUSR_PHONEAREA below is
        /// Number. Changing one of these types changes how values bound through that field are
        /// handled.
        /// </summary>
        private static DataField gRICUSR_ADDNBR = new DataField("RICUSR_ADDNBR", DataFieldType.Varchar);
        private static DataField gRICUSR_ADDCOMP = new DataField("RICUSR_ADDCOMP", DataFieldType.Varchar);
        private static DataField gRICUSR_DISTRICT = new DataField("RICUSR_DISTRICT", DataFieldType.Varchar);
        private static DataField gRICUSR_CITY = new DataField("RICUSR_CITY", DataFieldType.Varchar);
        private static DataField gRICUSR_STATE = new DataField("RICUSR_STATE", DataFieldType.Varchar);
        private static DataField gRICUSR_ZIP = new DataField("RICUSR_ZIP", DataFieldType.Varchar);
        private static DataField gRICUSR_EMAIL = new DataField("RICUSR_EMAIL", DataFieldType.Varchar);
        /// <summary>
        /// RICUSR_PHONEAREA is the only phone column typed Number; RICUSR_PHONENUMBER on the next
        /// line is Varchar, so the two parts of a phone number are handled with different types.
        /// </summary>
        private static DataField gRICUSR_PHONEAREA = new DataField("RICUSR_PHONEAREA", DataFieldType.Number);
        private static DataField gRICUSR_PHONENUMBER = new DataField("RICUSR_PHONENUMBER", DataFieldType.Varchar);
        /// <summary>
        /// The card-generation status and the row status are separate Varchar columns, and each
        /// appears in TableFields on its own.
        /// </summary>
        private static DataField gRICUSR_STATUSGENERATIONCARD = new DataField("RICUSR_STATUSGENERATIONCARD", DataFieldType.Varchar);
        private static DataField gRICUSR_STATUS = new DataField("RICUSR_STATUS", DataFieldType.Varchar);
        private static DataField gRICUSR_REGDATE = new DataField("RICUSR_REGDATE", DataFieldType.Date);
        private static DataField gRICUSR_REGUSER = new DataField("RICUSR_REGUSER", DataFieldType.Varchar);




        #region Primary Key
        /// <summary>
        /// Placed after gRICUSR_ID because static initializers run top to bottom; in an earlier
        /// position the list would hold null.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
			gRICUSR_ID
		};
        /// <summary>
        /// Returns the shared list, so a caller that edits it changes the key that every other
        /// caller sees.
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        #endregion

        #region File Data Table Representation
        /// <summary>
        /// As a property, this reads gTableFields each time it is called. Its place above the
        /// list's declaration therefore does not matter.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        #endregion

        /// <summary>
        /// This list must stay after every field it names, because static initializers run top to
        /// bottom and a field declared later would appear here as null. Its entries follow the
        /// declaration order exactly. A new column needs both a field and an entry here to be
        /// included.
        /// </summary>
        private static List<DataField> gTableFields
            = new List<DataField>
                {
					gRICUSR_ID
					,gRI_ID
					,gDT_ID1
					,gDT_ID2
					,gRICUSR_DATEACTIVE
					,gRICUSR_DATEINACTIVE
					,gRICUSR_NAME
					,gRICUSR_BIRTHDATE
					,gRICUSR_GENDER
					,gRICUSR_NAMEMOTHER
					,gRICUSR_NAMEFATHER
					,gRICUSR_DOCNBR1
					,gRICUSR_DOCNBR2
					,gRICUSR_HRID
					,gRICUSR_QTYPERDAY
					,gRICUSR_ADDRESS
					,gRICUSR_ADDNBR
					,gRICUSR_ADDCOMP
					,gRICUSR_DISTRICT
					,gRICUSR_CITY
					,gRICUSR_STATE
					,gRICUSR_ZIP
					,gRICUSR_EMAIL
					,gRICUSR_PHONEAREA
					,gRICUSR_PHONENUMBER
					,gRICUSR_STATUSGENERATIONCARD
					,gRICUSR_STATUS
					,gRICUSR_REGDATE
					,gRICUSR_REGUSER
					};

    }
}

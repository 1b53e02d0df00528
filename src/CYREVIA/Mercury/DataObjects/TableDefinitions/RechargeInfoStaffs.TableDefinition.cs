/*
 * Describes the RechargeInfoStaffs table as a set of shared static DataField objects, each built
 * once from a column name and a DataFieldType when the class is first used. Callers read single
 * columns through the underscore-prefixed properties, the two-column key through PKFields and all
 * thirty columns through TableFields. Both lists hold the same instances that the properties
 * return, so a column looked up either way is the same object. Static initializers run in text
 * order, so the lists work only because they sit below every field they name.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Column layout of the RechargeInfoStaffs table, with personal, address and contact columns
    /// for each staff entry.
    /// </summary>
    public static class RechargeInfoStaffsTd
    {
        /// <summary>
        /// Only the bare name is returned. Unlike TransportProvidersTd, this class has no
        /// TableAlias, so any alias in a query comes from the caller.
        /// </summary>
        public static string TableName
        {
            get { return "RechargeInfoStaffs"; }
        }

        /// <summary>
        /// RI_ID is the first key column and also the first entry of TableFields.
        /// </summary>
        public static DataField _RI_ID { get { return gRI_ID; } }
        private static DataField gRI_ID = new DataField("RI_ID", DataFieldType.Int);

        public static DataField _RISTF_ID { get { return gRISTF_ID; } }
        /// <summary>
        /// RISTF_ID is second in both PKFields and TableFields, so code that works by position
        /// finds the key columns at indexes 0 and 1 of either list.
        /// </summary>
        private static DataField gRISTF_ID = new DataField("RISTF_ID", DataFieldType.Int);

        /// <summary>
        /// This is a plain integer column outside the key. ProvidersXProviderTypesTd and
        /// TransportProvidersTd declare their own PRV_ID as separate DataField objects, so the
        /// three are not the same instance.
        /// </summary>
        public static DataField _PRV_ID { get { return gPRV_ID; } }
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Int);

        public static DataField _PRVGRP_SEQNBR { get { return gPRVGRP_SEQNBR; } }
        private static DataField gPRVGRP_SEQNBR = new DataField("PRVGRP_SEQNBR", DataFieldType.Int);

        /// <summary>
        /// DT_ID and DT_ID2 carry the document types of RISTF_DOCNBR and RISTF_DOCNBR2, as listed
        /// in DocumentTypesTd.
        /// </summary>
        public static DataField _DT_ID { get { return gDT_ID; } }
        /// <summary>
        /// To store a type from DocumentTypesTd.DocumentType, cast it to int. For example, Cpf
        /// gives 6 and Cnpj gives 8.
        /// </summary>
        private static DataField gDT_ID = new DataField("DT_ID", DataFieldType.Int);

        public static DataField _RISTF_NAME { get { return gRISTF_NAME; } }
        private static DataField gRISTF_NAME = new DataField("RISTF_NAME", DataFieldType.String);

        public static DataField _RISTF_BIRTHDATE { get { return gRISTF_BIRTHDATE; } }
        private static DataField gRISTF_BIRTHDATE = new DataField("RISTF_BIRTHDATE", DataFieldType.Date);

        public static DataField _RISTF_NAMEMOTHER { get { return gRISTF_NAMEMOTHER; } }
        private static DataField gRISTF_NAMEMOTHER = new DataField("RISTF_NAMEMOTHER", DataFieldType.String);

        public static DataField _RISTF_DOCNBR { get { return gRISTF_DOCNBR; } }
        /// <summary>
        /// The document number is held as a string, so leading zeros and any separators stay as
        /// entered.
        /// </summary>
        private static DataField gRISTF_DOCNBR = new DataField("RISTF_DOCNBR", DataFieldType.String);

        public static DataField _RISTF_HRID { get { return gRISTF_HRID; } }
        private static DataField gRISTF_HRID = new DataField("RISTF_HRID", DataFieldType.String);

        /// <summary>
        /// Integer quantity kept per staff entry. Any daily limit check belongs to the code that
        /// reads it.
        /// </summary>
        public static DataField _RISTF_QTDPERDAY { get { return gRISTF_QTDPERDAY; } }
        private static DataField gRISTF_QTDPERDAY = new DataField("RISTF_QTDPERDAY", DataFieldType.Int);

        public static DataField _RISTF_STATUS { get { return gRISTF_STATUS; } }
        /// <summary>
        /// This class declares no Status enum, so the callers decide which values go into
        /// RISTF_STATUS.
        /// </summary>
        private static DataField gRISTF_STATUS = new DataField("RISTF_STATUS", DataFieldType.String);

        public static DataField _RISTF_REGDATE { get { return gRISTF_REGDATE; } }
        private static DataField gRISTF_REGDATE = new DataField("RISTF_REGDATE", DataFieldType.Date);

        public static DataField _RISTF_REGUSER { get { return gRISTF_REGUSER; } }
        private static DataField gRISTF_REGUSER = new DataField("RISTF_REGUSER", DataFieldType.String);

        public static DataField _RISTF_ST_CODE { get { return gRISTF_ST_CODE; } }
        private static DataField gRISTF_ST_CODE = new DataField("RISTF_ST_CODE", DataFieldType.String);

        public static DataField _RISTF_ADDRESS { get { return gRISTF_ADDRESS; } }
        private static DataField gRISTF_ADDRESS = new DataField("RISTF_ADDRESS", DataFieldType.String);

        public static DataField _RISTF_ADDNBR { get { return gRISTF_ADDNBR; } }
        /// <summary>
        /// The address number is a string, not an Int like the id columns, so values with letters
        /// or a blank survive.
        /// </summary>
        private static DataField gRISTF_ADDNBR = new DataField("RISTF_ADDNBR", DataFieldType.String);

        public static DataField _RISTF_ADDCOMP { get { return gRISTF_ADDCOMP; } }
        private static DataField gRISTF_ADDCOMP = new DataField("RISTF_ADDCOMP", DataFieldType.String);

        public static DataField _RISTF_DISTRICT { get { return gRISTF_DISTRICT; } }
        private static DataField gRISTF_DISTRICT = new DataField("RISTF_DISTRICT", DataFieldType.String);

        public static DataField _RISTF_CITY { get { return gRISTF_CITY; } }
        private static DataField gRISTF_CITY = new DataField("RISTF_CITY", DataFieldType.String);

        /// <summary>
        /// The postal code is held as a string, so leading zeros survive.
        /// </summary>
        public static DataField _RISTF_ZIP { get { return gRISTF_ZIP; } }
        private static DataField gRISTF_ZIP = new DataField("RISTF_ZIP", DataFieldType.String);

        public static DataField _RISTF_DOCNBR2 { get { return gRISTF_DOCNBR2; } }
        private static DataField gRISTF_DOCNBR2 = new DataField("RISTF_DOCNBR2", DataFieldType.String);

        public static DataField _DT_ID2 { get { return gDT_ID2; } }
        /// <summary>
        /// In TableFields, DT_ID2 is twenty-third, right after RISTF_DOCNBR2. DT_ID is fifth, while
        /// RISTF_DOCNBR is ninth. Code that works by position must not assume that each type column
        /// sits next to its number.
        /// </summary>
        private static DataField gDT_ID2 = new DataField("DT_ID2", DataFieldType.Int);

        public static DataField _RISTF_EMAIL { get { return gRISTF_EMAIL; } }
        private static DataField gRISTF_EMAIL = new DataField("RISTF_EMAIL", DataFieldType.String);

        public static DataField _RISTF_TEL_AREACODE { get { return gRISTF_TEL_AREACODE; } }
        /// <summary>
        /// The area code and the number are two separate string columns, so a reader that wants a
        /// full phone number must join them itself.
        /// </summary>
        private static DataField gRISTF_TEL_AREACODE = new DataField("RISTF_TEL_AREACODE", DataFieldType.String);

        public static DataField _RISTF_TEL_NUMBER { get { return gRISTF_TEL_NUMBER; } }
        private static DataField gRISTF_TEL_NUMBER = new DataField("RISTF_TEL_NUMBER", DataFieldType.String);

        public static DataField _RISTF_GENDER { get { return gRISTF_GENDER; } }
        private static DataField gRISTF_GENDER = new DataField("RISTF_GENDER", DataFieldType.String);

        public static DataField _FG_ID { get { return gFG_ID; } }
        private static DataField gFG_ID = new DataField("FG_ID", DataFieldType.Int);

        public static DataField _SC_ID { get { return gSC_ID; } }
        private static DataField gSC_ID = new DataField("SC_ID", DataFieldType.Int);

        public static DataField _RISTF_STATUSGENERATIONCARD { get { return gRISTF_STATUSGENERATIONCARD; } }
        /// <summary>
        /// This is the last entry of TableFields. If a new column is declared after it and appended
        /// to the list, every existing position in the list stays the same.
        /// </summary>
        private static DataField gRISTF_STATUSGENERATIONCARD = new DataField("RISTF_STATUSGENERATIONCARD", DataFieldType.String);

        /// <summary>
        /// The key pairs RI_ID with RISTF_ID, so RISTF_ID needs to be unique only within one RI_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gRI_ID,
                gRISTF_ID
            };

        /// <summary>
        /// Every call returns the same List instance, not a copy. A caller that adds or removes
        /// entries changes the key for every later caller.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        /// <summary>
        /// This list must follow every field declaration, because static initializers run top to
        /// bottom. It names all thirty columns declared above in declaration order. A new column
        /// needs both a field and an entry here.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField> {gRI_ID,
                                                                           gRISTF_ID,
                                                                           gPRV_ID,
                                                                           gPRVGRP_SEQNBR,
                                                                           gDT_ID,
                                                                           gRISTF_NAME,
                                                                           gRISTF_BIRTHDATE,
                                                                           gRISTF_NAMEMOTHER,
                                                                           gRISTF_DOCNBR,
                                                                           gRISTF_HRID,
                                                                           gRISTF_QTDPERDAY,
                                                                           gRISTF_STATUS,
                                                                           gRISTF_REGDATE,
                                                                           gRISTF_REGUSER,
                                                                           gRISTF_ST_CODE,
                                                                           gRISTF_ADDRESS,
                                                                           gRISTF_ADDNBR,
                                                                           gRISTF_ADDCOMP,
                                                                           gRISTF_DISTRICT,
                                                                           gRISTF_CITY,
                                                                           gRISTF_ZIP,
                                                                           gRISTF_DOCNBR2,
                                                                           gDT_ID2,
                                                                           gRISTF_EMAIL,
                                                                           gRISTF_TEL_AREACODE,
                                                                           gRISTF_TEL_NUMBER,
                                                                           gRISTF_GENDER,
                                                                           gFG_ID,
                                                                           gSC_ID,
                                                                           gRISTF_STATUSGENERATIONCARD
                                                                           };

        /// <summary>
        /// Every call returns the same shared list, holding the objects the single-column
        /// properties return. With thirty entries, index 0 is RI_ID and index 29 is
        /// RISTF_STATUSGENERATIONCARD.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
    }
}

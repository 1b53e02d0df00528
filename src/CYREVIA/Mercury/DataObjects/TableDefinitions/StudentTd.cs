/*
 * Static classes describe database tables as fixed metadata: each one gives a table name, one
 * DataField per column (a column name and a DataFieldType), and for some tables a primary-key
 * list, a full field list, a sequence name, an alias or status enums. Each column's DataField is
 * created once, in a private static field, the first time its class is used. Its public getter
 * returns that same instance on every call. The PKFields and TableFields lists are built from
 * those private fields, so they hold the very objects the getters return. Nothing here reads or
 * writes data; other code combines these names and types.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe para ter os campos hardcoded da tabela Students
    /// </summary>
    public static class StudentTd
    {
        /// <summary>
        /// A DataField is built from only a column name and a type, so the table name is kept here
        /// as a separate literal, returned unchanged on each call.
        /// </summary>
        public static string TableName { get { return "Students"; } }

        /// <summary>
        /// C# runs static field initializers in the order they are written, and each getter only
        /// returns its field. So every column object exists once per class, and two reads of
        /// _STU_ID give the same reference.
        /// </summary>
        private static DataField gSTU_ID = new DataField("STU_ID", DataFieldType.Integer);
        /// <summary>
        /// Auto-increment field
        /// </summary>
        public static DataField _STU_ID { get { return gSTU_ID; } }

        private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Integer);
        /// <summary>
        /// Aluno (User Master)
        /// </summary>
        public static DataField _USR_ID { get { return gUSR_ID; } }

        /// <summary>
        /// Each class builds its own descriptor even for a column name it shares with another
        /// class. StudentTd._UT_ID and DataScheduledHoursTd._UT_ID are therefore two separate
        /// objects with the same name and type, not one shared instance.
        /// </summary>
        private static DataField gUT_ID = new DataField("UT_ID", DataFieldType.Integer);
        /// <summary>
        /// Unit (sindicancia) - Users
        /// </summary>
        public static DataField _UT_ID { get { return gUT_ID; } }

        private static DataField gUSRUT_SEQNBR = new DataField("USRUT_SEQNBR", DataFieldType.Integer);
        /// <summary>
        /// Seq (User / unit) Users
        /// </summary>
        public static DataField _USRUT_SEQNBR { get { return gUSRUT_SEQNBR; } }

        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Integer);
        /// <summary>
        /// PRovider
        /// </summary>
        public static DataField _PRV_ID { get { return gPRV_ID; } }

        private static DataField gSE_ID = new DataField("SE_ID", DataFieldType.String);
        /// <summary>
        ///  1 M - 2 F
        /// </summary>
        public static DataField _SE_ID { get { return gSE_ID; } }

        private static DataField gRES_ID = new DataField("RES_ID", DataFieldType.Integer);
        /// <summary>
        ///  Responsible
        /// </summary>
        public static DataField _RES_ID { get { return gRES_ID; } }

        private static DataField gLA_ID = new DataField("LA_ID", DataFieldType.Integer);
        /// <summary>
        /// Level Education
        /// </summary>
        public static DataField _LA_ID { get { return gLA_ID; } }

        private static DataField gSTU_CLASS = new DataField("STU_CLASS", DataFieldType.String);
        /// <summary>
        /// Data Registration in original...
        /// </summary>
        public static DataField _STU_CLASS { get { return gSTU_CLASS; } }

        private static DataField gSTU_REGISTRATIONNBR = new DataField("STU_REGISTRATIONNBR", DataFieldType.String);
        /// <summary>
        /// Unique Keay for indetify students
        /// </summary>
        public static DataField _STU_REGISTRATIONNBR { get { return gSTU_REGISTRATIONNBR; } }

        /// <summary>
        /// STU_DTACTIVE and STU_DTINACTIVE are both typed Date, like every column here whose name
        /// has a DT or DATE part.
        /// </summary>
        private static DataField gSTU_DTACTIVE = new DataField("STU_DTACTIVE", DataFieldType.Date);
        /// <summary>
        /// Date active *** Admission
        /// </summary>
        public static DataField _STU_DTACTIVE { get { return gSTU_DTACTIVE; } }

        private static DataField gSTU_DTINACTIVE = new DataField("STU_DTINACTIVE", DataFieldType.Date);
        /// <summary>
        /// Date Inactive *** Leave...
        /// </summary>
        public static DataField _STU_DTINACTIVE { get { return gSTU_DTINACTIVE; } }

        private static DataField gSTU_CYCLE = new DataField("STU_CYCLE", DataFieldType.String);
        /// <summary>
        /// Cycle in Unit *******  Old System
        /// </summary>
        public static DataField _STU_CYCLE { get { return gSTU_CYCLE; } }

        private static DataField gSTU_STAGE = new DataField("STU_STAGE", DataFieldType.String);
        /// <summary>
        /// Stage in Unit  ******  OLD System
        /// </summary>
        public static DataField _STU_STAGE { get { return gSTU_STAGE; } }

        private static DataField gSTU_SERIES = new DataField("STU_SERIES", DataFieldType.String);
        /// <summary>
        /// series in grade ***** OLD System
        /// </summary>
        public static DataField _STU_SERIES { get { return gSTU_SERIES; } }

        private static DataField gSTU_DTAGENDA = new DataField("STU_DTAGENDA", DataFieldType.Date);
        /// <summary>
        /// Date enter in the limbo... not use anyone...
        /// </summary>
        public static DataField _STU_DTAGENDA { get { return gSTU_DTAGENDA; } }

        private static DataField gSTU_REGISTRATIONDATE = new DataField("STU_REGISTRATIONDATE", DataFieldType.Date);
        /// <summary>
        /// Date of Registrarion in the Unit. (real date)
        /// </summary>
        public static DataField _STU_REGISTRATIONDATE { get { return gSTU_REGISTRATIONDATE; } }

        private static DataField gSTU_UDF1 = new DataField("STU_UDF1", DataFieldType.String);
        /// <summary>
        /// First User extra field, use for client
        /// </summary>
        public static DataField _STU_UDF1 { get { return gSTU_UDF1; } }

        private static DataField gSTU_UDF2 = new DataField("STU_UDF2", DataFieldType.String);
        /// <summary>
        /// Second User extra field, use for client
        /// </summary>
        public static DataField _STU_UDF2 { get { return gSTU_UDF2; } }

        private static DataField gSTU_UDF3 = new DataField("STU_UDF3", DataFieldType.String);
        /// <summary>
        /// Third User extra field, use for client
        /// </summary>
        public static DataField _STU_UDF3 { get { return gSTU_UDF3; } }

        private static DataField gSTU_STATUS = new DataField("STU_STATUS", DataFieldType.String);
        /// <summary>
        /// Status A/I
        /// </summary>
        public static DataField _STU_STATUS { get { return gSTU_STATUS; } }

        private static DataField gSTU_REGDATE = new DataField("STU_REGDATE", DataFieldType.Date);
        /// <summary>
        /// Date of register
        /// </summary>
        public static DataField _STU_REGDATE { get { return gSTU_REGDATE; } }

        private static DataField gSTU_REGUSER = new DataField("STU_REGUSER", DataFieldType.String);
        /// <summary>
        /// User resposnable for register
        /// </summary>
        public static DataField _STU_REGUSER { get { return gSTU_REGUSER; } }

        private static DataField gCOU_ID = new DataField("COU_ID", DataFieldType.Integer);
        /// <summary>
        /// Course Id
        /// </summary>
        public static DataField _COU_ID { get { return gCOU_ID; } }

        private static DataField gSTU_COUDESC = new DataField("STU_COUDESC", DataFieldType.String);
        /// <summary>
        /// Course description
        /// </summary>
        public static DataField _STU_COUDESC { get { return gSTU_COUDESC; } }

        /// <summary>
        /// STUTP_ID and RQ_ID carry no summary. They are Integer columns declared in the same way
        /// as the others.
        /// </summary>
        private static DataField gSTUTP_ID = new DataField("STUTP_ID", DataFieldType.Integer);

        public static DataField _STUTP_ID { get { return gSTUTP_ID; } }

        private static DataField gRQ_ID = new DataField("RQ_ID", DataFieldType.Integer);

        /// <summary>
        /// StudentTd exposes only single columns. Unlike the classes below, it offers no PKFields,
        /// TableFields or SequenceName.
        /// </summary>
        public static DataField _RQ_ID { get { return gRQ_ID; } }
    }

    /// <summary>
    /// Besides its columns, this class gives a one-column primary key list and a sequence name
    /// string.
    /// </summary>
    public static class DataScheduledHoursTd
    {
        public static string TableName { get { return "DataScheduledHours"; } }

        private static DataField gDSH_ID = new DataField("DSH_ID", DataFieldType.Integer);
        public static DataField _DSH_ID { get { return gDSH_ID; } }

        private static DataField gSHO_ID = new DataField("SHO_ID", DataFieldType.Integer);
        public static DataField _SHO_ID { get { return gSHO_ID; } }

        private static DataField gUT_ID = new DataField("UT_ID", DataFieldType.Integer);
        public static DataField _UT_ID { get { return gUT_ID; } }

        private static DataField gDSH_DATE = new DataField("DSH_DATE", DataFieldType.Date);
        public static DataField _DSH_DATE { get { return gDSH_DATE; } }

        private static DataField gDSH_DATE_MIN = new DataField("DSH_DATE_MIN", DataFieldType.Date);
        public static DataField _DSH_DATE_MIN { get { return gDSH_DATE_MIN; } }

        private static DataField gDSH_DATE_MAX = new DataField("DSH_DATE_MAX", DataFieldType.Date);
        public static DataField _DSH_DATE_MAX { get { return gDSH_DATE_MAX; } }

        private static DataField gDSH_QTMAX = new DataField("DSH_QTMAX", DataFieldType.Integer);
        public static DataField _DSH_QTMAX { get { return gDSH_QTMAX; } }

        private static DataField gDSH_QTCAD = new DataField("DSH_QTCAD", DataFieldType.Integer);
        public static DataField _DSH_QTCAD { get { return gDSH_QTCAD; } }

        private static DataField gDSH_STATUS = new DataField("DSH_STATUS", DataFieldType.String);
        public static DataField _DSH_STATUS { get { return gDSH_STATUS; } }

        private static DataField gDSH_REGDATE = new DataField("DSH_REGDATE", DataFieldType.Date);
        public static DataField _DSH_REGDATE { get { return gDSH_REGDATE; } }

        private static DataField gDSH_REGUSER = new DataField("DSH_REGUSER", DataFieldType.String);
        public static DataField _DSH_REGUSER { get { return gDSH_REGUSER; } }

        private static DataField gDSH_HOUR = new DataField("DSH_HOUR", DataFieldType.String);
        public static DataField _DSH_HOUR { get { return gDSH_HOUR; } }

        private static DataField gTPS_ID = new DataField("TPS_ID", DataFieldType.Integer);
        public static DataField _TPS_ID { get { return gTPS_ID; } }

        /// <summary>
        /// This list must stay below gDSH_ID. Static initializers run top to bottom, so a list
        /// declared above the field would capture null instead of the DataField.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gDSH_ID
        };
        /// <summary>
        /// The same list instance is returned on every call, so any change a caller makes to it is
        /// seen by every later caller of PKFields.
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }

        /// <summary>
        /// This is a plain string equal to the key column's name text, not a DataField. Changing
        /// _DSH_ID's column name would not change it.
        /// </summary>
        public static string SequenceName { get { return "DSH_ID"; } }
    }

    /// <summary>
    /// Columns of a table keyed by a schedule row, an action id and a sequence number, plus a small
    /// enum of action ids.
    /// </summary>
    public static class DataScheduledHoursxTpsActionTd
    {
        /// <summary>
        /// Store actions (TPSA_ID of TPSACTION) the code checks for.
        /// </summary>
        public enum _TPSA
        {
            /// <summary>
            /// The enum has a single member. Casting it to int gives 2, the value to compare with
            /// what is read through _TPSA_ID.
            /// </summary>
            Reagendamento = 2
        }

        public static string TableName { get { return "DataScheduledHoursxTpsAction"; } }
        /// <summary>
        /// The class offers a SequencePrefix string instead of a SequenceName. It is returned as
        /// written and is not built from any column name.
        /// </summary>
        public static string SequencePrefix { get {  return "DTSCHHRXTPA"; } }

        private static DataField gDSH_ID = new DataField("DSH_ID", DataFieldType.Integer);
        public static DataField _DSH_ID { get { return gDSH_ID; } }

        private static DataField gTPSA_ID = new DataField("TPSA_ID", DataFieldType.Integer);
        public static DataField _TPSA_ID { get { return gTPSA_ID; } }

        private static DataField gDSHTPSA_SEQNBR = new DataField("DSHTPSA_SEQNBR", DataFieldType.Integer);
        public static DataField _DSHTPSA_SEQNBR { get { return gDSHTPSA_SEQNBR; } }

        private static DataField gDSHTPSA_QTYMAX = new DataField("DSHTPSA_QTYMAX", DataFieldType.Integer);
        public static DataField _DSHTPSA_QTYMAX { get { return gDSHTPSA_QTYMAX; } }

        private static DataField gDSHTPSA_QTYCAD = new DataField("DSHTPSA_QTYCAD", DataFieldType.Integer);
        public static DataField _DSHTPSA_QTYCAD { get { return gDSHTPSA_QTYCAD; } }

        private static DataField gDSHTPSA_STATUS = new DataField("DSHTPSA_STATUS", DataFieldType.String);
        public static DataField _DSHTPSA_STATUS { get { return gDSHTPSA_STATUS; } }

        private static DataField gDSHTPSA_REGDATE = new DataField("DSHTPSA_REGDATE", DataFieldType.Date);
        public static DataField _DSHTPSA_REGDATE { get { return gDSHTPSA_REGDATE; } }

        private static DataField gDSHTPSA_REGUSER = new DataField("DSHTPSA_REGUSER", DataFieldType.String);
        public static DataField _DSHTPSA_REGUSER { get { return gDSHTPSA_REGUSER; } }

        /// <summary>
        /// The key has three parts in this order: DSH_ID, TPSA_ID, DSHTPSA_SEQNBR. All three fields
        /// are declared above, so none of them is null when the list is built.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gDSH_ID, gTPSA_ID, gDSHTPSA_SEQNBR
        };
        public static List<DataField> PKFields { get { return _PKFields; } }
    }

    /// <summary>
    /// The table name literal is returned exactly as written. Its spelling is not taken from
    /// DataScheduledHoursTd.TableName.
    /// </summary>
    public static class DatascheduleHoursxUsersTd
    {
        public static string TableName { get { return "DatascheduleHoursxUsers"; } }

        private static DataField gDSHU_ID = new DataField("DSHU_ID", DataFieldType.Integer);
        public static DataField _DSHU_ID { get { return gDSHU_ID; } }

        /// <summary>
        /// This is a separate DSH_ID descriptor with the same name and type as
        /// DataScheduledHoursTd._DSH_ID, not the same object.
        /// </summary>
        private static DataField gDSH_ID = new DataField("DSH_ID", DataFieldType.Integer);
        public static DataField _DSH_ID { get { return gDSH_ID; } }

        private static DataField gTPSA_ID = new DataField("TPSA_ID", DataFieldType.Integer);
        public static DataField _TPSA_ID { get { return gTPSA_ID; } }

        private static DataField gEUSR_ID = new DataField("EUSR_ID", DataFieldType.Integer);
        public static DataField _EUSR_ID { get { return gEUSR_ID; } }

        private static DataField gDSHU_NAME = new DataField("DSHU_NAME", DataFieldType.String);
        public static DataField _DSHU_NAME { get { return gDSHU_NAME; } }

        private static DataField gDSHU_DOCUMENT1 = new DataField("DSHU_DOCUMENT1", DataFieldType.String);
        public static DataField _DSHU_DOCUMENT1 { get { return gDSHU_DOCUMENT1; } }

        private static DataField gDSHU_DOCUMENT2 = new DataField("DSHU_DOCUMENT2", DataFieldType.String);
        public static DataField _DSHU_DOCUMENT2 { get { return gDSHU_DOCUMENT2; } }

        private static DataField gDSHU_BIRTHDATE = new DataField("DSHU_BIRTHDATE", DataFieldType.Date);
        public static DataField _DSHU_BIRTHDATE { get { return gDSHU_BIRTHDATE; } }

        private static DataField gDSHU_NAMEMOTHER = new DataField("DSHU_NAMEMOTHER", DataFieldType.String);
        public static DataField _DSHU_NAMEMOTHER { get { return gDSHU_NAMEMOTHER; } }

        private static DataField gDSHU_NAMEFATHER = new DataField("DSHU_NAMEFATHER", DataFieldType.String);
        public static DataField _DSHU_NAMEFATHER { get { return gDSHU_NAMEFATHER; } }

        private static DataField gDSHU_STATUS = new DataField("DSHU_STATUS", DataFieldType.String);
        public static DataField _DSHU_STATUS { get { return gDSHU_STATUS; } }

        private static DataField gDSHU_REGDATE = new DataField("DSHU_REGDATE", DataFieldType.Date);
        public static DataField _DSHU_REGDATE { get { return gDSHU_REGDATE; } }

        private static DataField gDSHU_REGUSER = new DataField("DSHU_REGUSER", DataFieldType.String);
        public static DataField _DSHU_REGUSER { get { return gDSHU_REGUSER; } }

        /// <summary>
        /// The key is the single column DSHU_ID. It is declared first among the fields, so it is
        /// already set when this list is built.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gDSHU_ID
        };
        public static List<DataField> PKFields { get { return _PKFields; } }

        /// <summary>
        /// A plain string matching the key column's name text, just as in DataScheduledHoursTd.
        /// </summary>
        public static string SequenceName { get { return "DSHU_ID"; } }
    }

    /// <summary>
    /// This class adds both a primary key list and a full field list to its column descriptors.
    /// </summary>
    public static class ExternalDataUserTd
    {
        /// <summary>
        /// Unlike the members below, this is a fixed value rather than a column. It is a one-letter
        /// string of the kind held in the EDUSR_STATUS column.
        /// </summary>
        public static string EDUSR_STATUS_Imported { get { return "C"; } }

        public static string TableName { get { return "ExternalDataUser"; } }

        private static DataField gEDUSR_ID = new DataField("EDUSR_ID", DataFieldType.Integer);
        public static DataField _EDUSR_ID { get { return gEDUSR_ID; } }

        private static DataField gEDUSR_NAME = new DataField("EDUSR_NAME", DataFieldType.String);
        public static DataField _EDUSR_NAME { get { return gEDUSR_NAME; } }

        private static DataField gEDUSR_BIRTHDATE = new DataField("EDUSR_BIRTHDATE", DataFieldType.Date);
        public static DataField _EDUSR_BIRTHDATE { get { return gEDUSR_BIRTHDATE; } }

        private static DataField gEDUSR_GENDER = new DataField("EDUSR_GENDER", DataFieldType.String);
        public static DataField _EDUSR_GENDER { get { return gEDUSR_GENDER; } }

        private static DataField gEDUSR_MOTHERNAME = new DataField("EDUSR_MOTHERNAME", DataFieldType.String);
        public static DataField _EDUSR_MOTHERNAME { get { return gEDUSR_MOTHERNAME; } }

        private static DataField gEDUSR_EXTCODE = new DataField("EDUSR_EXTCODE", DataFieldType.Integer);
        public static DataField _EDUSR_EXTCODE { get { return gEDUSR_EXTCODE; } }

        private static DataField gEDUSR_FATHERNAME = new DataField("EDUSR_FATHERNAME", DataFieldType.String);
        public static DataField _EDUSR_FATHERNAME { get { return gEDUSR_FATHERNAME; } }

        /// <summary>
        /// The database name comes from the string passed to DataField, not from the member name.
        /// This member is spelled ADRESS while its column is EDUSR_ADDRESS, and renaming the member
        /// leaves the column name unchanged.
        /// </summary>
        private static DataField gEDUSR_ADRESS = new DataField("EDUSR_ADDRESS", DataFieldType.String);
        public static DataField _EDUSR_ADRESS { get { return gEDUSR_ADRESS; } }

        private static DataField gEDUSR_ADRESSNUMBER = new DataField("EDUSR_ADDRESSNUMBER", DataFieldType.String);
        public static DataField _EDUSR_ADRESSNUMBER { get { return gEDUSR_ADRESSNUMBER; } }

        private static DataField gEDUSR_ADRESSCOMP = new DataField("EDUSR_ADDRESSCOMP", DataFieldType.String);
        public static DataField _EDUSR_ADRESSCOMP { get { return gEDUSR_ADRESSCOMP; } }

        private static DataField gEDUSR_ADRESSZIP = new DataField("EDUSR_ADDRESSZIP", DataFieldType.String);
        public static DataField _EDUSR_ADRESSZIP { get { return gEDUSR_ADRESSZIP; } }

        private static DataField gST_CODE = new DataField("ST_CODE", DataFieldType.String);
        public static DataField _ST_CODE { get { return gST_CODE; } }

        private static DataField gCIT_ID = new DataField("CIT_ID", DataFieldType.Integer);
        public static DataField _CIT_ID { get { return gCIT_ID; } }

        private static DataField gEDUSR_CPF = new DataField("EDUSR_CPF", DataFieldType.String);
        public static DataField _EDUSR_CPF { get { return gEDUSR_CPF; } }

        private static DataField gEDUSR_RG = new DataField("EDUSR_RG", DataFieldType.String);
        public static DataField _EDUSR_RG { get { return gEDUSR_RG; } }

        private static DataField gEDUSR_STUDENTDOCUMENT = new DataField("EDUSR_STUDENTDOCUMENT", DataFieldType.String);
        public static DataField _EDUSR_STUDENTDOCUMENT { get { return gEDUSR_STUDENTDOCUMENT; } }

        private static DataField gEDUSR_PHONEAREACODE = new DataField("EDUSR_PHONEAREACODE", DataFieldType.String);
        public static DataField _EDUSR_PHONEAREACODE { get { return gEDUSR_PHONEAREACODE; } }

        private static DataField gEDUSR_PHONENUMBER = new DataField("EDUSR_PHONENUMBER", DataFieldType.String);
        public static DataField _EDUSR_PHONENUMBER { get { return gEDUSR_PHONENUMBER; } }

        private static DataField gEDUSR_STATUS = new DataField("EDUSR_STATUS", DataFieldType.String);
        public static DataField _EDUSR_STATUS { get { return gEDUSR_STATUS; } }

        private static DataField gEDUSR_REGDATE = new DataField("EDUSR_REGDATE", DataFieldType.Date);
        public static DataField _EDUSR_REGDATE { get { return gEDUSR_REGDATE; } }

        /// <summary>
        /// Here too the member name (REGUSR) and the column string (EDUSR_REGUSER) differ. The
        /// string is what the DataField carries.
        /// </summary>
        private static DataField gEDUSR_REGUSR = new DataField("EDUSR_REGUSER", DataFieldType.String);
        public static DataField _EDUSR_REGUSR { get { return gEDUSR_REGUSR; } }

        private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gEDUSR_ID
        };
        public static List<DataField> PKFields { get { return _PKFields; } }

        /// <summary>
        /// The list holds all 21 column fields of this class in the order they are declared. A new
        /// column added above appears here only if it is also added to this list.
        /// </summary>
        private static readonly List<DataField> gTableFields = new List<DataField>()
        {
            gEDUSR_ID, gEDUSR_NAME, gEDUSR_BIRTHDATE, gEDUSR_GENDER, gEDUSR_MOTHERNAME, gEDUSR_EXTCODE,
            gEDUSR_FATHERNAME, gEDUSR_ADRESS, gEDUSR_ADRESSNUMBER,
            gEDUSR_ADRESSCOMP, gEDUSR_ADRESSZIP, gST_CODE,
            gCIT_ID, gEDUSR_CPF, gEDUSR_RG, gEDUSR_STUDENTDOCUMENT, gEDUSR_PHONEAREACODE,
            gEDUSR_PHONENUMBER, gEDUSR_STATUS, gEDUSR_REGDATE, gEDUSR_REGUSR
        };

        /// <summary>
        /// Each call returns the same list instance, so a change made through it reaches every
        /// later reader.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
    }

    /// <summary>
    /// Besides its columns, this class defines a status enum, a table alias, a sequence name, the
    /// full field list and the key list.
    /// </summary>
    public static class LogradourosTd
    {
        /// <summary>
        /// The values are the character codes of 'A' and 'I'. Casting a member to char gives the
        /// one-letter form that a string status column such as LOG_STATUS can hold.
        /// </summary>
        public enum Status
        {
            Active = 65,
            Inactive = 73
        }

        public static string TableName { get { return "Logradouros"; } }
        /// <summary>
        /// The alias is a separate literal. It happens to equal the LOG prefix of the column names
        /// but is not derived from them.
        /// </summary>
        public static string TableAlias { get { return "LOG"; } }

        /// <summary>
        /// A plain string equal to the key column's name text.
        /// </summary>
        public static string SequenceName { get { return "LOG_ID"; } }

        private static DataField gLOG_ID = new DataField("LOG_ID", DataFieldType.Integer);
        /// <summary>
        /// PK
        /// </summary>
        public static DataField _LOG_ID { get { return gLOG_ID; } }

        private static DataField gLOG_LOCALIDADES_ID = new DataField("LOG_LOCALIDADES_ID", DataFieldType.Integer);
        public static DataField _LOG_LOCALIDADES_ID { get { return gLOG_LOCALIDADES_ID; } }

        private static DataField gLOG_BAIRROS_INICIAL_ID = new DataField("LOG_BAIRROS_INICIAL_ID", DataFieldType.Integer);
        public static DataField _LOG_BAIRROS_INICIAL_ID { get { return gLOG_BAIRROS_INICIAL_ID; } }

        private static DataField gLOG_BAIRROS_FINAL_ID = new DataField("LOG_BAIRROS_FINAL_ID", DataFieldType.Integer);
        public static DataField _LOG_BAIRROS_FINAL_ID { get { return gLOG_BAIRROS_FINAL_ID; } }

        private static DataField gLOG_CEP = new DataField("LOG_CEP", DataFieldType.String);
        public static DataField _LOG_CEP { get { return gLOG_CEP; } }

        private static DataField gLOG_UF = new DataField("LOG_UF", DataFieldType.String);
        public static DataField _LOG_UF { get { return gLOG_UF; } }

        private static DataField gLOG_LOGRADOURO = new DataField("LOG_LOGRADOURO", DataFieldType.String);
        public static DataField _LOG_LOGRADOURO { get { return gLOG_LOGRADOURO; } }

        private static DataField gLOG_COMPLEMENTO = new DataField("LOG_COMPLEMENTO", DataFieldType.String);
        public static DataField _LOG_COMPLEMENTO { get { return gLOG_COMPLEMENTO; } }

        private static DataField gLOG_TIPO = new DataField("LOG_TIPO", DataFieldType.String);
        public static DataField _LOG_TIPO { get { return gLOG_TIPO; } }

        private static DataField gLOG_STATUS = new DataField("LOG_STATUS", DataFieldType.String);
        /// <summary>
        /// Status
        /// </summary>
        public static DataField _LOG_STATUS { get { return gLOG_STATUS; } }

        private static DataField gLOG_CEP_ESPECIAL = new DataField("LOG_CEP_ESPECIAL", DataFieldType.String);
        public static DataField _LOG_CEP_ESPECIAL { get { return gLOG_CEP_ESPECIAL; } }

        /// <summary>
        /// The list holds all 11 column fields in declaration order. It sits below every field it
        /// names, so none of its entries is null.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>()
        {
              gLOG_ID, gLOG_LOCALIDADES_ID, gLOG_BAIRROS_INICIAL_ID, gLOG_BAIRROS_FINAL_ID, gLOG_CEP, gLOG_UF, gLOG_LOGRADOURO, gLOG_COMPLEMENTO, gLOG_TIPO, gLOG_STATUS, gLOG_CEP_ESPECIAL
        };
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// PK
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gLOG_ID };
        /// <summary>
        /// PK
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
    }

    /// <summary>
    /// This Status enum has the same values as LogradourosTd.Status but is a different type. Moving
    /// a value between the two needs a cast through int.
    /// </summary>
    public static class ProviderXUsagePlanTd
    {
        public enum Status
        {
            Active = 65,
            Inactive = 73
        }

        public static string TableName { get { return "ProviderXUsagePlan"; } }

        /// <summary>
        /// Unlike the other sequence names here, this string differs from the key column name
        /// PRVUP_ID. Each is returned as a separate literal.
        /// </summary>
        public static string SequenceName { get { return "SEQ_PRVUP_ID"; } }

        private static DataField gPRVUP_ID = new DataField("PRVUP_ID", DataFieldType.Integer);
        /// <summary>
        /// PK
        /// </summary>
        public static DataField _PRVUP_ID { get { return gPRVUP_ID; } }

        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Integer);
        public static DataField _PRV_ID { get { return gPRV_ID; } }

        private static DataField gUPAPP_ID = new DataField("UPAPP_ID", DataFieldType.Integer);
        public static DataField _UPAPP_ID { get { return gUPAPP_ID; } }

        private static DataField gUPBMT_ID = new DataField("UPBMT_ID", DataFieldType.Integer);
        public static DataField _UPBMT_ID { get { return gUPBMT_ID; } }

        private static DataField gPRVUP_PAYLIMITDAY = new DataField("PRVUP_PAYLIMITDAY", DataFieldType.Integer);
        public static DataField _PRVUP_PAYLIMITDAY { get { return gPRVUP_PAYLIMITDAY; } }

        /// <summary>
        /// PRVUP_NEXTBILLPROCESS is typed Date, while PRVUP_PAYLIMITDAY above is an Integer.
        /// </summary>
        private static DataField gPRVUP_NEXTBILLPROCESS = new DataField("PRVUP_NEXTBILLPROCESS", DataFieldType.Date);
        public static DataField _PRVUP_NEXTBILLPROCESS { get { return gPRVUP_NEXTBILLPROCESS; } }

        private static DataField gPRVUP_STATUS = new DataField("PRVUP_STATUS", DataFieldType.String);
        public static DataField _PRVUP_STATUS { get { return gPRVUP_STATUS; } }

        private static DataField gPRVUP_REGDATE = new DataField("PRVUP_REGDATE", DataFieldType.Date);
        public static DataField _PRVUP_REGDATE { get { return gPRVUP_REGDATE; } }

        private static DataField gPRVUP_REGUSER = new DataField("PRVUP_REGUSER", DataFieldType.String);
        public static DataField _PRVUP_REGUSER { get { return gPRVUP_REGUSER; } }

        /// <summary>
        /// The key is the single column PRVUP_ID. It and the field list both come after all the
        /// column fields, so they capture set values.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gPRVUP_ID };
        public static List<DataField> PKFields { get { return _PKFields; } }

        /// <summary>
        /// The list holds all 9 column fields in declaration order, starting with the key column.
        /// </summary>
        private static List<DataField> _TableFields = new List<DataField>()
            {
                gPRVUP_ID, gPRV_ID, gUPAPP_ID, gUPBMT_ID, gPRVUP_PAYLIMITDAY, gPRVUP_NEXTBILLPROCESS, gPRVUP_STATUS, gPRVUP_REGDATE, gPRVUP_REGUSER
            };
        public static List<DataField> TableFields { get { return _TableFields; } }
    }

    /// <summary>
    /// These column names carry no table prefix. The class gives only a table name and single
    /// columns, with no key or field list.
    /// </summary>
    public static class RCSystemUserTd
    {
        public static string TableName { get { return "RCSystemUsers"; } }

        private static DataField gRCSYSTEMUSERID = new DataField("RCSYSTEMUSERID", DataFieldType.Integer);
        public static DataField _RCSYSTEMUSERID { get { return gRCSYSTEMUSERID; } }

        private static DataField gNAME = new DataField("NAME", DataFieldType.String);
        public static DataField _NAME { get { return gNAME; } }

        private static DataField gEMAIL = new DataField("EMAIL", DataFieldType.String);
        public static DataField _EMAIL { get { return gEMAIL; } }

        private static DataField gLOGIN = new DataField("LOGIN", DataFieldType.String);
        public static DataField _LOGIN { get { return gLOGIN; } }

        private static DataField gPASSWORD = new DataField("PASSWORD", DataFieldType.String);
        public static DataField _PASSWORD { get { return gPASSWORD; } }

        private static DataField gSTATUS = new DataField("STATUS", DataFieldType.String);
        public static DataField _STATUS { get { return gSTATUS; } }

        private static DataField gCREATED = new DataField("CREATED", DataFieldType.Date);
        public static DataField _CREATED { get { return gCREATED; } }

        private static DataField gUPDATED = new DataField("UPDATED", DataFieldType.Date);
        public static DataField _UPDATED { get { return gUPDATED; } }

        private static DataField gRCSYSTEMUSERGRPID = new DataField("RCSYSTEMUSERGRPID", DataFieldType.Integer);
        public static DataField _RCSYSTEMUSERGRPID { get { return gRCSYSTEMUSERGRPID; } }
    }

    /// <summary>
    /// The class gives only a table name and single column descriptors. No key, sequence or field
    /// list is defined for it.
    /// </summary>
    public static class IssuerTd
    {
        public static string TableName { get { return "Issuers"; } }

        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Integer);
        public static DataField _ISS_ID { get { return gISS_ID; } }

        private static DataField gISS_DESCSHORT = new DataField("ISS_DESCSHORT", DataFieldType.String);
        public static DataField _ISS_DESCSHORT { get { return gISS_DESCSHORT; } }

        private static DataField gISS_DESCLONG = new DataField("ISS_DESCLONG", DataFieldType.String);
        public static DataField _ISS_DESCLONG { get { return gISS_DESCLONG; } }

        private static DataField gISS_KEY_STR = new DataField("ISS_KEY_STR", DataFieldType.String);
        public static DataField _ISS_KEY_STR { get { return gISS_KEY_STR; } }

        private static DataField gISS_KEY_ID = new DataField("ISS_KEY_ID", DataFieldType.Integer);
        public static DataField _ISS_KEY_ID { get { return gISS_KEY_ID; } }

        private static DataField gISS_CERTIFICATE = new DataField("ISS_CERTIFICATE", DataFieldType.Integer);
        public static DataField _ISS_CERTIFICATE { get { return gISS_CERTIFICATE; } }

        private static DataField gISS_STATUS = new DataField("ISS_STATUS", DataFieldType.String);
        public static DataField _ISS_STATUS { get { return gISS_STATUS; } }

        private static DataField gISS_REGDATE = new DataField("ISS_REGDATE", DataFieldType.Date);
        public static DataField _ISS_REGDATE { get { return gISS_REGDATE; } }

        private static DataField gISS_REGUSER = new DataField("ISS_REGUSER", DataFieldType.String);
        public static DataField _ISS_REGUSER { get { return gISS_REGUSER; } }

        private static DataField gISS_SAMDF = new DataField("ISS_SAMDF", DataFieldType.String);
        public static DataField _ISS_SAMDF { get { return gISS_SAMDF; } }

        private static DataField gISS_ID_DESCSHORT = new DataField("ISS_ID_DESCSHORT", DataFieldType.String);

        /// <summary>
        /// This expression-bodied getter behaves the same as the get-return form used elsewhere and
        /// returns the same instance each time.
        /// </summary>
        public static DataField _ISS_ID_DESCSHORT => gISS_ID_DESCSHORT;
    }
}

/*
 * Maps one row of the PREINSERTUSERS table to a sealed object with one property per column, and
 * holds SQL text that lists such people together with their active scheduled hours. An instance is
 * filled in one of two ways. The id constructor runs a parameterized select and hands the row to
 * ReflectRow, inherited from the base Object. Build copies its arguments into the properties and
 * into the base Row. Add then inserts a new row under a fresh sequence id, and UpdateStatus
 * changes the status and register user of the row whose key equals PIU_ID. The three public query
 * strings are not run in this class; each carries a {0} slot for caller-supplied conditions.
 */
using System;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Globalization;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Class;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Marked Serializable; the property setters do no checking, so values reach Add and the base
    /// Row exactly as assigned.
    /// </summary>
    [Serializable, ClassDetails("Descrição para Preinsertusers ")]
    public sealed class PreInsertUsers : CYREVIA.Mercury.Library.Base.Object
    {

        #region Constantes

        /// <summary>
        /// Lists scheduled hours from three UNION ALL branches: pre-registered people linked
        /// through EXTERNALUSER with action 1 fixed; pre-registered people linked directly through
        /// DATASCHEDHOURSXPREUSERS with no store (TPS_ID 0, empty TPS_DESC, DSHU_ID 0); and USERS
        /// rows with action 2 or 3. Oracle names compound-query columns after the first branch, so
        /// a user's USR_NAME comes out as PIU_NAME and ORDER BY AUX.PIU_NAME sorts all three
        /// together. A third-branch user appears only with active documents of both DT_ID values
        /// and an active e-mail containing @; ROWNUM = 1 takes whichever such e-mail comes first,
        /// unordered.
        /// </summary>
        public const String CONST_Get_ScheduleInfo_General =
                                                                @"SELECT
                                                                     *
                                                                  FROM (
                                                                      SELECT
                                                                          PIU.PIU_ID, PIU.PIU_NAME, PIU.PIU_BIRTHDATE, PIU.PIU_NAMEMOTHER, PIU.UT_ID,
                                                                          PIU.PIU_DOCUMENT, PIU.PIU_DOCUMENT2, PIU.PIU_EMAIL, PIU.PIU_STATUS,
                                                                          TPS.TPS_ID, TPS.TPS_DESC, DSH.DSH_DATE, DSH.DSH_HOUR,
                                                                          1 AS TPSA_ID,
                                                                          (SELECT TPSA_DESC FROM TPSACTION WHERE TPSA_ID = 1) AS TPSA_DESC,
                                                                          DSHU.DSHU_ID
                                                                      FROM
                                                                          DATASCHEDULEHOURSXUSERS DSHU
                                                                              INNER JOIN DATASCHEDULEDHOURS DSH ON DSHU.DSH_ID = DSH.DSH_ID
                                                                              INNER JOIN EXTERNALUSER EUSR ON DSHU.EUSR_ID = EUSR.EUSR_ID
                                                                              INNER JOIN PREINSERTUSERS PIU ON EUSR.PIU_ID = PIU.PIU_ID
                                                                              INNER JOIN TRANSPPROVIDERSTORE TPS ON DSH.TPS_ID = TPS.TPS_ID
                                                                      WHERE
                                                                              DSH.DSH_STATUS = 'A'
                                                                          AND DSHU.DSHU_STATUS = 'A'
                                                                          AND DSHU.TPSA_ID = 1

                                                                      UNION ALL

                                                                      SELECT
                                                                          PIU.PIU_ID, PIU.PIU_NAME, PIU.PIU_BIRTHDATE, PIU.PIU_NAMEMOTHER, PIU.UT_ID,
                                                                          PIU.PIU_DOCUMENT, PIU.PIU_DOCUMENT2, PIU.PIU_EMAIL, PIU.PIU_STATUS,
                                                                          0 AS TPS_ID, '' AS TPS_DESC, DSH.DSH_DATE, DSH.DSH_HOUR,
                                                                          1,
                                                                          (SELECT TPSA_DESC FROM TPSACTION WHERE TPSA_ID = 1),
                                                                          0
                                                                      FROM
                                                                          DATASCHEDHOURSXPREUSERS DSHU
                                                                              INNER JOIN DATASCHEDULEDHOURS DSH ON DSHU.DSH_ID = DSH.DSH_ID
                                                                              INNER JOIN PREINSERTUSERS PIU ON DSHU.PIU_ID = PIU.PIU_ID
                                                                      WHERE
                                                                              DSHU.DPU_STATUS = 'A'
                                                                          AND DSH.DSH_STATUS = 'A'
                                                                          AND PIU.PIU_STATUS = 'A'
                                                                          
                                                                      UNION ALL
                                                                      
                                                                      SELECT USR.USR_ID,
                                                                             USR.USR_NAME,
                                                                             USR.USR_BIRTHDATE,
                                                                             USR.USR_NAMEMOTHER, 
                                                                             WPD.UT_ID,
                                                                             USRDOC_1.USRDOC_NUMBER, 
                                                                             USRDOC_2.USRDOC_NUMBER, 
                                                                             USREM.USREM_ACCOUNT, 
                                                                             USR.USR_STATUS,
                                                                             TPS.TPS_ID, 
                                                                             TPS.TPS_DESC, 
                                                                             DSH.DSH_DATE, 
                                                                             DSH.DSH_HOUR,
                                                                             TPSA.TPSA_ID,
                                                                             TPSA.TPSA_DESC,
                                                                             DSHU.DSHU_ID
                                                                        FROM DATASCHEDULEHOURSXUSERS DSHU
                                                                       INNER JOIN DATASCHEDULEDHOURS DSH ON DSHU.DSH_ID = DSH.DSH_ID
                                                                       INNER JOIN EXTERNALUSER EUSR ON DSHU.EUSR_ID = EUSR.EUSR_ID
                                                                       INNER JOIN WEBPRODUCT WPD ON WPD.WPD_ID = EUSR.WPD_ID
                                                                       INNER JOIN USERS USR ON EUSR.USR_ID = USR.USR_ID
                                                                       INNER JOIN USERDOCUMENTS USRDOC_1
                                                                          ON USRDOC_1.USR_ID = USR.USR_ID
                                                                         AND USRDOC_1.DT_ID = 6
                                                                         AND USRDOC_1.USRDOC_STATUS = 'A'
                                                                       INNER JOIN USERDOCUMENTS USRDOC_2
                                                                          ON USRDOC_2.USR_ID = USR.USR_ID
                                                                         AND USRDOC_2.DT_ID = 1
                                                                         AND USRDOC_2.USRDOC_STATUS = 'A'
                                                                       INNER JOIN USEREMAILS USREM
                                                                          ON USREM.USR_ID = USR.USR_ID
                                                                         AND USREM.USREM_SEQNBR = (SELECT USREM_SEQNBR 
                                                                                                     FROM USEREMAILS 
                                                                                                    WHERE USR_ID = USR.USR_ID 
                                                                                                      AND USREM_STATUS = 'A'
                                                                                                      AND USREM_ACCOUNT LIKE '%@%'
                                                                                                      AND ROWNUM = 1)
                                                                       INNER JOIN TRANSPPROVIDERSTORE TPS ON DSH.TPS_ID = TPS.TPS_ID
                                                                       INNER JOIN TPSACTION TPSA
                                                                          ON TPSA.TPSA_ID = DSHU.TPSA_ID
                                                                       WHERE DSH.DSH_STATUS = 'A'
                                                                         AND DSHU.DSHU_STATUS = 'A'
                                                                         AND DSHU.TPSA_ID IN (2,3)
                                                                  ) AUX
                                                                  WHERE
                                                                      1=1
                                                                      {0}
                                                                  ORDER BY AUX.PIU_NAME";

        /// <summary>
        /// Holds the same first two branches as CONST_Get_ScheduleInfo_General, returning only the
        /// 13 person, store and hour columns, with no action columns, no DSHU_ID and no USERS
        /// branch. The outer WHERE 1=1 lets the {0} slot take zero or more conditions that each
        /// begin with AND; an empty string returns every row of both branches, ordered by name.
        /// Only the second branch requires PIU_STATUS = 'A', so a person reached through
        /// EXTERNALUSER appears whatever their status.
        /// </summary>
        public const String CONST_Get_ScheduleInfo =
                                                @"SELECT
                                                            *
                                                        FROM (
                                                            SELECT
                                                                PIU.PIU_ID, PIU.PIU_NAME, PIU.PIU_BIRTHDATE, PIU.PIU_NAMEMOTHER, PIU.UT_ID,
                                                                PIU.PIU_DOCUMENT, PIU.PIU_DOCUMENT2, PIU.PIU_EMAIL, PIU.PIU_STATUS,
                                                                TPS.TPS_ID, TPS.TPS_DESC, DSH.DSH_DATE, DSH.DSH_HOUR
                                                            FROM
                                                                DATASCHEDULEHOURSXUSERS DSHU
                                                                    INNER JOIN DATASCHEDULEDHOURS DSH ON DSHU.DSH_ID = DSH.DSH_ID
                                                                    INNER JOIN EXTERNALUSER EUSR ON DSHU.EUSR_ID = EUSR.EUSR_ID
                                                                    INNER JOIN PREINSERTUSERS PIU ON EUSR.PIU_ID = PIU.PIU_ID
                                                                    INNER JOIN TRANSPPROVIDERSTORE TPS ON DSH.TPS_ID = TPS.TPS_ID
                                                            WHERE
                                                                    DSH.DSH_STATUS = 'A'
                                                                AND DSHU.DSHU_STATUS = 'A'
                                                                AND DSHU.TPSA_ID = 1

                                                            UNION ALL

                                                            SELECT
                                                                PIU.PIU_ID, PIU.PIU_NAME, PIU.PIU_BIRTHDATE, PIU.PIU_NAMEMOTHER, PIU.UT_ID,
                                                                PIU.PIU_DOCUMENT, PIU.PIU_DOCUMENT2, PIU.PIU_EMAIL, PIU.PIU_STATUS,
                                                                0 AS TPS_ID, '' AS TPS_DESC, DSH.DSH_DATE, DSH.DSH_HOUR
                                                            FROM
                                                                DATASCHEDHOURSXPREUSERS DSHU
                                                                    INNER JOIN DATASCHEDULEDHOURS DSH ON DSHU.DSH_ID = DSH.DSH_ID
                                                                    INNER JOIN PREINSERTUSERS PIU ON DSHU.PIU_ID = PIU.PIU_ID
                                                            WHERE
                                                                    DSHU.DPU_STATUS = 'A'
                                                                AND DSH.DSH_STATUS = 'A'
                                                                AND PIU.PIU_STATUS = 'A'
                                                        ) AUX
                                                        WHERE
                                                            1=1
                                                            {0}
                                                        ORDER BY AUX.PIU_NAME";

        /// <summary>
        /// Has no fixed WHERE, so the {0} slot must hold the whole clause including the WHERE
        /// keyword, or be empty to list every PREINSERTUSERS row. For example, "WHERE PIU_STATUS =
        /// 'A'" yields only those rows, sorted by PIU_NAME. It reads eight columns, fewer than the
        /// constructor's query.
        /// </summary>
        public const string CONST_Get_Info =
            @"SELECT PIU_ID, PIU_NAME, PIU_BIRTHDATE,PIU_NAMEMOTHER, 
                                                PIU_DOCUMENT,PIU_DOCUMENT2,
                                                PIU_EMAIL,PIU_STATUS
                                                FROM PREINSERTUSERS 
                                                {0} 
                                                ORDER BY PIU_NAME";

        /// <summary>
        /// Used by the id constructor; it lists all 30 columns of one row, including CS_ID and
        /// PIU_GENDER, which Build and Add leave alone. The &gt;&gt;PIU_ID marker pairs by name
        /// with the PIU_ID field the constructor adds as a number.
        /// </summary>
        private const string QUERYPREINSERTUSERS = @"SELECT PIU_ID,PIU_NAME,PIU_DOCUMENT,PIU_DOCUMENT2,PIU_BIRTHDATE,PIU_NAMEMOTHER,PIU_NAMEFATHER,PIU_EMAIL,PIU_AREA_CODE,PIU_PHONE_NUMBER,ST_CODE,PIU_ADDRESS,PIU_ADDNBR,PIU_ADDCOMP,PIU_DISTRICT,PIU_CITY,PIU_ZIP,PIU_COMMENT,UT_ID,PIU_KEY1,PIU_KEY2,PIU_KEY3,PIU_KEY4,PIU_KEY5,PIU_KEY6,PIU_KEY7,PIU_KEY8,PIU_STATUS,CS_ID,PIU_GENDER FROM PREINSERTUSERS WHERE piu_id = >>PIU_ID";

        #endregion

        #region Variáveis Internas

        /// <summary>
        /// Backing store for the key. It stays 0 until set by a constructor, Build or the property,
        /// and UpdateStatus targets whatever value it holds, so an update on a fresh instance
        /// matches PIU_ID = 0.
        /// </summary>
        private decimal _PIU_ID;
        /// <summary>
        /// String fields start as empty strings rather than null, so Add sends "" for any column
        /// that was never set. Where Build skips a DBNull argument, the current value stays in
        /// place; on a reused instance that is the earlier value, not "".
        /// </summary>
        private string _PIU_NAME = string.Empty;
        private string _PIU_DOCUMENT = string.Empty;
        private string _PIU_DOCUMENT2 = string.Empty;
        /// <summary>
        /// When unset, this holds default(DateTime), i.e. DateTime.MinValue, which Add writes as a
        /// date like any other.
        /// </summary>
        private DateTime _PIU_BIRTHDATE;
        private string _PIU_NAMEMOTHER = string.Empty;
        private string _PIU_NAMEFATHER = string.Empty;
        private string _PIU_EMAIL = string.Empty;
        /// <summary>
        /// Numeric, so Add sends the area code with ItemType.Number, while the phone number itself
        /// stays a string.
        /// </summary>
        private decimal _PIU_AREA_CODE;
        private string _PIU_PHONE_NUMBER = string.Empty;
        private string _ST_CODE = string.Empty;
        private string _PIU_ADDRESS = string.Empty;
        private string _PIU_ADDNBR = string.Empty;
        private string _PIU_ADDCOMP = string.Empty;
        private string _PIU_DISTRICT = string.Empty;
        private string _PIU_CITY = string.Empty;
        private string _PIU_ZIP = string.Empty;
        private string _PIU_KEY1 = string.Empty;
        private string _PIU_KEY2 = string.Empty;
        private string _PIU_KEY3 = string.Empty;
        private string _PIU_KEY4 = string.Empty;
        private string _PIU_KEY5 = string.Empty;
        private string _PIU_KEY6 = string.Empty;
        private string _PIU_KEY7 = string.Empty;
        private string _PIU_KEY8 = string.Empty;
        private string _PIU_COMMENT = string.Empty;
        private string _PIU_STATUS = string.Empty;
        /// <summary>
        /// Decimals defaulting to 0. Add inserts UT_ID, while CS_ID appears in the constructor's
        /// select but in neither Build nor Add.
        /// </summary>
        private decimal _UT_ID;
        private decimal _CS_ID;
        private string _PIU_GENDER = string.Empty;

        #endregion

        #region Construtores
        /// <summary>
        /// Loads one row by key: builds a select from QUERYPREINSERTUSERS, adds piu_id as a number,
        /// fetches a single row from a database that the DataBase singleton creates, and passes
        /// that row to the inherited ReflectRow.
        /// </summary>
        public PreInsertUsers(decimal piu_id)
        {
            SelectCommand cmdAux = new SelectCommand(QUERYPREINSERTUSERS);
            // This field's name has to match the >>PIU_ID marker in the query text.
            cmdAux.Fields.Add("PIU_ID", piu_id, ItemType.Number);
            ReflectRow(cmdAux.ReturnDataRow(DataBase.Instance.CreateDatabase()));
        }

        /// <summary>
        /// Leaves every field at its default (0, "" or DateTime.MinValue), so callers can set
        /// properties one by one before Add.
        /// </summary>
        public PreInsertUsers()
        { }

        /// <summary>
        /// Takes 28 values in column order and passes them straight to Build; the object-typed
        /// parameters accept DBNull.Value for the nullable columns.
        /// </summary>
        public PreInsertUsers(decimal piu_id, string piu_name, object piu_document, object piu_document2, DateTime piu_birthdate, string piu_namemother, object piu_namefather, string piu_email, decimal piu_area_code, string piu_phone_number, string st_code, string piu_address, string piu_addnbr, object piu_addcomp, string piu_district, string piu_city, string piu_zip, object piu_comment, decimal ut_id, object piu_key1, object piu_key2, object piu_key3, object piu_key4, object piu_key5, object piu_key6, object piu_key7, object piu_key8, string piu_status)
        {
            Build(piu_id, piu_name, piu_document, piu_document2, piu_birthdate, piu_namemother, piu_namefather, piu_email, piu_area_code, piu_phone_number, st_code, piu_address, piu_addnbr, piu_addcomp, piu_district, piu_city, piu_zip, piu_comment, ut_id, piu_key1, piu_key2, piu_key3, piu_key4, piu_key5, piu_key6, piu_key7, piu_key8, piu_status);
        }
        #endregion

        #region Métodos

        #region Build
        /// <summary>
        /// Copies each argument into its property, turning DBNull.Value into either an untouched
        /// field or "", then records the raw arguments in the base Row through BuildRow. CS_ID and
        /// PIU_GENDER are not among the parameters and keep their current values.
        /// </summary>
        public void Build(decimal piu_id, string piu_name, object piu_document, object piu_document2, DateTime piu_birthdate, string piu_namemother, object piu_namefather, string piu_email, decimal piu_area_code, string piu_phone_number, string st_code, string piu_address, string piu_addnbr, object piu_addcomp, string piu_district, string piu_city, string piu_zip, object piu_comment, decimal ut_id, object piu_key1, object piu_key2, object piu_key3, object piu_key4, object piu_key5, object piu_key6, object piu_key7, object piu_key8, string piu_status)
        {
            this.PIU_ID = piu_id;
            this.PIU_NAME = piu_name;
            // Document, document2, father's name, address complement and comment are assigned only
            // when not DBNull; otherwise the field keeps what it had, so calling Build twice on
            // one instance can carry an old value forward.
            if (!(piu_document.Equals(DBNull.Value)))
                this.PIU_DOCUMENT = piu_document.ToString();
            if (!(piu_document2.Equals(DBNull.Value)))
                this.PIU_DOCUMENT2 = piu_document2.ToString();
            this.PIU_BIRTHDATE = piu_birthdate;
            this.PIU_NAMEMOTHER = piu_namemother;
            if (!(piu_namefather.Equals(DBNull.Value)))
                this.PIU_NAMEFATHER = piu_namefather.ToString();
            this.PIU_EMAIL = piu_email;
            this.PIU_AREA_CODE = piu_area_code;
            this.PIU_PHONE_NUMBER = piu_phone_number;
            this.ST_CODE = st_code;
            this.PIU_ADDRESS = piu_address;
            this.PIU_ADDNBR = piu_addnbr;
            if (!(piu_addcomp.Equals(DBNull.Value)))
                this.PIU_ADDCOMP = piu_addcomp.ToString();
            this.PIU_DISTRICT = piu_district;
            this.PIU_CITY = piu_city;
            this.PIU_ZIP = piu_zip;
            if (!(piu_comment.Equals(DBNull.Value)))
                this.PIU_COMMENT = piu_comment.ToString();
            this.UT_ID = ut_id;
            // The keys are handled differently from the fields above: DBNull always becomes "", so
            // a second Build clears an earlier key. The != compares references, which works
            // because DBNull.Value is the single DBNull instance.
            this.PIU_KEY1 = (piu_key1 != DBNull.Value ? piu_key1.ToString() : "");
            this.PIU_KEY2 = (piu_key2 != DBNull.Value ? piu_key2.ToString() : "");
            this.PIU_KEY3 = (piu_key3 != DBNull.Value ? piu_key3.ToString() : "");
            this.PIU_KEY4 = (piu_key4 != DBNull.Value ? piu_key4.ToString() : "");
            this.PIU_KEY5 = (piu_key5 != DBNull.Value ? piu_key5.ToString() : "");
            this.PIU_KEY6 = (piu_key6 != DBNull.Value ? piu_key6.ToString() : "");
            this.PIU_KEY7 = (piu_key7 != DBNull.Value ? piu_key7.ToString() : "");
            this.PIU_KEY8 = (piu_key8 != DBNull.Value ? piu_key8.ToString() : "");
            // Status is copied from the argument, but Add ignores it and always inserts W.
            this.PIU_STATUS = piu_status;


            // The array holds 27 values in parameter order, from piu_id through piu_key8, with
            // DBNull values passed unchanged; piu_status is not in it.
            BuildRow(this.Row, new object[] { piu_id, piu_name, piu_document, piu_document2, piu_birthdate, piu_namemother, piu_namefather, piu_email, piu_area_code, piu_phone_number, st_code, piu_address, piu_addnbr, piu_addcomp, piu_district, piu_city, piu_zip, piu_comment, ut_id, piu_key1, piu_key2, piu_key3, piu_key4, piu_key5, piu_key6, piu_key7, piu_key8 });
        }
        #endregion

        #region Add
        /// <summary>
        /// Inserts this object's values as a new PREINSERTUSERS row. The key comes from the table's
        /// sequence rather than from PIU_ID and is kept in a local, so PIU_ID is unchanged
        /// afterwards. Any failure, including one in the sequence read, is rethrown wrapped with
        /// the original as InnerException.
        /// </summary>
        public void Add()
        {
            try
            {
                // The sequence name comes from PreInsertUsersTd; this call and the insert each ask
                // DataBase.Instance for a database object.
                decimal piu_id = DataBaseSequence.GetNext(DataBase.Instance.CreateDatabase(), PreInsertUsersTd.SequenceName);
                InsertCommand cmdAux = new InsertCommand("PREINSERTUSERS");
                // Uses the local sequence value. For example, if the sequence yields 42, the row
                // is stored with PIU_ID 42 while this.PIU_ID keeps its earlier value, such as 0.
                cmdAux.Fields.Add("PIU_ID", piu_id, ItemType.Number);
                cmdAux.Fields.Add("PIU_NAME", this.PIU_NAME, ItemType.String);
                cmdAux.Fields.Add("PIU_DOCUMENT", this.PIU_DOCUMENT, ItemType.String);
                cmdAux.Fields.Add("PIU_DOCUMENT2", this.PIU_DOCUMENT2, ItemType.String);
                cmdAux.Fields.Add("PIU_BIRTHDATE", this.PIU_BIRTHDATE, ItemType.Date);
                cmdAux.Fields.Add("PIU_NAMEMOTHER", this.PIU_NAMEMOTHER, ItemType.String);
                cmdAux.Fields.Add("PIU_NAMEFATHER", this.PIU_NAMEFATHER, ItemType.String);
                cmdAux.Fields.Add("PIU_EMAIL", this.PIU_EMAIL, ItemType.String);
                cmdAux.Fields.Add("PIU_AREA_CODE", this.PIU_AREA_CODE, ItemType.Number);
                cmdAux.Fields.Add("PIU_PHONE_NUMBER", this.PIU_PHONE_NUMBER, ItemType.String);
                cmdAux.Fields.Add("ST_CODE", this.ST_CODE, ItemType.String);
                cmdAux.Fields.Add("PIU_ADDRESS", this.PIU_ADDRESS, ItemType.String);
                cmdAux.Fields.Add("PIU_ADDNBR", this.PIU_ADDNBR, ItemType.String);
                cmdAux.Fields.Add("PIU_ADDCOMP", this.PIU_ADDCOMP, ItemType.String);
                cmdAux.Fields.Add("PIU_DISTRICT", this.PIU_DISTRICT, ItemType.String);
                cmdAux.Fields.Add("PIU_CITY", this.PIU_CITY, ItemType.String);
                cmdAux.Fields.Add("PIU_ZIP", this.PIU_ZIP, ItemType.String);
                // Register date, register user and status are fixed here rather than taken from
                // properties: the current local time, "ADMIN", and "W" regardless of PIU_STATUS.
                cmdAux.Fields.Add("PIU_REGDATE", DateTime.Now, ItemType.Date);
                cmdAux.Fields.Add("PIU_REGUSER", "ADMIN", ItemType.String);
                cmdAux.Fields.Add("PIU_STATUS", "W", ItemType.String);
                cmdAux.Fields.Add("PIU_KEY1", this.PIU_KEY1, ItemType.String);
                cmdAux.Fields.Add("PIU_KEY2", this.PIU_KEY2, ItemType.String);
                cmdAux.Fields.Add("PIU_KEY3", this.PIU_KEY3, ItemType.String);
                cmdAux.Fields.Add("PIU_KEY4", this.PIU_KEY4, ItemType.String);
                cmdAux.Fields.Add("PIU_KEY5", this.PIU_KEY5, ItemType.String);
                cmdAux.Fields.Add("PIU_KEY6", this.PIU_KEY6, ItemType.String);
                cmdAux.Fields.Add("PIU_KEY7", this.PIU_KEY7, ItemType.String);
                cmdAux.Fields.Add("PIU_KEY8", this.PIU_KEY8, ItemType.String);
                cmdAux.Fields.Add("PIU_COMMENT", this.PIU_COMMENT, ItemType.String);
                // UT_ID is the last column sent; CS_ID and PIU_GENDER are not written, so they get
                // whatever the table gives omitted columns.
                cmdAux.Fields.Add("UT_ID", this.UT_ID, ItemType.Number);

                cmdAux.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception err)
            {
                // Wraps any exception, keeping the original as InnerException so the underlying
                // provider error is still reachable.
                throw new System.Exception("Erro ao atualizar", err);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Sets PIU_STATUS and PIU_REGUSER on the one row whose key equals this.PIU_ID; other
        /// columns and the object's own PIU_STATUS property stay as they are. If PIU_ID is still 0,
        /// as on a fresh object after Add, it updates a row keyed 0 if one exists, or none.
        /// </summary>
        public void UpdateStatus(string REGUSER, string STATUS)
        {
            try
            {
                UpdateCommand cmdAux = new UpdateCommand("preinsertusers");
                cmdAux.Fields.Add("PIU_STATUS", STATUS, ItemType.String);
                cmdAux.Fields.Add("PIU_REGUSER", REGUSER, ItemType.String);
                // The <<PIU_ID marker pairs by name with the Conditions entry added on the next
                // line.
                cmdAux.Condition = " WHERE PIU_ID = <<PIU_ID";
                cmdAux.Conditions.Add("PIU_ID", this.PIU_ID, ItemType.Number);
                cmdAux.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception err)
            {
                // Handles failures the same way as Add: the caught exception becomes the
                // InnerException of a new generic one.
                throw new System.Exception("Erro ao inserir", err);
            }
        }
        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// The attributes mark it PrimaryKey and ReadOnly, but the C# setter is public and Build
        /// assigns the key through it.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1), PrimaryKey, ReadOnly, Hidden(false, false, true)]
        public decimal PIU_ID
        {
            get { return _PIU_ID; }
            set { _PIU_ID = value; }
        }

        /// <summary>
        /// The third PropertyDetails argument is a positive size on every String-typed entry and -1
        /// on every Decimal or DateTime entry.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 100)]
        public string PIU_NAME
        {
            get { return _PIU_NAME; }
            set { _PIU_NAME = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 50)]
        public string PIU_DOCUMENT
        {
            get { return _PIU_DOCUMENT; }
            set { _PIU_DOCUMENT = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 50)]
        public string PIU_DOCUMENT2
        {
            get { return _PIU_DOCUMENT2; }
            set { _PIU_DOCUMENT2 = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime PIU_BIRTHDATE
        {
            get { return _PIU_BIRTHDATE; }
            set { _PIU_BIRTHDATE = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 100)]
        public string PIU_NAMEMOTHER
        {
            get { return _PIU_NAMEMOTHER; }
            set { _PIU_NAMEMOTHER = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 100)]
        public string PIU_NAMEFATHER
        {
            get { return _PIU_NAMEFATHER; }
            set { _PIU_NAMEFATHER = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 100)]
        public string PIU_EMAIL
        {
            get { return _PIU_EMAIL; }
            set { _PIU_EMAIL = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PIU_AREA_CODE
        {
            get { return _PIU_AREA_CODE; }
            set { _PIU_AREA_CODE = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 10)]
        public string PIU_PHONE_NUMBER
        {
            get { return _PIU_PHONE_NUMBER; }
            set { _PIU_PHONE_NUMBER = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 2)]
        public string ST_CODE
        {
            get { return _ST_CODE; }
            set { _ST_CODE = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 200)]
        public string PIU_ADDRESS
        {
            get { return _PIU_ADDRESS; }
            set { _PIU_ADDRESS = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 15)]
        public string PIU_ADDNBR
        {
            get { return _PIU_ADDNBR; }
            set { _PIU_ADDNBR = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 50)]
        public string PIU_ADDCOMP
        {
            get { return _PIU_ADDCOMP; }
            set { _PIU_ADDCOMP = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 100)]
        public string PIU_DISTRICT
        {
            get { return _PIU_DISTRICT; }
            set { _PIU_DISTRICT = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 100)]
        public string PIU_CITY
        {
            get { return _PIU_CITY; }
            set { _PIU_CITY = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string PIU_ZIP
        {
            get { return _PIU_ZIP; }
            set { _PIU_ZIP = value; }
        }
        /// <summary>
        /// The eight key properties share size 8; Build sets each to "" when its argument is
        /// DBNull.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string PIU_KEY1
        {
            get { return _PIU_KEY1; }
            set { _PIU_KEY1 = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string PIU_KEY2
        {
            get { return _PIU_KEY2; }
            set { _PIU_KEY2 = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string PIU_KEY3
        {
            get { return _PIU_KEY3; }
            set { _PIU_KEY3 = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string PIU_KEY4
        {
            get { return _PIU_KEY4; }
            set { _PIU_KEY4 = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string PIU_KEY5
        {
            get { return _PIU_KEY5; }
            set { _PIU_KEY5 = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string PIU_KEY6
        {
            get { return _PIU_KEY6; }
            set { _PIU_KEY6 = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string PIU_KEY7
        {
            get { return _PIU_KEY7; }
            set { _PIU_KEY7 = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string PIU_KEY8
        {
            get { return _PIU_KEY8; }
            set { _PIU_KEY8 = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string PIU_COMMENT
        {
            get { return _PIU_COMMENT; }
            set { _PIU_COMMENT = value; }
        }
        /// <summary>
        /// Holds whatever Build or the constructor set; Add does not use it, and UpdateStatus
        /// writes the table without changing this property.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public string PIU_STATUS
        {
            get { return _PIU_STATUS; }
            set { _PIU_STATUS = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 8)]
        public decimal UT_ID
        {
            get { return _UT_ID; }
            set { _UT_ID = value; }
        }

        /// <summary>
        /// Appears in the constructor's select only; none of Build, Add or UpdateStatus touches it.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CS_ID
        {
            get { return _CS_ID; }
            set { _CS_ID = value; }
        }

        /// <summary>
        /// A size-1 string; like CS_ID, it is in the constructor's select but not in Build or Add.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 1)]
        public string PIU_GENDER
        {
            get { return _PIU_GENDER; }
            set { _PIU_GENDER = value; }
        }
        #endregion

    }
}

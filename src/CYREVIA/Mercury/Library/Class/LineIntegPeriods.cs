using System;
using System.Collections.Generic;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using System.Data;
using CYREVIA.Mercury.Library.Collections;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    #region LineIntegPeriods
    /// <summary>
    /// Holds one row of LINEINTEGPERIODS; the CrossReference attribute names, as strings,
    /// ADDTimeLimits, GetTimeLimits and GetBoundTimeLimits, which match the methods declared below,
    /// so the strings and the method names have to be kept in step.
    /// </summary>
    [Serializable()]
    [ClassDetails("Integ. Períodos")]
    [Attributes.CrossReference("Limite de Tempo", "ADDTimeLimits", "GetTimeLimits", "GetBoundTimeLimits")]
    public sealed class LineIntegPeriods : Base.Object
    {

        #region Queries
        /// <summary>
        /// Loads one period; the &gt;&gt;LIP_ID placeholder is filled from the field of the same
        /// name that the id constructor adds.
        /// </summary>
        const string QUERYCONSTRUCTOR = "SELECT LIP_ID,LIP_DESC,LIP_STATUS,LIP_REGDATE,LIP_REGUSER,LIP_STARTTIME,LIP_ENDTIME,LIP_INTEGTIME FROM LINEINTEGPERIODS WHERE LIP_ID = >>LIP_ID";
        /// <summary>
        /// Removes every time-limit link of one period at once; ADDTimeLimits runs it inside its
        /// transaction before rebuilding the links.
        /// </summary>
        const string DELETEQUERY_LINEINTEGPERIODSXTIMELIMITS = " DELETE FROM lineintegperiodsxtimelimits WHERE LIP_ID = >>LIP_ID";
        #endregion

        #region Variables
        /// <summary>
        /// Backing fields, one per column selected by QUERYCONSTRUCTOR.
        /// </summary>
        private decimal _LIP_ID;
        private string _LIP_DESC;
        private string _LIP_STATUS;
        private DateTime _LIP_REGDATE;
        private string _LIP_REGUSER;
        private DateTime _LIP_STARTTIME;
        private DateTime _LIP_ENDTIME;
        private decimal _LIP_INTEGTIME;
        #endregion

        #region Constructors
        /// <summary>
        /// Fetches the row with the given id and passes it to ReflectRow to fill the instance.
        /// </summary>
        public LineIntegPeriods(decimal pLip_id)
        {
            SelectCommand aCommand = new SelectCommand(QUERYCONSTRUCTOR);
            aCommand.Fields.Add("LIP_ID", pLip_id, ItemType.Number);
            DataRow aDataRow = aCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(aDataRow);
        }
        /// <summary>
        /// Takes every column value directly and hands it to Build instead of running
        /// QUERYCONSTRUCTOR.
        /// </summary>
        public LineIntegPeriods(decimal pLip_id, string pLip_desc, string pLip_status, DateTime pLip_regdate, string pLip_reguser, DateTime pLip_starttime, DateTime pLip_endtime, decimal pLip_integtime)
        {
            Build(pLip_id, pLip_desc, pLip_status, pLip_regdate, pLip_reguser, pLip_starttime, pLip_endtime, pLip_integtime);
        }
        /// <summary>
        /// Leaves every field at its default (0, null, DateTime.MinValue); Add and Update read the
        /// properties, so they must be set before either is called.
        /// </summary>
        public LineIntegPeriods()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets every property, then calls BuildRow with the same values in the same order, so the
        /// fields and Row are filled from one argument list.
        /// </summary>
        public void Build(decimal pLip_id, string pLip_desc, string pLip_status, DateTime pLip_regdate, string pLip_reguser, DateTime pLip_starttime, DateTime pLip_endtime, decimal pLip_integtime)
        {
            LIP_ID = pLip_id;
            LIP_DESC = pLip_desc;
            LIP_STATUS = pLip_status;
            LIP_REGDATE = pLip_regdate;
            LIP_REGUSER = pLip_reguser;
            LIP_STARTTIME = pLip_starttime;
            LIP_ENDTIME = pLip_endtime;
            LIP_INTEGTIME = pLip_integtime;
            BuildRow(Row, pLip_id, pLip_desc, pLip_status, pLip_regdate, pLip_reguser, pLip_starttime, pLip_endtime, pLip_integtime);
        }
        /// <summary>
        /// Inserts a new row under a fresh id; LIP_ID is overwritten with the value from
        /// DataBase.Max.NextValue before anything is written, so an id set by the caller is ignored
        /// and the new id stays on the instance after success.
        /// </summary>
        public void Add()
        {
            try
            {
                LIP_ID = DataBase.Max.NextValue("LINEINTEGPERIODS", "LIP_ID");

                InsertCommand aCommand = new InsertCommand("LINEINTEGPERIODS");
                aCommand.Fields.Add("LIP_ID", LIP_ID, ItemType.Number);
                aCommand.Fields.Add("LIP_DESC", LIP_DESC, ItemType.String);
                aCommand.Fields.Add("LIP_STATUS", LIP_STATUS, ItemType.String);
                aCommand.Fields.Add("LIP_REGDATE", LIP_REGDATE, ItemType.Date);
                aCommand.Fields.Add("LIP_REGUSER", LIP_REGUSER, ItemType.String);
                aCommand.Fields.Add("LIP_STARTTIME", LIP_STARTTIME, ItemType.Date);
                aCommand.Fields.Add("LIP_ENDTIME", LIP_ENDTIME, ItemType.Date);
                // The time check sits after the fields are queued but before Execute, so an
                // invalid pair writes nothing. Full DateTime values are compared with a strict
                // greater-than: start 08:00 and end 08:00 pass, while start 09:00 and end 08:30
                // throw InvalidHour.
                if (LIP_STARTTIME > LIP_ENDTIME)
                {
                    throw new Exception("InvalidHour");
                }
                aCommand.Fields.Add("LIP_INTEGTIME", LIP_INTEGTIME, ItemType.Number);
                aCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception err)
            {
                // InvalidHour is rethrown with its bare message, while every other failure,
                // including one from NextValue, gets the Erro ao inserir prefix.
                if (err.Message == "InvalidHour")
                    throw new Exception(err.Message);
                
                throw new Exception("Erro ao inserir: " + err.Message);
            }
        }
        /// <summary>
        /// Writes every column except the id back to the row whose LIP_ID equals this instance's
        /// id; the id appears only in the WHERE condition, so it cannot be changed here.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand aCommand = new UpdateCommand("LINEINTEGPERIODS");

                aCommand.Fields.Add("LIP_DESC", LIP_DESC, ItemType.String);
                aCommand.Fields.Add("LIP_STATUS", LIP_STATUS, ItemType.String);
                aCommand.Fields.Add("LIP_REGDATE", LIP_REGDATE, ItemType.Date);
                aCommand.Fields.Add("LIP_REGUSER", LIP_REGUSER, ItemType.String);
                aCommand.Fields.Add("LIP_STARTTIME", LIP_STARTTIME, ItemType.Date);
                aCommand.Fields.Add("LIP_ENDTIME", LIP_ENDTIME, ItemType.Date);
                aCommand.Fields.Add("LIP_INTEGTIME", LIP_INTEGTIME, ItemType.Number);
                // Same start/end rule as Add, checked before Execute so a rejected pair changes
                // nothing.
                if (LIP_STARTTIME > LIP_ENDTIME)
                {
                    throw new Exception("InvalidHour");
                }

                // The <<LIP_ID placeholder is filled from the Conditions entry of the same name,
                // not from Fields.
                aCommand.Condition = " WHERE LIP_ID = <<LIP_ID";
                aCommand.Conditions.Add("LIP_ID", LIP_ID, ItemType.Number);

                aCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception err)
            {
                // As in Add, InvalidHour keeps its bare message and other errors get the Erro ao
                // atualizar prefix.
                if(err.Message == "InvalidHour")
                    throw new Exception(err.Message);
                
                throw new Exception("Erro ao atualizar: " + err.Message);
            }
        }
         /// <summary>
         /// Rewrites the period-to-time-limit links from a collection of cross references in one
         /// transaction. A kept item (DELETE false) inserts the pair MASTERID/ID, and a DELETE item
         /// wipes all links of its MASTERID. The first kept item also wipes its MASTERID's links
         /// before inserting, so the kept items replace the old set. Order matters: for [A kept, B
         /// delete, C kept] with one master, A clears and inserts A, B clears again and removes A,
         /// then C is inserted, leaving only C.
         /// </summary>
         public void ADDTimeLimits(CrossReferenceCollection pColl)
        {
            Framework.DataBase.Transaction aTransaction = new Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // vCnt counts inserts made in this call, not per master, so the clearing before an
                // insert runs once per call even if items carry different MASTERID values.
                int vCnt = 0;
                decimal vId;
                decimal vMasterId;
                bool vDelete;
                // An empty collection reaches Commit without touching any row.
                foreach (CrossReference vCrossReference in pColl)
                {
                    vId = vCrossReference.ID;
                    vMasterId = vCrossReference.MASTERID;
                    vDelete = vCrossReference.DELETE;
                    if (!vDelete)
                    {
                        //garante delete somente no primeiro
                        if (vCnt == 0)
                        {
                            SqlQuery vDelCommand = new SqlQuery(aTransaction, DELETEQUERY_LINEINTEGPERIODSXTIMELIMITS);
                            vDelCommand.AddParameter("LIP_ID", vMasterId);
                            vDelCommand.ExecuteNonQuery();

                        }

                        InsertCommand aCommand = new InsertCommand("LINEINTEGPERIODSXTIMELIMITS");
                        aCommand.Fields.Add("LIP_ID", vMasterId, ItemType.Number);
                        aCommand.Fields.Add("LIT_ID", vId, ItemType.Number);
                        aCommand.Execute(aTransaction);

                        vCnt++;
                    }
                    else
                    {
                        // A delete item removes every link of its master, not only the one with
                        // this ID.
                        SqlQuery vDelCommand = new SqlQuery(aTransaction, DELETEQUERY_LINEINTEGPERIODSXTIMELIMITS);
                        vDelCommand.AddParameter("LIP_ID", vMasterId);
                        vDelCommand.ExecuteNonQuery();
                    }
                }
                aTransaction.Commit();
            }
            catch (Exception err)
            {
                // Any failure rolls back every delete and insert made in the loop, then rethrows
                // the same exception object.
                aTransaction.Rollback();
                throw err;
            }
        }
        /// <summary>
        /// Lists the time limits with status A as id/description pairs; it ignores this period, so
        /// every instance gets the same list.
        /// </summary>
        public IObject[] GetTimeLimits()
        {
            return Base.Object.List(typeof(CrossReferenceList), "SELECT LIT_ID,LIT_DESC FROM " +
                                                                            "LINEINTEGTIMELIMITS " +
                                                                            "WHERE LIT_STATUS = 'A'");
        }
        /// <summary>
        /// Lists the time limits linked to the given period, joining the link table to
        /// LINEINTEGTIMELIMITS for the description. There is no status filter, so a linked limit
        /// whose status is not A still appears. The id is appended to the SQL text as the decimal's
        /// string form rather than passed as a parameter.
        /// </summary>
        public IObject[] GetBoundTimeLimits(decimal pLIP_ID)
        {
            return Base.Object.List(typeof(CrossReferenceList), "SELECT LIPXLIT.LIT_ID,LIT.LIT_DESC " +
                                                                            "FROM lineintegperiodsxtimelimits LIPXLIT " +
                                                                            "JOIN LINEINTEGTIMELIMITS LIT ON LIPXLIT.LIT_ID = LIT.LIT_ID " +
                                                                            "WHERE LIPXLIT.LIP_ID=" + pLIP_ID);
        }       
        #endregion

        #region Properties
        /// <summary>
        /// Surrogate key; Add replaces it with the next value from DataBase.Max, and Update uses it
        /// only in the WHERE condition.
        /// </summary>
        [Hidden(false, false, true)]
        [PrimaryKey()]
        [ReadOnly()]
        [PropertyDetails("Id", VarType.Decimal)]
        public decimal LIP_ID
        {
            get { return _LIP_ID; }
            set { _LIP_ID = value; }
        }
        /// <summary>
        /// Description, with a length of 30 in its PropertyDetails.
        /// </summary>
        [UniLine]
       
        [PropertyDetails("Descrição", VarType.String,30)]
        public string LIP_DESC
        {
            get { return _LIP_DESC; }
            set { _LIP_DESC = value; }
        }
        /// <summary>
        /// Start time; the pattern accepts 00:00 to 23:59 with two-digit hours and minutes, so
        /// 07:05 passes but 7:05 and 24:00 do not. Add and Update refuse a start later than
        /// LIP_ENDTIME.
        /// </summary>
        [PropertyDetails("Início", VarType.Time, 5, InterfaceType.Time)]
        [RegularExpression(@"^([0-1][0-9]|[2][0-3]):([0-5][0-9])$", "Formato de horário incorreto (correto: 00:00 até 23:59).")]
        public DateTime LIP_STARTTIME
        {
            get { return _LIP_STARTTIME; }
            set { _LIP_STARTTIME = value; }
        }
        /// <summary>
        /// End time, with the same pattern as the start; Add and Update refuse it when it is
        /// earlier than LIP_STARTTIME.
        /// </summary>
        [PropertyDetails("fim", VarType.Time, 5, InterfaceType.Time)]
        [RegularExpression(@"^([0-1][0-9]|[2][0-3]):([0-5][0-9])$", "Formato de horário incorreto (correto: 00:00 até 23:59).")]
        public DateTime LIP_ENDTIME
        {
            get { return _LIP_ENDTIME; }
            set { _LIP_ENDTIME = value; }
        }
        /// <summary>
        /// Integration time, validated as a whole number from 1 to 999.
        /// </summary>
        [PropertyDetails("Tempo", VarType.Decimal, 10)]
        [RangesValidator("Apenas Número", System.Web.UI.WebControls.ValidationDataType.Integer, "1", "999")]
        public decimal LIP_INTEGTIME
        {
            get { return _LIP_INTEGTIME; }
            set { _LIP_INTEGTIME = value; }
        }

        /// <summary>
        /// One-character status code shown in a combo box filled from BaseStatusCollection.
        /// </summary>
        [PropertyDetails("Status", VarType.String,1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string LIP_STATUS
        {
            get { return _LIP_STATUS; }
            set { _LIP_STATUS = value; }
        }
        /// <summary>
        /// Registration date; its DefaultValue is the string REGDATE, not a date.
        /// </summary>
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime LIP_REGDATE
        {
            get { return _LIP_REGDATE; }
            set { _LIP_REGDATE = value; }
        }

        /// <summary>
        /// Registering user, length 20; its DefaultValue is the string REGUSER.
        /// </summary>
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        [PropertyDetails("Usuário", VarType.String,20)]
        public string LIP_REGUSER
        {
            get { return _LIP_REGUSER; }
            set { _LIP_REGUSER = value; }
        }

        #endregion
    }
    #endregion
    #region LineIntegrationDataType
    /// <summary>
    /// Immutable code and description pair: both values are fixed by the constructor and exposed
    /// only through getters.
    /// </summary>
    public sealed class LineIntegrationDataType : Base.Object
    {
        #region members

        private string _CODE;
        private string _DESC;

        #endregion

        #region properties

        public string CODE
        {
            get { return _CODE; }
        }

        public string DESC
        {
            get { return _DESC; }
        }

        #endregion

        #region constructor/destructor

        public LineIntegrationDataType(string pCode, string pDesc)
        {
            _CODE = pCode;
            _DESC = pDesc;
        }

        #endregion
    }
    #endregion
    #region LineIntegrationDtXApps
    /// <summary>
    /// Holds one row of LINEINTEGRATIONDTXAPPS, tying an LI_ID and LID_DATE to one application of
    /// one issuer, with an integration value and an optional time group in LITG_ID, where 0 or less
    /// is treated as no group.
    /// </summary>
    [Serializable()]
    public sealed class LineIntegrationDtXApps : Base.Object
    {
        #region Queries

        public const string CONST_LineIntegrationDtXApps_By_LI_ID = @"SELECT
                                                                        LDT.LIDAPP_ID,
                                                                        LDT.LI_ID,
                                                                        LDT.LID_DATE,
                                                                        LDT.APP_ISS_ID,
                                                                        LDT.APP_ID,
                                                                        LDT.LIDAPP_INTEGVALUE,
                                                                        LDT.LIDAPP_STATUS,
                                                                        LDT.LIDAPP_REGDATE,
                                                                        LDT.LIDAPP_REGUSER,
                                                                        LITG.LITG_ID,
                                                                        APP.APP_DESCSHORT,
                                                                        LITG.LITG_DESC,
                                                                        ISS.ISS_DESCSHORT
                                                                    FROM
                                                                        LINEINTEGRATIONDTXAPPS LDT
                                                                            INNER JOIN APPLICATIONS APP ON LDT.APP_ID = APP.APP_ID AND LDT.APP_ISS_ID = APP.ISS_ID
                                                                            INNER JOIN ISSUERS ISS ON APP.ISS_ID = ISS.ISS_ID
                                                                            LEFT OUTER JOIN LINEINTEGTIMEGROUPS LITG ON LITG.LITG_ID = LDT.LITG_ID
                                                                    WHERE
                                                                        LIDAPP_STATUS = 'A' AND
                                                                        LI_ID = >>LI_ID AND
                                                                        LID_DATE = >>LID_DATE";

        /// <summary>
        /// Looks a row up by LI_ID, LID_DATE, issuer and application rather than by its own id.
        /// </summary>
        const string QUERYCONSTRUCTOR = "SELECT LID_APP_ID, LI_ID, LID_DATE, APP_ISS_ID, APP_ID, LIDAPP_INTEGVALUE, LIDAPP_STATUS, LIDAPP_REGDATE, LIDAPP_REGUSER, LITG_ID FROM LINEINTEGRATIONDTXAPPS WHERE LI_ID = >>li_id AND LID_DATE = >>lid_date AND APP_ISS_ID = >>APP_ISS_ID AND APP_ID = >>APP_ID";
        /// <summary>
        /// Looks a row up by its own id; the single-id constructor runs it.
        /// </summary>
        const string QUERYCONSTRUCTORWITHLIDAPP_ID = "SELECT LIDAPP_ID, LI_ID, LID_DATE, APP_ISS_ID, APP_ID, LIDAPP_INTEGVALUE, LIDAPP_STATUS, LIDAPP_REGDATE, LIDAPP_REGUSER, LITG_ID FROM LINEINTEGRATIONDTXAPPS WHERE LIDAPP_ID = >>LIDAPP_ID";
        #endregion

        #region Variables
        private decimal _LIDAPP_ID;
        private decimal _LI_ID;
        private DateTime _LID_DATE;
        private decimal _APP_ISS_ID;
        private decimal _APP_ID;
        private decimal _LIDAPP_INTEGVALUE;
        private string _LIDAPP_STATUS;
        private DateTime _LIDAPP_REGDATE;
        private string _LIDAPP_REGUSER;
        private decimal _LITG_ID;

        #endregion

        #region Constructors
        /// <summary>
        /// Loads the row with the given LIDAPP_ID and passes it to ReflectRow to fill the instance.
        /// </summary>
        public LineIntegrationDtXApps(decimal pLidApp_Id)
        {
            SelectCommand aCommand = new SelectCommand(QUERYCONSTRUCTORWITHLIDAPP_ID);
            aCommand.Fields.Add("LIDAPP_ID", pLidApp_Id, ItemType.Number);
            DataRow aDataRow = aCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(aDataRow);
        }
        public LineIntegrationDtXApps()
        {
        }
        public LineIntegrationDtXApps(decimal pLidApp_Id, decimal pLi_id, DateTime pLid_date, decimal pApp_Iss_Id, decimal pApp_Id, decimal pLidApp_integvalue, string pLidApp_status, DateTime pLidApp_regdate, string pLidApp_reguser, decimal pLitg_id)
        {
            Build(pLidApp_Id, pLi_id, pLid_date, pApp_Iss_Id, pApp_Id, pLidApp_integvalue, pLidApp_status, pLidApp_regdate, pLidApp_reguser, pLitg_id);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets every value, writing three straight to the backing fields and the rest through
        /// plain properties, which has the same effect. It then calls BuildRow with the same
        /// arguments in the same order.
        /// </summary>
        public void Build(decimal pLidApp_Id, decimal pLi_id, DateTime pLid_date, decimal pApp_Iss_Id, decimal pApp_Id, decimal pLidApp_integvalue, string pLidApp_status, DateTime pLidApp_regdate, string pLidApp_reguser, decimal pLitg_id)
        {
            _LIDAPP_ID = pLidApp_Id;
            LI_ID = pLi_id;
            LID_DATE = pLid_date;
            _APP_ISS_ID = pApp_Iss_Id;
            _APP_ID = pApp_Id;
            LIDAPP_INTEGVALUE = pLidApp_integvalue;
            LIDAPP_STATUS = pLidApp_status;
            LIDAPP_REGDATE = pLidApp_regdate;
            LIDAPP_REGUSER = pLidApp_reguser;
            LITG_ID = pLitg_id;
            BuildRow(Row, pLidApp_Id, pLi_id, pLid_date, pApp_Iss_Id, pApp_Id, pLidApp_integvalue, pLidApp_status, pLidApp_regdate, pLidApp_reguser, pLitg_id);
        }
        /// <summary>
        /// Inserts a new row; LIDAPP_ID is replaced by the next value from DataBase.Max before the
        /// insert and stays on the instance afterwards. Any failure, including one from NextValue,
        /// is wrapped with the original kept as the inner exception.
        /// </summary>
        public void Add()
        {
            try
            {
                LIDAPP_ID = DataBase.Max.NextValue("LINEINTEGRATIONDTXAPPS", "LIDAPP_ID");

                InsertCommand aCommand = new InsertCommand("LINEINTEGRATIONDTXAPPS");
                aCommand.Fields.Add("LIDAPP_ID", LIDAPP_ID, ItemType.Number);
                aCommand.Fields.Add("LI_ID", LI_ID, ItemType.Number);
                aCommand.Fields.Add("LID_DATE", LID_DATE, ItemType.Date);
                aCommand.Fields.Add("APP_ISS_ID", APP_ISS_ID, ItemType.Number);
                aCommand.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                aCommand.Fields.Add("LIDAPP_INTEGVALUE", LIDAPP_INTEGVALUE, ItemType.Number);
                aCommand.Fields.Add("LIDAPP_STATUS", LIDAPP_STATUS, ItemType.String);
                aCommand.Fields.Add("LIDAPP_REGDATE", LIDAPP_REGDATE, ItemType.Date);
                aCommand.Fields.Add("LIDAPP_REGUSER", LIDAPP_REGUSER, ItemType.String);
                // A LITG_ID of 0 or less leaves the column out of the insert, so the row is stored
                // with no time group.
                if (LITG_ID > 0)
                    aCommand.Fields.Add("LITG_ID", LITG_ID, ItemType.Number);
                aCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao atualizar", err);
            }
        }
        /// <summary>
        /// Updates the row with this LIDAPP_ID; LI_ID and LID_DATE are not in the field list, so
        /// they keep their stored values.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand aCommand = new UpdateCommand("LINEINTEGRATIONDTXAPPS");
                aCommand.Fields.Add("APP_ISS_ID", APP_ISS_ID, ItemType.Number);
                aCommand.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                aCommand.Fields.Add("LIDAPP_INTEGVALUE", LIDAPP_INTEGVALUE, ItemType.Number);
                aCommand.Fields.Add("LIDAPP_STATUS", LIDAPP_STATUS, ItemType.String);
                aCommand.Fields.Add("LIDAPP_REGDATE", LIDAPP_REGDATE, ItemType.Date);
                aCommand.Fields.Add("LIDAPP_REGUSER", LIDAPP_REGUSER, ItemType.String);
                // Unlike Add, a LITG_ID of 0 or less writes null, so an update clears a time group
                // that was set before.
                if (LITG_ID > 0)
                    aCommand.Fields.Add("LITG_ID", LITG_ID, ItemType.Number);
                else
                    aCommand.Fields.Add("LITG_ID", null, ItemType.Number);
                // The id goes through Conditions, so it selects the row and is not written.
                aCommand.Condition = "WHERE LIDAPP_ID = <<LIDAPP_ID";
                aCommand.Conditions.Add("LIDAPP_ID", LIDAPP_ID.ToString() == "" ? null : LIDAPP_ID as object, ItemType.Number);
                aCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao Atualizar", err);
            }
        }

        /// <summary>
        /// Soft delete: stamps this instance's row with status I, the current time and
        /// LIDAPP_REGUSER, leaving the row in place; the instance's own properties are not changed.
        /// </summary>
        public void Delete()
        {
            try
            {
                UpdateCommand aCommand = new UpdateCommand("LINEINTEGRATIONDTXAPPS");
                aCommand.Fields.Add("LIDAPP_STATUS", "I", ItemType.String);
                aCommand.Fields.Add("LIDAPP_REGDATE", DateTime.Now, ItemType.Date);
                aCommand.Fields.Add("LIDAPP_REGUSER", LIDAPP_REGUSER, ItemType.String);
                aCommand.Condition = "WHERE LIDAPP_ID = <<LIDAPP_ID";
                aCommand.Conditions.Add("LIDAPP_ID", LIDAPP_ID.ToString() == "" ? null : LIDAPP_ID as object, ItemType.Number);
                aCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao Excluir", err);
            }
        }
        /// <summary>
        /// Same soft delete for the row with the given id, but the user stamped is still this
        /// instance's LIDAPP_REGUSER, so it needs to be set before the call.
        /// </summary>
        public void Delete(decimal pLidApp_Id)
        {
            try
            {
                UpdateCommand aCommand = new UpdateCommand("LINEINTEGRATIONDTXAPPS");
                aCommand.Fields.Add("LIDAPP_STATUS", "I", ItemType.String);
                aCommand.Fields.Add("LIDAPP_REGDATE", DateTime.Now, ItemType.Date);
                aCommand.Fields.Add("LIDAPP_REGUSER", LIDAPP_REGUSER, ItemType.String);
                aCommand.Condition = "WHERE LIDAPP_ID = <<LIDAPP_ID";
                aCommand.Conditions.Add("LIDAPP_ID", pLidApp_Id, ItemType.Number);
                aCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao Excluir", err);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Surrogate key; Add assigns it, and Update and Delete select the row by it.
        /// </summary>
        [Hidden(false, false, true)]
        [PrimaryKey]
        [PropertyDetails("Id", VarType.Decimal)]
        [ReadOnly]
        public decimal LIDAPP_ID
        {
            get { return _LIDAPP_ID; }
            set { _LIDAPP_ID = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal LI_ID
        {
            get { return _LI_ID; }
            set { _LI_ID = value; }
        }
        /// <summary>
        /// Date paired with LI_ID; CONST_LineIntegrationDtXApps_By_LI_ID matches it by equality.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime)]
        public DateTime LID_DATE
        {
            get { return _LID_DATE; }
            set { _LID_DATE = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal APP_ISS_ID
        {
            get { return _APP_ISS_ID; }
            set { _APP_ISS_ID = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal APP_ID
        {
            get { return _APP_ID; }
            set { _APP_ID = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal LIDAPP_INTEGVALUE
        {
            get { return _LIDAPP_INTEGVALUE; }
            set { _LIDAPP_INTEGVALUE = value; }
        }
        /// <summary>
        /// Status code; Delete writes I, and CONST_LineIntegrationDtXApps_By_LI_ID returns only
        /// rows with A.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string LIDAPP_STATUS
        {
            get { return _LIDAPP_STATUS; }
            set { _LIDAPP_STATUS = value; }
        }
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime LIDAPP_REGDATE
        {
            get { return _LIDAPP_REGDATE; }
            set { _LIDAPP_REGDATE = value; }
        }
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        [PropertyDetails("Usuário", VarType.String,20)]
        public string LIDAPP_REGUSER
        {
            get { return _LIDAPP_REGUSER; }
            set { _LIDAPP_REGUSER = value; }
        }
        /// <summary>
        /// Time group id; a value of 0 or less means no group, so Add omits the column and Update
        /// writes null.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal LITG_ID
        {
            get { return _LITG_ID; }
            set { _LITG_ID = value; }
        }

        #endregion
    }
    #endregion
}

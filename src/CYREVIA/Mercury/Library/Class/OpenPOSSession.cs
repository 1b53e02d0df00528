/*
 * Represents one open point-of-sale session, meaning a POS_SESSION row whose PS_ENDSESSION is
 * null, together with its device description, operator user name and device SD_ID. An instance
 * gets its values in one of two ways: it is loaded from the database by session id and device
 * code, or it is filled from values the caller supplies through Build. ForceCloseSession then ends
 * that session inside a single transaction, using stored procedures or plain SQL depending on a
 * setting and the database type. The static ReturnOpenPOS lists every open session for display.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class OpenPOSSession : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// The {0} slot sits right after the open-session filter, so whatever is formatted into it
        /// must continue the WHERE clause (for example text starting with AND) or be empty. The
        /// seven selected columns are in the same order that Build passes to BuildRow.
        /// </summary>
        public const string CONST_Get_Info = @"SELECT
                                                    PS.PS_ID,
                                                    PS.PS_STARTSESSION,
                                                    PS.PD_CODE,
                                                    PS.PRS_ID,
                                                    PD.PD_DESC,
                                                    USR.USR_NAME,
                                                    PD.SD_ID
                                                FROM
                                                    POS_SESSION PS
                                                        JOIN POS_DEVICE PD ON PD.PD_CODE = PS.PD_CODE
                                                        JOIN PERSONNEL PER ON PS.PRS_ID = PER.PRS_ID
                                                        JOIN USERS USR ON USR.USR_ID = PER.USR_ID
                                                WHERE
                                                        PS.PS_ENDSESSION IS NULL
                                                    {0}
                                                ORDER BY PS.PS_STARTSESSION DESC";

        /// <summary>
        /// The inner join to SCM_DEVICES drops open sessions whose device has no matching SD_ID
        /// row. Newest sessions come first. This query adds the device's operation type, start time
        /// and end time to the session columns.
        /// </summary>
        private const string QUERYSELECTPOS_SESSIONXPOS_DEVICE = @"SELECT
                                                                        PS.PS_ID,
                                                                        PS.PS_STARTSESSION,
                                                                        PS.PD_CODE,
                                                                        PS.PRS_ID,
                                                                        PD.PD_DESC,
                                                                        USR.USR_NAME,
                                                                        SD.SD_OPERATIONTYPE,
                                                                        SD.SD_STARTTIME,
                                                                        SD.SD_ENDTIME,
                                                                        SD.SD_ID
                                                                    FROM
                                                                        POS_SESSION PS
                                                                            JOIN POS_DEVICE PD ON PS.PD_CODE = PD.PD_CODE
                                                                            JOIN PERSONNEL PER ON PS.PRS_ID = PER.PRS_ID
                                                                            JOIN USERS USR ON USR.USR_ID = PER.USR_ID
                                                                            JOIN SCM_DEVICES SD ON PD.SD_ID = SD.SD_ID
                                                                    WHERE
                                                                        PS.PS_ENDSESSION IS NULL
                                                                    ORDER BY PS.PS_STARTSESSION DESC";

        /// <summary>
        /// Matches on both PS_ID and PD_CODE and only while PS_ENDSESSION is null, so a session
        /// that has already been closed returns no row. The &gt;&gt;PS_ID and &gt;&gt;PD_CODE
        /// placeholders are filled from the Fields added by the loading constructor.
        /// </summary>
        private const string QUERYSELECTOPENPOSSESSION = @"SELECT
                                                                PS.PS_ID,
                                                                PS.PS_STARTSESSION,
                                                                PS.PD_CODE,
                                                                PS.PRS_ID,
                                                                PD.PD_DESC,
                                                                USR.USR_NAME,
                                                                PD.SD_ID
                                                            FROM
                                                                POS_SESSION PS
                                                                    JOIN POS_DEVICE PD ON PS.PD_CODE = PD.PD_CODE
                                                                    JOIN PERSONNEL PER ON PS.PRS_ID = PER.PRS_ID
                                                                    JOIN USERS USR ON USR.USR_ID = PER.USR_ID
                                                            WHERE
                                                                    PS.PS_ENDSESSION IS NULL
                                                                AND PS.PS_ID = >>PS_ID
                                                                AND PS.PD_CODE = >>PD_CODE";

        /// <summary>
        /// Links every open ('O') or closed ('C') transaction of this device and operator to the
        /// session id. It must run before POS_TRANMT is set to 'Z' in ForceCloseSession, because
        /// after that update the status filter would match nothing and no links would be written.
        /// </summary>
        const string QUERYINSERTSELECTPOS_SESSIONXTRANMT = @"INSERT INTO POS_SESSIONXTRANMT (PS_ID,PTM_TRANNBR,PD_CODE) 
                SELECT >>PS_ID, PTM_TRANNBR,PD_CODE FROM POS_TRANMT WHERE PD_CODE = >>PD_CODE AND PTM_STATUS in ('O','C') AND PRS_ID = >>PRS_ID";

        public decimal _PS_ID;

        public DateTime _PS_STARTSESSION;

        public decimal _PD_CODE;

        public decimal _PRS_ID;

        public string _PD_DESC;
        
        public string _TP_NAMEONCARD;

        public string _USR_NAME;

        public decimal _TP_ID;

        public decimal _SD_ID;

        /// <summary>
        /// Loads a single open session by reading it back from the database. ReflectRow copies the
        /// returned row into this instance.
        /// </summary>
        public OpenPOSSession(decimal ps_id, decimal pd_code)
        {
            var query = new SelectCommand(QUERYSELECTOPENPOSSESSION);
            query.Fields.Add("PS_ID", ps_id);
            query.Fields.Add("PD_CODE", pd_code);
            DataRow dr = query.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            ReflectRow(dr);
        }

        /// <summary>
        /// Builds an instance from values that have already been read elsewhere, such as a row of
        /// CONST_Get_Info, without querying the database again.
        /// </summary>
        public OpenPOSSession(decimal pPS_ID, DateTime pPS_STARTSESSION, decimal pPD_CODE, decimal pPRS_ID, string pPD_DESC, string pUSR_NAME, decimal pSD_ID)
        {
            Build(pPS_ID, pPS_STARTSESSION, pPD_CODE, pPRS_ID, pPD_DESC, pUSR_NAME,pSD_ID);
        }

        /// <summary>
        /// Leaves every field at its default (0, DateTime.MinValue, null) until Build or the
        /// setters are called.
        /// </summary>
        public OpenPOSSession()
        {
        }

        /// <summary>
        /// Sets the properties and also writes the same seven values into Row, so the object's
        /// fields and its Row stay in step. The array order must match the column order of
        /// CONST_Get_Info.
        /// </summary>
        public void Build(decimal pPS_ID, DateTime pPS_STARTSESSION, decimal pPD_CODE, decimal pPRS_ID, string pPD_DESC, string pUSR_NAME, decimal pSD_ID)
        {
            PS_ID = pPS_ID;
            PS_STARTSESSION = pPS_STARTSESSION;
            PD_CODE = pPD_CODE;
            PRS_ID = pPRS_ID;
            PD_DESC = pPD_DESC;
            USR_NAME = pUSR_NAME;
            SD_ID = pSD_ID;
            BuildRow(Row, new object[] { pPS_ID, pPS_STARTSESSION, pPD_CODE, pPRS_ID, pPD_DESC,pUSR_NAME,pSD_ID }); 
        }

        /// <summary>
        /// Ends the session. Each step runs in one transaction, and any failure, including a
        /// failure of Commit itself, rolls that transaction back and is rethrown with this device's
        /// description.
        /// </summary>
        public void ForceCloseSession(string REGUSER)
        {
            Transaction trans = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            try
            {
                // Stays 0 when ALLOWSALEMULT is anything other than "1", so the multi-sale
                // procedure is skipped and closing goes ahead directly.
                decimal result = 0;
                string valueSP = Settings.ReturnSPValue("ALLOWSALEMULT");
                if(valueSP == "1")
                {
                    // Runs only when multiple sales are allowed. The procedure receives the device
                    // code and the user doing the closing, and reports a status in PRESULT.
                    SqlQuery query = new SqlQuery(trans,"SCM_CLOSE_SALESMULT");

                    IDataParameter paramPDCODE = query.DataBase.CreateParameter();
                    paramPDCODE.DbType = DbType.Decimal;
                    paramPDCODE.ParameterName = "PPDCODE";
                    paramPDCODE.Direction = ParameterDirection.Input;
                    paramPDCODE.Value = PD_CODE;

                    IDataParameter paramREGUSER = query.DataBase.CreateParameter();
                    paramREGUSER.DbType = DbType.String;
                    paramREGUSER.ParameterName = "VREGUSER";
                    paramREGUSER.Direction = ParameterDirection.Input;
                    paramREGUSER.Value = REGUSER;
                    
                    IDataParameter paramRESULT = query.DataBase.CreateParameter();
                    paramRESULT.DbType = DbType.Decimal;
                    paramRESULT.ParameterName = "PRESULT";
                    paramRESULT.Direction = ParameterDirection.Output;
                    paramRESULT.Value = 0;
                    
                    query.Parameters.Add(paramPDCODE);
                    query.Parameters.Add(paramREGUSER);
                    query.Parameters.Add(paramRESULT);
                    query.ExecuteNonQueryProc();

                    // Any status other than 0 skips the closing branch and reaches the bare throw
                    // below. The caller then sees the default System.Exception message after the
                    // device description.
                    result = Convert.ToDecimal(paramRESULT.Value);
                }

                if (result == 0)
                {
                    // On Oracle, the entire close is left to the scheduled-close procedure, keyed
                    // by SD_ID. The inline SQL in the else branch runs only on other database
                    // types.
                    if (trans.DataBase.DataBaseType == DataBaseType.Oracle)
                    {
                        SqlQuery query = new SqlQuery(trans, "SCM_SCHEDULED_CLOSESESSIONS");

                        IDataParameter paramPROCVERSION = query.DataBase.CreateParameter();
                        paramPROCVERSION.DbType = DbType.Decimal;
                        paramPROCVERSION.ParameterName = "P_PROC_VERSION";
                        paramPROCVERSION.Direction = ParameterDirection.Input;
                        paramPROCVERSION.Value = "10001";

                        IDataParameter paramPRESULT = query.DataBase.CreateParameter();
                        paramPRESULT.DbType = DbType.Decimal;
                        paramPRESULT.ParameterName = "P_RESULT";
                        paramPRESULT.Direction = ParameterDirection.Output;
                        paramPRESULT.Value = 0;

                        // An output string parameter needs a buffer size. This one holds up to
                        // 4000 characters of the procedure's error message.
                        System.Data.Common.DbParameter paramPRESULTMSG = query.DataBase.CreateParameter();
                        paramPRESULTMSG.Size = 4000;
                        paramPRESULTMSG.DbType = DbType.String;
                        paramPRESULTMSG.ParameterName = "P_RESULT_MSG";
                        paramPRESULTMSG.Direction = ParameterDirection.Output;
                        paramPRESULTMSG.Value = "";

                        IDataParameter paramSDID = query.DataBase.CreateParameter();
                        paramSDID.DbType = DbType.Decimal;
                        paramSDID.ParameterName = "P_SD_ID";
                        paramSDID.Direction = ParameterDirection.Input;
                        paramSDID.Value = SD_ID;

                        query.Parameters.Add(paramPROCVERSION);
                        query.Parameters.Add(paramPRESULT);
                        query.Parameters.Add(paramPRESULTMSG);
                        query.Parameters.Add(paramSDID);
                        query.ExecuteNonQueryProc();

                        // A P_RESULT of 0 means success and the transaction is committed. Any
                        // other value is turned into an exception carrying P_RESULT_MSG, which the
                        // catch block rolls back.
                        if (Convert.ToDecimal(paramPRESULT.Value) == 0)
                        {
                            trans.Commit();
                        }
                        else
                        {
                            throw new Exception(Convert.ToString(paramPRESULTMSG.Value));
                        }
                    }
                    else
                    {

                        // PS_ID (property) and _PRS_ID (field) read the same values as their
                        // counterparts, because the properties only wrap these public fields.
                        SqlQuery query = new SqlQuery(trans,QUERYINSERTSELECTPOS_SESSIONXTRANMT);
                        query.AddParameter("PS_ID", PS_ID);
                        query.AddParameter("PD_CODE", PD_CODE);
                        query.AddParameter("PRS_ID", _PRS_ID);
                        query.ExecuteNonQuery();

                        // Marks the same 'O' and 'C' transactions that were just linked with
                        // status 'Z'. These are the same device and operator filters as the
                        // insert, so both statements touch the same set of rows.
                        UpdateCommand update = new UpdateCommand("POS_TRANMT");
                        update.Fields.Add("PTM_STATUS", "Z");
                        update.Condition = "WHERE PD_CODE = <<PD_CODE AND PTM_STATUS in ('O','C') AND PRS_ID = <<PRS_ID";
                        update.Conditions.Add("PD_CODE", PD_CODE, ItemType.Numeric);
                        update.Conditions.Add("PRS_ID", _PRS_ID, ItemType.Numeric);
                        update.Execute(trans);

                        // Stamps the end time using the application server's local clock, not the
                        // database clock. Once this is set, the session no longer matches any of
                        // the open-session queries above.
                        UpdateCommand update1 = new UpdateCommand("POS_SESSION");
                        update1.Fields.Add("PS_ENDSESSION", DateTime.Now, ItemType.Date);
                        update1.Condition = "WHERE PD_CODE = <<PD_CODE AND PS_ID = <<PS_ID AND PRS_ID = <<PRS_ID";
                        update1.Conditions.Add("PD_CODE", PD_CODE, ItemType.Numeric);
                        update1.Conditions.Add("PRS_ID", _PRS_ID, ItemType.Numeric);
                        update1.Conditions.Add("PS_ID", _PS_ID, ItemType.Numeric);
                        update1.Execute(trans);
                        trans.Commit();
                    }
                } else
                {
                    throw new Exception();
                }
            }
            catch(Exception ex)
            {
                // Undoes whichever statements ran before the failure. The new exception keeps only
                // the original message text and does not attach the original exception as an inner
                // exception.
                trans.Rollback();
                throw new Exception("Falha ao forçar o fechamento do caixa do PDV " + PD_DESC + " " + ex.Message);
            }
        }

        /// <summary>
        /// Opens a fresh database connection for each call and returns one row per open session
        /// that has a device in SCM_DEVICES.
        /// </summary>
        public static DataTable ReturnOpenPOS()
        {
            SelectCommand select = new SelectCommand(QUERYSELECTPOS_SESSIONXPOS_DEVICE);
            return select.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        #region Encapsulamento

        /// <summary>
        /// Neither Build nor any query in this class fills TP_ID or TP_NAMEONCARD. They change only
        /// through their setters or through the public fields.
        /// </summary>
        public decimal TP_ID
        {
            set { _TP_ID = value; }
            get { return _TP_ID; }
        }

        public decimal PS_ID
        {
            set { _PS_ID = value; }
            get { return _PS_ID; }
        }
        public DateTime PS_STARTSESSION
        {
            set { _PS_STARTSESSION = value; }
            get { return _PS_STARTSESSION; }
        }
        public decimal PD_CODE
        {
            set { _PD_CODE = value; }
            get { return _PD_CODE; }
        }
        public decimal PRS_ID
        {
            set { _PRS_ID = value; }
            get { return _PRS_ID; }
        }

        public String PD_DESC
        {
            set { _PD_DESC = value; }
            get { return _PD_DESC; }
        }
        public String TP_NAMEONCARD
        {
            set { _TP_NAMEONCARD = value; }
            get { return _TP_NAMEONCARD; }
        }
        public String USR_NAME
        {
            set { _USR_NAME = value; }
            get { return _USR_NAME; }
        }

        /// <summary>
        /// Used as P_SD_ID when the Oracle procedure closes the session. It comes from
        /// POS_DEVICE.SD_ID when the instance is loaded or built from CONST_Get_Info.
        /// </summary>
        public decimal SD_ID
        {
            set { _SD_ID = value; }
            get { return _SD_ID; }
        }
        #endregion

    }
}

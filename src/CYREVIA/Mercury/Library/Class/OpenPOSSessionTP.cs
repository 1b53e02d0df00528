/*
 * Represents an open POS session together with its device, the operator's user name and the
 * device's active transport provider, and can force that session closed. An instance comes either
 * from the key constructor, which reloads one open session by id, device and provider, or from
 * Build with values from a list query such as CONST_Get_Info. ForceCloseSession relies on PS_ID,
 * PD_CODE, PRS_ID and TP_ID already being set. It may first call a stored procedure, then in one
 * transaction links the device's pending transactions to the session, sets their status to Z and
 * ends the session.
 */
using System;
using System.Data;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class OpenPOSSessionTP : CYREVIA.Mercury.Library.Base.Object
    {

        /// <summary>
        /// Its one member, Get_Info, has the same suffix as the public list query below.
        /// </summary>
        public enum SelectType
        {
            Get_Info
        }
        /// <summary>
        /// Lists sessions with no end time on active devices operated by active personnel, newest
        /// first. The LEFT JOINs keep sessions whose device has no active provider, with TP_ID and
        /// TP_NAMEONCARD null. A device linked to two active providers yields two rows for the same
        /// session. Text placed in the {0} slot follows the fixed filters, so it must be empty or
        /// start with AND.
        /// </summary>
        public const string CONST_Get_Info = @"SELECT PS.PS_ID, PS.PS_STARTSESSION, PS.PD_CODE, PS.PRS_ID, 
                                                    POS.PD_DESC, TP.TP_ID, TP.TP_NAMEONCARD, U.USR_NAME
                                                FROM POS_SESSION PS  JOIN POS_DEVICE POS 
                                                        ON POS.PD_CODE = PS.PD_CODE 
                                                    JOIN SCM_DEVICES S 
                                                        ON S.SD_ID= POS.SD_ID
                                                    LEFT JOIN TRANSPORTPROVIDERSXSCM_DEVICES TPS 
                                                        ON TPS.TPSD_STATUS = 'A' 
                                                            AND TPS.SD_ID = S.SD_ID
                                                    LEFT JOIN TRANSPORTPROVIDERS TP 
                                                        ON TP.TP_ID = TPS.TP_ID 
                                                    JOIN PERSONNEL P
                                                        ON P.PRS_STATUS= 'A' 
                                                        AND P.PRS_ID = PS.PRS_ID
                                                    JOIN USERS U 
                                                        ON U.USR_ID = P.USR_ID  
                                                WHERE  POS.PD_STATUS = 'A' 
                                                    AND PS.PS_ENDSESSION IS NULL 
                                                {0}
                                                ORDER BY PS.PS_STARTSESSION DESC";
        /// <summary>
        /// A missing provider is compared as TP_ID 0, the value Build assigns when the list
        /// query returns a session whose device has no active provider.
        /// </summary>
        private const string QUERYSELECTOPENPOSSESSIONTP = @"SELECT PS.PS_ID, PS.PS_STARTSESSION, PS.PD_CODE, PS.PRS_ID, POS.PD_DESC, TP.TP_ID, TP.TP_NAMEONCARD, U.USR_NAME
                                                             FROM POS_SESSION PS  JOIN POS_DEVICE POS ON POS.PD_CODE = PS.PD_CODE JOIN SCM_DEVICES S ON S.SD_ID= POS.SD_ID
                                                             LEFT JOIN TRANSPORTPROVIDERSXSCM_DEVICES TPS ON TPS.TPSD_STATUS = 'A' AND TPS.SD_ID = S.SD_ID
                                                             LEFT JOIN TRANSPORTPROVIDERS TP ON TP.TP_ID = TPS.TP_ID JOIN PERSONNEL P ON P.PRS_STATUS= 'A' AND P.PRS_ID = PS.PRS_ID
                                                             JOIN USERS U ON U.USR_ID = P.USR_ID  WHERE  POS.PD_STATUS = 'A' AND PS.PS_ENDSESSION IS NULL AND PS.PS_ID = >>PS_ID AND PS.PD_CODE = >>PD_CODE AND COALESCE(TP.TP_ID, 0) = >>TP_ID";
        /// <summary>
        /// Copies the keys of the device's transactions with status O or C for this operator and
        /// provider into POS_SESSIONXTRANMT, tagging each with the session's PS_ID.
        /// </summary>
        private const string QUERYSELECINSERTPOS_SESSIONXTRANMT = @"INSERT INTO POS_SESSIONXTRANMT (PS_ID,PTM_TRANNBR,PD_CODE) SELECT >>PS_ID,PTM_TRANNBR,PD_CODE FROM POS_TRANMT WHERE PD_CODE = >>PD_CODE AND PTM_STATUS in ('O','C') AND PRS_ID = >>PRS_ID AND TP_ID = >>TP_ID";

        /// <summary>
        /// These fields are public as well as exposed through the properties below;
        /// ForceCloseSession reads _PRS_ID directly.
        /// </summary>
        public decimal _PS_ID;
        public DateTime _PS_STARTSESSION;
        public decimal _PD_CODE;
        public decimal _PRS_ID;
        public string _PD_DESC;
        public string _TP_NAMEONCARD;
        public string _USR_NAME;
        public decimal _TP_ID;

        /// <summary>
        /// Reloads a session only while it is still open on an active device and its operator is
        /// active; pass 0 as tp_id to find a session that has no provider.
        /// </summary>
        public OpenPOSSessionTP(decimal ps_id, decimal pd_code, decimal tp_id)
        {
            SelectCommand selConst = new SelectCommand(QUERYSELECTOPENPOSSESSIONTP);
            selConst.Fields.Add("PS_ID", ps_id, ItemType.Number);
            selConst.Fields.Add("PD_CODE", pd_code, ItemType.Number);
            selConst.Fields.Add("TP_ID", tp_id, ItemType.Number);

            DataRow Row = selConst.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(Row);

        }
        /// <summary>
        /// tp_id and tp_desc are typed as object so that DBNull from the LEFT JOINed provider
        /// columns can be passed straight through.
        /// </summary>
        public OpenPOSSessionTP(decimal ps_id, DateTime ps_startsession, decimal pd_code, decimal prs_id, string pd_desc, object tp_id, object tp_desc, string usr_name)
        {
            Build(ps_id, ps_startsession, pd_code, prs_id, pd_desc, tp_id, tp_desc, usr_name);
        }

        public OpenPOSSessionTP()
        {

        }

        public void Build(decimal ps_id, DateTime ps_startsession, decimal pd_code, decimal prs_id, string pd_desc, object tp_id, object tp_desc, string usr_name)
        {
            PS_ID = ps_id;
            PS_STARTSESSION = ps_startsession;
            PD_CODE = pd_code;
            PRS_ID = prs_id;
            PD_DESC = pd_desc;
            USR_NAME = usr_name;
            // A DBNull provider id becomes 0 and a DBNull name becomes an empty string. A null
            // reference instead of DBNull reaches Convert.ToDecimal, which returns 0, and
            // tp_desc.ToString(), which throws.
            TP_ID = (tp_id == DBNull.Value ? 0 : Convert.ToDecimal(tp_id));
            TP_NAMEONCARD = (tp_desc == DBNull.Value ? "" : tp_desc.ToString());
        }

        /// <summary>
        /// Either every write of this method takes effect or none does, because all of them run in
        /// one transaction; REGUSER is passed only to the stored procedure.
        /// </summary>
        public void ForceCloseSession(string REGUSER)
        {
            Transaction trn = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                decimal Resultado = 0;
                // When the ALLOWSALEMULT setting is 1, SCM_CLOSE_SALESMULT runs first in the same
                // transaction with the device code and the user, and its PRESULT output decides
                // whether to go on. With any other setting, Resultado stays 0 and the close
                // proceeds.
                string vAllowSaleMult = Settings.ReturnSPValue("ALLOWSALEMULT");
                if (vAllowSaleMult == "1")
                {
                    SqlQuery sqlVAllowSaleMult = new SqlQuery(trn, "SCM_CLOSE_SALESMULT");
                    IDataParameter PPDCODE = sqlVAllowSaleMult.DataBase.CreateParameter();
                    PPDCODE.DbType = DbType.Decimal;
                    PPDCODE.ParameterName = "PPDCODE";
                    PPDCODE.Direction = ParameterDirection.Input;
                    PPDCODE.Value = PD_CODE;
                    IDataParameter VREGUSER = sqlVAllowSaleMult.DataBase.CreateParameter();
                    VREGUSER.DbType = DbType.String;
                    VREGUSER.ParameterName = "VREGUSER";
                    VREGUSER.Direction = ParameterDirection.Input;
                    VREGUSER.Value = REGUSER;
                    IDataParameter PRESULT = sqlVAllowSaleMult.DataBase.CreateParameter();
                    PRESULT.DbType = DbType.Decimal;
                    PRESULT.ParameterName = "PRESULT";
                    PRESULT.Direction = ParameterDirection.Output;
                    PRESULT.Value = 0;
                    sqlVAllowSaleMult.Parameters.Add(PPDCODE);
                    sqlVAllowSaleMult.Parameters.Add(VREGUSER);
                    sqlVAllowSaleMult.Parameters.Add(PRESULT);
                    sqlVAllowSaleMult.ExecuteNonQueryProc();
                    Resultado = Convert.ToDecimal(PRESULT.Value);
                }


                // Only a zero result lets the close continue. For example, PRESULT = 1 reaches the
                // bare throw below, which the catch turns into a rollback.
                if (Resultado == 0)
                {
                    // The link insert must run before the status update. It selects transactions
                    // with status O or C, and the update then moves them to Z, after which they
                    // would no longer match.
                    SqlQuery sqlInsert = new SqlQuery(trn, QUERYSELECINSERTPOS_SESSIONXTRANMT);
                    sqlInsert.AddParameter("PS_ID", this.PS_ID);
                    sqlInsert.AddParameter("PD_CODE", this.PD_CODE);
                    sqlInsert.AddParameter("PRS_ID", this._PRS_ID);

                    sqlInsert.AddParameter("TP_ID", this.TP_ID);
                    sqlInsert.ExecuteNonQuery();

                    // Uses the same device, status, operator and provider filters as the insert,
                    // so the transactions it selected are the ones set to Z.
                    UpdateCommand updt = new UpdateCommand("POS_TRANMT");
                    updt.Fields.Add("PTM_STATUS", "Z");
                    updt.Condition = "WHERE PD_CODE = <<PD_CODE AND PTM_STATUS in ('O','C') AND PRS_ID = <<PRS_ID AND TP_ID = <<TP_ID";
                    updt.Conditions.Add("PD_CODE", PD_CODE, ItemType.Number);
                    updt.Conditions.Add("PRS_ID", this._PRS_ID, ItemType.Number);

                    updt.Conditions.Add("TP_ID", this.TP_ID, ItemType.Number);

                    updt.Execute(trn);

                    UpdateCommand updtSession = new UpdateCommand("POS_SESSION");
                    // Ends only this session, matched by device, operator and id, with the current
                    // local time. The commit follows so that all three writes land together.
                    updtSession.Fields.Add("PS_ENDSESSION", DateTime.Now, ItemType.Date);
                    updtSession.Condition = "WHERE PD_CODE = <<PD_CODE AND PRS_ID = <<PRS_ID AND PS_ID = <<PS_ID";
                    updtSession.Conditions.Add("PD_CODE", PD_CODE, ItemType.Number);
                    updtSession.Conditions.Add("PRS_ID", this._PRS_ID, ItemType.Number);
                    updtSession.Conditions.Add("PS_ID", this.PS_ID, ItemType.Number);
                    updtSession.Execute(trn);
                    trn.Commit();
                }
                else
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a non-zero procedure result, undoes every write of this
                // call. The new Exception carries only the device description and the original
                // message, not the original as InnerException.
                trn.Rollback();
                throw new Exception("Falha ao forçar o fechamento do caixa do PDV " + this.PD_DESC + " " + ex.Message);
            }
        }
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
        public string PD_DESC
        {
            set { _PD_DESC = value; }
            get { return _PD_DESC; }
        }
        public string TP_NAMEONCARD
        {
            set { _TP_NAMEONCARD = value; }
            get { return _TP_NAMEONCARD; }
        }
        public string USR_NAME
        {
            set { _USR_NAME = value; }
            get { return _USR_NAME; }
        }
    }
}

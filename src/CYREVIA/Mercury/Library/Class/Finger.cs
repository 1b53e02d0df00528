/*
 * Reads and stores user fingerprint data. The two OperationResult getters run parameterized
 * selects for one user and return either a DataTable or the caught exception wrapped in
 * SerializableException, instead of throwing. GetFinger returns the active fingerprint blob and
 * gives null on any exception. InsertFinger deactivates the user's existing fingerprints and
 * inserts the new one as the active row with the next sequence number. It then flags the user's
 * cards and card-application links for application function 19 for update, all on one Transaction
 * that is rolled back on failure.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.Library.Class
{
    public static class Finger
    {
        /// <summary>
        /// Lists the user's active enrollment records with the joined FINGERPRINTCONTINGENCY
        /// description, abort reason, collect date and registering user.
        /// </summary>
        private const string SELECT_USRFP_FINGERPRINT_CONTINGENCY =
            @"SELECT  FPC.FPC_DESCRIPTION,
                                                                               USRFE.USRFE_ENROLLABORTREASON,
                                                                               USRFE.USRFE_COLLECTDATE,
                                                                               USRFE.USRFE_REGUSER
                                                                         FROM  USERFINGERPRINTENROLL USRFE
                                                                               INNER JOIN FINGERPRINTCONTINGENCY FPC
                                                                           ON  USRFE.FPC_ID = FPC.FPC_ID
                                                                        WHERE  USRFE.USRFE_STATUS = 'A'
                                                                          AND  USRFE.USR_ID = >>USR_ID";

        /// <summary>
        /// Status is a parameter here. GetFinger binds 'A', the value that SELECT_USRFINGERPRINT
        /// writes into its text.
        /// </summary>
        private const string SELECT_USRFP_FINGERPRINT = "SELECT USRFP_FINGERPRINT FROM USERFINGERPRINTS WHERE USR_ID = >>USR_ID AND USRFP_STATUS = >>USRFP_STATUS";
        private const string SELECT_USRFINGERPRINT = "SELECT USRFP_FINGERPRINT, USRFP_REGDATE, USRFP_REGUSER FROM USERFINGERPRINTS WHERE USR_ID = >>USR_ID AND USRFP_STATUS = 'A'";
        /// <summary>
        /// On failure, ReturnObjectDataTable is not assigned and the exception is carried in
        /// OperationException.
        /// </summary>
        public static OperationResult GetFingerContigency(decimal pUserid)
        {
            var result = new OperationResult();
            try
            {
                SqlQuery query = new SqlQuery(Mercury.Library.DataBase.Instance.CreateDatabase(), SELECT_USRFP_FINGERPRINT_CONTINGENCY);
                query.AddParameter("USR_ID", pUserid);
                result.ReturnObjectDataTable = query.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        /// <summary>
        /// Same pattern as GetFingerContigency; returns the active fingerprint with its
        /// registration date and user.
        /// </summary>
        public static OperationResult GetUserFinger(decimal pUserid)
        {
            var result = new OperationResult();
            try
            {
                SqlQuery query = new SqlQuery(Mercury.Library.DataBase.Instance.CreateDatabase(), SELECT_USRFINGERPRINT);
                query.AddParameter("USR_ID", pUserid);
                result.ReturnObjectDataTable = query.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        public static byte[] GetFinger(decimal pUserid)
        {
            byte[] fpdata = null;
            try
            {
                SelectCommand cmd = new SelectCommand(SELECT_USRFP_FINGERPRINT);
                cmd.Fields.Add("USR_ID", pUserid);
                cmd.Fields.Add("USRFP_STATUS", 'A');
                // If the query or the cast to byte[] throws, the empty catch leaves fpdata null,
                // so callers must treat null as no usable fingerprint.
                fpdata = (byte[])cmd.ReturnScalar(Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch { }
            return fpdata;
        }

        public static void InsertFinger(decimal pUserid, byte[] pData)
        {
            // Opens its own transaction. The overload rolls it back and throws on failure, so
            // Commit runs only when every step has succeeded.
            Transaction t = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
            // Passing 0 as pusrf_id leaves USRFP_HAND and USRF_ID out of the insert.
            InsertFinger(pUserid, pData, 0, null, t);
            t.Commit();
        }
        public static void InsertFinger(decimal pUserid, byte[] pData, decimal pusrf_id, string pusrf_hand, Transaction pTransaction)
        {
            // Key list passed to Max.NextValue together with the table and the USRFP_SEQNBR
            // column.
            List<DBItem> key = new List<DBItem>();
            key.Add(new DBItem("USR_ID", pUserid));
            // Any failure rolls back pTransaction, including work the caller did on it earlier,
            // and is rethrown as a new Exception whose text includes the original message.
            try
            {
                
				// Every existing fingerprint of the user is set to 'I' before the insert.
				// Afterwards the new row is the user's only one with status 'A', which the
				// status-'A' reads above depend on.
				UpdateCommand cmd = new UpdateCommand("USERFINGERPRINTS");
				cmd.Fields.Add("USRFP_STATUS", 'I');
				cmd.Condition = "WHERE USR_ID = <<USR_ID";
				cmd.Conditions.Add("USR_ID", pUserid);
                cmd.Execute(pTransaction);

                // Taken on pTransaction, after the deactivation and before the insert that uses
                // it.
                decimal nextVal = Mercury.Library.DataBase.Max.NextValue("USERFINGERPRINTS", "USRFP_SEQNBR", pTransaction, key);

                InsertCommand cmdI = new InsertCommand("USERFINGERPRINTS");
                cmdI.Fields.Add("USR_ID", pUserid);
                cmdI.Fields.Add("USRFP_SEQNBR", nextVal);
                cmdI.Fields.Add("USRFP_COLLECTDATE", DateTime.Now);
                cmdI.Fields.Add("USRFP_FINGERPRINT", pData, ItemType.Blob);
                cmdI.Fields.Add("USRFP_STATUS", 'A');
                cmdI.Fields.Add("USRFP_REGDATE", DateTime.Now);
                // The registering user is always the fixed text "VTWEB", whoever calls.
                cmdI.Fields.Add("USRFP_REGUSER", "VTWEB");

                // A nonzero pusrf_id adds the hand and the finger id. With 0 both columns are
                // omitted and pusrf_hand is ignored.
                if (pusrf_id != 0) {
                    cmdI.Fields.Add("USRFP_HAND", pusrf_hand);
                    cmdI.Fields.Add("USRF_ID", pusrf_id);
                }

                cmdI.Execute(pTransaction);

                SqlQuery query = new SqlQuery(pTransaction, 
                    @"SELECT CRDUSRAPP.USR_ID, CRDUSRAPP.APP_ISS_ID, CRDUSRAPP.APP_ID, 
                CRDUSRAPP.ISS_ID, CRDUSRAPP.CD_ID, CRDUSRAPP.CRD_SNR 
                FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP 
                JOIN APPLICATIONS APP ON APP.ISS_ID = CRDUSRAPP.ISS_ID 
                AND APP.APP_ID = CRDUSRAPP.APP_ID 
                JOIN APPLICATIONFUNCTIONS AF ON AF.AF_ID = APP.AF_ID 
                AND AF.AF_ID = >>AF_BIOMETRIC_DATA 
                WHERE CRDUSRAPP.USR_ID = >>USR_ID AND CRDUSRAPP_STATUS = 'A'");
                
                // 19 is bound to the AF_BIOMETRIC_DATA parameter, limiting the lookup to active
                // links whose application has that function id.
                query.AddParameter("AF_BIOMETRIC_DATA", 19);
                query.AddParameter("USR_ID", pUserid);
                DataTable dtExec = query.ExecuteDataTable();

                if (dtExec.Rows.Count > 0)
                {
                    SqlQuery cExec;

                    // For each link, the card row and the matching link row are both set to update
                    // status 'U'. Two links on the same card give two CARDS updates of that card
                    // and two link updates.
                    foreach (DataRow drExec in dtExec.Rows)
                    {

                        cExec = new SqlQuery(pTransaction, @"UPDATE CARDS 
                                                                     SET CRD_UPDATESTATUS =  'U' 
                                                                     WHERE ISS_ID = >>ISS_ID 
                                                                     AND 
                                                                     CD_ID = >>CD_ID 
                                                                     AND 
                                                                     CRD_SNR = >>CRD_SNR");

                        cExec.AddParameter("ISS_ID", Convert.ToDecimal(drExec["ISS_ID"]));
                        cExec.AddParameter("CD_ID", Convert.ToDecimal(drExec["CD_ID"]));
                        cExec.AddParameter("CRD_SNR", Convert.ToDecimal(drExec["CRD_SNR"]));
                        cExec.ExecuteNonQuery();

                        SqlQuery qExec = new SqlQuery(pTransaction, @"UPDATE CARDSXUSERSXAPPLICATIONS SET CRDUSRAPP_UPDATESTATUS = 'U' 
                                                                      WHERE ISS_ID = >>ISS_ID 
                                                                      AND CD_ID = >>CD_ID 
                                                                      AND CRD_SNR = >>CRD_SNR 
                                                                      AND USR_ID = >>USR_ID 
                                                                      AND APP_ISS_ID = >>APP_ISS_ID 
                                                                      AND APP_ID = >>APP_ID");
                        
                        qExec.AddParameter("ISS_ID", Convert.ToDecimal(drExec["ISS_ID"]));
                        qExec.AddParameter("CD_ID", Convert.ToDecimal(drExec["CD_ID"]));
                        qExec.AddParameter("CRD_SNR", Convert.ToDecimal(drExec["CRD_SNR"]));
                        qExec.AddParameter("USR_ID", Convert.ToDecimal(drExec["USR_ID"]));
                        qExec.AddParameter("APP_ISS_ID", Convert.ToDecimal(drExec["APP_ISS_ID"]));
                        qExec.AddParameter("APP_ID", Convert.ToDecimal(drExec["APP_ID"]));
                        qExec.ExecuteNonQuery();

                    }

                }
            }
            catch (Exception ex) { pTransaction.Rollback(); throw new Exception("Falha ao inserir o fingerprint " + ex.Message); }
        }
    }
}

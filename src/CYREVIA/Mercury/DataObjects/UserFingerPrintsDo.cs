/*
 * Saves and updates user fingerprint records in the UserFingerPrints table on an Oracle or SQL
 * Server database. Each public Insert unpacks a DataFieldCollection and hands the values to the
 * matching private SaveData overload. Any exception becomes the OperationException of the returned
 * OperationResult instead of being thrown. SaveData opens its own connection, marks the user's
 * existing fingerprint rows inactive, works out the next per-user sequence number and inserts the
 * new row as active. On Oracle the longer overload also stores capture measurements and a list of
 * images. Update builds a framework UpdateCommand from the supplied fields and runs it in the
 * caller's Transaction, while UpdatableData flags a user's card and application links on Oracle.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Data.SqlClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Interage com a tabela UserFingerPrints.
    /// </summary>
    public static class UserFingerPrintsDo
    {
        #region DataObject WithOut Instance

        /// <summary>
        /// Insere um novo registro na tabela UserFingerPrints
        /// </summary>
        /// <param name="pValues">DataFieldCollection com os valores a serem gradavos no novo registro</param>
        /// <param name="pConnInfo">Informações de conexão.</param>
        /// <returns></returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            // The result is created before any work and carries the table name. The rest of the
            // method runs only when IsValid is true; otherwise the result is returned untouched.
            var result = new OperationResult(UserFingerPrintsTd.TableName, "UserFingerPrints");

            if (result.IsValid)
            {
                try
                {
                    // Each field is unboxed into the type SaveData expects: the fingerprint as a
                    // byte array, the finger id and user id as int, and the hand as text. A
                    // missing key or a value of the wrong type throws here and is caught below, so
                    // nothing is written.
                    SaveData((Byte[])pValues[UserFingerPrintsTd._USRFP_FINGERPRINT], (int)pValues[UserFingerPrintsTd._USRF_ID].DBToDecimal(), pValues[UserFingerPrintsTd._USRFP_HAND].ToString(), (int)pValues[UserFingerPrintsTd._USR_ID].DBToDecimal(), pValues[UserFingerPrintsTd._FPAD_ID].DBToDecimal(), pValues[UserFingerPrintsTd._USRFP_COLLECTDATE].DBToDateTime(), pConnInfo);
                }
                catch (Exception ex)
                {
                    // Failures are reported through the result rather than rethrown, so callers
                    // must check OperationException to know whether the insert happened.
                    result.OperationException = new SerializableException(ex);
                }
            }

            // The same result is returned on success and failure; only OperationException tells
            // them apart.
            return result;
        }

        /// <summary>
        /// Insere um novo registro na tabela UserFingerPrints
        /// </summary>
        /// <param name="pValues">DataFieldCollection com os valores a serem gravados no novo registro</param>
        /// <param name="pConnInfo">Informações de conexão.</param>
        /// <param name="pImagesValues">Conjunto de imagens a serem gravadas.</param>
        /// <returns></returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pConnInfo, IList<DataFieldCollection> pImagesValues)
        {
            // This uses the same validity gate as the shorter Insert. This overload also forwards
            // the capture type, the quality measures and the image list.
            var result = new OperationResult(UserFingerPrintsTd.TableName, "UserFingerPrints");

            if (result.IsValid)
            {
                try
                {
                    // Argument order must match the SaveData signature exactly. Hand and capture
                    // type are both strings and the four measures after FPAD_ID are all decimals,
                    // so swapping them would still compile but store values in the wrong columns.
                    SaveData((Byte[])pValues[UserFingerPrintsTd._USRFP_FINGERPRINT],
                                   (int)pValues[UserFingerPrintsTd._USRF_ID].DBToDecimal(),
                                   pValues[UserFingerPrintsTd._USRFP_HAND].ToString(),
                                   (int)pValues[UserFingerPrintsTd._USR_ID].DBToDecimal(),
                                   pValues[UserFingerPrintsTd._FPAD_ID].DBToDecimal(),
                                   pValues[UserFingerPrintsTd._USRFP_COLLECTDATE].DBToDateTime(),
                                   pConnInfo,
                                   pValues[UserFingerPrintsTd._USRFP_FINGERPRINTTYPE].ToString(),
                                   pValues[UserFingerPrintsTd._USRFP_VALIDATIONSCORE].DBToDecimal(),
                                   pValues[UserFingerPrintsTd._USRFP_SIMILARITYRATE].DBToDecimal(),
                                   pValues[UserFingerPrintsTd._USRFP_TEMPLATESIZE].DBToDecimal(),
                                   pValues[UserFingerPrintsTd._USRFP_MINUTIACOUNT].DBToDecimal(),
                        pImagesValues);

                }
                catch (Exception ex)
                {
                    // Any error from the extended save lands here, including one raised partway
                    // through the image loop. Statements already executed by SaveData stay
                    // applied, because they run on a plain connection with no transaction.
                    result.OperationException = new SerializableException(ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes one fingerprint row for the user: p is the fingerprint blob, p_2 goes to usrf_ID
        /// and p_3 to the hand column. It runs three statements in a fixed order on one connection
        /// (deactivate, read next sequence, insert). It does nothing when the database type is
        /// neither Oracle nor SQL Server, and Insert then reports no error.
        /// </summary>
        private static void SaveData(byte[] p, int p_2, string p_3, int pUserID, decimal pFpadId, DateTime pCollectDate, ConnectionInfo pConnInfo)
        {
            if (pConnInfo.DataBaseType == (int)DataBaseType.Oracle)
            {
                using (var _conn = new OracleConnection(pConnInfo.ConnectionString))
                {
                    try
                    {
                        _conn.Open();
                        // Deactivates every existing fingerprint row of the user before the new
                        // row goes in with status 'A', so the new row supersedes them.
                        using (var _cmd = new OracleCommand("update userFingerPrints set USRFP_STATUS = 'I' where USR_ID = :USR_ID", _conn))
                        {
                            _cmd.Parameters.Add(new OracleParameter(":USR_ID", pUserID));
                            _cmd.ExecuteNonQuery();

                            // Reuses the :USR_ID parameter bound for the deactivation, which is
                            // why Parameters is cleared only after this query. Example: existing
                            // rows with seqnbr 1, 2 and 3 give 4; a user with no rows gives
                            // nvl(null,0)+1 = 1.
                            _cmd.CommandText = "select nvl(max(usrfp_seqnbr),0)+1 from userfingerprints where usr_id = :USR_ID";
                            var seqnbr = _cmd.ExecuteScalar();
                            // Cleared because the insert re-adds every parameter, including
                            // USR_ID, from scratch.
                            _cmd.Parameters.Clear();
                            // Status, registration date and registering user are fixed in the SQL
                            // text. The collect date comes from the caller, and the registration
                            // date comes from the database clock through CURRENT_DATE.
                            _cmd.CommandText =
                                @"insert into userfingerprints 
                                                (usr_id, usrfp_seqnbr, usrfp_collectdate,usrfp_fingerprint,usrfp_status,usrfp_REGDATE, usrfp_REGUSER, usrfp_HAND,usrf_ID,FPAD_ID)
                                                values
                                                (:USR_Id, :SEQNBR, :COLLECTDATE, :FINGER, 'A', CURRENT_DATE, 'DEMO', :HAND, :FINGERID,:FPADID)";
                            _cmd.Parameters.Add(new OracleParameter(":USR_ID", pUserID));
                            _cmd.Parameters.Add(new OracleParameter(":SEQNBR", seqnbr));
                            _cmd.Parameters.Add(new OracleParameter(":COLLECTDATE", pCollectDate));
                            // The fingerprint is bound with an explicit Blob type so the byte
                            // array is sent as binary large object data.
                            OracleParameter oraParam = new OracleParameter(":FINGER", OracleType.Blob);
                            oraParam.Value = p;
                            _cmd.Parameters.Add(oraParam);
                            _cmd.Parameters.Add(new OracleParameter(":HAND", p_3));
                            _cmd.Parameters.Add(new OracleParameter(":FINGERID", p_2));
                            _cmd.Parameters.Add(new OracleParameter(":FPADID", pFpadId));
                            _cmd.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rethrown to Insert, which stores it in the OperationResult.
                        throw ex;
                    }
                }
            }
            else
            {
                // The SQL Server path performs the same three steps, using @ parameters and isnull
                // where Oracle uses nvl.
                if (pConnInfo.DataBaseType == (int)DataBaseType.SqlServer)
                {
                    try
                    {
                        using (var _conn = new SqlConnection(pConnInfo.ConnectionString))
                        {
                            _conn.Open();
                            using (var _cmd = new SqlCommand("update userFingerPrints set USRFP_STATUS = 'I' where USR_ID = @USR_ID", _conn))
                            {
                                _cmd.Parameters.Add(new SqlParameter("@USR_ID", pUserID));
                                _cmd.ExecuteNonQuery();
                                _cmd.CommandText = "select isnull(max(usrfp_seqnbr),0)+1 from userfingerprints where usr_id = @USR_ID";
                                var seqnbr = _cmd.ExecuteScalar();
                                _cmd.Parameters.Clear();
                                // Unlike the Oracle insert, both usrfp_collectdate and
                                // usrfp_REGDATE take getdate(), so the collect date stored on this
                                // path is the server's time of insertion.
                                _cmd.CommandText =
                                    @"insert into userfingerprints 
                                                (usr_id, usrfp_seqnbr, usrfp_collectdate, usrfp_fingerprint, usrfp_status, usrfp_REGDATE, usrfp_REGUSER, usrfp_HAND, usrf_ID,FPAD_ID)
                                                values
                                                (@USR_Id, @SEQNBR, getdate(), @FINGER, 'A',getdate(),'DEMO', @HAND, @FINGERID,@FPADID)";
                                _cmd.Parameters.Add(new SqlParameter("@USR_ID", pUserID));
                                _cmd.Parameters.Add(new SqlParameter("@SEQNBR", seqnbr));
                                // Bound as SqlDbType.Image with the blob length as its size.
                                // Because p.Length is read here, p must be non-null on this path.
                                SqlParameter sqlParam = new SqlParameter("@FINGER", SqlDbType.Image, p.Length);
                                sqlParam.Value = p;
                                _cmd.Parameters.Add(sqlParam);
                                _cmd.Parameters.Add(new SqlParameter("@HAND", p_3));
                                _cmd.Parameters.Add(new SqlParameter("@FINGERID", p_2));
                                _cmd.Parameters.Add(new SqlParameter("@FPADID", pFpadId));
                                _cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }

        }

        /// <summary>
        /// Extended save used by the second Insert. On Oracle it also deactivates earlier images
        /// and writes the capture type and quality measures into the fingerprint row. It then
        /// inserts one USERFINGERPRINTIMAGE row per non-empty image, keyed by the same user and
        /// sequence number as the fingerprint row.
        /// </summary>
        private static void SaveData(byte[] p, int p_2, string p_3, int pUserID, decimal pFpadId, DateTime pCollectDate, ConnectionInfo pConnInfo, string pCollectType,
            decimal pValidationScore, decimal pSimylarityRate, decimal pTemplateSize, decimal pMinutiaCount, IList<DataFieldCollection> pImagesValues)
        {
            if (pConnInfo.DataBaseType == (int)DataBaseType.Oracle)
            {
                using (var _conn = new OracleConnection(pConnInfo.ConnectionString))
                {
                    try
                    {
                        _conn.Open();
                        using (var _cmd = new OracleCommand("update userFingerPrints set USRFP_STATUS = 'I' where USR_ID = :USR_ID", _conn))
                        {
                            _cmd.Parameters.Add(new OracleParameter(":USR_ID", pUserID));
                            _cmd.ExecuteNonQuery();
                            // Reuses the bound :USR_ID to mark the user's earlier images inactive
                            // as well, before the sequence number is read.
                            _cmd.CommandText = "UPDATE USERFINGERPRINTIMAGE SET UFPI_STATUS = 'I' WHERE USR_ID = :USR_ID";
                            _cmd.ExecuteNonQuery();

                            // Read after both deactivations but before Parameters.Clear, so a
                            // single :USR_ID binding serves all three statements. The result is
                            // the same max+1 sequence as in the shorter overload.
                            _cmd.CommandText = "select nvl(max(usrfp_seqnbr),0)+1 from userfingerprints where usr_id = :USR_ID";
                            var seqnbr = _cmd.ExecuteScalar();
                            _cmd.Parameters.Clear();
                            _cmd.CommandText =
                                @"insert into userfingerprints 
                                                (usr_id, usrfp_seqnbr, usrfp_collectdate,usrfp_fingerprint,usrfp_status,usrfp_REGDATE, usrfp_REGUSER, usrfp_HAND,usrf_ID,FPAD_ID, USRFP_FINGERPRINTTYPE, USRFP_VALIDATIONSCORE, USRFP_SIMILARITYRATE, USRFP_TEMPLATESIZE, USRFP_MINUTIACOUNT)
                                                values
                                                (:USR_Id, :SEQNBR, :COLLECTDATE, :FINGER, 'A', CURRENT_DATE, 'DEMO', :HAND, :FINGERID,:FPADID, :USRFP_FINGERPRINTTYPE, :USRFP_VALIDATIONSCORE, :USRFP_SIMILARITYRATE, :USRFP_TEMPLATESIZE, :USRFP_MINUTIACOUNT)";
                            _cmd.Parameters.Add(new OracleParameter(":USR_ID", pUserID));
                            _cmd.Parameters.Add(new OracleParameter(":SEQNBR", seqnbr));
                            _cmd.Parameters.Add(new OracleParameter(":COLLECTDATE", pCollectDate));
                            OracleParameter oraParam = new OracleParameter(":FINGER", OracleType.Blob);
                            oraParam.Value = p;
                            _cmd.Parameters.Add(oraParam);
                            _cmd.Parameters.Add(new OracleParameter(":HAND", p_3));
                            _cmd.Parameters.Add(new OracleParameter(":FINGERID", p_2));
                            _cmd.Parameters.Add(new OracleParameter(":FPADID", pFpadId));
                            _cmd.Parameters.Add(new OracleParameter(":USRFP_FINGERPRINTTYPE", pCollectType));
                            _cmd.Parameters.Add(new OracleParameter(":USRFP_VALIDATIONSCORE", pValidationScore));
                            _cmd.Parameters.Add(new OracleParameter(":USRFP_SIMILARITYRATE", pSimylarityRate));
                            _cmd.Parameters.Add(new OracleParameter(":USRFP_TEMPLATESIZE", pTemplateSize));
                            _cmd.Parameters.Add(new OracleParameter(":USRFP_MINUTIACOUNT", pMinutiaCount));
                            _cmd.ExecuteNonQuery();

                            // The command text is set once and only the parameters change per
                            // image. USRFP_SEQNBR carries the sequence just used for the
                            // fingerprint row, which ties each image to that row.
                            _cmd.CommandText = @"INSERT INTO USERFINGERPRINTIMAGE
                                                 (USR_ID, USRFP_SEQNBR, UFPI_COLLECTTYPE, UFPI_NFIQ, UFPI_IMG, UFPI_STATUS, UFPI_REGDATE, UFPI_REGUSER, UFPI_COLLECTSEQUENCE)
                                                 VALUES
                                                 (:USR_ID, :USRFP_SEQNBR, :UFPI_COLLECTTYPE, :UFPI_NFIQ, :UFPI_IMG, 'A', CURRENT_DATE, 'DEMO', :UFPI_COLLECTSEQUENCE)";
                            int collectSequence = 0;
                            // count is the collect sequence written to each image row, starting at
                            // 1.
                            int count = 1;

                            foreach (var item in pImagesValues)
                            {
                                var img = (Byte[])item[UserFingerPrintImageTd._UFPI_IMG];
                                // Empty images are skipped and do not advance count, so the stored
                                // sequences stay contiguous. Example: three items whose second
                                // image is empty produce rows with collect sequence 1 and 2.
                                if (img.Length > 0)
                                {
                                    // Cleared on every pass because each image binds a fresh
                                    // parameter set, including a new Blob parameter.
                                    _cmd.Parameters.Clear();
                                    _cmd.Parameters.Add(new OracleParameter(":USR_ID", pUserID));
                                    _cmd.Parameters.Add(new OracleParameter(":USRFP_SEQNBR", seqnbr));
                                    _cmd.Parameters.Add(new OracleParameter(":UFPI_COLLECTSEQUENCE", count));
                                    _cmd.Parameters.Add(new OracleParameter(":UFPI_COLLECTTYPE", item[UserFingerPrintImageTd._UFPI_COLLECTTYPE].ToString()));
                                    // NFIQ and collect type are bound as text via ToString,
                                    // whatever types the collection holds.
                                    _cmd.Parameters.Add(new OracleParameter(":UFPI_NFIQ", item[UserFingerPrintImageTd._UFPI_NFIQ].ToString()));
                                    oraParam = new OracleParameter(":UFPI_IMG", OracleType.Blob);
                                    oraParam.Value = img;
                                    _cmd.Parameters.Add(oraParam);
                                    _cmd.ExecuteNonQuery();
                                    count++;
                                }
                                collectSequence++;
                            }
                        }
                    }

                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            else
            {
                // The SQL Server path writes the base fingerprint row with the same steps and
                // columns as the shorter overload.
                if (pConnInfo.DataBaseType == (int)DataBaseType.SqlServer)
                {
                    try
                    {
                        using (var _conn = new SqlConnection(pConnInfo.ConnectionString))
                        {
                            _conn.Open();
                            using (var _cmd = new SqlCommand("update userFingerPrints set USRFP_STATUS = 'I' where USR_ID = @USR_ID", _conn))
                            {
                                _cmd.Parameters.Add(new SqlParameter("@USR_ID", pUserID));
                                _cmd.ExecuteNonQuery();
                                _cmd.CommandText = "select isnull(max(usrfp_seqnbr),0)+1 from userfingerprints where usr_id = @USR_ID";
                                var seqnbr = _cmd.ExecuteScalar();
                                _cmd.Parameters.Clear();
                                _cmd.CommandText =
                                    @"insert into userfingerprints 
                                                (usr_id, usrfp_seqnbr, usrfp_collectdate, usrfp_fingerprint, usrfp_status, usrfp_REGDATE, usrfp_REGUSER, usrfp_HAND, usrf_ID,FPAD_ID)
                                                values
                                                (@USR_Id, @SEQNBR, getdate(), @FINGER, 'A',getdate(),'DEMO', @HAND, @FINGERID,@FPADID)";
                                _cmd.Parameters.Add(new SqlParameter("@USR_ID", pUserID));
                                _cmd.Parameters.Add(new SqlParameter("@SEQNBR", seqnbr));
                                SqlParameter sqlParam = new SqlParameter("@FINGER", SqlDbType.Image, p.Length);
                                sqlParam.Value = p;
                                _cmd.Parameters.Add(sqlParam);
                                _cmd.Parameters.Add(new SqlParameter("@HAND", p_3));
                                _cmd.Parameters.Add(new SqlParameter("@FINGERID", p_2));
                                _cmd.Parameters.Add(new SqlParameter("@FPADID", pFpadId));
                                _cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Marks with update status 'U' every active card-application link of the user that meets
        /// two conditions: its application has AF_ID 35 and its card-user link is active. It also
        /// marks the active card behind each such link. It runs only against Oracle and opens its
        /// own connection.
        /// </summary>
        private static void UpdatableData(int UsrId, ConnectionInfo pConnInfo) 
        {
            string _updateUsersXApps = "UPDATE CARDSXUSERSXAPPLICATIONS SET CRDUSRAPP_UPDATESTATUS = 'U' WHERE ISS_ID = :ISS_ID AND CD_ID = :CD_ID AND CRD_SNR = :CRD_SNR AND USR_ID = :USR_ID AND APP_ISS_ID = :APP_ISS_ID AND APP_ID = :APP_ID";

            string _updateCards = "UPDATE CARDS SET CRD_UPDATESTATUS = 'U' WHERE CRD_STATUS = 'A' AND ISS_ID = :ISS_ID AND CD_ID = :CD_ID AND CRD_SNR = :CRD_SNR";

            // The selected columns are read by position below: 0 ISS_ID, 1 CD_ID, 2 CRD_SNR, 3
            // USR_ID, 4 APP_ISS_ID and 5 APP_ID. Changing the order of the select list changes
            // which value goes into each parameter.
            string _selectCardsXUsersXApplications = "SELECT CUA.ISS_ID, CUA.CD_ID, CUA.CRD_SNR, CUA.USR_ID, APP.ISS_ID AS APP_ISS_ID, APP.APP_ID " +
                                                     "FROM CARDSXUSERSXAPPLICATIONS CUA INNER JOIN APPLICATIONS APP ON APP.APP_ID = CUA.APP_ID AND APP.ISS_ID = CUA.APP_ISS_ID " +
                                                     "INNER JOIN CARDSXUSERS CXU ON CXU.USR_ID = CUA.USR_ID AND CXU.ISS_ID = CUA.ISS_ID AND CXU.CD_ID = CUA.CD_ID " +
                                                     "AND CXU.CRD_SNR = CUA.CRD_SNR " +
                                                     "WHERE CUA.CRDUSRAPP_STATUS = 'A' AND CUA.USR_ID = :USR_ID AND APP.AF_ID = 35 AND CXU.CRDUSR_STATUS = 'A'";
                                   
            using (var _conn = new OracleConnection(pConnInfo.ConnectionString))
            {
                _conn.Open();
                using (var _cmd = new OracleCommand(_selectCardsXUsersXApplications, _conn))
                {
                    // Parameter names are given here without the colon prefix used in the SQL text
                    // and in SaveData.
                    _cmd.Parameters.Add(new OracleParameter("USR_ID", UsrId));

                    DataSet _update = new DataSet();

                    OracleDataAdapter _dataBase = new OracleDataAdapter(_cmd);

                    // Fill loads the whole result set into memory first, so the same command
                    // object can afterwards be pointed at the update statements.
                    _dataBase.Fill(_update);

                    // When no link matches, nothing is updated.
                    if (_update.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < _update.Tables[0].Rows.Count; i++)
                        {
                            // Text and parameters are reset on every pass because the loop
                            // alternates between two statements on one command.
                            _cmd.CommandText = _updateUsersXApps;
                            _cmd.Parameters.Clear();
                            _cmd.Parameters.Add(new OracleParameter("ISS_ID", _update.Tables[0].Rows[i][0]));
                            _cmd.Parameters.Add(new OracleParameter("CD_ID", _update.Tables[0].Rows[i][1]));
                            _cmd.Parameters.Add(new OracleParameter("CRD_SNR", _update.Tables[0].Rows[i][2]));
                            _cmd.Parameters.Add(new OracleParameter("USR_ID", _update.Tables[0].Rows[i][3]));
                            _cmd.Parameters.Add(new OracleParameter("APP_ISS_ID", _update.Tables[0].Rows[i][4]));
                            _cmd.Parameters.Add(new OracleParameter("APP_ID", _update.Tables[0].Rows[i][5]));
                            _cmd.ExecuteNonQuery();
                            
                            // The card update applies only while CRD_STATUS is 'A'. A card linked
                            // to several matching applications is updated once per link, and each
                            // pass sets the same 'U' status.
                            _cmd.CommandText = _updateCards;
                            _cmd.Parameters.Clear();
                            _cmd.Parameters.Add(new OracleParameter("ISS_ID", _update.Tables[0].Rows[i][0]));
                            _cmd.Parameters.Add(new OracleParameter("CD_ID", _update.Tables[0].Rows[i][1]));
                            _cmd.Parameters.Add(new OracleParameter("CRD_SNR", _update.Tables[0].Rows[i][2]));
                            _cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Atualiza os dados de UserFingerPrints.
        /// </summary>
        /// <param name="pTransaction">Transacao</param>
        /// <param name="pValues">DataFieldCollection com os valores a serem atualizados.</param>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Uses the same validity gate and exception capture as Insert, but runs inside the
            // caller's transaction, so commit or rollback is left to the caller.
            var result = new OperationResult(UserFingerPrintsTd.TableName, "UserFingerPrints");

            if (result.IsValid)
            {
                try
                {
                    var update = new UpdateCommand(UserFingerPrintsTd.TableName);

                    // The condition text names only the USR_ID column; key values are supplied
                    // through Conditions in the loop below.
                    update.Condition = string.Format(" WHERE {0} = <<{0} ", UserFingerPrintsTd._USR_ID.Name);
                    // Primary-key fields become conditions and other table columns become updated
                    // fields. Keys that belong to neither list are ignored without error.
                    foreach (DataField key in pValues.Keys)
                    {
                        if (UserFingerPrintsTd.PKFields.Contains(key))
                            update.Conditions.Add(key.Name, pValues[key], (ItemType)(uint)key.DBType);
                        else if (UserFingerPrintsTd.TableFields.Contains(key))
                            update.Fields.Add(key.Name, pValues[key], (ItemType)(uint)key.DBType);
                    }
                    // Trace entry recorded on the result just before execution, so it appears even
                    // when Execute then throws.
                    result.Trace("UserFingerPrintsDo: Executando o Update");

                    update.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                }

            }
            return result;
        }
        #endregion
    }
}

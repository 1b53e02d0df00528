/*
 * Reads and writes call-scheduling data for transport provider stores: stores, their time slots,
 * exception and limit-exceeded days, and users' booked calls. Every method returns an
 * OperationResult; failures are stored as a SerializableException or an error message rather than
 * thrown, and callers check IsValid. Plain reads open a database from the ConnectionInfo, and most
 * bind their filters as named parameters taken from a DataFieldCollection. SaveDataSchedule and
 * DeleteDataSchedule change several tables inside one Transaction and commit only when every child
 * result is valid. SaveDataSchedule can finish by queuing a confirmation mail through
 * SendEmailToConfirmationSchedule in that same transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Stateless: each method builds its own database objects from the ConnectionInfo it is given,
    /// so calls share nothing between them.
    /// </summary>
    public static class DataScheduleCall
    {
        /// <summary>
        /// An empty table is still returned in ReturnObject, but OperationException is also set
        /// with a message that no stores are registered, so IsValid callers treat "none" as a
        /// failure.
        /// </summary>
        public static OperationResult GetTranspProviderStore(ConnectionInfo pConnInfo)
        {
            OperationResult lvOpRes = new OperationResult();
            try
            {
                SelectCommand lvCommand = new SelectCommand(TranspProviderStoreQd.qAllTranspProviderStore);
                lvOpRes.ReturnObject = lvCommand.ReturnData(Instance.CreateDatabase(pConnInfo));
                // The cast assumes ReturnData yields a DataTable; any other type throws here and
                // ends up in the catch as the operation's exception.
                if (((DataTable)lvOpRes.ReturnObject).Rows.Count == 0)
                    lvOpRes.OperationException = new SerializableException(new Exception("Não há postos de atendimentos cadastrados."));
            }
            catch (Exception ex) { lvOpRes.OperationException = new SerializableException(ex); }
            return lvOpRes;
        }

        /// <summary>
        /// The store ID is put into the query text with string.Format, not bound as a parameter, so
        /// the template must have a {0} slot where the ID goes.
        /// </summary>
        public static OperationResult GetTimesTranspProviderStore(decimal pTPS_ID, ConnectionInfo pConnInfo)
        {
            string lvQuery;
            OperationResult lvOpRes = new OperationResult();
            try
            {
                lvQuery = string.Format(TranspProviderStoreQd.qTraspProvidersTimesByTPS, pTPS_ID);
                SelectCommand lvCommand = new SelectCommand(lvQuery);
                lvOpRes.ReturnObject = lvCommand.ReturnData(Instance.CreateDatabase(pConnInfo));
                // Zero rows sets the WasNotFoundTimeToSetSchedule key as the exception message
                // while still returning the empty table.
                if (((DataTable)lvOpRes.ReturnObject).Rows.Count == 0)
                    lvOpRes.OperationException = new SerializableException(new Exception("WasNotFoundTimeToSetSchedule"));
            }
            catch (Exception ex) { lvOpRes.OperationException = new SerializableException(ex); }
            return lvOpRes;
        }

        /// <summary>
        /// Result is one string: the TSHD_DATE value of every returned row, turned into text and
        /// joined in row order with no separator. No rows gives an empty string and a valid result.
        /// </summary>
        public static OperationResult GetExceptionDaysToTranspProviderStore(ConnectionInfo pConnInfo, DataFieldCollection pFieldFilter)
        {
            string lvCalendar = string.Empty;
            SqlQuery lvCommand;
            DataBase lvDataBase;
            DataTable lvDtCalendar;
            OperationResult lvOpRes = new OperationResult();
            try
            {
                lvDataBase = Instance.CreateDatabase(pConnInfo);
                lvCommand = new SqlQuery(lvDataBase, TranspProviderStoreQd.qTraspProvidersHoursDaysByTPS);
                // Each parameter takes the table definition's field name and the matching value
                // from pFieldFilter, so the filter must hold the TPS_ID, TPSA_ID and TSHD date min
                // and max keys.
                lvCommand.AddParameter(TranspProviderStoreTd._TPS_ID.Name, pFieldFilter[TranspProviderStoreTd._TPS_ID]);
                lvCommand.AddParameter(TpsActionTd._TPSA_ID.Name, pFieldFilter[TpsActionTd._TPSA_ID]);
                lvCommand.AddParameter(TpsScheduleHoursDaysTd._TSHD_DATE_MIN.Name, pFieldFilter[TpsScheduleHoursDaysTd._TSHD_DATE_MIN]);
                lvCommand.AddParameter(TpsScheduleHoursDaysTd._TSHD_DATE_MAX.Name, pFieldFilter[TpsScheduleHoursDaysTd._TSHD_DATE_MAX]);
                lvDtCalendar = lvCommand.ExecuteDataTable();
                
                // Two rows holding values A and B give "AB"; any parsing the caller does depends
                // on each value's ToString form having a fixed length.
                foreach (DataRow loDr in lvDtCalendar.Rows)
                {
                    lvCalendar += loDr[TpsScheduleHoursDaysTd._TSHD_DATE.Name].ToString();
                }
                lvOpRes.ReturnObject = lvCalendar;
                return lvOpRes;
            }
            catch (Exception ex) { lvOpRes.OperationException = new SerializableException(ex); }
            return lvOpRes;
        }

        /// <summary>
        /// Calls the WSAL_GETSCHLIMITSEXCEEDED stored procedure and returns whatever
        /// ExecuteDataTablesProc yields for its two output cursors, P_CUR_DAYS and P_CUR_HOURS. A
        /// nonzero P_RESULT is reported through AddErrorMessage with the P_RESULT_MSG text.
        /// </summary>
        public static OperationResult GetScheduledLimitsExceeded(ConnectionInfo pConnInfo, DataFieldCollection pFieldFilter)
        {
            OperationResult lvOpRes = new OperationResult();
            List<IDataParameter> lvListParameter = new List<IDataParameter>();
            // The database is created outside the try block, so a failure while opening it
            // propagates to the caller instead of being captured in lvOpRes.
            DataBase lvDataBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                // The SqlQuery text is the procedure name itself, and the parameters are cast to
                // OracleParameter, so this method works only with the Oracle client provider.
                SqlQuery lvCommand = new SqlQuery(lvDataBase, "WSAL_GETSCHLIMITSEXCEEDED");
                IDataParameter lvParameter;
                //WSAL's version
                lvParameter = lvCommand.DataBase.CreateParameter();
                ((OracleParameter)lvParameter).OracleType = OracleType.Number;
                lvParameter.ParameterName = "P_PROC_VERSION";
                lvParameter.Direction = ParameterDirection.Input;
                // Fixed value sent as the procedure's version input; the procedure decides what it
                // means.
                lvParameter.Value = 17001;
                lvListParameter.Add(lvParameter);
                //result - if any exception was throwned
                lvParameter = lvCommand.DataBase.CreateParameter();
                ((OracleParameter)lvParameter).OracleType = OracleType.Number;
                lvParameter.ParameterName = "P_RESULT";
                lvParameter.Direction = ParameterDirection.Output;
                lvListParameter.Add(lvParameter);
                //result_msg - if any exception was throwned
                lvParameter = lvCommand.DataBase.CreateParameter();
                ((OracleParameter)lvParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)lvParameter).Size = 1000;
                lvParameter.ParameterName = "P_RESULT_MSG";
                lvParameter.Direction = ParameterDirection.Output;
                lvListParameter.Add(lvParameter);
                //P_TPS_ID
                lvParameter = lvCommand.DataBase.CreateParameter();
                ((OracleParameter)lvParameter).OracleType = OracleType.Number;
                lvParameter.ParameterName = "P_TPS_ID";
                lvParameter.Direction = ParameterDirection.Input;
                // DBToDecimal and DBToDateTime convert the filter values to the Number and
                // DateTime types declared on these parameters.
                lvParameter.Value = pFieldFilter[TranspProviderStoreTd._TPS_ID].DBToDecimal();
                lvListParameter.Add(lvParameter);
                //P_DSH_DATE_MIN
                lvParameter = lvCommand.DataBase.CreateParameter();
                ((OracleParameter)lvParameter).OracleType = OracleType.DateTime;
                lvParameter.ParameterName = "P_DSH_DATE_MIN";
                lvParameter.Direction = ParameterDirection.Input;
                lvParameter.Value = pFieldFilter[DataScheduledHoursTd._DSH_DATE_MIN].DBToDateTime();
                lvListParameter.Add(lvParameter);
                //P_DSH_DATE_MAX
                lvParameter = lvCommand.DataBase.CreateParameter();
                ((OracleParameter)lvParameter).OracleType = OracleType.DateTime;
                lvParameter.ParameterName = "P_DSH_DATE_MAX";
                lvParameter.Direction = ParameterDirection.Input;
                lvParameter.Value = pFieldFilter[DataScheduledHoursTd._DSH_DATE_MAX].DBToDateTime();
                lvListParameter.Add(lvParameter);
                //cursor -> p_cur_days
                lvParameter = lvCommand.DataBase.CreateParameter();
                ((OracleParameter)lvParameter).OracleType = OracleType.Cursor;
                lvParameter.ParameterName = "P_CUR_DAYS";
                lvParameter.Direction = ParameterDirection.Output;
                lvListParameter.Add(lvParameter);
                //cursor -> p_cur_hours
                lvParameter = lvCommand.DataBase.CreateParameter();
                ((OracleParameter)lvParameter).OracleType = OracleType.Cursor;
                lvParameter.ParameterName = "P_CUR_HOURS";
                lvParameter.Direction = ParameterDirection.Output;
                lvListParameter.Add(lvParameter);
                // All eight parameters are added in one go, in list order; the checks below find
                // P_RESULT and P_RESULT_MSG by position.
                lvCommand.Parameters.AddRange(lvListParameter);

                lvOpRes.ReturnObject = lvCommand.ExecuteDataTablesProc();
                // Index 1 is P_RESULT and index 2 is P_RESULT_MSG only because of the order they
                // were added above, so inserting or reordering parameters must keep these indexes
                // in step.
                if (lvCommand.Parameters[1].Value.ToString() != "0")
                    lvOpRes.AddErrorMessage(lvCommand.Parameters[2].Value.ToString());

            }
            catch (Exception ex)
            {
                lvOpRes.OperationException = new SerializableException(ex);
            }
            return lvOpRes;
        }

        /// <summary>
        /// Same pattern as GetExceptionDaysToTranspProviderStore, but run against the
        /// limit-exceeded scheduled-hours query with DSH date bounds. It returns the DSH_DATE
        /// values joined into one string with no separator.
        /// </summary>
        public static OperationResult GetLimitExccededDaysToTranspProviderStore(ConnectionInfo pConnInfo, DataFieldCollection pFieldFilter)
        {
            string lvCalendar = string.Empty;
            SqlQuery lvCommand;
            DataBase lvDataBase;
            DataTable lvDtCalendar;
            OperationResult lvOpRes = new OperationResult();
            try
            {
                lvDataBase = Instance.CreateDatabase(pConnInfo);
                lvCommand = new SqlQuery(lvDataBase, ScheduledHoursQd.qScheduledHoursLimitExceeded);
                lvCommand.AddParameter(TranspProviderStoreTd._TPS_ID.Name, pFieldFilter[TranspProviderStoreTd._TPS_ID]);
                lvCommand.AddParameter(TpsActionTd._TPSA_ID.Name, pFieldFilter[TpsActionTd._TPSA_ID]);
                lvCommand.AddParameter(DataScheduledHoursTd._DSH_DATE_MIN.Name, pFieldFilter[DataScheduledHoursTd._DSH_DATE_MIN]);
                lvCommand.AddParameter(DataScheduledHoursTd._DSH_DATE_MAX.Name, pFieldFilter[DataScheduledHoursTd._DSH_DATE_MAX]);
                lvDtCalendar = lvCommand.ExecuteDataTable();

                foreach (DataRow loDr in lvDtCalendar.Rows)
                {
                    // Rows are joined in the order the query returns them, so any ordering the
                    // caller relies on has to come from the query.
                    lvCalendar = lvCalendar + loDr[DataScheduledHoursTd._DSH_DATE.Name].ToString();
                }
                lvOpRes.ReturnObject = lvCalendar;
                return lvOpRes;
            }
            catch (Exception ex) { lvOpRes.OperationException = new SerializableException(ex); }
            return lvOpRes;
        }

        /// <summary>
        /// Looks up one exception day for a store and action, filtered on TSHD_DATE. The table is
        /// returned even when empty, and no error is set for that case.
        /// </summary>
        public static OperationResult GetExceptionDayToTranspProviderStore(DataFieldCollection pFields, ConnectionInfo pConnInfo)
        {
            OperationResult lvOpRes = new OperationResult();
            try
            {
                DataBase lvDataBase = Instance.CreateDatabase(pConnInfo);
                SqlQuery loCMD = new SqlQuery(lvDataBase, TranspProviderStoreQd.qExceptionDayToTranspProviderStore);
                loCMD.AddParameter(TpsScheduleHoursDaysTd._TPS_ID.Name, pFields[TpsScheduleHoursDaysTd._TPS_ID]);
                loCMD.AddParameter(TpsActionTd._TPSA_ID.Name, pFields[TpsActionTd._TPSA_ID]);
                loCMD.AddParameter(TpsScheduleHoursDaysTd._TSHD_DATE.Name, pFields[TpsScheduleHoursDaysTd._TSHD_DATE]);
                DataTable dt = loCMD.ExecuteDataTable();
                lvOpRes.ReturnObject = dt;
            }
            catch (System.Exception ex)
            {
                lvOpRes.OperationException = new SerializableException(ex);
            }
            return lvOpRes;
        }

        /// <summary>
        /// Finds the valid scheduled hours for a store, action and time-limit group (STL_ID). An
        /// empty result sets a no-available-time exception, but the empty table is still placed in
        /// ReturnObject.
        /// </summary>
        public static OperationResult GetHoursTranspProviderStore(DataFieldCollection pFields, ConnectionInfo pConnInfo)
        {
            OperationResult lvOpRes = new OperationResult();
            try
            {
                DataBase lvDataBase = Instance.CreateDatabase(pConnInfo);
                SqlQuery lvCMD = new SqlQuery(lvDataBase, ScheduledHoursQd.qScheduledHoursValid);
                lvCMD.AddParameter(TranspProviderStoreTd._TPS_ID.Name, pFields[TranspProviderStoreTd._TPS_ID]);
                lvCMD.AddParameter(TpsActionTd._TPSA_ID.Name, pFields[TpsActionTd._TPSA_ID]);
                lvCMD.AddParameter(ScheduleTimeLimitsTd._STL_ID.Name, pFields[ScheduleTimeLimitsTd._STL_ID]);
                DataTable dt = lvCMD.ExecuteDataTable();
                if (dt.Rows.Count == 0)
                    lvOpRes.OperationException = new SerializableException(new Exception("Não há horário disponível para esta data."));
                lvOpRes.ReturnObject = dt;
            }
            catch (System.Exception ex)
            {
                lvOpRes.OperationException = new SerializableException(ex);
            }
            return lvOpRes;
        }

        /// <summary>
        /// Uses the same limit-exceeded query as GetLimitExccededDaysToTranspProviderStore but
        /// binds only TPS_ID and TPSA_ID and no date bounds. It returns the raw table, with no
        /// error when that table is empty.
        /// </summary>
        public static OperationResult GetScheduledHoursLimitExceeded(DataFieldCollection pFields, ConnectionInfo pConnInfo)
        {
            OperationResult lvOpRes = new OperationResult();
            try
            {
                DataBase lvDataBase = Instance.CreateDatabase(pConnInfo);
                SqlQuery lvCMD = new SqlQuery(lvDataBase, ScheduledHoursQd.qScheduledHoursLimitExceeded);
                lvCMD.AddParameter(TranspProviderStoreTd._TPS_ID.Name, pFields[TranspProviderStoreTd._TPS_ID]);
                lvCMD.AddParameter(TpsActionTd._TPSA_ID.Name, pFields[TpsActionTd._TPSA_ID]);
                DataTable dt = lvCMD.ExecuteDataTable();
                lvOpRes.ReturnObject = dt;
            }
            catch (System.Exception ex)
            {
                lvOpRes.OperationException = new SerializableException(ex);
            }
            return lvOpRes;
        }

        /// <summary>
        /// Books a user into a time slot inside one transaction: it removes the user's previous
        /// booking, checks for a duplicate, checks the minimum days ahead, enforces slot capacity
        /// and counts actions. It then records the user and may queue a confirmation mail. Every
        /// failed check rolls back and returns at once.
        /// </summary>
        public static OperationResult SaveDataSchedule(
            DataFieldCollection pFieldHours,
            DataFieldCollection pFieldDshXTpsa,
            DataFieldCollection pFieldHoursxUser,
            DataFieldCollection pValuesWebContentEmail,
            DataFieldCollection pValuesEmail,
            DataFieldCollection pFieldWebProduct,
            DataFieldCollection pFieldUser,
            string pSpType,
            ConnectionInfo pConnInfo)
        {
            decimal lvDsh_id, lvDshXTpsa_qtyCad, lvDshId, lvDshuId;
            string lvName = null, lvEmail = null;
            short lvQdtMinDaysSchedule;
            DateTime lvDtBusinessDay, lvMinDaysSchedule;
            SqlQuery loCmd;
            DataBase loDataBase;
            DataTable loDt;
            Transaction loTransaction = null;

            OperationResult lvOpRes = new OperationResult();
            try
            {
                // The transaction and loDataBase are separate database objects, so the lookups run
                // through loDataBase below do not go through loTransaction, while the Delete,
                // Insert, Update and Decrement calls do.
                loTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                loDataBase = Instance.CreateDatabase(pConnInfo);

                //Caso o usuario já tenha um schedule ele irá inativar o anterior e criar um novo
                if (pFieldHoursxUser[DatascheduleHoursxUsersTd._DSHU_ID].ToString() != string.Empty)
                {
                    DataFieldCollection pField = new DataFieldCollection();
                    pField.Add(DatascheduleHoursxUsersTd._DSHU_ID, pFieldHoursxUser[DatascheduleHoursxUsersTd._DSHU_ID]);
                    pField.Add(DataScheduledHoursTd._DSH_ID, pFieldHours[DataScheduledHoursTd._DSH_ID]);
                    pField.Add(DataScheduledHoursxTpsActionTd._TPSA_ID, pFieldDshXTpsa[DataScheduledHoursxTpsActionTd._TPSA_ID]);
                    lvOpRes.ChildOperationResults.Add(DatascheduleHoursxUsersDo.Delete(loTransaction, pField));
                    lvOpRes.ChildOperationResults.Add(DataScheduledHoursDo.DecrementQtdeCad(loTransaction, pField));
                    lvOpRes.ChildOperationResults.Add(DataScheduledHoursxTpsActionDo.DecrementQtdeCad(loTransaction, pField));
                    // IsValid covers all child results added so far, so a failure in any one of
                    // the three steps rolls everything back.
                    if (!lvOpRes.IsValid)
                    {
                        lvOpRes.OperationException = new SerializableException(new Exception("ErrorInactivateCurrentSchedule"));
                        loTransaction.Rollback();
                        return lvOpRes;
                    }
                }
                else
                    pFieldHours.Add(DataScheduledHoursTd._DSH_QTCAD, 1);

                // The TPSA_ID decimal is cast to the _TPSA enum; only the Reagendamento action
                // runs the check for an existing pending booking.
                if (((DataScheduledHoursxTpsActionTd._TPSA)pFieldDshXTpsa[DataScheduledHoursxTpsActionTd._TPSA_ID].DBToDecimal()) == DataScheduledHoursxTpsActionTd._TPSA.Reagendamento)
                {
                    // lvOpRes is replaced by the lookup's result here. From this point the
                    // returned result no longer carries the child results gathered in the
                    // replacement branch above.
                    lvOpRes = GetScheduleCallByExternalUser(
                                                       pFieldHoursxUser[DatascheduleHoursxUsersTd._EUSR_ID].DBToDecimal(),
                                                       pFieldDshXTpsa[DataScheduledHoursxTpsActionTd._TPSA_ID].DBToDecimal(),
                                                       loTransaction);
                    // This overload runs the lookup on loTransaction, so it sees the deletions
                    // made above in the same transaction.
                    if (!lvOpRes.IsValid)
                    {
                        loTransaction.Rollback();
                        return lvOpRes;
                    }
                    if (((DataTable)lvOpRes.ReturnObject).Rows.Count > 0)
                    {
                        lvOpRes.AddErrorMessage("RESETTING_SCHEDULE_ALREADY_EXISTS");
                        loTransaction.Rollback();
                        return lvOpRes;
                    }
                }

                //*****VERIFICANDO AGENDAMENTO JÁ EXISTENTE PARA CLIENTE NA MESMA DATA E HORA
                loCmd = new SqlQuery(loDataBase, DataScheduledHoursQd.qGetDataScheduledHoursByEusrIdAndShoId);
                loCmd.AddParameter(DataScheduledHoursTd._SHO_ID.Name, pFieldHours[DataScheduledHoursTd._SHO_ID]);
                loCmd.AddParameter(DataScheduledHoursTd._DSH_DATE.Name, pFieldHours[DataScheduledHoursTd._DSH_DATE].DBToDateTime());
                loCmd.AddParameter(DatascheduleHoursxUsersTd._EUSR_ID.Name, pFieldHoursxUser[DatascheduleHoursxUsersTd._EUSR_ID]);
                loDt = loCmd.ExecuteDataTable();
                if (loDt.Rows.Count > 0)
                {
                    lvOpRes.OperationException = new SerializableException(new Exception("YouAlreadyHaveScheduleThisDateTime"));
                    loTransaction.Rollback();
                    return lvOpRes;
                }

                //*****VERIFICANDO QUANTIDADE DE DIAS PARA O AGENDAMENTO
                string[] lvHours = pFieldHours[DataScheduledHoursTd._DSH_HOUR].ToString().Split(':');
                DateTime lvDshDate = pFieldHours[DataScheduledHoursTd._DSH_DATE].DBToDateTime();
                lvDshDate = lvDshDate.AddHours(Convert.ToInt16(lvHours[0]));
                lvDtBusinessDay = lvDshDate.AddMinutes(Convert.ToInt16(lvHours[1]));
                // The minimum lead time in days comes from a system parameter looked up by pSpType
                // and the QTDMINDAYSFORSCH code. A missing or non-numeric value fails in
                // Convert.ToInt16 and is caught below.
                lvQdtMinDaysSchedule = Convert.ToInt16(Select.SystemParameter(
                                                                    pSpType,
                                                                    ((int)SystemParameterTd.Values.QTDMINDAYSFORSCH).ToString(),
                                                                    pConnInfo).ReturnObject);
                lvMinDaysSchedule = DateTime.Now;
                lvMinDaysSchedule = lvMinDaysSchedule.AddDays((double)lvQdtMinDaysSchedule);
                // With a minimum of 2 days and the current time Monday 10:00, the limit is
                // Wednesday 10:00. A Wednesday 09:30 slot is rejected, and Wednesday 10:00 passes
                // because only a strictly earlier time fails.
                if (DateTime.Compare(lvDtBusinessDay, lvMinDaysSchedule) < 0)
                {
                    lvOpRes.AddErrorMessage("QdtMinDaysSchedule_Invalid");
                    loTransaction.Rollback();
                    return lvOpRes;
                }

                //*****VERIFICANDO DISPONIBILIDADE MAXIMA
                //Query pesquisa no database pela sequential caso já exita não insere, apenas incrementa a quantidade de cadastrados caso contrario faz insert
                loCmd = new SqlQuery(loDataBase, DataScheduledHoursQd.qGetDataScheduledHours);
                loCmd.AddParameter(DataScheduledHoursTd._SHO_ID.Name, pFieldHours[DataScheduledHoursTd._SHO_ID]);
                loCmd.AddParameter(DataScheduledHoursTd._TPS_ID.Name, pFieldHours[DataScheduledHoursTd._TPS_ID]);
                loCmd.AddParameter(DataScheduledHoursTd._DSH_DATE.Name, pFieldHours[DataScheduledHoursTd._DSH_DATE].DBToDateTime());
                loDt = loCmd.ExecuteDataTable();
                if (loDt.Rows.Count > 0)
                {
                    // Both columns are unboxed straight to decimal, so they must come back as
                    // decimal values. With QTMAX 10, a QTCAD of 10 is rejected and 9 is updated to
                    // 10.
                    if ((decimal)loDt.Rows[0][DataScheduledHoursTd._DSH_QTCAD.Name] >= (decimal)loDt.Rows[0][DataScheduledHoursTd._DSH_QTMAX.Name])
                    {
                        lvOpRes.OperationException = new SerializableException(new Exception("MaximumExceededForTheDateSelected"));
                        loTransaction.Rollback();
                        return lvOpRes;
                    }

                    //atribuindo a quantidade de ligações cadastradas
                    DataFieldCollection lvField = new DataFieldCollection();
                    lvDsh_id = loDt.Rows[0][DataScheduledHoursTd._DSH_ID.Name].DBToDecimal();

                    lvField.Add(DataScheduledHoursTd._DSH_ID, loDt.Rows[0][DataScheduledHoursTd._DSH_ID.Name]);
                    // The new count is the stored count plus one, parsed from its text form.
                    lvField.Add(DataScheduledHoursTd._DSH_QTCAD, decimal.Parse(loDt.Rows[0][DataScheduledHoursTd._DSH_QTCAD.Name].ToString()) + 1);
                    lvField.Add(DataScheduledHoursTd._DSH_STATUS, "A");
                    lvField.Add(DataScheduledHoursTd._DSH_REGDATE, DateTime.Now);
                    lvField.Add(DataScheduledHoursTd._DSH_REGUSER, pFieldHours[DataScheduledHoursTd._DSH_REGUSER]);
                    // Update is given a new database object together with the transaction.
                    lvOpRes.ChildOperationResults.Add(DataScheduledHoursDo.Update(Instance.CreateDatabase(pConnInfo), loTransaction, lvField));
                    if (!lvOpRes.IsValid)
                    {
                        loTransaction.Rollback();
                        return lvOpRes;
                    }
                }
                else
                {
                    DataFieldCollection lvField = new DataFieldCollection();
                    // The next sequence value is fetched through pConnInfo rather than the
                    // transaction, so a rollback after this point does not give the number back.
                    lvDsh_id = DataBaseSequence.GetNext(pConnInfo, DataScheduledHoursTd.SequenceName);
                    lvDshId = lvDsh_id;

                    //Caso a coluna de quantidades cadastradas esteja vazia começa com um
                    if (!pFieldHours.ContainsKey(DataScheduledHoursTd._DSH_QTCAD))
                        pFieldHours.Add(DataScheduledHoursTd._DSH_QTCAD, 1);
                    // pFieldHours is the caller's collection; the new ID and any QTCAD added here
                    // stay in it after the method returns.
                    pFieldHours[DataScheduledHoursTd._DSH_ID] = lvDsh_id;
                    lvOpRes.ChildOperationResults.Add(DataScheduledHoursDo.Insert(loTransaction, pFieldHours));
                    if (!lvOpRes.IsValid)
                    {
                        loTransaction.Rollback();
                        return lvOpRes;
                    }
                }

                //*****VERIFICANDO QUANTIDADE DE ACOES PARA O AGENDAMENTO (vendas / reagendamento / cancelamento)
                loCmd = new SqlQuery(loDataBase, DataScheduledHoursxTpsActionQd.qDataScheduledHoursxTpsActionExist);
                loCmd.AddParameter(DataScheduledHoursxTpsActionTd._DSH_ID.Name, lvDsh_id);
                loCmd.AddParameter(DataScheduledHoursxTpsActionTd._TPSA_ID.Name, pFieldDshXTpsa[DataScheduledHoursxTpsActionTd._TPSA_ID]);
                loDt = loCmd.ExecuteDataTable();

                if (loDt.Rows.Count > 0)
                {
                    // The existing SEQNBR is copied in so the update targets that exact action
                    // row.
                    lvDshXTpsa_qtyCad = loDt.Rows[0][DataScheduledHoursxTpsActionTd._DSHTPSA_QTYCAD.Name].DBToDecimal() + 1;
                    pFieldDshXTpsa.Add(DataScheduledHoursxTpsActionTd._DSH_ID, lvDsh_id);
                    pFieldDshXTpsa.Add(DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR, loDt.Rows[0][DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR.Name].DBToDecimal());
                    pFieldDshXTpsa.Add(DataScheduledHoursxTpsActionTd._DSHTPSA_QTYCAD, lvDshXTpsa_qtyCad);
                    lvOpRes.ChildOperationResults.Add(DataScheduledHoursxTpsActionDo.Update(pConnInfo, loTransaction, pFieldDshXTpsa));
                    if (!lvOpRes.IsValid)
                    {
                        loTransaction.Rollback();
                        return lvOpRes;
                    }
                }
                else
                {
                    //Busca pela quantidade máxima de cada tipo de ação em determinado horário
                    loCmd = new SqlQuery(loDataBase, ScheduledHoursxTpsActionQd.qScheduledHoursxTpsActionByShoIdAndTpsaId);
                    loCmd.AddParameter(ScheduledHoursxTpsActionTd._SHO_ID.Name, pFieldHours[DataScheduledHoursTd._SHO_ID]);
                    loCmd.AddParameter(ScheduledHoursxTpsActionTd._TPSA_ID.Name, pFieldDshXTpsa[DataScheduledHoursxTpsActionTd._TPSA_ID]);
                    loDt = loCmd.ExecuteDataTable();
                    // new decimal() is 0, so when no per-slot limit is configured for this action
                    // the inserted row gets a QTYMAX of 0.
                    decimal lvDshtpsa_qtymax = new decimal();
                    if (loDt.Rows.Count > 0)
                        lvDshtpsa_qtymax = loDt.Rows[0][ScheduledHoursxTpsActionTd._TPSSHO_QTYMAX.Name].DBToDecimal();
                    pFieldDshXTpsa.Add(DataScheduledHoursxTpsActionTd._DSH_ID, lvDsh_id);
                    pFieldDshXTpsa.Add(DataScheduledHoursxTpsActionTd._DSHTPSA_QTYMAX, lvDshtpsa_qtymax);
                    pFieldDshXTpsa.Add(DataScheduledHoursxTpsActionTd._DSHTPSA_QTYCAD, 1);
                    lvOpRes.ChildOperationResults.Add(DataScheduledHoursxTpsActionDo.Insert(pConnInfo, loTransaction, pFieldDshXTpsa));
                    if (!lvOpRes.IsValid)
                    {
                        loTransaction.Rollback();
                        return lvOpRes;
                    }
                }

                //*****QUERY PESQUISA PELO USUARIO (CASO INTERNO E EXTERNO) CASO NÃO ENCONTREI VOU INSERIR O USUARIO
                //Retorno a proxima sequence 
                lvDshuId = DataBaseSequence.GetNext(pConnInfo, DatascheduleHoursxUsersTd.SequenceName);
                pFieldHoursxUser[DatascheduleHoursxUsersTd._DSHU_ID] = lvDshuId;
                pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSH_ID, lvDsh_id);
                //Usuario externo
                if (pFieldUser[UserTd._USR_ID].DBToDecimal() == 0)
                {
                    loCmd = new SqlQuery(loDataBase, PreInsertUsersQd.qPreInsertUserByExternalUserId);
                    loCmd.AddParameter(DatascheduleHoursxUsersTd._EUSR_ID.Name, pFieldHoursxUser[DatascheduleHoursxUsersTd._EUSR_ID]);
                    loDt = loCmd.ExecuteDataTable();
                    // With no matching row, none of the personal fields are added and lvName and
                    // lvEmail stay null, yet the link row is still inserted.
                    if (loDt.Rows.Count > 0)
                    {
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_NAME, loDt.Rows[0][PreInsertUsersTd._PIU_NAME.Name]);
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_NAMEFATHER, loDt.Rows[0][PreInsertUsersTd._PIU_NAMEFATHER.Name]);
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_NAMEMOTHER, loDt.Rows[0][PreInsertUsersTd._PIU_NAMEMOTHER.Name]);
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_BIRTHDATE, loDt.Rows[0][PreInsertUsersTd._PIU_BIRTHDATE.Name]);
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_DOCUMENT1, loDt.Rows[0][PreInsertUsersTd._PIU_DOCUMENT.Name]);
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_DOCUMENT2, loDt.Rows[0][PreInsertUsersTd._PIU_DOCUMENT2.Name]);
                        lvName = loDt.Rows[0][PreInsertUsersTd._PIU_NAME.Name].ToString();
                        lvEmail = loDt.Rows[0][PreInsertUsersTd._PIU_EMAIL.Name].ToString();
                    }
                }
                //Usuario Interno
                else
                {
                    // Internal users are read by USR_ID, with the telephone type and email type
                    // narrowing which joined contact rows come back; only the first row is used.
                    loCmd = new SqlQuery(loDataBase, UserQd.qReturnUserByUsrId);
                    loCmd.AddParameter(UserTd._USR_ID.Name, pFieldUser[UserTd._USR_ID]);
                    loCmd.AddParameter(UserTelephonesTd._TT_ID.Name, pFieldUser[UserTelephonesTd._TT_ID]);
                    loCmd.AddParameter(UserEmailsTd._EMT_ID.Name, pFieldUser[UserEmailsTd._EMT_ID]);
                    loDt = loCmd.ExecuteDataTable();
                    if (loDt.Rows.Count > 0)
                    {
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_NAME, loDt.Rows[0][UserTd._USR_NAME.Name]);
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_NAMEFATHER, loDt.Rows[0][UserTd._USR_NAMEFATHER.Name]);
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_NAMEMOTHER, loDt.Rows[0][UserTd._USR_NAMEMOTHER.Name]);
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_BIRTHDATE, loDt.Rows[0][UserTd._USR_BIRTHDATE.Name]);
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_DOCUMENT1, loDt.Rows[0][UserDocumentsTd._USRDOC_NUMBER_CPF.Name]);
                        pFieldHoursxUser.Add(DatascheduleHoursxUsersTd._DSHU_DOCUMENT2, loDt.Rows[0][UserDocumentsTd._USRDOC_NUMBER_RG.Name]);
                        lvName = loDt.Rows[0][UserTd._USR_NAME.Name].ToString();
                        lvEmail = loDt.Rows[0][ExternalUserTd._EUSR_EMAIL.Name].ToString();
                    }
                }
                // The confirmation mail is considered only if every child result so far, including
                // this insert, is valid.
                lvOpRes.ChildOperationResults.Add(DatascheduleHoursxUsersDo.Insert(loTransaction, pFieldHoursxUser));
                if (lvOpRes.IsValid)
                {
                    OperationResult loOpResult = new OperationResult();
                    // The mail is queued only when the web product carries the
                    // DeliverableMessageAfterScheduleCall condition.
                    loOpResult = WebProductxWebProductCondition.VerifyCondition(
                                                         (decimal)pFieldWebProduct[WebProductTd._WPD_ID],
                                                         (decimal)WebProductxWebProductConditionTd._WPB.DeliverableMessageAfterScheduleCall,
                        pConnInfo);
                    // ReturnObject is unboxed straight to bool; if VerifyCondition left it null or
                    // of another type, the exception goes to the catch, which rolls back.
                    bool lvIsValid = (bool)loOpResult.ReturnObject;
                    if (lvIsValid)
                    {
                        // The mail record is written with status NotSent and the current time as
                        // its delivery date. The {LOCAL} and {HORA} placeholders read TPS_DESC and
                        // DSH_HOUR, which are not added here and must already be present in
                        // pValuesEmail.
                        pValuesEmail.Add(SendMailsTd._SMA_FROM, pValuesWebContentEmail[SendMailsTd._SMA_FROM]);
                        pValuesEmail.Add(SendMailsTd._SMA_TO, lvEmail);
                        pValuesEmail.Add(SendMailsTd._SMA_DELIVERYDATE, System.DateTime.Now);
                        pValuesEmail.Add(SendMailsTd._SMA_STATUS, SendMailsTd.SmaStatus_NotSent);
                        pValuesEmail.Add(SendMailsTd._SMA_REGDATE, System.DateTime.Now);
                        pValuesEmail.Add(DataScheduledHoursTd._DSH_DATE, pFieldHours[DataScheduledHoursTd._DSH_DATE].DBToDateTime());
                        pValuesEmail.Add(SendMailsTd._NAME, lvName);

                        // The mail row is written in the same transaction, so it is kept only if
                        // the booking commits.
                        lvOpRes.ChildOperationResults.Add(SendEmailToConfirmationSchedule(pValuesWebContentEmail, pValuesEmail, pConnInfo, loTransaction));
                    }
                }
                // The final commit or rollback depends on every child result added along the way.
                if (!lvOpRes.IsValid)
                    loTransaction.Rollback();
                else
                    loTransaction.Commit();

            }
            catch (Exception ex)
            {
                // loTransaction is null only if creating it threw, so any later failure rolls
                // back.
                if (loTransaction != null)
                    loTransaction.Rollback();
                lvOpRes.OperationException = new SerializableException(ex);
            }
            return lvOpRes;
        }

        /// <summary>
        /// Returns the group rows for a store and time-limit ID. Both IDs are formatted into the
        /// query text as decimals, and an empty result sets a no-group-available exception while
        /// still returning the table.
        /// </summary>
        public static OperationResult GetGroupTpsxScheduleTimeLimits(DataFieldCollection pFields, ConnectionInfo pConnInfo)
        {
            string lvQuery;
            OperationResult lvOpRes = new OperationResult();
            try
            {
                lvQuery = string.Format(TpsxScheduleTimeLimitsQd.qTpsxScheduleTimeLimitsByTps_Stl,
                                        pFields[TpsxScheduleTimeLimitsTd._TPS_ID].DBToDecimal(),
                                        pFields[TpsxScheduleTimeLimitsTd._STL_ID].DBToDecimal());
                SelectCommand lvCommand = new SelectCommand(lvQuery);
                lvOpRes.ReturnObject = lvCommand.ReturnData(Instance.CreateDatabase(pConnInfo));
                if (((DataTable)lvOpRes.ReturnObject).Rows.Count == 0)
                    lvOpRes.OperationException = new SerializableException(new Exception("Não há grupo disponível para esta data."));
            }
            catch (Exception ex) { lvOpRes.OperationException = new SerializableException(ex); }
            return lvOpRes;
        }

        /// <summary>
        /// Lists an external user's scheduled calls for one action, passing today's date and the
        /// current time so the query can filter against DSH_DATE and DSH_HOUR. An empty table is a
        /// valid result.
        /// </summary>
        public static OperationResult GetScheduleCallByExternalUser(decimal pEusrId, decimal pTpsaId, ConnectionInfo pConnInfo)
        {
            SqlQuery loCmd;
            DataTable loDt;
            DataBase loDataBase;
            OperationResult lvOpRes = new OperationResult();
            try
            {
                loDataBase = Instance.CreateDatabase(pConnInfo);
                loCmd = new SqlQuery(loDataBase, DataScheduledHoursQd.qDataScheduledHoursListByExternalUserId);
                loCmd.AddParameter(ExternalUserTd._EUSR_ID.Name, pEusrId);
                loCmd.AddParameter(ScheduledHoursxTpsActionTd._TPSA_ID.Name, pTpsaId);
                loCmd.AddParameter(DataScheduledHoursTd._DSH_DATE.Name, DateTime.Today);
                // "HH:mm" gives a 24-hour time with leading zeros, for example 09:05, the same
                // form as the DSH_HOUR text that SaveDataSchedule splits on ':'.
                loCmd.AddParameter(DataScheduledHoursTd._DSH_HOUR.Name, DateTime.Now.ToString("HH:mm"));

                loDt = loCmd.ExecuteDataTable();
                lvOpRes.ReturnObject = loDt;
                return lvOpRes;
            }
            catch (Exception ex) { lvOpRes.OperationException = new SerializableException(ex); }
            return lvOpRes;
        }

        /// <summary>
        /// Same lookup as the ConnectionInfo overload, but run on the given transaction so it sees
        /// that transaction's pending changes.
        /// </summary>
        public static OperationResult GetScheduleCallByExternalUser(decimal pEusrId, decimal pTpsaId, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            SqlQuery loCmd;
            DataTable loDt;
            OperationResult lvOpRes = new OperationResult();
            try
            {
                loCmd = new SqlQuery(pTransaction, CYREVIA.Mercury.DataObjects.QueryDictionaries.DataScheduledHoursQd.qDataScheduledHoursListByExternalUserId);
                loCmd.AddParameter(CYREVIA.Mercury.DataObjects.TableDefinitions.ExternalUserTd._EUSR_ID.Name, pEusrId);
                loCmd.AddParameter(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID.Name, pTpsaId);
                loCmd.AddParameter(CYREVIA.Mercury.DataObjects.TableDefinitions.DataScheduledHoursTd._DSH_DATE.Name, DateTime.Today);
                loCmd.AddParameter(CYREVIA.Mercury.DataObjects.TableDefinitions.DataScheduledHoursTd._DSH_HOUR.Name, DateTime.Now.ToString("HH:mm"));

                loDt = loCmd.ExecuteDataTable();
                lvOpRes.ReturnObject = loDt;
                return lvOpRes;
            }
            catch (Exception ex) { lvOpRes.OperationException = new SerializableException(ex); }
            return lvOpRes;
        }

        /// <summary>
        /// Cancels a booking: it deletes the user link row and decrements the slot count and the
        /// action count, all in one transaction. SaveDataSchedule runs these same three calls with
        /// a collection holding DSHU_ID, DSH_ID and TPSA_ID.
        /// </summary>
        public static OperationResult DeleteDataSchedule(ConnectionInfo pConnInfo, DataFieldCollection pField)
        {
            OperationResult lvOpRes = new OperationResult();
            Transaction transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                lvOpRes.ChildOperationResults.Add(DatascheduleHoursxUsersDo.Delete(transaction, pField));
                lvOpRes.ChildOperationResults.Add(DataScheduledHoursDo.DecrementQtdeCad(transaction, pField));
                lvOpRes.ChildOperationResults.Add(DataScheduledHoursxTpsActionDo.DecrementQtdeCad(transaction, pField));

                // The commit happens only when all three child results are valid; any one failing
                // rolls back all three.
                if (lvOpRes.IsValid)
                    transaction.Commit();
                else
                    transaction.Rollback();
            }
            catch (Exception ex)
            {
                lvOpRes.OperationException = new SerializableException(ex);
            }
            return lvOpRes;
        }

        /// <summary>
        /// Builds the confirmation mail from the web content chosen by pFieldWebContent, fills its
        /// placeholders from pFieldSendMail and inserts the mail row in the caller's transaction.
        /// Body, subject and format type are added to pFieldSendMail, so one collection can't be
        /// passed twice.
        /// </summary>
        public static OperationResult SendEmailToConfirmationSchedule(
            DataFieldCollection pFieldWebContent,
            DataFieldCollection pFieldSendMail,
            ConnectionInfo pConnInfo,
            CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            string lvBody = null, lvSubject = null;
            decimal isHtml = 0;
            OperationResult lvOpRes = new OperationResult();
            try
            {
                // If the content lookup fails, its result is returned as is, and nothing is added
                // to pFieldSendMail.
                lvOpRes = WebContent.GetWebContentByWebProduct(pFieldWebContent, pConnInfo);
                if (!lvOpRes.IsValid)
                {
                    return lvOpRes;
                }
                // Only the first row's text and title are used; an empty table throws here and is
                // captured by the catch.
                lvBody = ((DataTable)lvOpRes.ReturnObject).Rows[0][WebContentTd._WC_TEXT.Name].ToString();
                lvSubject = ((DataTable)lvOpRes.ReturnObject).Rows[0][WebContentTd._WC_TITLE.Name].ToString();

                // Each placeholder is replaced everywhere it appears. {DATA} is written as
                // dd/MM/yyyy, and {HORA} is the DSH_HOUR value as stored.
                if (lvBody.Contains("{NAME}"))
                    lvBody = lvBody.Replace("{NAME}", pFieldSendMail[SendMailsTd._NAME].ToString());
                if (lvBody.Contains("{LOCAL}"))
                    lvBody = lvBody.Replace("{LOCAL}", pFieldSendMail[TranspProviderStoreTd._TPS_DESC].ToString());
                if (lvBody.Contains("{DATA}"))
                    lvBody = lvBody.Replace("{DATA}", pFieldSendMail[DataScheduledHoursTd._DSH_DATE].DBToDateTime().ToString("dd/MM/yyyy"));
                if (lvBody.Contains("{HORA}"))
                    lvBody = lvBody.Replace("{HORA}", pFieldSendMail[DataScheduledHoursTd._DSH_HOUR].ToString());

                // A body is flagged as HTML only when it contains "/>". For example, "<br/>" sets
                // 1, but "<p>text</p>" stays 0 because it has no "/>".
                if (lvBody.Contains("/>"))
                    isHtml = 1;
                else
                    isHtml = 0;

                pFieldSendMail.Add(SendMailsTd._SMA_BODY, lvBody);
                pFieldSendMail.Add(SendMailsTd._SMA_SUBJECT, lvSubject);
                pFieldSendMail.Add(SendMailsTd._SMA_FORMATTYPE, isHtml);

                // The insert result becomes the method's result, so its IsValid decides whether
                // SaveDataSchedule commits.
                lvOpRes = SendMailsDo.Insert(pFieldSendMail, pConnInfo, pTransaction);

            }
            catch (Exception ex)
            {
                lvOpRes.OperationException = new SerializableException(ex);
            }
            return lvOpRes;
        }
    }
}

/*
 * Implements card rules over a shared database layer: blocking and cancelling cards, building a
 * new card row by row across the card tables, and several read queries. BlockCard and CancelCard
 * open their own database and transaction from a ConnectionInfo, commit only when every step stays
 * valid, and roll back otherwise. The two creation methods work inside a Transaction the caller
 * passes in and never commit it. Each write's OperationResult is added as a child and IsValid is
 * checked before the next write, while exceptions in the OperationResult-returning methods are
 * stored as a SerializableException. The read methods bind parameters written in the query text as
 * >>NAME and return a DataTable as ReturnObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.GarvaRo
{
    /// <summary>
    /// Static, stateless holder for the card operations; every method takes its connection or
    /// transaction as an argument, so nothing is shared between calls but the database.
    /// </summary>
    public static class CardBr
    {

        #region [Methods Private]

        #region [ValidateBlockCard]

        /// <summary>
        /// Fills pOperationResult for a block request, in two stages. First it checks that the
        /// values convert and that seven hot-list fields are present. Then, only if that passed, it
        /// counts existing hot-list rows for the card inside pTransaction. It throws nothing of its
        /// own and writes nothing, so BlockCard can call it before any insert and test IsValid
        /// afterwards.
        /// </summary>
        public static void ValidateBlockCard(DataFieldCollection pValues, Transaction pTransaction, OperationResult pOperationResult)
        {
            // Conversion comes first; if it already failed, the required-field checks and the
            // query are skipped, so only conversion errors are reported.
            GenericDataObject.ValidateConversion(pValues, pOperationResult);
            if (pOperationResult.IsValid)
            {
                // All seven required checks run before IsValid is looked at again, so one call can
                // report several missing fields at once.
                GenericDataObject.ValidateRequired(TableDefinitions.HotListSingleTd._ISS_ID, pValues, pOperationResult);
                GenericDataObject.ValidateRequired(TableDefinitions.HotListSingleTd._CD_ID, pValues, pOperationResult);
                GenericDataObject.ValidateRequired(TableDefinitions.HotListSingleTd._CRD_SNR, pValues, pOperationResult);
                GenericDataObject.ValidateRequired(TableDefinitions.HotListSingleTd._HLR_ID, pValues, pOperationResult);
                GenericDataObject.ValidateRequired(TableDefinitions.HotListSingleTd._HLS_STATUS, pValues, pOperationResult);
                GenericDataObject.ValidateRequired(TableDefinitions.HotListSingleTd._HLS_REGDATE, pValues, pOperationResult);
                GenericDataObject.ValidateRequired(TableDefinitions.HotListSingleTd._HLS_REGUSER, pValues, pOperationResult);

                // The database lookup is made only when every required field is present, because
                // its three parameters come from those fields.
                if (pOperationResult.IsValid)
                {
                    //Verifica se já existe um bloqueio pendente para o cartão em questão.
                    SqlQuery sqlQuery = new SqlQuery(pTransaction, QueryDictionaries.HotListSingleQd.qCheckCardIsInHotList);

                    // The card is identified by ISS_ID, CD_ID and CRD_SNR together; the same three
                    // values key the card and card-user updates in BlockCard.
                    sqlQuery.AddParameter("ISS_ID", pValues[TableDefinitions.HotListSingleTd._ISS_ID]);
                    sqlQuery.AddParameter("CD_ID", pValues[TableDefinitions.HotListSingleTd._CD_ID]);
                    sqlQuery.AddParameter("CRD_SNR", pValues[TableDefinitions.HotListSingleTd._CRD_SNR]);
                    // The scalar is read through its string form, so any numeric type the driver
                    // returns is accepted the same way.
                    object obj = sqlQuery.ExecuteScalar();

                    int countCard;
                    // A result that does not parse as an int adds no error, so validation then
                    // passes on this step.
                    if (int.TryParse(obj.ToString(), out countCard))
                    {
                        // Zero means the card is not yet listed; any positive count, for example
                        // 1, marks the request invalid.
                        if (countCard > 0)
                        {
                            // The error is attached to the CRD_SNR field name with the key
                            // "Already_Exists" and no extra argument.
                            pOperationResult.InvalidField(TableDefinitions.HotListSingleTd._CRD_SNR.Name, "Already_Exists", null);
                        }
                    }
                }
            }
        }

        #endregion

        #region [CalculateValidationPeriod]

        /// <summary>
        /// Returns dtParam moved forward by the year, month, day and week counts stored for VP_ID
        /// in VALIDATIONPERIODS. If no row is found, every count stays 0 and dtParam comes back
        /// unchanged. Used by both creation methods to set the end date of an application's
        /// validity, with the registration date as start.
        /// </summary>
        public static DateTime CalculateValidationPeriod(decimal VP_ID, DateTime dtParam, Transaction pTransaction)
        {
            // The query names VALIDATIONPERIODS and its columns directly instead of using a query
            // dictionary entry; >>VP_ID is the parameter marker bound on the next line.
            SelectCommand _select = new SelectCommand("SELECT VP_YEARQTY, VP_MONTHQTY, VP_DAYQTY, VP_WEEKQTY FROM VALIDATIONPERIODS WHERE VP_ID = >>VP_ID");
            _select.Fields.Add("VP_ID", VP_ID);
            // ReturnDataRow runs on the caller's transaction, so the lookup sees rows that
            // transaction has written.
            DataRow dr = _select.ReturnDataRow(pTransaction);

            int VP_YEARQTY = 0;
            int VP_MONTHQTY = 0;
            int VP_DAYQTY = 0;
            int VP_WEEKQTY = 0;

            // A missing row leaves all four counts at 0, which is why the AddYears and later calls
            // below are harmless on that path.
            if (dr != null)
            {
                // Each column goes through ToString before Convert.ToInt32; a NULL column gives an
                // empty string, and Convert.ToInt32 throws a FormatException for it.
                VP_YEARQTY = Convert.ToInt32(dr["VP_YEARQTY"].ToString());
                VP_MONTHQTY = Convert.ToInt32(dr["VP_MONTHQTY"].ToString());
                VP_DAYQTY = Convert.ToInt32(dr["VP_DAYQTY"].ToString());
                VP_WEEKQTY = Convert.ToInt32(dr["VP_WEEKQTY"].ToString());
            }

            // The order is years, then months, then days, then weeks. It matters because AddMonths
            // clamps to the last day of a shorter month: starting on the 31st, adding one month
            // lands on that month's last day before the days are added.
            dtParam = dtParam.AddYears(VP_YEARQTY);
            dtParam = dtParam.AddMonths(VP_MONTHQTY);
            dtParam = dtParam.AddDays(VP_DAYQTY);
            // Weeks are turned into days. For example, counts 1 year, 2 months, 3 days and 1 week
            // add one year, two months and 3 + 7 = 10 days.
            dtParam = dtParam.AddDays(VP_WEEKQTY * 7);

            // The input DateTime is a value type, so the caller's variable is not changed; only
            // the returned value carries the new date.
            return dtParam;
        }


        #endregion

        #endregion

        #region [Methods Public]

        #region [BlockCard]

        /// <summary>
        /// Blocks one card. It validates, inserts the hot-list row, then sets the status of the
        /// card and of its card-user link to "H", all in one new transaction. pValues is keyed by
        /// the HotListSingleTd fields, and the three card keys are copied from it into the later
        /// updates.
        /// </summary>
        public static OperationResult BlockCard(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            DataBase dataBase;
            Transaction transaction;
            // Created before the try block so that the catch can still store the exception in it
            // and return it.
            OperationResult operationResult = new OperationResult();
            try
            {
                //Criar a coneão com a base
                dataBase = Instance.CreateDatabase(pInfo);
                // The same transaction is handed to the validation and to every write, so the
                // duplicate check and the inserts see one consistent state.
                transaction = new Transaction(dataBase);

                // Validation must run before any write; the duplicate check it makes would
                // otherwise miss nothing but could let a second hot-list row be inserted.
                ValidateBlockCard(pValues, transaction, operationResult);
                if (operationResult.IsValid)
                {
                    // The insert's own result is kept as a child, and IsValid on the next line is
                    // what decides whether the chain goes on.
                    operationResult.ChildOperationResults.Add(HotListSingleDo.Insert(dataBase, transaction, pValues));

                    if (operationResult.IsValid)
                    {
                        // A fresh collection is built because the card table uses CardTd fields,
                        // not the HotListSingleTd fields the caller supplied.
                        DataFieldCollection dataFields = new DataFieldCollection();
                        dataFields.Add(TableDefinitions.CardTd._ISS_ID, pValues[TableDefinitions.HotListSingleTd._ISS_ID]);
                        dataFields.Add(TableDefinitions.CardTd._CD_ID, pValues[TableDefinitions.HotListSingleTd._CD_ID]);
                        dataFields.Add(TableDefinitions.CardTd._CRD_SNR, pValues[TableDefinitions.HotListSingleTd._CRD_SNR]);
                        // "H" is the status written to the card row; CancelCard writes "C" through
                        // the same update path.
                        dataFields.Add(TableDefinitions.CardTd._CRD_STATUS, "H");
                        operationResult.ChildOperationResults.Add(CardDo.Update(dataBase, transaction, dataFields));

                        if (operationResult.IsValid)
                        {
                            // The collection is rebuilt for CardsxUsersTd fields, with the same
                            // three key values and the status "H".
                            dataFields = new DataFieldCollection();
                            dataFields.Add(TableDefinitions.CardsxUsersTd._ISS_ID, pValues[TableDefinitions.HotListSingleTd._ISS_ID]);
                            dataFields.Add(TableDefinitions.CardsxUsersTd._CD_ID, pValues[TableDefinitions.HotListSingleTd._CD_ID]);
                            dataFields.Add(TableDefinitions.CardsxUsersTd._CRD_SNR, pValues[TableDefinitions.HotListSingleTd._CRD_SNR]);
                            dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_STATUS, "H");
                            operationResult.ChildOperationResults.Add(CardsxUsersDo.Update(dataBase, transaction, dataFields));

                            if (operationResult.IsValid)
                            {
                                // Commit is reached only when validation, the insert and both
                                // updates are valid; every other path ends in the rollback below.
                                transaction.Commit();
                            }
                        }
                    }
                }

                // One rollback covers every earlier failure, whether from validation, the insert
                // or either update.
                if (!operationResult.IsValid)
                    transaction.Rollback();
            }
            catch (Exception ex)
            {
                // The exception is stored rather than rethrown, so callers must check
                // OperationException as well as IsValid.
                operationResult.OperationException = new SerializableException(ex);
            }

            return operationResult;
        }

        #endregion

        #region [CancelCard]

        /// <summary>
        /// Cancels one card by setting the status of the card row and of its card-user link to "C"
        /// in one new transaction. Unlike BlockCard, it runs no validation and writes no hot-list
        /// row, but it reads the three card keys from the same HotListSingleTd fields, so callers
        /// pass the same shape of pValues.
        /// </summary>
        public static OperationResult CancelCard(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            DataBase dataBase;
            Transaction transaction;
            OperationResult operationResult = new OperationResult();
            try
            {
                //Criar a coneão com a base
                dataBase = Instance.CreateDatabase(pInfo);
                transaction = new Transaction(dataBase);

                // Nothing has been added to operationResult yet at this point, so this test is
                // always passed.
                if (operationResult.IsValid)
                {
                    // The card update is keyed by ISS_ID, CD_ID and CRD_SNR copied from the
                    // caller's hot-list fields.
                    DataFieldCollection dataFields = new DataFieldCollection();
                    dataFields.Add(TableDefinitions.CardTd._ISS_ID, pValues[TableDefinitions.HotListSingleTd._ISS_ID]);
                    dataFields.Add(TableDefinitions.CardTd._CD_ID, pValues[TableDefinitions.HotListSingleTd._CD_ID]);
                    dataFields.Add(TableDefinitions.CardTd._CRD_SNR, pValues[TableDefinitions.HotListSingleTd._CRD_SNR]);
                    dataFields.Add(TableDefinitions.CardTd._CRD_STATUS, "C");
                    operationResult.ChildOperationResults.Add(CardDo.Update(dataBase, transaction, dataFields));

                    if (operationResult.IsValid)
                    {
                        dataFields = new DataFieldCollection();
                        dataFields.Add(TableDefinitions.CardsxUsersTd._ISS_ID, pValues[TableDefinitions.HotListSingleTd._ISS_ID]);
                        dataFields.Add(TableDefinitions.CardsxUsersTd._CD_ID, pValues[TableDefinitions.HotListSingleTd._CD_ID]);
                        dataFields.Add(TableDefinitions.CardsxUsersTd._CRD_SNR, pValues[TableDefinitions.HotListSingleTd._CRD_SNR]);
                        // The card-user link gets the same "C" status; it is updated only if the
                        // card update was valid.
                        dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_STATUS, "C");
                        operationResult.ChildOperationResults.Add(CardsxUsersDo.Update(dataBase, transaction, dataFields));
                    }

                    // Commit needs both updates valid; if the first failed, the second was skipped
                    // and this test fails too.
                    if (operationResult.IsValid)
                        transaction.Commit();
                }

                // Reached when either update left the result invalid; the rollback undoes a card
                // update that succeeded before a failing link update.
                if (!operationResult.IsValid)
                    transaction.Rollback();
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }

            return operationResult;
        }

        #endregion

        #region [CreateCardToExternalUse]

        /// <summary>
        /// Creates a new card for pUSR_ID inside pTransaction. It writes rows in order to CARDS,
        /// CARDIMAGES, CARDSXUSERS and USERDOCUMENTS, then three rows per template application,
        /// then CARDSTOCK. The card design, template and type come from system parameters. The
        /// first invalid write adds a message and returns at once, and the transaction is neither
        /// committed nor rolled back here.
        /// </summary>
        public static OperationResult CreateCardToExternalUse(decimal pUSR_ID, DateTime pRegDate, String pRegUser, decimal pAccountNumber, decimal pNumberCorrelative, ConnectionInfo pConnectionInfo, Transaction pTransaction)
        {

            // A fresh result that collects each insert's child result; the caller reads IsValid
            // and the messages from it.
            OperationResult operationResult = new OperationResult();

            DataFieldCollection dataFields = null;

            string ISS_ID = string.Empty;
            string CD_ID = string.Empty;
            string strExtRecCard = string.Empty;
            // Serial number taken from the per-design sequence; it is the CRD_SNR shared by the
            // card, card-user, application and stock rows.
            decimal NextSequence = 0;
            string nameSequence = string.Empty;
            decimal CRD_CHKDG = 0;
            decimal CTE_ID = 0;
            string NumberLine = string.Empty;

            decimal decCI_ID = 0;
            decimal CTY_ID = 0;

            // CI_ID of the user's chosen active card, stored on the new card image as CI_HLSID.
            decimal CI_HLSID = 0;

            // Counts the applications from 1 upward; the three rows written for one application
            // share its number.
            decimal CIAPP_SEQNBR = 0;
            // -1 means no validity type: no VT_ID or start and end dates are written for that
            // application.
            decimal VT_ID = -1;
            decimal RI_ID = -1;

            try
            {
                operationResult.Trace("Inicio da criação do cartão ...");

                // ISS_ID is read from the GENERAL group; ReturnObject is converted with ToString,
                // so a missing value throws and lands in the outer catch.
                ISS_ID = Select.SystemParameter("GENERAL", "ISS_ID", pConnectionInfo).ReturnObject.ToString();

                operationResult.Trace("Incluir na CARDS");

                dataFields = new DataFieldCollection();
                // nameSequence first holds the EXTRECORDCARD_DESIGN text and is later reused for
                // the sequence name.
                nameSequence = Select.SystemParameter("GARVARO", "EXTRECORDCARD_DESIGN", pConnectionInfo).ReturnObject.ToString();
                // Holds a comma-separated list of key=value pairs that maps a card design to a
                // template id, parsed below.
                string parameter_tribal_cards = Select.SystemParameter("GARVARO", "CARDDESIGNXTEMPLATES", pConnectionInfo).ReturnObject.ToString();




                #region Get Parameters

                try
                {

                    // EXTRECORDCARD_DESIGN is split into comma-separated entries of the form
                    // key=value.
                    string[] piece_of_line = nameSequence.Split(',');

                    strExtRecCard = string.Empty;
                    for (int i = 0; i < piece_of_line.Length; i++)
                    {
                        // Each entry is split on "="; the key is always used, but the value only
                        // for the first entry.
                        string[] piece_of_line1 = piece_of_line.GetValue(i).ToString().Split('=');
                        // Keys are gathered into a comma list. For example, "5=7,6=8" gives
                        // strExtRecCard "5," then "5,6,", and CD_ID "7".
                        strExtRecCard = strExtRecCard + piece_of_line1.GetValue(0).ToString() + ",";
                        // Only the first entry's value becomes CD_ID. If that entry has no "=",
                        // GetValue(1) throws and the catch below reports the parameter error.
                        if (i == 0)
                            CD_ID = piece_of_line1.GetValue(1).ToString();
                    }

                    // Removes the trailing comma left by the loop, so "5,6," becomes "5,6", the
                    // list later passed to CardsActiveByUsrId.
                    strExtRecCard = strExtRecCard.Substring(0, strExtRecCard.Length - 1);

                }
                catch (Exception exc)
                {
                    // A malformed parameter ends the method here with the exception stored,
                    // instead of going on to the outer catch.
                    operationResult.Trace(exc.Message);
                    operationResult.AddErrorMessage("Erro no parametro: EXTRECORDCARD_DESIGN.");
                    operationResult.OperationException = new SerializableException(exc);
                    return operationResult;
                }

                try
                {
                    // CARDDESIGNXTEMPLATES is parsed the same way, but only to find the entry
                    // whose key equals CD_ID.
                    string[] piece_of_line = parameter_tribal_cards.Split(',');

                    for (int i = 0; i < piece_of_line.Length; i++)
                    {
                        string[] piece_of_line1 = piece_of_line.GetValue(i).ToString().Split('=');
                        // Each matching key overwrites CTE_ID, so the last match wins; with no
                        // match, CTE_ID stays 0.
                        if (piece_of_line1.GetValue(0).ToString() == CD_ID)
                        {
                            // A value that is not a number throws a FormatException here, which
                            // the catch below reports as a parameter error.
                            CTE_ID = Convert.ToDecimal(piece_of_line1.GetValue(1).ToString());
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Same early return as for the first parameter, with the stored exception and
                    // a message naming CARDDESIGNXTEMPLATES.
                    operationResult.Trace(exc.Message);
                    operationResult.AddErrorMessage("Erro no parametro: CARDDESIGNXTEMPLATES.");
                    operationResult.OperationException = new SerializableException(exc);
                    return operationResult;
                }

                #endregion

                #region Get CTY_ID

                // The card type follows from the template found above and is written to both the
                // card and the card image.
                try
                {
                    // ReturnObject goes through ToString and Convert.ToDecimal, so an empty or
                    // missing result throws and is reported below.
                    CTY_ID = Convert.ToDecimal(CardTemplateBr.ReturnCtyIdByCteId(pTransaction, CTE_ID).ReturnObject.ToString());
                }
                catch (Exception exc)
                {
                    operationResult.Trace(exc.Message);
                    operationResult.AddErrorMessage("Erro ao consultar CardTemplate.");
                    // Unlike the parameter errors, this is rethrown; the outer catch then adds the
                    // exception message a second time and stores it.
                    throw new CYREVIAException("Erro ao consultar CardTemplate.", exc);
                }

                #endregion

                //Criando número sequencial.
                nameSequence = "SEQ_CRDSNR_" + CD_ID;
                // The sequence is named "SEQ_CRDSNR_" plus the design, so for CD_ID "7" it reads
                // SEQ_CRDSNR_7 and each design numbers its cards on its own.
                try
                {
                    // The sequence is read through pConnectionInfo rather than pTransaction.
                    NextSequence = DataBaseSequence.GetNextSequencesControl(pConnectionInfo, nameSequence);
                }
                catch (Exception exc)
                {
                    operationResult.Trace(exc.Message);
                    operationResult.AddErrorMessage("Erro ao retornar a sequence do cartão.");
                    throw new CYREVIAException("Erro ao retornar a sequence do cartão.", exc);
                }

                // The check digit covers "947", then the two-digit ISS_ID and CD_ID, then an
                // eight-digit serial. For example, ISS_ID "1", CD_ID "3" and serial 42 give "947"
                // + "01" + "03" + "00000042". Both ids are padded by hand because the "00" format does
                // not pad a string argument. The serial is a decimal, so "00000000" does pad it.
                CRD_CHKDG = (decimal)Module11.Execute(String.Concat("947", string.Format("{0:00}{1:00}{2:00000000}", ISS_ID.PadLeft(2, '0'), CD_ID.PadLeft(2, '0'), NextSequence)));

                // The new card row uses the ids, serial and check digit computed above,
                // certificate "0" and status "T".
                dataFields.Add(TableDefinitions.CardTd._ISS_ID, ISS_ID);
                dataFields.Add(TableDefinitions.CardTd._CD_ID, CD_ID);
                dataFields.Add(TableDefinitions.CardTd._CRD_SNR, NextSequence);
                dataFields.Add(TableDefinitions.CardTd._CTY_ID, CTY_ID);
                dataFields.Add(TableDefinitions.CardTd._CRD_CHKDG, CRD_CHKDG);
                dataFields.Add(TableDefinitions.CardTd._CRD_CERTIFICATE, "0");
                dataFields.Add(TableDefinitions.CardTd._CRD_STATUS, "T");
                dataFields.Add(TableDefinitions.CardTd._CRD_REGDATE, pRegDate);
                dataFields.Add(TableDefinitions.CardTd._CRD_REGUSER, pRegUser);
                // Each insert follows the same shape: add the child result, test IsValid, add a
                // message and return on failure.
                operationResult.ChildOperationResults.Add(CardDo.Insert(pTransaction, dataFields));
                if (!operationResult.IsValid)
                {
                    operationResult.AddErrorMessage("Erro inserindo na cards.");
                    return operationResult;
                }

                //Create CARDIMAGES
                operationResult.Trace("Incluir na CARDIMAGES ...");
                dataFields = new DataFieldCollection();
                // The next card image id is looked up for the user before the active-card check,
                // and is reused for every image, link and application row.
                decCI_ID = Convert.ToDecimal(CardImageBr.ReturnCiIdByUsrId(pTransaction, pUSR_ID).ReturnObject.ToString());

                #region CALCULO VALIDAÇÃO

                //Recupera o cartão ativo do usuario
                operationResult.Trace("Recuperar cartão ativo do usuario...");

                // Looks for the user's active cards among every design key gathered from
                // EXTRECORDCARD_DESIGN, not just CD_ID.
                OperationResult CardsActiveResult = CardsActiveByUsrId(pConnectionInfo, pUSR_ID.ToString(), strExtRecCard);
                if (!CardsActiveResult.IsValid)
                {
                    operationResult.AddErrorMessage("Erro ao recuperar cartão ativo do usuario.");
                    operationResult.ChildOperationResults.Add(CardsActiveResult);
                    return operationResult;
                }
                // The result is dropped once its table is read; only the DataTable is used below.
                DataTable CardsActive = (DataTable)CardsActiveResult.ReturnObject;
                CardsActiveResult = null;

                // Zero active cards ends the method with an error before the card image is
                // inserted, though the card row was already written in pTransaction.
                if (CardsActive.Rows.Count > 0)
                {
                    // With a single active card, its CI_ID is taken whatever its design.
                    if (CardsActive.Rows.Count == 1)
                    {
                        CI_HLSID = Extensions.DBToDecimal(CardsActive.Rows[0][TableDefinitions.CardTd._CI_ID.Name]);
                    }
                    else
                    {
                        // With two or more, the first row is used if its CD_ID equals the new
                        // card's design, otherwise the second row; rows after the second are never
                        // read.
                        if (CardsActive.Rows[0][TableDefinitions.CardTd._CD_ID.Name].ToString() == CD_ID.ToString())
                        {
                            CI_HLSID = Extensions.DBToDecimal(CardsActive.Rows[0][TableDefinitions.CardTd._CI_ID.Name]);
                        }
                        else
                        {
                            CI_HLSID = Extensions.DBToDecimal(CardsActive.Rows[1][TableDefinitions.CardTd._CI_ID.Name]);
                        }
                    }
                }
                else
                {
                    // No active card means nothing to link the new image to, so the method stops
                    // here.
                    operationResult.AddErrorMessage("Usuário não possui cartão ativo.");
                    return operationResult;
                }

                #endregion

                // The card image row is keyed by user and the new CI_ID and carries design, type,
                // status "A" and the active card's CI_ID.
                dataFields.Add(TableDefinitions.CardImageTd._USR_ID, pUSR_ID);
                dataFields.Add(TableDefinitions.CardImageTd._CI_ID, decCI_ID);
                dataFields.Add(TableDefinitions.CardImageTd._CD_ID, CD_ID);
                dataFields.Add(TableDefinitions.CardImageTd._CTY_ID, CTY_ID);
                dataFields.Add(TableDefinitions.CardImageTd._CI_STATUS, "A");
                // CI_HLSID records the image of the card chosen above; CreateCardByHotListCard
                // fills it with the old card's CI_ID instead.
                dataFields.Add(TableDefinitions.CardImageTd._CI_HLSID, CI_HLSID);
                dataFields.Add(TableDefinitions.CardImageTd._CI_REGDATE, pRegDate);
                dataFields.Add(TableDefinitions.CardImageTd._CI_REGUSER, pRegUser);
                operationResult.ChildOperationResults.Add(CardImagesDo.Insert(pTransaction, dataFields));
                if (!operationResult.IsValid)
                {
                    operationResult.AddErrorMessage("Erro inserindo na CardImages.");
                    return operationResult;
                }

                //Create CARDSXUSERS
                operationResult.Trace("Incluir na CARDSXUSERS ...");
                // Links the new card serial to the user and the new image, with print status "N",
                // status "T" and pNumberCorrelative as job number.
                dataFields = new DataFieldCollection();
                dataFields.Add(TableDefinitions.CardsxUsersTd._ISS_ID, ISS_ID);
                dataFields.Add(TableDefinitions.CardsxUsersTd._CD_ID, CD_ID);
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRD_SNR, NextSequence);
                dataFields.Add(TableDefinitions.CardsxUsersTd._USR_ID, pUSR_ID);
                dataFields.Add(TableDefinitions.CardsxUsersTd._CI_ID, decCI_ID);
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_PRNSTATUS, "N");
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_STATUS, "T");
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_REGDATE, pRegDate);
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_REGUSER, pRegUser);
                // pNumberCorrelative is stored only here, on the card-user link.
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_JOBNBR, pNumberCorrelative);
                operationResult.ChildOperationResults.Add(CardsxUsersDo.Insert(pTransaction, dataFields));
                if (!operationResult.IsValid)
                {
                    operationResult.AddErrorMessage("Erro inserindo na CardsxUsers.");
                    return operationResult;
                }

                // The document type id is a system parameter; pAccountNumber is saved as a
                // document of that type for the user.
                NumberLine = Select.SystemParameter("GARVARO", "DTID_ACCOUNT_NUMBER", pConnectionInfo).ReturnObject.ToString();


                //Create USERDOCUMENTS
                operationResult.Trace("Update UserDocuments ...");

                dataFields = new DataFieldCollection();
                dataFields.Add(TableDefinitions.UserDocumentsTd._USR_ID, pUSR_ID);
                // DT_ID gets the parameter's string form; no conversion to a number is done here.
                dataFields.Add(TableDefinitions.UserDocumentsTd._DT_ID, NumberLine);
                dataFields.Add(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER, pAccountNumber);
                dataFields.Add(TableDefinitions.UserDocumentsTd._USRDOC_STATUS, "A");
                dataFields.Add(TableDefinitions.UserDocumentsTd._USRDOC_REGDATE, pRegDate);
                dataFields.Add(TableDefinitions.UserDocumentsTd._USRDOC_REGUSER, pRegUser);

                // This insert takes pConnectionInfo as well as the transaction, unlike the other
                // inserts in this method.
                operationResult.ChildOperationResults.Add(UserDocumentsDo.Insert(pConnectionInfo, pTransaction, dataFields));
                if (!operationResult.IsValid)
                {
                    operationResult.AddErrorMessage("Erro inserindo na CardsxUsers.");
                    return operationResult;
                }

                //List Aplications from CardTemplateXApplications
                DataTable dataTableCardXApp = (DataTable)CardTemplateXApplicationBr.ReturnCardTemplateXApplicationsByCteId(pTransaction, CTE_ID).ReturnObject;

                // RechargeInfo is read once before the loop, and the same RI_ID goes into every
                // application's recharge row.
                try
                {
                    RI_ID = Convert.ToDecimal(RechargeInfoBr.ReturnRiIdByUsrId(pTransaction, pUSR_ID).ReturnObject.ToString());
                }
                catch (Exception exc)
                {
                    operationResult.AddErrorMessage("Consultar RechargeInfo do usuario.");
                    // Rethrown so the outer catch stores it; no application row has been written
                    // yet at this point.
                    throw new CYREVIAException("Consultar RechargeInfo do usuario.", exc);
                }

                // For de cada aplicação (CardImagesXApplications)
                foreach (DataRow drCardXApp in dataTableCardXApp.Rows)
                {
                    // Incremented first, so the first application gets 1, the second 2, and so on.
                    CIAPP_SEQNBR++;
                    operationResult.Trace("Incluir na CARDIMAGESXAPPLICATIONS ...");
                    dataFields = new DataFieldCollection();
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._USR_ID, pUSR_ID);
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CI_ID, decCI_ID);
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._ISS_ID, ISS_ID);
                    // The application id comes from the template row by CardTemplateXApplicationTd
                    // column names.
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._APP_ID, Convert.ToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._APP_ID.Name].ToString()));
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_SEQNBR, CIAPP_SEQNBR);
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._TG_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._TG_ID.Name]));
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._PUT_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._PUT_ID.Name]));


                    // An empty or non-numeric VT_ID, such as a NULL column turned into "", throws
                    // here and falls back to -1.
                    try
                    {
                        VT_ID = Convert.ToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._VT_ID.Name].ToString());
                    }
                    catch
                    {
                        // Reset in every pass, so a validity type from one application never
                        // carries into the next.
                        VT_ID = -1;
                    }

                    // Only with a validity type are VT_ID and the start and end dates written; the
                    // end date is pRegDate moved on by CalculateValidationPeriod.
                    if (VT_ID != -1)
                    {
                        dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._VT_ID, VT_ID);
                        dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_VALSTADATE, pRegDate);
                        dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_VALENDDATE, CalculateValidationPeriod(VT_ID, pRegDate, pTransaction));
                    }
                    // DS_ID goes through Convert.ToDecimal on its string form, so a NULL template
                    // value throws and ends the whole creation through the outer catch.
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._DS_ID, Convert.ToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._DS_ID.Name].ToString()));
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_PERUSELIMIT, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._CTA_PERUSELIMIT.Name]));
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_VALDATEQTY, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._CTA_VALDATEQTY.Name]));
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_STATUS, "A");
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_REGDATE, pRegDate);
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_REGUSER, pRegUser);
                    // A failure inside the loop returns at once; earlier applications' rows stay
                    // written in pTransaction.
                    operationResult.ChildOperationResults.Add(CardImagesXApplicationsDo.Insert(pTransaction, dataFields));
                    if (!operationResult.IsValid)
                    {
                        operationResult.AddErrorMessage("Erro inserindo na CardImagesXApplications.");
                        return operationResult;
                    }

                    //Create CARDSXUSERSXAPPLICATIONS
                    operationResult.Trace("Incluir na CARDSXUSERSXAPPLICATIONS ...");
                    // The card-user-application row repeats the serial, user, image, application
                    // and sequence number, with APP_ISS_ID equal to ISS_ID.
                    dataFields = new DataFieldCollection();
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID, ISS_ID);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CD_ID, CD_ID);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRD_SNR, NextSequence);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._USR_ID, pUSR_ID);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CI_ID, decCI_ID);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID, ISS_ID);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._APP_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._APP_ID.Name]));
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CIAPP_SEQNBR, CIAPP_SEQNBR);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._TG_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._TG_ID.Name]));
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._PUT_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._PUT_ID.Name]));
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._DS_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._DS_ID.Name]));

                    // Same validity rule as the image row; the end date is computed again with the
                    // same inputs.
                    if (VT_ID != -1)
                    {
                        dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._VT_ID, VT_ID);
                        dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_VALSTADATE, pRegDate);
                        dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_VALENDDATE, CalculateValidationPeriod(VT_ID, pRegDate, pTransaction));
                    }
                    // Per-use limit is stored as the raw column string here, while the image row
                    // above stores it as a decimal.
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_PERUSELIMIT, drCardXApp[TableDefinitions.CardTemplateXApplicationTd._CTA_PERUSELIMIT.Name].ToString());
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_VALDATEQTY, Extensions.DBToString(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._CTA_VALDATEQTY.Name]));
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_STATUS, "T");
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_REGDATE, pRegDate);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_REGUSER, pRegUser);
                    operationResult.ChildOperationResults.Add(CardsXUsersXApplicationsDo.Insert(pTransaction, dataFields));
                    if (!operationResult.IsValid)
                    {
                        operationResult.AddErrorMessage("Erro inserindo na CardsXUsersXApplications.");
                        return operationResult;
                    }

                    //Create CARDIMAGESXAPPSXRECHARGEINFO
                    operationResult.Trace("Incluir na CARDIMAGESXAPPSXRECHARGEINFO ...");
                    // One recharge row per application ties the new image and application number
                    // to the user's RI_ID with status "A".
                    dataFields = new DataFieldCollection();
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._USR_ID, pUSR_ID);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CI_ID, decCI_ID);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._ISS_ID, ISS_ID);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._APP_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._APP_ID.Name]));
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CIAPP_SEQNBR, CIAPP_SEQNBR);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._RI_ID, RI_ID);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CIAPPRI_STATUS, "A");
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CIAPPRI_REGDATE, pRegDate);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CIAPPRI_REGUSER, pRegUser);
                    operationResult.ChildOperationResults.Add(CardImagesXAppsXRechargeInfoDo.Insert(pTransaction, dataFields));
                    if (!operationResult.IsValid)
                    {
                        operationResult.AddErrorMessage("Erro inserindo na CardImagesXAppsXRechargeInfo.");
                        return operationResult;
                    }
                }

                // Last write: the card goes into stock under its design, template and serial with
                // status "E".
                operationResult.Trace("Incluir na CARDSTOCK ...");
                dataFields = new DataFieldCollection();
                dataFields.Add(TableDefinitions.CardStockTd._ISS_ID, ISS_ID);
                dataFields.Add(TableDefinitions.CardStockTd._CD_ID, CD_ID);
                dataFields.Add(TableDefinitions.CardStockTd._CTE_ID, CTE_ID);
                dataFields.Add(TableDefinitions.CardStockTd._CRD_SNR, NextSequence);
                dataFields.Add(TableDefinitions.CardStockTd._CRDSTK_STATUS, "E");
                dataFields.Add(TableDefinitions.CardStockTd._CRDSTK_REGDATE, pRegDate);
                dataFields.Add(TableDefinitions.CardStockTd._CRDSTK_REGUSER, pRegUser);
                operationResult.ChildOperationResults.Add(CardStockDo.Insert(pTransaction, dataFields));
                if (!operationResult.IsValid)
                {
                    operationResult.AddErrorMessage("Erro inserindo na CardStock.");
                    return operationResult;
                }

                // Reached only when every write was valid; the result then has no error messages
                // from this method.
                operationResult.Trace("Fim da criação do cartão ...");
            }
            catch (Exception exc)
            {
                // Every exception that reaches here, including the rethrown CYREVIAExceptions,
                // adds its message and is stored; nothing is rolled back here.
                operationResult.AddErrorMessage(exc.Message);
                operationResult.OperationException = new SerializableException(exc);
            }

            // The caller commits or rolls back pTransaction based on this result.
            return operationResult;
        }

        #endregion


        // Cadastra as aplicações conforme os cartões selecionados para o usuario.
        public static OperationResult CreateCardByHotListCard(DataRow pDataRowCard, DateTime pRegDate, String pRegUser, decimal pAccountNumber, decimal pNumberCorrelative, ConnectionInfo pConnectionInfo, Transaction pTransaction)
        {

            // Builds a replacement for the card described by pDataRowCard inside pTransaction. The
            // new card gets a fresh serial under the same design, a new image whose CI_HLSID is
            // the old image, and copies of the old image's applications. Ids are read from the
            // row, not from system parameters. Failures before the stock insert return without
            // touching the transaction; a failing stock insert or any exception rolls it back.
            OperationResult operationResult = new OperationResult();

            DataFieldCollection dataFields = null;

            string ISS_ID = string.Empty;
            string CD_ID = string.Empty;
            decimal NextSequence = 0;
            string nameSequence = string.Empty;
            decimal CRD_CHKDG = 0;
            decimal CTE_ID = 0;
            decimal CTY_ID = 0;

            decimal decCI_ID = 0;
            decimal decUSR_ID = 0;

            decimal CIAPP_SEQNBR = 0;
            decimal VT_ID = -1;
            decimal decCI_ID_OLD = 0;
            string NumberLine = string.Empty;
            decimal RI_ID = -1;

            try
            {
                #region RETRIEVE CARD

                // The row must hold ISS_ID, CD_ID, CTE_ID, CTY_ID, USR_ID and CI_ID; a missing
                // column or a NULL in one of the decimal.Parse fields throws and goes to the
                // catch, which rolls back.
                ISS_ID = pDataRowCard[TableDefinitions.CardTd._ISS_ID.Name].ToString();
                CD_ID = pDataRowCard[TableDefinitions.CardTd._CD_ID.Name].ToString();
                CTE_ID = decimal.Parse(pDataRowCard[TableDefinitions.CardTd._CTE_ID.Name].ToString());
                CTY_ID = decimal.Parse(pDataRowCard[TableDefinitions.CardTd._CTY_ID.Name].ToString());
                decUSR_ID = decimal.Parse(pDataRowCard[TableDefinitions.CardTd._USR_ID.Name].ToString());
                // The old card image id is used for CI_HLSID on the new image and to find the
                // applications to copy.
                decCI_ID_OLD = decimal.Parse(pDataRowCard[TableDefinitions.CardTd._CI_ID.Name].ToString());

                #endregion

                #region INSERT CARD

                // The new card keeps the old design, so the serial comes from that design's
                // sequence.
                dataFields = new DataFieldCollection();
                nameSequence = "SEQ_CRDSNR_" + CD_ID;

                // Obter proxima sequencia
                try
                {
                    NextSequence = DataBaseSequence.GetNextSequencesControl(pConnectionInfo, nameSequence);
                }
                catch (Exception exc)
                {
                    // Rethrown to the outer catch, which rolls back pTransaction and stores the
                    // exception.
                    throw new CYREVIAException("Erro ao retornar a sequence do cartão", exc);
                }

                // Here ISS_ID and CD_ID are padded by hand to two digits, as in CreateCardToExternalUse. The check digit input
                // is "947" + ISS_ID + CD_ID + the eight-digit serial.
                CRD_CHKDG = (decimal)Module11.Execute(String.Concat("947", string.Format("{0:00}{1:00}{2:00000000}", ISS_ID.PadLeft(2, '0'), CD_ID.PadLeft(2, '0'), NextSequence)));

                // The card row matches the one CreateCardToExternalUse writes: certificate "0" and
                // status "T".
                dataFields.Add(TableDefinitions.CardTd._ISS_ID, ISS_ID);
                dataFields.Add(TableDefinitions.CardTd._CD_ID, CD_ID);
                dataFields.Add(TableDefinitions.CardTd._CRD_SNR, NextSequence);
                dataFields.Add(TableDefinitions.CardTd._CTY_ID, CTY_ID);
                dataFields.Add(TableDefinitions.CardTd._CRD_CHKDG, CRD_CHKDG);
                dataFields.Add(TableDefinitions.CardTd._CRD_CERTIFICATE, "0");
                dataFields.Add(TableDefinitions.CardTd._CRD_STATUS, "T");
                dataFields.Add(TableDefinitions.CardTd._CRD_REGDATE, pRegDate);
                dataFields.Add(TableDefinitions.CardTd._CRD_REGUSER, pRegUser);
                operationResult.ChildOperationResults.Add(CardDo.Insert(pTransaction, dataFields));
                if (!operationResult.IsValid)
                {
                    return operationResult;
                }

                #endregion

                #region INSERT CARD IMAGE

                // A new image id is looked up for the user even though the old image is known; the
                // old one is only referenced.
                dataFields = new DataFieldCollection();

                // Recuperar proxima cardimage
                decCI_ID = Convert.ToDecimal(CardImageBr.ReturnCiIdByUsrId(pTransaction, decUSR_ID).ReturnObject.ToString());

                dataFields.Add(TableDefinitions.CardImageTd._USR_ID, decUSR_ID);
                dataFields.Add(TableDefinitions.CardImageTd._CI_ID, decCI_ID);
                dataFields.Add(TableDefinitions.CardImageTd._CD_ID, CD_ID);
                dataFields.Add(TableDefinitions.CardImageTd._CTY_ID, CTY_ID);
                // Links the new image to the old one, from which the applications below are
                // copied.
                dataFields.Add(TableDefinitions.CardImageTd._CI_HLSID, decCI_ID_OLD);
                dataFields.Add(TableDefinitions.CardImageTd._CI_STATUS, "A");
                dataFields.Add(TableDefinitions.CardImageTd._CI_REGDATE, pRegDate);
                dataFields.Add(TableDefinitions.CardImageTd._CI_REGUSER, pRegUser);
                operationResult.ChildOperationResults.Add(CardImagesDo.Insert(pTransaction, dataFields));
                if (!operationResult.IsValid)
                {
                    return operationResult;
                }

                #endregion

                #region INSERT CARD USER
                
                // Same card-user link as in CreateCardToExternalUse, tying the new serial to the
                // user and new image.
                dataFields = new DataFieldCollection();
                dataFields.Add(TableDefinitions.CardsxUsersTd._ISS_ID, ISS_ID);
                dataFields.Add(TableDefinitions.CardsxUsersTd._CD_ID, CD_ID);
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRD_SNR, NextSequence);
                dataFields.Add(TableDefinitions.CardsxUsersTd._USR_ID, decUSR_ID);
                dataFields.Add(TableDefinitions.CardsxUsersTd._CI_ID, decCI_ID);
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_PRNSTATUS, "N");
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_STATUS, "T");
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_REGDATE, pRegDate);
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_REGUSER, pRegUser);
                dataFields.Add(TableDefinitions.CardsxUsersTd._CRDUSR_JOBNBR, pNumberCorrelative);
                operationResult.ChildOperationResults.Add(CardsxUsersDo.Insert(pTransaction, dataFields));
                if (!operationResult.IsValid)
                {
                    return operationResult;
                }

                #endregion

                #region UPDATE USER DOCUMENTS

                // The account number is saved under the document type read from the system
                // parameter, as in CreateCardToExternalUse.
                NumberLine = Select.SystemParameter("GARVARO", "DTID_ACCOUNT_NUMBER", pConnectionInfo).ReturnObject.ToString();

                operationResult.Trace("Update UserDocuments ...");
                dataFields = new DataFieldCollection();
                dataFields.Add(TableDefinitions.UserDocumentsTd._USR_ID, decUSR_ID);
                dataFields.Add(TableDefinitions.UserDocumentsTd._DT_ID, NumberLine);
                dataFields.Add(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER, pAccountNumber);
                dataFields.Add(TableDefinitions.UserDocumentsTd._USRDOC_STATUS, "A");
                dataFields.Add(TableDefinitions.UserDocumentsTd._USRDOC_REGDATE, pRegDate);
                dataFields.Add(TableDefinitions.UserDocumentsTd._USRDOC_REGUSER, pRegUser);
                operationResult.ChildOperationResults.Add(UserDocumentsDo.Insert(pConnectionInfo, pTransaction, dataFields));
                if (!operationResult.IsValid)
                {
                    operationResult.AddErrorMessage("Erro inserindo na CardsxUsers.");
                    return operationResult;
                }

                #endregion

                #region RETRIEVE CARD X APPLICATIONS

                // The old image's applications are found by issuer, old CI_ID and user; the new
                // image's rows are built from them.
                dataFields = new DataFieldCollection();
                dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._ISS_ID, ISS_ID);
                dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CI_ID, decCI_ID_OLD);
                dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._USR_ID, decUSR_ID);
                // This lookup takes pConnectionInfo, not pTransaction.
                DataTable dtCardXApp = Select.TableFrom(QueryDictionaries.CardImagesXApplicationsQd.qCardImagesXApplicationsListByCard, dataFields, pConnectionInfo);

                #endregion

                #region Get RechargeInfo to default 

                // One RechargeInfo id for the user is shared by all copied applications.
                try
                {
                    RI_ID = Convert.ToDecimal(RechargeInfoBr.ReturnRiIdByUsrId(pTransaction, decUSR_ID).ReturnObject.ToString());
                }
                catch (Exception exc)
                {
                    operationResult.AddErrorMessage("Consultar RechargeInfo do usuario.");
                    throw new CYREVIAException("Consultar RechargeInfo do usuario.", exc);
                }

                #endregion

                #region FOR

// For de cada aplicação (CardImagesXApplications)
                foreach (DataRow drCardXApp in dtCardXApp.Rows)
                {
                    // Applications are renumbered from 1 in the order the query returns them; the
                    // old sequence numbers are not kept.
                    CIAPP_SEQNBR++;
                    #region INSERT CARD IMAGE X APPLICATIONS

                    dataFields = new DataFieldCollection();
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._USR_ID, decUSR_ID);
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CI_ID, decCI_ID);
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._ISS_ID, ISS_ID);
                    // Values are read by CardImagesXApplicationsTd column names, since the rows
                    // come from the old image's application rows.
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._APP_ID, Convert.ToDecimal(drCardXApp[TableDefinitions.CardImagesXApplicationsTd._APP_ID.Name].ToString()));
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_SEQNBR, CIAPP_SEQNBR);
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._TG_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardImagesXApplicationsTd._TG_ID.Name]));
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._PUT_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardImagesXApplicationsTd._PUT_ID.Name]));

                    try
                    {
                        // Here the read goes through Extensions.DBToDecimal instead of
                        // Convert.ToDecimal; a throw still falls back to -1.
                        VT_ID = Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardImagesXApplicationsTd._VT_ID.Name]);
                    }
                    catch
                    {
                        VT_ID = -1;
                    }

                    // Both -1 and 0 count as no validity type on this path, so neither writes a
                    // VT_ID or dates.
                    if (VT_ID != -1 && VT_ID != 0)
                    {
                        dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._VT_ID, VT_ID);
                        dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_VALSTADATE, pRegDate);
                        dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_VALENDDATE, CalculateValidationPeriod(VT_ID, pRegDate, pTransaction));
                    }
                    // DS_ID is converted from its string form, so a NULL value throws and the
                    // catch rolls back.
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._DS_ID, Convert.ToDecimal(drCardXApp[TableDefinitions.CardImagesXApplicationsTd._DS_ID.Name].ToString()));
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_PERUSELIMIT, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardImagesXApplicationsTd._CIAPP_PERUSELIMIT.Name]));
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_VALDATEQTY, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardImagesXApplicationsTd._CIAPP_VALDATEQTY.Name]));
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_STATUS, "A");
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_REGDATE, pRegDate);
                    dataFields.Add(TableDefinitions.CardImagesXApplicationsTd._CIAPP_REGUSER, pRegUser);
                    // Returning here leaves earlier rows in pTransaction; the caller decides what
                    // to do with them.
                    operationResult.ChildOperationResults.Add(CardImagesXApplicationsDo.Insert(pTransaction, dataFields));
                    if (!operationResult.IsValid)
                    {
                        return operationResult;
                    }

                    #endregion

                    #region INSERT CARD X APPLICATION X USER

                    // Builds the card-user-application row for the new serial, new image and
                    // renumbered application.
                    dataFields = new DataFieldCollection();
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID, ISS_ID);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CD_ID, CD_ID);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRD_SNR, NextSequence);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._USR_ID, decUSR_ID);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CI_ID, decCI_ID);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID, ISS_ID);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._APP_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardImagesXApplicationsTd._APP_ID.Name]));
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CIAPP_SEQNBR, CIAPP_SEQNBR);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._TG_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardImagesXApplicationsTd._TG_ID.Name]));
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._PUT_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._PUT_ID.Name]));
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._DS_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._DS_ID.Name]));

                    if (VT_ID != -1 && VT_ID != 0)
                    {
                        dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._VT_ID, VT_ID);
                        dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_VALSTADATE, pRegDate);
                        dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_VALENDDATE, CalculateValidationPeriod(VT_ID, pRegDate, pTransaction));
                    }
                    // As in CreateCardToExternalUse, the per-use limit is stored as a string on
                    // this row and as a decimal on the image row.
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_PERUSELIMIT, drCardXApp[TableDefinitions.CardImagesXApplicationsTd._CIAPP_PERUSELIMIT.Name].ToString());
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_VALDATEQTY, Extensions.DBToString(drCardXApp[TableDefinitions.CardImagesXApplicationsTd._CIAPP_VALDATEQTY.Name]));
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_STATUS, "T");
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_REGDATE, pRegDate);
                    dataFields.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_REGUSER, pRegUser);
                    operationResult.ChildOperationResults.Add(CardsXUsersXApplicationsDo.Insert(pTransaction, dataFields));
                    if (!operationResult.IsValid)
                    {
                        return operationResult;
                    }

                    #endregion

                    #region INSERT APPLICATION X RECHARGEINFO

                    // One recharge row per copied application, pointing at the user's RI_ID.
                    dataFields = new DataFieldCollection();
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._USR_ID, decUSR_ID);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CI_ID, decCI_ID);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._ISS_ID, ISS_ID);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._APP_ID, Extensions.DBToDecimal(drCardXApp[TableDefinitions.CardTemplateXApplicationTd._APP_ID.Name]));
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CIAPP_SEQNBR, CIAPP_SEQNBR);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._RI_ID, RI_ID);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CIAPPRI_STATUS, "A");
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CIAPPRI_REGDATE, pRegDate);
                    dataFields.Add(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CIAPPRI_REGUSER, pRegUser);
                    operationResult.ChildOperationResults.Add(CardImagesXAppsXRechargeInfoDo.Insert(pTransaction, dataFields));
                    if (!operationResult.IsValid)
                    {
                        return operationResult;
                    }

                    #endregion
                }
                #endregion

                #region INSERT CARD STOCK

                // The new card goes into stock under the old card's design and template, with
                // status "E".
                dataFields = new DataFieldCollection();
                dataFields.Add(TableDefinitions.CardStockTd._ISS_ID, ISS_ID);
                dataFields.Add(TableDefinitions.CardStockTd._CD_ID, CD_ID);
                dataFields.Add(TableDefinitions.CardStockTd._CTE_ID, CTE_ID);
                dataFields.Add(TableDefinitions.CardStockTd._CRD_SNR, NextSequence);
                dataFields.Add(TableDefinitions.CardStockTd._CRDSTK_STATUS, "E");
                dataFields.Add(TableDefinitions.CardStockTd._CRDSTK_REGDATE, pRegDate);
                dataFields.Add(TableDefinitions.CardStockTd._CRDSTK_REGUSER, pRegUser);
                operationResult.ChildOperationResults.Add(CardStockDo.Insert(pTransaction, dataFields));
                if (!operationResult.IsValid)
                {
                    // Only this failure rolls back inside the method; earlier invalid results
                    // return without it.
                    pTransaction.Rollback();
                    return operationResult;
                }

                #endregion
            }
            catch (Exception exc)
            {
                // Any exception, including a rethrown CYREVIAException, rolls back pTransaction
                // before the exception is stored.
                pTransaction.Rollback();
                operationResult.OperationException = new SerializableException(exc);
            }
            // On success the transaction is still open; the caller commits it.
            return operationResult;
        }
        
        //Verificar o cartão
        public static OperationResult CardsActiveByCpf(ConnectionInfo pConnectionInfo, string pCpf)
        {
            // Runs qCardExternalByCpf with pCpf bound as USRDOC_NUMBER on a new database
            // connection, with no transaction, and returns the table as ReturnObject.
            DataTable dataTable;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            string sqlString = "";
            try
            {
                // A new database is created for each call; no transaction is opened for this read.
                dataBase = Instance.CreateDatabase(pConnectionInfo);
                sqlString = QueryDictionaries.CardQd.qCardExternalByCpf;

                SqlQuery Sql = new SqlQuery(dataBase, sqlString);
                Sql.AddParameter("USRDOC_NUMBER", pCpf);
                dataTable = Sql.ExecuteDataTable();

                // The table may have no rows; the caller checks Rows.Count itself.
                operationResult.ReturnObject = dataTable;
            }
            catch (Exception exc)
            {
                // On an exception ReturnObject is left unset, so callers should check
                // OperationException before casting it.
                operationResult.OperationException = new SerializableException(exc);
            }
            return operationResult;
        }
        
        //Verifica se o cartão existe
        public static OperationResult VerifyCard(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            // Runs qCardExternalCheckExists with every field in pValues. Fields that the query
            // already uses are bound directly, and the rest are added as extra AND conditions. The
            // returned table tells the caller whether matching cards exist.
            DataTable dataTable;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            string sqlString = "";
            try
            {
                dataBase = Instance.CreateDatabase(pConnectionInfo);
                sqlString = QueryDictionaries.CardQd.qCardExternalCheckExists;

                SqlQuery Sql = new SqlQuery(dataBase, sqlString);

                // Collects the extra conditions, appended only after all fields are bound.
                string whereCondition = string.Empty;
                // Every key in pValues becomes either a direct parameter or a filter, so none is
                // ignored.
                foreach (DataField field in pValues.Keys)
                {
                    // The test is on the query text: a field counts as used when ">>" plus its
                    // name appears in it.
                    if (Sql.Query.Contains(">>" + field.Name))
                    {
                        Sql.AddParameter(field.Name, pValues[field]);
                    }
                    else
                    {
                        // Unused fields get a suffixed parameter. For example, a field CRD_STATUS
                        // not in the query adds " AND CRD_STATUS = >>CRD_STATUS_2 " and binds
                        // CRD_STATUS_2.
                        whereCondition += string.Format(" AND {0} = >>{1} ", field.Name, field.Name + "_2");
                        Sql.AddParameter(field.Name + "_2", pValues[field]);
                    }

                };
                // The conditions are appended to the end of the query text, so the base query must
                // end where an AND clause can follow.
                Sql.Query += whereCondition;

                dataTable = Sql.ExecuteDataTable();

                operationResult.ReturnObject = dataTable;
            }
            catch (Exception exc)
            {
                operationResult.OperationException = new SerializableException(exc);
            }
            return operationResult;
        }

        //Retorna os cartões ativos de um user
        public static OperationResult CardsActiveByUsrId(ConnectionInfo pConnectionInfo, string pUser_Id, string pExtRecordCardDesign)
        {
            // Returns the user's active cards for a comma-separated list of design ids. The single
            // >>CD_ID marker in qCardAtiveListByUsrIdCdId is expanded into one parameter per
            // design before the query is built. CreateCardToExternalUse calls it with the design
            // keys from EXTRECORDCARD_DESIGN.
            DataTable dataTable;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            string sqlString = "";
            try
            {
                dataBase = Instance.CreateDatabase(pConnectionInfo);

                sqlString = QueryDictionaries.CardQd.qCardAtiveListByUsrIdCdId;
                // Splitting "5, 6" gives "5" and " 6"; spaces are trimmed when the values are
                // bound below.
                string[] cardDesigns = pExtRecordCardDesign.Split(',');
                string[] cardDesignParameters = new string[cardDesigns.Length];
                // Parameter names are numbered from 0 to match the index used when binding.
                for (int i = 0; i < cardDesigns.Length; i++)
                {
                    cardDesignParameters[i] = ">>CD_ID_" + i;
                }
                // Every ">>CD_ID" in the query text is replaced. For two designs it becomes
                // ">>CD_ID_0, >>CD_ID_1", ready for an IN list.
                sqlString = sqlString.Replace(">>CD_ID", string.Join(", ", cardDesignParameters));

                SqlQuery Sql = new SqlQuery(dataBase, sqlString);

                // Binds CD_ID_0, CD_ID_1 and so on in the same order. An empty list still yields
                // one parameter, bound to "".
                for (int i = 0; i < cardDesigns.Length; i++)
                {
                    Sql.AddParameter("CD_ID_" + i, cardDesigns[i].Trim());
                }
                // The user id is bound as the string it was given.
                Sql.AddParameter("USR_ID", pUser_Id);
                dataTable = Sql.ExecuteDataTable();

                // The caller reads Rows.Count and each row's CD_ID and CI_ID from this table.
                operationResult.ReturnObject = dataTable;

            }
            catch (Exception exc)
            {
                operationResult.OperationException = new SerializableException(exc);
            }
            return operationResult;
        }
        
        //Retorna o cartão
        public static OperationResult CardForCiIdByUsrIdNewCardId(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            // Runs qCardForCiIdByUsrIdNewCardId, binding every field in pValues under its own
            // name, and returns the table; the caller must supply exactly the parameters the query
            // names.
            DataTable dataTable;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            string sqlString = "";
            try
            {
                dataBase = Instance.CreateDatabase(pConnectionInfo);
                sqlString = QueryDictionaries.CardQd.qCardForCiIdByUsrIdNewCardId;

                SqlQuery Sql = new SqlQuery(dataBase, sqlString);

                #region Adicionar Parametros
                // No fields are filtered or renamed here, unlike VerifyCard.
                foreach (DataField field in pValues.Keys)
                {
                    Sql.AddParameter(field.Name, pValues[field]);
                };
                #endregion

                // Executed on a new database with no transaction, like the other read methods.
                dataTable = Sql.ExecuteDataTable();
                operationResult.ReturnObject = dataTable;
            }
            catch (Exception exc)
            {
                operationResult.OperationException = new SerializableException(exc);
            }
            return operationResult;
        }

        /// <summary>
        /// Looks up a card with pCd_Id bound as CD_ID_SOURCE plus the caller's fields. If the first
        /// row found is hot-listed, the method may run qNextCardForCiIdByCard for that card and
        /// return that table instead. Only the first row ever decides the path.
        /// </summary>
        public static OperationResult CardVtByCardHibryd(ConnectionInfo pConnectionInfo, DataFieldCollection pValues, string pCd_Id)
        {
            DataTable dataTable;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            String sqlString = String.Empty;
            try
            {
                dataBase = Instance.CreateDatabase(pConnectionInfo);
                sqlString = QueryDictionaries.CardQd.qCardVtByCardHibryd;

                SqlQuery Sql = new SqlQuery(dataBase, sqlString);
                // CD_ID_SOURCE is bound before the caller's fields, so pValues should not contain
                // a field of that name.
                Sql.AddParameter("CD_ID_SOURCE", pCd_Id);
                foreach (DataField field in pValues.Keys)
                {
                    Sql.AddParameter(field.Name, pValues[field]);
                }

                dataTable = Sql.ExecuteDataTable();

                // With no rows, the empty first table is returned as it is.
                if (dataTable.Rows.Count > 0)
                {
                    #region VERIFICA SE O CARTÃO NÃO É HIBRYD QUE ESTÁ INATIVO
                    // The re-query branch runs when the first row's CRD_STATUS is "H" and its
                    // HLR_ACTION is not "6"; with any other status or action, the first table is
                    // returned.
                    if (dataTable.Rows[0][TableDefinitions.CardTd._CRD_STATUS.Name].ToString() != "A"
                        || dataTable.Rows[0][TableDefinitions.CardTd._CRD_STATUS.Name].ToString() != "T"
                        )
                        if (dataTable.Rows[0][TableDefinitions.CardTd._CRD_STATUS.Name].ToString() == "H"
                            && dataTable.Rows[0][TableDefinitions.HotListReasonTd._HLR_ACTION.Name].ToString() != "6"
                            ) // SE BLOQUEIO NÃO FOR 6 (OrderUp JobUp) ENTÃO A BUSCA DOS DADOS VAI SER FEITO PELA NextCardForCiIdByCard
                        {
                            #region NEWCARDID
                            #region MONTANDO PARAMETROS
                            sqlString = String.Empty;
                            // pValues is pointed at a new collection; the caller's collection is
                            // not changed, only this local reference.
                            pValues = new DataFieldCollection();
                            pValues.Add(TableDefinitions.CardTd._ISS_ID, dataTable.Rows[0][TableDefinitions.CardTd._ISS_ID.Name].ToString());
                            pValues.Add(TableDefinitions.CardTd._CD_ID, dataTable.Rows[0][TableDefinitions.CardTd._CD_ID.Name].ToString());
                            pValues.Add(TableDefinitions.CardTd._CRD_SNR, dataTable.Rows[0][TableDefinitions.CardTd._CRD_SNR.Name].ToString());
                            #endregion

                            // The second query is keyed by the first row's ISS_ID, CD_ID and
                            // CRD_SNR, each bound as a string.
                            sqlString = QueryDictionaries.CardQd.qNextCardForCiIdByCard;
                            Sql = new SqlQuery(dataBase, sqlString);

                            #region Adicionar Parametros
                            foreach (DataField field in pValues.Keys)
                            {
                                Sql.AddParameter(field.Name, pValues[field]);
                            }
                            #endregion

                            // The result replaces dataTable, so the first query's rows are not
                            // returned on this path.
                            dataTable = Sql.ExecuteDataTable();
                            #endregion
                        }
                    #endregion
                }

                // ReturnObject is whichever table the path ended with, either the first query's or
                // the second's.
                operationResult.ReturnObject = dataTable;
            }
            catch (Exception exc)
            {
                operationResult.OperationException = new SerializableException(exc);
            }
            return operationResult;
        }

        #endregion

    }
}

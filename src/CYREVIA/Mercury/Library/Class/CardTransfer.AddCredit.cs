/*
 * Records credit transfers from the origin card to a destination card by writing one
 * CREDITTRANSFER row per eligible application of the origin card, and copies the origin card's
 * hotlist application entries to the destination card. OriginCard must already be set on the
 * instance, because every transfer method reads it and none assigns it. Each transfer method first
 * stores its card argument in DestinationCard and writes each new CT_ID into gCT_ID. The
 * transaction overload also leaves the last CT_ID in CT_IDOrig. When the ALLOWTRSFWITHOUTAPP
 * setting is "0", only applications the destination card already has are transferred. Each
 * transfer row is written with CTS_CODE "W", status "0" and value 0.
 */
using System;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using Instance = CYREVIA.Mercury.Library.DataBase.Instance;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class CardTransfer
    {
        #region METHODS
        /// <summary>
        /// Runs without a caller transaction. Each sequence lookup and insert runs on its own
        /// database from Instance.CreateDatabase(), and nothing is caught here, so an exception
        /// reaches the caller even after earlier applications already had their insert executed.
        /// </summary>
        public void AddCreditTransfer(Card pDestinationCard, string pREGUSER, Int32 pTransferType)
        {
            DestinationCard = pDestinationCard;
            Decimal lCIAPP_SEQNBR, lCIAPP_SEQNBR_DST;
            SelectCommand lSelectCommand;
            InsertCommand lInsertCommand;
            System.Data.DataRow[] dr;
            System.Data.DataTable dtAppCard = null;
            Boolean lTransferCard;

            // A value of "0" makes an origin application transfer only when the destination card
            // has the same APP_ID. Any other value, including an empty one, transfers every origin
            // application.
            String QueryDesc = Settings.ReturnSPValue("ALLOWTRSFWITHOUTAPP", "VTWEB");

            System.Data.DataTable dt = OriginCard.GetValueApplications();

            // dtAppCard is loaded only in the "0" mode and stays null otherwise. It is read only
            // under the same condition inside the loop.
            if (QueryDesc == "0")
                dtAppCard = DestinationCard.GetValueApplications();
            foreach (System.Data.DataRow drApp in dt.Rows)
            {
                lTransferCard = true;
                if (QueryDesc == "0")
                {
                    lTransferCard = false;
                    // The DataTable filter compares the APP_ID column to the origin row's value as
                    // a number. For example, origin APP_ID 5 builds "<APP_ID column> = 5", and any
                    // matching destination row allows the transfer.
                    dr = dtAppCard.Select(TableDefinitions.ApplicationTd._APP_ID.Name + " = " + drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString());
                    if (dr.Length > 0)
                        lTransferCard = true;
                }
                if (lTransferCard)
                {
                    // A new CT_ID is drawn for each application, so an origin card with three
                    // eligible applications gets three rows with three different IDs.
                    gCT_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("CREDITTRANSFER", "CT_ID");

                    // The same query runs twice: first keyed by the origin user and image, then by
                    // the destination's, both with the origin application's ISS_ID and APP_ID. A
                    // DBNull scalar would make Convert.ToDecimal throw.
                    lSelectCommand = new SelectCommand(QUERY_ORIGINALCIAPSEQNBR);
                    lSelectCommand.Fields.Add("USR_ID", OriginCard.USR_ID);
                    lSelectCommand.Fields.Add("CI_ID", OriginCard.Image.CI_ID);
                    lSelectCommand.Fields.Add("ISS_ID", drApp[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString());
                    lSelectCommand.Fields.Add("APP_ID", drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString());
                    lCIAPP_SEQNBR = Convert.ToDecimal(lSelectCommand.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));

                    lSelectCommand = new SelectCommand(QUERY_ORIGINALCIAPSEQNBR);
                    lSelectCommand.Fields.Add("USR_ID", pDestinationCard.USR_ID);
                    lSelectCommand.Fields.Add("CI_ID", pDestinationCard.Image.CI_ID);
                    lSelectCommand.Fields.Add("ISS_ID", drApp[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString());
                    lSelectCommand.Fields.Add("APP_ID", drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString());
                    lCIAPP_SEQNBR_DST = Convert.ToDecimal(lSelectCommand.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));

                    // In this overload the destination issuer and application are always the
                    // origin's. TRANSFERDATE and REGDATE come from two separate DateTime.Now
                    // calls, so they can differ slightly.
                    lInsertCommand = new InsertCommand("CREDITTRANSFER");
                    lInsertCommand.Fields.Add("CT_ID", gCT_ID);
                    lInsertCommand.Fields.Add("CTS_CODE", "W", ItemType.String);
                    lInsertCommand.Fields.Add("CTT_ID", pTransferType);
                    lInsertCommand.Fields.Add("USR_ID_ORIG", OriginCard.USR_ID);
                    lInsertCommand.Fields.Add("CI_ID_ORIG", OriginCard.Image.CI_ID);
                    lInsertCommand.Fields.Add("APP_ISS_ID_ORIG", drApp[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString());
                    lInsertCommand.Fields.Add("APP_ID_ORIG", drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString());
                    lInsertCommand.Fields.Add("CIAPP_SEQNBR_ORIG", lCIAPP_SEQNBR);
                    lInsertCommand.Fields.Add("USR_ID_DST", pDestinationCard.USR_ID);
                    lInsertCommand.Fields.Add("CI_ID_DST", pDestinationCard.Image.CI_ID);
                    lInsertCommand.Fields.Add("APP_ISS_ID_DST", drApp[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString());
                    lInsertCommand.Fields.Add("APP_ID_DST", drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString());
                    lInsertCommand.Fields.Add("CIAPP_SEQNBR_DST", lCIAPP_SEQNBR_DST);
                    lInsertCommand.Fields.Add("CT_TRANSFERSTATUS", 0, ItemType.String);
                    lInsertCommand.Fields.Add("CT_TRANSFERDATE", DateTime.Now, ItemType.Date);
                    lInsertCommand.Fields.Add("CT_TRANSFERVALUE", 0);
                    lInsertCommand.Fields.Add("CT_REGDATE", DateTime.Now, ItemType.Date);
                    lInsertCommand.Fields.Add("CT_REGUSER", pREGUSER, ItemType.String);

                    lInsertCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                }
            }
        }

        /// <summary>
        /// Adicionar uma transferencia de credito 
        /// </summary>
        /// <param name="pDestinationCard">Passa o cartao de destino</param>
        /// <param name="pREGUSER">Passar o usuario</param>
        /// <param name="pTransaction">Passar o objeto da transacao</param>
        public CYREVIA.Mercury.DataObjects.OperationResult AddCreditTransfer(Card pDestinationCard, string pREGUSER, Transaction pTransaction, Int32 pTransferType)
        {
            // Passing -1 for both means no PRV_ID column is written, since that needs a positive
            // value. The HLR filter in the called overload applies only if the HLRIDRETURNCCPRV
            // setting is exactly "-1".
            return AddCreditTransfer(pDestinationCard, pREGUSER, pTransaction, pTransferType, -1, -1);
        }

        /// <summary>
        /// Writes every row inside the caller's pTransaction and neither commits nor rolls back.
        /// Exceptions are caught, so the caller learns of a failure from the returned
        /// OperationResult rather than from a throw. Log lines go to CREDITTRANSFERLOG.
        /// </summary>
        public CYREVIA.Mercury.DataObjects.OperationResult AddCreditTransfer(Card pDestinationCard, string pREGUSER, Transaction pTransaction, Int32 pTransferType, decimal pHLR_ID, decimal pPRV_ID)
        {
            CYREVIA.Mercury.DataObjects.OperationResult lResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            DestinationCard = pDestinationCard;
            decimal lCIAPP_SEQNBR, lCIAPP_SEQNBR_DST;
            SelectCommand lSelectCommand;
            InsertCommand lInsertCommand;
            System.Data.DataRow[] dr;
            System.Data.DataTable dtAppCard = null;
            try
            {
                Decimal lISS_ID;
                Decimal lAPP_ID;
                Boolean lTransferCard;
                // One Guid is attached to every log entry of this call, so the lines of a single
                // transfer can be grouped together.
                Guid lGuid = Guid.NewGuid();

                CYREVIA.Mercury.Library.Base.LogByParameter objLG = new Base.LogByParameter("CREDITTRANSFERLOG");

                String QueryDesc = Settings.ReturnSPValue("ALLOWTRSFWITHOUTAPP", "VTWEB");
                objLG.Log("Buscando Aplicações para o cartão: " + OriginCard.CRD_SNR + " CardDesign : " + OriginCard.Design.CD_ID + " Issuer : " + OriginCard.Issuer.ISS_ID + " User : " + OriginCard.USR_ID, lGuid);
                // Both application lists are read through pTransaction, so rows written earlier in
                // the same transaction are visible here.
                System.Data.DataTable dt = OriginCard.GetValueApplications(pTransaction);
                if (QueryDesc == "0")
                    dtAppCard = DestinationCard.GetValueApplications(pTransaction);
                objLG.Log("Aplicações encontradas: " + dt.Rows.Count, lGuid);

                // Both settings are read once before the loop and compared as text against pHLR_ID
                // and each APP_ID in the filter below.
                String APPIDRETURNCCPRV = Settings.ReturnSPValue("APPIDRETURNCCPRV", "VTWEB");
                String HLRIDRETURNCCPRV = Settings.ReturnSPValue("HLRIDRETURNCCPRV", "VTWEB");

                foreach (System.Data.DataRow drApp in dt.Rows)
                {
                    objLG.Log("INICIO - APP_ID =  " + drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString(), lGuid);
                    lTransferCard = true;
                    if (QueryDesc == "0")
                    {
                        lTransferCard = false;
                        dr = dtAppCard.Select(TableDefinitions.ApplicationTd._APP_ID.Name + " = " + drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString());
                        if (dr.Length > 0)
                            lTransferCard = true;
                    }

                    // When pHLR_ID's text equals the HLRIDRETURNCCPRV setting, only applications
                    // whose APP_ID text occurs in APPIDRETURNCCPRV are moved. The APP_ID must
                    // match a whole number in the list, so APP_ID 1 does not match a list holding
                    // 12. The default overload passes -1, so this applies only if the setting's
                    // value is also "-1".
                    if (pHLR_ID.ToString() == HLRIDRETURNCCPRV && !System.Text.RegularExpressions.Regex.IsMatch(APPIDRETURNCCPRV, @"(?<!\d)" + System.Text.RegularExpressions.Regex.Escape(drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString()) + @"(?!\d)"))
                        lTransferCard = false;

                    objLG.Log("lTransferCard =  " + lTransferCard, lGuid);
                    if (lTransferCard)
                    {
                        //Se o sistema nao aceita transferencia de aplicação sem movimentar o SAM
                        //Carregar APP_ID e ISS_ID do SAM
                        if (!SystemParameters.TRANSFAPPWITHOUTSAM && drApp[TableDefinitions.ApplicationTd._ISS_ID_SAMDESTINATION.Name] != DBNull.Value)
                        {
                            // Only the SAM destination issuer is checked for DBNull, so
                            // APP_ID_SAMDESTINATION must be filled whenever the issuer is;
                            // otherwise Convert.ToDecimal throws. lISS_ID and lAPP_ID affect only
                            // the destination side of the row.
                            lISS_ID = Convert.ToDecimal(drApp[TableDefinitions.ApplicationTd._ISS_ID_SAMDESTINATION.Name]);
                            lAPP_ID = Convert.ToDecimal(drApp[TableDefinitions.ApplicationTd._APP_ID_SAMDESTINATION.Name]);
                        }
                        else
                        {
                            lISS_ID = Convert.ToDecimal(drApp[TableDefinitions.ApplicationTd._ISS_ID.Name]);
                            lAPP_ID = Convert.ToDecimal(drApp[TableDefinitions.ApplicationTd._APP_ID.Name]);
                        }

                        objLG.Log("GERANDO NOVO CT_ID", lGuid);
                        // In this overload the CT_ID comes from SequenceControl, whereas the void
                        // overload uses Max.NextValue on the table.
                        gCT_ID = CYREVIA.Mercury.Library.DataBase.SequenceControl.NextValue("CT_ID");
                        objLG.Log("NOVO CT_ID A SER INSERIDO = " + gCT_ID, lGuid);


                        lSelectCommand = new SelectCommand(QUERY_ORIGINALCIAPSEQNBR);
                        lSelectCommand.Fields.Add("USR_ID", OriginCard.USR_ID);
                        lSelectCommand.Fields.Add("CI_ID", OriginCard.Image.CI_ID);
                        lSelectCommand.Fields.Add("ISS_ID", drApp[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString());
                        lSelectCommand.Fields.Add("APP_ID", drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString());

                        // The origin sequence number is looked up with the origin row's own ISS_ID
                        // and APP_ID. The destination lookup below uses lISS_ID and lAPP_ID, so it
                        // finds the redirected SAM application when one applies.
                        lCIAPP_SEQNBR = Convert.ToDecimal(lSelectCommand.ReturnScalar(pTransaction));

                        lSelectCommand = new SelectCommand(QUERY_ORIGINALCIAPSEQNBR);
                        lSelectCommand.Fields.Add("USR_ID", pDestinationCard.USR_ID);
                        lSelectCommand.Fields.Add("CI_ID", pDestinationCard.Image.CI_ID);
                        lSelectCommand.Fields.Add("ISS_ID", lISS_ID);
                        lSelectCommand.Fields.Add("APP_ID", lAPP_ID);

                        lCIAPP_SEQNBR_DST = Convert.ToDecimal(lSelectCommand.ReturnScalar(pTransaction));

                        objLG.Log("INSERINDO CREDITTRANSFER para a aplicação: " + drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString(), lGuid);
                        lInsertCommand = new InsertCommand("CREDITTRANSFER");
                        lInsertCommand.Fields.Add("CT_ID", gCT_ID);
                        lInsertCommand.Fields.Add("CTS_CODE", "W", ItemType.String);
                        lInsertCommand.Fields.Add("CTT_ID", pTransferType);
                        lInsertCommand.Fields.Add("USR_ID_ORIG", OriginCard.USR_ID);
                        lInsertCommand.Fields.Add("CI_ID_ORIG", OriginCard.Image.CI_ID);
                        lInsertCommand.Fields.Add("APP_ISS_ID_ORIG", drApp[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString());
                        lInsertCommand.Fields.Add("APP_ID_ORIG", drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString());
                        lInsertCommand.Fields.Add("CIAPP_SEQNBR_ORIG", lCIAPP_SEQNBR);
                        lInsertCommand.Fields.Add("USR_ID_DST", pDestinationCard.USR_ID);
                        lInsertCommand.Fields.Add("CI_ID_DST", pDestinationCard.Image.CI_ID);
                        // Unlike the ORIG columns, the DST issuer and application are the possibly
                        // redirected values, so ORIG and DST can name different applications.
                        lInsertCommand.Fields.Add("APP_ISS_ID_DST", lISS_ID);
                        lInsertCommand.Fields.Add("APP_ID_DST", lAPP_ID);
                        lInsertCommand.Fields.Add("CIAPP_SEQNBR_DST", lCIAPP_SEQNBR_DST);
                        lInsertCommand.Fields.Add("CT_TRANSFERSTATUS", 0, ItemType.String);
                        lInsertCommand.Fields.Add("CT_TRANSFERDATE", DateTime.Now, ItemType.Date);
                        lInsertCommand.Fields.Add("CT_TRANSFERVALUE", 0);
                        lInsertCommand.Fields.Add("CT_REGDATE", DateTime.Now, ItemType.Date);
                        lInsertCommand.Fields.Add("CT_REGUSER", pREGUSER, ItemType.String);

                        // PRV_ID is written only when pPRV_ID is positive. Zero or -1, as from the
                        // shorter overload, leaves the column out of the insert.
                        if (pPRV_ID > 0)
                            lInsertCommand.Fields.Add("PRV_ID", pPRV_ID);

                        lInsertCommand.Execute(pTransaction);

                        objLG.Log("FIM DA INSERÇÃO CREDITTRANSFER - Status TRANSACTION " + pTransaction.DataBase.Connection.State, lGuid);
                        // After the loop, CT_IDOrig holds the CT_ID of the last inserted row. If
                        // no application was transferred, it keeps whatever value it had before.
                        CT_IDOrig = gCT_ID;
                        objLG.Log("FIM - APP_ID =  " + drApp[TableDefinitions.ApplicationTd._APP_ID.Name].ToString(), lGuid);
                    }
                }
            }
            catch (Exception ex)
            {
                // The first failure ends the loop. Rows already inserted remain pending in
                // pTransaction, and the caller must decide whether to commit or roll back.
                lResult.AddErrorMessage(ex.Message);
                new Framework.Exceptions.CYREVIAException("CardTransfer - " + ex.Message);
            }
            // An origin card with no applications, or with none eligible, returns a result with no
            // error messages and writes nothing.
            return lResult;
        }

        /// <summary>
        /// Copies the origin card's hotlist application entries to the destination card. The
        /// entries are re-keyed by the destination's issuer, design and serial, while the
        /// application columns are kept. pTransaction may be null; in that case each query and
        /// insert runs on its own database instance.
        /// </summary>
        public void TransferHotListApp(Card pOriginCard, Card pDestinationCard, string pREGUSER, Transaction pTransaction)
        {
            SelectCommand lSelectCommand;
            System.Data.DataTable dt = null;

            //Buscando applicacoes hotlist do cartao origem
            lSelectCommand = new SelectCommand(gQueryGetApplicationsHotlist);
            // The query is keyed by the origin card's issuer, design and serial, plus the
            // destination card's image CI_ID.
            lSelectCommand.Fields.Add("ISS_ID_ORIG", pOriginCard.Issuer.ISS_ID);
            lSelectCommand.Fields.Add("CD_ID_ORIG", pOriginCard.Design.CD_ID);
            lSelectCommand.Fields.Add("CRD_SNR_ORIG", pOriginCard.CRD_SNR);
            lSelectCommand.Fields.Add("CI_ID_DEST", pDestinationCard.Image.CI_ID);
            // The same null check is repeated for each insert, so reads and writes always use the
            // same kind of connection.
            if (pTransaction == null)
                dt = lSelectCommand.ReturnData(Instance.CreateDatabase());
            else
                dt = lSelectCommand.ReturnData(pTransaction);

            InsertCommand lInsertCommand;
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                lInsertCommand = new InsertCommand("HOTLISTAPPLICATIONS");
                // The card key comes from the destination card, while user, image, application,
                // sequence and hotlist reason are copied from the found row. The row's ISS_ID goes
                // into APP_ISS_ID.
                lInsertCommand.Fields.Add("ISS_ID", pDestinationCard.Issuer.ISS_ID);
                lInsertCommand.Fields.Add("CD_ID", pDestinationCard.Design.CD_ID);
                lInsertCommand.Fields.Add("CRD_SNR", pDestinationCard.CRD_SNR);
                lInsertCommand.Fields.Add("USR_ID", dr["USR_ID"].ToString());
                lInsertCommand.Fields.Add("CI_ID", dr["CI_ID"].ToString());
                lInsertCommand.Fields.Add("APP_ISS_ID", dr["ISS_ID"].ToString());
                lInsertCommand.Fields.Add("APP_ID", dr["APP_ID"].ToString());
                lInsertCommand.Fields.Add("CIAPP_SEQNBR", dr["CIAPP_SEQNBR"].ToString());
                lInsertCommand.Fields.Add("HLR_ID", dr["HLR_ID"].ToString());
                // Dates round-trip through their string form using the current culture. A DBNull
                // date becomes an empty string, which makes Convert.ToDateTime throw, so HLA_DATE
                // and HLA_REGDATE must be present in every row.
                lInsertCommand.Fields.Add("HLA_DATE", Convert.ToDateTime(dr["HLA_DATE"].ToString()), ItemType.Date);
                lInsertCommand.Fields.Add("HLA_STATUS", dr["HLA_STATUS"].ToString(), ItemType.String);
                lInsertCommand.Fields.Add("HLA_REGDATE", Convert.ToDateTime(dr["HLA_REGDATE"].ToString()), ItemType.Date);
                // HLA_REGUSER is the caller's user, not the origin entry's, while HLA_REGDATE is
                // copied from the origin entry.
                lInsertCommand.Fields.Add("HLA_REGUSER", pREGUSER, ItemType.String);
                // The reactivation date is optional: a DBNull value turns into an empty string
                // here, and the column is then left out of the insert.
                if (!String.IsNullOrEmpty(dr["HLA_REACTIVATIONDATE"].ToString()))
                {
                    lInsertCommand.Fields.Add("HLA_REACTIVATIONDATE", Convert.ToDateTime(dr["HLA_REACTIVATIONDATE"].ToString()), ItemType.Date);
                }
                if (pTransaction == null)
                    lInsertCommand.Execute(Instance.CreateDatabase());
                else
                    lInsertCommand.Execute(pTransaction);
            }
        }

        /// <summary>
        /// Efetua a liberacao do valor de transferência da pesquisa de cards
        /// </summary>
        /// <param name="pREGUSER">Passar o REGUSER</param>
        /// <param name="pCard_dest">Obter os dados do cartao de destino</param>
        public void ReleaseTransferCredit(string pREGUSER, Card pCard_dest)
        {
            // DestinationCard is assigned before delegating, because the called overload receives
            // only the user and no card.
            DestinationCard = pCard_dest;
            ReleaseTransferCredit(pREGUSER);
        }

        /// <summary>
        /// Efetua a liberacao do valor de trasnferência da pesquisa de cards, utilizando transacao.
        /// </summary>
        /// <param name="pREGUSER">Passar o REGUSER</param>
        /// <param name="pCard_dest">Obter os dados do cartao de destino</param>
        /// <param name="pTransaction">Passar a transacao</param>
        public bool ReleaseTransferCredit(string pREGUSER, Card pCard_dest, Transaction pTransaction)
        {
            // Same as the non-transaction overload, but it passes pTransaction through and returns
            // the delegate's boolean result.
            DestinationCard = pCard_dest;
            return ReleaseTransferCredit(pREGUSER, pTransaction);
        }
        #endregion
    }
}

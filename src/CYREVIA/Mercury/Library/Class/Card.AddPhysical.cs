/*
 * Registers a new physical card for a user and returns its formatted number. The main Add overload
 * writes, in order, a card image row, a card row and a card-to-user link row. It then reads the
 * applications of a card template and writes rows for each of them, plus an extra row per
 * application for the elderly, handicapped or recharge-info card types. Depending on a setting, it
 * may unlock the new card. Every write shares one Transaction, which the method opens and commits
 * itself only when the caller supplies none. The remaining overloads fill in defaults and forward
 * the call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.Math;

// ReSharper disable InconsistentNaming

namespace CYREVIA.Mercury.Library.Class
{
    public partial class Card : Base.Object
    {
        [Obsolete]
        public static String Add(InsertCardType pTypeCard, decimal pUSR_ID, string REGUSER, decimal ID, decimal PRV_ID, decimal CD_ID, decimal CTY_ID, decimal CTE_ID, string SYSTEM, string TABLENAME, IDbTransaction Transaction, DateTime REGDATE)
        {
            // This overload does no database work and always returns null; the overload taking a
            // Transaction is the one that inserts the card.
            return null;
        }

        public static String Add(InsertCardType pTypeCard, decimal pUSR_ID, string pREGUSER, decimal pID, decimal pPRV_ID, decimal pCD_ID, decimal pCTY_ID, decimal pCTE_ID, string pSYSTEM, string pTABLENAME, Transaction pTransaction, DateTime pREGDATE)
        {
            // Records whether the caller owns the transaction. When it does, this method never
            // commits or rolls back and leaves that to the caller.
            bool lHaveTransaction = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                lHaveTransaction = false;
            }

            try
            {
                #region Cria a imagem do cartão

                // The next CI_ID is the next value of that column among the CARDIMAGES rows of
                // this USR_ID, so image IDs are numbered per user. It is read inside the
                // transaction.
                List<DBItem> lCondition = new List<DBItem> {new DBItem("USR_ID", pUSR_ID, ItemType.Integer)};

                decimal lCI_ID = DataBase.Max.NextValue("CARDIMAGES", "CI_ID", pTransaction, lCondition);

                // A value of -1 for CD_ID, CTY_ID or CTE_ID means "use the configured default".
                // For CD_ID and CTY_ID the setting key is the prefix plus pTABLENAME, looked up
                // under pSYSTEM; for example pTABLENAME "ELDERS" reads "CDIDELDERS".
                if (pCD_ID == -1)
                {
                    pCD_ID = Convert.ToDecimal(Settings.ReturnSPValue("CDID" + pTABLENAME, pSYSTEM));
                }

                if (pCTY_ID == -1)
                {
                    pCTY_ID = Convert.ToDecimal(Settings.ReturnSPValue("CTYID" + pTABLENAME, pSYSTEM));
                }

                InsertCommand lICommand = new InsertCommand("CARDIMAGES");

                lICommand.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);
                lICommand.Fields.Add("CI_ID", lCI_ID, ItemType.Integer);
                lICommand.Fields.Add("CD_ID", pCD_ID, ItemType.Integer);
                lICommand.Fields.Add("CTY_ID", pCTY_ID, ItemType.Integer);
                // A new image row starts with status "A", while the card and link rows below start
                // with "T".
                lICommand.Fields.Add("CI_STATUS", "A", ItemType.Varchar);
                lICommand.Fields.Add("CI_REGDATE", pREGDATE, ItemType.Date);
                lICommand.Fields.Add("CI_REGUSER", pREGUSER, ItemType.Varchar);
                lICommand.Execute(pTransaction);

                decimal lISS_ID = Convert.ToDecimal(Settings.ReturnSPValue("ISS_ID", "GENERAL"));

                // Serial numbers come from a separate sequence for each card definition, so two
                // CD_ID values can hand out the same CRD_SNR. This call is not given pTransaction.
                String lSeqCrdSnr = "SEQ_CRDSNR_" + pCD_ID;
                decimal lCRD_SNR = 0;
                try
                {
                    lCRD_SNR = DataBase.SequenceControl.NextValue(lSeqCrdSnr, "CARDS", "CRD_SNR");
                }
                catch (Exception e)
                {
                    // A sequence failure is wrapped here and then wrapped again by the outer
                    // catch, so callers see two nested CYREVIAException layers.
                    throw new CYREVIAException("Erro ao retornar a sequence do cartão", e);
                }

                // The check digit is computed over the fixed prefix "947" followed by the issuer
                // (2 digits), the card definition (2 digits) and the serial (8 digits). For
                // example ISS_ID 1, CD_ID 3 and CRD_SNR 42 give the input "9470103" followed by
                // "00000042".
                int lDG = Module11.Execute("947" + string.Format("{0:00}{1:00}{2:00000000}", lISS_ID, pCD_ID, lCRD_SNR));

                lICommand = new InsertCommand("CARDS");

                lICommand.Fields.Add("ISS_ID", lISS_ID, ItemType.Integer);
                lICommand.Fields.Add("CD_ID", pCD_ID, ItemType.Integer);
                lICommand.Fields.Add("CRD_SNR", lCRD_SNR, ItemType.Integer);
                lICommand.Fields.Add("CTY_ID", pCTY_ID, ItemType.Integer);
                lICommand.Fields.Add("CRD_CHKDG", lDG, ItemType.Integer);
                lICommand.Fields.Add("CRD_CERTIFICATE", 0, ItemType.Integer);
                lICommand.Fields.Add("CRD_STATUS", "T", ItemType.Varchar);
                lICommand.Fields.Add("CRD_REGDATE", pREGDATE, ItemType.Date);
                lICommand.Fields.Add("CRD_REGUSER", pREGUSER, ItemType.Varchar);
                lICommand.Execute(pTransaction);

                #endregion

                #region Insere o cartão para o usuário

                // The job number combines an ID with a four-digit day count. The day count is
                // today's OLE Automation date number minus this constant; for example, a number of
                // 37721 gives 100, which is written as "0100".
                const long lDifferenceFromDayZero = (long) 37621;
                int lTodayNumber = Convert.ToInt32(DateTime.Today.ToOADate());
                // "0" is kept as the job number for every card type except the ones handled just
                // below.
                String lJobNbr = "0";

                if (pTypeCard == InsertCardType.Elders)
                {
                    // For elderly cards with pPRV_ID 12 and a day count of 100, this gives
                    // "900012" + "0100" = "9000120100".
                    lJobNbr = string.Format("{0:000000}{1:0000}", pPRV_ID + 900000, lTodayNumber - lDifferenceFromDayZero);
                }

                // This check runs after the elderly one, so for a second card it replaces any
                // elderly job number with TPS_ID + 70000 (at least five digits) followed by the
                // day count.
                if (isSecondCard)
                {
                    lJobNbr = string.Format("{0:00000}{1:0000}", TPS_ID + 70000, lTodayNumber - lDifferenceFromDayZero);
                }

                lICommand = new InsertCommand("CARDSXUSERS");

                lICommand.Fields.Add("ISS_ID", lISS_ID, ItemType.Integer);
                lICommand.Fields.Add("CD_ID", pCD_ID, ItemType.Integer);
                lICommand.Fields.Add("CRD_SNR", lCRD_SNR, ItemType.Integer);
                lICommand.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);
                lICommand.Fields.Add("CI_ID", lCI_ID, ItemType.Integer);
                // The job number string is converted to a decimal here, so any leading zeros are
                // dropped.
                lICommand.Fields.Add("CRDUSR_JOBNBR", Convert.ToDecimal(lJobNbr), ItemType.Integer);
                lICommand.Fields.Add("CRDUSR_STATUS", "T", ItemType.Varchar);
                lICommand.Fields.Add("CRDUSR_REGDATE", pREGDATE, ItemType.Date);
                lICommand.Fields.Add("CRDUSR_REGUSER", pREGUSER, ItemType.Varchar);
                // The link row starts with a print status of "N".
                lICommand.Fields.Add("CRDUSR_PRNSTATUS", "N", ItemType.Varchar);
                lICommand.Execute(pTransaction);

                #endregion

                #region Adiciona as aplicações e os identificadores das aplicações ao cartão

                if (pCTE_ID == -1)
                {
                    pCTE_ID = Convert.ToDecimal(Settings.ReturnSPValue("CTEID", pSYSTEM));
                }

                // Each row the template query returns for this CTE_ID becomes one application on
                // both the card image and the card-user link.
                SelectCommand lSCommand = new SelectCommand(QUERYCARDSELECTTEMPLATE);

                lSCommand.Fields.Add("CTE_ID", pCTE_ID, ItemType.Integer);

                DataTable lDataTable = lSCommand.ReturnData(pTransaction);
                // lSeqNbr is written as CIAPP_SEQNBR into both per-application tables.
                int lSeqNbr = 1;
                foreach (DataRow lDataRow in lDataTable.Rows)
                {
                    decimal lCardIssuerID = Convert.ToDecimal(lDataRow["ISS_ID"].ToString());
                    decimal lAPP_ID = Convert.ToDecimal(lDataRow["APP_ID"].ToString());
                    decimal lVP_ID;
                    {
                        object lObj_VP_ID = lDataRow["VP_ID"];
                        // A null VP_ID becomes the sentinel -1, and -1 means no validity period is
                        // written for this application.
                        lVP_ID = lObj_VP_ID == DBNull.Value ? -1 : Convert.ToDecimal(lObj_VP_ID);
                    }
                    object lTG_ID = lDataRow["TG_ID"];
                    object lPUT_ID = lDataRow["PUT_ID"];
                    object lVT_ID = lDataRow["VT_ID"];
                    object lDS_ID = lDataRow["DS_ID"];
                    object lCTA_PERUSELIMIT = lDataRow["CTA_PERUSELIMIT"];
                    object lCTA_VALDATEQTY = lDataRow["CTA_VALDATEQTY"];

                    #region Cartão Imagem

                    lICommand = new InsertCommand("CARDIMAGESXAPPLICATIONS");

                    lICommand.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);
                    lICommand.Fields.Add("CI_ID", lCI_ID, ItemType.Integer);
                    lICommand.Fields.Add("ISS_ID", lCardIssuerID, ItemType.Integer);
                    lICommand.Fields.Add("APP_ID", lAPP_ID, ItemType.Integer);
                    lICommand.Fields.Add("CIAPP_SEQNBR", lSeqNbr, ItemType.Integer);
                    // Optional template columns are added only when they are not DBNull, so a null
                    // value leaves that column out of the INSERT entirely.
                    if (lTG_ID != DBNull.Value) lICommand.Fields.Add("TG_ID", lTG_ID, ItemType.Integer);
                    if (lPUT_ID != DBNull.Value) lICommand.Fields.Add("PUT_ID", lPUT_ID, ItemType.Integer);
                    if (lVT_ID != DBNull.Value) lICommand.Fields.Add("VT_ID", lVT_ID, ItemType.Integer);
                    if (lDS_ID != DBNull.Value) lICommand.Fields.Add("DS_ID", lDS_ID, ItemType.Integer);

                    if (lVP_ID != -1)
                    {
                        // The validity period starts now, and CalculateValidationPeriod derives
                        // the end date from VP_ID and this start time.
                        DateTime lStart = DateTime.Now;
                        lICommand.Fields.Add("CIAPP_VALSTADATE", lStart);
                        lICommand.Fields.Add("CIAPP_VALENDDATE", CalculateValidationPeriod(lVP_ID, lStart));
                    }

                    if (lCTA_PERUSELIMIT != DBNull.Value) lICommand.Fields.Add("CIAPP_PERUSELIMIT", lCTA_PERUSELIMIT, ItemType.Integer);
                    if (lCTA_VALDATEQTY != DBNull.Value) lICommand.Fields.Add("CIAPP_VALDATEQTY", lCTA_VALDATEQTY, ItemType.Integer);

                    lICommand.Fields.Add("CIAPP_STATUS", "A", ItemType.Varchar);
                    lICommand.Fields.Add("CIAPP_REGDATE", pREGDATE, ItemType.Date);
                    lICommand.Fields.Add("CIAPP_REGUSER", pREGUSER, ItemType.Varchar);
                    lICommand.Execute(pTransaction);
                    #endregion

                    #region Cartão Usuario Aplicacao
                    lICommand = new InsertCommand("CARDSXUSERSXAPPLICATIONS");

                    // The card key (ISS_ID, CD_ID, CRD_SNR) is stored together with the
                    // application issuer under APP_ISS_ID, which keeps the card issuer separate
                    // from the template's issuer.
                    lICommand.Fields.Add("ISS_ID", lISS_ID, ItemType.Integer);
                    lICommand.Fields.Add("CD_ID", pCD_ID, ItemType.Integer);
                    lICommand.Fields.Add("CRD_SNR", lCRD_SNR, ItemType.Integer);
                    lICommand.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);
                    lICommand.Fields.Add("CI_ID", lCI_ID, ItemType.Integer);
                    lICommand.Fields.Add("APP_ISS_ID", lCardIssuerID, ItemType.Integer);
                    lICommand.Fields.Add("APP_ID", lAPP_ID, ItemType.Integer);
                    lICommand.Fields.Add("CIAPP_SEQNBR", lSeqNbr, ItemType.Integer);
                    if (lTG_ID != DBNull.Value) lICommand.Fields.Add("TG_ID", lTG_ID, ItemType.Integer);
                    if (lPUT_ID != DBNull.Value) lICommand.Fields.Add("PUT_ID", lPUT_ID, ItemType.Integer);
                    if (lVT_ID != DBNull.Value) lICommand.Fields.Add("VT_ID", lVT_ID, ItemType.Integer);
                    if (lDS_ID != DBNull.Value) lICommand.Fields.Add("DS_ID", lDS_ID, ItemType.Integer);
                    if (lVP_ID != -1)
                    {
                        // This start time is taken again for this row, separately from the card
                        // image row above.
                        DateTime lStart = DateTime.Now;
                        lICommand.Fields.Add("CRDUSRAPP_VALSTADATE", lStart);
                        lICommand.Fields.Add("CRDUSRAPP_VALENDDATE", CalculateValidationPeriod(lVP_ID, lStart));
                    }

                    if (lCTA_PERUSELIMIT != DBNull.Value) lICommand.Fields.Add("CRDUSRAPP_PERUSELIMIT", lCTA_PERUSELIMIT, ItemType.Integer);
                    if (lCTA_VALDATEQTY != DBNull.Value) lICommand.Fields.Add("CRDUSRAPP_VALDATEQTY", lCTA_VALDATEQTY, ItemType.Integer);
                    // PRV_ID is stored only when the caller passed a value other than -1.
                    if (pPRV_ID != -1) lICommand.Fields.Add("PRV_ID", pPRV_ID, ItemType.Integer);
                    lICommand.Fields.Add("CRDUSRAPP_STATUS", "T", ItemType.Varchar);
                    lICommand.Fields.Add("CRDUSRAPP_REGDATE", pREGDATE, ItemType.Date);
                    lICommand.Fields.Add("CRDUSRAPP_REGUSER", pREGUSER, ItemType.Varchar);
                    lICommand.Execute(pTransaction);

                    #endregion

                    #region Insere a aplicação informando se é ou não uma aplicação de idosos

                    // pID is used according to the card type: as EY_ID for elderly cards, HC_ID
                    // for handicapped cards and RI_ID for recharge-info cards. For any other type,
                    // pID is not stored.
                    if (pTypeCard == InsertCardType.Elders)
                    {
                        lICommand = new InsertCommand("CARDIMAGESXAPPSXELDERLIES");

                        lICommand.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);
                        lICommand.Fields.Add("CI_ID", lCI_ID, ItemType.Integer);
                        lICommand.Fields.Add("ISS_ID", lCardIssuerID, ItemType.Integer);
                        lICommand.Fields.Add("APP_ID", lAPP_ID, ItemType.Integer);
                        lICommand.Fields.Add("CIAPP_SEQNBR", 1, ItemType.Integer);
                        lICommand.Fields.Add("EY_ID", pID, ItemType.Integer);
                        lICommand.Fields.Add("CIAPPEY_STATUS", "A", ItemType.Varchar);
                        lICommand.Fields.Add("CIAPPEY_REGDATE", pREGDATE, ItemType.Date);
                        lICommand.Fields.Add("CIAPPEY_REGUSER", pREGUSER, ItemType.Varchar);
                        lICommand.Execute(pTransaction);
                    }
                    else if (pTypeCard == InsertCardType.Handicapped)
                    {
                        lICommand = new InsertCommand("CARDIMAGESXAPPSXHANDICAPPED");

                        lICommand.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);
                        lICommand.Fields.Add("CI_ID", lCI_ID, ItemType.Integer);
                        lICommand.Fields.Add("ISS_ID", lCardIssuerID, ItemType.Integer);
                        lICommand.Fields.Add("APP_ID", lAPP_ID, ItemType.Integer);
                        lICommand.Fields.Add("CIAPP_SEQNBR", 1, ItemType.Integer);
                        lICommand.Fields.Add("HC_ID", pID, ItemType.Integer);
                        lICommand.Fields.Add("CIAPPHC_STATUS", "A", ItemType.Varchar);
                        lICommand.Fields.Add("CIAPPHC_REGDATE", pREGDATE, ItemType.Date);
                        lICommand.Fields.Add("CIAPPHC_REGUSER", pREGUSER, ItemType.Varchar);
                        lICommand.Execute(pTransaction);
                    }
                    else if (pTypeCard == InsertCardType.RechargeInfo)
                    {
                        lICommand = new InsertCommand("CARDIMAGESXAPPSXRECHARGEINFO");

                        lICommand.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);
                        lICommand.Fields.Add("CI_ID", lCI_ID, ItemType.Integer);
                        lICommand.Fields.Add("ISS_ID", lCardIssuerID, ItemType.Integer);
                        lICommand.Fields.Add("APP_ID", lAPP_ID, ItemType.Integer);
                        lICommand.Fields.Add("CIAPP_SEQNBR", 1, ItemType.Integer);
                        lICommand.Fields.Add("RI_ID", pID, ItemType.Integer);
                        lICommand.Fields.Add("CIAPPRI_STATUS", "A", ItemType.Varchar);
                        lICommand.Fields.Add("CIAPPRI_REGDATE", pREGDATE, ItemType.Date);
                        lICommand.Fields.Add("CIAPPRI_REGUSER", pREGUSER, ItemType.Varchar);
                        lICommand.Execute(pTransaction);
                    }

                    #endregion
                }
                #endregion

                // When CONFIRMRECEIVECARD is "1", only second cards are unlocked right away. When
                // it is "2", only first cards are unlocked. Any other value leaves every new card
                // locked.
                String lConfirmReceiveCard = Settings.ReturnSPValue("CONFIRMRECEIVECARD");
                if (lConfirmReceiveCard == "1")
                {
                    if (isSecondCard)
                    {
                        // LockedCard is built from the new card's key and the same transaction, so
                        // the unlock takes part in the same commit or rollback as the inserts.
                        LockedCard lCard = new LockedCard(lISS_ID, pCD_ID, lCRD_SNR, pTransaction);
                        lCard.Unlock(pREGUSER, pTransaction);
                    }
                }
                if (lConfirmReceiveCard == "2")
                {
                    if (!isSecondCard)
                    {
                        LockedCard lCard = new LockedCard(lISS_ID, pCD_ID, lCRD_SNR, pTransaction);
                        lCard.Unlock(pREGUSER, pTransaction);
                    }
                }
                #region Rotina de Commit/Rollback

                // The transaction is committed only when this method created it. A caller-supplied
                // transaction stays open.
                if (!lHaveTransaction)
                {
                    pTransaction.Commit();
                }

                // The returned number has the form issuer.definition.serial-checkdigit; the
                // example above with check digit 7 gives "01.03.00000042-7".
                return String.Format("{0:00}.{1:00}.{2:00000000}-{3:0}", lISS_ID, pCD_ID, lCRD_SNR, lDG);

                #endregion
            }
            catch (Exception e)
            {
                //Rollback only if don't have an transaction
                if (!lHaveTransaction) pTransaction.Rollback();
                // Any failure, including the sequence error, is rethrown as a CYREVIAException.
                // Before that, the catch rolls back only a transaction that this method created
                // itself.
                throw new CYREVIAException("Erro ao inserir um Cartão", e);
            }
        }

        public static String Add(InsertCardType typeCard, decimal USR_ID, string REGUSER, decimal CD_ID, decimal CTY_ID, CardApplication[] cardApplications)
        {
            // Uses -1 as TYPEUSERID and forwards the call with the caller's other values.
            return Add(typeCard, USR_ID, REGUSER, CD_ID, CTY_ID, cardApplications, -1);
        }

        public static String Add(InsertCardType typeCard, decimal USR_ID, string REGUSER, decimal CD_ID, decimal CTY_ID, CardApplication[] cardApplications, Transaction pTransaction)
        {
            // Uses -1 as TYPEUSERID and keeps the caller's transaction, so that transaction's
            // owner decides when to commit.
            return Add(typeCard, USR_ID, REGUSER, CD_ID, CTY_ID, cardApplications, -1, pTransaction);
        }

        public static String Add(InsertCardType typeCard, decimal USR_ID, string REGUSER, decimal CD_ID, decimal CTY_ID, CardApplication[] cardApplications, decimal TYPEUSERID)
        {
            // Forwards with a null transaction, so the receiving overload handles the transaction
            // itself.
            return Add(typeCard, USR_ID, REGUSER, CD_ID, CTY_ID, cardApplications, TYPEUSERID, null);
        }

        public static String Add(InsertCardType typeCard, decimal USR_ID, string REGUSER, decimal CD_ID, decimal CTY_ID, CardApplication[] cardApplications, decimal TYPEUSERID, Transaction transaction)
        {
            // Every overload in this chain ends up here, passing -1 as the extra final argument to
            // the nine-parameter Add.
            return Add(typeCard, USR_ID, REGUSER, CD_ID, CTY_ID, cardApplications, TYPEUSERID, transaction, -1);
        }
    }
}

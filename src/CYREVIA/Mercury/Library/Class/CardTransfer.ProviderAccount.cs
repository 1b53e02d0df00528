/*
 * Settles a card-to-card credit transfer against a recharge provider's account by walking the
 * purse cards of the class's PurseCards list inside one database transaction. For each purse card
 * it may record a credit-series reversal, then advances the card-application sequence counter,
 * posts a card-account movement and a provider-account movement, and marks the CREDITTRANSFER row
 * as settled. The card-side keys come from the shared OriginCard, and gCT_ID feeds one account
 * key. All writes commit together after the loop, and any exception rolls everything back. The
 * two-argument PopulePurseCards forwards to its six-argument overload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
	public partial class CardTransfer
	{

		/// <summary>
		/// pCtId picks the CREDITTRANSFER row updated on every iteration, pPrvId picks the provider
		/// account, and pRegUser is stamped on the rows that record a registering user. OriginCard
		/// and its Issuer, Design and Image members are dereferenced for every purse card, so they
		/// must be set before the call.
		/// </summary>
		public void ReleaseTransferCreditToProviderAccount(decimal pCtId, decimal pPrvId, string pRegUser)
		{
			// Reset per card, this flag tells the later CARDACCOUNT insert whether credit-series
			// rows were written for this same card and can be linked.
			Boolean vGeraMovimentoCredito = false;
			decimal vCiAppSeqNbr, vNewCacSeqNbr;
            // Keeps its value across iterations, but it is only read when the flag was set in the
            // current iteration.
            decimal vCsamTrannbr = 0;
			Object vLastCacSeqNbr;
			List<DBItem> vPkeys;
			SelectCommand vSelectCommand, vSelectCommand1;
			UpdateCommand vUpdateCommand, vUpdateCommand1, vUpdateCommand2;
			InsertCommand vInsertCommand, vInsertCommand1;

			// A single transaction spans all purse cards, so a failure on any card also undoes the
			// cards already processed.
			Transaction vTransaction = new Transaction(DataBase.Instance.CreateDatabase());
			try
			{
				// Sorts the shared list in place with SortPurseCard.DateCompare, which also fixes
				// the order in which sequence numbers and transaction ids are handed out.
				PurseCards.Sort(SortPurseCard.DateCompare);

				foreach (PurseCard vPurseCard in PurseCards)
				{
					vGeraMovimentoCredito = false;

					// The reversal is recorded only for a positive value on an existing series.
					// For example, a VALUE of -500 skips this block but still gets the account
					// movements below.
					if (vPurseCard.CRS_ID != 0 && vPurseCard.VALUE > 0 && CreditSeries.ExistsCreditSeries(vPurseCard.CRS_ID, vTransaction))
					{
						vPkeys = new List<DBItem>();
						vPkeys.Add(new DBItem("CRS_ID", vPurseCard.CRS_ID));

						// Takes the next transaction number for this CRS_ID and writes it back at
						// once, so the master and detail inserts below share it.
						vCsamTrannbr = Library.DataBase.Max.NextValue("creditseries", "CRS_CSAMTRANNBR", vTransaction, vPkeys);
						
						#region Altera CRS_CSAMTRANNBR
						vUpdateCommand = new UpdateCommand("CreditSeries");
						vUpdateCommand.Fields.Add("CRS_CSAMTRANNBR", vCsamTrannbr, ItemType.Integer);
						vUpdateCommand.Condition = " WHERE CRS_ID = <<CRS_ID";
						vUpdateCommand.Conditions.Add("CRS_ID", vPurseCard.CRS_ID, ItemType.Integer);
						vUpdateCommand.Execute(vTransaction);
						#endregion

						#region Insere Movimento de Crédito (CreditSeriesAccountMT)
						vInsertCommand = new InsertCommand("CreditSeriesAccountMT");
						vInsertCommand.Fields.Add("CRS_ID", vPurseCard.CRS_ID);
						vInsertCommand.Fields.Add("CSAM_TRANNBR", vCsamTrannbr);
						vInsertCommand.Fields.Add("CSAM_DATE", DateTime.Now, ItemType.Date);
						vInsertCommand.Fields.Add("CSAM_STATUS", "A", ItemType.String);
						vInsertCommand.Fields.Add("CSAM_REGDATE", DateTime.Now, ItemType.Date);
						vInsertCommand.Fields.Add("CSAM_REGUSER", pRegUser, ItemType.String);
						vInsertCommand.Execute(vTransaction);
						#endregion

						#region Insere Detalhe do Movimento de Crédito (CreditSeriesAccountDT)
						vInsertCommand1 = new InsertCommand("CreditSeriesAccountDT");
						vInsertCommand1.Fields.Add("CRS_ID", vPurseCard.CRS_ID);
						vInsertCommand1.Fields.Add("CSAM_TRANNBR", vCsamTrannbr);
						// The detail sequence is fixed at 1, the same value the CARDACCOUNT insert
						// uses when it links back to this movement.
						vInsertCommand1.Fields.Add("CSAD_SEQNBR", 1);
						vInsertCommand1.Fields.Add("SAMTTP_ID", (int)CreditSeriesAccountTransactionType.Estorno);//transação de estorno
						vInsertCommand1.Fields.Add("APP_ISS_ID", vPurseCard.ISS_ID_ORIG);
						vInsertCommand1.Fields.Add("APP_ID", vPurseCard.APP_ID_ORIG);
						vInsertCommand1.Fields.Add("CSAD_AMOUNT", vPurseCard.VALUE);
						vInsertCommand1.Fields.Add("CSAD_CARDTYPE", (int)CreditSeriesAccountCardType.Full);
						vInsertCommand1.Fields.Add("CSAD_CARDKEY1", OriginCard.Issuer.ISS_ID);
						vInsertCommand1.Fields.Add("CSAD_CARDKEY2", OriginCard.Design.CD_ID);
						vInsertCommand1.Fields.Add("CSAD_CARDKEY3", OriginCard.CRD_SNR);
						vInsertCommand1.Fields.Add("CSAD_CRYPT_REC", "000000000000000000000000");
						vInsertCommand1.Fields.Add("CSAD_CRYPT_SIGN", "000000000000");
						vInsertCommand1.Execute(vTransaction);
                        
						vGeraMovimentoCredito = true;
                        #endregion
                    }

                    #region Procura O CIAPP_SEQNBR
                    vSelectCommand = new SelectCommand(QUERYCIAPP_SEQNBR);
					vSelectCommand.Fields.Add("USR_ID", OriginCard.USR_ID);
					vSelectCommand.Fields.Add("CI_ID", OriginCard.Image.CI_ID);
					vSelectCommand.Fields.Add("APP_ID", vPurseCard.APP_ID_ORIG);

					// If the query returns null, Convert gives 0. A DBNull result makes Convert
					// throw, which rolls the whole transfer back.
					vCiAppSeqNbr = Convert.ToDecimal(vSelectCommand.ReturnScalar(vTransaction));
					#endregion

					#region Procura último CAC_SEQNBR
					vSelectCommand1 = new SelectCommand(@"SELECT 
															CRDUSRAPP_CACSEQNBR 
														FROM 
															CARDSXUSERSXAPPLICATIONS
														WHERE 
															USR_ID = >>USR_ID				AND 
															CI_ID = >>CI_ID					AND 
															APP_ISS_ID = >>APP_ISS_ID		AND 
															APP_ID = >>APP_ID				AND 
															CIAPP_SEQNBR = >>CIAPP_SEQNBR	AND 
															ISS_ID = >>ISS_ID				AND 
															CD_ID = >>CD_ID					AND 
															CRD_SNR = >>CRD_SNR");
					vSelectCommand1.Fields.Add("USR_ID", OriginCard.USR_ID);
					vSelectCommand1.Fields.Add("CI_ID", OriginCard.Image.CI_ID);
					vSelectCommand1.Fields.Add("APP_ISS_ID", vPurseCard.ISS_ID_ORIG);
					vSelectCommand1.Fields.Add("APP_ID", vPurseCard.APP_ID_ORIG);
					vSelectCommand1.Fields.Add("CIAPP_SEQNBR", vCiAppSeqNbr);
					vSelectCommand1.Fields.Add("ISS_ID", OriginCard.Issuer.ISS_ID);
					vSelectCommand1.Fields.Add("CD_ID", OriginCard.Design.CD_ID);
					vSelectCommand1.Fields.Add("CRD_SNR", OriginCard.CRD_SNR);

					vLastCacSeqNbr = vSelectCommand1.ReturnScalar(vTransaction);

					// A missing row or a null column counts as 0, so the first movement gets
					// sequence 1. If the last stored value is 7, the new one is 8.
					if (vLastCacSeqNbr == DBNull.Value || vLastCacSeqNbr == null)
						vLastCacSeqNbr = 0;

					vNewCacSeqNbr = Convert.ToDecimal(vLastCacSeqNbr);
					vNewCacSeqNbr++;
					#endregion

					#region Atualiza Último CAC_SEQNBR
					// The new counter is stored before the CARDACCOUNT insert uses it as
					// CAC_SEQNBR, keeping the stored last value equal to the newest movement.
					vUpdateCommand = new UpdateCommand("CARDSXUSERSXAPPLICATIONS");
					vUpdateCommand.Fields.Add("CRDUSRAPP_CACSEQNBR", vNewCacSeqNbr);
					vUpdateCommand.Condition = " WHERE " +
													"USR_ID = <<USR_ID				AND " +
													"CI_ID = <<CI_ID				AND " +
													"APP_ISS_ID = <<APP_ISS_ID		AND " +
													"APP_ID = <<APP_ID				AND " +
													"CIAPP_SEQNBR = <<CIAPP_SEQNBR	AND " +
													"ISS_ID = <<ISS_ID				AND " +
													"CD_ID = <<CD_ID				AND " +
													"CRD_SNR = <<CRD_SNR";
					vUpdateCommand.Conditions.Add("USR_ID", OriginCard.USR_ID);
					vUpdateCommand.Conditions.Add("CI_ID", OriginCard.Image.CI_ID);
					vUpdateCommand.Conditions.Add("APP_ISS_ID", vPurseCard.ISS_ID_ORIG);
					vUpdateCommand.Conditions.Add("APP_ID", vPurseCard.APP_ID_ORIG);
					vUpdateCommand.Conditions.Add("CIAPP_SEQNBR", vCiAppSeqNbr);
					vUpdateCommand.Conditions.Add("ISS_ID", OriginCard.Issuer.ISS_ID);
					vUpdateCommand.Conditions.Add("CD_ID", OriginCard.Design.CD_ID);
					vUpdateCommand.Conditions.Add("CRD_SNR", OriginCard.CRD_SNR);
					vUpdateCommand.Execute(vTransaction);
					#endregion

					#region Gera o movimento na conta(CARDACCOUNT)
					// A zero value skips both movements. The sequence counter has still been
					// advanced, and the CREDITTRANSFER row is still updated.
					if (vPurseCard.VALUE != 0)
					{
						vInsertCommand = new InsertCommand("CARDACCOUNT");
						vInsertCommand.Fields.Add("ISS_ID", OriginCard.Issuer.ISS_ID);
						vInsertCommand.Fields.Add("CD_ID", OriginCard.Design.CD_ID);
						vInsertCommand.Fields.Add("CRD_SNR", OriginCard.CRD_SNR);
						vInsertCommand.Fields.Add("USR_ID", OriginCard.USR_ID);
						vInsertCommand.Fields.Add("CI_ID", OriginCard.Image.CI_ID);
						vInsertCommand.Fields.Add("APP_ISS_ID", vPurseCard.ISS_ID_ORIG);
						vInsertCommand.Fields.Add("APP_ID", vPurseCard.APP_ID_ORIG);
						vInsertCommand.Fields.Add("CIAPP_SEQNBR", vCiAppSeqNbr);
						vInsertCommand.Fields.Add("CAC_SEQNBR", vNewCacSeqNbr);
						vInsertCommand.Fields.Add("ATT_ID", 2);
						// Links the movement to the CreditSeriesAccountMT/DT rows only when they
						// were inserted in this iteration.
						if (vGeraMovimentoCredito)
						{
							vInsertCommand.Fields.Add("CRS_ID", vPurseCard.CRS_ID);
							vInsertCommand.Fields.Add("CSAM_TRANNBR", vCsamTrannbr);
							vInsertCommand.Fields.Add("CSAD_SEQNBR", 1);
						}
						// The sign picks the type and the stored amount is always positive. A
						// VALUE of 250 gives type D and amount 250, and -250 gives type C and
						// amount 250.
						if (vPurseCard.VALUE > 0)
						{
							vInsertCommand.Fields.Add("CAC_TYPE", "D", ItemType.String);
							vInsertCommand.Fields.Add("CAC_TRANVALUE", vPurseCard.VALUE);
						}
						else
						{
							vInsertCommand.Fields.Add("CAC_TYPE", "C", ItemType.String);
							vInsertCommand.Fields.Add("CAC_TRANVALUE", vPurseCard.VALUE * -1);
						}
						vInsertCommand.Fields.Add("CAC_TRANDATE", DateTime.Now, ItemType.Date);
						vInsertCommand.Fields.Add("CAC_STATUS", "C", ItemType.String);
						vInsertCommand.Fields.Add("CAC_PARTFARESEQNBR", 0);
						// With gCT_ID equal to 0 the CAC_KEY5 column is left out of the insert.
						if (gCT_ID != 0)
							vInsertCommand.Fields.Add("CAC_KEY5", gCT_ID - 1);//como é transferencia de cartao para cartao, transferencia tb foi criada entao subtrai-se 1
						vInsertCommand.Execute(vTransaction);
					}
					#endregion

					#region Gera Movimento no Prestador de Recarga Acessória
					if (vPurseCard.VALUE != 0)
					{
						vPkeys = new List<DBItem>();
						vPkeys.Add(new DBItem("PRV_ID", pPrvId, ItemType.Integer));

						// Transaction id for this provider's new detail row. It is stored back
						// into the master row further down.
						decimal tRpam_NxtTranID = Library.DataBase.Max.NextValue("RECHARGEPROVIDERACCOUNTMT", "RPAM_NXTTRANID", vTransaction, vPkeys);

						//Seleciona o saldo do Prestador de Recarga Acessória
						vSelectCommand = new SelectCommand("SELECT RPAM_DEBIT, RPAM_CREDIT, RPAM_SALDO FROM RECHARGEPROVIDERACCOUNTMT WHERE PRV_ID = >>PRV_ID");
						vSelectCommand.Fields.Add("PRV_ID", pPrvId);

						// The provider's running totals are read here, changed in memory, and
						// written back in one update.
						DataRow row = vSelectCommand.ReturnDataRow(vTransaction);

						decimal tRpam_Debit = Convert.ToDecimal(row["RPAM_DEBIT"]);
						decimal tRpam_Credit = Convert.ToDecimal(row["RPAM_CREDIT"]);
						decimal tRpam_Saldo = Convert.ToDecimal(row["RPAM_SALDO"]);

						vInsertCommand = new InsertCommand("RECHARGEPROVIDERACCOUNTDT");
						vInsertCommand.Fields.Add("PRV_ID", pPrvId);
						vInsertCommand.Fields.Add("RPAD_TRANID", tRpam_NxtTranID);

						// The provider side uses the opposite letter to the card side and divides
						// by 100. A VALUE of 1250 gives C with 12.5 added to the credit total. A
						// VALUE of -300 gives D with 3 added to the debit total.
						if (vPurseCard.VALUE > 0)
						{
							vInsertCommand.Fields.Add("RPAD_DC", "C", ItemType.String);
							vInsertCommand.Fields.Add("RPAD_AMOUNT", vPurseCard.VALUE / 100);

							tRpam_Credit += (vPurseCard.VALUE / 100);
						}
						else
						{
							vInsertCommand.Fields.Add("RPAD_DC", "D", ItemType.String);
							vInsertCommand.Fields.Add("RPAD_AMOUNT", (vPurseCard.VALUE / 100) * -1);

							tRpam_Debit += (vPurseCard.VALUE / 100) * -1;
						}

						// The balance is recomputed from both totals rather than adjusted by the
						// movement. For example, a credit of 100 and a debit of 40 give 60.
						tRpam_Saldo = tRpam_Credit - tRpam_Debit;

						vInsertCommand.Fields.Add("RPAD_DATE", DateTime.Now, ItemType.Date);
						vInsertCommand.Fields.Add("RPAD_REGDATE", DateTime.Now, ItemType.Date);
						vInsertCommand.Fields.Add("RPAD_REGUSER", pRegUser, ItemType.String);
						vInsertCommand.Execute(vTransaction);

						//Update RECHARGEPROVIDERACOUNTMT
						vUpdateCommand1 = new UpdateCommand("RECHARGEPROVIDERACCOUNTMT");
						vUpdateCommand1.Fields.Add("RPAM_CREDIT", tRpam_Credit);
						vUpdateCommand1.Fields.Add("RPAM_DEBIT", tRpam_Debit);
						vUpdateCommand1.Fields.Add("RPAM_SALDO", tRpam_Saldo);
						vUpdateCommand1.Fields.Add("RPAM_NXTTRANID", tRpam_NxtTranID);
						vUpdateCommand1.Condition = " WHERE PRV_ID = >>PRV_ID";
						vUpdateCommand1.Conditions.Add("PRV_ID", pPrvId);
						vUpdateCommand1.Execute(vTransaction);

						//Grava o Pagamento do Prestador de Recarga Acessória
						InsertCommand vInsertCommand2 = new InsertCommand("RECHARGEPROVIDERPAYMENTDETAILS");
						vInsertCommand2.Fields.Add("PRV_ID", pPrvId);
						vInsertCommand2.Fields.Add("RPAD_TRANID", tRpam_NxtTranID);
						vInsertCommand2.Fields.Add("PM_CODE", 4);
						vInsertCommand2.Fields.Add("PD_CODE", 2);
						vInsertCommand2.Fields.Add("RPPD_DATA", "TRANSFERENCIA", ItemType.String);
						vInsertCommand2.Execute(vTransaction);
					}
					#endregion

					// Runs once per purse card for the same pCtId, so the effect date and user
					// from the last iteration are the ones that remain. If the list is empty, the
					// row is never touched.
					vUpdateCommand2 = new UpdateCommand("CREDITTRANSFER");
					vUpdateCommand2.Fields.Add("CTS_CODE", "S", ItemType.String);
					vUpdateCommand2.Fields.Add("CT_EFFECTDATE", DateTime.Now, ItemType.Date);
					vUpdateCommand2.Fields.Add("CT_REGUSER", pRegUser, ItemType.String);
					vUpdateCommand2.Condition = "WHERE CT_ID = >>CT_ID";
					vUpdateCommand2.Conditions.Add("CT_ID", pCtId);
					vUpdateCommand2.Execute(vTransaction);
				}

				// Reached only after every purse card has been processed without an exception.
				vTransaction.Commit();
			}
			catch (Exception ex)
			{
				// Rolls back before rethrowing. The original exception is kept as the inner
				// exception of the wrapper.
				vTransaction.Rollback();

				throw new Exception("Erro ao efetuar a inserção dos dados de transferencia de um cartão", ex);
			}
		}

		/// <summary>
		/// Passes -1 for each of the four further parameters of the six-argument overload.
		/// </summary>
		public void PopulePurseCards(Card card, CreditTransferType pCreditTransferType)
		{
			PopulePurseCards(card, pCreditTransferType, -1, -1, -1, -1);
		}
	}
}

/*
 * Holds the Card database operations: refreshing a card's update flags and attendant links,
 * building and splitting the printed card number with its check digit, counting or listing related
 * rows (orders, recharges, waiting cards, other designs, credit transfers), and moving a recharge
 * registration onto a card. A card is identified throughout by the triple ISS_ID, CD_ID and
 * CRD_SNR, which each command binds by name next to the user, image or application keys it also
 * needs. Update writes through a transaction supplied by the caller, and UpdateValidityCardApp
 * opens and commits its own. The other queries shown here each hand a fresh database from
 * DataBase.Instance.CreateDatabase() to their command, so their writes are not grouped with one
 * another.
 */
using System;
using System.Data;
using System.Resources;

using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.IO;

using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Globalization;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.Math;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Implementa a Class Card
	/// </summary>
	/// <remarks>
	/// Class to manipulate Cards
	/// </remarks>
	public partial class Card : Library.Base.Object {
        /// <summary>
        /// Function that updates Card information on DB
        /// </summary>
        /// <param name="pTransaction">Transaction to use on queries</param>
        /// <param name="pUSR_ID">User Identifier</param>
        /// <param name="pHCUSR_ID">User Attendant Identifier</param>
        /// <date>09/01/2008</date>
        public bool Update(Transaction pTransaction, decimal pUSR_ID, decimal pHCUSR_ID, CardStatusType pCardStatus) {
            // Starts false, so a failed guard or a caught exception both give false; it turns true
            // only once every write has been issued.
            bool sRetVal = false;
            UpdateCommand sUpdateCmd;
            String sWhere = String.Empty;

            try
            {
                // With no user, no applications, or a card that is Disabled or InHotlist, nothing
                // is written and the method returns false.
                if (pUSR_ID > 0 &&
                    this.CardApplications.Length > 0 &&
                    !this.Status.Equals(StatusType.Disabled) &&
                    !this.Status.Equals(StatusType.InHotlist)) {

                    // Only an Enabled status flags the CARDS row itself; for any other status only
                    // the application link rows below can change.
                    if(pCardStatus == CardStatusType.Enabled) { 
                        sUpdateCmd = new UpdateCommand(CardTd.TableName);
                        sUpdateCmd.Fields.Add(CardTd._CRD_UPDATESTATUS.Name, "U");

                        // The placeholder name equals the column name, so a column N becomes "N =
                        // >>N" and is bound by the Conditions entry added under that same name.
                        sWhere = "WHERE {0} = >>{0} AND {1} = >>{1} AND {2} = >>{2}";
                        sUpdateCmd.Condition = String.Format(sWhere, CardTd._ISS_ID.Name, CardTd._CD_ID.Name, CardTd._CRD_SNR.Name);
                        sUpdateCmd.Conditions.Add(CardTd._ISS_ID.Name, this.issuer.ISS_ID);
                        sUpdateCmd.Conditions.Add(CardTd._CD_ID.Name, design.CD_ID);
                        sUpdateCmd.Conditions.Add(CardTd._CRD_SNR.Name, CRD_SNR);
                        // Runs inside pTransaction; nothing is committed here, so the caller
                        // decides whether these writes persist.
                        sUpdateCmd.Execute(pTransaction);
                    }
                   
                    //Update all users card applications changed
                    foreach (CardApplication x in CardApplications) {
                        //Update the users attendant id
                        if (Application.IsAttendant(x.APP_ID, x.ISS_ID)) { 
                            // Attendant applications take the new attendant and are forced to
                            // UPDATED, so they are always rewritten even if nothing else changed.
                            x.HCUSR_ID = pHCUSR_ID;
                            x.UPDATED = true;
                        }

                        // Applications that are neither attendant nor already UPDATED are skipped;
                        // the flag is not cleared after the write, so it stays true on the object.
                        if (x.UPDATED) { 
                            sUpdateCmd = new UpdateCommand(CardImagesXApplicationsTd.TableName);
                            sUpdateCmd.Fields.Add(CardImagesXApplicationsTd._HCUSR_ID.Name, x.HCUSR_ID);

                            sWhere = "WHERE {0} = >>{0} AND {1} = >>{1} AND {2} = >>{2} AND {3} = >>{3}";
                            sUpdateCmd.Condition = String.Format(sWhere, CardImagesXApplicationsTd._USR_ID.Name, 
                                                                            CardImagesXApplicationsTd._CI_ID.Name,
                                                                            CardImagesXApplicationsTd._ISS_ID.Name,
                                                                            CardImagesXApplicationsTd._APP_ID.Name);
                            sUpdateCmd.Conditions.Add(CardImagesXApplicationsTd._USR_ID.Name, pUSR_ID);
                            // The image key ties the link row to this card's image as well as to
                            // the user and application.
                            sUpdateCmd.Conditions.Add(CardImagesXApplicationsTd._CI_ID.Name, Image.CI_ID);
                            sUpdateCmd.Conditions.Add(CardImagesXApplicationsTd._ISS_ID.Name, x.ISS_ID);
                            sUpdateCmd.Conditions.Add(CardImagesXApplicationsTd._APP_ID.Name, x.APP_ID);
                            sUpdateCmd.Execute(pTransaction);

                            // A second table keyed by the card triple; which single field it sets
                            // depends on pCardStatus, as the comment below explains.
                            sUpdateCmd = new UpdateCommand(CardsXUsersXApplicationsTd.TableName);

                            //If it's a credit attribution, updates the update status, because only the image's validity has changed, else only the attendant is updated
                            if (pCardStatus == CardStatusType.Enabled) { 
                                sUpdateCmd.Fields.Add(CardsXUsersXApplicationsTd._CRDUSRAPP_UPDATESTATUS.Name, "U");
                            }
                            else { 
                                sUpdateCmd.Fields.Add(CardsXUsersXApplicationsTd._HCUSR_ID.Name, x.HCUSR_ID); 
                            }

                            // Six keys: the card triple, the user, the image and the application,
                            // so each statement touches at most the row for one application.
                            sWhere = "WHERE {0} = >>{0} AND {1} = >>{1} AND {2} = >>{2} AND {3} = >>{3} AND {4} = >>{4} AND {5} = >>{5}";
                            sUpdateCmd.Condition = String.Format(sWhere, CardsXUsersXApplicationsTd._ISS_ID.Name,
                                                                             CardsXUsersXApplicationsTd._CD_ID.Name,
                                                                             CardsXUsersXApplicationsTd._CRD_SNR.Name,
                                                                             CardsXUsersXApplicationsTd._USR_ID.Name,
                                                                             CardsXUsersXApplicationsTd._CI_ID.Name,
                                                                             CardsXUsersXApplicationsTd._APP_ID.Name);
                            sUpdateCmd.Conditions.Add(CardsXUsersXApplicationsTd._ISS_ID.Name, x.ISS_ID);
                            sUpdateCmd.Conditions.Add(CardsXUsersXApplicationsTd._CD_ID.Name, design.CD_ID);
                            sUpdateCmd.Conditions.Add(CardsXUsersXApplicationsTd._CRD_SNR.Name, CRD_SNR);
                            sUpdateCmd.Conditions.Add(CardsXUsersXApplicationsTd._USR_ID.Name, pUSR_ID);
                            sUpdateCmd.Conditions.Add(CardsXUsersXApplicationsTd._CI_ID.Name, image.CI_ID);
                            sUpdateCmd.Conditions.Add(CardsXUsersXApplicationsTd._APP_ID.Name, x.APP_ID);
                            sUpdateCmd.Execute(pTransaction);
                        }
                    }

                    // Reached only if every Execute above returned without throwing.
                    sRetVal = true;
                }
            } catch (Exception) {
                // Any exception from any step is swallowed here; statements already issued remain
                // in pTransaction for the caller to commit or roll back.
                sRetVal = false;
            }

            return sRetVal;
        }

        /// <summary>
        /// Formats passed Card Attributes with issuer, design and load numbers + correspondent check digit
        /// </summary>
        /// <param name="ISS_ID">Issuer attribute</param>
        /// <param name="CD_ID">Design attribute</param>
        /// <param name="CRD_SNR">Load attribute</param>
        /// <returns></returns>
        /// <date>08/11/2007</date>
        public static string FormatCard(decimal ISS_ID, decimal CD_ID, decimal CRD_SNR, decimal pUSR_ID)
        {
            string sCard = string.Empty;
            // Builds the plain card number first; the user id only decorates it.
            sCard = FormatCard(ISS_ID, CD_ID, CRD_SNR);
            // When the parameter is "1" the user id is put in front, e.g. user 77 and card
            // 01.02.00000345-d give "77 (01.02.00000345-d)"; any other value leaves the plain
            // number.
            if (SystemParameters.FORMATCARDWITHUSERID == "1")
                sCard = string.Format("{0} ({1})", pUSR_ID.ToString(), sCard);

            return sCard;
        }

        /// <summary>
        /// Formats passed Card Attributes with issuer, design and load numbers + correspondent check digit
        /// </summary>
        /// <param name="ISS_ID">Issuer attribute</param>
        /// <param name="CD_ID">Design attribute</param>
        /// <param name="CRD_SNR">Load attribute</param>
        /// <returns></returns>
        /// <date>08/11/2007</date>
        public static string FormatCard(decimal ISS_ID, decimal CD_ID, decimal CRD_SNR) {
            // The check digit is computed by Module11.Execute over "947" followed by the
            // zero-padded parts; for ISS_ID 1, CD_ID 2 and CRD_SNR 345 the input is
            // "947010200000345".
            int sCheckDigit = Module11.Execute(string.Format("947{0:00}{1:00}{2:00000000}", ISS_ID, CD_ID, CRD_SNR));
            // Gives a fixed layout, e.g. "01.02.00000345-d": issuer at 0-1, design at 3-4, serial
            // at 6-13 and the digit after the dash, which the parsing overload relies on.
            return string.Format("{0:00}.{1:00}.{2:00000000}-{3:0}", ISS_ID, CD_ID, CRD_SNR, sCheckDigit);
        }

        /// <summary>
        /// Decomposes the passed string in the card attributes issuer, design and load numbers
        /// </summary>
        /// <param name="pCard">String containning all card attributes</param>
        /// <param name="pISS_ID">Issuer attribute</param>
        /// <param name="pCD_ID">Design attribute</param>
        /// <param name="pCRD_SNR">Load attribute</param>
        /// <date>08/11/2007</date>
        public static void FormatCard(string pCard, out decimal pISS_ID, out decimal pCD_ID, out decimal pCRD_SNR) {
            // Reads fixed positions of the layout built above, so it holds only while ISS_ID and
            // CD_ID stay below 100 and CRD_SNR below 100000000; the check digit is neither read
            // nor verified.
            pISS_ID = Convert.ToDecimal(pCard.Substring(0, 2));
            pCD_ID = Convert.ToDecimal(pCard.Substring(3, 2));
            pCRD_SNR = Convert.ToDecimal(pCard.Substring(6, 8));
        }

        // verifica se existem pedidos para o cartão
        public static bool haveOrderToCard(Card card)
        {
            // Counts matching rows for the card triple on its own database connection.
            SelectCommand cmd_order = new SelectCommand(QUERYCOUNTCARDSROD);
            cmd_order.Fields.Add("ISS_ID", card.issuer.ISS_ID, ItemType.Number);
            cmd_order.Fields.Add("CD_ID", card.design.CD_ID, ItemType.Number);
            cmd_order.Fields.Add("CRD_SNR", card.CRD_SNR, ItemType.Number);
            int count = Convert.ToInt32(cmd_order.ReturnScalar(DataBase.Instance.CreateDatabase()));
            // Any non-zero count means at least one order exists for the card.
            if (count != 0) return true;
            
            return false;
        }  

        public static void updateCardRechargeInfo(Card card, RechargeInfo new_ri, string REGUSER, decimal old_ri_id)
        {
            // The card's last recharge registry is closed first, before its users are detached
            // below.
            Cardsxrechargeinfo.UpdateLastRegistry(card.issuer.ISS_ID, card.design.CD_ID, card.CRD_SNR);

            // pega usuario cujo o cartão é de recarga individualizada
            SelectCommand cmd_rec_users = new SelectCommand(QUERYUSERSCARDS);
            // The query returns the users linked to this card, one row per user, each read back by
            // its usr_id column.
            cmd_rec_users.Fields.Add("ISS_ID", card.issuer.ISS_ID, ItemType.Number);
            cmd_rec_users.Fields.Add("CD_ID", card.design.CD_ID, ItemType.Number);
            cmd_rec_users.Fields.Add("CRD_SNR", card.CRD_SNR, ItemType.Number);
            // Each command in this method runs on its own connection, so if a later step throws,
            // the earlier ones stay applied.
            DataTable dt_recharge = cmd_rec_users.ReturnData(DataBase.Instance.CreateDatabase());
            
            
            // With no linked users the loop is skipped and the method goes straight to the card
            // registry updates.
            if (dt_recharge.Rows.Count > 0)
            {
                foreach (DataRow row in dt_recharge.Rows)
                {
                    // Without a previous registration id the plain detach branch is used for every
                    // user.
                    if (old_ri_id != 0)
                    {
                        // The old RechargeInfo is loaded again for each row; when it is temporary,
                        // the user's recharge info is also set to status "I".
                        if (new RechargeInfo(old_ri_id).isTemp())
                        {
                            // atualiza recarga individualizada do usuario
                            UpdateCommand cmd_rec_user = new UpdateCommand("RECHARGEINFO");
                            // Nulling USR_ID, UT_ID and USRUT_SEQNBR unlinks the user's recharge
                            // info, while RI_REGUSER and RI_REGDATE record who did it and when.
                            cmd_rec_user.Fields.Add("USR_ID", null, ItemType.Integer);
                            cmd_rec_user.Fields.Add("UT_ID", null, ItemType.Integer);
                            cmd_rec_user.Fields.Add("USRUT_SEQNBR", null, ItemType.Integer);
                            cmd_rec_user.Fields.Add("RI_REGUSER", REGUSER, ItemType.Text);
                            cmd_rec_user.Fields.Add("RI_REGDATE", DateTime.Now, ItemType.Date);
                            cmd_rec_user.Fields.Add("RI_STATUS", "I", ItemType.Text);
                            // Applies to every RECHARGEINFO row of the user taken from the current
                            // row.
                            cmd_rec_user.Condition = "  WHERE USR_ID = <<USR_ID ";
                            cmd_rec_user.Conditions.Add("USR_ID", Convert.ToDecimal(row["usr_id"].ToString()), ItemType.Number);
                            cmd_rec_user.Execute(DataBase.Instance.CreateDatabase());


                        }
                        else
                        {
                            // atualiza recarga individualizada do usuario
                            UpdateCommand cmd_rec_user = new UpdateCommand("RECHARGEINFO");
                            // Same detach as above, but RI_STATUS is left unchanged because the
                            // old registration is not temporary.
                            cmd_rec_user.Fields.Add("USR_ID", null, ItemType.Integer);
                            cmd_rec_user.Fields.Add("UT_ID", null, ItemType.Integer);
                            cmd_rec_user.Fields.Add("USRUT_SEQNBR", null, ItemType.Integer);
                            cmd_rec_user.Fields.Add("RI_REGUSER", REGUSER, ItemType.Text);
                            cmd_rec_user.Fields.Add("RI_REGDATE", DateTime.Now, ItemType.Date);
                            cmd_rec_user.Condition = "  WHERE USR_ID = <<USR_ID ";
                            cmd_rec_user.Conditions.Add("USR_ID", Convert.ToDecimal(row["usr_id"].ToString()), ItemType.Number);
                            cmd_rec_user.Execute(DataBase.Instance.CreateDatabase());
                        }
                    }
                    else
                    {
                        // atualiza recarga individualizada do usuario
                        UpdateCommand cmd_rec_user = new UpdateCommand("RECHARGEINFO");
                        // Same detach with no status change, used when no previous registration id
                        // was passed.
                        cmd_rec_user.Fields.Add("USR_ID", null, ItemType.Integer);
                        cmd_rec_user.Fields.Add("UT_ID", null, ItemType.Integer);
                        cmd_rec_user.Fields.Add("USRUT_SEQNBR", null, ItemType.Integer);
                        cmd_rec_user.Fields.Add("RI_REGUSER", REGUSER, ItemType.Text);
                        cmd_rec_user.Fields.Add("RI_REGDATE", DateTime.Now, ItemType.Date);
                        cmd_rec_user.Condition = "  WHERE USR_ID = <<USR_ID ";
                        cmd_rec_user.Conditions.Add("USR_ID", Convert.ToDecimal(row["usr_id"].ToString()), ItemType.Number);
                        cmd_rec_user.Execute(DataBase.Instance.CreateDatabase());
                    }
                }
            }

            // atualiza a data de término do registro por usuário no cartão
            UpdateCommand upd_cri = null;
            // If new_ri already points at a card, that card's period is ended first, using the old
            // card's keys before Card is reassigned below.
            if (new_ri.Card != null)
            {
                upd_cri = new UpdateCommand("CARDSXRECHARGEINFO");
                upd_cri.Fields.Add("CRI_DT_END", DateTime.Now, ItemType.Date);
                upd_cri.Condition = " WHERE RI_ID = <<RI_ID AND CRD_SNR = <<CRD_SNR AND CD_ID = <<CD_ID AND ISS_ID = <<ISS_ID";
                upd_cri.Conditions.Add("RI_ID", new_ri.RI_ID, ItemType.Number);
                upd_cri.Conditions.Add("CRD_SNR", new_ri.Card.CRD_SNR, ItemType.Number);
                upd_cri.Conditions.Add("CD_ID", new_ri.Card.design.CD_ID, ItemType.Number);
                upd_cri.Conditions.Add("ISS_ID", new_ri.Card.issuer.ISS_ID, ItemType.Number);
                upd_cri.Execute(DataBase.Instance.CreateDatabase());
            }

            // atualiza o novo tipo de recarga do cartão
            new_ri.Card = card;

            // atualiza a ordem de recarga
            upd_cri = new UpdateCommand("RECHARGEORDERDT");
            // Pending orders for new_ri are moved to this card by rewriting their card triple.
            upd_cri.Fields.Add("ISS_ID", card.issuer.ISS_ID, ItemType.Number);
            upd_cri.Fields.Add("CD_ID", card.design.CD_ID, ItemType.Number);
            upd_cri.Fields.Add("CRD_SNR", card.CRD_SNR, ItemType.Number);
            // Only orders with ROD_STATUS '0' are moved; orders in other statuses keep their card.
            upd_cri.Condition = " WHERE RI_ID = <<RI_ID AND ROD_STATUS = '0' ";
            upd_cri.Conditions.Add("RI_ID", new_ri.RI_ID);
            upd_cri.Execute(DataBase.Instance.CreateDatabase());

            // Persists new_ri after its Card was set to the new card.
            new_ri.Update(REGUSER, true);

            // registra o novo registro do cartão
            Cardsxrechargeinfo cri = new Cardsxrechargeinfo();
            // Opens a new registration period for the card, matching the end date written above
            // for the previous card.
            cri.CRI_DT_BEGIN = DateTime.Now;
            cri.CRI_REGDATE = DateTime.Now;
            cri.CRI_REGUSER = REGUSER;
            cri.ISS_ID = card.issuer.ISS_ID;
            cri.CD_ID = card.design.CD_ID;
            cri.CRD_SNR = card.CRD_SNR;
            cri.RI_ID = new_ri.RI_ID;
            // Inserts the new card and recharge-info link row.
            cri.Add();
        }

        // Pega os dados do usuario de acordo com o Cartão, RechargeInfo e Aplicacao
        public DataTable GetUserCard(RechargeInfo pRechargeInfo, Card pCard, Application pApplication)
        {
            SelectCommand cmd_select;
            // Works only from the parameters, not from this instance, binding the recharge user,
            // the application and the card triple.
            cmd_select = new SelectCommand(QUERYSELECTCARDSXUSERSXAPPLICATIONS);
            cmd_select.Fields.Add("USR_ID", pRechargeInfo.USR_ID, ItemType.Number);
            cmd_select.Fields.Add("APP_ID", pApplication.APP_ID, ItemType.Number);
            cmd_select.Fields.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Number);
            cmd_select.Fields.Add("CD_ID", pCard.Design.CD_ID, ItemType.Number);
            cmd_select.Fields.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Number);
            // The select runs on its own database connection, without a transaction.
            return cmd_select.ReturnData(DataBase.Instance.CreateDatabase());
        }

        // verifica se o cartão possui recarga
        public static bool haveRechargeToCard(decimal ISS_ID, decimal CD_ID, decimal CRD_SNR)
        {
            // True when the QUERYCARDACCOUNT count for the card triple is above zero.
            SelectCommand cmd_recharge = new SelectCommand(QUERYCARDACCOUNT);            
            cmd_recharge.Fields.Add("CD_ID", CD_ID, ItemType.Number);
            cmd_recharge.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
            cmd_recharge.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Number);
            int count = Convert.ToInt32(cmd_recharge.ReturnScalar(DataBase.Instance.CreateDatabase()));
            if (count > 0) return true;
            return false;
        }

        // verifica se o cartão possui recarga a ser recebida
        public static bool havePendingRechargeToCard(decimal ISS_ID, decimal CD_ID, decimal CRD_SNR)
        {
            // Keeps only account rows with CAC_STATUS R or O and ATT_ID 3; the scalar result is
            // converted to int and any value above zero gives true.
            string query = "SELECT * \r\n                                                    FROM CARDACCOUNT \r\n                                                   WHERE CD_ID = >>CD_ID \r\n                                                     AND ISS_ID = >>ISS_ID \r\n                                                     AND CRD_SNR = >>CRD_SNR AND CAC_STATUS IN ('R', 'O') AND ATT_ID = 3";

            SelectCommand cmd_pending_recharge = new SelectCommand(query);
            cmd_pending_recharge.Fields.Add("CD_ID", CD_ID, ItemType.Number);
            cmd_pending_recharge.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
            cmd_pending_recharge.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Number);
            int count = Convert.ToInt32(cmd_pending_recharge.ReturnScalar(DataBase.Instance.CreateDatabase()));
            if (count > 0) return true;
            return false;
        }

        // verifica se existe algum cartão aguardando no sistema
        public static DataTable haveWaitingToCard(decimal USR_ID, decimal CD_ID)
        {
            bool is_spark = false;
            SelectCommand cmd_waiting_card = null;
            // The CARDTYPESYSTEM setting under VTWEB chooses the query; only the value "CTSPARK"
            // selects the spark variant.
            if (Settings.ReturnSPValue("CARDTYPESYSTEM", "VTWEB") == "CTSPARK")
            {
                is_spark = true;
                cmd_waiting_card = new SelectCommand(QUERYWAITINGCARDSPARK);
            }
            else
                cmd_waiting_card = new SelectCommand(QUERYWAITINGCARD);

            cmd_waiting_card.Fields.Add("USR_ID", USR_ID, ItemType.Number);
            // The spark query is bound by user only, so CD_ID is ignored in that mode.
            if (!is_spark)
                cmd_waiting_card.Fields.Add("CD_ID", CD_ID, ItemType.Number);
            // Returns the rows themselves rather than a flag; callers test the row count.
            return cmd_waiting_card.ReturnData(DataBase.Instance.CreateDatabase());
        }

        // verifica se o usuário possui cartão de outro design
        public static bool haveOtherCDID(decimal USR_ID, decimal CD_ID)
        {
            // True when QUERYOTHERCDID counts more than zero rows for the user and design.
            SelectCommand cmd_waiting_card = new SelectCommand(QUERYOTHERCDID);
            cmd_waiting_card.Fields.Add("CD_ID", CD_ID, ItemType.Number);
            cmd_waiting_card.Fields.Add("USR_ID", USR_ID, ItemType.Number);
            int count = Convert.ToInt32(cmd_waiting_card.ReturnScalar(DataBase.Instance.CreateDatabase()));
            if (count > 0) return true;
            return false;
        }

        // verifica se o usuário possui cartão de outro design em lista negra
        public static bool haveOtherCDIDINHL(decimal USR_ID, decimal CD_ID)
        {
            // Same test as haveOtherCDID but through QUERYOTHERCDIDINHL.
            SelectCommand cmd_waiting_card = new SelectCommand(QUERYOTHERCDIDINHL);
            cmd_waiting_card.Fields.Add("CD_ID", CD_ID, ItemType.Number);
            cmd_waiting_card.Fields.Add("USR_ID", USR_ID, ItemType.Number);
            int count = Convert.ToInt32(cmd_waiting_card.ReturnScalar(DataBase.Instance.CreateDatabase()));
            if (count > 0) return true;
            return false;
        }

        // verifica se por usuário e design do cartão E RETORNA O ID DA IMAGEM
        public static decimal retCI_ID(decimal USR_ID, decimal CD_ID)
        {
            // The method returns -1 when the query yields DBNull or no row, so callers can test
            // for it.
            decimal CI_ID = -1;
            SelectCommand cmd_waiting_card = new SelectCommand(QUERYRETCDID);
            cmd_waiting_card.Fields.Add("CD_ID", CD_ID, ItemType.Number);
            cmd_waiting_card.Fields.Add("USR_ID", USR_ID, ItemType.Number);
            object oCI_ID = cmd_waiting_card.ReturnScalar(DataBase.Instance.CreateDatabase());
            if(oCI_ID != null && oCI_ID != System.DBNull.Value) CI_ID = Convert.ToDecimal(oCI_ID);
            return CI_ID;
        }

        public static void UpdateCI_HLSID(decimal USR_ID, decimal CD_ID, decimal CI_ID) {
            // Writes the given CI_ID into CI_HLSID on every CARDIMAGES row of the user for that
            // design, on its own connection.
            UpdateCommand cmd_waiting_card = new UpdateCommand("CARDIMAGES");
            cmd_waiting_card.Fields.Add("CI_HLSID", CI_ID);
            cmd_waiting_card.Condition = " WHERE USR_ID = <<USR_ID AND CD_ID = <<CD_ID ";
            cmd_waiting_card.Conditions.Add("USR_ID", USR_ID);
            cmd_waiting_card.Conditions.Add("CD_ID", CD_ID);
            cmd_waiting_card.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Atualiza dados da validade da aplicação de bilhetagem eletrônica
        /// </summary>
        /// <param name="APP_ID">ID da aplicação do usuário</param>
        /// <param name="dtValidity">Validade da aplicação</param>
        /// <date>24/05/2011</date>
        public void UpdateValidityCardApp(decimal APP_ID, DateTime dtValidity)
        {
            // All three updates share this transaction, so the validity change and both update
            // flags are applied together or not at all.
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // Flags every application row of the card, not only APP_ID, together with the card
                // row below.
                UpdateCommand cmd_update = new UpdateCommand("CARDSXUSERSXAPPLICATIONS");
                cmd_update.Fields.Add("CRDUSRAPP_UPDATESTATUS", "U", ItemType.Text);
                cmd_update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                cmd_update.Conditions.Add("ISS_ID", issuer.ISS_ID, ItemType.Number);
                cmd_update.Conditions.Add("CD_ID", design.CD_ID, ItemType.Number);
                cmd_update.Conditions.Add("CRD_SNR", CRD_SNR, ItemType.Number);
                cmd_update.Execute(transaction);

                cmd_update = new UpdateCommand("CARDS");
                cmd_update.Fields.Add("CRD_UPDATESTATUS", "U", ItemType.Text);
                cmd_update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                cmd_update.Conditions.Add("ISS_ID", issuer.ISS_ID, ItemType.Number);
                cmd_update.Conditions.Add("CD_ID", design.CD_ID, ItemType.Number);
                cmd_update.Conditions.Add("CRD_SNR", CRD_SNR, ItemType.Number);
                cmd_update.Execute(transaction);

                cmd_update = new UpdateCommand("CARDIMAGESXAPPLICATIONS");
                // Only the given application's end date on this card's image is changed.
                cmd_update.Fields.Add("CIAPP_VALENDDATE", dtValidity, ItemType.Date);
                cmd_update.Condition = " WHERE USR_ID = <<USR_ID AND CI_ID = <<CI_ID AND APP_ID = <<APP_ID ";
                cmd_update.Conditions.Add("USR_ID", USR_ID, ItemType.Number);
                cmd_update.Conditions.Add("CI_ID", Image.CI_ID, ItemType.Number);
                cmd_update.Conditions.Add("APP_ID", APP_ID, ItemType.Number);
                cmd_update.Execute(transaction);

                // Committed only after all three updates succeed.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back the partial work, then rethrows the failure wrapped in a
                // CYREVIAException that keeps the original as the inner exception.
                transaction.Rollback();
                throw new CYREVIAException("Erro ao atualizar os dados da aplicação do cartão", ex);
            }
        }

        /// <summary>
        /// pega a tabela correspondente ao tipo de cartão
        /// </summary>
        /// <param name="cardType">Card Type with dataBase table</param>
        /// <date>12/12/2008</date>
        static public string ReturnTableName(InsertCardType cardType)
        {
            // Any card type not matched below returns this empty string.
            string table = string.Empty;
            if (cardType == InsertCardType.Elders)
            {
                table = "ELDERLIES";
            }
            else if (cardType == InsertCardType.Handicapped)
            {
                table = "HANDICAPPED";
            }
            else if (cardType == InsertCardType.RechargeInfo)
            {
                table = "RECHARGEINFO";
            }
            else if (cardType == InsertCardType.Professor || cardType == InsertCardType.Student)
            {
                // Professor and Student share the same table.
                table = "STUDENTS";
            }
            else if (cardType == InsertCardType.Personnel)
            {
                table = "PERSONNEL";
            }
            else if (cardType == InsertCardType.SystemUser)
            {
                table = "SYSTEMUSERS";
            }
            return table;
        }

        public static bool VerifyCardTransfer(decimal pUSR_ID, decimal pCI_ID)
        {
            // Counts credit transfers whose origin is this user and image.
            SelectCommand cmd_count = new SelectCommand("SELECT COUNT(1) FROM CREDITTRANSFER WHERE USR_ID_ORIG = >>USR_ID_ORIG AND CI_ID_ORIG = >>CI_ID_ORIG");
            cmd_count.Fields.Add("USR_ID_ORIG", pUSR_ID);
            cmd_count.Fields.Add("CI_ID_ORIG", pCI_ID);
            object count = cmd_count.ReturnScalar(DataBase.Instance.CreateDatabase());
            // A zero count gives false; any other count gives true.
            if (Convert.ToDecimal(count) == 0) return false;
            return true;
        }

        public static DataRow VerifyCreditTransfer(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
        {
            // Returns the single row found by CONST_VerifyCreditTransfer for the user and card
            // triple.
            SelectCommand Cmd = new SelectCommand(CONST_VerifyCreditTransfer);
            Cmd.Fields.Add("USR_ID", pUSR_ID, ItemType.Number);
            Cmd.Fields.Add("ISS_ID", pISS_ID, ItemType.Number);
            Cmd.Fields.Add("CD_ID", pCD_ID, ItemType.Number);
            Cmd.Fields.Add("CRD_SNR", pCRD_SNR, ItemType.Number);

            return Cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
        }
    }
}

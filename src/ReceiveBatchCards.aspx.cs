/*
 * Receives and registers card batches. Page_Load fills the transport and delivery-location
 * drop-downs once. The search button and pagers fill the batch grid through
 * Interface_LoadBatchList. A batch row's ListCards command fills the card grid through
 * Interface_LoadCardList, which keeps the batch id in ViewState so PopulateSource can page it
 * later. Batch actions read a pipe-separated __EVENTARGUMENT string and call ReceiveCardBatch or
 * RegisterCardBatch once or per listed id, while single and returned cards go through
 * User.ReceiveCard. Each handler reports its outcome through MasterPage.JavaScriptAlert and
 * catches exceptions into that alert.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using static CYREVIA.Framework.DataBase.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjects;
using CYREVIA.Mercury.Library.Class;
using Provider = CYREVIA.Mercury.DataObjects.Provider;
using Card = CYREVIA.Mercury.Library.Class.Card;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using System.Data;

public partial class Seltefen_Admin_CardGenerate_ReceiveBatchCards : BaseSeltefenPage, IPaging
{
    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        HasMaskedInput = true;
        HasGrid = true;
        HasMaskedInput = true;
        LoadHeader();

        // The drop-downs are bound only on the first request; rebinding them on postbacks would
        // reset the user's selection.
        if (!Page.IsPostBack)
        {
            this.ddlTransId.DataSource = TransportDelivery.List(LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlTransId.DataValueField = "TPD_ID";
            this.ddlTransId.DataTextField = "TPD_DESC";
            this.ddlTransId.DataBind();

            this.ddlFilterDeliveryLocal.DataSource = Provider.ListProviderLocalAt(LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
            this.ddlFilterDeliveryLocal.DataValueField = "PRV_ID";
            this.ddlFilterDeliveryLocal.DataTextField = "PRV_DESC";
            this.ddlFilterDeliveryLocal.DataBind();
            // A blank first entry lets the location filter be left empty, which
            // Interface_LoadBatchList turns into localId 0.
            this.ddlFilterDeliveryLocal.Items.Insert(0, new ListItem("", "", true));
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// A new search starts at page 1 and hides the card grid and its pager, so a card list from an
    /// earlier batch selection is not left beside the new results.
    /// </summary>
    protected void btnSearch_OnClick(object sender, EventArgs e)
    {
        Interface_LoadBatchList(1);
        grvCards.Visible = false;
        Wuc_Paginacao2.Visible = false;
    }

    /// <summary>
    /// Receives a single card from the card grid. CommandArgument is taken as the row index, and
    /// that row's DataKeys supply the issuer, serial, CD and user ids; both date arguments are
    /// DateTime.Now and the delivery location is null. A non-numeric argument or key makes
    /// int.Parse throw, which ends in the error alert.
    /// </summary>
    protected void grvCards_OnRowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            int index = int.Parse(e.CommandArgument.ToString());
            var issId = int.Parse(this.grvCards.DataKeys[index]["ISS_ID"].ToString());
            var crdSnr = int.Parse(this.grvCards.DataKeys[index]["CRD_SNR"].ToString());
            var cdId = int.Parse(this.grvCards.DataKeys[index]["CD_ID"].ToString());
            var usrId = int.Parse(this.grvCards.DataKeys[index]["USR_ID"].ToString());

            //Recebe o cartão localmente
            OperationResult result = CYREVIA.Mercury.DataObjects.DataObjects.User.ReceiveCard(LocalInstance.ConnectionInfo, usrId, cdId, crdSnr, issId, this.SessionUser.Name, DateTime.Now, DateTime.Now, null);
            if (result.IsValid)
            {
                this.MasterPage.JavaScriptAlert("Operação Realizada com sucesso!", BaseMaster.JavaScriptAlertType.Success);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        catch (Exception ex)
        {
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }

    /// <summary>
    /// Only the ListCards command is handled; its argument is the batch id, and the card list opens
    /// at page 1.
    /// </summary>
    protected void grdBatch_OnRowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "ListCards")
        {
            Interface_LoadCardList(1, Convert.ToInt32(e.CommandArgument));
        }
    }

    /// <summary>
    /// Marks one or several batches as received from a pipe-separated string. Field 0 is the batch
    /// id, 1 the delivery location, 2 an optional location suffix, 3 a dash-separated batch id
    /// list, 5 the receive date, 6 an extra location for the single-batch case and 7 dash-separated
    /// extras matched by position to the ids in field 3. Field 4 is not read. A string with fewer
    /// than eight fields makes valuesArray[7] throw, and the catch turns that into an error alert.
    /// </summary>
    private void Interface_ReceiveBatchCard(string pBatchId) {
        try {
            var batchList = pBatchId;

            var valuesArray = batchList.Split('|');
            string deliveryLocal = valuesArray[1];
            string[] cdId = null;
            // Example: fields 1 and 2 of "A" and "B" give "A - B"; an empty field 2 leaves just
            // "A".
            if (!string.IsNullOrEmpty(valuesArray[2])) {
                deliveryLocal += " - " + valuesArray[2];
            }

            string listIds = valuesArray[3];
            string listCardCds = valuesArray[7];
            DateTime receiveDate;

            // With no id list, only the single batch in field 0 is received.
            if (string.IsNullOrEmpty(listIds)) {
                // Only the central-availability location is extended, and only when field 6 is not
                // empty, LOCAL or AMBOS. The test is made on the already combined text, so a
                // non-empty field 2 skips this step.
                if (deliveryLocal == "DISPONÍVEL NA CENTRAL") {
                    string deliveryLocalExtra = valuesArray[6];
                    if (!string.IsNullOrEmpty(deliveryLocalExtra) && deliveryLocalExtra != "LOCAL" && deliveryLocalExtra != "AMBOS") {
                        deliveryLocal += " - " + deliveryLocalExtra;
                    }
                }

                // An empty or unparsable field 5 falls back to the current time; a non-numeric
                // field 0 throws into the catch.
                var result = CYREVIA.Mercury.DataObjects.DataObjects.User.ReceiveCardBatch(LocalInstance.ConnectionInfo, int.Parse(valuesArray[0]),this.SessionUser.Name, deliveryLocal, DateTime.TryParse(valuesArray[5], out receiveDate) ? receiveDate : DateTime.Now);
                if (result.IsValid) {
                    this.MasterPage.JavaScriptAlert("Operação realizada com sucesso.", BaseMaster.JavaScriptAlertType.Success);
                }
                else {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(),BaseMaster.JavaScriptAlertType.Error);
                }
                // Returning here keeps the list branch below from also running.
                return;
            }

            if (!string.IsNullOrEmpty(listIds)) {
                var batchListIds = listIds.Split('-');
                if (!string.IsNullOrEmpty(listCardCds)) {
                    cdId = listCardCds.Split('-');
                }

                // Each id is received in turn with its own location text. The loop stops at the
                // first failed batch and shows its error; calls already made for earlier batches
                // are not undone here.
                foreach (var batch in batchListIds) {
                    var localParam = int.Parse(batch);
                    string localDesc = null;
                    // localDesc restarts from deliveryLocal for each batch, so one batch's extra
                    // never carries over to the next.
                    localDesc = deliveryLocal;
                    if (localDesc == "DISPONÍVEL NA CENTRAL")
                    {
                        string deliveryLocalExtra = null;
                        // A batch's extra is the field-7 entry at the same position. Array.IndexOf
                        // returns the first match, so a repeated id takes the extra of its first
                        // occurrence, and ids beyond the end of field 7 get none. Example: ids
                        // "10-11" with extras "X-LOCAL" append " - X" for 10 and nothing for 11.
                        if (cdId != null && cdId.Length > Array.IndexOf(batchListIds, batch))
                            deliveryLocalExtra = cdId[Array.IndexOf(batchListIds, batch)];
                        if (!string.IsNullOrEmpty(deliveryLocalExtra) && deliveryLocalExtra != "LOCAL" && deliveryLocalExtra != "AMBOS") {
                            localDesc += " - " + deliveryLocalExtra;
                        }
                    }
                    var result = CYREVIA.Mercury.DataObjects.DataObjects.User.ReceiveCardBatch(LocalInstance.ConnectionInfo, localParam, this.SessionUser.Name, localDesc, DateTime.TryParse(valuesArray[5], out receiveDate) ? receiveDate : DateTime.Now);
                    if (!result.IsValid) {
                        this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                        return;
                    }
                }
                // Success is reported only after every listed batch was received without error.
                this.MasterPage.JavaScriptAlert("Operação realizada com sucesso.", BaseMaster.JavaScriptAlertType.Success);
            }
        }
        catch (Exception ex) {
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }

    /// <summary>
    /// Registers one or several batches from a pipe-separated string. Field 0 is the batch id,
    /// fields 1 and 3 are integers passed unchanged to RegisterCardBatch, field 2 is a date and
    /// field 4 an optional dash-separated id list that replaces field 0.
    /// </summary>
    private void Interface_RegisterBatchCard(string pBatchId) {
        try
        {
            var batchList = pBatchId;

            var valuesArray = batchList.Split('|');

            DateTime dates;
            // If field 2 does not parse, TryParse leaves dates at DateTime.MinValue, and that
            // value is still sent.
            DateTime.TryParse(valuesArray[2], out dates);

            string listIds = valuesArray[4];

            // With no id list, only the batch in field 0 is registered, and the method returns
            // before the list branch.
            if (string.IsNullOrEmpty(listIds)) {
                var result = CYREVIA.Mercury.DataObjects.DataObjects.User.RegisterCardBatch(LocalInstance.ConnectionInfo, int.Parse(valuesArray[0]), int.Parse(valuesArray[1]), dates, int.Parse(valuesArray[3]), this.SessionUser.Name);
                if (result.IsValid) {
                    this.MasterPage.JavaScriptAlert("Operação realizada com sucesso.", BaseMaster.JavaScriptAlertType.Success);
                } else {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
                return;
            }

            if (!string.IsNullOrEmpty(listIds)) {
                var batchListIds = listIds.Split('-');
                // Every listed id is registered with the same fields 1, 2 and 3. The loop stops at
                // the first failure, and calls already made are not undone here.
                foreach (var batch in batchListIds)
                {
                    var localParam = int.Parse(batch);
                    var result = CYREVIA.Mercury.DataObjects.DataObjects.User.RegisterCardBatch(LocalInstance.ConnectionInfo, localParam, int.Parse(valuesArray[1]), dates, int.Parse(valuesArray[3]), this.SessionUser.Name);
                    if (!result.IsValid) {
                        this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                        return;
                    }
                }
                // Success is reported only after all listed ids were registered.
                this.MasterPage.JavaScriptAlert("Operação realizada com sucesso.", BaseMaster.JavaScriptAlertType.Success);
            }
        }
        catch (Exception ex) {
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }

    /// <summary>
    /// Loads page pPage of the cards in batch pBatchId, 10 per page, into grvCards, adding a
    /// display column for the formatted card number.
    /// </summary>
    private void Interface_LoadCardList(int pPage, int pBatchId)
    {
        try
        {
            //deixa bacthID na viewstate para passar para o método de paginação
            this.ViewState["BatchId"] = pBatchId;
            //Carrega os registros
            var count = default(int);
            OperationResult result = CYREVIA.Mercury.DataObjects.DataObjects.User.ListCardBatch(LocalInstance.ConnectionInfo, pBatchId, pPage, 10, out count);
            if (result.IsValid)
            {
                var numberofregisters = 0;
                DataTable lst = (DataTable)result.ReturnObject;
                // The column is added to the returned table before binding and is filled row by
                // row from ISS_ID, CD_ID and CRD_SNR through Card.FormatCard.
                lst.Columns.Add("FORMATCARD");

                foreach (DataRow item in lst.Rows)
                {
                    item["FORMATCARD"] = Card.FormatCard(Convert.ToDecimal(item["ISS_ID"]), Convert.ToDecimal(item["CD_ID"]), Convert.ToDecimal(item["CRD_SNR"]));
                }

                this.grvCards.DataSource = lst;
                this.grvCards.DataBind();

                numberofregisters = count;
                // The page count uses integer division plus one: 25 cards give 25 / 10 + 1 = 3
                // pages.
                Wuc_Paginacao2.Paging(new Paging()
                {
                    atualpagenumber = pPage,
                    numberofpages = (numberofregisters / 10) + 1,
                    numberofregisters = numberofregisters,
                    registersperpage = 10,
                    gridName = Wuc_Paginacao2.GridName
                });
                //seta o visible do componente de paginacao conforme haja registros
                Wuc_Paginacao2.Visible = grdBatch.Rows.Count > 0;
                // The card grid becomes visible only after a successful load; the search and
                // batch-action handlers hide it again.
                this.grvCards.Visible = true;
            }
            else
            {
                //caso haja algum erro apresenta a mensagem de erro, e se não for conseguido carregar os registros
                this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        catch (Exception ex)
        {
            //caso haja alguma exception apresenta a mensagem de erro, e se não for conseguido carregar os registros
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }

    /// <summary>
    /// Reads the filter fields and loads page pPage of the matching batches, 20 per page, into
    /// grdBatch. Blank id boxes are sent as 0, blank dates as DateTime.MinValue and a blank
    /// location as 0. Text that does not parse throws and ends in the error alert.
    /// </summary>
    private void Interface_LoadBatchList(int pPage)
    {
        try
        {
            //Carrega os registros
            var count = default(int);

            //ID Final
            var endId = 0;
            if (!string.IsNullOrEmpty(this.txtIdEnd.Text))
                endId = int.Parse(this.txtIdEnd.Text);

            //ID inicial
            var beginId = 0;
            if (!string.IsNullOrEmpty(this.txtIdBeggin.Text))
                beginId = int.Parse(this.txtIdBeggin.Text);

            //Data inicio
            var beginDate = DateTime.MinValue;
            if (!string.IsNullOrEmpty(this.txtDataBegin.Text))
                beginDate = DateTime.Parse(this.txtDataBegin.Text);
            //Data final
            var endDate = DateTime.MinValue;
            if (!string.IsNullOrEmpty(this.txtDataEnd.Text))
                endDate = DateTime.Parse(this.txtDataEnd.Text);

            // The status filter is passed as the selected value string, unconverted.
            var status = this.ddlStatus.SelectedValue;

            var localId = 0;
            if(!string.IsNullOrEmpty(this.ddlFilterDeliveryLocal.Value))
                localId = int.Parse(this.ddlFilterDeliveryLocal.Value);

            OperationResult result = CYREVIA.Mercury.DataObjects.DataObjects.User.FilterReceiveCard(LocalInstance.ConnectionInfo, beginId, endId, beginDate, endDate, status, localId, pPage, 20, out count);
            if (result.IsValid)
            {
                var numberofregisters = 0;

                this.grdBatch.DataSource = result.ReturnObject;
                this.grdBatch.DataBind();
                //Seta valores do componente de paginacao
                numberofregisters = count;
                // Uses the same page formula with 20 per page: 45 batches give 45 / 20 + 1 = 3
                // pages.
                Wuc_Paginacao1.Paging(new Paging()
                {
                    atualpagenumber = pPage,
                    numberofpages = (numberofregisters / 20) + 1,
                    numberofregisters = numberofregisters,
                    registersperpage = 20,
                    gridName = Wuc_Paginacao1.GridName
                });
                //seta o visible do componente de paginacao conforme haja registros
                Wuc_Paginacao1.Visible = grdBatch.Rows.Count > 0;
            }
            else
            {
                //caso haja algum erro apresenta a mensagem de erro, e se não for conseguido carregar os registros
                this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        catch (Exception ex)
        {
            //caso haja alguma exception apresenta a mensagem de erro, e se não for conseguido carregar os registros
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }

    /// <summary>
    /// Paging callback for both pagers. A gridName of "Batch" reloads the batch list at
    /// Wuc_Paginacao1's current page. Any other name reloads the card list at Wuc_Paginacao2's page
    /// for the batch id kept in ViewState. If no card list has been loaded yet, that entry is null,
    /// ToString throws, and the error alert is shown.
    /// </summary>
    public void PopulateSource(Paging paging)
    {
        try
        {
            if (paging.gridName == "Batch")
                Interface_LoadBatchList(Wuc_Paginacao1.atualpage);
            else
                Interface_LoadCardList(Wuc_Paginacao2.atualpage, int.Parse(this.ViewState["BatchId"].ToString()));
        }
        catch (Exception ex)
        {
            //caso haja alguma exception apresenta a mensagem de erro, e se não for conseguido carregar os registros
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }

    /// <summary>
    /// Receives the batches described by the posted __EVENTARGUMENT, then reloads the batch list at
    /// page 1 and hides the card grid and its pager. The reload runs whether or not receiving
    /// succeeded.
    /// </summary>
    protected void btnBatchLocal_OnClick(object sender, EventArgs e)
    {
        Interface_ReceiveBatchCard(this.Request["__EVENTARGUMENT"]);
        Interface_LoadBatchList(1);
        grvCards.Visible = false;
        Wuc_Paginacao2.Visible = false;
    }

    /// <summary>
    /// Follows the same flow as the receive button, but registers the batches through
    /// Interface_RegisterBatchCard.
    /// </summary>
    protected void btnReceiveLocal_OnClick(object sender, EventArgs e)
    {
        Interface_RegisterBatchCard(this.Request["__EVENTARGUMENT"]);
        Interface_LoadBatchList(1);
        grvCards.Visible = false;
        Wuc_Paginacao2.Visible = false;
    }

    /// <summary>
    /// Opens the return view for the batch held in hdnCardIdBatch. Its cards load at page 1, and
    /// the return button and comment field become visible. An empty field stops with a message
    /// before anything loads.
    /// </summary>
    protected void btnDevolucao_OnClick(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(this.hdnCardIdBatch.Value)) {
            this.MasterPage.JavaScriptAlert("Selecione pelo menos um lote.", BaseMaster.JavaScriptAlertType.Success);
            return;
        }

        Interface_LoadCardList(1, Convert.ToInt32(this.hdnCardIdBatch.Value));
        this.btnMultDevolucao.Visible = true;
        this.txtCommentDevolucao.Visible = true;
        this.lblCommentDevolucao.Visible = true;
    }

    /// <summary>
    /// Chooses between two paths by hdnCards. When hdnCards is empty, the card typed in
    /// txtCardNumber is received on its own. Otherwise every card listed in hdnCards is recorded as
    /// returned, using a fixed location text plus the optional comment.
    /// </summary>
    protected void btnReceiveCard_OnClick(object sender, EventArgs e)
    {
        try
        {
            string[] valueArray;
            
            #region Valida se vai efetuar a operação para um cartão
            if (string.IsNullOrEmpty(hdnCards.Value))
            {
                if (string.IsNullOrEmpty(txtCardNumber.Text))
                {
                    this.MasterPage.JavaScriptAlert("Informe um cartão.", BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    // The number is split on '.' as issuer, CD and serial. Fewer than three parts
                    // stop with a message, and parts beyond the third are ignored. Example:
                    // "1.2.3" gives issuer 1, CD 2 and serial 3.
                    valueArray = txtCardNumber.Text.Split('.');
                    if (valueArray.Length < 3)
                        this.MasterPage.JavaScriptAlert("O cartão informado não esta no formato correto.", BaseMaster.JavaScriptAlertType.Success);
                    else
                    {
                        var crdSnr = Convert.ToInt32(valueArray[2]);
                        var cdId = Convert.ToInt32(valueArray[1]);
                        var issId = Convert.ToInt32(valueArray[0]);
                        //Seta receptor do cartão
                        string deliveryLocal = this.ddlCardDeliveryLocal.Value;
                        DateTime dates;
                        // An unparsable date leaves dates at DateTime.MinValue, which is still
                        // passed as the receive date.
                        DateTime.TryParse(txtDateReceiveCard.Text, out dates);

                        // For the central-availability location, the provider description looked
                        // up for this card is appended unless it is empty, LOCAL or AMBOS. This
                        // matches the batch rule in Interface_ReceiveBatchCard.
                        if (deliveryLocal == "DISPONÍVEL NA CENTRAL")
                        {
                            object dataTable = Provider.GetProviderInfoByBatch(LocalInstance.ConnectionInfo, null, issId, cdId, crdSnr).ReturnObject;
                            if (dataTable != null && ((DataTable)dataTable).Rows.Count > 0)
                            {
                                string deliveryLocalExtra = ((DataTable)dataTable).Rows[0]["PRV_DESC"].ToString();
                                if (!string.IsNullOrEmpty(deliveryLocalExtra) && deliveryLocalExtra != "LOCAL" && deliveryLocalExtra != "AMBOS")
                                {
                                    deliveryLocal += " - " + deliveryLocalExtra;
                                }
                            }
                        }
                        // The user id is passed as 0 here, unlike the grid row command, which
                        // passes the row's USR_ID.
                        OperationResult result = CYREVIA.Mercury.DataObjects.DataObjects.User.ReceiveCard(LocalInstance.ConnectionInfo, 0,cdId, crdSnr, issId, this.SessionUser.Name, DateTime.Now, dates, deliveryLocal);
                        if (result.IsValid)
                        {
                            this.MasterPage.JavaScriptAlert("Operação realizada com sucesso.", BaseMaster.JavaScriptAlertType.Success);
                        }
                        else
                        {
                            this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                        }
                    }
                }

                return;

            }

            #endregion

            #region Devolução de lote
            if (!string.IsNullOrEmpty(this.hdnCards.Value))
            {
                var cardIds = hdnCards.Value;

                string deliveryLocal;

                // The selected cards are separated by '|', and each one is processed in order.
                foreach (var cardId in cardIds.Split('|'))
                {
                    // The location text is rebuilt for each card so the comment is appended only
                    // once.
                    deliveryLocal = "DEVOLVIDO A CENTRAL - BELÉM";
                    if (!string.IsNullOrEmpty(txtCommentDevolucao.Text))
                    {
                        deliveryLocal += " - " + txtCommentDevolucao.Text;
                    }

                    // The last two characters of each entry are dropped before splitting on '.',
                    // and the first three parts are read as issuer, CD and serial. An entry
                    // shorter than two characters makes Substring throw into the catch.
                    valueArray = cardId.Substring(0, cardId.Length - 2).Split('.');
                    var crdSnr = Convert.ToInt32(valueArray[2]);
                    var cdId = Convert.ToInt32(valueArray[1]);
                    var issId = Convert.ToInt32(valueArray[0]);

                    // No receive date is passed for returned cards.
                    OperationResult result = CYREVIA.Mercury.DataObjects.DataObjects.User.ReceiveCard(LocalInstance.ConnectionInfo, 0, cdId, crdSnr, issId, this.SessionUser.Name, DateTime.Now, null, deliveryLocal);
                    // Processing stops at the first failure. Earlier cards are not undone, and
                    // hdnCards and the comment keep their values because the clearing below is
                    // skipped.
                    if (!result.IsValid) {
                        this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                        return;
                    }
                }

                // Success is reported both through the master page and through a ScriptManager
                // script block. Both grids are then reloaded at page 1 to show the new state.
                this.MasterPage.JavaScriptAlert("Operação realizada com sucesso.", BaseMaster.JavaScriptAlertType.Success);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Message", "alert('Operação realizada com sucesso')", true);
                Interface_LoadCardList(1, Convert.ToInt32(this.hdnCardIdBatch.Value));
                Interface_LoadBatchList(1);
            }

            // Clearing the selection and comment after a completed return makes the next click
            // start from the single-card path.
            hdnCards.Value = null;
            this.txtCommentDevolucao.Text = null;
            #endregion
        }
        catch (Exception ex)
        {
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }

    #endregion
}

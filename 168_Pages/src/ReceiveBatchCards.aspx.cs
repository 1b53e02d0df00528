/*
 * Lets staff search card batches, list the cards in a batch, and record receipt, registration or
 * return of batches and single cards. Page_Load fills the filter drop-downs once. Search and row
 * commands fill grdBatch, then grvCards for a chosen batch, and the IPaging callback
 * PopulateSource reloads whichever grid a pager asks for. Batch actions arrive as pipe-delimited
 * postback arguments and become one data-layer call per batch id. The card grid's batch id is kept
 * across postbacks in ViewState, and most failures, parse errors included, are shown as client
 * alerts rather than thrown.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.DataBase.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Exceptions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects.WebSales.Cache;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using System.Data;

public partial class Seltefen_Admin_CardGenerate_ReceiveBatchCards : BaseSeltefenPage, IPaging
{
    

	protected void Page_Load(object sender, EventArgs e)
	{
        this.HasMaskedInput = true;
        this.HasGrid = true;
        this.HasMaskedInput = true;
        LoadHeader();

        // The drop-downs are bound only on first load, so a postback keeps the user's selections
        // and view state instead of rebinding them.
        if (!Page.IsPostBack)
        {
            this.ddlTransId.DataSource = CYREVIA.Mercury.DataObjects.TransportDelivery.List(LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlTransId.DataValueField = "TPD_ID";
            this.ddlTransId.DataTextField = "TPD_DESC";
            this.ddlTransId.DataBind();

            ddlFilterDeliveryLocal.DataSource = Provider.ListProviderLocalAt(LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject;
            ddlFilterDeliveryLocal.DataValueField = "PRV_ID";
            ddlFilterDeliveryLocal.DataTextField = "PRV_DESC";
            ddlFilterDeliveryLocal.DataBind();
            // A blank first item means no delivery-location filter; Interface_LoadBatchList then
            // sends 0 for it.
            ddlFilterDeliveryLocal.Items.Insert(0, new ListItem("", "", true));
        }
	}

    protected void btnSearch_OnClick(object sender, EventArgs e)
    {
        // A new search starts at page 1 and hides the card grid and its pager, because the listed
        // cards may belong to a batch that is no longer shown.
        Interface_LoadBatchList(1);
        grvCards.Visible = false;
        Wuc_Paginacao2.Visible = false;
    }

    protected void grvCards_OnRowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // CommandArgument carries the row index, which selects the row's DataKeys; each key
            // must parse as an int or the catch below shows the error.
            int index = int.Parse(e.CommandArgument.ToString());
            int issId = int.Parse( grvCards.DataKeys[index]["ISS_ID"].ToString());
            int crdSnr = int.Parse(grvCards.DataKeys[index]["CRD_SNR"].ToString());
            int cdId = int.Parse(grvCards.DataKeys[index]["CD_ID"].ToString());
            int usrId = int.Parse(grvCards.DataKeys[index]["USR_ID"].ToString());

	
            // Receipt from a grid row passes DateTime.Now for both dates and a null status, unlike
            // the direct receipt in btnReceiveCard_OnClick, which passes the typed date and a
            // status.
            OperationResult ret = DataObjects.User.ReceiveCard(LocalInstance.ConnectionInfo, usrId, cdId, crdSnr, issId, base.SessionUser.Name, DateTime.Now, DateTime.Now,null);

            if (ret.IsValid)
                ((BaseMaster)MasterPage).JavaScriptAlert("Operação Realizada com sucesso!", (byte)MessageType.Information);
            else
                ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages(), (byte)MessageType.Error);
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, (byte)MessageType.Error);
        }
    }

    protected void grdBatch_OnRowCommand(object sender, GridViewCommandEventArgs e){
        // For "ListCards" the argument is the batch id itself, not a row index, and the card list
        // opens at page 1.
        if (e.CommandName == "ListCards")
            this.Interface_LoadCardList(1,Convert.ToInt32(e.CommandArgument));
    }

    /// <summary>
    /// pBatchId is pipe-delimited: field 0 is the batch id, 1 the status, 2 an optional status
    /// suffix, 3 dash-separated grouped batch ids, 5 the receipt date, 6 a single provider and 7
    /// dash-separated providers. Too few fields throw IndexOutOfRangeException, which the catch
    /// shows as an alert.
    /// </summary>
    private void Interface_ReceiveBatchCard(string pBatchId)
    {
        try
        {
            string[] splitBatchId = pBatchId.Split('|');
            string status = splitBatchId[1];

            string[] providers = null;
            string[] batchIds;

            if (!string.IsNullOrEmpty(splitBatchId[2]))
            {
                // A non-empty field 2 is appended, so "A" and "B" give the status "A - B".
                status = status + " - " + splitBatchId[2];
            }

           var batchArg = splitBatchId[3];
            var provider = splitBatchId[7];

            //SE É LOTE ÚNICO
            if (string.IsNullOrEmpty(batchArg))
            {
                // Only the "DISPONÍVEL NA CENTRAL" status gets a provider suffix, and the provider
                // values "LOCAL" and "AMBOS" add nothing.
                if (status == "DISPONÍVEL NA CENTRAL")
                {
                    string prov = splitBatchId[6];
                    if (!string.IsNullOrEmpty(prov) && prov != "LOCAL" && prov != "AMBOS")
                    {
                        status = status + " - " + prov;
                    }
                }

                // A date in field 5 that does not parse falls back to the current time.
                OperationResult ret = DataObjects.User.ReceiveCardBatch(LocalInstance.ConnectionInfo, int.Parse(splitBatchId[0].ToString()), base.SessionUser.Name, status, DateTime.TryParse(splitBatchId[5], out DateTime dt) ? dt : DateTime.Now);

                if (ret.IsValid)
                    ((BaseMaster)MasterPage).JavaScriptAlert("Operação realizada com sucesso.", (byte)MessageType.Information);
                else
                    ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages(), (byte)MessageType.Error);

                return;
            }

            //SE ESTÁ AGRUPADO
            if (!string.IsNullOrEmpty(batchArg)) {
                batchIds = batchArg.Split('-');

                if (!string.IsNullOrEmpty(provider))
                {
                    providers = provider.Split('-');
                }

                // Each grouped id gets its own call. For example, with field 3 "10-11" and field 7
                // "LOCAL-P2", batch 10 keeps the plain status and batch 11 gets " - P2" appended.
                foreach (var tStr in batchIds)
                {
                    int lBatch = int.Parse(tStr);
                    string txtStatus = status;
                    if (txtStatus == "DISPONÍVEL NA CENTRAL")
                    {
                        string currentProvider = null;
                        // The provider is matched by position through Array.IndexOf, so a repeated
                        // batch id always uses the provider of its first occurrence, and ids past
                        // the end of the provider list get no suffix.
                        if (providers != null && Array.IndexOf(batchIds, tStr) < providers.Length)
                            currentProvider = providers[Array.IndexOf(batchIds, tStr)];

                        if (!string.IsNullOrEmpty(currentProvider) && currentProvider != "LOCAL" && currentProvider != "AMBOS")
                        {
                            txtStatus = txtStatus + " - " + currentProvider;
                        }
                    }
                    var ret = DataObjects.User.ReceiveCardBatch(LocalInstance.ConnectionInfo, lBatch, base.SessionUser.Name, txtStatus, DateTime.TryParse(splitBatchId[5], out DateTime dt) ? dt : DateTime.Now);
                    // The loop stops at the first failed batch; batches already processed by
                    // earlier calls are not undone here, and the success alert is skipped.
                    if (!ret.IsValid)
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages(), (byte)MessageType.Error);
                        return;
                    }
                }
                ((BaseMaster)MasterPage).JavaScriptAlert("Operação realizada com sucesso.", (byte)MessageType.Information);
            }

                    
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, (byte)MessageType.Error);
        }
    }

    /// <summary>
    /// pBatchId is pipe-delimited: field 0 is the batch id, 1 and 3 are integers passed through to
    /// RegisterCardBatch, 2 is the batch date and 4 holds dash-separated grouped ids.
    /// </summary>
    private void Interface_RegisterBatchCard(string pBatchId)
    {
        try
        {
            string[] splitBatchId = pBatchId.Split('|');
            // TryParse leaves dtBatch at DateTime.MinValue when field 2 is empty or not a date,
            // and that value is sent as is.
            DateTime.TryParse(splitBatchId[2], out DateTime dtBatch);

            var batchArg = splitBatchId[4];

            //SE É LOTE ÚNICO
            if (string.IsNullOrEmpty(batchArg))
            {
                var ret = DataObjects.User.RegisterCardBatch(LocalInstance.ConnectionInfo, int.Parse(splitBatchId[0].ToString()), int.Parse(splitBatchId[1].ToString()), dtBatch, int.Parse(splitBatchId[3]), base.SessionUser.Name);

                if (ret.IsValid)
                    ((BaseMaster)MasterPage).JavaScriptAlert("Operação realizada com sucesso.", (byte)MessageType.Information);
                else
                    ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages(), (byte)MessageType.Error);

                return;
            }

            //SE É LOTE AGRUPADO
            if (!string.IsNullOrEmpty(batchArg))
            {
                var batchIds = batchArg.Split('-');

                foreach (var tStr in batchIds)
                {
                    int lBatch = int.Parse(tStr);
                    // Every grouped batch shares fields 1, 2 and 3; only the batch id changes per
                    // call, and the first failure ends the loop.
                    var ret = DataObjects.User.RegisterCardBatch(LocalInstance.ConnectionInfo, lBatch, int.Parse(splitBatchId[1].ToString()), dtBatch, int.Parse(splitBatchId[3]), base.SessionUser.Name);
                    if (!ret.IsValid)
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages(), (byte)MessageType.Error);
                        return;
                    }
                }
                ((BaseMaster)MasterPage).JavaScriptAlert("Operação realizada com sucesso.", (byte)MessageType.Information);
            }

        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, (byte)MessageType.Error);
        }
    }

    private void Interface_LoadCardList(int pPage, int pBatchId)
    {
        try
        {
            // The batch id is stored so that PopulateSource can reload the same batch when the
            // card pager changes page.
            ViewState["BatchId"] = pBatchId;

            int regCount;
            // Ten cards per page; regCount returns the total number of cards in the batch, which
            // drives the pager.
            OperationResult pRetorno = DataObjects.User.ListCardBatch(LocalInstance.ConnectionInfo, pBatchId, pPage, 10, out regCount);

            if (pRetorno.IsValid)
            {
                int loteCount = 0;
                DataTable dt = (DataTable)pRetorno.ReturnObject;

                // FORMATCARD is a display column added to the returned table and filled per row
                // from ISS_ID, CD_ID and CRD_SNR through Card.FormatCard.
                dt.Columns.Add("FORMATCARD");

                foreach (DataRow dr in dt.Rows)
                {
                    dr["FORMATCARD"] = Card.FormatCard(Convert.ToDecimal(dr["ISS_ID"]), Convert.ToDecimal(dr["CD_ID"]), Convert.ToDecimal(dr["CRD_SNR"]));
                }
                this.grvCards.DataSource = dt;
                this.grvCards.DataBind();

                loteCount = regCount;
                // The page count is the integer quotient plus one; for example, 25 cards give 25 /
                // 10 + 1 = 3 pages.
                Wuc_Paginacao2.Paging(new Paging() { atualpagenumber = pPage, numberofpages = (loteCount / 10) + 1, numberofregisters = loteCount, registersperpage = 10, gridName = this.Wuc_Paginacao2.GridName });
                Wuc_Paginacao2.Visible = this.grdBatch.Rows.Count > 0;
                grvCards.Visible = true;
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(pRetorno.GetErrorMessages(), (byte)MessageType.Error);
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, (byte)MessageType.Error);
        }
    }

    /// <summary>
    /// Empty filter boxes leave their defaults (0 for the batch numbers, DateTime.MinValue for the
    /// dates), and non-numeric or non-date text throws an exception that the catch reports.
    /// </summary>
    private void Interface_LoadBatchList(int pPage)
    {
        try
        {
            int regCount;

            int lote = 0;
            int loteFim = 0;
            DateTime dataInicio = DateTime.MinValue;
            DateTime dataFim = DateTime.MinValue;
            string status;
            int deliveryLocal = 0;

            if (!string.IsNullOrEmpty(txtIdEnd.Text)) loteFim = int.Parse(txtIdEnd.Text);
            if (!string.IsNullOrEmpty(txtIdBeggin.Text)) lote = int.Parse(txtIdBeggin.Text);
            if (!string.IsNullOrEmpty(txtDataBegin.Text)) dataInicio = Convert.ToDateTime(txtDataBegin.Text);
            if (!string.IsNullOrEmpty(txtDataEnd.Text)) dataFim = Convert.ToDateTime(txtDataEnd.Text);
            status = ddlStatus.SelectedValue;
            if (!string.IsNullOrEmpty(ddlFilterDeliveryLocal.Value)) deliveryLocal = int.Parse(ddlFilterDeliveryLocal.Value);

            // Twenty batches per page, with the total returned through regCount.
            OperationResult pRetorno = DataObjects.User.FilterReceiveCard(LocalInstance.ConnectionInfo, lote, loteFim, dataInicio, dataFim, status, deliveryLocal, pPage, 20, out regCount);

            if (pRetorno.IsValid)
            {
                int loteCount = 0;
                this.grdBatch.DataSource = pRetorno.ReturnObject;
                this.grdBatch.DataBind();

                loteCount = regCount;
                // Same page arithmetic with 20 per page; for example, 45 batches give 45 / 20 + 1
                // = 3 pages.
                Wuc_Paginacao1.Paging(new Paging() { atualpagenumber = pPage, numberofpages = (loteCount / 20) + 1, numberofregisters = loteCount, registersperpage = 20, gridName = this.Wuc_Paginacao1.GridName });
                Wuc_Paginacao1.Visible = this.grdBatch.Rows.Count > 0;
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(pRetorno.GetErrorMessages(), (byte)MessageType.Error);
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, (byte)MessageType.Error);
        }
    }

    /// <summary>
    /// Called by a pager control through IPaging. The "Batch" grid reloads the batch list at that
    /// pager's current page; any other grid reloads the cards of the batch saved in ViewState,
    /// which throws and is reported if no batch was listed yet.
    /// </summary>
    public void PopulateSource(Paging paging)
    {
        try
        {
            if (paging.gridName == "Batch")
                this.Interface_LoadBatchList(Wuc_Paginacao1.atualpage);
            else
                this.Interface_LoadCardList(Wuc_Paginacao2.atualpage, int.Parse(ViewState["BatchId"].ToString()));
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, (byte)MessageType.Error);
        }
    }

    protected void btnBatchLocal_OnClick(object sender, EventArgs e)
    {
        // The action data comes from the raw __EVENTARGUMENT posted by client script, in the
        // pipe-delimited form Interface_ReceiveBatchCard expects.
        var req = Request["__EVENTARGUMENT"];
        this.Interface_ReceiveBatchCard(req);
        // The batch list is reloaded at page 1 to show the new statuses, and the card grid is
        // hidden because it may now be out of date.
        Interface_LoadBatchList(1);
        grvCards.Visible = false;
        Wuc_Paginacao2.Visible = false;
    }

    protected void btnReceiveLocal_OnClick(object sender, EventArgs e)
    {
        // Same flow as btnBatchLocal_OnClick, but the argument is in the format
        // Interface_RegisterBatchCard expects.
        var req = Request["__EVENTARGUMENT"];
        this.Interface_RegisterBatchCard(req);
        Interface_LoadBatchList(1);
        grvCards.Visible = false;
        Wuc_Paginacao2.Visible = false;
    }

    protected void btnDevolucao_OnClick(object sender, EventArgs e)
    {
        // hdnCardIdBatch must hold one batch id; the conversion to an integer below is outside any
        // try block.
        if (string.IsNullOrEmpty(hdnCardIdBatch.Value)){
            ((BaseMaster)MasterPage).JavaScriptAlert("Selecione pelo menos um lote.", (byte)MessageType.Information);
        }
        else{
            // Listing the batch's cards and showing the multi-return controls prepares the return
            // flow that btnReceiveCard_OnClick runs when hdnCards is filled.
            this.Interface_LoadCardList(1, Convert.ToInt32(this.hdnCardIdBatch.Value));
            btnMultDevolucao.Visible = true;
            txtCommentDevolucao.Visible = true;
            lblCommentDevolucao.Visible = true;
        }
    }

	protected void btnReceiveCard_OnClick(object sender, EventArgs e)
    {
        try
        {
            //RECEBE CARTÃO DIRETO 
            if (string.IsNullOrEmpty(this.hdnCards.Value))
            {
                if (string.IsNullOrEmpty(this.txtCardNumber.Text)){
                    ((BaseMaster) MasterPage).JavaScriptAlert("Informe um cartão.",(byte)MessageType.Information);
                }
                else
                {
                    // The card number must be dot-separated with at least three parts; "1.2.345"
                    // gives issuer 1, CD 2 and serial 345, and any further parts are ignored.
                    var cardSplit = txtCardNumber.Text.Split('.');

                    if (cardSplit.Length < 3)
                    {
                        ((BaseMaster) MasterPage).JavaScriptAlert("O cartão informado não esta no formato correto.", (byte)MessageType.Information);
                    }
                    else
                    {
                        var issId = Convert.ToInt32(cardSplit[0]);
                        var cdId = Convert.ToInt32(cardSplit[1]);
                        var crdSnr = Convert.ToInt32(cardSplit[2]);

                        string batchStatus = ddlCardDeliveryLocal.Value;

                        // An unparsed receipt date leaves dt at DateTime.MinValue, which is passed
                        // to ReceiveCard.
                        DateTime.TryParse(this.txtDateReceiveCard.Text, out DateTime dt);

                        if (batchStatus == "DISPONÍVEL NA CENTRAL")
                        {
                            // The provider is looked up from the card's own numbers, since no
                            // batch id is known here; only the first returned row is used.
                            var prov = Provider.GetProviderInfoByBatch(LocalInstance.ConnectionInfo, default(int?), issId, cdId, crdSnr).ReturnObject;

                            if (prov != null && ((DataTable)prov).Rows.Count > 0)
                            {

                                string provider = ((DataTable)prov).Rows[0]["PRV_DESC"].ToString();

                                if (!string.IsNullOrEmpty(provider) && provider != "LOCAL" && provider != "AMBOS" )
                                {
                                    batchStatus = batchStatus + " - " + provider;
                                }
                            }
                        }

                        // A user id of 0 is passed because the card is identified only by its
                        // number.
                        OperationResult ret = DataObjects.User.ReceiveCard(LocalInstance.ConnectionInfo, 0, cdId, crdSnr, issId, base.SessionUser.Name, DateTime.Now, dt, batchStatus);
                        if (ret.IsValid)
                            ((BaseMaster)MasterPage).JavaScriptAlert("Operação realizada com sucesso.", (byte)MessageType.Information);
                        else
                            ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages(), (byte)MessageType.Error);
                    }
                }
                return;
            }
            //DEVOLUÇÃO DE CARTÃO
            else if (!string.IsNullOrEmpty(this.hdnCards.Value))
            {
                // hdnCards holds pipe-separated entries; the last two characters of each entry are
                // dropped before the dotted number is split, so "1.2.345xx" becomes issuer 1, CD
                // 2, serial 345.
                var Str = hdnCards.Value;

                var cards = Str.Split('|');

                foreach (var card in cards)
                {
                    // Every returned card gets the same fixed status, with the comment text
                    // appended when one is given.
                    string status = "DEVOLVIDO A CENTRAL - BELÉM";
                    if (!string.IsNullOrEmpty(txtCommentDevolucao.Text))
                        status = status + " - " + txtCommentDevolucao.Text;

                    var cardNumber = card.Substring(0, card.Length - 2);
                    var cardSplit = cardNumber.Split('.');
                    int issId = Convert.ToInt32(cardSplit[0]);
                    int cdId = Convert.ToInt32(cardSplit[1]);
                    int crdSnr = Convert.ToInt32(cardSplit[2]);

                    var ret = DataObjects.User.ReceiveCard(LocalInstance.ConnectionInfo, 0, cdId, crdSnr, issId, base.SessionUser.Name, DateTime.Now, null, status);
                    // The first failing card stops the loop; earlier cards stay returned, and the
                    // hidden fields below are not cleared.
                    if (!ret.IsValid)
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages(), (byte)MessageType.Error);
                        return;
                    }
                }
                ((BaseMaster)MasterPage).JavaScriptAlert("Operação realizada com sucesso.", (byte)MessageType.Information);
                // Besides the master-page alert, this also registers a client script alert through
                // ScriptManager.
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "Message", "alert('Operação realizada com sucesso')", true);
                // Both grids are reloaded at page 1 so that the returned cards and their batch
                // status show up.
                Interface_LoadCardList(1, Convert.ToInt32(this.hdnCardIdBatch.Value));
                Interface_LoadBatchList(1);
            } 
            // Clearing the selection and comment is reached only after a successful return loop,
            // because the direct-receipt path returned earlier.
            hdnCards.Value = null;
            txtCommentDevolucao.Text = null;
        }
        catch (Exception ex)
		{
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message,(byte)MessageType.Error);
		}
	}
}

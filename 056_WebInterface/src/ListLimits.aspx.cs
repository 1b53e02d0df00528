/*
 * Shows a paged grid of limit records, filtered by location or by id, and lets the user open,
 * create, activate or inactivate them. Page_Load runs Interface_LoadPage on every request, and
 * that fills the location dropdown only on the first one. The filter button and the pager both
 * call Interface_LoadBatchList, which builds a field collection from the filters and binds one
 * page of ten rows. RowDataBound sets each row's button to an activate or inactivate command from
 * the row's status. RowCommand either redirects to the form or updates the status and reloads the
 * list. Failures are shown as JavaScript alerts through the master page.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Profile;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;  

public partial class Seltefen_Admin_WSCH_ListLimits : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage, IPaging
{
    #region Propriedades

    /// <summary>
    /// Because of the `as` cast, this returns null when the context profile is not a
    /// DefaultProfile.
    /// </summary>
    protected new DefaultProfile Profile
    {
        get { return Context.Profile as DefaultProfile; }
    } 


    protected new HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance as HttpApplication; }
    }

    #endregion

    #region Métodos Privados
    /// <summary>
    /// Always loads page 1, so after a status change the grid returns to the first page whatever
    /// page was shown.
    /// </summary>
    private void Interface_LoadBatchList()
    {
        Interface_LoadBatchList(1);
    }

    /// <summary>
    /// pPage goes to ListLimits with a fixed page size of 10.
    /// </summary>
    private void Interface_LoadBatchList(int pPage)
    {

        try
        {    
            OperationResult o = new OperationResult();
            DataFieldCollection f = new DataFieldCollection();

            // The location filter takes precedence: when a location is chosen, the id text box is
            // ignored, and when both are empty the collection stays empty and nothing is filtered.
            if (!string.IsNullOrEmpty(ddlLocal.Value))
            {
                f.Add(PreregistrationLocalTd._PRL_ID, ddlLocal.Value.ToUpper()); 
            }
            else if (!string.IsNullOrEmpty(txtIdLimits.Text.Trim()))
            {
                f.Add(DataObjectsTd.LimitsTd._PRLI_ID, txtIdLimits.Text.ToUpper());
            }

            // ReturnObject is cast to Data, and its dataTable and paging are used below.
            o = DataObjects.Limits.ListLimits(LocalInstance.ConnectionInfo,f, pPage, 10);

            if (o.IsValid)
            {
                Data d = (Data)o.ReturnObject;
                grdLimits.DataSource = d.dataTable;
                grdLimits.DataBind();


                // The pager takes the paging info from the result and is hidden when the page has
                // no rows.
                Wuc_Paginacao1.Paging(d.paging);
                Wuc_Paginacao1.Visible = d.dataTable.Rows.Count > 0;
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(o.GetErrorMessages());

            }






        }
        catch (Exception e)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(e.Message);
        }
    }

    private void Interface_LoadPage()
    {
        try
        {

            // These flags are set on every request, before the header is loaded.
            HasMaskedInput = true;
            HasGrid = true;

            LoadHeader();

            // The dropdown is bound only on the first request, so postbacks do not rebind it and
            // reset the selection.
            if (!Page.IsPostBack)
            {
                // The pager stays hidden until a list has been loaded.
                Wuc_Paginacao1.Visible = false;

                // An empty field collection is passed, which means no filter on locations.
                ddlLocal.DataSource = DataObjects.PreRegistrationLocal.ListLocal(LocalInstance.ConnectionInfo, new DataFieldCollection()).ReturnObject; ;
                ddlLocal.DataValueField = "PRL_ID";
                ddlLocal.DataTextField = "PRL_DESC";
                ddlLocal.DataBind();

                //para Criar uma linha em branco no incio do drodownload.
                ddlLocal.Items.Insert(0, new System.Web.UI.WebControls.ListItem() { Text = "", Value = "", Selected = true });
              


            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
        }

    }

    #endregion

    #region Eventos
    protected void Page_Load(object sender, EventArgs e)
    {
            // The grid is not loaded here, so it stays empty until Filter is clicked.
            Interface_LoadPage();
    
     }

    protected void btnFilter_Click(object sender, EventArgs e)
    {
        Interface_LoadBatchList(1);
    }



    protected void btnNovo_Click(object sender, EventArgs e)
    {

        // Without a LimitId parameter the form is opened to create a new record.
        string strURL = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/WSCH/LimitsForm.aspx";
        Response.Redirect(strURL);

    }

    protected void grdLimits_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
    {

        // CommandArgument holds the row index, which is used to read that row's data key; TryParse
        // leaves the id at 0 when the key is not an integer.
        if (e.CommandName == "Edit")
        {

            int Index = Convert.ToInt32(e.CommandArgument);

            int _PRLI_ID; int.TryParse(grdLimits.DataKeys[Index].Value.ToString(), out _PRLI_ID);

            string strURL;
            strURL = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/WSCH/LimitsForm.aspx?LimitId=" + _PRLI_ID;

            Response.Redirect(strURL);


        }

        // Sets status 'A' and records the current time and the session user.
        if (e.CommandName == "AtivarPeriodo")
        {
            CYREVIA.Mercury.DataObjects.OperationResult ops = new CYREVIA.Mercury.DataObjects.OperationResult();
            DataFieldCollection f = new DataFieldCollection();


            int Index = Convert.ToInt32(e.CommandArgument);

            int _PRLI_ID; int.TryParse(grdLimits.DataKeys[Index].Value.ToString(), out _PRLI_ID);

            f.Add(DataObjectsTd.LimitsTd._PRLI_ID, _PRLI_ID);
            f.Add(DataObjectsTd.LimitsTd._PRLI_STATUS, 'A');
            f.Add(DataObjectsTd.LimitsTd._PRLI_REGDATE, DateTime.Now);
            f.Add(DataObjectsTd.LimitsTd._PRLI_REGUSER,SessionUser.Name);



            try
            {

                // When the result is not valid, no message is shown and the grid is not reloaded.
                ops = DataObjects.Limits.UpdateStatusLimit(LocalInstance.ConnectionInfo, f);

                if (ops.IsValid)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert("Status alterado com sucesso.");
                    Interface_LoadBatchList();
                }

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }



        // Same steps as the activate branch, but with status 'I'.
        if (e.CommandName == "InativarPeriodo")
        {
            CYREVIA.Mercury.DataObjects.OperationResult ops = new CYREVIA.Mercury.DataObjects.OperationResult();
            DataFieldCollection f = new DataFieldCollection();


            int Index = Convert.ToInt32(e.CommandArgument);

            int _PRLI_ID; int.TryParse(grdLimits.DataKeys[Index].Value.ToString(), out _PRLI_ID);

            f.Add(DataObjectsTd.LimitsTd._PRLI_ID, _PRLI_ID);
            f.Add(DataObjectsTd.LimitsTd._PRLI_STATUS, 'I');
            f.Add(DataObjectsTd.LimitsTd._PRLI_REGDATE, DateTime.Now);
            f.Add(DataObjectsTd.LimitsTd._PRLI_REGUSER, SessionUser.Name);



            try
            {

                ops = DataObjects.Limits.UpdateStatusLimit(LocalInstance.ConnectionInfo, f);

                if (ops.IsValid)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert("Status alterado com sucesso.");
                    Interface_LoadBatchList();
                }

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

    }

    #endregion

    #region Eventos do Controle WebPaging

    /// <summary>
    /// The paging argument is not used; the page number is read from the pager control itself.
    /// </summary>
    void IPaging.PopulateSource(Data.Paging paging)
    {
        try
        {
            Interface_LoadBatchList(Wuc_Paginacao1.atualpage);
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
        }
    }


    #endregion

    /// <summary>
    /// Gives each row's button the command that RowCommand handles. A row whose status is "ATIVO"
    /// gets the inactivate command, and any other value, empty included, gets the activate command.
    /// The confirm prompt cancels the postback if the user declines.
    /// </summary>
    protected void grdLimits_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            // Retrieve the underlying data item. In this example   
            // the underlying data item is a DataRowView object.   

            DataRowView drv = (DataRowView)e.Row.DataItem;
            string estado = drv["PRLI_STATUS"].ToString();

            if (estado == "ATIVO")
            {
                Button btn = (Button)e.Row.FindControl("btnAtivar");
                btn.Text = "Inativar";
                btn.Enabled = true;
                btn.CommandName = "InativarPeriodo";
                btn.OnClientClick = "return confirm('Você tem certeza que deseja inativar o Periodo?');";

            }
            else
            {
                Button btn = (Button)e.Row.FindControl("btnAtivar");
                btn.Text = "Ativar";
                btn.Enabled = true;
                btn.CommandName = "AtivarPeriodo";
                btn.OnClientClick = "return confirm('Ao Ativar esse período os outros períodos da mesma localidade serão inativados');";
            }  
        }
    }
     
}

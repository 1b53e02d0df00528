/*
 * Lists the text lines of the receipt whose code arrives as PosReceiptID in the query string, one
 * page at a time. The first request, the filter button and the pager each reload the list through
 * Interface_LoadPos_ReceiptTextList. The Edit command redirects to the form with the row's hidden
 * id as RowEditId, and the insert button redirects to the same form without it. DeleteRow deletes
 * by receipt code and line number, then reloads the list and shows the operation's messages.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
public partial class Pos_ReceiptText_List : BaseSeltefenPage, IPaging
{
    #region Interface
    
    /// <summary>
    /// Carrega lista de textos do recibo.
    /// </summary>
    private void Interface_LoadPos_ReceiptTextList()
    {
        // Reloads the page the pager currently shows rather than page one.
        Interface_LoadPos_ReceiptTextList(Wuc_Paginacao1.atualpage);
    }

    /// <summary>
    /// Carrega lista de textos do recibo.
    /// </summary>
    /// <param name="pPage">Página.</param>
    private void Interface_LoadPos_ReceiptTextList(int pPage)
    {
        OperationResult _Result = new OperationResult();                

        DataFieldCollection _FieldCollection = new DataFieldCollection();
        // A missing PosReceiptID makes ToString throw a NullReferenceException, and a non-numeric
        // one makes ToDecimal throw; from page load the catch in Interface_LoadPage reports
        // either.
        decimal PR_CODE = Convert.ToDecimal(Request.QueryString["PosReceiptID"].ToString());
        _FieldCollection.Add(TableDefinitions.PosReceiptTextTd._PR_CODE, PR_CODE);
          _Result = PosReceiptText.List(LocalInstance.ConnectionInfo,
            _FieldCollection,
            pPage,
            Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

        
        if (_Result.IsValid)
        {
            Data _Data = (Data)_Result.ReturnObject;
            grdPos_ReceiptText.DataSource = _Data.dataTable;
            grdPos_ReceiptText.DataBind();            
            Wuc_Paginacao1.Paging(_Data.paging);
        }
        else
        {
            // On failure the grid keeps its previous binding and only the error messages are
            // shown.
            this.MasterPage.JavaScriptAlert(_Result.GetErrorMessages());
        }
    }

    //Carrega página.
    private void Interface_LoadPage()
    {
        try
        {

            HasGrid = true;
            LoadHeader();

            if (!Page.IsPostBack)
            {                              
                // Later postbacks rely on the grid and pager restored from view state, unless an
                // event reloads them.
                Interface_LoadPos_ReceiptTextList();
            }
        }
        catch (Exception Xcp)
        {
            this.MasterPage.JavaScriptAlert(Xcp.Message);
        }
    }
    #endregion

    #region Component
    /// <summary>
    /// Invoca a página.
    /// </summary>
    /// <param name="sender">Base.</param>
    /// <param name="e">Evento.</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        Interface_LoadPage();
    }
    #endregion

    #region Filter

    /// <summary>
    /// Filtra.
    /// </summary>
    /// <param name="sender">Base.</param>
    /// <param name="e">Evento.</param>
    protected void btnFilter_Click(object sender, EventArgs e)
    {        
        Interface_LoadPos_ReceiptTextList();
    }
    #endregion    

    #region Insert

    /// <summary>
    /// Evento para inserção.
    /// </summary>
    /// <param name="sender">Base.</param>
    /// <param name="e">Evento.</param>
    protected void btnInsertPosReceiptText_Click(object sender, EventArgs e)
    {               
        // The receipt code is passed on unchanged so the form opens for the same receipt.
        Response.Redirect("Pos_ReceiptText_Form.aspx?PosReceiptID=" + Request.QueryString["PosReceiptID"]);               
    }
    #endregion

    #region Grid Event
    /// <summary>
    /// Evento das linhas da grid..
    /// </summary>
    /// <param name="sender">Base.</param>
    /// <param name="e">Evento.</param>
    protected void grdPos_ReceiptText_RowCommand1(object sender, GridViewCommandEventArgs e)
    {
        string _LinkBack;
        // The receipt code is parsed before the command is checked, so a missing PosReceiptID
        // fails every row command.
        decimal PR_CODE = Convert.ToDecimal(Request.QueryString["PosReceiptID"].ToString());

        if (e.CommandName == "Edit")
        {
            // For Edit, CommandArgument is the row's position within the current page's Rows, and
            // the record id is read from the row's hidRowId field.
            int _Index = Convert.ToInt32(e.CommandArgument);            
            GridViewRow _row = grdPos_ReceiptText.Rows[_Index];
            HiddenField _hidRowId = (HiddenField)_row.FindControl("hidRowId");
            _LinkBack = MasterPage.BaseURL + "Seltefen/POSSys/Pos_ReceiptText_Form.aspx?PosReceiptID=" + PR_CODE.ToString() + "&RowEditId=" + _hidRowId.Value;
            Response.Redirect(_LinkBack);
        }

        if (e.CommandName == "DeleteRow")
        {

            decimal lineNbr;
            OperationResult _Result = new OperationResult();

            // For DeleteRow, CommandArgument holds the line number instead of a row index; a
            // non-numeric value becomes a "REGISTER_NON_EXISTS" exception so it takes the same
            // error path as a failed delete.
            if (decimal.TryParse(e.CommandArgument.ToString(), out lineNbr))
            { 
                DataFieldCollection _FieldCollection = new DataFieldCollection();
                _FieldCollection.Add(TableDefinitions.PosReceiptTextTd._PR_CODE, PR_CODE);
                _FieldCollection.Add(TableDefinitions.PosReceiptTextTd._PRT_LINENBR, lineNbr);

                _Result = PosReceiptText.Delete(LocalInstance.ConnectionInfo, _FieldCollection);
                
            }
            else
            {
                _Result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));                
            }

            // After a successful delete the pager's current page is reloaded before the operation
            // messages are shown.
            if (_Result.IsValid)
            {
                Interface_LoadPos_ReceiptTextList();
                this.MasterPage.JavaScriptAlert(_Result.GetOperationMessages(), 1);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(_Result.GetErrorMessages());
            }
        }
    }
    /// <summary>
    /// Eventos default da linha da grid.
    /// </summary>
    /// <param name="sender">Base.</param>
    /// <param name="e">Evento.</param>
    protected void grdPos_ReceiptText_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Every data row must contain an imbDelete button, or the cast result is null and
            // setting OnClientClick throws.
            ImageButton _imageDelete = (ImageButton)e.Row.FindControl("imbDelete");
            // The browser asks for confirmation with the localized DeleteMessageConfirm text, and
            // a false answer stops the postback.
            _imageDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
        }    
    }
    #endregion

    #region Interface Events
    /// <summary>
    /// Ir para página anterior.
    /// </summary>
    /// <param name="sender">Base.</param>
    /// <param name="e">Evento.</param>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Navigation is left entirely to GoBackPage of the base page.
        GoBackPage();
    }
    #endregion

    #region Paginação
    /// <summary>
    /// Evento da paginação.
    /// </summary>
    /// <param name="paging">Paginação.</param>
    public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
    {
        // The paging argument is not read; the pager's atualpage decides which page is loaded.
        Interface_LoadPos_ReceiptTextList(Wuc_Paginacao1.atualpage);
    }
    #endregion
}
}

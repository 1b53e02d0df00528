/*
 * Lists external file import records in a paged grid, filtered by an optional registration date
 * and lot code. The grid is filled on the first request, by the search button, which starts again
 * at page 1, and by the pager through IPaging.PopulateSource. Each data row gets a type
 * description and formatted dates. A "Consultar" command opens the detail page for that row's id.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.GarvaRo;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalFileImportMtList : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        #region Propriedades
        /// <summary>
        /// Casts Context.Profile, so a profile of any other type throws InvalidCastException.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        #endregion

        #region Eventos

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Métodos

        #region Métodos - rotinas

        /// <summary>
        /// The script and the PageIni() body onload call are added on every request, postbacks
        /// included. The grid itself is loaded only on the first request.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.MasterPage.AddJavaScript(@"Pages/frmExternalFileImportMtList.js");

                // visualizar a div do esqueleto da GridList
                base.HasGrid = true;

                // chama o método base para o Buttons e Título da Página do SELTEFEN
                base.LoadHeader();

                BaseSeltefenMaster seltefen = (BaseSeltefenMaster)this.MasterPage;

                seltefen.AddJavaScriptBodyOnLoad(@"PageIni();");

                if (!Page.IsPostBack)
                {
                    Interface_LoadExternalFileImportList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #region Métodos - rotinas do Load

        /// <summary>
        /// Uses the page the pager control currently holds.
        /// </summary>
        private void Interface_LoadExternalFileImportList()
        {
            Interface_LoadExternalFileImportList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Builds the filters, fetches one page and binds it to the grid and the pager.
        /// </summary>
        private void Interface_LoadExternalFileImportList(int pPage)
        {
            OperationResult opRes = new OperationResult();
            DataFieldCollection dfwhere = new DataFieldCollection();
            CYREVIA.Framework.DataBase.Data thisData;
            DateTime dt;

            // The date must be exactly dd/MM/yyyy. If it is not, the text box is cleared and the
            // list is fetched without a date filter.
            if (!string.IsNullOrEmpty(txtDateEfid.Text.Trim()))
            {
                try
                {
                    dt = DateTime.ParseExact(this.txtDateEfid.Text, "dd/MM/yyyy", null);
                    dfwhere.Add(TableDefinitions.ExternalFileImportDtTd._EFID_REGDATE, dt);
                }
                catch
                { txtDateEfid.Text = string.Empty; }
            }

            // The lot filter matches EFI_EXTCODE against the text as typed.
            if (!string.IsNullOrEmpty(txtLot.Text.Trim()))
                dfwhere.Add(TableDefinitions.ExternalFileImportMtTd._EFI_EXTCODE, txtLot.Text);

            // PageSize is converted with Convert.ToInt32, so a setting that is not numeric throws
            // here.
            opRes = WebAdminExternalInterfaces.ExternalFileImportMt.List(LocalInstance.ConnectionInfo, dfwhere, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            // On failure the grid and the pager are left as they were, and the error messages are
            // shown in an alert.
            if (opRes.IsValid)
            {
                thisData = (CYREVIA.Framework.DataBase.Data)opRes.ReturnObject;
                gvExternalFileImportMt.DataSource = thisData.dataTable;
                gvExternalFileImportMt.DataBind();

                Wuc_Paginacao1.Paging(thisData.paging);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(opRes.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// The paging argument is not used. The page number is taken from Wuc_Paginacao1.atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadExternalFileImportList(Wuc_Paginacao1.atualpage);
        }
        #endregion

        #endregion

        #endregion

        #region Eventos - Controles

        /// <summary>
        /// Starting again at page 1 keeps a new filter from asking for a page past the end of a
        /// shorter result.
        /// </summary>
        protected void btnResearch_Click(object sender, EventArgs e)
        {
            Interface_LoadExternalFileImportList(1);
        }

        /// <summary>
        /// Only data rows are handled. EFI_TYPE is parsed and used as an index into gListTypeFile;
        /// for example, "2" shows gListTypeFile[2]. A value that is not numeric, or out of range,
        /// throws.
        /// </summary>
        protected void gvExternalFileImportMt_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    Label lblTypeFile = (Label)(e.Row.FindControl("colTypeFile"));
                    lblTypeFile.Text = MeldaNexBr.gListTypeFile[int.Parse(DataBinder.Eval(e.Row.DataItem, "EFI_TYPE").ToString())];

                    // A null date gives an empty string here and leaves the label unchanged.
                    var EFI_REGDATE = DataBinder.Eval(e.Row.DataItem, "EFI_REGDATE").ToString();
                    Label lblEFI_REGDATE = (Label)(e.Row.FindControl("colEFI_REGDATE"));
                    if (!string.IsNullOrEmpty(EFI_REGDATE))
                        lblEFI_REGDATE.Text = Convert.ToDateTime(EFI_REGDATE).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());

                    var EFID_REGDATE = DataBinder.Eval(e.Row.DataItem, "EFID_REGDATE").ToString();
                    Label lblEFID_REGDATE = (Label)(e.Row.FindControl("colEFID_REGDATE"));
                    if (!string.IsNullOrEmpty(EFID_REGDATE))
                        lblEFID_REGDATE.Text = Convert.ToDateTime(EFID_REGDATE).ToString(ConfigurationManager.AppSettings["DateTimeOutPutConfig"].ToString());

                    // col RowId
                    gvExternalFileImportMt.Columns[0].ItemStyle.Width = 10;
                    gvExternalFileImportMt.Columns[0].ItemStyle.Wrap = false;
                    // col EFI_REGDATE
                    gvExternalFileImportMt.Columns[2].ItemStyle.Width = 90;
                    gvExternalFileImportMt.Columns[2].ItemStyle.Wrap = false;
                    // col EFI_PROCESSDATE
                    gvExternalFileImportMt.Columns[5].ItemStyle.Width = 90;
                    gvExternalFileImportMt.Columns[5].ItemStyle.Wrap = false;
                    // col EFI_PCOUNT
                    gvExternalFileImportMt.Columns[6].ItemStyle.Width = 50;
                    gvExternalFileImportMt.Columns[6].ItemStyle.Wrap = false;
                    // col EFI_PCOUNTOK
                    gvExternalFileImportMt.Columns[7].ItemStyle.Width = 90;
                    gvExternalFileImportMt.Columns[7].ItemStyle.Wrap = false;
                    // col EFI_PCOUNTERROR
                    gvExternalFileImportMt.Columns[8].ItemStyle.Width = 70;
                    gvExternalFileImportMt.Columns[8].ItemStyle.Wrap = false;
                    // col EFI_SUCCESS
                    gvExternalFileImportMt.Columns[9].ItemStyle.Width = 70;
                    gvExternalFileImportMt.Columns[9].ItemStyle.Wrap = false;
                    // col EFI_ERROR
                    gvExternalFileImportMt.Columns[10].ItemStyle.Width = 70;
                    gvExternalFileImportMt.Columns[10].ItemStyle.Wrap = false;
                    // col EFID_REGDATE
                    gvExternalFileImportMt.Columns[12].ItemStyle.Width = 135;
                    gvExternalFileImportMt.Columns[12].ItemStyle.Wrap = false;
                    // col EFID_SUCCESS
                    gvExternalFileImportMt.Columns[13].ItemStyle.Width = 40;
                    gvExternalFileImportMt.Columns[13].ItemStyle.Wrap = false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The CommandArgument is the row's index in the Rows of the current page. The row's
        /// hidRowId value is passed as RowId to the detail page.
        /// </summary>
        protected void gvExternalFileImportMt_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Consultar")
            {
                string UrlConsult;
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow selectedRow = gvExternalFileImportMt.Rows[index];
                HiddenField hidRowId = (HiddenField)selectedRow.FindControl("hidRowId");

                UrlConsult = this.MasterPage.BaseURL + @"Seltefen/IntegrZalriTro/frmExternalFileImportDtList.aspx?RowId=" + hidRowId.Value;

                Response.Redirect(UrlConsult);
            }
        }
        #endregion
    }
}

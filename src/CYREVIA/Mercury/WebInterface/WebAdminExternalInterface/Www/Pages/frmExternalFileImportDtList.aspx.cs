/*
 * Lists the detail lines of one import batch, whose id is given in the RowId query string. On the
 * first request the id is checked and stored in a hidden field, the batch header is loaded into
 * text boxes and then one page of detail rows is bound. Later paging calls and reloads take the id
 * from the hidden field and the page from Wuc_Paginacao1. While rows are bound, each status code
 * becomes a text or a control: a rejected row gets a link to its rejects, and an error row can get
 * a checkbox used by the Process button. Processing sends each checked row to
 * ExternalFileImportDt.TreatProcessLineError and then rebinds page 1.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.GarvaRo;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExternalFileImportDtList : BaseSeltefenPage, IPaging
    {
        #region Properties

        /// <summary>
        /// ID de diretório
        /// </summary>
        private decimal gEFI_Id;

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion
        #region Methods local

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        private void Interface_LoadPage()
        {
            try
            {
                this.MasterPage.AddJavaScript("Pages/frmExternalFileImportDtList.js");
                this.HasGrid = true;
                this.LoadHeader();
                this.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!Page.IsPostBack)
                {
                    /// Validação query string obrigatório
                    if (Request.QueryString["RowId"] == null || String.IsNullOrEmpty(Request.QueryString["RowId"].ToString()))
                    {
                        // A missing or empty RowId throws with an empty message. The catch below
                        // shows it as an alert, and nothing is loaded.
                        throw new Exception("");
                    }

                    gEFI_Id = Request.QueryString["RowId"].DBToDecimal();
                    // The hidden field carries the id across postbacks. gEFI_Id is set only here,
                    // so on a postback it keeps its default of 0.
                    this.hidRowEditId.Value = gEFI_Id.ToString();

                    // The header must load before the list, because RowDataBound compares
                    // txtEfiType.Text to decide whether error rows get a checkbox.
                    this.LoadExternalFileImportMt();

                    this.Interface_LoadExternalFileImportDtList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void Interface_LoadExternalFileImportDtList()
        {
            this.Interface_LoadExternalFileImportDtList(Wuc_Paginacao1.atualpage);
        }

        /// <summary> 
        /// Carrega dados do cabeçalho 
        /// </summary> 
        private void LoadExternalFileImportMt()
        {
            OperationResult vOpResult = new OperationResult();

            DataFieldCollection vDataFieldCollection = new DataFieldCollection();
            vDataFieldCollection.Add(TableDefinitions.ExternalFileImportMtTd._EFI_ID, hidRowEditId.Value);
            // The batch is looked up by the id in hidRowEditId, not by gEFI_Id.
            DataTable vDT = Select.TableFrom(QueryDictionaries.GarvaRo.ExternalFileImportMtQd.qExternalFileImportMtById, vDataFieldCollection, LocalInstance.ConnectionInfo);

            if (vDT.Rows.Count <= 0)
            {
                // When no batch is found, this message reaches the alert in Interface_LoadPage and
                // the detail list is not bound.
                throw new Exception("Lote inexistente.");
            }

            this.txtEfiFileName.Text = vDT.Rows[0][TableDefinitions.ExternalFileImportMtTd._EFI_FILENAME.Name].ToString();
            // EFI_TYPE is parsed as an int and used as an index into gListTypeFile. A stored 0
            // shows the first entry, the one RowDataBound excludes from reprocessing. A value
            // outside the list throws.
            this.txtEfiType.Text = MeldaNexBr.gListTypeFile[int.Parse(vDT.Rows[0][TableDefinitions.ExternalFileImportMtTd._EFI_TYPE.Name].ToString())];
            this.txtEfiExtCode.Text = vDT.Rows[0][TableDefinitions.ExternalFileImportMtTd._EFI_EXTCODE.Name].ToString();
            this.txtEfiRegQty.Text = vDT.Rows[0][TableDefinitions.ExternalFileImportMtTd._EFI_REGQTY.Name].ToString();
            this.txtEfiRegDate.Text = vDT.Rows[0][TableDefinitions.ExternalFileImportMtTd._EFI_REGDATE.Name].ToString();
        }

        private void Interface_LoadExternalFileImportDtList(int pPage)
        {
            OperationResult vOpResult = new OperationResult();
            // The page size comes from the settings and is converted with Convert.ToInt32. The
            // batch id is passed as the hidden field's text.
            vOpResult = ExternalFileImportDt.List(
                LocalInstance.ConnectionInfo,
                hidRowEditId.Value,
                pPage,
                Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (vOpResult.IsValid)
            {
                Data vData = (Data)vOpResult.ReturnObject;
                this.gvExternalFileImportDt.DataSource = vData.dataTable;
                this.gvExternalFileImportDt.DataBind();
                // Wuc_Paginacao1 receives the paging data returned with this page.
                Wuc_Paginacao1.Paging(vData.paging);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(vOpResult.GetErrorMessages());
            }
        }

        #endregion
        #region Events

        public void PopulateSource(Data.Paging paging)
        {
            // The paging argument is not used; the page number is read from
            // Wuc_Paginacao1.atualpage.
            this.Interface_LoadExternalFileImportDtList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Exibi os dados no formulário
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GridViewRowEventArgs"/> instance containing the event data.</param>
        protected void gvExternalFileImportDt_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkButton lbtnStatus = ((LinkButton)e.Row.FindControl("btnStatus"));
                CheckBox cbCheck = ((CheckBox)e.Row.FindControl("chkadd"));

                string vEFID_Status = DataBinder.Eval(e.Row.DataItem, "EFID_STATUS").ToString();
                Label txtEFID_Status = ((Label)e.Row.FindControl("colEFID_STATUS"));

                string vEFID_RegDate = DataBinder.Eval(e.Row.DataItem, "EFID_REGDATE").ToString();
                Label txtEFID_RegDate = ((Label)e.Row.FindControl("colEFID_REGDATE"));
                // An empty date leaves the label untouched. Convert.ToDateTime parses the text
                // with the current culture before it is reformatted with DateTimeOutPutConfig.
                if (!string.IsNullOrEmpty(vEFID_RegDate))
                    txtEFID_RegDate.Text = Convert.ToDateTime(vEFID_RegDate).ToString(ConfigurationManager.AppSettings["DateTimeOutPutConfig"].ToString());

                // RowCommand uses this row index to find the row again in
                // gvExternalFileImportDt.Rows.
                lbtnStatus.CommandArgument = e.Row.RowIndex.ToString();

                // The checkbox and link start hidden, and only the "R" and "E" branches show one
                // of them.
                cbCheck.Visible = false;
                lbtnStatus.Visible = false;                
                // A rejected row shows a "Rejeitado" link in place of the status label.
                if (vEFID_Status == "R")
                {
                    lbtnStatus.CommandName = "Reject";
                    lbtnStatus.Text = "Rejeitado";
                    lbtnStatus.Visible = true;
                   
                    txtEFID_Status.Visible = false;
                }
                else if (vEFID_Status == "E")
                {
                    txtEFID_Status.Text = "Erro";

                    // Error rows get a checkbox only when the batch type differs from the first
                    // gListTypeFile entry. For a type-0 batch an error row shows just "Erro".
                    if (this.txtEfiType.Text != MeldaNexBr.gListTypeFile[0])
                    {
                        cbCheck.Visible = true;
                        // The page-level Process button is made visible once any eligible error
                        // row is bound; this handler never hides it.
                        btnProcess.Visible = true;
                    }
                }
                else if (vEFID_Status == "W")
                {
                    txtEFID_Status.Text = "Aguardando";
                }
                else if (vEFID_Status == "A")
                {
                    txtEFID_Status.Text = "Concluído";
                }
                else
                {
                    txtEFID_Status.Text = "Desconhecido";
                }
            }
            else
            {
                // This runs for every non-data row, such as the header, and sets the same style on
                // the column at index 8 each time.
                this.gvExternalFileImportDt.Columns[8].ItemStyle.Width = 30;
                this.gvExternalFileImportDt.Columns[8].ItemStyle.Wrap = false;
            }
        }

        /// <summary>
        /// Abi a para rejeitar os registros
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GridViewCommandEventArgs"/> instance containing the event data.</param>
        protected void gvExternalFileImportDt_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Reject")
            {
                // The argument is the row index that RowDataBound stored on the link.
                int vRowIndex = Convert.ToInt32(e.CommandArgument);

                #region Status do registro;

                GridViewRow gvrow = gvExternalFileImportDt.Rows[vRowIndex];
                HiddenField hidRowId = (HiddenField)gvrow.FindControl("hidRowId");

                // The rejects page is opened for that row's id, which is read from its hidRowId
                // field.
                string vURL = this.MasterPage.BaseURL + "Seltefen/IntegrZalriTro/frmExternalRejectCardList.aspx?RowId=" + hidRowId.Value;
                Response.Redirect(vURL);
                #endregion
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            string vURL = this.MasterPage.BaseURL + "Seltefen/IntegrZalriTro/frmExternalFileImportMtList.aspx";
            Response.Redirect(vURL);

        }

        /// <summary>
        /// Botão Processar registros selecionados.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnProcess_Click(object sender, EventArgs e)
        {
            #region Declaração de variaveis
            OperationResult vOpresult = null;
            DataFieldCollection vDataFieldCollection;
            #endregion
            try
            {
			    #region ExternalFileImportMt.
                                 
                CheckBox Chk;
                foreach (GridViewRow Grow in gvExternalFileImportDt.Rows)
                {
                    if (Grow.RowType == DataControlRowType.DataRow)
                    {
                        Chk = (CheckBox)Grow.FindControl("chkadd");
                        // Only rows whose checkbox was made visible for an error status, and which
                        // the user then checked, are processed.
                        if (Chk.Visible && Chk.Checked)
                        {
                            vDataFieldCollection = new DataFieldCollection();
                            // The detail id comes from the grid's DataKeys at the same row index.
                            vDataFieldCollection.Add(TableDefinitions.ExternalFileImportDtTd._EFID_ID, gvExternalFileImportDt.DataKeys[Grow.RowIndex].Value.ToString());
                            // Every processed row gets the fixed value "ZALRITRO" as its
                            // EFID_REGUSER.
                            vDataFieldCollection.Add(TableDefinitions.ExternalFileImportDtTd._EFID_REGUSER, "ZALRITRO"); 

                            vOpresult = ExternalFileImportDt.TreatProcessLineError(LocalInstance.ConnectionInfo, vDataFieldCollection);

                            // A failing row raises its own alert, and the loop goes on to the
                            // other checked rows.
                            if (!vOpresult.IsValid)
                            {
                              this.MasterPage.JavaScriptAlert(vOpresult.GetErrorMessages());
                            }
                        }
                    }
                }
                #endregion

                // The list is rebound from page 1, so RowDataBound runs again and shows the new
                // statuses.
                Interface_LoadExternalFileImportDtList(1);
              
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion
    }
}

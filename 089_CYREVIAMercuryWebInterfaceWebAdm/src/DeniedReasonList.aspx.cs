using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.DataObjects.StatusGenerationRelation;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Classe de Interface: Tela de Lista de Usos com Motivo de Negação.
    /// </summary>
    public partial class DeniedReasonList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        #region Properties

        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        protected new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Carrega a lista na página atual
        /// </summary>
        private void Interface_LoadList()
        {
            // This reloads the page the pager currently holds, so the current page is kept rather
            // than reset to the first.
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Método que carrega a grid de usos com motivo de negação.
        /// </summary>
        /// <param name="pPage"></param>
        private void Interface_LoadList(int pPage)
        {
            OperationResult objOpeResult;
            OperationResult objValidator;
            Data objData;
            string[] objCardInfo;
            Dictionary<string, object> parameters;

            //Valida os campos de filtro
            objValidator = ValidateFields();

            // When validation fails, no query runs and the grid keeps whatever it showed before.
            if (objValidator.IsValid)
            {
                parameters = GetFilters();
                if (parameters == null)
                    return;

                try
                {
                    //Consulta procedure que deseja executar
                    objCardInfo = txtCard.Text.Split('.');
                    objOpeResult = CardUsageQueries.ListUsageWithDeniedReason(LocalInstance.ConnectionInfo,
                                                                          parameters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                    if (objOpeResult.IsValid)
                    {
                        objData = (Data)objOpeResult.ReturnObject;

                        //Resulta na Lista de Registros
                        grdDeniedReasonList.DataSource = objData.dataTable;
                        grdDeniedReasonList.DataBind();

                        //Exibe a Grid de resultados
                        grdDeniedReasonList.Visible = true;

                        Wuc_Paginacao1.Paging(objData.paging);
                        // The pager is shown only when the current page has rows, so an empty
                        // result shows an empty grid with no pager.
                        Wuc_Paginacao1.Visible = objData.dataTable.Rows.Count > 0;
                    }
                    else
                        this.MasterPage.JavaScriptAlert(objOpeResult.GetErrorMessages());
                }
                catch (Exception ex)
                {
                    this.MasterPage.JavaScriptAlert(ex.Message);
                }
            }
            else
                this.MasterPage.JavaScriptAlert(objValidator.GetErrorMessages());
        }

        /// <summary>
        /// Valida Dados
        /// </summary>
        /// <returns></returns>
        private OperationResult ValidateFields()
        {
            DateTime StartDate;
            DateTime EndDate;
            TimeSpan StartHour;
            TimeSpan EndHour;
            string Start;
            string End;
            OperationResult objOpe = new OperationResult();
            if (string.IsNullOrEmpty(txtStartDate.Text) || string.IsNullOrEmpty(txtStartHour.Text) || string.IsNullOrEmpty(txtEndDate.Text) || string.IsNullOrEmpty(txtEndHour.Text))
            {
                objOpe.AddErrorMessage("NoDateFilterSelected");
            }
            else
            {
                if (!DateTime.TryParse(txtStartDate.Text, out StartDate))
                {
                    objOpe.AddErrorMessage("InvalidStartDate");
                }

                if (!TimeSpan.TryParse(txtStartHour.Text, out StartHour))
                {
                    objOpe.AddErrorMessage("InvalidStartHour");
                }

                if (!DateTime.TryParse(txtEndDate.Text, out EndDate))
                {
                    objOpe.AddErrorMessage("InvalidEndDate");
                }

                // The ":59" turns an hour typed as "18:30" into "18:30:59", so the end of the
                // range takes in every second of its last minute. GetFilters appends the same
                // suffix to ENDDATE, and the two must stay in step.
                if (!TimeSpan.TryParse(txtEndHour.Text + ":59", out EndHour))
                {
                    objOpe.AddErrorMessage("InvalidEndHour");
                }

                Start = StartDate.ToString("dd/MM/yyyy") + " " + StartHour;
                End = EndDate.ToString("dd/MM/yyyy") + " " + EndHour;

                // Both strings are rebuilt in dd/MM/yyyy and read back with the current culture,
                // so this comparison only holds where that culture reads day before month. If a
                // field failed to parse above, its default value is used here and the error list
                // already carries the reason.
                if (DateTime.Parse(End) < DateTime.Parse(Start))
                {
                    objOpe.AddErrorMessage("InvalidDate");                   
                }
            }

            return objOpe;
        }

        /// <summary>
        /// Processa a inicialização da Página.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // These flags are set before LoadHeader, which is expected to read them to include
                // the grid, mask and calendar support.
                HasGrid = true;
                HasMaskedInput = true;
                HasCalendar = true;

                base.LoadHeader();

                if (!Page.IsPostBack)
                {
                    // Modes are loaded before reasons because LoadComboDeniedReason reads the
                    // selected mode. This runs only on the first request, so the choices are kept
                    // across postbacks.
                    LoadComboDeniedReasonMode();
                    LoadComboDeniedReason();
                    Interface_ClearFields();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Retorna a lista de filtros contidos na tela sob a forma de chave e valor.
        /// </summary>
        /// <returns>Retorna a lista de filtros contidos na tela sob a forma de chave e valor.</returns>
        private Dictionary<string, object> GetFilters()
        {
            Dictionary<string, object> Filters = new Dictionary<string, object>();
            try
            {
                if (!string.IsNullOrEmpty(txtVehicle.Text))
                    Filters.Add("VEH_ID", txtVehicle.Text);

                if (!string.IsNullOrEmpty(txtCard.Text))
                {
                    // The card is read as dot-separated parts: first the issuer, then the card id,
                    // then the serial, which may end in a "-" suffix that is cut off. For example,
                    // "12.34.5678-9" gives ISS_ID 12, CD_ID 34 and CRD_SNR 5678. With fewer than
                    // three parts the indexing throws, and the catch below shows the error and
                    // returns no filters, so no query runs.
                    Filters.Add("ISS_ID", txtCard.Text.Split('.')[0].ToString());
                    Filters.Add("CD_ID", txtCard.Text.Split('.')[1].ToString());
                    Filters.Add("CRD_SNR", txtCard.Text.Split('.')[2].ToString().Split('-')[0].ToString());
                }

                if (!string.IsNullOrEmpty(txtStartDate.Text))
                    Filters.Add("STARTDATE", Convert.ToDateTime(txtStartDate.Text + " " + txtStartHour.Text));

                if (!string.IsNullOrEmpty(txtEndDate.Text))
                    Filters.Add("ENDDATE", Convert.ToDateTime(txtEndDate.Text + " " + txtEndHour.Text + ":59"));

                if (ddlDeniedReasonMode.SelectedValue == "Todos")
                    Filters.Add("DRM_ID", null);
                else
                    Filters.Add("DRM_ID", ddlDeniedReasonMode.Text);

                if (ddlDeniedReason.SelectedValue == "Todos")
                    Filters.Add("DR_ID", null);
                else
                    Filters.Add("DR_ID", ddlDeniedReason.Text);

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
                Filters = null;
            }

            return Filters;

        }

        /// <summary>
        /// Remove a mascara do campo de texto.
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private string ClearMask(string pValue)
        {
            return pValue.Replace(".", string.Empty).Replace("-", String.Empty).Replace("(", String.Empty).Replace(")", String.Empty).Replace(" ", String.Empty);
        }

        /// <summary>
        /// Limpa os Campos
        /// </summary>
        private void Interface_ClearFields()
        {
            try
            {
                txtVehicle.Text = string.Empty;
                txtCard.Text = string.Empty;
                txtStartDate.Text = string.Empty;
                txtStartHour.Text = GetLocalResourceObject("StartHour").ToString();
                txtEndDate.Text = string.Empty;
                txtEndHour.Text = GetLocalResourceObject("EndHour").ToString();
                ddlDeniedReasonMode.SelectedValue = "Todos";
                ddlDeniedReason.SelectedValue = "Todos";
                grdDeniedReasonList.DataSource = null;
                grdDeniedReasonList.DataBind();
                grdDeniedReasonList.Visible = false;
                Wuc_Paginacao1.Visible = false;
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carrega a combo de Modo de Motivo de Negação
        /// </summary>
        private void LoadComboDeniedReasonMode()
        {
            ddlDeniedReasonMode.Items.Clear();
            // AppendDataBoundItems keeps the placeholder item added below when DataBind runs.
            // Otherwise binding would replace it.
            ddlDeniedReasonMode.AppendDataBoundItems = true;
            ddlDeniedReasonMode.DataTextField = DeniedReasonModeTd._DRM_DESCRIPTION.Name;
            ddlDeniedReasonMode.DataValueField = DeniedReasonTd._DRM_ID.Name;
            ddlDeniedReasonMode.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), null));
            ddlDeniedReasonMode.DataSource = (DataTable)DeniedReason.LoadComboDeniedReasonMode(LocalInstance.ConnectionInfo).ReturnObject;
            ddlDeniedReasonMode.DataBind();
        }

        /// <summary>
        /// Carrega a combo de Motivo de Negação.
        /// </summary>
        private void LoadComboDeniedReason()
        {
            OperationResult objOpe;
            DataFieldCollection objField = new DataFieldCollection();

            if (ddlDeniedReasonMode.SelectedValue != null && ddlDeniedReasonMode.SelectedValue != "Todos")
                objField.Add(DeniedReasonTd._DRM_ID, this.ddlDeniedReasonMode.SelectedValue);

            objOpe = DeniedReason.ListDeniedReason(LocalInstance.ConnectionInfo, objField);

            if (objOpe.IsValid)
            {
                // The items are cleared before the placeholder is added again.
                // AppendDataBoundItems is true, so without the clear each change of mode would
                // stack new items on top of the old ones.
                ddlDeniedReason.Items.Clear();
                ddlDeniedReason.AppendDataBoundItems = true;
                ddlDeniedReason.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), null));
                ddlDeniedReason.DataSource = (DataTable)objOpe.ReturnObject;
                ddlDeniedReason.DataValueField = "DR_ID";
                ddlDeniedReason.DataTextField = "DR_DESCRIPTION";
                ddlDeniedReason.DataBind();
            }
            else
            {
                ddlDeniedReason.DataSource = (DataTable)objOpe.ReturnObject;
                ddlDeniedReason.DataBind();

                this.MasterPage.JavaScriptAlert(objOpe.GetErrorMessages());
            }
        }

        #endregion

        #region DeniedReasonList_SelectedIndexChanged

        /// <summary>
        /// Metodo responsavel por popular a combo de motivo de negação
        /// </summary>
        protected void ddlDeniedReasonMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadComboDeniedReason();
        }

        #endregion

        #region Page_Load

        /// <summary>
        /// Página carregada.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Button_Click

        /// <summary>
        /// Botão Voltar pressionado.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        /// <summary>
        /// Botão Filter pressionado.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadList(1);
        }

        /// <summary>
        /// Botão Clear pressionado.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFields();
        }

        #endregion   

        #region grdDeniedReasonList_RowDataBound

        /// <summary>
        /// Formata o campo de data
        /// </summary>      
        protected void grdDeniedReasonList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;

                if (drv["CU_DATETIME"] != null && drv["CU_DATETIME"] != DBNull.Value)
                {
                    // The cell bound to this value gets text in the configured
                    // DateOutPutConfig format before the cells render. Null and DBNull values are
                    // left as they are.
                    foreach (TableCell objCell in e.Row.Cells)
                    {
                        DataControlFieldCell objFieldCell = objCell as DataControlFieldCell;
                        BoundField objBound = objFieldCell != null ? objFieldCell.ContainingField as BoundField : null;
                        if (objBound != null && objBound.DataField == "CU_DATETIME")
                            objCell.Text = Convert.ToDateTime(drv["CU_DATETIME"]).ToString(System.Configuration.ConfigurationManager.AppSettings["DateOutPutConfig"]);
                    }
                }
            }
        }

        #endregion

        public void PopulateSource(Data.Paging paging)
        {
            // This is called by the pager. It reloads the page the pager holds as current, so the
            // paging argument is not read here.
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }
    }
}

/*
 * Code-behind of a page that shows one scheduled-hours record read-only and lets the user set a
 * quantity per action in a repeater. It needs RowEditId in the query string. On the first request
 * it loads the record's hour, maximum quantity and group description, then binds the action rows
 * from ScheduledHoursXTpsAction.List for that record. On save, each repeater row's hidden action
 * id and typed quantity go into a dictionary, and their sum is checked against the maximum
 * quantity shown in txtMaxQtde. The dictionary is then passed to ScheduledHoursXTpsAction.Save
 * with the record id from hidRowEditId. Failures at each step become alert messages on the master
 * page.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ScheduledHoursXTpsAction : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Attributes
        /// <summary>
        /// Set from the query string on the first request and used by LoadEditData and
        /// LoadActionsGrid; it is not kept across postbacks, so the save handler reads
        /// hidRowEditId.
        /// </summary>
        private decimal gRowEditId;
        #endregion

        #region Property

        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs on every request: the grid, validation and masked-input flags are set before
        /// LoadHeader. Data loads only on the first request, so posted quantities are not rebound
        /// over on save.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasValidation = true;
                this.HasMaskedInput = true;
                this.HasGrid = true;

                this.LoadHeader();
                this.MasterPage.AddJavaScriptBodyOnLoad(
                                  "SetDatepickers();");

                if (!Page.IsPostBack)
                {

                    this.PrepareToEdit();

                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// A missing or empty RowEditId is turned into an exception with a localized message and
        /// shown as an error alert, leaving the fields and grid empty.
        /// </summary>
        private void PrepareToEdit()
        {
            try
            {
                if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
                {
                    throw new Exception(GetLocalResourceObject("EditRegisterNotFound").ToString());
                }
                else
                {
                    gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                    hidRowEditId.Value = gRowEditId.ToString();
                }

                //Se for select, ele busca os detalhes do item.
                if (Convert.ToDecimal(hidRowEditId.Value) > 0)
                {

                    // Loading runs only for a positive id, so RowEditId=0 passes the check above
                    // but loads nothing.
                    LoadEditData(Convert.ToDecimal(hidRowEditId.Value));
                    this.LoadActionsGrid();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Carrega o formulário para edição do registro.
        /// </summary>
        private void LoadEditData(decimal pSHO_ID)
        {
            DataTable _dt;
            OperationResult _OpRes;
            DataFieldCollection _dataFieldColl = new DataFieldCollection();

            // The filter uses gRowEditId, which PrepareToEdit sets from the same query string
            // value it passes in as pSHO_ID.
            _dataFieldColl.Add(TableDefinitions.ScheduledHoursTd._SHO_ID, gRowEditId);

            _OpRes = ScheduledHours.List(LocalInstance.ConnectionInfo, _dataFieldColl);

            if (_OpRes.IsValid)
            {
                _dt = (DataTable)_OpRes.ReturnObject;

                if (_dt.Rows.Count > 0)
                {
                    //Preenche os campos 
                    txtHours.Text = _dt.Rows[0][TableDefinitions.ScheduledHoursTd._SHO_HOUR.Name].ToString();
                    txtMaxQtde.Text = _dt.Rows[0][TableDefinitions.ScheduledHoursTd._SHO_QTYMAX.Name].ToString();
                    // The group is shown as text from the row's SHOG_DESC column rather than as a
                    // list, so it cannot be changed on this page.
                    txtScheduleHoursGroup.Text = _dt.Rows[0][TableDefinitions.ScheduledHoursGroupTd._SHOG_DESC.Name].ToString();
                        
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(_OpRes.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds rptActions to the action rows for the current record. A failed query is thrown
        /// with its full error messages and caught below as an alert.
        /// </summary>
        private void LoadActionsGrid()
        {
            OperationResult _opres = new OperationResult();
            DataFieldCollection dataFieldCollection = null;

            try
            {
                dataFieldCollection = new DataFieldCollection();

                
                dataFieldCollection.Add(TableDefinitions.ScheduledHoursTd._SHO_ID, gRowEditId);


                _opres = CYREVIA.Mercury.DataObjects.ScheduledHoursXTpsAction.List(LocalInstance.ConnectionInfo, dataFieldCollection);
                if (_opres.IsValid)
                {
                    this.rptActions.DataSource = _opres.ReturnObjectDataTable;
                    rptActions.DataBind();
                }
                else
                {
                    throw new Exception(_opres.GetFullErrorMessages());
                }
            }
            catch (Exception err)
            {
                this.MasterPage.JavaScriptAlert(err.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Item and alternating rows reach an empty case, so binding adds nothing per row.
        /// </summary>
        protected void rptActions_ItemDataBound(object source, RepeaterItemEventArgs e)
        {
            switch (e.Item.ItemType)
            {
                case ListItemType.Item:
                case ListItemType.AlternatingItem:
                    break;
            }
        }


        #endregion

        #region Events


        /// <summary>
        /// Reads every repeater row into a map of action id to quantity, checks the summed
        /// quantities against the record's maximum, then saves the whole map in one call.
        /// </summary>
        protected void btnSave_Click(object source, EventArgs e)
        {
            HtmlInputText _txtTPSA_QTY = null;
            HtmlInputHidden _hidTPSA_ID = null;

            decimal _TPSA_ID = 0;
            decimal _TPSA_QTY = 0;
            decimal totalQty = 0;
            
            Dictionary<decimal, decimal> _dataDictionary = new Dictionary<decimal, decimal>();
            DataFieldCollection _dataFieldCollection = null;
            OperationResult _opResult = null;

            try
            {
                // Each row must contain a hidTPSA_ID hidden input and a txtTPSA_QTY text input;
                // otherwise the cast or the Value read fails and the catch below shows it as an
                // alert.
                foreach (RepeaterItem _ListItem in rptActions.Items)
                {                    
                    _hidTPSA_ID = (HtmlInputHidden)_ListItem.FindControl("hidTPSA_ID");
                    _txtTPSA_QTY = (HtmlInputText)_ListItem.FindControl("txtTPSA_QTY");


                    // An empty hidden id or quantity counts as 0.
                    if (!string.IsNullOrEmpty(_hidTPSA_ID.Value))
                    {
                        _TPSA_ID = _hidTPSA_ID.Value.DBToDecimal();
                    }
                    else
                    {
                        _TPSA_ID = 0;
                    }

                    if (!string.IsNullOrEmpty(_txtTPSA_QTY.Value))
                    {
                        _TPSA_QTY = _txtTPSA_QTY.Value.DBToDecimal();
                    }
                    else
                    {
                        _TPSA_QTY = 0;
                    }

              
                    // Rows with a positive id and a positive quantity keep their quantity; any
                    // other row is stored as 0. Every row without a positive id uses key 0, so a
                    // second such row, or two rows with the same action id, makes Dictionary.Add
                    // throw into the catch below.
                    if (_TPSA_ID > 0 && _TPSA_QTY > 0)
                    {
                        _dataDictionary.Add(_TPSA_ID, _TPSA_QTY);
                    }
                    else
                    {
                        _dataDictionary.Add(_TPSA_ID, 0);
                    }

                    //Faz o somatorio do campo antes de salvar
                    totalQty = totalQty + (_TPSA_QTY > 0 ? _TPSA_QTY : 0);
                }

                // Only positive quantities add to the total, including those on rows without an
                // id. Example: quantities 3, 2, empty and -1 with a maximum of 10 give 5, so the
                // save goes ahead; 6 and 5 give 11 and the over-limit alert is shown.
                if (totalQty <= txtMaxQtde.Text.DBToDecimal())
                {
                    _dataFieldCollection = new DataFieldCollection();

                    _dataFieldCollection.Add(TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID, hidRowEditId.Value.DBToDecimal());
                    // The register user sent here is this fixed string, not the session user name
                    // used by the form pages.
                    _dataFieldCollection.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGUSER, "UNAT_SERVER");

                    _opResult = CYREVIA.Mercury.DataObjects.ScheduledHoursXTpsAction.Save(LocalInstance.ConnectionInfo, _dataDictionary, _dataFieldCollection);

                    if (_opResult.IsValid)
                    {
                        // On success the browser returns to the list page with the record id in
                        // RowEditId.
                        this.Response.Redirect("ScheduledHoursList.aspx?RowEditId=" + hidRowEditId.Value);
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(_opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("MaxQuantityExceeded").ToString(), BaseMaster.JavaScriptAlertType.Error);
                    return;
                }
            }
            catch (Exception err)
            {
                this.MasterPage.JavaScriptAlert(err.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void btnBack_Click(object source, EventArgs e)
        {
            Response.Redirect("ScheduledHoursList.aspx");
        }

        #endregion
    }
}

/*
 * Edits which active POS functions belong to one POS operator group, identified by the POG_ID
 * query string value. On the first request it fills a list box with every active function and
 * writes the group's assigned function IDs into a hidden field as a semicolon-separated string. On
 * save it splits that hidden value back into one field collection per function and passes them,
 * with the group ID, to PosOperatorGroupsXFunctions.Save. A successful save redirects to the
 * groups list. Failed data calls and caught exceptions are shown as JavaScript alerts through the
 * master page instead of being rethrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Formulario de Grupos de Operadores POS por Funciones
    /// </summary>
    public partial class PosOperatorGroupsXFunctionsForm : BaseSeltefenPage
    {
        #region Eventos

        #region Interface_LoadPage()
        /// <summary>
        /// Carga inicial de los datos
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // LoadHeader runs on every request, including postbacks, while the list and the
                // form load only on the first request, so the values posted on save are not
                // replaced before the button handler reads them.
                LoadHeader();

                if (!IsPostBack)
                {
                    //Llenar la lista de las funciones
                    LoadListFunctions();

                    // carga forma
                    LoadForm();
                }
            }
            catch (Exception ex)
            {
                // Any exception here is shown as an alert and the page still renders.
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion

        #region LoadForm()
        /// <summary>
        /// Carga el nombre del grupo de operadores POS y las funciones
        /// ya asignadas al grupo recibido en el QueryString
        /// </summary>
        private void LoadForm()
        {
            try
            {
                //Cargar el nombre del grupo de operadores POS
                OperationResult opeRes = PosOperatorGroups.GetRow(LocalInstance.ConnectionInfo, (Request.QueryString["POG_ID"]).DBToDecimal());
                // opeRes is reused for the second call, so the check below reports whichever call
                // failed: the group lookup if it failed, otherwise the listing of the group's
                // functions.
                if (opeRes.IsValid)
                {
                    litPOG_DESC.Text = ((DataRow)opeRes.ReturnObject)[TableDefinitions.PosOperatorGroupsTd._POG_DESC.Name].ToString();

                    //Obtener todas las funciones seleccionadas para este grupo de operadores POS
                    opeRes = PosOperatorGroupsXFunctions.ListByGroup(LocalInstance.ConnectionInfo, (Request.QueryString["POG_ID"]).DBToDecimal());
                    if (opeRes.IsValid)
                    {
                        DataTable dt = (DataTable)opeRes.ReturnObject;
                        //Setear las funciones seleccionadas al componente
                        foreach (DataRow row in dt.Rows)
                        {
                            // Builds the hidden value as IDs joined by ';', appending to whatever
                            // the field already holds; for example, rows with IDs 3, 7 and 12 give
                            // "3;7;12", with no leading separator before the first ID.
                            if (hidSelFunctions.Value == string.Empty)
                                hidSelFunctions.Value = row[TableDefinitions.PosFunctionsTd._POSF_ID.Name].ToString();
                            else
                                hidSelFunctions.Value = hidSelFunctions.Value + ";" + row[TableDefinitions.PosFunctionsTd._POSF_ID.Name].ToString();
                        }
                    }
                }
                if (!opeRes.IsValid)
                    MasterPage.JavaScriptAlert(opeRes.GetErrorMessages());
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion

        #region LoadListFunctions()
        private void LoadListFunctions()
        {
            OperationResult opeRes = new OperationResult();

            try
            {
                DataFieldCollection filters = new DataFieldCollection();
                // Only functions whose status field equals the text of RegStatus.Active are
                // offered.
                filters.Add(TableDefinitions.PosFunctionsTd._POSF_STATUS, RegStatus.Active.ToString());

                opeRes = PosFunctions.List(LocalInstance.ConnectionInfo, filters);

                if (opeRes.IsValid)
                {
                    // The items are cleared before rebinding so that a repeated load does not
                    // duplicate entries.
                    lstAllFunctions.Items.Clear();
                    lstAllFunctions.DataTextField = TableDefinitions.PosFunctionsTd._POSF_DESCRIPTION.Name;
                    lstAllFunctions.DataValueField = TableDefinitions.PosFunctionsTd._POSF_ID.Name;
                    lstAllFunctions.DataSource = (DataTable)opeRes.ReturnObject;
                    lstAllFunctions.DataBind();
                 }
                else
                    MasterPage.JavaScriptAlert(opeRes.GetErrorMessages());
            }
            catch (Exception ex)
            { MasterPage.JavaScriptAlert(ex.Message); }
        }
        #endregion

        #region Interface_SaveRegister()
        private void Interface_SaveRegister()
        {
            //Verificar que se hayan seleccionado Funciones
            OperationResult opeRes;
            List<DataFieldCollection> dfcColl = new List<DataFieldCollection>();
            // An empty hidden value leaves dfcColl empty, but Save is still called, so saving with
            // no selection sends the group with no functions.
            if (!string.IsNullOrEmpty(hidSelFunctions.Value))
            {
                // Each ID in the hidden value becomes one DataFieldCollection that pairs the group
                // with that function; for example, "3;7" produces two collections.
                foreach (string functionId in hidSelFunctions.Value.Split(';'))
                {
                    DataFieldCollection filters = new DataFieldCollection();
                    // The group ID is added here as the raw query string text, while Save receives
                    // the same value converted with DBToDecimal.
                    filters.Add(TableDefinitions.PosOperatorGroupsXFunctionsTd._POG_ID, Request.QueryString["POG_ID"]);
                    filters.Add(TableDefinitions.PosOperatorGroupsXFunctionsTd._POSF_ID, functionId);

                    dfcColl.Add(filters);
                }
            }
            opeRes = PosOperatorGroupsXFunctions.Save(LocalInstance.ConnectionInfo, (Request.QueryString["POG_ID"]).DBToDecimal(), dfcColl);
            
            if (opeRes.IsValid)
            {
                //regresa a la forma anterior
                string strURLToRedirect = MasterPage.BaseURL + @"Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx";
                // The redirect happens only after a valid save; on failure the user stays on the
                // form and sees an alert.
                Response.Redirect(strURLToRedirect);
            }
            else
                MasterPage.JavaScriptAlert(opeRes.GetErrorMessages());
        }
        #endregion

        #endregion Eventos

        #region Eventos Generados

        #region Page_Load
        /// <summary>
        /// Carga inicial de datos
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        #endregion

        #region btnSave_Click()
        /// <summary>
        /// Guarda informacion
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }
        #endregion

        #region btnBack_Click()
        /// <summary>
        /// Regreso a la lista de grupos de operadores POS
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            //regresa a la forma anterior
            string strURLToRedirect = MasterPage.BaseURL + @"Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx";
            // Leaves without saving, so any changes to the selection are discarded.
            Response.Redirect(strURLToRedirect);
        }
        #endregion

        #endregion Eventos Generados
    }
}

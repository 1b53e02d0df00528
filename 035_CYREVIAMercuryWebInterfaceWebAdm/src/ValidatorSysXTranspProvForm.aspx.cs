/*
 * Renders and saves an editable grid that maps each active transport provider (rows) against each
 * active validator system (columns) to a destination transport provider id. On every request
 * LoadForm reads the active validators, then the transport providers, then the existing mappings,
 * stopping at the first failed read. It then rebuilds tabMain with one text box per
 * provider/validator pair, prefilled from a matching mapping. Each box's ID encodes its keys, plus
 * the mapping id when one exists, and a client script binds a numeric key handler to every box.
 * btnSave_Click walks the rebuilt table, turns each box's ID and value into an insert, update or
 * deactivation record, sends them all in one Save call and reloads the grid on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using System.Data;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.Utils.Data;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{ 
    public partial class ValidatorSysXTranspProvForm : BaseSeltefenPage
    {
        /// <summary>
        /// Exposes the request's profile cast to DefaultProfile; the cast throws if the configured
        /// profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// Returns the HttpApplication that is serving the current request.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Initialize variables on every page load and click of a control
        /// </summary>
        private void Interface_LoadPage()
        {
            // Any exception from LoadHeader or LoadForm is caught here and shown to the user as an
            // error alert through the master page, so the page still renders.
            try
            {
                HasMaskedInput = true; //Set the flag to divide DateFields from MaskedField

                //Set masked flag on true if the page requires any masked inputs
                base.LoadHeader();//Load the basic sections of the header

                //Load the validator and transport provider table
                LoadForm();
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(ex.Message, (byte)EJSAlert.Error);
            }

        }


        /// <summary>
        /// load validators and transport providers and add html input fields with numeric fields
        /// </summary>
        private void LoadForm()
        {
            OperationResult result = null;
            DataTable dtValidator = null;
            DataTable dtTranspProv = null;
            DataTable dtExceptions = null;

            HtmlTableRow otr;
            HtmlTableCell otc;

            string strNumbersScript = string.Empty;
            string strScriptResult = string.Empty;

            DataRow[] drValidator;
            DataFieldCollection dfc;

            // Chains the three list calls: each read runs only if every earlier one succeeded. On
            // the first failure the table is left as it was and no message is raised.
            bool isOperationOk = true;

            // Only active validators are listed; the same rows supply both the header labels and
            // the column order of every data row.
            dfc = new DataFieldCollection();
            dfc.Add(TableDefinitions.ValidatorSysTd._VST_STATUS, RegStatus.Active.ToString());
            //Get the validator list
            result = ValidatorSys.List(LocalInstance.ConnectionInfo, dfc);

            if (result.IsValid)
            {
                dtValidator = (DataTable)result.ReturnObject;
            }
            isOperationOk = result.IsValid;

            if (isOperationOk)
            {
                dfc = new DataFieldCollection();
                // Transport providers are requested with _VST_ID set to 0 and active status as the
                // list criteria.
                dfc.Add(TableDefinitions.TransportProvidersTd._VST_ID, 0m);
                dfc.Add(TableDefinitions.TransportProvidersTd._TP_STATUS, RegStatus.Active.ToString());
                //Get the transport provider list
                result = TransportProvider.List(LocalInstance.ConnectionInfo, dfc);

                if (result.IsValid)
                {
                    dtTranspProv = (DataTable)result.ReturnObject;
                }
                isOperationOk = result.IsValid;
            }

            if (isOperationOk)
            {
                dfc = new DataFieldCollection();
                // Existing mappings are restricted to active ones, so deactivated mappings show as
                // empty boxes with a 3-part ID.
                dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_STATUS, RegStatus.Active.ToString());
                //Get the existing mappings
                result = ValidatorSysXTranspProv.List(LocalInstance.ConnectionInfo, dfc);

                if (result.IsValid)
                {
                    dtExceptions = (DataTable)result.ReturnObject;
                }
                isOperationOk = result.IsValid;
            }

            if (isOperationOk)
            {
                //Clear the current rows
                tabMain.Rows.Clear();

                /*
                 * La tabla de destinos que mostraremos el encabezado, le agregaremos un registro 
                 * que hemos creado en la tabla validation_systems de valor 0 y se mostrara antes
                 * que los dem?s registros para los cuales mostraremos los campos de texto
                 * ValidatorSysTd._VST_ID.Name ="_vst_id"
                 * 
                 */
                drValidator = dtValidator.Select(TableDefinitions.ValidatorSysTd._VST_ID.Name + " = 0");

                // Builds the header row: the first cell holds the label of the validator with id
                // 0, which heads the provider-name column.
                otr = new HtmlTableRow();
                otc = new HtmlTableCell();
                // The active validator list must contain a row with id 0; otherwise Select returns
                // an empty array and indexing it throws. Interface_LoadPage then catches that
                // exception.
                otc.InnerText = drValidator[0][TableDefinitions.ValidatorSysTd._VST_DESC.Name].ToString();
                //Add the class attribute to the header
                otc.Attributes.Add("class", "Header");
                otc.Style.Add("width", "auto");
                otr.Cells.Add(otc);

                // drValidator is reused for every nonzero validator, and the inner loop below
                // iterates this same array. That keeps each row's boxes aligned with the header
                // cells.
                drValidator = dtValidator.Select(TableDefinitions.ValidatorSysTd._VST_ID.Name + " <> 0");
                
                foreach (DataRow drZoneRow in drValidator)
                {
                    otc = new HtmlTableCell();
                    otc.InnerText = drZoneRow[TableDefinitions.ValidatorSysTd._VST_DESC.Name].ToString();
                    //Add the class attribute to the header
                    otc.Attributes.Add("class", "Header");
                    otr.Cells.Add(otc);
                }

                //Add the head to the table
                tabMain.Rows.Add(otr);

                // The table width is 150px per header cell. For example, the id-0 cell plus four
                // validators gives 5 * 150 = 750px.
                tabMain.Style.Add("width", ((otr.Cells.Count * 150).ToString() + "px"));

                /* En la tabla de datos, es donde construiremos los objetos HTML y los añadiremos, en la primera fila de la 
                 * tabla estaran los destinos obtenidos en el query previo (Existentes en la tabla Validation_Systems), en el encabezado
                 *  se le agrego una columna por que la tabla de datos necesita una columna para los origenes "Obtenidos de la tabla 
                 *  de Transporting_Provaiders" ademas se le anadira al principio de cada registro que se haga un Insert, mas el que se haga 
                 *  un Update por medio de los campos de texto que se liste y depende de la informacion.
                 *  
                 * */
                foreach (DataRow drTranspProv in dtTranspProv.Rows)
                {
                    otr = new HtmlTableRow();
                    otc = new HtmlTableCell();
                    // The first cell of each row shows the provider description, styled apart from
                    // the input cells.
                    otc.InnerText = drTranspProv[TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
                    otc.Style.Add("background-color", "#F4F4F4");
                    otc.Style.Add("padding-right", "15px");
                    otr.Cells.Add(otc);

                    String whereExp;
                    DataRow[] drExceptions;

                    foreach (DataRow drTranspProv2 in drValidator)
                    {
                        otc = new HtmlTableCell();
                        HtmlInputText otb = new HtmlInputText();

                        otb.Style.Add("width", "100px");
                        otb.Style.Add("margin-left", "12px");
                        otb.Style.Add("margin-right", "12px");
                        otb.Style.Add("text-align", "center");

                        // Filters the mappings by origin provider and destination validator. For
                        // provider 7 and validator 3 this gives "_tp_id_orig = 7 AND _vst_id_dest
                        // = 3", assuming the Name values match the column names.
                        whereExp = TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_ORIG.Name
                            + " = " + drTranspProv[TableDefinitions.TransportProvidersTd._TP_ID.Name].ToString()
                            + " AND " + TableDefinitions.ValidatorSysXTranspProvTd._VST_ID_DEST.Name
                            + " = " + drTranspProv2[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString();
                        drExceptions = dtExceptions.Select(whereExp); 
                        // Only the first matching mapping is used when several match.
                        if (drExceptions.Length > 0)
                        {
                            otb.Value = drExceptions[0][TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_DEST.Name].ToString();
                            // With an existing mapping, the ID carries four underscore-separated
                            // parts. For example, mapping 12, provider 7 and validator 3 give
                            // "TXT_12_7_3", which btnSave_Click treats as an update.
                            otb.ID = "TXT" + "_" + drExceptions[0][TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_ID.Name].ToString()
                                + "_" + drTranspProv[TableDefinitions.TransportProvidersTd._TP_ID.Name].ToString()
                                + "_" + drTranspProv2[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString();
                        }
                        else
                        {
                            // Without a mapping, the ID has three parts, such as "TXT_7_3", which
                            // btnSave_Click treats as a new insert.
                            otb.ID = "TXT" + "_" + drTranspProv[TableDefinitions.TransportProvidersTd._TP_ID.Name].ToString()
                               + "_" + drTranspProv2[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString();
                        }
                        // Limits typed input to 5 characters.
                        otb.MaxLength = 5;
                        // The jQuery selector prepends the client-ID prefix the box receives
                        // inside the master page's content placeholder. If that naming changes,
                        // the rendered id no longer matches and the key handler is not attached.
                        strNumbersScript += ("jQuery('#ctl00_ContentPlaceHolder1_" + otb.ID + "').keydown(function (pKey) {FormatNumericField(pKey)});" + Environment.NewLine);
                       
                        otc.Controls.Add(otb);                     
                        otc.Style.Add("width", "120px");
                        otr.Cells.Add(otc);
                    }

                    //Add the row to the table
                    tabMain.Rows.Add(otr);
                }
                                     
                // All per-box bindings collected above are injected at {FIELDS} so that they run
                // together once the document is ready.
                strScriptResult = "<script type='text/javascript'>\r\n" +
                                  "                                    jQuery(document).ready(function()\r\n" +
                                  "                                           {    \r\n" +
                                  "                                             {FIELDS}\r\n" +
                                  "                                           });\r\n" +
                                  "                                 </script>";

                strScriptResult = strScriptResult.Replace("{FIELDS}", strNumbersScript);

                // The page type and the "NumericFields" key identify this script block on the
                // page.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "NumericFields", strScriptResult);
            }
        }

        private void Interface_SaveRegister()
        {
        }
        #region events

        /// <summary>
        /// Event to load and initialize controls and variables
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
                // Runs on every request, postbacks included. The grid and its inputs are rebuilt
                // here before btnSave_Click runs, which is what lets the click handler find them
                // in tabMain.
                Interface_LoadPage();
        }

        /// <summary>
        /// Send the data to the business the class and check the save state
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Collects one field collection per box that needs saving; all of them go to
            // ValidatorSysXTranspProv.Save in a single call.
            IList<DataFieldCollection> irRows = new List<DataFieldCollection>();
            DataFieldCollection dfc;
            String[] aValues;
            String processData;
            
            foreach (HtmlTableRow drRow in tabMain.Rows)
            {
                foreach (HtmlTableCell drCell in drRow.Cells)
                {
                    foreach(Control drControl in drCell.Controls)
                    {
                        // Only the text boxes are given IDs. The description and header cells hold
                        // just unnamed text, so this check keeps the HtmlInputText cast to the
                        // boxes.
                        if (drControl.ID != null)
                        {
                            processData = ((HtmlInputText)drControl).Value;

                            if (drControl.ID.StartsWith("TXT_"))
                            {
                                // Splitting "TXT_7_3" yields 3 parts (new pair) and "TXT_12_7_3"
                                // yields 4 parts (existing mapping id first).
                                aValues = drControl.ID.Split('_');

                                dfc = new DataFieldCollection();
                                // A new pair is inserted only when a value was typed; an empty
                                // 3-part box is skipped and its collection is discarded. The
                                // origin validator is always stored as 0.
                                if (aValues.Length == 3 && !String.IsNullOrEmpty(processData))
                                {
                                    dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_ORIG, aValues[1]);
                                    dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VST_ID_DEST, aValues[2]);
                                    dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_DEST, processData);
                                    dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VST_ID_ORIG,0);
                                    dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_STATUS, RegStatus.Active.ToString());
                                    dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGDATE, DateTime.Now);
                                    dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGUSER, base.SessionUser.TruncName);
                                    irRows.Add(dfc);                                   
                                }
                                else if (aValues.Length == 4){
                                    // A filled 4-part box rewrites the whole mapping.
                                    // _FL_UPDONLYSTATUS is 0 and the mapping id from the ID
                                    // identifies the record.
                                    if (!String.IsNullOrEmpty(processData))
                                    {
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_ID, aValues[1]);

                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_ORIG, aValues[2]);
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VST_ID_DEST, aValues[3]);
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_DEST, processData);
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VST_ID_ORIG, 0);
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_STATUS, RegStatus.Active.ToString());
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGDATE, DateTime.Now);
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGUSER, base.SessionUser.TruncName);
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._FL_UPDONLYSTATUS, 0);                                                                           
                                    }
                                    else
                                    {
                                        // A cleared 4-part box deactivates the mapping. Only id,
                                        // inactive status, date and user are sent, and
                                        // _FL_UPDONLYSTATUS is 1.
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_ID, aValues[1]);
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_STATUS, RegStatus.Inactive.ToString());
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGDATE, DateTime.Now);
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGUSER, base.SessionUser.TruncName);
                                        dfc.Add(TableDefinitions.ValidatorSysXTranspProvTd._FL_UPDONLYSTATUS, 1);
                                    }
                                    irRows.Add(dfc);
                                }
                            }
                        }
                    }
                }
            }

            // Save is called even when no box produced a record.
            OperationResult result = ValidatorSysXTranspProv.Save(LocalInstance.ConnectionInfo, irRows);

            if (result.IsValid)
            {
                // Reloads the grid so that freshly inserted pairs now get 4-part IDs carrying
                // their mapping id. LoadForm clears the rows that Page_Load already built in this
                // request.
                LoadForm();
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(result.GetOperationMessages(), (byte)EJSAlert.Information);
            }
            else
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), (byte)EJSAlert.Error);
            }
        }


        #endregion
    }
}

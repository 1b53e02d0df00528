/*
 * Shows and edits a matrix that maps each active destination display (rows) and active validator
 * system (columns) to an origin application and origin display. FormatForm loads systems, displays
 * and the current mappings, builds the grid's rows in code and writes the mappings into the hidden
 * field hidVsDm as text. On save, Interface_Save parses that text through GetValuesLine and
 * GetValuesColumn into one record per entry and groups the records by destination display. A group
 * whose entries share one origin display, carry no application and cover every system (checked by
 * CoversAllSystems) is replaced by a single record without a system. The whole list is then passed
 * to ValidatorSysXDisplaysMT.Save.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using System.Collections.Generic;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implementing IRequiresSessionState gives the page read and write access to session state,
    /// which SessionUser and the base page may rely on when stamping records.
    /// </summary>
    public class ValidatorSysXDisplaysMTForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region " Fields "
        /// <summary>
        /// Objeto HTML de controlo da visualização a adicionar um novo item ou editar um existente
        /// </summary>
        protected HtmlInputHidden hidVsDm;

        /// <summary>
        /// Objeto HTML da tabela com os Displays do Sistema
        /// </summary>
        protected HtmlTable tabMain;

        /// <summary>
        /// Objeto HTML para guardar as alterações
        /// </summary>
        protected System.Web.UI.WebControls.Button btnSave;

        /// <summary>
        /// Objeto HTML da Caixa de texto do formulário
        /// </summary>
        protected HtmlGenericControl fdsMainForm;
        #endregion
        #region " Properties "
        protected System.Web.Profile.DefaultProfile Profile
        {
            // The cast throws InvalidCastException if the configured profile is not a
            // DefaultProfile.
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }
        protected HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }
        #endregion
        #region " Private Methods "
        /// <summary>
        /// Método que inicializa o ecrã
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;
                LoadHeader();
                
                // The grid is built in code only on the first request; a save postback rebuilds it
                // through FormatForm itself.
                if (!Page.IsPostBack)
                {
                    FormatForm();
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading is shown to the user as an alert rather than raised.
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error); ;
            }
        }

        /// <summary>
        /// Método para guardar uma alteração
        /// </summary>
        private void Interface_Save()
        {
            List<CYREVIA.Mercury.DataObjects.DataFieldCollection> ListUpdate, ListDados, ListStep;
            CYREVIA.Mercury.DataObjects.OperationResult ReturnValue = new CYREVIA.Mercury.DataObjects.OperationResult();
            string hPrevDisplay = string.Empty, hColOtr;
            bool HaveColOtr;
            int i;
            decimal  IdDisplayDest;
            DataFieldCollection DadosUpdateNoColOther;
            string hId;

            try
            {
                ListUpdate = new List<DataFieldCollection>();
                ListStep = new List<DataFieldCollection>();
                ReturnValue = new CYREVIA.Mercury.DataObjects.OperationResult();

                hPrevDisplay = string.Empty;
                
                // The posted value comes from the hidden field, so it carries whatever the page's
                // script left there.
                if ( hidVsDm.Value.Split(':').Length > 0 )
                {
                    // Each line is one grid cell. Entries are gathered in ListStep while
                    // consecutive lines name the same destination display, and the group is
                    // flushed into ListUpdate when a line names a different one.
                    foreach (string strLine in hidVsDm.Value.Split(':'))
                    {
                        // An empty value, when the grid holds no mapping, is skipped, so the save
                        // empties the matrix.
                        if (string.IsNullOrEmpty(strLine))
                            continue;

                        // Turns 'dest;system=app|orig;...' into one DataFieldCollection per
                        // 'app|orig' entry. All the entries of one line share its destination and
                        // system.
                        ReturnValue = GetValuesLine(strLine);
                        if (ReturnValue.IsValid == true)
                        {
                            ListDados = (List<CYREVIA.Mercury.DataObjects.DataFieldCollection>)ReturnValue.ReturnObject;

                            #region "Update Old"
                            // Every entry of a line carries the same destination, so the first
                            // entry is enough to detect a change of display.
                            if (hPrevDisplay != ListDados[0][CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST].ToString())
                            {
                                // On the first line hPrevDisplay is still empty, so nothing is
                                // flushed and only the grouping starts.
                                if (ListStep.Count > 0 && !string.IsNullOrEmpty(hPrevDisplay))
                                {
                                    hColOtr = string.Empty;
                                    HaveColOtr = true;
                                    // Scans the group to decide whether it can collapse.
                                    // HaveColOtr stays true only when no entry is dropped, none
                                    // has an application, and all share one origin display, which
                                    // ends up in hColOtr.
                                    for (i = 0; i < ListStep.Count; i++)
                                    {
                                        #region "Dados"
                                        // An entry with neither application nor origin is removed
                                        // from the save. Because continue increments i, setting it
                                        // to -1 restarts the scan at 0.
                                        if ((!ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) && !ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG)))
                                        {
                                            HaveColOtr = false;
                                            ListStep.RemoveAt(i);
                                            i = -1;
                                            continue;
                                        }
                                        else if (!(ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) && !ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG)))
                                        {
                                            HaveColOtr = false;
                                            continue;
                                        }

                                        else if (hColOtr != ListStep[i][CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString())
                                        {
                                            if (!string.IsNullOrEmpty(hColOtr))
                                                HaveColOtr = false;

                                            hColOtr = ListStep[i][CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString();
                                        }

                                        #endregion

                                    }
                                    // Example: display 5 mapped to "|7" on systems 1, 2 and 3, every
                                    // active system, is replaced by a single record (dest 5, origin
                                    // 7) with no ISS_ID_ORIG, which applies to every system.
                                    if (HaveColOtr == true && CoversAllSystems(ListStep))
                                    {

                                        // The destination is read from the first entry before
                                        // ListStep is replaced, since all entries of the group
                                        // share it.
                                        IdDisplayDest = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(ListStep[0][CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST]);
                                        ListStep = new List<DataFieldCollection>();

                                        // The collapsed record sets no ISS_ID_ORIG and no
                                        // APP_ID_ORIG, so a single row stands for the display on
                                        // every system.
                                        DadosUpdateNoColOther = new DataFieldCollection();
                                        DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST, IdDisplayDest);
                                        DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._FL_UPDONLYSTATUS, 0);
                                        DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_STATUS, RegStatus.Active.ToString());
                                        DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGDATE, DateTime.Now);
                                        DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGUSER, SessionUser.TruncName.Trim());
                                        DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hColOtr));
                                        
                                        ListStep.Add(DadosUpdateNoColOther);
                                    }
                                    // Adds either the single collapsed record or the group's
                                    // remaining per-system entries.
                                    ListUpdate.AddRange(ListStep);
                                    ListStep = new List<DataFieldCollection>();
                                }
                                // Starts the next group with the new line's destination.
                                hPrevDisplay = ListDados[0][CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST].ToString();
                            }
                            // The current line's entries are added after any flush, so they always
                            // land in the group of their own destination.
                            ListStep.AddRange((List<CYREVIA.Mercury.DataObjects.DataFieldCollection>)ReturnValue.ReturnObject);
                            #endregion

                        }
                        else
                        {
                            // An unparsable line stops the loop. ReturnValue stays not valid, so
                            // the final flush and the save below are skipped and an error alert is
                            // shown.
                            break;
                        }
                    }
                    #region "Update Old"

                    // The loop flushes a group only when the destination changes, so the last
                    // group is handled here with the same rules.
                    if (ReturnValue.IsValid == true)
                    {
                        if (ListStep.Count > 0 && !string.IsNullOrEmpty(hPrevDisplay))
                        {
                            hColOtr = string.Empty;
                            HaveColOtr = true;
                            for (i = 0; i < ListStep.Count; i++)
                            {
                                #region "Dados"
                                if ((!ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) && !ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG)))
                                {
                                    HaveColOtr = false;
                                    ListStep.RemoveAt(i);
                                    i = -1;
                                    continue;
                                }
                                else if (!(ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) && !ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG)))
                                {
                                    HaveColOtr = false;
                                    continue;
                                }
                                else if (hColOtr != ListStep[i][CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString())
                                {
                                    if (!string.IsNullOrEmpty(hColOtr))
                                        HaveColOtr = false;

                                    hColOtr = ListStep[i][CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString();
                                }

                                #endregion

                            }
                            // All remaining entries, of every active system, share one origin
                            // display and have no application, so they collapse into one general
                            // record for the display.
                            if (HaveColOtr == true && CoversAllSystems(ListStep))
                            {

                                IdDisplayDest = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(ListStep[0][CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST]);
                                ListStep = new List<DataFieldCollection>();

                                DadosUpdateNoColOther = new DataFieldCollection();
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST, IdDisplayDest);
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._FL_UPDONLYSTATUS, 0);
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_STATUS, RegStatus.Active.ToString());
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGDATE, DateTime.Now);
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGUSER, SessionUser.TruncName.Trim());
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hColOtr));


                                ListStep.Add(DadosUpdateNoColOther);
                            }
                            ListUpdate.AddRange(ListStep);
                        }

                    }
                    #endregion

                }
                else
                {
                    // Treats the whole hidden value as one line and applies the same grouping
                    // rules to it.
                    ReturnValue = GetValuesLine(hidVsDm.Value);
                    if (ReturnValue.IsValid == true)
                    {
                        ListStep.AddRange((List<CYREVIA.Mercury.DataObjects.DataFieldCollection>)ReturnValue.ReturnObject);
                        
                        #region "Update Old"
                        if (ListStep.Count > 0)
                        {
                            hColOtr = string.Empty;
                            HaveColOtr = true;
                            for (i = 0; i < ListStep.Count; i++)
                            {
                                #region "Dados"
                                if ((!ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) && !ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG)))
                                {
                                    HaveColOtr = false;
                                    ListStep.RemoveAt(i);
                                    i = -1;
                                    continue;
                                }
                                else if (!(ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) && !ListStep[i].ContainsKey(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG)))
                                {
                                    HaveColOtr = false;
                                    continue;
                                }

                                else if (hColOtr != ListStep[i][CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString())
                                {
                                    if (!string.IsNullOrEmpty(hColOtr))
                                        HaveColOtr = false;

                                    hColOtr = ListStep[i][CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString();
                                }

                                #endregion

                            }
                            if (HaveColOtr == true)
                            {

                                IdDisplayDest = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(ListStep[0][CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST]);
                                ListStep = new List<DataFieldCollection>();

                                DadosUpdateNoColOther = new DataFieldCollection();
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST, IdDisplayDest);
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._FL_UPDONLYSTATUS, 0);
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_STATUS, RegStatus.Active.ToString());
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGDATE, DateTime.Now);
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGUSER, SessionUser.TruncName.Trim());
                                DadosUpdateNoColOther.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hColOtr));


                                ListStep.Add(DadosUpdateNoColOther);
                            }
                            ListUpdate.AddRange(ListStep);
                        }
                        #endregion
                    }
                }

                if (ReturnValue.IsValid == true)
                {
                    // All records for the matrix go to the data layer in a single call as one
                    // list.
                    ReturnValue = ValidatorSysXDisplaysMT.Save(LocalInstance.ConnectionInfo, ListUpdate);
                    if (ReturnValue.IsValid == true)
                    {
                        MasterPage.JavaScriptAlert(Extensions.GetOperationMessages(ReturnValue), (byte)MasterPages.BaseMaster.JavaScriptAlertType.Success);
                        // Reloading here sets hidVsDm to the saved state before it is captured
                        // just below.
                        FormatForm();
                    }
                    else
                        MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(ReturnValue), MasterPages.BaseMaster.JavaScriptAlertType.Error); 
                }
                else
                    MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(ReturnValue), MasterPages.BaseMaster.JavaScriptAlertType.Error); 
            }
            catch (Exception Ex)
            {
                MasterPage.JavaScriptAlert(Ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error); 
            }

            // to restore

            hId = hidVsDm.Value;

            // Rebuilding is needed on every save postback, because Interface_LoadPage builds the
            // grid only on the first request.
            FormatForm();

            // FormatForm overwrites hidVsDm from the database, so the captured value is written
            // back last.
            hidVsDm.Value = hId;
        }

        /// <summary>
        /// Método que permite obter os valores das colunas de cada linha
        /// </summary>
        /// <param name="pLine">IdDisplayDest;IdValidator=IdApp|IdDisplayOrig;IdApp|IdDisplayOrig...</param>
        private CYREVIA.Mercury.DataObjects.OperationResult GetValuesLine(string pLine)
        {
            CYREVIA.Mercury.DataObjects.OperationResult ReturnValue = new CYREVIA.Mercury.DataObjects.OperationResult();
            List<CYREVIA.Mercury.DataObjects.DataFieldCollection> ListDados = new List<CYREVIA.Mercury.DataObjects.DataFieldCollection>();
            try
            {
                // For the line '5;2=3|7;|8' the steps below give destination 5, system 2 and the
                // columns '3|7' and '|8'.
                decimal IdDisplayDest, IdValSys;
                string[] Values;
                CYREVIA.Mercury.DataObjects.DataFieldCollection Dados;
                string hLine;

                //Dados
                IdDisplayDest = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(pLine.Split('=')[0].Split(';')[0].ToString());
                IdValSys = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(pLine.Split('=')[0].Split(';')[1].ToString());
                hLine = pLine.Split('=')[1];
                // Columns after '=' are separated by ';'. An empty column list still yields one
                // empty element.
                Values = hLine.Split(';');

                if (Values.Length > 0)
                {
                    foreach (string strColValue in Values)
                    {
                        // A column whose result is not valid is left out of the list instead of
                        // failing the line.
                        ReturnValue = GetValuesColumn(IdDisplayDest, IdValSys, strColValue);
                        if (ReturnValue.IsValid == true)
                        {
                            Dados=(CYREVIA.Mercury.DataObjects.DataFieldCollection)ReturnValue.ReturnObject;
                            ListDados.Add(Dados);
                        }
                    }
                }
                else
                {
                    ReturnValue = GetValuesColumn(IdDisplayDest, IdValSys, hLine);
                    if (ReturnValue.IsValid == true)
                    {
                        Dados = (CYREVIA.Mercury.DataObjects.DataFieldCollection)ReturnValue.ReturnObject;
                        ListDados.Add(Dados);
                    }
                }

                // The list is attached to the OperationResult of the last column parsed, or to the
                // initial one if no column was parsed.
                ReturnValue.ReturnObject = ListDados;
            }
            catch (Exception Ex)
            {
                // A line with no '=' or no ';' before it makes an index out of range throw here.
                // The exception is kept in the result rather than raised.
                ReturnValue.OperationException = new SerializableException(Ex);
            }
            return ReturnValue;
        }

        /// <summary>
        /// Método que permite obter os Values das colunas
        /// </summary>
        /// <param name="pIdDisplayDest">IDDisplay Destino Mensagem</param>
        /// <param name="pIdValSys">IDValidator Origem Mensagem</param>
        /// <param name="pColumn">IDAplication|IDDisplay Origem</param>
        private CYREVIA.Mercury.DataObjects.OperationResult GetValuesColumn(decimal pIdDisplayDest, decimal pIdValSys, string pColumn)
        {
            CYREVIA.Mercury.DataObjects.OperationResult ReturnValue = new CYREVIA.Mercury.DataObjects.OperationResult();
            try
            {
                // Every record is stamped with active status, the current time and the session
                // user's name, and its FL_UPDONLYSTATUS is set to 0.
                DataFieldCollection Dados = new DataFieldCollection();

                Dados.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST, pIdDisplayDest);
                Dados.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG, pIdValSys);
                Dados.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._FL_UPDONLYSTATUS, 0);
                Dados.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_STATUS, RegStatus.Active.ToString());
                Dados.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGDATE, DateTime.Now);
                Dados.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGUSER, SessionUser.TruncName.Trim());
                // For '3|7' the application is 3. For '|8' the part before '|' is empty, so no
                // APP_ID_ORIG key is added.
                if (!string.IsNullOrEmpty( pColumn.Split('|')[0]))
                    Dados.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(pColumn.Split('|')[0]));
                // A column without '|' makes this index throw, and the catch stores the exception
                // in the result's OperationException.
                if (!string.IsNullOrEmpty(pColumn.Split('|')[1]))
                    Dados.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(pColumn.Split('|')[1]));

                ReturnValue.ReturnObject = Dados;
            }
            catch (Exception Ex)
            {
                ReturnValue.OperationException = new SerializableException(Ex);
            }
            return ReturnValue;
        }

        /// <summary>
        /// Tells whether every active system of the grid has a record in the list.
        /// </summary>
        private bool CoversAllSystems(List<DataFieldCollection> pList)
        {
            // Uses the same active-status filter and VST_ID > 0 selection as the grid's columns,
            // so "all systems" means the columns shown.
            CYREVIA.Mercury.DataObjects.DataFieldCollection Filtros = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            Filtros.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysTd._VST_STATUS, RegStatus.Active.ToString());
            CYREVIA.Mercury.DataObjects.OperationResult ReturnValue = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ValidatorSys.List(LocalInstance.ConnectionInfo, Filtros);
            // If the systems cannot be read, collapsing is refused and the entries are saved per
            // system.
            if (ReturnValue.IsValid == false)
                return false;

            foreach (DataRow vSys in ((DataTable)ReturnValue.ReturnObject).Select(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysTd._VST_ID.Name + " > 0"))
            {
                // Each system's ISS_ID must match the ISS_ID_ORIG of some entry. A record with no
                // ISS_ID_ORIG, such as a collapsed one, matches no system here.
                if (!pList.Exists(d => CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(d[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG]) == CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(vSys[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysTd._ISS_ID.Name])))
                    return false;
            }
            // With no system selected the loop does not run, and the list counts as covering all
            // of them.
            return true;
        }

        /// <summary>
        /// Mátodo para preencher o formulário ou tabelas
        /// </summary>
        private void FormatForm()
        {
            CYREVIA.Mercury.DataObjects.OperationResult ReturnValue;
            DataTable ListSys = null;
            DataTable ListDisplays = null;
            DataTable TabReturn = null;
            DataRow[] drSys;
            CYREVIA.Mercury.DataObjects.DataFieldCollection Filtros;
            HtmlTableRow row;
            HtmlTableCell cell;
            string strDisplayDest = string.Empty, strDisplayOri = string.Empty, strSeparator = string.Empty;
            decimal IdReal = 0;
            try
            {
                // Clearing both the rows and the hidden value lets this run again after a save
                // without duplicating rows.
                tabMain.Rows.Clear();
                hidVsDm.Value = string.Empty;
                #region " Preenche ListSys "

                Filtros = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                Filtros.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysTd._VST_STATUS, RegStatus.Active.ToString());
                // Each later load runs only if the earlier one succeeded, and any failure reaches
                // the alert at the end with the grid left empty.
                ReturnValue = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ValidatorSys.List(LocalInstance.ConnectionInfo, Filtros);
                if (ReturnValue.IsValid == true)
                    ListSys = (DataTable)ReturnValue.ReturnObject;
                #endregion
                if (ReturnValue.IsValid == true)
                {
                    #region " Preenche ListDisplays"

                    Filtros = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                    Filtros.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorDisplaysMTTd._VDM_STATUS, RegStatus.Active.ToString());
                    ReturnValue = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ValidatorDisplaysMT.List(LocalInstance.ConnectionInfo, Filtros);
                    if (ReturnValue.IsValid == true)
                        ListDisplays = (DataTable)ReturnValue.ReturnObject;
                    #endregion
                    
                }
                if (ReturnValue.IsValid == true)
                {
                    #region " Preenche TabReturn"
                    
                    Filtros = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                    Filtros.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_STATUS, RegStatus.Active.ToString());
                    ReturnValue = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ValidatorSysXDisplaysMT.List(LocalInstance.ConnectionInfo, Filtros);
                    if (ReturnValue.IsValid == true)
                        TabReturn = (DataTable)ReturnValue.ReturnObject;
                    #endregion

                }
                #region " DataToTable "
                // Runs only when systems, displays and current mappings were all read.
                if (ReturnValue.IsValid == true)
                {
                    #region "Colunas"
                    row = new HtmlTableRow();
                    cell = new HtmlTableCell();
                    cell.InnerText = GetLocalResourceObject("DS_COL_VALIDATOR_DISPLAYS").ToString();
                    cell.Attributes.Add("class", "Header");
                    cell.Style.Add("width", "150px");
                    row.Cells.Add(cell);
                    // Only systems with VST_ID above 0 become columns. drSys is reused for each
                    // row and for the hidden data.
                    drSys = ListSys.Select(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysTd._VST_ID.Name + " > 0");
                    foreach (DataRow vSys in drSys)
                    {

                        cell = new HtmlTableCell();
                        cell.InnerText = vSys[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysTd._VST_DESC.Name].ToString();
                        cell.Attributes.Add("class", "Header");
                        cell.Style.Add("width", "120px");
                        row.Cells.Add(cell);
                    }
                    tabMain.Rows.Add(row);
                    #endregion

                    #region "Linhas"

                    // An empty filter takes every active display, sorted by code ascending.
                    foreach (DataRow vDis in ListDisplays.Select(string.Empty, CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name + " ASC "))
                    {
                        row = new HtmlTableRow();
                        IdReal++;
                        cell = new HtmlTableCell();
                        cell.InnerText = vDis[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name].ToString() + " - " + vDis[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorDisplaysMTTd._VDM_DESC.Name].ToString();
                        cell.Style.Add("text-align", "center");
                        cell.Style.Add("background-color", "#F4F4F4");
                        cell.Style.Add("width", "150px");
                        row.Cells.Add(cell);
                        foreach (DataRow vSys in drSys)
                        {
                            cell = new HtmlTableCell();

                            #region"value"
                            HtmlImage imgBtn1 = new HtmlImage();
                            HtmlGenericControl div1 = new HtmlGenericControl("div");
                            
                            div1.Style.Add("width", "18px");
                            div1.Style.Add("float", "left");
                            div1.Style.Add("padding-top", "2px");

                            imgBtn1.Style.Add("width", "15px");
                            imgBtn1.Src = "../../../Images/add_correction_16x16.gif";
                            imgBtn1.Style.Add("cursor", "pointer");
                            imgBtn1.Attributes.Add("name", "AddNewLine");
                            // The 'displayCode;ISS_ID' key ties each cell control to its grid
                            // position. It is the same key that starts each line in hidVsDm.
                            imgBtn1.Attributes.Add("displayxsys", vDis[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name].ToString() + ";" + vSys[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString());
                            div1.Controls.Add(imgBtn1);
                            cell.Controls.Add(div1);

                            HtmlInputText txtBox1 = new HtmlInputText();
                            txtBox1.Style.Add("width", "38%");
                            txtBox1.Style.Add("text-align", "center");
                            txtBox1.Attributes.Add("maxlength", "4");
                            // tpvalue separates the application input ('app') from the origin
                            // display input ('vdm'); each accepts at most 4 characters.
                            txtBox1.Attributes.Add("tpvalue", "app");
                            txtBox1.Attributes.Add("displayxsys", vDis[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name].ToString() + ";" + vSys[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString());
                            cell.Controls.Add(txtBox1);

                            txtBox1 = new HtmlInputText();
                            txtBox1.Style.Add("width","38%");
                            txtBox1.Style.Add("text-align", "center");
                            txtBox1.Style.Add("margin-left", "4%");
                            txtBox1.Attributes.Add("maxlength", "4");
                            txtBox1.Attributes.Add("tpvalue", "vdm");
                            txtBox1.Attributes.Add("displayxsys", vDis[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name].ToString() + ";" + vSys[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString());
                            cell.Controls.Add(txtBox1);

                            cell.Style.Add("width", "120px");
                            cell.Style.Add("background-color", "#F4F4F4");
                            row.Cells.Add(cell);
                            #endregion
                        }
                        tabMain.Rows.Add(row);
                    }
                    // Width grows with the number of systems: with 3 systems it is 370 + 3 * 121 =
                    // 733px.
                    tabMain.Style.Add("width", 370 + ((drSys.Length)*121) + "px");
                    #endregion
                    #region "put de data's in the hidden"

                    strDisplayDest = string.Empty;
                    strDisplayOri = string.Empty;
                    strSeparator = string.Empty;

                    // Per-system records are sorted by destination, system, application and
                    // origin. Records (5,1,3,7), (5,1,4,9) and (6,2,3,7) give
                    // '5;1=3|7;4|9:6;2=3|7'.
                    foreach (DataRow vRue in TabReturn.Select(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name + " IS NOT NULL AND " + CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name + " IS NOT NULL ", CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name + " ASC, " + CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name + " ASC, " + CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG.Name + " ASC, " + CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG.Name + " ASC "))
                    {
                        // A new 'dest;system' key starts a new line, joined to the previous ones
                        // by ':'.
                        if (vRue[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name].ToString() + ";" + vRue[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name].ToString() != strDisplayDest)
                        {
                            strDisplayDest = vRue[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name].ToString() + ";" + vRue[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name].ToString();

                            if (string.IsNullOrEmpty(strDisplayOri))
                                strDisplayOri = strDisplayDest;
                            else
                                strDisplayOri = strDisplayOri + ":" + strDisplayDest;

                            // The first entry of a line follows '=' and each later one follows
                            // ';'.
                            strSeparator = "=";
                        }

                        strDisplayOri = strDisplayOri + strSeparator + vRue[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG.Name].ToString() + "|" + vRue[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG.Name].ToString();

                        strSeparator = ";";
                    }

                    hidVsDm.Value = strDisplayOri;

                    // Resetting the key makes the first general record start a new line, while
                    // strDisplayOri keeps the per-system lines already built.
                    strDisplayDest = string.Empty;
                    strSeparator = string.Empty;

                    // Records with no system apply to every system, so each one is spread over all
                    // columns. A record with destination 5 and origin 7 on systems 1 and 2 adds
                    // ':5;1=|7:5;2=|7'.
                    foreach (DataRow vRue in TabReturn.Select(CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name + " IS NOT NULL AND " + CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name + " IS NULL ", CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name + " ASC, " + CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name + " ASC, " + CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG.Name + " ASC, " + CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG.Name + " ASC "))
                    {
                         foreach (DataRow vSys in drSys)
                        {
                            if (vRue[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name].ToString() + ";" + vSys[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString() != strDisplayDest)
                            {
                                strDisplayDest = vRue[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name].ToString() + ";" + vSys[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString(); ;

                                if (string.IsNullOrEmpty(strDisplayOri))
                                    strDisplayOri = strDisplayDest;
                                else
                                    strDisplayOri = strDisplayOri + ":" + strDisplayDest;

                                strSeparator = "=";
                            }

                            // The application is written empty, so on save these entries parse
                            // with an origin only and can collapse back into a single record.
                            strDisplayOri = strDisplayOri + strSeparator + "|" +  vRue[CYREVIA.Mercury.DataObjects.TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG.Name].ToString();

                            strSeparator = ";";
                        }
                    }

                    // The hidden value now holds both the per-system lines and the spread-out
                    // general records.
                    hidVsDm.Value = strDisplayOri;

                    #endregion
                }

                #endregion

                // ReturnValue holds the last load's result, so an error from any of the three
                // reads is reported here.
                if (ReturnValue.IsValid == false)
                    MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(ReturnValue), MasterPages.BaseMaster.JavaScriptAlertType.Error); 

            }
            catch (Exception Ex)
            {
                MasterPage.JavaScriptAlert(Ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error); 
            }
        }



        #endregion
        #region " Protected Methods "
        #endregion
        #region " Events "

        /// <summary>
        /// Evento despoletado quando a página é carregada
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Evento para guardar a alteração
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_Save();
        }

        #endregion
    }
}

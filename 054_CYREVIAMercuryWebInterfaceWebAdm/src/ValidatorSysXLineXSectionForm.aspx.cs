/*
 * Builds an editable grid that maps each line section to a destination line and section for every
 * active validator system, and saves the edits. FormatForm loads four lists in order and renders
 * them into tabMain: one visible row per line, hidden rows for that line's sections, and an LN/LS
 * input pair per validator column, prefilled from the active mappings. Interface_Save reads only
 * the hidLSInputs hidden field, which holds colon-separated entries of semicolon-separated fields.
 * It turns each entry into a record that either activates or deactivates a mapping, then calls
 * FormatForm again so the grid shows the stored state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using System.Data;
using System.Collections.Generic;
using AdminInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// The page needs session state because the save stamps each record with the session user's
    /// name.
    /// </summary>
    public class ValidatorSysXLineXSectionForm : BaseSeltefenPage, IRequiresSessionState
    {
        /// <summary>
        /// Carries the pending edits posted back to Interface_Save; the dynamically built inputs
        /// are recreated from the database on each request, so their typed values are never read
        /// server-side.
        /// </summary>
        protected HtmlInputHidden hidLSInputs;
        protected HtmlInputHidden hidIdLineVisible;
        protected HtmlTable tabMain;
        protected Button btnSave;
        protected HtmlGenericControl fdsMainForm;

        #region Accessors

        /// <summary>
        /// Casts the context profile, so it throws if the configured profile is not a
        /// DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        #endregion
        /// <summary>
        /// Runs on every request, postbacks included, so a save postback builds the grid once here
        /// and again after the save.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {                
                HasMaskedInput = true;
                this.LoadHeader();
                this.FormatForm();
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, JavaScriptAlertType.Error);
            }
        }

        private void Interface_Save()
        {
            try
            {
                List<DataFieldCollection> _alDFC = new List<DataFieldCollection>();
                DataFieldCollection _dFC;
                OperationResult _opr = new OperationResult();

                // Each entry is expected as id;origin line;origin section;destination
                // validator;destination line;destination section, the same order the lsvalue
                // attribute uses for its first four parts.
                string[] _Valores = hidLSInputs.Value.Split(':');
                string[] _Campos;

                foreach (var item in _Valores)
                {
                    _dFC = new DataFieldCollection();
                    // An entry with fewer than six fields makes the indexing below throw, and the
                    // catch at the end reports that as an error alert.
                    _Campos = item.Split(';');
                    // Both destination values present means an active full record; if either is
                    // empty, an existing record is switched to inactive instead. For example
                    // "0;5;3;2;40;1" becomes a new active row, while "12;5;3;2;;" deactivates
                    // record 12.
                    if (_Campos[4] != string.Empty && _Campos[5] != string.Empty)
	                {
                        // The record id is sent only when positive, so an entry whose id is 0 goes
                        // without one.
                        if (_Campos[0].DBToDecimal() > 0)
                            _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_ID, _Campos[0].DBToDecimal());
		                // The origin validator system is always written as 0, whatever the entry
		                // holds.
		                _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VST_ID_ORIG, 0);
                        _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._LD_ID_ORIG, _Campos[1]);
                        _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._LS_ID_ORIG, _Campos[2]);
                        _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VST_ID_DEST, _Campos[3]);
                        _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._LD_ID_DEST, _Campos[4]);
                        _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._LS_ID_DEST, _Campos[5]);
                        _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_STATUS, RegStatus.Active);
                        _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_REGDATE, DateTime.Now);
                        _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_REGUSER, SessionUser.TruncName);
                        // Active saves send 0 here (every field) and deactivations send 1 (status
                        // only). The two branches must keep these values apart.
                        _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._FL_UPDONLYSTATUS, 0);
                    }
                    else
                    {
                        // An entry with empty destinations and id 0 adds nothing, so its
                        // collection stays empty and is dropped below.
                        if (_Campos[0].DBToDecimal() > 0) // Para los registros que ya existen
                        {
                            _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_ID, _Campos[0].DBToDecimal());
                            _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_STATUS, RegStatus.Inactive);
                            _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_REGDATE, DateTime.Now);
                            _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_REGUSER, SessionUser.TruncName);
                            _dFC.Add(TableDefinitions.ValidatorSysXLineXSectionTd._FL_UPDONLYSTATUS, 1);
                        }
                    }

                    if (_dFC.Count > 0)
                        _alDFC.Add(_dFC);
                }

                // When no entry produced a record, nothing is saved and no message is shown.
                if (_alDFC.Count > 0)
                { 
                    _opr = AdminInterfaces.ValidatorSysXLineXSection.SaveRegister(LocalInstance.ConnectionInfo, _alDFC);
                    if (_opr.IsValid)
                    {
                        ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(_opr.GetOperationMessages(), JavaScriptAlertType.Info);
                        // Rebuilding after a successful save makes the inputs and the ids in
                        // lsvalue match what is now stored.
                        this.FormatForm();
                    }
                    else
                    {
                        ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(_opr.GetErrorMessages(), JavaScriptAlertType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Clears and rebuilds tabMain from four lists: active validator systems, line rows, line
        /// sections, and active mappings. Each load runs only if the previous one succeeded, so the
        /// first failure skips the rest and is reported at the end.
        /// </summary>
        private void FormatForm() 
        {
            OperationResult _opResult;
            DataTable _dtValSys = null, _dtLinXSec = null, _dtLineSec = null, _dtPointsOfSale = null;
            string _filteraux = string.Empty, _filteraux2 = string.Empty;
            DataRow[] _drLinXSec,_drValSys, _drPointOfSale;
            DataFieldCollection _dfc;
            HtmlTableRow _trAux;
            HtmlTableCell _tcAux;
            decimal _idLinea = 0, _cont = 0;
            try
            {                
                // Needed because the method can run twice in one request, once from page load and
                // once after a save.
                tabMain.Rows.Clear();
                _dfc = new DataFieldCollection();
                // Only active validator systems become columns; the status is passed as a string.
                _dfc.Add(TableDefinitions.ValidatorSysTd._VST_STATUS, RegStatus.Active.ToString());
                _opResult = AdminInterfaces.ValidatorSys.List(LocalInstance.ConnectionInfo, _dfc);
                if (_opResult.IsValid)
                    _dtValSys = (DataTable)_opResult.ReturnObject;

                if(_opResult.IsValid)
                {
                    _dfc = new DataFieldCollection();
                    _opResult = TransportProviders.ListTranspProviderXLineSection(LocalInstance.ConnectionInfo);
                    if (_opResult.IsValid)
                        _dtLinXSec = (DataTable)_opResult.ReturnObject;
                }

                if (_opResult.IsValid)
                {
                    _dfc = new DataFieldCollection();
                    _opResult = AdminInterfaces.LineDetails.ListLineXSection(LocalInstance.ConnectionInfo);
                    if (_opResult.IsValid)
                        _dtLineSec = (DataTable)_opResult.ReturnObject;
                }

                if (_opResult.IsValid)
                {
                    _dfc = new DataFieldCollection();
                    _dfc.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_STATUS, RegStatus.Active.ToString());
                    // Only active mappings are loaded, so inactive ones never prefill the inputs.
                    _opResult = AdminInterfaces.ValidatorSysXLineXSection.List(LocalInstance.ConnectionInfo, _dfc);
                    if (_opResult.IsValid)
                        _dtPointsOfSale = (DataTable)_opResult.ReturnObject;
                }

                if (_opResult.IsValid)
                {
                    _trAux = new HtmlTableRow();
                    _tcAux = new HtmlTableCell();
                    _tcAux.InnerText = GetLocalResourceObject("DS_COL_EXTERNAL_CODE").ToString();
                    _tcAux.Attributes.Add("class", "Header");
                    _tcAux.Style.Add("width", "150px");
                    _trAux.Cells.Add(_tcAux);
                    _tcAux = new HtmlTableCell();
                    _tcAux.InnerText = GetLocalResourceObject("DS_COL_LINE_SECTION").ToString();
                    _tcAux.Attributes.Add("class", "Header");
                    _tcAux.Style.Add("width", "200px");
                    _trAux.Cells.Add(_tcAux);
                    // Only systems with an id above zero become columns. The same array drives the
                    // header, the blank cells of each line row and the input cells of each section
                    // row, so all rows get the same column count.
                    _drValSys = _dtValSys.Select(TableDefinitions.ValidatorSysTd._VST_ID.Name + " > 0");
                    foreach (DataRow _drAux in _drValSys)
                    {
                        _tcAux = new HtmlTableCell();
                        _tcAux.InnerText = _drAux[TableDefinitions.ValidatorSysTd._VST_DESC.Name].ToString();
                        _tcAux.Attributes.Add("class", "Header");
                        _tcAux.Style.Add("width", "120px");
                        _trAux.Cells.Add(_tcAux);
                    }
                    tabMain.Rows.Add(_trAux);

                    // Each row here becomes one visible line row; _cont counts them for the border
                    // rule below.
                    foreach (DataRow _drAux in _dtLinXSec.Rows)
                    {
                        _trAux = new HtmlTableRow();
                        _cont++;
                        // Picks this line's sections by matching the line id, built as a filter
                        // string from the row's value.
                        _drLinXSec = _dtLineSec.Select(TableDefinitions.LineDetailsTd._LD_ID.Name + " = " + _drAux[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString());
                        
                        _tcAux = new HtmlTableCell();
                        _tcAux.InnerText = _drAux[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString() + " - " +
                                           _drAux[TableDefinitions.LineDetailsTd._LD_EXTCODE.Name].ToString();
                        _tcAux.Style.Add("text-align", "center");
                        _tcAux.Style.Add("background-color", "#F4F4F4");
                        _tcAux.Style.Add("width", "150px");
                        _trAux.Cells.Add(_tcAux);

                        _tcAux = new HtmlTableCell();
                        _tcAux.Style.Add("background-color", "#F4F4F4");
                        _tcAux.Style.Add("width", "200px");
                        HtmlImage _imgAux = new HtmlImage();
                        HtmlGenericControl _divGen = new HtmlGenericControl("div");
                        _divGen.Style.Add("width", "20px");
                        _divGen.Style.Add("float", "left");
                        _imgAux.Style.Add("width", "15px");
                        _imgAux.Src = "../../../Images/add_correction_16x16_black.gif";
                        // The idline value here equals the idline attribute put on this line's
                        // hidden section rows, which links the image to them.
                        _imgAux.Attributes.Add("idline", _drAux[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString());
                        // A line with sections gets a pointer cursor and tpimg "0"; a line without
                        // sections gets tpimg "1".
                        if (_drLinXSec.Length > 0)
                        {
                            _imgAux.Style.Add("cursor", "pointer");
                            _imgAux.Attributes.Add("tpimg", "0");
                        }
                        else
                        {
                            _imgAux.Attributes.Add("tpimg", "1");
                        }
                        _divGen.Controls.Add(_imgAux);
                        _tcAux.Controls.Add(_divGen);
                        
                        _divGen = new HtmlGenericControl("div");
                        _divGen.Style.Add("width", "160px");
                        _divGen.Style.Add("float", "left");
                        _divGen.InnerHtml = _drAux[TableDefinitions.LineDetailsTd._LD_DESCSHORT.Name].ToString();
                        _tcAux.Controls.Add(_divGen);
                        _trAux.Cells.Add(_tcAux);

                        // Empty cells keep the line row as wide as the header.
                        foreach (DataRow _drAux2 in _drValSys)
                        {
                            _tcAux = new HtmlTableCell();
                            _tcAux.Style.Add("width", "120px");
                            _tcAux.Style.Add("background-color", "#F4F4F4");
                            _trAux.Cells.Add(_tcAux);
                        }
                        tabMain.Rows.Add(_trAux);

                        // Restarted for each line, so it counts sections within the current line
                        // only.
                        _idLinea = 0;
                        foreach (DataRow _drAux2 in _drLinXSec)
                        {
                            _trAux = new HtmlTableRow();
                            _trAux.Attributes.Add("idline", _drAux[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString());
                            // Section rows start hidden.
                            _trAux.Style.Add("display", "none");
                            _idLinea++;
                            _trAux.Cells.Add(new HtmlTableCell());
                            _trAux.Cells[_trAux.Cells.Count - 1].Style.Add("width", "150px");
                            _trAux.Cells[_trAux.Cells.Count - 1].Style.Add("border-top", "0px");
                            // The bottom border is removed unless this is the last section of the
                            // last line. With two lines where the second has three sections, the
                            // third section gives _cont = 2 = row count and _idLinea = 3 = section
                            // count, so only that row keeps its border.
                            if (_dtLinXSec.Rows.Count > _cont || _drLinXSec.Length > _idLinea)
                                _trAux.Cells[_trAux.Cells.Count - 1].Style.Add("border-bottom", "0px");
                            _tcAux = new HtmlTableCell();
                            _tcAux.InnerText = _drAux2[TableDefinitions.LineSectionsTd._LS_DESC.Name].ToString();
                            _tcAux.Style.Add("width", "200px");
                            _tcAux.Style.Add("padding-left", "23px");
                            _trAux.Cells.Add(_tcAux);
                            foreach (DataRow _drAux3 in _drValSys)
                            {
                                _tcAux = new HtmlTableCell();
                                // Matches a mapping by origin line, origin section and destination
                                // validator system; if several rows match, only the first is used.
                                _filteraux = TableDefinitions.ValidatorSysXLineXSectionTd._LD_ID_ORIG.Name + " = " + _drAux[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString() +
                                             " AND " + TableDefinitions.ValidatorSysXLineXSectionTd._LS_ID_ORIG.Name + " = " + _drAux2[TableDefinitions.LineSectionsTd._LS_ID.Name].ToString() +
                                             " AND " + TableDefinitions.ValidatorSysXLineXSectionTd._VST_ID_DEST.Name + " = " + _drAux3[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString();
                                _drPointOfSale = _dtPointsOfSale.Select(_filteraux);
                                HtmlGenericControl _ingen = new HtmlGenericControl("label");
                                _ingen.InnerText = "LN:";
                                _ingen.Style.Add("float", "left");
                                _ingen.Style.Add("width", "auto");
                                _ingen.Style.Add("margin-left", "0");
                                _ingen.Style.Add("margin-right", "0.1em");
                                _ingen.Style.Add("margin-top", "0.2em");
                                _tcAux.Controls.Add(_ingen);
                                HtmlInputText _txtAux = new HtmlInputText();
                                _txtAux.Style.Add("width", "36%");
                                _txtAux.Style.Add("text-align", "center");
                                _txtAux.Attributes.Add("maxlength", "5");
                                _txtAux.Attributes.Add("title", GetLocalResourceObject("LineFieldTitle").ToString());
                                // When no mapping exists, both inputs show "0".
                                if (_drPointOfSale.Length > 0)
                                {
                                    _txtAux.Value = _drPointOfSale[0][TableDefinitions.ValidatorSysXLineXSectionTd._LD_ID_DEST.Name].ToString();
                                }
                                else
                                {
                                    _txtAux.Value = 0M.ToString();
                                }

                                // ldvalue holds line;section;validator and has no record id.
                                _txtAux.Attributes.Add("ldvalue", _drAux[TableDefinitions.LineSectionsTd._LD_ID.Name].ToString()  + ";" +
                                    _drAux2[TableDefinitions.LineSectionsTd._LS_ID.Name].ToString() + ";" +
                                    _drAux3[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString());
                                _tcAux.Controls.Add(_txtAux);

                                _ingen = new HtmlGenericControl("label");
                                _ingen.InnerText = "LS:";
                                _ingen.Style.Add("float", "left");
                                _ingen.Style.Add("width", "auto");
                                _ingen.Style.Add("margin-left", "0.85em");
                                _ingen.Style.Add("margin-right", "0.1em");
                                _ingen.Style.Add("margin-top", "0.2em");
                                _tcAux.Controls.Add(_ingen);
                                _txtAux = new HtmlInputText();
                                _txtAux.Style.Add("width", "20%");
                                _txtAux.Style.Add("text-align", "center");
                                _txtAux.Attributes.Add("maxlength", "2");
                                if (_drPointOfSale.Length > 0)
                                {
                                    _txtAux.Value = _drPointOfSale[0][TableDefinitions.ValidatorSysXLineXSectionTd._LS_ID_DEST.Name].ToString();
                                    // _filteraux2 carries the existing record id, or "0" when
                                    // there is none, into the first part of lsvalue, which the
                                    // save reads as the id.
                                    _filteraux2 = _drPointOfSale[0][TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_ID.Name].ToString();
                                }
                                else
                                {
                                    _txtAux.Value = 0M.ToString();
                                    _filteraux2 = "0";
                                }
                                _txtAux.Attributes.Add("tpvalue", "LS");
                                // Four parts, id;line;section;validator, matching the first four
                                // fields the save expects in each entry.
                                _txtAux.Attributes.Add("lsvalue", _filteraux2 + ";" +
                                    _drAux[TableDefinitions.LineSectionsTd._LD_ID.Name].ToString()  + ";" + 
                                    _drAux2[TableDefinitions.LineSectionsTd._LS_ID.Name].ToString() + ";" +
                                    _drAux3[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString());
                                _txtAux.Attributes.Add("title", GetLocalResourceObject("SectionFieldTitle").ToString());
                                _tcAux.Controls.Add(_txtAux);
                                _tcAux.Style.Add("width", "120px");
                                _tcAux.Style.Add("padding-left", "5px");
                                _tcAux.Style.Add("padding-right", "4px");
                                _trAux.Cells.Add(_tcAux);
                            }
                            tabMain.Rows.Add(_trAux);
                        }
                    }
                    // The width grows by 121 px per validator column on top of 370 px; three
                    // columns give 370 + 363 = 733px.
                    tabMain.Style.Add("width", (370M + (_drValSys.Length * 121M)) + "px");
                }

                // _opResult holds the result of whichever load failed first, since the loads after
                // it never ran.
                if (!_opResult.IsValid)
                {
                    ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(_opResult.GetErrorMessages(), JavaScriptAlertType.Error);
                }
            }            
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, JavaScriptAlertType.Error);
            }
        }

        #region EventHandlers

        /// <summary>
        /// ASP.NET raises Page_Load before control click events, so the grid is built before
        /// btnSave_Click saves.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Saves from hidLSInputs; on success the grid is rebuilt with the stored values.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_Save();
        }

        #endregion

    }
}

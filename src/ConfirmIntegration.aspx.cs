/*
 * Shows the pending integration changes held in session under "IntegrationList" in a grid for
 * confirmation. It also copies the whole dictionary into a hidden field as JSON for the page
 * script. Only entries with EditStatus 2 to 5 reach the grid. RowCreated rebuilds the header so
 * the section columns get grouped captions. RowDataBound wires the check boxes to client
 * functions, tags each row with its seqid and editstatus, and picks a CSS class per status. The
 * five bool fields carry alternation state from one bound row to the next, so they rely on rows
 * being bound in order during a single DataBind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.Script.Serialization;

public class ConfirmIntegration : BaseSeltefenPage
{
    #region Private_Variables

    protected HtmlInputHidden hidIntegrationMatrixItemJSONList;
    protected HtmlGenericControl divInformationContent;
    protected Literal lblStatusSaving;
    protected GridView grdIntegrations;

    /// <summary>
    /// Each status keeps its own toggle, so rows alternate within a status even when other statuses
    /// are interleaved: statuses 2, 3, 2 give "Altered", "NewTerm", "AlteredAlternada".
    /// </summary>
    bool gAlteredIsAlternating = false;
    bool gNewTermIsAlternating = false;
    bool gExcludeIsAlternating = false;
    bool gIncludeIsAlternating = false;
    bool gDefaultIsAlternating = false;

    #endregion

    #region Private_Methods

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Interface_LoadPage();
    }

    private void Interface_LoadPage()
    {
        this.HasGrid = true;
        this.LoadHeader();

        this.MasterPage.AddJavaScript("IntegrationForm/ConfirmIntegration.js");
        this.MasterPage.AddCSS(this.MasterPage.SkinFolder + "/ConfirmIntegration.css");
        
        // The grid and the hidden field are filled only on the first request; on postbacks the
        // grid is not rebound here and the hidden field keeps its posted value.
        if (!this.IsPostBack)
        {
            this.LoadIntegrationsGrid();
            this.LoadIntegrationListHidden();
        }
    }

    private void LoadIntegrationListHidden()
    {
        string lJSONValues = string.Empty;

        try
        {
            JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();
            javascriptSerializer.MaxJsonLength = Int32.MaxValue;
            
            // Serializes the full session dictionary, including entries the grid filters out; a
            // missing session entry serializes as null.
            lJSONValues = javascriptSerializer.Serialize((Dictionary<string, IntegrationMatrixItemJSON>)Session["IntegrationList"]);

            hidIntegrationMatrixItemJSONList.Value = lJSONValues;
        }
        catch (Exception ex)
        {
            // Failures are reported to the user as an error alert rather than thrown.
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }

    private void LoadIntegrationsGrid()
    {
        try
        {
            // The query value serves as a local resource key, and the text found is appended to
            // the page heading after " - ".
            if (!String.IsNullOrEmpty(Request.QueryString["RequestGroup"]))
                this.MasterPage.PageH3 = this.MasterPage.PageH3 + " - " + this.GetLocalResourceObject(Request.QueryString["RequestGroup"]).ToString();

            // With no session entry this is null and the Select below throws; the catch turns that
            // into an error alert and the grid stays unbound.
            Dictionary<string, IntegrationMatrixItemJSON> lIntegrationDictionary = Session["IntegrationList"] != null ? (Dictionary<string, IntegrationMatrixItemJSON>)Session["IntegrationList"] : null;

            List<IntegrationMatrixItemJSON> lIntegrations = lIntegrationDictionary.Select(lItem => lItem.Value).ToList();

            // Statuses 2, 3, 4 and 5 map to the row classes "Altered", "NewTerm", "Exclude" and
            // "Include" below, so rows from this filter never reach the default branch of that
            // switch.
            IEnumerable<IntegrationMatrixItemJSON> lInsertOrder = lIntegrations.Where(lIntegration => lIntegration.EditStatus == 2 || lIntegration.EditStatus == 3 ||
                                                                                                      lIntegration.EditStatus == 4 || lIntegration.EditStatus == 5);

            this.grdIntegrations.DataSource = lInsertOrder;

            this.grdIntegrations.DataBind();
        }
        catch (Exception ex)
        {
            this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
        }
    }

    protected void grdIntegrations_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            // Cell 5 becomes a grouped header: a full-width caption above two half-width
            // sub-captions, spanning two columns.
            e.Row.Cells[5].Text = string.Empty;
            Label gridHeader = new Label();
            gridHeader.Text = this.GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION.HeaderText").ToString();
            gridHeader.Style.Add("width", "100%");
            gridHeader.Style.Add("float", "left");
            e.Row.Cells[5].Controls.Add(gridHeader);

            gridHeader = new Label();
            gridHeader.Text = this.GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SE").ToString();
            gridHeader.Style.Add("width", "49%");
            gridHeader.Style.Add("float", "left");
            e.Row.Cells[5].Controls.Add(gridHeader);

            gridHeader = new Label();
            gridHeader.Text = this.GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SS").ToString();
            gridHeader.Style.Add("width", "49%");
            gridHeader.Style.Add("float", "right");
            e.Row.Cells[5].Controls.Add(gridHeader);

            e.Row.Cells[5].ColumnSpan = 2;
            // Removing index 6 shifts every later cell left by one. The old cell 7 (destination
            // section) is therefore now cell 6 and is grouped the same way, with the old cell 8
            // removed at index 7. The header ends with two cells fewer but two spans of 2, so it
            // still lines up with data rows, which keep their original indices.
            e.Row.Cells.RemoveAt(6);

            e.Row.Cells[6].Text = string.Empty;
            gridHeader = new Label();
            gridHeader.Text = this.GetLocalResourceObject("HeaderColumnLI_DEST_SECTION.HeaderText").ToString();
            gridHeader.Style.Add("width", "100%");
            gridHeader.Style.Add("float", "left");
            e.Row.Cells[6].Controls.Add(gridHeader);

            gridHeader = new Label();
            gridHeader.Text = this.GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SE").ToString();
            gridHeader.Style.Add("width", "49%");
            gridHeader.Style.Add("float", "left");
            e.Row.Cells[6].Controls.Add(gridHeader);

            gridHeader = new Label();
            gridHeader.Text = this.GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SS").ToString();
            gridHeader.Style.Add("width", "49%");
            gridHeader.Style.Add("float", "right");
            e.Row.Cells[6].Controls.Add(gridHeader);

            e.Row.Cells[6].ColumnSpan = 2;
            e.Row.Cells.RemoveAt(7);
        }
    }

    protected void grdIntegrations_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            CheckBox lCheckBox = (CheckBox)e.Row.FindControl("chkAll");
            // The select-all box passes the grid's client ID to ChangeStatusAll; it starts
            // checked, as does every row box.
            lCheckBox.Attributes.Add("onclick", "ChangeStatusAll(this, '" + grdIntegrations.ClientID + "')");
            lCheckBox.Attributes.Add("class", "CheckList");
            lCheckBox.Checked = true;
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (e.Row.DataItem != null)
            {
                IntegrationMatrixItemJSON lIntegration = (IntegrationMatrixItemJSON)e.Row.DataItem;

                // The sequence ID and the edit status go out as HTML attributes on the row
                // element.
                e.Row.Attributes.Add("seqid", lIntegration.SeqId.ToString());
                e.Row.Attributes.Add("editstatus", lIntegration.EditStatus.ToString());

                CheckBox lCheckBox = (CheckBox)e.Row.FindControl("chkItem");
                lCheckBox.Attributes.Add("onclick", "ChangeStatus(this)");
                lCheckBox.Attributes.Add("class", "CheckList");
                lCheckBox.Checked = true;

                string lRowBackgroundColor = string.Empty;

                switch (lIntegration.EditStatus)
                {
                    case 2:
                        lRowBackgroundColor = this.GetRowBackgroundColor("Altered", gAlteredIsAlternating);
                        // Flipping after use gives the first row of each status the plain class
                        // and the next row the Alternada class.
                        if (gAlteredIsAlternating) gAlteredIsAlternating = false;
                        else gAlteredIsAlternating = true;
                        break;

                    case 3:
                        lRowBackgroundColor = this.GetRowBackgroundColor("NewTerm", gNewTermIsAlternating);
                        if (gNewTermIsAlternating) gNewTermIsAlternating = false;
                        else gNewTermIsAlternating = true;
                        break;

                    case 4:
                        lRowBackgroundColor = this.GetRowBackgroundColor("Exclude", gExcludeIsAlternating);
                        if (gExcludeIsAlternating) gExcludeIsAlternating = false;
                        else gExcludeIsAlternating = true;
                        break;

                    case 5:
                        lRowBackgroundColor = this.GetRowBackgroundColor("Include", gIncludeIsAlternating);
                        if (gIncludeIsAlternating) gIncludeIsAlternating = false;
                        else gIncludeIsAlternating = true;
                        break;

                    default:
                        lRowBackgroundColor = this.GetRowBackgroundColor("GridLinha", gDefaultIsAlternating);
                        if (gDefaultIsAlternating) gDefaultIsAlternating = false;
                        else gDefaultIsAlternating = true;
                        break;
                }

                e.Row.Attributes.Add("class", lRowBackgroundColor);

                // An LI_ID of "-1" is shown as an empty cell.
                e.Row.Cells[0].Text = (lIntegration.LI_ID == "-1") ? string.Empty : lIntegration.LI_ID;

                // Only status 2 rows color individual cells, red where the matching flag is "1";
                // cells 0 to 2 and 9 keep their default color. These indices are the data-row
                // ones, unaffected by the header merge.
                if (lIntegration.EditStatus == 2)
                {
                    e.Row.Cells[3].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_LI_ORIG_DIR));
                    e.Row.Cells[4].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_LI_DEST_DIR));
                    e.Row.Cells[5].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_LI_ORIG_SECTION));
                    e.Row.Cells[6].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_LI_ORIG_SECTIONEXIT));
                    e.Row.Cells[7].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_LI_DEST_SECTION));
                    e.Row.Cells[8].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_LI_DEST_SECTIONEXIT));
                    e.Row.Cells[10].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_LITG_ID));
                    e.Row.Cells[11].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_LIVT_ID));
                    e.Row.Cells[12].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_LI_INTEG_TIME));
                    e.Row.Cells[13].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_LID_DATE));
                    e.Row.Cells[14].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_APP_ISS_ID));
                    e.Row.Cells[15].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_APP_ID));
                    e.Row.Cells[16].Attributes.CssStyle.Add("color", this.FieldIsAltered(lIntegration.FL_LI_INTEG_VALUE));
                }

            }
        }
    }

    /// <summary>
    /// Returns "red" only when the flag is exactly "1"; any other value, null included, gives
    /// "black".
    /// </summary>
    string FieldIsAltered(string pFlag)
    {
        string lReturn = "black";

        if (pFlag != "1")
            lReturn = "black";
        else
            lReturn = "red";

        return lReturn;
    }

    /// <summary>
    /// Appends "Alternada" to the class for alternating rows; for example "Exclude" with true gives
    /// "ExcludeAlternada".
    /// </summary>
    string GetRowBackgroundColor(string pClass, bool pIsAlternating)
    {
        string lResponse = string.Empty;

        if (pIsAlternating)
            lResponse = pClass + "Alternada";
        else
            lResponse = pClass;

        return lResponse;
    }

    #endregion
}

/*
 * Shows the integration items held in session under "IntegrationList" in a confirmation grid,
 * keeping only the items whose EditStatus is 2, 3, 4 or 5. The whole session dictionary is also
 * serialized as JSON into a hidden field for client script. Page_Load hands off to
 * Interface_LoadPage, which registers the page's script and stylesheet and fills the grid and
 * hidden field on the first request only. As the grid binds, RowCreated merges the header cells
 * for the origin and destination sections. RowDataBound then tags each row for client script,
 * checks its checkbox, picks a CSS class per status that alternates within each status, and
 * colours changed fields of altered rows red.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.Script.Serialization;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

public partial class ConfirmIntegration : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState 
{
    /// <summary>
    /// One flag per status group, saying whether the next row of that group gets the alternate
    /// class; ASP.NET builds a new page object per request, so they start false on every bind.
    /// </summary>
    bool gAlteredIsAlternating = false;
    bool gNewTermIsAlternating = false;
    bool gExcludeIsAlternating = false;
    bool gIncludeIsAlternating = false;
    bool gDefaultIsAlternating = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Interface_LoadPage();
    }


    private void Interface_LoadPage()
    {
        this.HasGrid = true;

        base.LoadHeader();
        this.MasterPage.AddJavaScript("IntegrationForm/ConfirmIntegration.js");
        this.MasterPage.AddCSS(this.MasterPage.SkinFolder + "/ConfirmIntegration.css");

        // Grid and hidden field are built only on the first request; postbacks do not rebuild
        // either of them here.
        if (this.IsPostBack == false)
        {
            LoadIntegrationsGrid();
            LoadIntegrationListHidden();
        }
    }


    /// <summary>
    /// Copies the session dictionary into a hidden field as JSON so the client script can work with
    /// the items, keyed by the dictionary's string keys; any error is shown as a browser alert.
    /// </summary>
    private void LoadIntegrationListHidden()
    {
        string IntegrationListJSON = string.Empty;

        try
        {
            JavaScriptSerializer json = new JavaScriptSerializer();
            // JavaScriptSerializer throws once output passes its default length limit, so the
            // limit is lifted to allow large lists.
            json.MaxJsonLength = Int32.MaxValue;

            IntegrationListJSON = json.Serialize((Dictionary<string, IntegrationMatrixItemJSON>)Session["IntegrationList"]);
            hidIntegrationMatrixItemJSONList.Value = IntegrationListJSON;
        }
        catch (Exception ex)
        {
            MasterPage.JavaScriptAlert(ex.Message);
        }
    }


    /// <summary>
    /// Filters the session items down to those needing confirmation and binds them to the grid; any
    /// exception is reported as an alert rather than failing the page.
    /// </summary>
    private void LoadIntegrationsGrid()
    {
        try
        {
            // The RequestGroup query value is used as a local resource key, and its localized text
            // is appended to the heading after " - ".
            if (!string.IsNullOrEmpty(Request.QueryString["RequestGroup"]))
            {
                this.MasterPage.PageH3 = MasterPage.PageH3 + " - " + GetLocalResourceObject(Request.QueryString["RequestGroup"]).ToString();
            }

            Dictionary<string, IntegrationMatrixItemJSON> lSessionIntegrationList;

            if (Session["IntegrationList"] != null)
            {
                lSessionIntegrationList = (Dictionary<string, IntegrationMatrixItemJSON>)Session["IntegrationList"];
            }
            else
            {
                lSessionIntegrationList = null;
            }

            // Only the dictionary values are bound; the keys are dropped here, and each row
            // carries its SeqId instead.
            List<IntegrationMatrixItemJSON> lIntegrationList = lSessionIntegrationList.Select(lItem => lItem.Value).ToList();

            // Keeps statuses 2 to 5, the same codes RowDataBound maps to Altered, NewTerm, Exclude
            // and Include. The query is deferred and runs when DataBind enumerates it.
            var lConfirmationList = from lIntegration in lIntegrationList
                                    where lIntegration.EditStatus == 2
                                       || lIntegration.EditStatus == 3
                                       || lIntegration.EditStatus == 4
                                       || lIntegration.EditStatus == 5
                                    select lIntegration;

            grdIntegrations.DataSource = lConfirmationList;
            grdIntegrations.DataBind();
        }
        catch (Exception ex)
        {
            MasterPage.JavaScriptAlert(ex.Message);
        }
    }


    /// <summary>
    /// Rebuilds the header so each section pair shares one heading. Cell 5 gets a full-width title
    /// over two half-width sub-labels and spans two columns, and the cell after it is removed.
    /// Original cell 7 then sits at index 6 and gets the same treatment, and original cell 8, now
    /// at index 7, is removed. The header ends two cells shorter than data rows, and the two spans
    /// of 2 keep the widths aligned.
    /// </summary>
    protected void grdIntegrations_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[5].Text = string.Empty;

            Label lblSecti = new Label();
            lblSecti.Text = GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION.HeaderText").ToString();
            lblSecti.Style.Add("width", "100%");
            lblSecti.Style.Add("float", "left");
            e.Row.Cells[5].Controls.Add(lblSecti);

            lblSecti = new Label();
            lblSecti.Text = GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SE").ToString();
            lblSecti.Style.Add("width", "49%");
            lblSecti.Style.Add("float", "left");
            e.Row.Cells[5].Controls.Add(lblSecti);

            lblSecti = new Label();
            lblSecti.Text = GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SS").ToString();
            lblSecti.Style.Add("width", "49%");
            lblSecti.Style.Add("float", "right");
            e.Row.Cells[5].Controls.Add(lblSecti);

            // The span must be paired with the RemoveAt below, or the header row would be wider
            // than the data rows.
            e.Row.Cells[5].ColumnSpan = 2;
            e.Row.Cells.RemoveAt(6);

            e.Row.Cells[6].Text = string.Empty;

            lblSecti = new Label();
            lblSecti.Text = GetLocalResourceObject("HeaderColumnLI_DEST_SECTION.HeaderText").ToString();
            lblSecti.Style.Add("width", "100%");
            lblSecti.Style.Add("float", "left");
            e.Row.Cells[6].Controls.Add(lblSecti);

            lblSecti = new Label();
            lblSecti.Text = GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SE").ToString();
            lblSecti.Style.Add("width", "49%");
            lblSecti.Style.Add("float", "left");
            e.Row.Cells[6].Controls.Add(lblSecti);

            lblSecti = new Label();
            lblSecti.Text = GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SS").ToString();
            lblSecti.Style.Add("width", "49%");
            lblSecti.Style.Add("float", "right");
            e.Row.Cells[6].Controls.Add(lblSecti);

            e.Row.Cells[6].ColumnSpan = 2;

            e.Row.Cells.RemoveAt(7);
        }
    }

    protected void grdIntegrations_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // The check-all box is given the grid's client id so its handler can find the row
        // checkboxes, and it starts checked to match the rows.
        if (e.Row.RowType == DataControlRowType.Header)
        {
            CheckBox lblall = (CheckBox)e.Row.FindControl("chkAll");
            lblall.Attributes.Add("onclick", "ChangeStatusAll(this, '" + grdIntegrations.ClientID + "')");
            lblall.Attributes.Add("class", "CheckList");
            lblall.Checked = true;
        }

        if (e.Row.RowType == DataControlRowType.DataRow
            && e.Row.DataItem != null)
        {
            IntegrationMatrixItemJSON lLineStatus = (IntegrationMatrixItemJSON)e.Row.DataItem;
            // Each row exposes its SeqId and EditStatus as HTML attributes for the client script.
            e.Row.Attributes.Add("seqid", lLineStatus.SeqId.ToString());
            e.Row.Attributes.Add("editstatus", lLineStatus.EditStatus.ToString());

            CheckBox lbl = (CheckBox)e.Row.FindControl("chkItem");
            lbl.Attributes.Add("onclick", "ChangeStatus(this)");
            lbl.Attributes.Add("class", "CheckList");
            // Every row starts selected, so all listed changes are confirmed unless the user
            // unticks them.
            lbl.Checked = true;

            string lRowBackgroundColor = string.Empty;

            // Each status alternates on its own flag. For statuses arriving as 2, 3, 2, 2, the
            // classes are Altered, NewTerm, AlteredAlternada, Altered.
            switch (lLineStatus.EditStatus)
            {
                case 2:
                    lRowBackgroundColor = GetRowBackgroundColor("Altered", gAlteredIsAlternating);
                    if (gAlteredIsAlternating == true)
                    {
                        gAlteredIsAlternating = false;
                    }
                    else
                    {
                        gAlteredIsAlternating = true;
                    }
                    break;
                case 3:
                    lRowBackgroundColor = GetRowBackgroundColor("NewTerm", gNewTermIsAlternating);
                    if (gNewTermIsAlternating == true)
                    {
                        gNewTermIsAlternating = false;
                    }
                    else
                    {
                        gNewTermIsAlternating = true;
                    }
                    break;
                case 4:
                    lRowBackgroundColor = GetRowBackgroundColor("Exclude", gExcludeIsAlternating);
                    if (gExcludeIsAlternating == true)
                    {
                        gExcludeIsAlternating = false;
                    }
                    else
                    {
                        gExcludeIsAlternating = true;
                    }
                    break;
                case 5:
                    lRowBackgroundColor = GetRowBackgroundColor("Include", gIncludeIsAlternating);
                    if (gIncludeIsAlternating == true)
                    {
                        gIncludeIsAlternating = false;
                    }
                    else
                    {
                        gIncludeIsAlternating = true;
                    }
                    break;
                default:
                    lRowBackgroundColor = GetRowBackgroundColor("GridLinha", gDefaultIsAlternating);
                    if (gDefaultIsAlternating == true)
                    {
                        gDefaultIsAlternating = false;
                    }
                    else
                    {
                        gDefaultIsAlternating = true;
                    }
                    break;
            }

            e.Row.Attributes.Add("class", lRowBackgroundColor);

            // An LI_ID of "-1" is shown as an empty cell.
            e.Row.Cells[0].Text = lLineStatus.LI_ID == "-1" ? string.Empty : lLineStatus.LI_ID;

            // For altered rows, each field whose flag is "1" is coloured red. Data cells 5 to 8
            // stay separate here even though the header merged them, and cell 9 is not coloured.
            if (lLineStatus.EditStatus == 2)
            {
                e.Row.Cells[3].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_LI_ORIG_DIR));
                e.Row.Cells[4].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_LI_DEST_DIR));

                e.Row.Cells[5].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_LI_ORIG_SECTION));
                e.Row.Cells[6].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_LI_ORIG_SECTIONEXIT));
                e.Row.Cells[7].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_LI_DEST_SECTION));
                e.Row.Cells[8].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_LI_DEST_SECTIONEXIT));

                e.Row.Cells[10].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_LITG_ID));
                e.Row.Cells[11].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_LIVT_ID));
                e.Row.Cells[12].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_LI_INTEG_TIME));
                e.Row.Cells[13].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_LID_DATE));
                e.Row.Cells[14].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_APP_ISS_ID));
                e.Row.Cells[15].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_APP_ID));
                e.Row.Cells[16].Attributes.CssStyle.Add("color", FieldIsAltered(lLineStatus.FL_LI_INTEG_VALUE));
            }
        }
    }

    /// <summary>
    /// Only the exact string "1" gives "red"; null, empty or any other value gives "black".
    /// </summary>
    private string FieldIsAltered(string pFlag)
    {
        string lRetorno = "black";

        if (pFlag != "1")
        {
            lRetorno = "black";
        }
        else
        {
            lRetorno = "red";
        }

        return lRetorno;
    }


    /// <summary>
    /// Builds the row's CSS class name by adding the suffix "Alternada" on alternate rows. For
    /// example, ("Exclude", true) returns "ExcludeAlternada" and ("Exclude", false) returns
    /// "Exclude".
    /// </summary>
    private string GetRowBackgroundColor(string pClass, bool pIsAlternating)
    {
        string lRetorno = string.Empty;

        if (pIsAlternating == true)
        {
            lRetorno = pClass + "Alternada";
        }
        else
        {
            lRetorno = pClass;
        }

        return lRetorno;
    }
}

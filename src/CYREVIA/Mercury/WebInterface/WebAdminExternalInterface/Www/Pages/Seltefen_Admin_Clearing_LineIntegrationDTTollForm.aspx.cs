/*
 * Admin page for dated origin-percentage and toll entries per line integration, all shown in a
 * paged grid of active entries. A first load fills the integration list and grid page 1. Add
 * writes one entry per selected integration. A grid "Editar" command stores the picked entry in
 * Session["LineIntegrationDTToll"], and Update takes its LI_ID from there. That session key also
 * marks edit mode: while it is set, validDate skips the start-date check. The
 * gLineIntegrationDTToll field lives only for the current request, so the session copy is what
 * carries the edited entry between postbacks.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.Library.Base;
using System.Globalization;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Framework.DataBase;
using System.Drawing;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implementing IPaging lets the pager control call PopulateSource back; IRequiresSessionState
    /// makes session state available to the page.
    /// </summary>
    public class Seltefen_Admin_Clearing_LineIntegrationDTTollForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        //Cultura atual
        CultureInfo CultInfo = CultureInfo.CurrentCulture;
        #region Fields

        /// <summary>
        /// Entry being built or loaded during this request; handlers reset it to null after each
        /// add, update or cancel.
        /// </summary>
        private LineIntegrationDTToll gLineIntegrationDTToll;

        #region Controls

        protected Literal litGroup;
        /// <summary>
        /// btnADD_Click and validDate scan every item and act on each selected one, so one submit
        /// can cover several integrations.
        /// </summary>
        protected ListBox listIntegration;
        protected Literal litDtStart;
        protected TextBox txtStartDate;
        protected Literal litPercentOrig;
        protected TextBox txtPercentOrig;
        protected Literal litTollOrig;
        protected TextBox txtTollOrig;
        protected Literal litTollDest;
        protected TextBox txtTollDest;
        protected Button btnADD;
        protected Button btnUpdate;
        protected Button btnCancel;
        protected GridView grdLineIntegrationToll;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsInsertArea;

        #endregion

        #endregion
        #region Properties
        protected System.Web.Profile.DefaultProfile Profile
        {

            // The as-cast yields null if the context profile is not a DefaultProfile.
            get { return (this.Context.Profile as System.Web.Profile.DefaultProfile); }

        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        #endregion
        #region Methods

        #region Public Methodos

        #endregion

        #region Private Methodos

        /// <summary>
        /// Runs on every request through Page_Load; header, scripts and heading are set each time,
        /// while field reset, key filters, list fill and the first grid page happen only on the
        /// first load.
        /// </summary>
        private void Interface_LoadPage()
        {
            HasCalendar = true;
            HasMaskedInput = true;

            this.LoadHeader();
            MasterPage.AddJavaScript("jquery/js/js_FEntrada.js");

            if (!Page.IsPostBack)
            {
                CleanFields();
                // The numeric key filter runs only in the browser; the server still parses these
                // fields with Convert.ToDecimal.
                txtPercentOrig.Attributes.Add("onKeyPress", "return(ApenasTeclasNumericas())");
                txtTollOrig.Attributes.Add("onKeyPress", "return(ApenasTeclasNumericas())");
                txtTollDest.Attributes.Add("onKeyPress", "return(ApenasTeclasNumericas())");

                // Only active integrations are listed; each item's value is LI_ID, which
                // btnADD_Click and validDate convert back to decimal.
                ReturnData.PopulateCombo(@"SELECT LI.LI_ID,
                                                                           GET_DESCINTEGRATION(17001,LI.LI_ID) LI_DESC 
                                                                      FROM LINEINTEGRATION LI
                                                                     WHERE LI.LI_STATUS = 'A'
                                                                     ORDER BY LI.LI_ID", listIntegration, "LI_DESC", "LI_ID");

                // Converts to 1, so the first load always shows the grid's first page.
                PopulaGrid(Convert.ToInt32("1"));

            }

            // Registered on every request, so the body onload script runs after postbacks as well.
            MasterPage.AddJavaScriptBodyOnLoad("LoadPageSettings();");


            SetPageH3();
        }

        /// <summary>
        /// Turns the form fields into a fresh entry for route pLiId. Empty value fields are stored
        /// as 0. The date is parsed with the current culture and set to midnight. A parse error is
        /// passed on to the caller, which shows it and writes nothing.
        /// </summary>
        private void GetFields(decimal pLiId)
        {
            try
            {
                gLineIntegrationDTToll = new LineIntegrationDTToll();

                // The date text gets a midnight suffix and is parsed with CultInfo, so it must
                // match the current culture's order; in a day-first culture "05/03/2025" becomes 5
                // March 2025 00:00.
                DateTime LIS_DATE = DateTime.Parse(txtStartDate.Text + " 00:00:00", CultInfo);

                Decimal LID_PERCENT_ORIG = new Decimal(0);
                Decimal LID_TOLL_ORIG = new Decimal(0);
                Decimal LID_TOLL_DEST = new Decimal(0);

                // Convert.ToDecimal also follows the current culture, so in a comma-decimal
                // culture "1,5" is read as 1.5; text that is not a number throws FormatException.
                if (!(String.IsNullOrEmpty(txtPercentOrig.Text)))
                    LID_PERCENT_ORIG = Convert.ToDecimal(txtPercentOrig.Text);

                if (!(String.IsNullOrEmpty(txtTollOrig.Text)))
                    LID_TOLL_ORIG = Convert.ToDecimal(txtTollOrig.Text);

                if (!(String.IsNullOrEmpty(txtTollDest.Text)))
                    LID_TOLL_DEST = Convert.ToDecimal(txtTollDest.Text);

                gLineIntegrationDTToll.LI_ID = pLiId;
                gLineIntegrationDTToll.LID_DATE = LIS_DATE;
                gLineIntegrationDTToll.LID_PERCENT_ORIG = LID_PERCENT_ORIG;
                gLineIntegrationDTToll.LID_TOLL_ORIG = LID_TOLL_ORIG;
                gLineIntegrationDTToll.LID_TOLL_DEST = LID_TOLL_DEST;
                // Status "A" matches the filter in PopulaGrid, so the new entry shows in the grid
                // after the refresh.
                gLineIntegrationDTToll.LID_STATUS = "A";
                gLineIntegrationDTToll.LID_PARTITIONSTATUS = "A";
                gLineIntegrationDTToll.LID_REGUSER = SessionUser.TruncName;

            }
            catch (Exception)
            {
                // Bare throw rethrows with the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Puts the form back into add mode: only Add visible, every input enabled and empty. It
        /// leaves the session entry alone, so each caller clears Session["LineIntegrationDTToll"]
        /// itself.
        /// </summary>
        private void CleanFields()
        {
            btnUpdate.Visible = false;
            btnCancel.Visible = false;
            btnADD.Visible = true;

            listIntegration.Enabled = true;
            txtStartDate.Enabled = true;
            txtPercentOrig.Enabled = true;
            txtTollOrig.Enabled = true;
            txtTollDest.Enabled = true;

            listIntegration.ClearSelection();
            txtStartDate.Text = String.Empty;
            txtPercentOrig.Text = String.Empty;
            txtTollOrig.Text = String.Empty;
            txtTollDest.Text = String.Empty;
        }


        private void PopulaGrid(int pPage)
        {
            // Rewritten on every call, so the grid is always ordered newest date first; its text
            // fills the {0} slot of the query.
            ViewState["Refino"] = "ORDER BY LID_DATE DESC";
            // Receives the page number and 10 along with the ordering text; the returned paging
            // data goes to the pager. RowCommand reads LI_ID from cell 0 and the date from cell 2,
            // so the grid columns must keep those positions.
            Data data = ReturnData.ReturnDataTable(@"SELECT LIT.LI_ID,
                                                                      LIT.LID_DATE,
                                                                      LIT.LID_PERCENT_ORIG,
                                                                      LIT.LID_TOLL_ORIG,
                                                                      LIT.LID_TOLL_DEST,
                                                                      LIT.LID_STATUS,
                                                                      LIT.LID_REGDATE,
                                                                      LIT.LID_REGUSER,
                                                                      LIT.LID_PARTITIONSTATUS,
                                                                      GET_DESCINTEGRATION(17001,LIT.LI_ID) INTEG_DESC
                                                                 FROM LINEINTEGRATIONDT_TOLL LIT
                                                                WHERE LIT.LID_STATUS = 'A'
                                                                  {0} ", pPage, 10, ViewState["Refino"].ToString());

            grdLineIntegrationToll.DataSource = data.dataTable;
            grdLineIntegrationToll.DataBind();
            Wuc_Paginacao1.Paging(data.paging);
        }

        /// <summary>
        /// Loads the entry set by RowCommand into the form for editing, or refuses it when its date
        /// has already begun.
        /// </summary>
        private void LoadLineIntegrationDTToll()
        {
            // Today's time is formatted with DateOutPutConfig and parsed back; if that format
            // holds only the date, dateNow is today at midnight.
            DateTime dateNow = Convert.ToDateTime(DateTime.Now.ToString(ConfigurationManager.AppSettings["DateOutPutConfig"]));

            // With a date-only format, an entry dated yesterday is refused and its session copy
            // dropped, while one dated today equals dateNow and loads.
            if (gLineIntegrationDTToll.LID_DATE < dateNow)
            {
                MasterPage.JavaScriptAlert("Data em vigência, insira uma nova data.", BaseMaster.JavaScriptAlertType.Error);
                Session["LineIntegrationDTToll"] = null;
            }
            else
            {
                txtStartDate.Text = gLineIntegrationDTToll.LID_DATE.ToString(ConfigurationManager.AppSettings["DateOutPutConfig"]);
                txtPercentOrig.Text = gLineIntegrationDTToll.LID_PERCENT_ORIG.ToString();
                txtTollOrig.Text = gLineIntegrationDTToll.LID_TOLL_ORIG.ToString();
                txtTollDest.Text = gLineIntegrationDTToll.LID_TOLL_DEST.ToString();

                // Integration and date identify the entry, so they are locked during editing; only
                // the three values stay editable.
                listIntegration.Enabled = false;
                txtStartDate.Enabled = false;
                txtPercentOrig.Enabled = true;
                txtTollOrig.Enabled = true;
                txtTollDest.Enabled = true;
            }


        }

        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Other Methods
        private void SetPageH3()
        {

            MasterPage.PageH3 = "Porcentagem de Origem e pedágio para integração";

        }
        #endregion

        protected void btnADD_Click(object sender, EventArgs e)
        {
            // validDate shows its own alert when it returns false, so nothing more is needed here.
            if(validDate())
            {
                try
                {
                    Decimal p_LI_ID = new Decimal(0);

                    // Each selected item gets a fresh entry built from the same form values, so
                    // three selected integrations produce three entries with identical date and
                    // values.
                    for (int i = listIntegration.Items.Count - 1; i >= 0; i--)
                    {
                        if (listIntegration.Items[i].Selected)
                        {
                            p_LI_ID = Convert.ToDecimal(listIntegration.Items[i].Value);
                            GetFields(p_LI_ID);
                            gLineIntegrationDTToll.Add();
                        }
                    }

                    CleanFields();
                    gLineIntegrationDTToll = null;
                    // Clearing the session returns validDate to add mode for the next submit.
                    Session["LineIntegrationDTToll"] = null;
                    MasterPage.JavaScriptAlert("Percentuais inserido com sucesso para a Integração", BaseMaster.JavaScriptAlertType.Success);
                    PopulaGrid(Wuc_Paginacao1.atualpage);
                }
                catch (Exception erro)
                {
                    // An exception ends the loop; entries already passed to Add for earlier
                    // integrations are not undone here.
                    gLineIntegrationDTToll = null;
                    Session["LineIntegrationDTToll"] = null;
                    MasterPage.JavaScriptAlert(erro.Message, BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// Ignores the paging argument and rereads the page number from the pager control.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            PopulaGrid(Wuc_Paginacao1.atualpage);
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if(validDate())
            {
                try
                {

                    // LI_ID comes from the entry RowCommand stored. If that session value is null,
                    // for example after LoadLineIntegrationDTToll refused the entry, .LI_ID throws
                    // and the catch shows the message.
                    Decimal p_LI_ID = ((LineIntegrationDTToll)Session["LineIntegrationDTToll"]).LI_ID;

                    // The date comes from the text box that LoadLineIntegrationDTToll filled and
                    // locked.
                    GetFields(p_LI_ID);

                    gLineIntegrationDTToll.Update();

                    gLineIntegrationDTToll = null;
                    Session["LineIntegrationDTToll"] = null;
                    CleanFields();
                    MasterPage.JavaScriptAlert("Percentuais atualizado com sucesso para a Integração", BaseMaster.JavaScriptAlertType.Success);
                    PopulaGrid(Wuc_Paginacao1.atualpage);
                }
                catch (Exception erro)
                {
                    gLineIntegrationDTToll = null;
                    Session["LineIntegrationDTToll"] = null;
                    MasterPage.JavaScriptAlert(erro.Message, BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            gLineIntegrationDTToll = null;
            Session["LineIntegrationDTToll"] = null;
            CleanFields();
            PopulaGrid(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// CommandArgument is read as the row index within the current grid page.
        /// </summary>
        protected void grdLineIntegrationToll_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "Editar")
                {
                    btnUpdate.Visible = true;
                    btnCancel.Visible = true;
                    btnADD.Visible = false;

                    Int32 rowindex = Convert.ToInt32(e.CommandArgument);

                    GridViewRow row = grdLineIntegrationToll.Rows[rowindex];

                    // Cell 2 holds the text RowDataBound wrote with DateOutPutConfig, so that
                    // format must parse back under CultInfo.
                    DateTime LIS_DATE = DateTime.Parse(row.Cells[2].Text + " 00:00:00", CultInfo);
                    Decimal LI_ID = Convert.ToDecimal(row.Cells[0].Text);

                    gLineIntegrationDTToll = new LineIntegrationDTToll(LI_ID, LIS_DATE);
                    Session["LineIntegrationDTToll"] = gLineIntegrationDTToll;
                    LoadLineIntegrationDTToll();

                    // Set after binding, so the highlight shows in this response only, until the
                    // grid is bound again.
                    grdLineIntegrationToll.Rows[rowindex].BackColor = Color.LightBlue;
                }

                if (e.CommandName == "Excluir")
                {
                    Int32 rowindex = Convert.ToInt32(e.CommandArgument);

                    GridViewRow row = grdLineIntegrationToll.Rows[rowindex];

                    DateTime LIS_DATE = DateTime.Parse(row.Cells[2].Text + " 00:00:00", CultInfo);
                    Decimal LI_ID = Convert.ToDecimal(row.Cells[0].Text);

                    gLineIntegrationDTToll = new LineIntegrationDTToll(LI_ID, LIS_DATE);
                    // Compared with the current time, not just the date: an entry dated tomorrow
                    // is deleted, while one dated today at midnight is already past and refused.
                    if (gLineIntegrationDTToll.LID_DATE > DateTime.Now)
                        gLineIntegrationDTToll.Del();
                    else
                        MasterPage.JavaScriptAlert("Para excluir a data deve ser maior que a data atual.", BaseMaster.JavaScriptAlertType.Error);

                    // Rebinding happens whether or not the delete ran.
                    PopulaGrid(Wuc_Paginacao1.atualpage);
                }
            }
            catch (Exception erro)
            {
                // Any failure, such as a bad index or unparseable cell, shows up as an alert
                // rather than an error page.
                MasterPage.JavaScriptAlert(erro.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Returns false with an alert when the start date is empty or, in add mode, when
        /// validStartDate rejects it for any selected integration; in edit mode only the empty
        /// check runs.
        /// </summary>
        protected bool validDate()
        {

            try
            {
                Decimal p_LI_ID = new Decimal(0);

                if (String.IsNullOrEmpty(txtStartDate.Text))
                {
                    MasterPage.JavaScriptAlert("Data Inicial deve ser informada", CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    return false;
                }

                for (int i = listIntegration.Items.Count - 1; i >= 0; i--)
                {
                    if (listIntegration.Items[i].Selected)
                    {
                        p_LI_ID = Convert.ToDecimal(listIntegration.Items[i].Value);
                        // The date is parsed only inside the loop, so with no integration selected
                        // an unparseable date passes here.
                        DateTime p_LIS_DATE = DateTime.Parse(txtStartDate.Text + " 00:00:00", CultInfo);

                        if (Session["LineIntegrationDTToll"] == null)
                        {
                            LineIntegrationDTToll p_line = new LineIntegrationDTToll();

                            // Checked per integration; the first rejection stops the loop and
                            // names that LI_ID in the alert.
                            if (!(p_line.validStartDate(p_LI_ID, p_LIS_DATE)))
                            {
                                MasterPage.JavaScriptAlert("Integração: " + p_LI_ID.ToString() + " - Data Inicial deve ser maior que uma Data já cadastrada", CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                                return false;
                            }
                        }
                    }
                }

            }
            catch (Exception erro)
            {
                // An exception is shown as an alert and the method still reaches return true, so
                // the caller's GetFields meets the same input next.
                MasterPage.JavaScriptAlert(erro.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

            return true;
        }

        protected void grdLineIntegrationToll_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                    // Rewrites the stored date with DateOutPutConfig; RowCommand parses this text
                    // back.
                    e.Row.Cells[2].Text = Convert.ToDateTime(e.Row.Cells[2].Text).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"]);

                    // Empty cells show as 0.00 and values are rounded to two places, so 12.5 shows
                    // as "12.50"; cells 4 and 5 follow the same rule.
                    if (String.IsNullOrEmpty(e.Row.Cells[3].Text))
                        e.Row.Cells[3].Text = Convert.ToDecimal("0").ToString("0.00");
                    else
                        e.Row.Cells[3].Text = Convert.ToDecimal(e.Row.Cells[3].Text).ToString("0.00");

                    if (String.IsNullOrEmpty(e.Row.Cells[4].Text))
                        e.Row.Cells[4].Text = Convert.ToDecimal("0").ToString("0.00");
                    else
                        e.Row.Cells[4].Text = Convert.ToDecimal(e.Row.Cells[4].Text).ToString("0.00");

                    if (String.IsNullOrEmpty(e.Row.Cells[5].Text))
                        e.Row.Cells[5].Text = Convert.ToDecimal("0").ToString("0.00");
                    else
                        e.Row.Cells[5].Text = Convert.ToDecimal(e.Row.Cells[5].Text).ToString("0.00");
                }
            }

        

        /// <summary>
        /// Returns the grid to its first page; the query has no integration filter, so the
        /// selection does not narrow the rows.
        /// </summary>
        protected void ddlIntegration_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopulaGrid(1);
        }

        /// <summary>
        /// Field initializers, CultInfo among them, run before this empty body.
        /// </summary>
        public Seltefen_Admin_Clearing_LineIntegrationDTTollForm()
        {
        }
        #endregion
    }
}

/*
 * Manages, on one admin page, dated entries that give each line integration an origin percentage
 * plus origin and destination toll values. On first load it fills the list of active integrations
 * and the first grid page. Add writes one new entry for every selected integration, and a grid
 * row's Edit or Delete command rebuilds an entry from that row's integration id and date cells.
 * Between postbacks the entry being edited lives in Session under "LineIntegrationDTToll", and
 * that key also marks edit mode: validDate skips its start-date check while it is set, and Update
 * reads the integration id from it. Save, cancel and failure paths clear the key.
 */
using System;
using System.Data;
using System.Configuration;
using System.Globalization;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Library.Class;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Class;
using System.Drawing;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class Seltefen_Admin_Clearing_LineIntegrationDTTollForm : BaseSeltefenPage
    {
        protected Literal litGroup;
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
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsInsertArea;

        /// <summary>
        /// Holds the entry built during the current request only, since each postback gets a new
        /// page instance; the entry under edit survives between requests only through Session.
        /// </summary>
        private LineIntegrationDTToll gLineIntegrationDTToll;
        /// <summary>
        /// Every typed or grid date is parsed with this culture, so date text must follow the
        /// server's current date format.
        /// </summary>
        private CultureInfo CultInfo = CultureInfo.CurrentCulture;

        #region Profile
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        #endregion

        #region ApplicationInstance

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        #endregion

        /// <summary>
        /// Runs on every request, but field setup, the integration list and the first grid page are
        /// done only on the first GET, so postbacks keep the user's selection and typed values.
        /// </summary>
        private void Interface_LoadPage()
        {
            this.HasCalendar = true;
            this.HasMaskedInput = true;

            this.LoadHeader();
            this.MasterPage.AddJavaScript("jquery/js/js_FEntrada.js");

            if (!Page.IsPostBack)
            {
                this.CleanFields();

                // All three numeric boxes get the same client keypress filter; the server still
                // parses them with Convert.ToDecimal in GetFields, which throws on any text that
                // is not a number.
                this.txtPercentOrig.Attributes.Add("onKeyPress", "return(ApenasTeclasNumericas())");
                this.txtTollOrig.Attributes.Add("onKeyPress", "return(ApenasTeclasNumericas())");
                this.txtTollDest.Attributes.Add("onKeyPress", "return(ApenasTeclasNumericas())");
               
                //Carrega Integradoras
                ReturnData.PopulateCombo("SELECT LI.LI_ID,\r\n" +
                                            "       GET_DESCINTEGRATION(17001,LI.LI_ID) LI_DESC \r\n" +
                                            "  FROM LINEINTEGRATION LI\r\n" +
                                            " WHERE LI.LI_STATUS = 'A'\r\n" +
                                            " ORDER BY LI.LI_ID", this.listIntegration, "LI_DESC", "LI_ID");

                // The first load always shows page 1; later rebinds use the pager's current page.
                this.PopulaGrid(1);
            }

            // Registered on postbacks too, so the client settings script runs after every round
            // trip.
            this.MasterPage.AddJavaScriptBodyOnLoad("LoadPageSettings();");

            SetPageH3();
        }

        /// <summary>
        /// Builds a fresh entry for one integration from the form fields. Empty percentage or toll
        /// boxes become 0. When parsing fails, the exception is passed on to the caller, which shows
        /// the message.
        /// </summary>
        private void GetFields(decimal pLiId)
        {
            try
            {
                // A new object on every call, so each integration selected in btnADD_Click gets
                // its own entry rather than sharing one.
                gLineIntegrationDTToll = new LineIntegrationDTToll();

                // Only the day is kept: the entered date gets a midnight time and is read with the
                // current culture, so the entry starts at the beginning of that day. A text that
                // does not parse throws, and the caller's catch shows the message.
                DateTime _dtStart = DateTime.Parse(this.txtStartDate.Text + " 00:00:00", CultInfo);
                decimal _Perc = 0;
                decimal _TollOrig = 0;
                decimal _TollDest = 0;

                // Non-empty text is converted with the current culture, so the decimal separator
                // the user types must match that culture.
                if (!string.IsNullOrEmpty(this.txtPercentOrig.Text))
                {
                    _Perc = Convert.ToDecimal(this.txtPercentOrig.Text);
                }

                if (!string.IsNullOrEmpty(this.txtTollOrig.Text))
                {
                    _TollOrig = Convert.ToDecimal(this.txtTollOrig.Text);
                }

                if (!string.IsNullOrEmpty(this.txtTollDest.Text))
                {
                    _TollDest = Convert.ToDecimal(this.txtTollDest.Text);
                }

                gLineIntegrationDTToll.LI_ID                = pLiId;
                gLineIntegrationDTToll.LID_DATE             = _dtStart;
                gLineIntegrationDTToll.LID_PERCENT_ORIG     = _Perc;
                gLineIntegrationDTToll.LID_TOLL_ORIG        = _TollOrig;
                gLineIntegrationDTToll.LID_TOLL_DEST        = _TollDest;
                gLineIntegrationDTToll.LID_STATUS           = "A"; //Na inserção é automatico.
                gLineIntegrationDTToll.LID_PARTITIONSTATUS  = "A"; //Na inserção é automatico.
                // The registering user is taken from the session user on every build, for adds and
                // updates alike.
                gLineIntegrationDTToll.LID_REGUSER          = base.SessionUser.TruncName; 
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace; both button handlers catch it and
                // alert ex.Message.
                throw;
            }
        }


        /// <summary>
        /// Limpa os campos input
        /// </summary>
        private void CleanFields()
        {
            // Puts the form back into add mode. Only Add is visible, and every input is enabled
            // and emptied, which undoes what the Edit command and LoadLineIntegrationDTToll
            // change.
            this.btnUpdate.Visible = false;
            this.btnCancel.Visible = false;
            this.btnADD.Visible = true;

            this.listIntegration.Enabled = true;
            this.txtStartDate.Enabled = true;
            this.txtPercentOrig.Enabled = true;
            this.txtTollOrig.Enabled = true;
            this.txtTollDest.Enabled = true;

            this.listIntegration.ClearSelection();
            this.txtStartDate.Text = string.Empty;
            this.txtPercentOrig.Text = string.Empty;
            this.txtTollOrig.Text = string.Empty;
            this.txtTollDest.Text = string.Empty;
        }


        private void PopulaGrid(int pPage)
        {
            // The ordering is written to ViewState on each call and read straight back for the
            // query call below.
            this.ViewState["Refino"] = "ORDER BY LID_DATE DESC";

            // Only active entries are listed. RowCommand reads the integration id from cell 0 and
            // the date from cell 2, and RowDataBound formats cells 2 to 5, so the grid's columns
            // must keep that order.
            string sql = "SELECT LIT.LI_ID,\r\n" +
                               "LIT.LID_DATE,\r\n" +
                               "LIT.LID_PERCENT_ORIG,\r\n" +
                               "LIT.LID_TOLL_ORIG,\r\n" +
                               "LIT.LID_TOLL_DEST,\r\n" +
                               "LIT.LID_STATUS,\r\n" +
                               "LIT.LID_REGDATE,\r\n" +
                               "LIT.LID_REGUSER,\r\n" +
                               "LIT.LID_PARTITIONSTATUS,\r\n" +
                               "GET_DESCINTEGRATION(17001,LIT.LI_ID) INTEG_DESC\r\n"+
                          "FROM LINEINTEGRATIONDT_TOLL LIT\r\n" +
                         "WHERE LIT.LID_STATUS = 'A'\r\n" +
                           "{0} ";

            Framework.DataBase.Data _Data;
            // Requests page pPage with 10 rows per page and passes the ordering text next to the
            // query, whose {0} placeholder sits where that ordering would follow the WHERE clause.
            _Data = ReturnData.ReturnDataTable(sql, pPage, Convert.ToInt32(10), this.ViewState["Refino"].ToString());

            this.grdLineIntegrationToll.DataSource = _Data.dataTable;
            this.grdLineIntegrationToll.DataBind();
            // Hands the returned paging data to the pager, whose atualpage the buttons and
            // PopulateSource later use to rebind the same page.
            this.Wuc_Paginacao1.Paging(_Data.paging);
        }

        /// <summary>
        /// Loads the entry picked in the grid into the form for editing, unless that entry has
        /// already started.
        /// </summary>
        private void LoadLineIntegrationDTToll()
        {
            DateTime dataSistema;
            // Formatting now with the configured date format and converting it back gives today's
            // date at that format's precision. With a day-only format, an entry starting today
            // (midnight) is not earlier and can be edited, but one that started yesterday cannot.
            dataSistema = Convert.ToDateTime(DateTime.Now.ToString(ConfigurationManager.AppSettings["DateOutPutConfig"]));

            // Entries already in effect cannot be edited here: an alert is shown and the session
            // entry is cleared, so edit mode ends.
            if (gLineIntegrationDTToll.LID_DATE < dataSistema)
            {
                this.MasterPage.JavaScriptAlert("Data em vigência, insira uma nova data.");
                Session["LineIntegrationDTToll"] = null;
                return;
            }

            this.txtStartDate.Text              = gLineIntegrationDTToll.LID_DATE.ToString(ConfigurationManager.AppSettings["DateOutPutConfig"]);
            this.txtPercentOrig.Text            = gLineIntegrationDTToll.LID_PERCENT_ORIG.ToString();
            this.txtTollOrig.Text               = gLineIntegrationDTToll.LID_TOLL_ORIG.ToString();
            this.txtTollDest.Text               = gLineIntegrationDTToll.LID_TOLL_DEST.ToString();

            // The integration and start date identify the entry, so they are locked, while the
            // percentage and both tolls stay editable.
            this.listIntegration.Enabled        = false;
            this.txtStartDate.Enabled           = false;
            this.txtPercentOrig.Enabled         = true;
            this.txtTollOrig.Enabled            = true;
            this.txtTollDest.Enabled            = true;            
        }

        #region Events

        /// <summary>
        /// Called when the Page is Loaded
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        #endregion
      

        #region Methods

        /// <summary>
        /// Defines the value to the general Form Header.
        /// </summary>
        private void SetPageH3()
        {
            this.MasterPage.PageH3 = "Porcentagem de Origem e pedágio para integração";
        }

        protected void btnADD_Click(object sender, EventArgs e)
        {
            // validDate shows its own alert, so a false result only needs to stop the handler.
            if (validDate() == false)
            {
                return;
            }

            try
            {
                decimal LIID = 0;

                // Each selected integration gets its own entry with the same date and values. If
                // any Add throws, control jumps to the catch, and entries already added by the
                // loop remain.
                for (int i = this.listIntegration.Items.Count - 1; i >= 0; i--)
                {
                    if (this.listIntegration.Items[i].Selected)
                    {
                        LIID = Convert.ToDecimal(this.listIntegration.Items[i].Value);
                        this.GetFields(LIID);
                        gLineIntegrationDTToll.Add();
                    }
                }

                this.CleanFields();
                // Clearing both the field and the session entry leaves edit mode, so the next Add
                // is date-checked again by validDate.
                gLineIntegrationDTToll = null;
                Session["LineIntegrationDTToll"] = null;
                this.MasterPage.JavaScriptAlert("Percentuais inserido com sucesso para a Integração", true);
                this.PopulaGrid(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                gLineIntegrationDTToll = null;
                Session["LineIntegrationDTToll"] = null;
                this.MasterPage.JavaScriptAlert(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Usado para Paginação do Grid
        /// </summary>
        /// <param name="paging"></param>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The paging argument is not read; the pager's atualpage decides which page is bound.
            this.PopulaGrid(Wuc_Paginacao1.atualpage);
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (validDate() == false)
            {
                return;
            }

            try
            {
                // The id comes from the entry stored by the Edit command. If the session holds
                // none, the cast gives null, reading LI_ID throws, and the catch shows the
                // message.
                decimal LIID = ((LineIntegrationDTToll)Session["LineIntegrationDTToll"]).LI_ID;
                this.GetFields(LIID);
                gLineIntegrationDTToll.Update();
                gLineIntegrationDTToll = null;
                Session["LineIntegrationDTToll"] = null;
                this.CleanFields();
                this.MasterPage.JavaScriptAlert("Percentuais atualizado com sucesso para a Integração", true);
                this.PopulaGrid(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex)
            {
                gLineIntegrationDTToll = null;
                Session["LineIntegrationDTToll"] = null;
                this.MasterPage.JavaScriptAlert(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Dropping the session entry ends edit mode, so validDate checks start dates again on the
        /// next add.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            gLineIntegrationDTToll = null;
            Session["LineIntegrationDTToll"] = null;
            this.CleanFields();
            this.PopulaGrid(Wuc_Paginacao1.atualpage);
        }

        protected void grdLineIntegrationToll_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            #region commandEditar
            try
            {
                if (e.CommandName == "Editar")
                {
                    this.btnUpdate.Visible = true;
                    this.btnCancel.Visible = true;
                    this.btnADD.Visible = false;

                    // Get the row number from the button command argument
                    int rowNum = Convert.ToInt32(e.CommandArgument);
                    System.Web.UI.WebControls.GridViewRow gdvRow = this.grdLineIntegrationToll.Rows[rowNum];

                    // Cell 2 holds the date that RowDataBound already reformatted with
                    // DateOutPutConfig. It is parsed back here with the current culture and set to
                    // midnight, so that format and the culture's date format must agree.
                    DateTime LIDATE     = DateTime.Parse(gdvRow.Cells[2].Text + " 00:00:00", CultInfo);
                    decimal LIID        = Convert.ToDecimal(gdvRow.Cells[0].Text);

                    // The integration id and start date together act as this page's key for an
                    // entry. Storing the rebuilt entry in Session puts the page into edit mode for
                    // validDate and btnUpdate_Click.
                    gLineIntegrationDTToll = new LineIntegrationDTToll(LIID, LIDATE);
                    Session["LineIntegrationDTToll"] = gLineIntegrationDTToll;
                    this.LoadLineIntegrationDTToll();
                    // Highlights the row being edited; the color lasts only until the grid is next
                    // rebound.
                    this.grdLineIntegrationToll.Rows[rowNum].BackColor = Color.LightBlue;
                }
                #endregion

                #region commandDelete
                if (e.CommandName == "Excluir")
                {
                    int rowNum = Convert.ToInt32(e.CommandArgument);
                    System.Web.UI.WebControls.GridViewRow gdvRow = this.grdLineIntegrationToll.Rows[rowNum];

                    DateTime LIDATE     = DateTime.Parse(gdvRow.Cells[2].Text + " 00:00:00", CultInfo);
                    decimal LIID        = Convert.ToDecimal(gdvRow.Cells[0].Text);
                    gLineIntegrationDTToll = new LineIntegrationDTToll(LIID, LIDATE);
                    // The check is against the current time, so an entry starting today at
                    // midnight is already past and cannot be deleted, while one starting tomorrow
                    // can.
                    if (gLineIntegrationDTToll.LID_DATE > DateTime.Now)
                    {
                        gLineIntegrationDTToll.Del();
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert("Para excluir a data deve ser maior que a data atual.");
                    }

                    // The grid is rebound whether or not the delete happened.
                    this.PopulaGrid(Wuc_Paginacao1.atualpage);
                }
                #endregion
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
                return;
            }
        }


        /// <summary>
        /// Criado para validar a data digitada com a data atual, esse metodo serve apenas para inserir uma nova data
        /// </summary>
        protected bool validDate()
        {
            try
            {
                decimal _LiId = 0;
                DateTime _dtStart;

                // An empty date is refused before any parsing, with its own message.
                if (string.IsNullOrEmpty(this.txtStartDate.Text))
                {
                    this.MasterPage.JavaScriptAlert("Data Inicial deve ser informada");
                    return false;
                }

                // The start date is checked for each selected integration only in add mode; while
                // an entry sits in Session, the check is skipped. The first integration that fails
                // stops validation and names its id in the alert.
                for (int i = this.listIntegration.Items.Count - 1; i >= 0; i--)
                {
                    if (this.listIntegration.Items[i].Selected)
                    {
                        _LiId = Convert.ToDecimal(this.listIntegration.Items[i].Value);
                        // A date that does not parse throws here, and the catch below alerts the
                        // message and returns false.
                        _dtStart = DateTime.Parse(this.txtStartDate.Text + " 00:00:00", CultInfo);

                        if (Session["LineIntegrationDTToll"] == null)
                        {
                            LineIntegrationDTToll gIntBD = new LineIntegrationDTToll();
                            if (gIntBD.validStartDate(_LiId, _dtStart) == false)
                            {
                                this.MasterPage.JavaScriptAlert("Integração: " + _LiId.ToString() + " - Data Inicial deve ser maior que uma Data já cadastrada");
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
                return false;
            }

            return true;
        }


        #region RowDataBound
        protected void grdLineIntegrationToll_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Reformats the bound date with the configured output format; RowCommand later
                // parses this text back.
                e.Row.Cells[2].Text = Convert.ToDateTime(e.Row.Cells[2].Text).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"]);

                // Cells 3 to 5 are each shown with two decimals, and an empty cell becomes 0.00,
                // so a stored 12.5 displays as 12.50.
                if (string.IsNullOrEmpty(e.Row.Cells[3].Text))
                {
                    e.Row.Cells[3].Text = Convert.ToDecimal("0").ToString("0.00");
                }
                else
                {
                    e.Row.Cells[3].Text = Convert.ToDecimal(e.Row.Cells[3].Text).ToString("0.00");
                }

                if (string.IsNullOrEmpty(e.Row.Cells[4].Text))
                {
                    e.Row.Cells[4].Text = Convert.ToDecimal("0").ToString("0.00");
                }
                else
                {
                    e.Row.Cells[4].Text = Convert.ToDecimal(e.Row.Cells[4].Text).ToString("0.00");
                }

                if (string.IsNullOrEmpty(e.Row.Cells[5].Text))
                {
                    e.Row.Cells[5].Text = Convert.ToDecimal("0").ToString("0.00");
                }
                else
                {
                    e.Row.Cells[5].Text = Convert.ToDecimal(e.Row.Cells[5].Text).ToString("0.00");
                }
            }
        }
        #endregion

        protected void ddlIntegration_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The grid query does not filter by integration, so a selection change only sends the
            // grid back to page 1.
            this.PopulaGrid(1);
        }

        #endregion

    }
}

/*
 * Serves a date picker meant to run inside a frame of a parent page, where a Calendar control and
 * a year drop-down are kept on the same year. Page_Load fills the year list on the first request,
 * then on every request reads the posted year and the control, id and cumul query-string values
 * before any change event handler runs. Picking a day writes the date into the parent page's field
 * named by control and then calls the parent's closeDP with id. Choosing a year moves the calendar
 * to it, and paging months moves the drop-down to follow.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Profile;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    public partial class Calendar : System.Web.UI.Page
    {
        #region Properties

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }


		#endregion

        #region Variaveis
        
        /// <summary>
        /// Holds the year posted in the drop-down. It is read in Page_Load before the drop-down may
        /// be reset, so cboYear_SelectedIndexChanged sees the year the user chose.
        /// </summary>
        private int YearSelected;
        private string control;
        public string id;
        public bool cumul;
        #endregion

        #region Page_Load
        protected void Page_Load(object sender, System.EventArgs e)
        {
			try
			{
                if (!IsPostBack)
                {
                    // The list holds every year from 1900 through ten years past the current one.
                    int i = 1900;
                    while (i <= DateTime.Now.Year + 10)
                    {
                        cboYear.Items.Add(new ListItem(i.ToString(), i.ToString()));
                        i++;
                    }
                    cboYear.SelectedValue = DateTime.Now.Year.ToString();
                    CalendarPicker.VisibleDate = DateTime.Now;
                }

                YearSelected = int.Parse(cboYear.SelectedValue);

                // When the calendar's visible year differs from the posted one, the drop-down is
                // set back to the calendar's year, while YearSelected keeps the posted value.
                if (CalendarPicker.VisibleDate.Year != int.Parse(cboYear.SelectedValue))
                {
                    cboYear.SelectedValue = CalendarPicker.VisibleDate.Year.ToString();
                }


                control = Request.QueryString["control"].ToString();
                id = Request.QueryString["id"].ToString();
                // True whenever the parameter is present, whatever its value.
                cumul = Request.QueryString["cumul"] != null;
			}
			catch (Exception)
			{
				
			}
        }

        #endregion

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: This call is required by the ASP+ Windows Form Designer.
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CalendarPicker.VisibleMonthChanged += new System.Web.UI.WebControls.MonthChangedEventHandler(Calendar_VisibleMonthChanged);
        }
        #endregion

        #region Events
        protected void calendario_SelectionChanged(object sender, System.EventArgs e)
        {
            string safeControl = HttpUtility.JavaScriptStringEncode(control);
            string safeId = HttpUtility.JavaScriptStringEncode(id);

            string str = "<script language=javascript>";

            // Cumulative mode appends a short dd/MM/yy date followed by a comma and a space;
            // otherwise the field is replaced by a full dd/MM/yyyy date.
            if (cumul)
                str += "window.parent.document.getElementById('ctl00_ContentPlaceHolder1_" + safeControl + "').value += '" + CalendarPicker.SelectedDate.ToString("dd/MM/yy") + ", ';";
            else
                str += "window.parent.document.getElementById('ctl00_ContentPlaceHolder1_" + safeControl + "').value = '" + CalendarPicker.SelectedDate.ToString("dd/MM/yyyy") + "';";

            str += "window.parent.closeDP('"+ safeId + "');</script>";

            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "escolha", str);
        }
        protected void cboYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Clamps the day to the length of the target month, so 29 February moved to a non-leap
            // year becomes 28 February.
            int day = Math.Min(CalendarPicker.VisibleDate.Day, DateTime.DaysInMonth(YearSelected, CalendarPicker.VisibleDate.Month));
            CalendarPicker.VisibleDate = new DateTime(YearSelected, CalendarPicker.VisibleDate.Month, day);

            CalendarPicker.DataBind();
            cboYear.SelectedValue = YearSelected.ToString();
        }

        private void Calendar_VisibleMonthChanged(Object sender, MonthChangedEventArgs e)
        {
            // Follows month paging, so stepping forward from December also moves the drop-down to
            // the next year.
            cboYear.SelectedValue = CalendarPicker.VisibleDate.Year.ToString();
        }

        #endregion
    }
}

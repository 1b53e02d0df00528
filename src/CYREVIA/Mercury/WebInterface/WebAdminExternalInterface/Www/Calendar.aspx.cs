/*
 * Runs a date picker that works inside a parent window. It fills a year list and keeps that list
 * and the calendar's shown month in step. When a date is clicked, it writes the date into a field
 * of the parent page and calls the parent's closeDP with the picker's id. The query string
 * supplies the target field (control), the id, and whether dates are appended (cumul).
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
	/// <summary>
	/// Summary description for Calendar.
	/// </summary>
	public partial class Calendar : System.Web.UI.Page
	{
		/// <summary>
		/// Read from cboYear on every load, so cboYear_SelectedIndexChanged, which runs after
		/// Page_Load, sees the newly chosen year.
		/// </summary>
		private int YearSelected;
		private string control;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Any failure here, such as a missing control or id query value, is swallowed, and
			// fields not yet set keep their defaults of null or false.
			try
			{
				if (!Page.IsPostBack)
				{
					// Years run from 1900 through ten years past the current year.
					for (int i = 1900; i <= (System.DateTime.Now.Year+10); i++)
					{
						cboYear.Items.Add(new ListItem(i.ToString(), i.ToString()));
					}
					cboYear.SelectedValue = System.DateTime.Now.Year.ToString();;
					CalendarPicker.VisibleDate = System.DateTime.Now;
				}
				YearSelected = int.Parse(cboYear.SelectedValue);
				// Month navigation can move the calendar into another year, so the list is moved
				// to match the calendar.
				if (CalendarPicker.VisibleDate.Year.ToString() != cboYear.SelectedValue)
				{
					cboYear.SelectedValue = CalendarPicker.VisibleDate.Year.ToString();
				}
				control = Request.QueryString["control"].ToString();
                id = Request.QueryString["id"].ToString();
                cumul = (Request.QueryString["cumul"] != null);
			}
			catch (Exception)
			{
			}
		}
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.CalendarPicker.VisibleMonthChanged += new System.Web.UI.WebControls.MonthChangedEventHandler(this.Calendar_VisibleMonthChanged);
        }

		protected void calendario_SelectionChanged(object sender, System.EventArgs e)
		{
            string script = "<script language=javascript>";
            // With cumul set, each click appends a short dd/MM/yy date followed by ", ", building
            // a list; otherwise the field is replaced with one dd/MM/yyyy date.
            if (cumul)
            {
                script += "window.parent.document.getElementById('ctl00_ContentPlaceHolder1_" + HttpUtility.JavaScriptStringEncode(control) + "').value += '" + CalendarPicker.SelectedDate.ToString("dd/MM/yy") + ", ';";
            }
            else
            {
                script += "window.parent.document.getElementById('ctl00_ContentPlaceHolder1_" + HttpUtility.JavaScriptStringEncode(control) + "').value = '" + CalendarPicker.SelectedDate.ToString("dd/MM/yyyy") + "';";
            }
			script += "window.parent.closeDP('" + HttpUtility.JavaScriptStringEncode(this.id) + "');"+
				@"</script>";
			// Registered under the key "escolha", so one such block is emitted per response.
			Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "escolha", script);
		}
		protected void cboYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Keeps the shown month and day but moves to the chosen year; 29 February becomes the 28th in a common year.
			CalendarPicker.VisibleDate = new DateTime(YearSelected, CalendarPicker.VisibleDate.Month, Math.Min(CalendarPicker.VisibleDate.Day, DateTime.DaysInMonth(YearSelected, CalendarPicker.VisibleDate.Month)));
			CalendarPicker.DataBind();
			cboYear.SelectedValue = YearSelected.ToString();
		}
		/// <summary>
		/// Also fires when the month arrows cross a year boundary, so the year list follows the
		/// calendar.
		/// </summary>
		private void Calendar_VisibleMonthChanged(object sender, System.Web.UI.WebControls.MonthChangedEventArgs e)
		{
			cboYear.SelectedValue = CalendarPicker.VisibleDate.Year.ToString();
		}
        public string id;
        public bool cumul;  
    }
}

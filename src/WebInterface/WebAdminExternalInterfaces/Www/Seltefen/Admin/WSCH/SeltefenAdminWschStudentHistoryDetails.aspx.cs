/*
 * Shows a student's current record beside a pending history record and lets an administrator
 * approve or reject it. On the first request, Page_Load reads StudentId and _EscolaId from the
 * query string and keeps the latter in view state. LoadForm then fills one set of literals from
 * Student.Get and another from StudentHistory.Get, and wraps each differing history value in a
 * blue span. It also writes the history PRSTU_ID and three category, level and period IDs into
 * hidden fields, which the approve and overrule postbacks read back. Approve copies the history
 * values onto the student and then marks the history row "A", overrule only marks it "D", and both
 * redirect to the history list on success.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using System.Resources;
using DataObjects = CYREVIA.Mercury.DataObjects.DataObjects;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public partial class SeltefenAdminWschStudentHistoryDetails : BaseSeltefenPage
    {
        #region Fields

        /// <summary>
        /// Kept in view state because the page object is rebuilt on each postback, and
        /// btnBack_Click reads it long after the first load set it. Returns 0 when nothing was
        /// stored.
        /// </summary>
        private int gPrvId
        {
            get
            {
                // The stored value is an int boxed in view state, so ToString then int.Parse
                // round-trips it; 12 becomes "12" and back to 12.
                return ViewState["PrvId"] != null ? int.Parse(ViewState["PrvId"].ToString()) : 0;
            }
            set
            {
                ViewState["PrvId"] = value;
            }
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Interface Event - LoadPage
        /// </summary>
        private void Interface_LoadPage()
        {
            // Any exception from header loading or from LoadForm is shown to the user as an alert
            // rather than an error page.
            try
            {
                this.HasMaskedInput = true;
                this.HasJQueryAlert = true;
                this.LoadHeader();
                        
                
                // Loading only on the first request keeps postbacks from re-reading and
                // overwriting the literals and hidden fields that the button handlers depend on.
                if (!Page.IsPostBack)
                {
                    string studentId = Request.QueryString["StudentId"];
                    // Convert.ToInt32 returns 0 for a missing parameter, which gPrvId treats as no
                    // school; a non-numeric value throws and lands in the catch below.
                    gPrvId = Convert.ToInt32(Request.QueryString["_EscolaId"]);

                    // A missing StudentId likewise becomes 0, so LoadForm runs with an empty
                    // filter.
                    LoadForm(Convert.ToInt32(studentId));
                    
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Fills the current-value literals, then the modified-value literals, then compares each
        /// pair. The comparison must come last because it reads the Text that both queries set.
        /// </summary>
        private void LoadForm(int studentId)
        {
            DataFieldCollection filter = new DataFieldCollection();
            
            if (studentId > 0)
            {
                // Both key columns get the same ID, so one filter can serve the Student query here
                // and the StudentHistory query below.
                filter.Add(DataObjectsTd.StudentHistoryTd._PRSTU_ID, studentId);
                filter.Add(DataObjectsTd.PreRegistrationStudentTd._PRSTU_ID, studentId);
            }
            

            // Only the first returned row is displayed.
            OperationResult result = DataObjects.Student.Get(LocalInstance.ConnectionInfo, filter);
            
            if (result.IsValid)
            {
                DataTable studentTable = (DataTable)(result.ReturnObject);

                // Values are HTML-encoded before display, so the comparison further down compares
                // encoded text on both sides.
                litStudentNameValue.Text = HttpUtility.HtmlEncode(studentTable.Rows[0]["PRSTU_NAME"].ToString());
                litMotherNameValue.Text = HttpUtility.HtmlEncode(studentTable.Rows[0]["PRSTU_NAMEMOTHER"].ToString());
                litSFatherNameValue.Text = HttpUtility.HtmlEncode(studentTable.Rows[0]["PRSTU_NAMEFATHER"].ToString());

                // A blank birth date leaves the literal empty, which the birth date comparison
                // treats as having no value.
                if (studentTable.Rows[0]["PRSTU_BIRTHDATE"].ToString() != "")
                {
                    litBirthDateValue.Text = DateTime.Parse(studentTable.Rows[0]["PRSTU_BIRTHDATE"].ToString()).ToShortDateString();
                }

                litSchoolCategoryValue.Text = HttpUtility.HtmlEncode(studentTable.Rows[0]["PRC_DESCLONG_E"].ToString());
                litSchoolLevelValue.Text = HttpUtility.HtmlEncode(studentTable.Rows[0]["PRC_DESCLONG_S"].ToString());
                litSchoolPeriodValue.Text = HttpUtility.HtmlEncode(studentTable.Rows[0]["PRC_DESCLONG_T"].ToString());
                litRegistrationIdValue.Text = HttpUtility.HtmlEncode(studentTable.Rows[0]["PRSTU_REGISTRATIONID"].ToString());
                litCourseValue.Text = HttpUtility.HtmlEncode(studentTable.Rows[0]["PRSTU_COURSE"].ToString());
            }

            // History
            OperationResult resultHistory = DataObjects.StudentHistory.Get(LocalInstance.ConnectionInfo, filter);

            if (resultHistory.IsValid)
            {
                DataTable studentHistoryTable = (DataTable)(resultHistory.ReturnObject);
                // With no history row the modified literals stay empty. Every non-empty current
                // text field then differs, so its empty modified literal gets a blue span.
                if (studentHistoryTable.Rows.Count > 0)
                {
                    // Interface_UpdateStudent and btnOverrule_Click take the student ID from this
                    // hidden field, so approve and overrule act only on the record loaded here.
                    hidPRSTU_ID.Value = studentHistoryTable.Rows[0]["PRSTU_ID"].ToString();
                    litStudentNameModifiedValue.Text = HttpUtility.HtmlEncode(studentHistoryTable.Rows[0]["PRSTU_NAME"].ToString());
                    litMotherNameModifiedValue.Text = HttpUtility.HtmlEncode(studentHistoryTable.Rows[0]["PRSTU_NAMEMOTHER"].ToString());
                    litSFatherNameModifiedValue.Text = HttpUtility.HtmlEncode(studentHistoryTable.Rows[0]["PRSTU_NAMEFATHER"].ToString());

                    if (studentHistoryTable.Rows[0]["PRSTU_BIRTHDATE"].ToString() != "")
                    {
                        litBirthDateModifiedValue.Text = DateTime.Parse(studentHistoryTable.Rows[0]["PRSTU_BIRTHDATE"].ToString()).ToShortDateString();
                    }

                    litSchoolCategoryModifiedValue.Text = HttpUtility.HtmlEncode(studentHistoryTable.Rows[0]["PRC_DESCLONG_E"].ToString());
                    // The IDs behind the three descriptions travel in hidden fields because the
                    // approve step writes IDs, not the displayed text.
                    hidSchoolCategoryIdModifiedValue.Value = studentHistoryTable.Rows[0]["PRC_ID_SCHOOLCATEGORY"].ToString();

                    litSchoolLevelModifiedValue.Text = HttpUtility.HtmlEncode(studentHistoryTable.Rows[0]["PRC_DESCLONG_S"].ToString());
                    hidSchoolLevelIdModifiedValue.Value = studentHistoryTable.Rows[0]["PRC_ID_SCHOOLLEVEL"].ToString();

                    litSchoolPeriodModifiedValue.Text = HttpUtility.HtmlEncode(studentHistoryTable.Rows[0]["PRC_DESCLONG_T"].ToString());
                    hidSchoolPeriodIdModifiedValue.Value = studentHistoryTable.Rows[0]["PRC_ID_SCHOOLPERIOD"].ToString();

                    litRegistrationIdModifiedValue.Text = HttpUtility.HtmlEncode(studentHistoryTable.Rows[0]["PRSTU_REGISTRATIONID"].ToString());
                    litCourseModifiedValue.Text = HttpUtility.HtmlEncode(studentHistoryTable.Rows[0]["PRSTU_COURSE"].ToString());

                }
            }


            // comparer

            if (litStudentNameValue.Text != litStudentNameModifiedValue.Text)
            {
                // A history value that differs from the current one is wrapped in blue markup, and
                // equal values are left plain. For example, current "abc" and history "abd" shows
                // "abd" in blue.
                litStudentNameModifiedValue.Text = "<span style='color:blue'>" + litStudentNameModifiedValue.Text + "</span>";
            }

            if (litMotherNameValue.Text != litMotherNameModifiedValue.Text)
            {
                litMotherNameModifiedValue.Text = "<span style='color:blue'>" + litMotherNameModifiedValue.Text + "</span>";
            }

            if (litSFatherNameValue.Text != litSFatherNameModifiedValue.Text)
            {
                litSFatherNameModifiedValue.Text = "<span style='color:blue'>" + litSFatherNameModifiedValue.Text + "</span>";
            }

            // Unlike the text fields, the birth date is marked only when both sides have a value,
            // so a date present on one side alone stays plain.
            if (litBirthDateValue.Text != litBirthDateModifiedValue.Text && litBirthDateValue.Text != "" && litBirthDateModifiedValue.Text != "")
            {
                // The literal already holds a short date string, so it is parsed and formatted
                // again before being wrapped.
                litBirthDateModifiedValue.Text = "<span style='color:blue'>" + DateTime.Parse(litBirthDateModifiedValue.Text).ToShortDateString() + "</span>";
            }

            if (litSchoolCategoryValue.Text != litSchoolCategoryModifiedValue.Text)
            {
                litSchoolCategoryModifiedValue.Text = "<span style='color:blue'>" + litSchoolCategoryModifiedValue.Text + "</span>";
            }

            if (litSchoolLevelValue.Text != litSchoolLevelModifiedValue.Text)
            {
                litSchoolLevelModifiedValue.Text = "<span style='color:blue'>" + litSchoolLevelModifiedValue.Text + "</span>";
            }

            if (litSchoolPeriodValue.Text != litSchoolPeriodModifiedValue.Text)
            {
                litSchoolPeriodModifiedValue.Text = "<span style='color:blue'>" + litSchoolPeriodModifiedValue.Text + "</span>";
            }

            if (litRegistrationIdValue.Text != litRegistrationIdModifiedValue.Text)
            {
                litRegistrationIdModifiedValue.Text = "<span style='color:blue'>" + litRegistrationIdModifiedValue.Text + "</span>";
            }

            if (litCourseValue.Text != litCourseModifiedValue.Text)
            {
                litCourseModifiedValue.Text = "<span style='color:blue'>" + litCourseModifiedValue.Text + "</span>";
            }


        }

        /// <summary>
        /// Re-queries the history row by the hidden PRSTU_ID rather than using the displayed
        /// literals, and builds the student update from that row. The history status is written
        /// only when the student update succeeds. These are separate calls, so the student update
        /// stands even if the history update then fails.
        /// </summary>
        private void Interface_UpdateStudent()
        {
            DataFieldCollection filter = new DataFieldCollection();
            // An empty or non-numeric hidden value throws here, and the catch in btnApprove_Click
            // shows it.
            int studentId = int.Parse(hidPRSTU_ID.Value);

            if (studentId > 0)
            {
                filter.Add(DataObjectsTd.StudentHistoryTd._PRSTU_ID, studentId);
                filter.Add(DataObjectsTd.PreRegistrationStudentTd._PRSTU_ID, studentId);
            }


            // Get History
            OperationResult resultHistory = DataObjects.StudentHistory.Get(LocalInstance.ConnectionInfo, filter);

            if (resultHistory.IsValid)
            {
                DataTable studentHistoryTable = (DataTable)(resultHistory.ReturnObject);

                // Names, registration ID and course come from the fresh history row, while the
                // category, level and period IDs come from the hidden fields set during load. The
                // current user and time are stamped on the student.
                DataFieldCollection fieldsToUpdateStudent = new DataFieldCollection
                {
                       {DataObjectsTd.PreRegistrationStudentTd._PRSTU_ID, studentHistoryTable.Rows[0]["PRSTU_ID"].ToString()},
                       {DataObjectsTd.PreRegistrationStudentTd._PRSTU_NAME, studentHistoryTable.Rows[0]["PRSTU_NAME"].ToString()},
                       {DataObjectsTd.PreRegistrationStudentTd._PRSTU_NAMEMOTHER, studentHistoryTable.Rows[0]["PRSTU_NAMEMOTHER"].ToString()},
                       {DataObjectsTd.PreRegistrationStudentTd._PRSTU_NAMEFATHER, studentHistoryTable.Rows[0]["PRSTU_NAMEFATHER"].ToString()},
                       {DataObjectsTd.PreRegistrationStudentTd._PRC_ID_SCHOOLCATEGORY, hidSchoolCategoryIdModifiedValue.Value},
                       {DataObjectsTd.PreRegistrationStudentTd._PRC_ID_SCHOOLLEVEL, hidSchoolLevelIdModifiedValue.Value},
                       {DataObjectsTd.PreRegistrationStudentTd._PRC_ID_SCHOOLPERIOD, hidSchoolPeriodIdModifiedValue.Value},
                       {DataObjectsTd.PreRegistrationStudentTd._PRSTU_REGISTRATIONID, studentHistoryTable.Rows[0]["PRSTU_REGISTRATIONID"].ToString()},
                       {DataObjectsTd.PreRegistrationStudentTd._PRSTU_COURSE, studentHistoryTable.Rows[0]["PRSTU_COURSE"].ToString()},
                       {DataObjectsTd.PreRegistrationStudentTd._PRSTU_REGUSER, base.SessionUser.Name},
                       {DataObjectsTd.PreRegistrationStudentTd._PRSTU_REGDATE, DateTime.Now}

                };
                // The birth date is sent only when the history has one and either no current date
                // is shown or the parsed dates differ. When the history date equals the shown
                // date, nothing is added and the student's date is left as it is.
                if (studentHistoryTable.Rows[0]["PRSTU_BIRTHDATE"].ToString() != "" && (litBirthDateValue.Text == "" || System.DateTime.Parse(litBirthDateValue.Text) != System.DateTime.Parse(studentHistoryTable.Rows[0]["PRSTU_BIRTHDATE"].ToString())))
                {
                    fieldsToUpdateStudent.Add(DataObjectsTd.PreRegistrationStudentTd._PRSTU_BIRTHDATE, System.DateTime.Parse(studentHistoryTable.Rows[0]["PRSTU_BIRTHDATE"].ToString()));
                }

                // Update Student
                OperationResult resultStudent = DataObjects.Student.Update(LocalInstance.ConnectionInfo, fieldsToUpdateStudent);

                // The history row is touched only after the student update succeeds.
                if (resultStudent.IsValid)
                {

                    //Update Student History
                    DataFieldCollection fieldsToUpdateStudentHistory = new DataFieldCollection
                {
                       {DataObjectsTd.StudentHistoryTd._PRSTU_ID, hidPRSTU_ID.Value},
                       {DataObjectsTd.StudentHistoryTd._PRSTU_STATUS, "A"},
                       {DataObjectsTd.StudentHistoryTd._PRSTU_REGDATE, DateTime.Now},
                       {DataObjectsTd.StudentHistoryTd._PRSTU_REGUSER, base.SessionUser.Name}
                };

                    // Status "A" is written when approving.
                    OperationResult resultStudentHistory = DataObjects.StudentHistory.Update(LocalInstance.ConnectionInfo, fieldsToUpdateStudentHistory);

                    if (resultStudent.IsValid && resultStudentHistory.IsValid)
                    {
                        // back to student list on sucess
                        Session["HistoryMsg"] = "Histórico Aprovado" ;
                        // The message is left in session for the list page to pick up after the
                        // redirect.
                        Response.Redirect("~/Seltefen/Admin/WSCH/StudentHistoryList.aspx");
                    }
                    else
                    {
                        // Reached when the student update succeeded but the history update did
                        // not.
                        this.MasterPage.JavaScriptAlert("Erro ao atualizar o histórico do aluno.");
                    }
                }
                else
                {
                    // The history status stays unchanged when the student update fails.
                    this.MasterPage.JavaScriptAlert("Erro ao atualizar os dados do aluno.");
                }
            }
        }
       
        /// <summary>
        /// Page Event - LoadPage
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {   
            // Every request, postbacks included, runs the load routine, but it fills the form only
            // on the first one.
            this.Interface_LoadPage();
        }
        
        /// <summary>
        /// Page Event - btnApprove Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnApprove_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from parsing or from the data calls become an alert instead of an
                // error page.
                this.Interface_UpdateStudent(); 
              
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Page Event - btnOverrule Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOverrule_Click(object sender, EventArgs e)
        {
            // Rejecting only sets the history row's status to "D" with the current user and time;
            // the student record is not changed.
            DataFieldCollection fieldsToUpdateStudentHistory = new DataFieldCollection
                {
                       {DataObjectsTd.StudentHistoryTd._PRSTU_ID, hidPRSTU_ID.Value},
                       {DataObjectsTd.StudentHistoryTd._PRSTU_STATUS, "D"},
                       {DataObjectsTd.StudentHistoryTd._PRSTU_REGDATE, DateTime.Now},
                       {DataObjectsTd.StudentHistoryTd._PRSTU_REGUSER, base.SessionUser.Name}
                };

            OperationResult resultStudentHistory = DataObjects.StudentHistory.Update(LocalInstance.ConnectionInfo, fieldsToUpdateStudentHistory);

            if (resultStudentHistory.IsValid)
            { 
                // back to student list on sucess
                Session["HistoryMsg"] = "Histórico Indeferido.";
                Response.Redirect("~/Seltefen/Admin/WSCH/StudentHistoryList.aspx");
            }
            else
            {
                // On failure the data layer's error messages are shown and the page stays where it
                // is.
                this.MasterPage.JavaScriptAlert(resultStudentHistory.GetErrorMessages());
            }
          
        }

        /// <summary>
        /// Page Event - btnBack Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // tem que carregar o Id da escola para que ao voltar mostre os registro a que aquele perfil/escola tenha acesso.
            if (gPrvId > 0)
            {
                // With gPrvId 12 this gives BaseURL followed by
                // "Seltefen/Admin/WSCH/StudentHistoryList.aspx?EscolaId=12".
                string url = this.MasterPage.BaseURL + "Seltefen/Admin/WSCH/StudentHistoryList.aspx" + "?EscolaId=" + gPrvId;

                Response.Redirect(url);
            }
            else
            {
                // No school ID is added when none was stored.
                string url = this.MasterPage.BaseURL + "Seltefen/Admin/WSCH/StudentHistoryList.aspx";
                Response.Redirect(url);
            }
        }

        #endregion

    }
}

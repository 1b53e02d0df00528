/*
 * Shows a student's current record beside a pending history record, marks the fields that differ,
 * and lets an admin approve or overrule the history. On the first request, Page_Load runs
 * Interface_LoadPage, which reads the query string, keeps the school id in ViewState and calls
 * LoadForm to fill both columns and the hidden id fields. On postback, Approve
 * (Interface_UpdateStudent) and Overrule read hidPRSTU_ID and the other hidden fields that
 * LoadForm rendered, so those fields must be filled before either button works. Approve writes the
 * history values onto the student and sets history status "A". Overrule only sets status "D".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Framework.Encryption;
using Extensions = CYREVIA.Mercury.DataObjects.Extensions;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH
{
    public partial class SeltefenAdminWschStudentHistoryDetails : BaseSeltefenPage
    {
        #region Properties
        /// <summary>
        /// The as-cast gives null when the context profile is not a DefaultProfile, so callers must
        /// check for null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return this.Context.Profile as System.Web.Profile.DefaultProfile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Keeps the school id across postbacks so the Back button can still use it. It returns 0
        /// when nothing was ever stored.
        /// </summary>
        private int gPrvId
        {
            get
            {
                if (ViewState["PrvId"] != null)
                {
                    // The stored value is the int written by the setter, so it is parsed back from
                    // its string form.
                    return int.Parse(ViewState["PrvId"].ToString());
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                ViewState["PrvId"] = value;
            }
        }
        #endregion

        #region Form Events
        private void Interface_LoadPage()
        {
            try
            {
                // These flags are set on every request, postbacks included, before LoadHeader
                // runs.
                base.HasMaskedInput = true;
                base.HasJQueryAlert = true;

                base.LoadHeader();

                // Loading happens only on the first request. On postback the literals and hidden
                // fields keep their text from view state and the posted form, and the approve path
                // depends on that.
                if (!Page.IsPostBack)
                {
                    // A missing StudentId makes Convert.ToInt32 return 0, so LoadForm adds no
                    // filter. Non-numeric text throws a FormatException, which the catch below
                    // shows as an alert.
                    string stuId = Request.QueryString["StudentId"];
                    // The incoming parameter is "_EscolaId", while btnBack_Click sends "EscolaId"
                    // back to the list page.
                    gPrvId = Convert.ToInt32(Request.QueryString["_EscolaId"]);
                    LoadForm(Convert.ToInt32(stuId));
                }

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        #endregion

        #region Interface Functions
        /// <summary>
        /// Queries the current student and the history record with the same filter, fills the plain
        /// and "Modified" literals, then wraps each modified value that differs in a blue span.
        /// </summary>
        private void LoadForm(int studentId)
        {
            DataFieldCollection Student = new DataFieldCollection();

            if (studentId > 0)
            {
                // The same id goes under both key constants, so one collection can act as the
                // filter for both Student.Get and StudentHistory.Get.
                Student.Add(StudentHistoryTd._PRSTU_ID, studentId);
                Student.Add(PreRegistrationStudentTd._PRSTU_ID, studentId);
            }

            OperationResult orStudentOld = DataObjects.Student.Get(LocalInstance.ConnectionInfo, Student);

            if (orStudentOld.IsValid)
            {
                System.Data.DataTable stuData = (System.Data.DataTable)orStudentOld.ReturnObject;

                // Only the first row is read, and each text value is HTML-encoded before display.
                litStudentNameValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRSTU_NAME"].ToString());
                litMotherNameValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRSTU_NAMEMOTHER"].ToString());
                litSFatherNameValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRSTU_NAMEFATHER"].ToString());
                // An empty birth date leaves the literal empty. Otherwise the date is shown in the
                // current culture's short date format.
                if (stuData.Rows[0]["PRSTU_BIRTHDATE"].ToString() != "")
                    litBirthDateValue.Text = DateTime.Parse(stuData.Rows[0]["PRSTU_BIRTHDATE"].ToString()).ToShortDateString();
                litSchoolCategoryValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRC_DESCLONG_E"].ToString());
                litSchoolLevelValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRC_DESCLONG_S"].ToString());
                litSchoolPeriodValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRC_DESCLONG_T"].ToString());
                litRegistrationIdValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRSTU_REGISTRATIONID"].ToString());
                litCourseValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRSTU_COURSE"].ToString());
            }

            OperationResult orStudentNew = DataObjects.StudentHistory.Get(LocalInstance.ConnectionInfo, Student);

            if (orStudentNew.IsValid)
            {
                System.Data.DataTable stuData = (System.Data.DataTable)orStudentNew.ReturnObject;

                if (stuData.Rows.Count > 0)
                {
                    // hidPRSTU_ID is set only when a history row exists. Approve and Overrule both
                    // read it.
                    hidPRSTU_ID.Value = stuData.Rows[0]["PRSTU_ID"].ToString();
                    litStudentNameModifiedValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRSTU_NAME"].ToString());
                    litMotherNameModifiedValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRSTU_NAMEMOTHER"].ToString());
                    litSFatherNameModifiedValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRSTU_NAMEFATHER"].ToString());
                    if (stuData.Rows[0]["PRSTU_BIRTHDATE"].ToString() != "")
                        litBirthDateModifiedValue.Text = DateTime.Parse(stuData.Rows[0]["PRSTU_BIRTHDATE"].ToString()).ToShortDateString();
                    litSchoolCategoryModifiedValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRC_DESCLONG_E"].ToString());
                    // The hidden fields carry the category, level and period ids to the approve
                    // step, while the literals only show the descriptions.
                    hidSchoolCategoryIdModifiedValue.Value = stuData.Rows[0]["PRC_ID_SCHOOLCATEGORY"].ToString();
                    litSchoolLevelModifiedValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRC_DESCLONG_S"].ToString());
                    hidSchoolLevelIdModifiedValue.Value = stuData.Rows[0]["PRC_ID_SCHOOLLEVEL"].ToString();
                    litSchoolPeriodModifiedValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRC_DESCLONG_T"].ToString());
                    hidSchoolPeriodIdModifiedValue.Value = stuData.Rows[0]["PRC_ID_SCHOOLPERIOD"].ToString();
                    litRegistrationIdModifiedValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRSTU_REGISTRATIONID"].ToString());
                    litCourseModifiedValue.Text = HttpUtility.HtmlEncode(stuData.Rows[0]["PRSTU_COURSE"].ToString());
                }
            }

            // Both sides were encoded the same way, so equal raw values compare equal. With no
            // history row, the modified text stays empty, and any non-empty current value leads to
            // an empty blue span.
            if (litStudentNameValue.Text != litStudentNameModifiedValue.Text)
            {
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

            // The birth date is highlighted only when both dates are present and differ. For
            // example, "01/02/2000" against "03/02/2000" gives a blue "03/02/2000", parsed again
            // and re-formatted in the same culture.
            if ((litBirthDateValue.Text != litBirthDateModifiedValue.Text && litBirthDateValue.Text != "") && (litBirthDateModifiedValue.Text != ""))
            {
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
        /// Reads the history row again, copies its values onto the student record, and only when
        /// that update succeeds sets the history status to "A". The user is redirected only when
        /// both updates succeed.
        /// </summary>
        private void Interface_UpdateStudent()
        {
            DataFieldCollection Student = new DataFieldCollection();

            // An empty hidden field makes int.Parse throw, and btnApprove_Click turns the
            // exception into an alert.
            int stuId = int.Parse(hidPRSTU_ID.Value);

            if (stuId > 0)
            {
                Student.Add(StudentHistoryTd._PRSTU_ID, stuId);
                Student.Add(PreRegistrationStudentTd._PRSTU_ID, stuId);
            }

            #region Get new student
            //Get the new student
            OperationResult orStudent = DataObjects.StudentHistory.Get(LocalInstance.ConnectionInfo, Student);

            if (orStudent.IsValid)
            {
                System.Data.DataTable stuData = (System.Data.DataTable)orStudent.ReturnObject;

                #region Update Student
                DataFieldCollection fieldCollection;
                fieldCollection = new DataFieldCollection();
                // Names, registration id and course come from the fresh history query, but the
                // three ids come from the hidden fields rendered at load time.
                fieldCollection.Add(PreRegistrationStudentTd._PRSTU_ID, stuData.Rows[0]["PRSTU_ID"].ToString());
                fieldCollection.Add(PreRegistrationStudentTd._PRSTU_NAME, stuData.Rows[0]["PRSTU_NAME"].ToString());
                fieldCollection.Add(PreRegistrationStudentTd._PRSTU_NAMEMOTHER, stuData.Rows[0]["PRSTU_NAMEMOTHER"].ToString());
                fieldCollection.Add(PreRegistrationStudentTd._PRSTU_NAMEFATHER, stuData.Rows[0]["PRSTU_NAMEFATHER"].ToString());
                fieldCollection.Add(PreRegistrationStudentTd._PRC_ID_SCHOOLCATEGORY, hidSchoolCategoryIdModifiedValue.Value);
                fieldCollection.Add(PreRegistrationStudentTd._PRC_ID_SCHOOLLEVEL, hidSchoolLevelIdModifiedValue.Value);
                fieldCollection.Add(PreRegistrationStudentTd._PRC_ID_SCHOOLPERIOD, hidSchoolPeriodIdModifiedValue.Value);
                fieldCollection.Add(PreRegistrationStudentTd._PRSTU_REGISTRATIONID, stuData.Rows[0]["PRSTU_REGISTRATIONID"].ToString());
                fieldCollection.Add(PreRegistrationStudentTd._PRSTU_COURSE, stuData.Rows[0]["PRSTU_COURSE"].ToString());
                // Stamps the student record with the approving user and the current time.
                fieldCollection.Add(PreRegistrationStudentTd._PRSTU_REGUSER, SessionUser.Name);
                fieldCollection.Add(PreRegistrationStudentTd._PRSTU_REGDATE, DateTime.Now);

                // The birth date is sent only when the history has one and the current date shown
                // is empty or differs from it; otherwise the field is left out of the update. For
                // example, history 2000-02-03 with an empty current date adds it.
                // litBirthDateValue was written by ToShortDateString, so DateTime.Parse reads it
                // back in the same culture.
                if (stuData.Rows[0]["PRSTU_BIRTHDATE"].ToString() != "" && (litBirthDateValue.Text == "" || DateTime.Parse(litBirthDateValue.Text) != DateTime.Parse(stuData.Rows[0]["PRSTU_BIRTHDATE"].ToString())))
                {
                    fieldCollection.Add(PreRegistrationStudentTd._PRSTU_BIRTHDATE, DateTime.Parse(stuData.Rows[0]["PRSTU_BIRTHDATE"].ToString()));
                }

                OperationResult resultUpdateStudent = DataObjects.Student.Update(LocalInstance.ConnectionInfo, fieldCollection);

                #endregion

                if (resultUpdateStudent.IsValid)
                {
                    #region Update Student History
                    // The history row is keyed by the id held in the hidden field, which LoadForm
                    // took from the same row.
                    DataFieldCollection stuHistData = new DataFieldCollection();
                    stuHistData.Add(StudentHistoryTd._PRSTU_ID, hidPRSTU_ID.Value);
                    stuHistData.Add(StudentHistoryTd._PRSTU_STATUS, "A");
                    stuHistData.Add(StudentHistoryTd._PRSTU_REGDATE, DateTime.Now);
                    stuHistData.Add(StudentHistoryTd._PRSTU_REGUSER, SessionUser.Name);

                    OperationResult resultUpdateStudentHistory = DataObjects.StudentHistory.Update(LocalInstance.ConnectionInfo, stuHistData);
                    #endregion

                    // The student result is already known to be valid here, so in practice this
                    // checks the history update. The single & evaluates both operands.
                    if (resultUpdateStudent.IsValid & resultUpdateStudentHistory.IsValid)
                    {
                        // Success, redirect back

                        Session["HistoryMsg"] = "Histórico Aprovado";
                        Response.Redirect("~/Seltefen/Admin/WSCH/StudentHistoryList.aspx");
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert("Erro ao atualizar o histórico do aluno.", 0);
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert("Erro ao atualizar os dados do aluno.", 0);
                }

            }
            #endregion
        }
        #endregion

        #region Control Events
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Any exception from the approve steps, including parse errors, is shown as an alert
        /// instead of an error page.
        /// </summary>
        protected void btnApprove_Click(object sender, EventArgs e)
        {
            try
            {
                Interface_UpdateStudent();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Marks the history "D" without touching the student record. This handler has no
        /// try/catch, so a parse or data exception here is not turned into an alert.
        /// </summary>
        protected void btnOverrule_Click(object sender, EventArgs e)
        {
            DataFieldCollection fieldCollection = new DataFieldCollection();
            fieldCollection.Add(StudentHistoryTd._PRSTU_ID, hidPRSTU_ID.Value);
            fieldCollection.Add(StudentHistoryTd._PRSTU_STATUS, "D");
            fieldCollection.Add(StudentHistoryTd._PRSTU_REGDATE, DateTime.Now);
            fieldCollection.Add(StudentHistoryTd._PRSTU_REGUSER, SessionUser.Name);

            OperationResult or = DataObjects.StudentHistory.Update(LocalInstance.ConnectionInfo, fieldCollection);

            if (or.IsValid)
            {
                Session["HistoryMsg"] = "Histórico Indeferido.";
                Response.Redirect("~/Seltefen/Admin/WSCH/StudentHistoryList.aspx");
            }
            else
            {
                // On failure the data layer's own error messages are shown.
                MasterPage.JavaScriptAlert(or.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// Returns to the list page, adding EscolaId only when a positive school id was kept from
        /// the first load.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            string url;

            if (gPrvId > 0)
            {
                url = MasterPage.BaseURL + "Seltefen/Admin/WSCH/StudentHistoryList.aspx?EscolaId=" + gPrvId;
                Response.Redirect(url);
            }
            else
            {
                url = MasterPage.BaseURL + "Seltefen/Admin/WSCH/StudentHistoryList.aspx";
                Response.Redirect(url);
            }
        }
        #endregion
    }
}

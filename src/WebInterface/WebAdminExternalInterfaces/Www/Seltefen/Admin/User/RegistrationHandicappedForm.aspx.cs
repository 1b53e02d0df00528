/*
 * Shows a user's history list in a grid and lets an operator add a new entry for that user. On the
 * first GET, Page_Load calls Interface_PageLoad, which reads UsrId from the request, stores it in
 * the session-backed UserId and binds the grid through Interface_LoadStudentHistoryList. The renew
 * button first reads the user's card applications. It inserts a new history entry only when no
 * matching card is still active, then rebinds the grid. UserId in the session is the state the
 * load path and the button share.
 */
using System;
using System.Data;
using System.Web.UI;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.User
{
  public class RegistrationHandicappedForm : BaseSeltefenPage
  {
    protected System.Web.UI.WebControls.GridView grdHistory;
    protected System.Web.UI.WebControls.Button btnRenew;

    protected new System.Web.Profile.DefaultProfile Profile
    {
      get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new System.Web.HttpApplication ApplicationInstance
    {
      get { return Context.ApplicationInstance; }
    }

    /// <summary>
    /// Session-backed id. It reads as 0 when the session has no value, and the setter stores an int
    /// so the getter's int.Parse round-trips it.
    /// </summary>
    private int UserId
    {
      get
      {
        if (Session["UserId"] != null)
          return int.Parse(Session["UserId"].ToString());
        else
          return 0;
      }
      set
      {
        Session["UserId"] = value;
      }
    }

    private void Interface_PageLoad()
    {
      try
      {
        this.HasMaskedInput = true;
        this.HasGrid = true;

        this.LoadHeader();

        // The session UserId is set on the first GET, and again from the request by the renew
        // button, so another tab in the same session cannot change which user it acts on.
        if (!Page.IsPostBack)
        {
          // Without UsrId nothing is bound and UserId keeps whatever the session already held. A
          // non-numeric UsrId makes int.Parse throw, and the catch below turns that into an alert.
          if (Request["UsrId"] != null)
          {
            this.UserId = int.Parse(Request["UsrId"]);

            this.Interface_LoadStudentHistoryList();
          }
        }

      }

      catch (Exception ex)
      {
        // Errors during load become an error alert instead of propagating, so the page still
        // renders.
        MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
      }
    }

    private void Interface_LoadStudentHistoryList()
    {
      try
      {
        DataFieldCollection _dfcSearchFields = new DataFieldCollection();
        // The history is filtered by the session UserId alone; with no session value this searches
        // for user 0.
        _dfcSearchFields.Add(TableDefinitions.UserTd._USR_ID, this.UserId);

        OperationResult _orResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Handicapped.ListHistory(LocalInstance.ConnectionInfo,
                                                                                                                           _dfcSearchFields);

        if (_orResult.IsValid)
        {
          this.grdHistory.DataSource = _orResult.ReturnObject;
          this.grdHistory.DataBind();
        }
        else
        {
          MasterPage.JavaScriptAlert(_orResult.GetErrorMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
        }
      }
      catch (Exception ex)
      {
        MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
      }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
      this.Interface_PageLoad();

      // HistoryMsg is only read here, not removed, so its alert appears on every load while the
      // session holds it.
      if (Session["HistoryMsg"] != null)
      {
        MasterPage.JavaScriptAlert(Session["HistoryMsg"].ToString(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
      }
    }

    protected void btnRenew_Click(object sender, EventArgs e)
    {
      try
      {
        OperationResult _orResult = new OperationResult();
        DataFieldCollection _dfcSearchFields = new DataFieldCollection();
        // When the request has no UsrId the filter stays empty and UserId keeps its session value,
        // which the insert below then uses.
        if (Request["UsrId"] != null)
        {
          this.UserId = Convert.ToInt32(Request["UsrId"].ToString());
          _dfcSearchFields.Add(TableDefinitions.UserTd._USR_ID, this.UserId);
        }
        _orResult = CYREVIA.Mercury.DataObjects.DataObjects.CardsXUsers.GetListCardAppByUsr(_dfcSearchFields, LocalInstance.ConnectionInfo);

        // Becomes true on the first qualifying row, and the loop stops there. For example, a
        // CARDNUMBER containing ".07." with an end date of tomorrow and the exact status text
        // counts as an active card and blocks the insert.
        bool carValid = false;
        if (_orResult.IsValid)
        {
          DataTable dt = (DataTable)_orResult.ReturnObject;

          for (int i = 0; i < dt.Rows.Count; ++i)
          {
            if (dt.Rows[i]["CARDNUMBER"].ToString().Contains(".16.") ||
                dt.Rows[i]["CARDNUMBER"].ToString().Contains(".07.") ||
                dt.Rows[i]["CARDNUMBER"].ToString().Contains(".08.") ||
                dt.Rows[i]["CARDNUMBER"].ToString().Contains(".09.") ||
                dt.Rows[i]["CARDNUMBER"].ToString().Contains(".10.") ||
                dt.Rows[i]["CARDNUMBER"].ToString().Contains(".11."))
            {
              // A DBNull end date gives "" from ToString, so the row is skipped. Non-empty text is
              // parsed with the current culture, and if it does not parse, the exception reaches
              // the rethrow at the end. The status must equal the literal text exactly.
              if (dt.Rows[i]["CRDUSRAPP_VALENDDATE"] != null && dt.Rows[i]["CRDUSRAPP_VALENDDATE"].ToString() != "" && DateTime.Parse(dt.Rows[i]["CRDUSRAPP_VALENDDATE"].ToString()) > DateTime.Now && dt.Rows[i]["CRDUSR_STATUS"].ToString() == "Gravado com sucesso")
              {
                carValid = true;
                break;
              }
            }
          }
        }

        if (!carValid)
        {
          
          // The entry is recorded with registry type "W", the current time and the logged-in
          // user's name as the responsible party.
          string responsible = this.SessionUser.Name;
          string registryType = "W";
          _orResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Handicapped.Insert(LocalInstance.ConnectionInfo,
                                                                                                      registryType,this.UserId, DateTime.Now,
                                                                                                      responsible);

          if (_orResult.IsValid)
          {
            // The result reports "<No Operation Messages>" when it carries no messages; in that
            // case the fixed success text is shown instead.
            if (_orResult.GetFullOperationMessages() != "<No Operation Messages>")
            {
              MasterPage.JavaScriptAlert(_orResult.GetFullOperationMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
            }
            else
            {
              MasterPage.JavaScriptAlert("Recadastro efetuado com sucesso!", CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
            }
            // The grid is rebound so the entry just inserted appears in the list.
            if (Request["UsrId"] != null)
            {
              this.UserId = int.Parse(Request["UsrId"]);

              this.Interface_LoadStudentHistoryList();
            }
          }
          else
          {
            MasterPage.JavaScriptAlert(_orResult.GetErrorMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
          }
        }
        else
        {
          MasterPage.JavaScriptAlert("Este usuário tem um cartão válido", CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
        }
      }
      catch (Exception)
      {

        // Unlike the other handlers, failures here are rethrown with their original stack rather
        // than shown as an alert.
        throw;
      }
    }
  }
}

/*
 * Code-behind for an admin form that inserts or edits one ExportLineFareType record. On the first
 * request it reads RowEditId from the query string and stores it in a hidden field, with -1
 * meaning a new record. It then fills the line, line-group and status dropdowns and, when editing,
 * copies the stored row into the controls. On postbacks the hidden field, not the query string,
 * decides between insert and update: the save handler builds a DataFieldCollection from the
 * controls, calls ExportLineFareType.Save and redirects to the list page on success. Data-layer
 * errors and caught exceptions are shown as JavaScript alerts through the master page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
  /// <summary>
  /// Classe do aspx ExportLineFareTypeForm.aspx
  /// </summary>
  public partial class ExportLineFareTypeForm : BaseSeltefenPage
  {

    #region Objetos

      /// <summary>
      /// Set only during the first request, from the query string. On postbacks this new page
      /// instance leaves it at 0, so the save path reads the id from hidRowEditId instead.
      /// </summary>
      private int gRowEditId;

    #endregion

    #region Instance Properties
    protected System.Web.Profile.DefaultProfile Profile
    {
      get
      {
        return (System.Web.Profile.DefaultProfile)this.Context.Profile;
      }
    }
    /// <summary>
    /// The System.Web.HttpApplication instance that raised the current request that
    /// objectified this ExportLineFareTypeForm.aspx
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance
    {
      get
      {
        return this.Context.ApplicationInstance;
      }
    }
    #endregion

    #region Interface (Événements)

    /// <summary>
    /// The heading is set on every request, postbacks included, so it follows the hidden field. If
    /// LoadEditMode throws, SetPageH3 is skipped and the exception becomes an alert.
    /// </summary>
    private void Interface_LoadPage()
    {
      // Este método é utilizado pelo Interface Layer para definir as configurações Globais da página.
      // Utilizá-lo para carregar os componentes inicias (DropDownList, default text etc) na inicialização da página.
      try
      {
        this.HasMaskedInput = true;
        base.LoadHeader();
        // Dropdowns and record data load only on the first request. On postbacks view state keeps
        // the items and the user's input, and reloading would overwrite those edits.
        if (!Page.IsPostBack)
        {
          this.LoadEditMode();
        }
        this.SetPageH3();

      }
      catch (Exception e)
      {
        ((BaseMaster)base.MasterPage).JavaScriptAlert(e.Message, MsgIcon.Alert);
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Método que irá carregar os dados da pagina, no modo de edição
    /// </summary>
    private void LoadEditMode()
    {
      bool lUpdateMode = false;
      // A missing or empty RowEditId means insert mode.
      if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
      {
        lUpdateMode = false;
        hidRowEditId.Value = "-1";
      }
      else
      {
        lUpdateMode = true;
        // A non-numeric RowEditId makes Convert.ToInt32 throw. The catch in Interface_LoadPage
        // turns this into an alert, and the rest of the loading is skipped.
        gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
        hidRowEditId.Value = gRowEditId.ToString();
      }

      // The combos must be filled before PrepareToUpdate sets SelectedValue. With items present,
      // ASP.NET throws if the stored id is not among them, and the catch in PrepareToUpdate
      // reports it as an alert.
      this.LoadComboLines();
      this.LoadComboIntegrationOriginLineGroups();
      // New records can only be created as Active ("A"). Only edits offer Inactive ("I").
      this.LoadComboStatus(lUpdateMode);
      if (lUpdateMode)
      {
        //A chamada para o método PrepareToUpdate deve ser passada parâmetro "false" quando o método 
        //estiver localizado no evento Page Load.
        this.PrepareToUpdate(false);
      }
      else
      {
        this.PrepareToInsert();
      }
    }

    private void PrepareToInsert()
    {
      try
      {
        ((BaseMaster)base.MasterPage).PageH3 = GetLocalResourceObject("PageH3Insert").ToString();


        btnInsert.Text = GetLocalResourceObject("btnInsert").ToString();
      }
      catch (Exception e)
      {
        ((BaseMaster)base.MasterPage).JavaScriptAlert(e.Message, MsgIcon.Alert);
      }
    }

    /// <summary>
    /// With pAfterInsert true, only the heading and button text change. With false, the row for
    /// gRowEditId is loaded, so gRowEditId must already be set.
    /// </summary>
    private void PrepareToUpdate(bool pAfterInsert)
    {
      try
      {
        ((BaseMaster)base.MasterPage).PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
        btnInsert.Text = GetLocalResourceObject("btnUpdate").ToString();

        // Se não for chamada por Insert.
        if (!pAfterInsert)
        {
          // Carrega da base de dados os dados do Registro que será Alterado.
          OperationResult lOpResult = ExportLineFareType.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
          if (lOpResult.IsValid)
          {
            DataRow dtrResult = (DataRow)lOpResult.ReturnObject;
            if (dtrResult != null)
            {
              // Preenche dados da Tela com os dados do Registro a ser editado.
                if(!string.IsNullOrEmpty(dtrResult[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE.Name].ToString()))
                {
                    hidIntegrationOrigDrop.Value = dtrResult[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE.Name].ToString();
                }
                else
                {
                    hidIntegrationOrigDrop.Value = "N";
                }

              txtSessionIn.Text = dtrResult[TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECENTRY.Name].ToString();
              txtSessionOut.Text = dtrResult[TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECEXIT.Name].ToString();
              txtBilletType.Text = dtrResult[TableDefinitions.ExportLineFareTypeTd._ELFT_EXTCODE.Name].ToString();

              string lRB = string.Empty;
              lRB = dtrResult[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE.Name].ToString();
              // "L" checks the line radio and selects ELFT_ORIG_ID in the origin-line dropdown.
              // "G" does the same for line groups. Any other value, including empty, checks rbNC
              // and leaves both origin dropdowns on their placeholder.
              if (lRB == "L")
              {
                rbLine.Checked = true;
                
                   
                if (!string.IsNullOrEmpty(dtrResult[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name].ToString()))
                {
                    ddlIntegrationOriginLine.SelectedValue = dtrResult[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name].ToString();
                }
              }
              else if (lRB == "G")
              {
                  rbLineGroups.Checked = true;
                 
                  if (!string.IsNullOrEmpty(dtrResult[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name].ToString()))
                  {
                      ddlIntegrationOriginLineGroups.SelectedValue = dtrResult[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name].ToString();
                  }
              }
              else
              {
                rbNC.Checked = true;
              }

              // The stored status must be "A" or "I", because in update mode those are the only
              // items.
              ddlStatus.SelectedValue = dtrResult[TableDefinitions.ExportLineFareTypeTd._ELFT_STATUS.Name].ToString();
              if (!string.IsNullOrEmpty(dtrResult[TableDefinitions.ExportLineFareTypeTd._LM_ID_DEST.Name].ToString()))
              {
                  ddlDestinationLine.SelectedValue = dtrResult[TableDefinitions.ExportLineFareTypeTd._LM_ID_DEST.Name].ToString();
              }
            }
            else
            {
              ((BaseMaster)base.MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MsgIcon.Alert);
            }
          }
          else
          {
            ((BaseMaster)base.MasterPage).JavaScriptAlert(lOpResult.GetErrorMessages(), MsgIcon.Alert);
          }
        }
      }
      catch (Exception e)
      {
        ((BaseMaster)base.MasterPage).JavaScriptAlert(e.Message, MsgIcon.Alert);
      }
    }

    /// <summary>
    /// Runs only from btnInsert_Click and serves both insert and update. Only fields with a value
    /// are added, so empty controls send nothing for their column.
    /// </summary>
    private void Interface_SaveRegister()
    {
      try
      {
        OperationResult lOpResult;
        bool lUpdateMode = false;

        // Armazena os parâmetros que serão utilizados da chamada do método
        DataFieldCollection lParams = new DataFieldCollection();
        // A positive id in the hidden field adds ELFT_ID and marks the save as an update.
        // Otherwise no id is sent and Save receives an insert.
        if (hidRowEditId.Value.DBToDecimal() > 0)
        {
          lParams.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_ID, hidRowEditId.Value.DBToDecimal());
          lUpdateMode = true;
        }
        // Index 0 is the "-1" placeholder, so a destination line is sent only when the user picked
        // a real line.
        if (ddlDestinationLine.SelectedIndex > 0)
        {
            lParams.Add(TableDefinitions.ExportLineFareTypeTd._LM_ID_DEST, ddlDestinationLine.SelectedValue);
        }
        // When "none" is checked, no origin type is sent. Any state other than the line radio
        // being checked sends "G".
        if (!rbNC.Checked)
        {
            if (rbLine.Checked)
            {
                lParams.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE, "L");
            }
            else
            {
                lParams.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE, "G");
            }
        }

        // Both origin dropdowns are checked on their own, whatever radio is checked. A selection
        // left in the other dropdown is sent as well.
        if (ddlIntegrationOriginLine.SelectedIndex > 0)
        {
            lParams.Add(TableDefinitions.ExportLineFareTypeTd._LM_ID_ORIG, ddlIntegrationOriginLine.SelectedItem.Value);
        }
        if (ddlIntegrationOriginLineGroups.SelectedIndex > 0)
        {
            lParams.Add(TableDefinitions.ExportLineFareTypeTd._LG_ID_ORIG, ddlIntegrationOriginLineGroups.SelectedItem.Value);
        }
      
          lParams.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_STATUS, ddlStatus.SelectedValue);

          // Trim is used only for the emptiness test, and the sent value is uppercased but not
          // trimmed. For example, " ab" is sent as " AB", while "  " is skipped.
          if (!string.IsNullOrEmpty(txtSessionIn.Text.Trim()))
          {
              lParams.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECENTRY, txtSessionIn.Text.ToUpper());
          }
          if (!string.IsNullOrEmpty(txtBilletType.Text.Trim()))
          {
              lParams.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_EXTCODE, txtBilletType.Text.ToUpper());
          }
          if (!string.IsNullOrEmpty(txtSessionOut.Text.Trim()))
          {
              lParams.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECEXIT, txtSessionOut.Text.ToUpper());
          }

        

        // The registration time (server local time), the user and an update-only-status flag of 0
        // are sent on every save, insert or update.
        lParams.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_REGDATE, DateTime.Now);
        lParams.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_REGUSER, SessionUser.TruncName);
        lParams.Add(TableDefinitions.ExportLineFareTypeTd._FL_UPDONLYSTATUS, 0);

        // Chama o método para salvar o Registro.
        lOpResult = ExportLineFareType.Save(LocalInstance.ConnectionInfo, lParams);

        if (lOpResult.IsValid)
        {
          ((BaseMaster)base.MasterPage).JavaScriptAlert(lOpResult.GetOperationMessages(), MsgIcon.Success);
          // Both branches redirect to the same list page.
          if (lUpdateMode)
          {
            Response.Redirect(((BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/ExportLineFareType/ExportLineFareTypeList.aspx");
          }
          else
          {
 
            Response.Redirect(((BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/ExportLineFareType/ExportLineFareTypeList.aspx");
          }
        }
        else
        {
          ((BaseMaster)base.MasterPage).JavaScriptAlert(lOpResult.GetErrorMessages(), MsgIcon.Alert);
        }
      }
      catch (Exception e)
      {
        ((BaseMaster)base.MasterPage).JavaScriptAlert(e.Message, MsgIcon.Alert);
      }
    }


    /// <summary>
    /// One query for active lines ("A") fills both the destination and origin-line dropdowns. Each
    /// dropdown is cleared, given a "-1" placeholder at index 0, then gets one item per row. For
    /// example, a line with id 12 and short description "Centro" shows as "12 - Centro" with value
    /// "12".
    /// </summary>
    private void LoadComboLines()
    {
      try
      {
        OperationResult lOpResult;
        List<DropDownList> llstDropDowns;
        DataFieldCollection lParams = new DataFieldCollection();
        lParams.Add(TableDefinitions.LineMtTd._LM_STATUS,"A");
        lOpResult = LineMT.List(LocalInstance.ConnectionInfo,lParams);

        if (lOpResult.IsValid)
        {
          DataTable dttResult = (DataTable)lOpResult.ReturnObject;
          llstDropDowns = new List<DropDownList>();

          llstDropDowns.Add(ddlDestinationLine);
          llstDropDowns.Add(ddlIntegrationOriginLine);

          foreach (DropDownList ddlLines in llstDropDowns)
          {
              ddlLines.Items.Clear();
              // Keeps the manually added placeholder if the list is later data-bound.
              ddlLines.AppendDataBoundItems = true;
              ddlLines.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
              foreach (DataRow dtrLine in dttResult.Rows)
              {
                  ListItem lItem = new ListItem();
                  lItem.Text = dtrLine[TableDefinitions.LineMtTd._LM_ID.Name] + " - " +
                               dtrLine[TableDefinitions.LineMtTd._LM_DESCSHORT.Name];
                  lItem.Value = dtrLine[TableDefinitions.LineMtTd._LM_ID.Name].ToString();
                  ddlLines.Items.Add(lItem);
              }
          }
        }
        else
        {
          ((BaseMaster)base.MasterPage).JavaScriptAlert(lOpResult.GetErrorMessages(), MsgIcon.Alert);
        }
      }
      catch (Exception e)
      {
        ((BaseMaster)base.MasterPage).JavaScriptAlert(e.Message, MsgIcon.Alert);
      }
    }

    /// <summary>
    /// Calls are not wrapped in try here, unlike the other loaders. A missing resource key surfaces
    /// through the caller's catch.
    /// </summary>
    private void LoadComboStatus(bool lUpdateMode)
    {
      if (lUpdateMode)
      {
        ddlStatus.Items.Clear();
        ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ddlActive").ToString(), "A"));
        ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ddlInactive").ToString(), "I"));
      }
      else
      {
        ddlStatus.Items.Clear();
        ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ddlActive").ToString(), "A"));
      }
    }

    /// <summary>
    /// Same pattern as LoadComboLines, for active line groups ("A"). Items show "id - description"
    /// with the id as value, after a "-1" placeholder at index 0.
    /// </summary>
    private void LoadComboIntegrationOriginLineGroups()
    {
        try
        {
            OperationResult lOpResult;
            DataFieldCollection lParams = new DataFieldCollection();
            lParams.Add(TableDefinitions.LineGroupsTd._LG_STATUS, "A");
            lOpResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineGroups.List(LocalInstance.ConnectionInfo, lParams);

            if (lOpResult.IsValid)
            {
                DataTable dttResult = (DataTable)lOpResult.ReturnObject;

                ddlIntegrationOriginLineGroups.Items.Clear();
                ddlIntegrationOriginLineGroups.AppendDataBoundItems = true;
                ddlIntegrationOriginLineGroups.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                foreach (DataRow dtrLineGroups in dttResult.Rows)
                {
                    ListItem lItem = new ListItem();
                    lItem.Text = dtrLineGroups[TableDefinitions.LineGroupsTd._LG_ID.Name] + " - " +
                                 dtrLineGroups[TableDefinitions.LineGroupsTd._LG_DESC.Name];
                    lItem.Value = dtrLineGroups[TableDefinitions.LineGroupsTd._LG_ID.Name].ToString();
                    ddlIntegrationOriginLineGroups.Items.Add(lItem);
                }
            }
            else
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(lOpResult.GetErrorMessages(), MsgIcon.Alert);
            }
        }
        catch (Exception e)
        {
            ((BaseMaster)base.MasterPage).JavaScriptAlert(e.Message, MsgIcon.Alert);
        }
    }
    #endregion
    #region Funções Auxiliares

    /// <summary>
    /// Método responsável por setar o H3 da página padrão.
    /// </summary>
    private void SetPageH3()
    {
      // Any hidden-field value other than "-1" gives the edit heading. After a failed insert
      // postback the field is still "-1", so the insert heading stays.
      if (hidRowEditId.Value.ToString().Trim() != "-1")
      {
        ((BaseMaster)base.MasterPage).PageH3 = GetLocalResourceObject("PageH3Edit").ToString();

      }
      else
      {
        ((BaseMaster)base.MasterPage).PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
      }
    }

    #endregion
    #region Eventos

    protected void Page_Load(object sender, EventArgs e)
    {
      this.Interface_LoadPage();
    }

    /// <summary>
    /// The same button inserts or updates. Its label is set by PrepareToInsert or PrepareToUpdate.
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
      this.Interface_SaveRegister();
    }

    /// <summary>
    /// Leaves the form without saving. Unsaved input is discarded by the redirect.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
      string lUrl;
      lUrl = ((BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/ExportLineFareType/ExportLineFareTypeList.aspx";
      Response.Redirect(lUrl);
    }

    #endregion
  }
}

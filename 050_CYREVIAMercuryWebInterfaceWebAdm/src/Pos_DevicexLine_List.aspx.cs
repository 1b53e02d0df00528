/*
 * Lists the line links of one POS terminal and lets the user add a link or deactivate one. Each
 * load registers the search script, shows the insert panel only when the query string carries
 * RowEditId, and copies that value into hidRowEditId so later postbacks keep the terminal code.
 * The first request also fills the line dropdown and page one of the grid. A grid row command
 * either opens a section search popup for that row or sets the row's status to "I" and reloads
 * page one. The insert button stores a new link with status "A", and the paging control calls
 * PopulateSource to load the page it holds.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
  public partial class Pos_DevicexLine_List : BaseSeltefenPage, IPaging
  {

      /// <summary>
      /// Runs on every request, postbacks included; the first-request work is gated inside
      /// Interface_LoadPage.
      /// </summary>
      protected void Page_Load(object sender, EventArgs e)
      {
          Interface_LoadPage();
      }

      #region Events

      #region button

      #endregion

      #region grid
      protected void grdLine_RowCommand(object sender, GridViewCommandEventArgs e)
      {
          try
          {

              // "Page" commands come from the grid's built-in pager and are ignored here, because
              // paging goes through Wuc_Paginacao1 instead.
              if (e.CommandName != "Page")
              {
                  // The row index is PageSize times grdLine.PageIndex plus the clicked row from
                  // CommandArgument; with PageIndex 0 and argument 2 it gives 2. A missing
                  // PageSize setting makes Int32.Parse throw, and the catch below reports it.
                  int _Index = (Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"]) * grdLine.PageIndex + Convert.ToInt32(e.CommandArgument));
                  if (e.CommandName.Equals("OpenLine"))
                  {
                      // The first cell's text becomes Value1 and the row's PDLD_ID data key
                      // becomes Value2 of the popup URL, so the grid's DataKeys must carry a
                      // PDLD_ID field.
                      string _Key = grdLine.Rows[_Index].Cells[0].Text;
                      DataKey chave = this.grdLine.DataKeys[_Index];
                      string _PopUp = "popUpSearchList('Pos_SectionSearch_popup.aspx?Value1=" + _Key + "&Value2=" + chave["PDLD_ID"].ToString() + "', 'SectionSearch');";
                      // The script is registered under the key "SectionSearch", so at most one
                      // such block is emitted per response.
                      System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "SectionSearch", _PopUp, true);
                  }

                  if (e.CommandName.Equals("ExcludeLine"))
                  {
                      decimal pdld_ID  = new decimal(0);
                      DataKey _chave = this.grdLine.DataKeys[_Index];
                      pdld_ID = Convert.ToDecimal(_chave["PDLD_ID"]);
                      
                      // Status "I" takes the row out of the listing, since Populate_grdLine only
                      // lists status "A"; page one is rebound only when the update succeeds, and a
                      // failure has already been alerted inside the update method.
                      if (InterfaceUpdate_PosDevicexLineDetails("I", pdld_ID))
                      {
                          Populate_grdLine(1);
                      }

                  }
              }
          }
          catch (Exception ex)
          {
              // Any exception from the handler, such as an out-of-range row index, is shown to the
              // user as a script alert.
              this.MasterPage.JavaScriptAlert(ex.Message);
          }

      }
      #endregion

      #endregion

      #region Private Methods

      protected void btnInsertLine_Click(object sender, EventArgs e)
      {
          // Both outcomes register a script under the same key "Message"; this handler does not
          // rebind the grid.
          if (InterfaceInclude_PosDevicexLineDetails())
          {
              System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "Message", "alert('" + "Inserte concluído com sucesso." + "');", true);
          }
          else
          {
              System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "Message", "alert('" + "Ocorreu um erro na operação de inserte." + "');", true);
          }
      }



      private void Interface_LoadPage()
      {
          try
          {
              this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");
              HasGrid = true;
              LoadHeader();

              // The "_TABLESECTION" session entry is cleared on every load, postbacks included.
              Session.Remove("_TABLESECTION");

              // The hidden field keeps the terminal code across postbacks; Populate_grdLine
              // filters on it and the insert method reads it.
              if (Request.QueryString["RowEditId"] != null)
              {
                  this.divInsertLine.Visible = true;
                  hidRowEditId.Value = Request.QueryString["RowEditId"].ToString();
              }
              else
              {
                  this.divInsertLine.Visible = false;
              }

              if (!Page.IsPostBack)
              {
                  Populate_ddlLines();
                  Populate_grdLine(1);
              }
              // This check runs on every request, so the label and pager follow whatever rows the
              // grid holds after binding or after view state is restored.
              if (grdLine.Rows.Count > 0)
              {
                  litLine.Visible = true;
                  Wuc_Paginacao1.Visible = true;
              }
              else
              {
                  
                  litLine.Visible = false;
                  Wuc_Paginacao1.Visible = false;
              }

          }
          catch (Exception ex)
          {
              this.MasterPage.JavaScriptAlert(ex.Message);
          }
      }


      /// <summary>
      /// Lists only rows with PDLD_STATUS "A", one page of PageSize rows, filtered by the
      /// terminal in RowEditId when one is given. It casts ReturnObject to Data without checking the result.
      /// </summary>
      private void Populate_grdLine(int pPage)
      {
          DataFieldCollection _FieldCollection = new DataFieldCollection();
          _FieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");
          // The terminal filter is added only when the hidden field has a value; a non-numeric
          // value makes decimal.Parse throw to the caller.
          if (!string.IsNullOrEmpty(hidRowEditId.Value))
          {
              _FieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, decimal.Parse(hidRowEditId.Value));
          }
          // pPage counts from 1, since callers pass 1 for the first page, and the page size comes
          // from the PageSize app setting.
          OperationResult _Result = CYREVIA.Mercury.DataObjects.PosDevicexLineDetails.List(LocalInstance.ConnectionInfo, _FieldCollection, pPage, int.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"].ToString()));
          DataTable dataSource = ((Data)_Result.ReturnObject).dataTable;
          grdLine.DataSource = dataSource;
          grdLine.DataBind();
          // Passing the paging data lets the pager draw its links and later call PopulateSource
          // with the chosen page.
          Wuc_Paginacao1.Paging(((Data)_Result.ReturnObject).paging);
      }
      public void PopulateSource(Data.Paging paging)
      {
          // The paging argument is not read; the page number comes from the pager's atualpage.
          Populate_grdLine(Wuc_Paginacao1.atualpage);
      }

      #endregion

      #region Combo - Lines
      private void Populate_ddlLines()
      {
          DataFieldCollection _FieldCollection = new DataFieldCollection();
          decimal _PD_CODE = new decimal(0);
          // A terminal code of 0 is passed; on an operation exception the dropdown is left
          // unbound.
          OperationResult _Result = PosDevicexLineDetails.List_LineDetails(LocalInstance.ConnectionInfo, _PD_CODE);
          if (_Result.OperationException == null)
          {
              this.ddlLines.DataSource = (DataTable)_Result.ReturnObject;
              ddlLines.DataTextField = CYREVIA.Mercury.DataObjects.TableDefinitions.LineDetailsTd._LD_DESC.Name;
              ddlLines.DataValueField = CYREVIA.Mercury.DataObjects.TableDefinitions.LineDetailsTd._LD_ID.Name;
              ddlLines.DataBind();
          }
      }
      #endregion

     #region Métodos Crud

        #region Métodos
        private bool InterfaceInclude_PosDevicexLineDetails()
        {
            try
            {
                DataFieldCollection _FieldCollection = new DataFieldCollection();
                OperationResult _Result;
                // An empty dropdown or an empty hidRowEditId makes decimal.Parse throw, for
                // example a FormatException on "", which the catch turns into an alert and a false
                // result.
                decimal nLD_ID = decimal.Parse(ddlLines.SelectedValue);
                decimal nPDLD_PD_CODE = decimal.Parse(hidRowEditId.Value);
                _FieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, nLD_ID);
                _FieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, nPDLD_PD_CODE);
                _FieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGDATE, DateTime.Now);
                // The registering user is stored as the literal "ADMIN".
                _FieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGUSER, "ADMIN");
                _FieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");
                _Result = PosDevicexLineDetails.Insert(LocalInstance.ConnectionInfo, _FieldCollection);
                // An invalid result is turned into an exception carrying the operation's message,
                // or a fallback text when there is none, so one catch reports both kinds of
                // failure.
                if (!(_Result.IsValid))
                { 
                    Exception _ex = new Exception((_Result.OperationException != null) ? _Result.OperationException.Message : "Erro nao identificado");
                    throw _ex;
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the status and the audit date and user of the row identified by pPDLD_ID, and
        /// returns false after alerting on any failure.
        /// </summary>
        private bool InterfaceUpdate_PosDevicexLineDetails(string pStatus, decimal pPDLD_ID)
        {
            try
            {
                DataFieldCollection _FieldCollection = new DataFieldCollection();
                // An empty or non-numeric dropdown selection throws here, and the update is then
                // not attempted.
                decimal nLD_ID = decimal.Parse(ddlLines.SelectedValue);
                _FieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_ID, pPDLD_ID);
                _FieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGDATE, DateTime.Now);
                _FieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGUSER, SessionUser.TruncName);
                _FieldCollection.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, pStatus);
                OperationResult _Result = PosDevicexLineDetails.Update(LocalInstance.ConnectionInfo, _FieldCollection);
                if (!(_Result.IsValid))
                {
                    Exception _ex = new Exception((_Result.OperationException != null) ? _Result.OperationException.Message : "Erro nao identificado");
                    throw _ex;
                }

            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
                return false;
            }

            return true;
        }
        #endregion

     #endregion
  }
}

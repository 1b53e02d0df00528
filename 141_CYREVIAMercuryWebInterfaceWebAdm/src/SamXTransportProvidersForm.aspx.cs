/*
 * Lets a user link SAMs to transport providers. Each request checks edit permission and reloads
 * active providers into the shared TransportProviderView. The first request also fills the issuer,
 * SAM type and provider dropdowns and the available list. Filter events rebuild the available
 * list, and the linked list when a provider is chosen, through SamXTransportProviders.List. Save
 * reads two hidden fields of ':'-separated "iss|stp|snr|tp" entries, sorts them by their trailing
 * provider id into remove, link and move XML batches, and sends them in one Save call.
 * FormattedSAM reads provider names from TransportProviderView, so LoadTransportProviders must run
 * before any list is built.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public partial class SamXTransportProvidersForm : BaseSeltefenPage
	{
		#region Methods

		/// <summary>
		/// Implementa el evento click del botón "btnFilter_Click".
		/// Aplica al estado de sesión los filtros del usuario.
		/// </summary>
		protected void btnFilter_Click (object sender, EventArgs e)
		{
			Interface_FilterSAM ();
		}

		/// <summary>
		/// Implementa el evento click del botón "btnSave".
		/// </summary>
		protected void btnSave_Click (object sender, EventArgs e)
		{
			// gCanEdit is already set here because Page_Load, which calls ApplyPermissions, runs
			// before postback event handlers in the ASP.NET page lifecycle.
			if (gCanEdit)
				Interface_SaveLinks ();
			else
				((BaseMaster) MasterPage).JavaScriptAlert (GetLocalResourceObject ("NOT_ALLOWED").ToString (), 0);
		}

		/// <summary>
		/// Implementa el evento click del checkbox "chkSAM_SELECTALL".
		/// </summary>
		protected void chkSAM_SELECTALL_Click (object sender, EventArgs e)
		{
			Interface_FilterSAM ();
		}

		/// <summary>
		/// Implementa el evento changed del combo ddlTP_ID.
		/// </summary>
		protected void ddlTP_ID_SelectedIndexChanged (object sender, EventArgs e)
		{
			Interface_FilterSAM ();
		}

		/// <summary>
		/// Implementa el evento load para la página.
		/// </summary>
		protected void Page_Load (object sender, EventArgs e)
		{
			Interface_LoadPage ();
		}

		private bool gCanEdit;
		/// <summary>
		/// Kept per thread so each request works on its own view: each page load reassigns it, and
		/// FormatDataRecord changes and restores its RowFilter while building labels.
		/// </summary>
		[ThreadStatic]
		private static DataView TransportProviderView;
		/// <summary>
		/// Limpia la plantilla y al estado de sesión
		/// </summary>
		private void Interface_Clean()
		{
			// The issuer dropdown is only filled when ShowIssuer makes its field visible, so it is
			// reset only in that case.
			if (fldISS_ID.Visible)
				ddlISS_ID.SelectedIndex = 0;
			ddlSTP_ID.SelectedIndex = 0;
			txtSAM_SNRSTART.Text = string.Empty;
			txtSAM_SNREND.Text = string.Empty;
			txtSAM_INTSNR.Text = string.Empty;
			chkSAM_SELECTALL.Checked = false;
			lstSAM_AVAILABLE.Items.Clear ();
			lstSAM_LINKED.Items.Clear ();
			// Index 0 of each dropdown is the "-1" placeholder, so after this reset
			// Interface_FilterSAM clears the linked list instead of reloading it.
			ddlTP_ID.SelectedIndex = 0;
			hidAvailable.Value = string.Empty;
			hidLinked.Value = string.Empty;
		}

		/// <summary>
		/// Carga los transport providers
		/// </summary>
		private void LoadTransportProviders()
		{
			OperationResult lResult = TransportProvider.ActiveList (LocalInstance.ConnectionInfo);
			if (lResult.IsValid)
			{
				DataTable lTable = (DataTable) lResult.ReturnObject;
				// If the call fails or returns no rows, the view is not reassigned.
				if (lTable != null && lTable.Rows != null && lTable.Rows.Count > 0)
				{
					TransportProviderView = lTable.DefaultView;
					// Ids 0 and 9999 are left out of the view. FormatDataRecord also skips those
					// two ids and restores exactly this expression, so both strings must stay
					// identical.
					TransportProviderView.RowFilter = TransportProvidersTd._TP_ID.Name + " > 0 AND " + TransportProvidersTd._TP_ID.Name + " < 9999";
					TransportProviderView.Sort = TransportProvidersTd._TP_DESC.Name + " asc";
				}
			}
		}

		/// <summary>
		/// Obtiene los SAMs linkeados según los filtros del usuario.
		/// </summary>
		private void LoadLinkedSAM()
		{
			lstSAM_LINKED.Items.Clear();

			DataFieldCollection lSAMXTPFilters = new DataFieldCollection();

			SetCommonFilters(lSAMXTPFilters);

			// The linked query uses a fixed availability flag, while the available query uses one
			// chosen by the select-all box. Both queries also filter on active rows.
			lSAMXTPFilters.Add(SamXTransportProvidersTd._FL_AVAILABLE, 2);
			lSAMXTPFilters.Add(SamXTransportProvidersTd._FL_ACTIVE, 1);

			OperationResult lResult = SamXTransportProviders.List(LocalInstance.ConnectionInfo, lSAMXTPFilters);
			if (lResult.IsValid && lResult.ReturnObject != null)
			{
				DataTable lTable = (DataTable)lResult.ReturnObject;
				if (lTable.Rows != null && lTable.Rows.Count > 0)
				{
                    List<FormattedSAM> formattedSAMList = new List<FormattedSAM>();
					foreach (DataRow dr in lTable.Rows)
					{
						// Passing false for linked rows makes no difference to the result, since
						// FormatDataRecord never reads its second argument.
						formattedSAMList.Add(FormattedSAM.FormatDataRecord(dr, false));
					}

					// The sort compares label strings. Zero padding keeps serials in numeric order
					// under the same prefix: "03.12.00000009" sorts before "03.12.00000010".
					formattedSAMList = formattedSAMList.OrderBy(fl => fl.FaceplateNumber).ToList();


					// These names are the FormattedSAM property names resolved at bind time, so
					// renaming those properties breaks the list binding. The value field holds the
					// "iss|stp|snr|tp" key that Save later parses.
					lstSAM_LINKED.DataTextField = "FaceplateNumber";
					lstSAM_LINKED.DataValueField = "JoinedIds";
					lstSAM_LINKED.DataSource = formattedSAMList;
					lstSAM_LINKED.DataBind();
				}
			}
		}

		/// <summary>
		/// Obtiene los SAMs disponibles según los filtros del usuario.
		/// </summary>
		private void LoadAvailableSAM()
		{

			lstSAM_AVAILABLE.Items.Clear();
			DataFieldCollection lSAMXTPFilters = new DataFieldCollection();

			SetCommonFilters(lSAMXTPFilters);
			// With select-all checked, a different availability flag is sent, so the query can
			// return more than the unlinked SAMs.
			if (chkSAM_SELECTALL.Checked)
				lSAMXTPFilters.Add(SamXTransportProvidersTd._FL_AVAILABLE, 3);
			else
				lSAMXTPFilters.Add(SamXTransportProvidersTd._FL_AVAILABLE, 1);

			lSAMXTPFilters.Add(SamXTransportProvidersTd._FL_ACTIVE, 1);

			OperationResult lResult = SamXTransportProviders.List(LocalInstance.ConnectionInfo, lSAMXTPFilters);
			if (lResult.IsValid && lResult.ReturnObject != null)
			{
				DataTable lTable = (DataTable) lResult.ReturnObject;
				if (lTable.Rows != null && lTable.Rows.Count > 0)
				{
                    List<FormattedSAM> formattedSAMList = new List<FormattedSAM>();
				    foreach (DataRow dr in lTable.Rows)
				    {
                        formattedSAMList.Add(FormattedSAM.FormatDataRecord(dr, true));
				    }

				    formattedSAMList = formattedSAMList.OrderBy(fl => fl.FaceplateNumber).ToList();


					lstSAM_AVAILABLE.DataTextField = "FaceplateNumber";
					lstSAM_AVAILABLE.DataValueField = "JoinedIds";
					lstSAM_AVAILABLE.DataSource = formattedSAMList;
					lstSAM_AVAILABLE.DataBind();
				}
			}
		}

		/// <summary>
		/// Setea en una colección de parámetros, los filtros comunes para las búsqueda
		/// sobre la tabla de SAM`s X Transport Providers
		/// </summary>
		/// <param name="lSAMXTPFilters">Colección de parámetros</param>
		private void SetCommonFilters(DataFieldCollection lSAMXTPFilters)
		{
			// "-1" is the placeholder value added first to each dropdown and means no filter.
			// Empty text boxes add no filter either, so with nothing chosen only the availability
			// and active flags apply.
			if (!string.IsNullOrEmpty(ddlISS_ID.SelectedValue) && ddlISS_ID.SelectedValue != "-1")
				lSAMXTPFilters.Add(SamXTransportProvidersTd._ISS_ID, ddlISS_ID.SelectedValue);
			if (!string.IsNullOrEmpty(ddlSTP_ID.SelectedValue) && ddlSTP_ID.SelectedValue != "-1")
				lSAMXTPFilters.Add(SamXTransportProvidersTd._STP_ID, ddlSTP_ID.SelectedValue);
			if (!string.IsNullOrEmpty(txtSAM_SNRSTART.Text))
				lSAMXTPFilters.Add(SamXTransportProvidersTd._FL_SAM_SNRSTART, txtSAM_SNRSTART.Text);
			if (!string.IsNullOrEmpty(txtSAM_SNREND.Text))
				lSAMXTPFilters.Add(SamXTransportProvidersTd._FL_SAM_SNREND, txtSAM_SNREND.Text);
			if (!string.IsNullOrEmpty(txtSAM_INTSNR.Text))
				lSAMXTPFilters.Add(SamXTransportProvidersTd._FL_SAM_INTSNR, txtSAM_INTSNR.Text);
			if (!string.IsNullOrEmpty(ddlTP_ID.SelectedValue) && ddlTP_ID.SelectedValue != "-1")
				lSAMXTPFilters.Add(SamXTransportProvidersTd._TP_ID, ddlTP_ID.SelectedValue);
		}

		/// <summary>
		/// Traduce los valores
		/// con el delimitador "|" a una estructura XML
		/// </summary>
		private string GetXMLData(string samxtpData) 
		{
			// Returns null for empty input; otherwise it expects at least four '|'-separated parts
			// in the order iss, stp, snr, tp, as FormatDataRecord builds JoinedIds. For example,
			// "3|12|4567|5" becomes
			// <SAMXTP><ISS>3</ISS><STP>12</STP><SNR>4567</SNR><TP>5</TP></SAMXTP>, with
			// SecurityElement.Escape turning characters such as '<' and '&' into XML entities.
			if (!string.IsNullOrEmpty(samxtpData))
			{
				var samxtpValues = samxtpData.Split('|');
				return "<SAMXTP>" +
				       "<ISS>" + SecurityElement.Escape(samxtpValues[0]) + "</ISS>" +
				       "<STP>" + SecurityElement.Escape(samxtpValues[1]) + "</STP>" +
				       "<SNR>" + SecurityElement.Escape(samxtpValues[2]) + "</SNR>" +
				       "<TP>" + SecurityElement.Escape(samxtpValues[3]) + "</TP>" +
				       "</SAMXTP>";
			}
			else
			{
				return null;
			}
		}


		private void ApplyPermissions()
		{
			// Stores the edit right for the permission id passed here. The save handler reads it
			// before calling Interface_SaveLinks.
			gCanEdit = Permissions.CanEdit(1657);
		}

		/// <summary>
		/// Realiza la grabación de los cambios sobre las asociaciones de SAMs y Transport Providers
		/// </summary>
		private void Interface_SaveLinks()
		{
			string avaliableIds = hidAvailable.Value;
			string linkedIds = hidLinked.Value;
			int selectedTP = -1;
			string removeIds = null;
			string allowIds = null;
			string moveIds = null;
			//Se controla lo seleccionado en el combo"TransportProvider" , indica la acción a realizar
			if (!int.TryParse(ddlTP_ID.SelectedValue, out selectedTP) || selectedTP == -1)
			{
				((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("litSELECTTP.Text").ToString(), 0);
				return;
			}

			if (!string.IsNullOrEmpty(avaliableIds))
			{
				// The first character is dropped before splitting on ':'.
				avaliableIds = avaliableIds.Substring(1);
				// Entries left in the available list that still end with the selected provider id,
				// for example "3|12|4567|5" when provider 5 is selected, are links to remove.
				var splittedAvailableIds = avaliableIds.Split(':')
					.Where(goodbye => goodbye.EndsWith("|" + selectedTP))
					.Select(goodbye => GetXMLData(goodbye)).ToList();

				if (splittedAvailableIds != null && splittedAvailableIds.Count > 0)
					removeIds = "<CHANGES>" + splittedAvailableIds.Join(' ') + "</CHANGES>";
			}

			if (!string.IsNullOrEmpty(linkedIds))
			{
				linkedIds = linkedIds.Substring(1);
				var nextLinkedIds = linkedIds.Split(':');
				// Linked entries ending in "|0" had no provider and are new links to the selected
				// provider.
				var splittedLinkedIds1 = nextLinkedIds
					.Where(fresh => fresh.EndsWith("|0"))
					.Select(fresh => GetXMLData(fresh)).ToList();

				if (splittedLinkedIds1 != null && splittedLinkedIds1.Count > 0)
					allowIds = "<CHANGES>" + splittedLinkedIds1.Join(' ') + "</CHANGES>";

				// Linked entries with another nonzero provider id, for example "|7" when 5 is
				// selected, are moved. Entries already ending in the selected id fall in no batch
				// and are left unchanged.
				var splittedLinkedIds2 = nextLinkedIds
										.Where(betrayal => !betrayal.EndsWith("|0") && !betrayal.EndsWith("|" + selectedTP))
										.Select(betrayal => GetXMLData(betrayal)).ToList();

				if (splittedLinkedIds2 != null && splittedLinkedIds2.Count > 0)
					moveIds = "<CHANGES>" + splittedLinkedIds2.Join(' ') + "</CHANGES>";
			}

			DataFieldCollection lSamxTPValues = new DataFieldCollection();

			// The provider id, registration time and user go with every save. The three batches
			// are added only when non-empty, so a save may carry no change list at all.
			if (!string.IsNullOrEmpty(ddlTP_ID.SelectedValue) && ddlTP_ID.SelectedValue != "-1")
				lSamxTPValues.Add(SamXTransportProvidersTd._TP_ID, ddlTP_ID.SelectedValue);
            if (!string.IsNullOrEmpty(ddlTP_ID.SelectedValue) && ddlTP_ID.SelectedValue != "-1")
				lSamxTPValues.Add(SamXTransportProvidersTd._SAMTP_REGDATE, DateTime.Now);
            if (!string.IsNullOrEmpty(ddlTP_ID.SelectedValue) && ddlTP_ID.SelectedValue != "-1")
				lSamxTPValues.Add(SamXTransportProvidersTd._SAMTP_REGUSER, SessionUser.TruncName);
			if (!string.IsNullOrEmpty(removeIds))
				lSamxTPValues.Add(SamXTransportProvidersTd._FL_REMOVELIST, removeIds);
			if (!string.IsNullOrEmpty(allowIds))
				lSamxTPValues.Add(SamXTransportProvidersTd._FL_LINKLIST, allowIds);
			if (!string.IsNullOrEmpty(moveIds))
				lSamxTPValues.Add(SamXTransportProvidersTd._FL_MOVELIST, moveIds);

			OperationResult lResult = SamXTransportProviders.Save(LocalInstance.ConnectionInfo, lSamxTPValues);
			if (lResult.IsValid)
			{
				// After a successful save the form is reset and the lists reloaded. Because the
				// provider dropdown is back on its placeholder, only the available list is
				// refilled.
				Interface_Clean();
				Interface_FilterSAM();
				((BaseMaster) MasterPage).JavaScriptAlert(lResult.GetOperationMessages(), 1);
			}
			else
				((BaseMaster) MasterPage).JavaScriptAlert(lResult.GetErrorMessages(), 0);
		}

		/// <summary>
		/// Muestra los emisores en la grilla de filtrado de SAMs
		/// </summary>
		private void ShowIssuer()
		{
			// The issuer filter stays hidden unless there is more than one active issuer. With one
			// issuer or none, SetCommonFilters sees no issuer selection.
			fldISS_ID.Visible = false;

			// Obtener los emisores
			OperationResult lResult = Issuers.ActiveList(LocalInstance.ConnectionInfo);
			if (lResult.IsValid)
			{
				// Obtener la tabla de emisores

				DataTable lEmisores = (DataTable) lResult.ReturnObject;
				if (lEmisores.Rows.Count > 1)
				{
					fldISS_ID.Visible = true;

					// Cargar las issuers
					ddlISS_ID.Items.Clear();
					ddlISS_ID.AppendDataBoundItems = true;
					ddlISS_ID.DataTextField = IssuerTd._ISS_DESCSHORT.Name;
					ddlISS_ID.DataValueField = IssuerTd._ISS_ID.Name;
					// The placeholder is added before DataBind, and AppendDataBoundItems keeps it
					// at index 0, ahead of the bound rows. Clearing first stops repeated calls
					// from stacking items.
					ddlISS_ID.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
					ddlISS_ID.DataSource = lEmisores;
					ddlISS_ID.DataBind();
				}
			}
		}

		/// <summary>
		/// Muestra en las correspondientes listas "con asociaciones" y "sin asociaciones" los
		/// SAMs de acuerdo a los filtros seleccionados
		/// </summary>
		private void Interface_FilterSAM()
		{
			// Any exception from the list queries is shown to the user as an alert instead of
			// failing the page.
			try
			{
				LoadAvailableSAM();

				// Linked SAMs only make sense for one provider, so with the placeholder selected
				// the linked list is emptied.
				if (!string.IsNullOrEmpty(ddlTP_ID.SelectedValue) && ddlTP_ID.SelectedValue != "-1")
				{
					LoadLinkedSAM();
				}
				else
					lstSAM_LINKED.Items.Clear();
			}
			catch (Exception e)
			{
				((BaseMaster) MasterPage).JavaScriptAlert(e.Message, 0);
			}
		}

		/// <summary>
		/// Carga los dropdownlist de la grilla
		/// </summary>
		private void LoadDropDownLists()
		{
			// An empty filter collection is passed, so the SAM type query gets no issuer
			// restriction from this page.
			DataFieldCollection lSAMTFilters = new DataFieldCollection();
			
			// Obtener los tipos de SAM
			OperationResult lResult = SamTypes.ListByIssuer(LocalInstance.ConnectionInfo, lSAMTFilters);
			if (lResult.IsValid)
			{
				DataTable lTable = (DataTable) lResult.ReturnObject;
				if (lTable != null && lTable.Rows != null && lTable.Rows.Count > 0)
				{
					DataView lView = lTable.DefaultView;
					lView.Sort = SamTypesTd._STP_DESC.Name + " asc";

					ddlSTP_ID.Items.Clear();
					ddlSTP_ID.AppendDataBoundItems = true;
					ddlSTP_ID.DataTextField = SamTypesTd._STP_DESC.Name;
					ddlSTP_ID.DataValueField = SamTypesTd._STP_ID.Name;
					ddlSTP_ID.Items.Add (new ListItem (GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
					ddlSTP_ID.DataSource = lView;
					ddlSTP_ID.DataBind();
				}
			}

			// Obtener los Transport Providers
            ddlTP_ID.Items.Clear();
            ddlTP_ID.AppendDataBoundItems = true;
            ddlTP_ID.DataTextField = TransportProvidersTd._TP_DESC.Name;
            ddlTP_ID.DataValueField = TransportProvidersTd._TP_ID.Name;
            ddlTP_ID.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // Binds the view prepared by LoadTransportProviders, sorted by description and limited
            // to ids above 0 and below 9999.
            ddlTP_ID.DataSource = TransportProviderView;
            ddlTP_ID.DataBind();

            // On first load the available list is shown straight away, using the still-empty
            // filters.
            LoadAvailableSAM();
		}

		/// <summary>
		/// Realiza la inicialización de la interface de negocio
		/// dependiendo del tipo del usuario de acceso
		/// </summary>
		private void Interface_LoadPage()
		{
			try
			{
				// Permissions and transport providers are loaded on every request, postbacks
				// included, because save and filter handlers need gCanEdit and the provider view.
				ApplyPermissions();
				LoadHeader ();
				LoadTransportProviders();

				// Dropdowns are filled only on the first request, and later postbacks rely on the
				// controls keeping their items. Rebinding them on every request would reset the
				// user's selections before the event handlers read them.
				if (!IsPostBack)
				{
					ShowIssuer();
					LoadDropDownLists();
				}
			}
			catch (Exception e)
			{
				((BaseMaster)MasterPage).JavaScriptAlert (e.Message, 0);
			}
		}

		#endregion Methods


		#region FormattedSAM

        /// <summary>
        /// Holds one list entry: a display label, plus a value that Save splits back into issuer,
        /// SAM type, serial and provider.
        /// </summary>
        private class FormattedSAM
        {

            public string FaceplateNumber { get; set; }
            public string JoinedIds { get; set; }

            public static FormattedSAM FormatDataRecord(DataRow currentRow, bool available)
            {
                // A null row or a null id column yields a null entry instead of a label.
                if (currentRow == null ||
                    currentRow[SamXTransportProvidersTd._ISS_ID.Name] == null ||
                    currentRow[SamXTransportProvidersTd._STP_ID.Name] == null ||
                    currentRow[SamXTransportProvidersTd._SAM_SNR.Name] == null)
                {
                    return null;
                }

                string issId = ((decimal)currentRow[SamXTransportProvidersTd._ISS_ID.Name]).ToString();
                string stpId = ((decimal)currentRow[SamXTransportProvidersTd._STP_ID.Name]).ToString();
                string snr = ((decimal)currentRow[SamXTransportProvidersTd._SAM_SNR.Name]).ToString();

                // Padding
                string issCode = issId.PadLeft(2, '0');
                string stpCode = stpId.PadLeft(2, '0');
                string snrCode = snr.PadLeft(8, '0');
                string tpId = ((decimal)currentRow[SamXTransportProvidersTd._TP_ID.Name]).ToString();

                var toReturn = new FormattedSAM();

                string samnumber = issCode + stpCode + snrCode;
                int check = Module11.Execute(samnumber);

                toReturn.FaceplateNumber = issCode + "." +
                                stpCode + "." +
                                snrCode + "-" +
                                check;
                // Providers 0 and 9999 get no name suffix. Any other id appends that provider's
                // name-on-card, for example "03.12.00004567-c (NAME) ".
                if (!tpId.Equals("0") && !tpId.Equals("9999"))
                {
                    // The shared view is narrowed to this one provider to read its name, then put
                    // back to the filter used by LoadTransportProviders.
                    SamXTransportProvidersForm.TransportProviderView.RowFilter = TransportProvidersTd._TP_ID.Name + " = " + tpId;
                    if (SamXTransportProvidersForm.TransportProviderView != null && SamXTransportProvidersForm.TransportProviderView.Count > 0)
                    {
                        toReturn.FaceplateNumber += " (" + SamXTransportProvidersForm.TransportProviderView[0][TransportProvidersTd._TP_NAMEONCARD.Name] + ") ";
                    }
                    SamXTransportProvidersForm.TransportProviderView.RowFilter = TransportProvidersTd._TP_ID.Name + " > 0 AND " + TransportProvidersTd._TP_ID.Name + " < 9999";
                }
                // The raw unpadded ids are joined here, so GetXMLData sends the database values,
                // not the padded display codes.
                toReturn.JoinedIds = issId + '|' + stpId + '|' + snr + '|' + tpId;

                return toReturn;
            }

        }


		#endregion
	}
}

/*
 * Lists request forms one page at a time, filtered by transport provider, number, status and open
 * date. It also handles per-row grid commands to edit, close, inactivate or print a record.
 * Interface_LoadBatchList builds the filter from whichever fields are filled and binds the grid
 * and the paging control from RequestForm.ListRequestForm. The filter button, the close and
 * inactivate commands and the paging callback all call it, so the controls' current values are the
 * shared filter state. Editing and "new" send the browser to the form page, and printing opens the
 * PDF report viewer in a new window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web.UI.WebControls.WebParts;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.UI.WebControls.Expressions;

using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;

public partial class Seltefen_Admin_WSCH_RequestFormList : BaseSeltefenPage, IRequiresSessionState, IPaging
{
	#region
		protected System.Web.UI.WebControls.Label lblTransportProvider;
		protected System.Web.UI.HtmlControls.HtmlSelect ddlTransportProvider;
		protected System.Web.UI.WebControls.Label litNRequestForm;
		protected System.Web.UI.WebControls.TextBox txtNRequestForm;
		protected System.Web.UI.WebControls.Label lblDateOpen;
		protected System.Web.UI.WebControls.TextBox txtDateOpen;
		protected System.Web.UI.WebControls.Label litStatus;
		protected System.Web.UI.HtmlControls.HtmlSelect ddlStatus;
		protected System.Web.UI.WebControls.Button btnFilter;
		protected System.Web.UI.WebControls.Button btnNovo;
		protected System.Web.UI.WebControls.GridView grdRequestForm;
		/// <summary>
		/// The paging control calls back into this page through IPaging.PopulateSource when the
		/// user changes page.
		/// </summary>
		protected uc_Paging Wuc_Paginacao1;
		#endregion
	protected new System.Web.Profile.DefaultProfile Profile
	{
		get { return (System.Web.Profile.DefaultProfile)base.Context.Profile; }
	}
	protected new HttpApplication ApplicationInstance
	{
		get { return base.Context.ApplicationInstance; }
	}
	/// <summary>
	/// Loads page 1, used after a close or inactivation so the grid reflects the change.
	/// </summary>
	private void Interface_LoadBatchList()
	{
		this.Interface_LoadBatchList(1);
	}
	/// <summary>
	/// Queries one page of at most 10 rows using the filters currently in the controls. The data
	/// layer returns a Data object holding the rows and the paging details, which feed the grid and
	/// the pager.
	/// </summary>
	private void Interface_LoadBatchList(int pPage)
	{

		#region variáveis
		OperationResult outOpResult ;
		DataFieldCollection inDataFields;
		try
		{
			outOpResult = new OperationResult();
			inDataFields = new DataFieldCollection();
			Data dataObj;
		#endregion

			// Only non-empty filters are added, so an empty form lists all records. Provider and
			// status values are upper-cased before being passed.
			if(!String.IsNullOrEmpty(ddlTransportProvider.Value)) inDataFields.Add(RequestFormTd._TP_ID,ddlTransportProvider.Value.ToUpper());
			if(!String.IsNullOrEmpty(txtNRequestForm.Text)) inDataFields.Add(RequestFormTd._DRFM_ID,txtNRequestForm.Text);
			if(!String.IsNullOrEmpty(ddlStatus.Value)) inDataFields.Add(RequestFormTd._DRFM_STATUS,ddlStatus.Value.ToUpper());
			// An unparsable date throws, and the catch below reports it as an error alert.
			if(!String.IsNullOrEmpty(txtDateOpen.Text)) inDataFields.Add(RequestFormTd._DRFM_DATEOPEN,DateTime.Parse(txtDateOpen.Text));

			outOpResult= RequestForm.ListRequestForm( LocalInstance.ConnectionInfo,  inDataFields, pPage, 10);
			if( outOpResult.IsValid )
			{
				dataObj =(Data) outOpResult.ReturnObject;
				grdRequestForm.DataSource = dataObj.dataTable;
				grdRequestForm.DataBind();
				Wuc_Paginacao1.Paging(dataObj.paging);//userControl paginacao
				// The pager is hidden when the returned page has no rows.
				Wuc_Paginacao1.Visible = dataObj.dataTable.Rows.Count > 0;
			}
			else
			{
				this.MasterPage.JavaScriptAlert(outOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
			}
		}
		catch(Exception ex)
		{
			this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
		}
	}
	private void Interface_LoadPage()
	{
		try
		{
			//Habilitando os recursos da pagina atual
			base.HasMaskedInput = true;
			base.HasGrid        = true;
			base.HasCalendar    = true;
			//Chamando o método base que configura o mannu e os sub-menus
			base.LoadHeader();

			// The filter dropdowns are bound once. On postbacks they come back from view state
			// with the user's choices.
			if (!this.Page.IsPostBack)
			{
				//Desativando o paginador
				Wuc_Paginacao1.Visible = false;
				//Áqui preenche o combobox de transportadoras
				ddlTransportProvider.DataSource = (DataTable) (TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject);
				ddlTransportProvider.DataTextField = "TP_DESC";
				ddlTransportProvider.DataValueField = "TP_ID";
				ddlTransportProvider.DataBind();
				ddlTransportProvider.Items.Insert(0, new ListItem{
                                               		Text = "",
                                               		Value = "",
                                               		Selected = true
                                               	});
				
				// Blank default means no status filter. The codes match those the form page saves.
				ddlStatus.Items.Insert(0, new ListItem{
                                       		Text = "",
                                       		Value = "",
                                       		Selected = true
                                       	});
				ddlStatus.Items.Insert(1, new ListItem{
                                       		Value = "O",
                                       		Text = "Aberto"
                                       	});
				ddlStatus.Items.Insert(2, new ListItem{
                                       		Value = "A",
                                       		Text = "Em andamento"
                                       	});
				ddlStatus.Items.Insert(3, new ListItem{
                                       		Value = "C",
                                       		Text = "Fechado"
                                       	});
				ddlStatus.Items.Insert(4, new ListItem{
                                       		Value = "I",
                                       		Text = "Inativo"
                                       	});
			}
		}
		catch (Exception ex)
		{
			this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
		}
	}
	protected void Page_Load(object sender, EventArgs e)
	{
		this.Interface_LoadPage();
	}

	/// <summary>
	/// Filtering always restarts at page 1 with the current filter values.
	/// </summary>
	protected void btnFilter_Click(object sender, EventArgs e)
	{
		this.Interface_LoadBatchList(1);
	}

	/// <summary>
	/// No DRFM_ID is passed, so the form page opens empty and its save adds a new record.
	/// </summary>
	protected void btnNovo_Click(object sender, EventArgs e)
	{
		#region Instâncias
			string stURL;
		#endregion

		// Obtém a URL base da aplicação
		stURL = this.MasterPage.BaseURL + "Seltefen/Admin/RequestForm/RequestForm.aspx";

		//Redirecionando para pagina de alteração
		Response.Redirect(stURL);
	}
	/// <summary>
	/// Each command reads the row index from CommandArgument and takes the record id from the
	/// grid's DataKeys at that index.
	/// </summary>
	protected void grdRequestForm_RowCommand(Object sender, GridViewCommandEventArgs e)
	{
		#region Instâncias
			string stURL;
			// TryParse leaves the id at 0 when the key text is not a number.
			int nIndex, nRequestForm ;
			OperationResult outOpResult = new OperationResult();
			DataFieldCollection inDataFields;
			int nRequestFormID;
			Exception err;
		#endregion
		#region rotina
			//pega o filtro que foi clicado
			if (e.CommandName == "Alterar")
			{

				//Pega o indice da linha
				nIndex = Convert.ToInt32(e.CommandArgument);
				// Pega o código do ofício
				int.TryParse(grdRequestForm.DataKeys[nIndex].Value.ToString(), out nRequestForm);

				//Obtém a URL base da aplicação
				stURL = this.MasterPage.BaseURL + "Seltefen/Admin/RequestForm/RequestForm.aspx?DRFM_ID=" + nRequestForm;
				//Redirecionando para pagina de alteração
				Response.Redirect(stURL);
			}
		#endregion

		#region Close Request Form
			//pega o filtro que foi clicado
			if (e.CommandName == "Close")
			{
				// Closing is an update that sets status "C", stamps the close date with the
				// server's current time and records the session user.
				outOpResult = new OperationResult();
				inDataFields = new DataFieldCollection();
				//Pega o indice da linha
				nIndex = Convert.ToInt32(e.CommandArgument);
				// Pega o código do ofício
				int.TryParse(grdRequestForm.DataKeys[nIndex].Value.ToString(), out nRequestFormID);

				// Inclui a state para ser alterado
				inDataFields.Add(RequestFormTd._DRFM_ID, nRequestFormID);

				// Close Request Form
				inDataFields.Add(RequestFormTd._DRFM_STATUS, "C");
				inDataFields.Add(RequestFormTd._DRFM_DATECLOSE, DateTime.Now);
				inDataFields.Add(RequestFormTd._DRFM_REGUSER, this.SessionUser.Name);

				try
				{
					// Grava o ofício
					outOpResult = RequestForm.UpdateRequestForm(LocalInstance.ConnectionInfo, inDataFields);
					if (outOpResult.IsValid)
					{
						this.MasterPage.JavaScriptAlert(@"Ofício Fechado com sucesso!", BaseMaster.JavaScriptAlertType.Information);

						// After a successful close the grid is reloaded at page 1 with the current
						// filters.
						Interface_LoadBatchList();
					}
					else
					{
						this.MasterPage.JavaScriptAlert(outOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
					}
				}
				catch (Exception errEx)
				{
					err = errEx;
					// The exception from the update is reported as an error alert and the grid is
					// left as it was.
					this.MasterPage.JavaScriptAlert(err.Message, BaseMaster.JavaScriptAlertType.Error);
				}
			}
		#endregion

		#region Excluir Request Form
			//pega o filtro que foi clicado
			if (e.CommandName == "Excluir")
			{
				// Inactivating is an update to status "I" rather than a delete. The record can
				// still be listed by filtering on "Inativo".
				outOpResult = new OperationResult();
				inDataFields = new DataFieldCollection();
				//Pega o indice da linha
				nIndex = Convert.ToInt32(e.CommandArgument);
				// Pega o código do ofício
				int.TryParse(grdRequestForm.DataKeys[nIndex].Value.ToString(), out nRequestFormID);

				// Inclui a state para ser alterado
				inDataFields.Add(RequestFormTd._DRFM_ID, nRequestFormID);

				// Inativa Request Form
				inDataFields.Add(RequestFormTd._DRFM_STATUS, "I");
				inDataFields.Add(RequestFormTd._DRFM_REGUSER, this.SessionUser.Name);

				try
				{
					// Grava o ofício
					outOpResult = RequestForm.UpdateRequestForm(LocalInstance.ConnectionInfo, inDataFields);
					if (outOpResult.IsValid)
					{
						this.MasterPage.JavaScriptAlert(@"Ofício Inativo com sucesso!", BaseMaster.JavaScriptAlertType.Information);

						// Reloads page 1 so the row's new status is shown.
						Interface_LoadBatchList();
					}
				}
				catch (Exception errEx)
				{
					err = errEx;
					this.MasterPage.JavaScriptAlert(err.Message, BaseMaster.JavaScriptAlertType.Error);
				}
			}
		#endregion

		#region IMPRIME
			// Opens the report viewer for the detailed report of the clicked record.
			if (e.CommandName == "REQUESTFORMDT")
			{
				int nRequestFormDT;
				//Pega o indice da linha
				nIndex = Convert.ToInt32(e.CommandArgument);
				// Pega o código do ofício
				int.TryParse(grdRequestForm.DataKeys[nIndex].Value.ToString(), out nRequestFormDT);

				// Define no destino do relatorio
				string repReport       = "REQUESTFORMDT.rpt";
				// For record 42 this gives "P_DRFM_ID=42", which is passed to the viewer as the
				// Parameters query value.
				string repParameters   = "P_DRFM_ID=" + nRequestFormDT;
				// DateTime.Now.Ticks makes each request's title distinct.
				string repTitle        = "Oficio" + DateTime.Now.Ticks;
				// The URL is opened by a startup script, keyed by a new Guid, that runs
				// window.open after the postback returns.
				string repFileName     = this.MasterPage.BaseURL + "Seltefen/ReportViewer/wfm_ReportViewerPDF.aspx?Report=" + repReport + "&Title=" + repTitle + "&FileName=" + "ReportPreviewCard" + "&Parameters=" + repParameters;

				// Cria a Impressão do Relatorio
				ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), "window.open('" + repFileName + "');", true);
			}
		#endregion


		#region IMPRIME SINTETICO
		// Same flow as the detailed print, but it opens the summary report file instead.
		if (e.CommandName == "REQUESTFORMDT_SINTETICO")
		{
			int nRequestFormDT;
			//Pega o indice da linha
			nIndex = Convert.ToInt32(e.CommandArgument);
			// Pega o código do ofício
			int.TryParse(grdRequestForm.DataKeys[nIndex].Value.ToString(), out nRequestFormDT);
		
			// Define no destino do relatorio
			string repReport       = "REQUESTFORMDT_SINTETICO.rpt";
			string repParameters   = "P_DRFM_ID=" + nRequestFormDT;
			string repTitle        = "Oficio" + DateTime.Now.Ticks;
			string repFileName     = this.MasterPage.BaseURL + "Seltefen/ReportViewer/wfm_ReportViewerPDF.aspx?Report=" + repReport + "&Title=" + repTitle + "&FileName=" + "ReportPreviewCard" + "&Parameters=" + repParameters;

			// Cria a Impressão do Relatorio
			ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), "window.open('" + repFileName + "');", true);
		}
		#endregion
	}
		/// <summary>
		/// The paging argument is not read. The page number comes from the control's atualpage, and
		/// the filter comes from the current control values.
		/// </summary>
		void IPaging.PopulateSource(Data.Paging paging)
		{
			try
			{
				//pega o request e repopula a grid com os dados da proxima pagina
				Interface_LoadBatchList(Wuc_Paginacao1.atualpage);
			}
			catch (Exception ex)
			{
				this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
			}
		}

}

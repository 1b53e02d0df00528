/*
 * Lets an admin edit one request form ("ofício"). On the first request it fills the
 * transport-provider, batch and status dropdowns. If the query string carries DRFM_ID, it then
 * loads that record into the fields, and this must come after the binding because loading selects
 * items by value. Saving sends the fields to RequestForm. It adds a record when the code box is
 * empty and updates that id otherwise, so the code box filled by loadRequestForm decides add
 * versus update. Failures in loading or saving are caught and shown as a JavaScript alert through
 * the master page.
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
using CYREVIA.Mercury.DataObjects.DataObjects;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;

public partial class Seltefen_Admin_WSCH_LimitsForm : BaseSeltefenPage, IRequiresSessionState
{
	#region
		protected System.Web.UI.WebControls.Label litCodigoOficio;
		protected System.Web.UI.WebControls.TextBox txtCodigoOficio;
		protected System.Web.UI.WebControls.Label lblTransportProvider;
		protected System.Web.UI.HtmlControls.HtmlSelect ddlTransportProvider;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqvDataFinal;
		protected System.Web.UI.WebControls.Label lblOpenDate;
		protected System.Web.UI.WebControls.TextBox txtOpenDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label litObservacao;
		protected System.Web.UI.WebControls.TextBox txtObservacao;
		protected System.Web.UI.WebControls.Label litStatus;
		protected System.Web.UI.HtmlControls.HtmlSelect ddlStatus;
		protected System.Web.UI.WebControls.Label litBatchNbr;
		protected System.Web.UI.HtmlControls.HtmlSelect ddlBatchNbr;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.Label litDateClose;
		protected System.Web.UI.WebControls.TextBox txtDateClose;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl ClosedContainer;
		protected System.Web.UI.WebControls.Button btnSalvar;
		protected System.Web.UI.WebControls.Button btnBack;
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
	/// Integer kept in view state so it survives postbacks of this page. It reads 0 when it was
	/// never set, and int.Parse runs on the stored value's text.
	/// </summary>
	private int gPrliID
	{
		get
		{
			if (this.ViewState["PrliID"] != null)
			{
				return int.Parse(this.ViewState["PrliID"].ToString());
			}
				return 0;
		}
		set
		{
			this.ViewState["PrliID"] = value;
		}
	}
	/// <summary>
	/// Same view-state pattern as gPrliID under its own key, reading 0 until assigned.
	/// </summary>
	private int gCitxPrl_id
	{
		get
		{
			if (this.ViewState["CitxPrl_id"] != null)
			{
				return int.Parse(this.ViewState["CitxPrl_id"].ToString());
			}
				return 0;
		}
		set
		{
			this.ViewState["CitxPrl_id"] = value;
		}
	}

	/// <summary>
	/// Runs on every request. The base feature flags are set before LoadHeader so the header can
	/// use them. The dropdowns are filled only on the first request, because on postbacks
	/// HtmlSelect restores its items and the posted selection from view state.
	/// </summary>
	private void Interface_LoadPage()
	{
		try
		{
			//Habilitando os recursos da pagina atual
			base.HasMaskedInput = true;
			base.HasCalendar    = true;
			//Chamando o método base que configura o menu e os sub-menus
			base.LoadHeader();

			if (!this.Page.IsPostBack)
			{
				ddlTransportProvider.DataSource = (DataTable)(TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject);
				ddlTransportProvider.DataTextField = "TP_DESC";
				ddlTransportProvider.DataValueField = "TP_ID";
				ddlTransportProvider.DataBind();
				// Blank first item so no provider is chosen by default. Saving with it selected
				// sends an empty TP_ID.
				ddlTransportProvider.Items.Insert(0, new ListItem()
				{
					Text = "",
					Value = ""
				});
				//Áqui preenche o combobox de lotes
				ddlBatchNbr.DataSource = (DataTable)(CYREVIA.Mercury.DataObjects.DataObjects.User.LoadComboCardBatch(LocalInstance.ConnectionInfo, 1).ReturnObject);
				ddlBatchNbr.DataTextField = "RPCB_REGDATE";
				ddlBatchNbr.DataValueField = "RPCB_ID";
				ddlBatchNbr.DataBind();
				ddlBatchNbr.Items.Insert(0, new ListItem()
				{
					Text = "",
					Value = ""
				});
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

				//Recupera o ofício para alteração
				if (this.Request["DRFM_ID"] != null)
				{
					// A non-numeric DRFM_ID makes int.Parse throw FormatException. The catch below
					// turns that into an error alert and leaves the form blank.
					int RequestFormId = int.Parse(this.Request["DRFM_ID"]);
					loadRequestForm(RequestFormId);
				}
			}
		}
		catch (Exception ex)
		{
			this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
		}
	}

	/// <summary>
	/// Reads one record by id and copies it into the controls. It expects the dropdowns to be bound
	/// already, since selection is by FindByValue and by item text.
	/// </summary>
	private void loadRequestForm(int pRequestFormId)
	{
		try
		{
			DataFieldCollection inDataFields = new DataFieldCollection();
			inDataFields.Add(RequestFormTd._DRFM_ID, pRequestFormId);

			OperationResult outOpResult = new OperationResult();
			//Obtendo os dados do ofício
			outOpResult = RequestForm.GetRequestForm(LocalInstance.ConnectionInfo, inDataFields);

			if (outOpResult.IsValid)
			{
				// Only the first row is used. An empty result throws IndexOutOfRangeException,
				// which ends in the error alert.
				DataRow dr = ((DataTable)outOpResult.ReturnObject).Rows[0];
				//Seleciona a transportadora
				if (ddlTransportProvider.Items.FindByValue(dr[RequestFormTd._TP_ID.Name].ToString()) != null)
				{
					// The null check above means a provider id missing from the list leaves the
					// blank item selected instead of throwing.
					ddlTransportProvider.Items.FindByValue(dr[RequestFormTd._TP_ID.Name].ToString()).Selected = true;
				}
				//Carrega as informações gerais do ofício.
				txtCodigoOficio.Enabled = true;
				txtCodigoOficio.Text = dr[RequestFormTd._DRFM_ID.Name].ToString();
				txtCodigoOficio.Enabled = false;
				txtOpenDate.Text = dr[RequestFormTd._DRFM_DATEOPEN.Name].ToString();
				// The open date is shown but locked once a record is loaded.
				txtOpenDate.Enabled = false;
				txtObservacao.Text = dr[RequestFormTd._DRFM_DESC.Name].ToString();
				//Seleciona o status gravado. The status comes back as its text (ABERTO, FECHADO,
				// ...), so the item is found by its text.
				foreach (ListItem statusItem in ddlStatus.Items)
				{
					// Upper-cased item text is compared to the stored status. For example, stored
					// "EM ANDAMENTO" matches "Em andamento" and selects "A". The blank item is
					// skipped by the Value check.
					if (statusItem.Value != "" && statusItem.Text.ToUpper() == dr[RequestFormTd._DRFM_STATUS.Name].ToString())
						ddlStatus.Value = statusItem.Value;
				}
				// This compares against the display text "FECHADO", which the data layer returns
				// for the code "C".
				if (dr[RequestFormTd._DRFM_STATUS.Name].ToString() == "FECHADO")
				{
					// Locking the status also keeps it out of the save, because SaveRequestForm
					// adds DRFM_STATUS only while ddlStatus is enabled.
					ddlStatus.Disabled = true;
					//Habilita o painel de campos adicionais que será exibido ao fechar o ofício.
					ClosedContainer.Visible = true;
					txtDateClose.Text = dr[RequestFormTd._DRFM_DATECLOSE.Name].ToString();
					// The stored batch is selected only if it is still in the list; otherwise the
					// blank item stays.
					if (ddlBatchNbr.Items.FindByValue(dr[RequestFormTd._DRFM_BATCHNBR.Name].ToString()) != null)
					{
						ddlBatchNbr.Items.FindByValue(dr[RequestFormTd._DRFM_BATCHNBR.Name].ToString()).Selected = true;
					}
				}
			}
		}
		catch (Exception ex)
		{
			this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
		}
	}
		
	/// <summary>
	/// Collects the form fields into a DataFieldCollection and calls AddRequestForm or
	/// UpdateRequestForm. The close date, batch and status are included only when their controls
	/// are visible or enabled, so a hidden closing panel sends neither date nor batch.
	/// </summary>
	private void SaveRequestForm() 
	{
		try
		{
			OperationResult outOpResult = new OperationResult();
			//Cria a coleção do identificador de campos de dados
			DataFieldCollection inDataFields = new DataFieldCollection();
			//Montando parametros
			inDataFields.Add(RequestFormTd._DRFM_DESC, txtObservacao.Text);
			// HtmlSelect.Value returns the selected item's value, so the blank first item gives an
			// empty string.
			inDataFields.Add(RequestFormTd._TP_ID, ddlTransportProvider.Value);
			inDataFields.Add(RequestFormTd._DRFM_REGUSER, this.SessionUser.Name);
			// DateTime.Parse uses the server's current culture. Empty or unparsable text throws,
			// and the catch below reports it as an error alert.
			inDataFields.Add(RequestFormTd._DRFM_DATEOPEN, DateTime.Parse(txtOpenDate.Text));
			//Caso o painel com o campo de dara de fechamento esteja visível passa patra a base
			if (txtDateClose.Visible) inDataFields.Add(RequestFormTd._DRFM_DATECLOSE, DateTime.Parse(txtDateClose.Text));
			//Caso o campo de numero de lote esteja visível passa para a base
			if (ddlBatchNbr.Visible) inDataFields.Add(RequestFormTd._DRFM_BATCHNBR, ddlBatchNbr.Value);
			//Caso o campo de status esteja disponível passa para a base
			if (!ddlStatus.Disabled) inDataFields.Add(RequestFormTd._DRFM_STATUS, ddlStatus.Value);
			//Verifica se o campo de código do ofício está vazio
			if (txtCodigoOficio.Text == string.Empty)
			{
				//Salva novo ofício
				outOpResult = RequestForm.AddRequestForm(LocalInstance.ConnectionInfo, inDataFields);
			}
			else
			{
				// Update path: the id comes from the code box that loadRequestForm filled.
				int RequestFormID = int.Parse(txtCodigoOficio.Text);
				//Atualiza ofício
				inDataFields.Add(RequestFormTd._DRFM_ID, RequestFormID);
				outOpResult = RequestForm.UpdateRequestForm(LocalInstance.ConnectionInfo, inDataFields);
			}

			// A result that is not valid is reported as a warning with the data layer's messages.
			// Thrown exceptions become error alerts instead.
			if (outOpResult.IsValid)
			{
				this.MasterPage.JavaScriptAlert("Ofício salvo com sucesso", BaseMaster.JavaScriptAlertType.Information);
			}
			else
			{
				this.MasterPage.JavaScriptAlert(outOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
			}
		}
		catch (Exception ex)
		{
			this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
		}
	}

	/// <summary>
	/// Runs before the button handlers on a postback, which is why Interface_LoadPage guards its
	/// binding with IsPostBack.
	/// </summary>
	protected void Page_Load(object sender, EventArgs e)
	{
		this.Interface_LoadPage();
	}

	protected void btnSalvar_Click(object sender, EventArgs e)
	{
		SaveRequestForm();
	}

	/// <summary>
	/// Response.Redirect ends the current response, so nothing runs after it in this request.
	/// </summary>
	protected void btnBack_Click(object sender, EventArgs e)
	{
		//Áqui que monta o caminho da pagina de destino.
		string newURL =
			this.MasterPage.BaseURL + "Seltefen/Admin/RequestForm/RequestFormList.aspx";

		//Redirecionando o browser para a pagina de redirecionamento.
		this.Response.Redirect(newURL);
	}
}

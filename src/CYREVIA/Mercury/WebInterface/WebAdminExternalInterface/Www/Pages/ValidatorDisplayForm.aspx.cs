/*
 * Builds an admin form for creating or editing a validator display record. Each request registers
 * the form's stylesheets and color picker scripts. On the first request only, it fills the
 * configuration, font, dynamic field and background image lists. It then reads the RowEditId query
 * string to either clear the form for an insert or fill it from the stored record. Most failures
 * are shown to the user as JavaScript alerts instead of being thrown, and the display details
 * reach the browser as JSON in a hidden field.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using  System.Web.SessionState;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.Script.Serialization;
using System.Data;
using System.Linq;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public partial class ValidatorDisplayForm : BaseSeltefenPage,IRequiresSessionState
	{
		/// <summary>
		/// Id of the record being edited, parsed from the query string by LoadEditMode and read by
		/// PrepareToUpdate. It is never assigned in insert mode, so it keeps the int default of 0.
		/// </summary>
		private int gRowEditId;

		/// <summary>
		/// Carrega a interface
		/// </summary>
		private void Interface_LoadPage()
		{
			try
			{
				HasMaskedInput = true;
				LoadHeader();

				MasterPage.AddCSS("ValidatorDisplayForm.css");
				MasterPage.AddCSS("../Js/jquery/colorPicker/css/colorpicker.css");
				MasterPage.AddCSS("../Js/jquery/colorPicker/css/layout.css");
				MasterPage.AddJavaScript("jquery/colorPicker/js/colorpicker.js");
				MasterPage.AddJavaScript("jquery/colorPicker/js/eye.js");
				MasterPage.AddJavaScript("jquery/colorPicker/js/utils.js");
				MasterPage.AddJavaScript("jquery/colorPicker/js/layout.js");

				// The lists are bound only on the first request. The configuration combo adds its
				// placeholder item without clearing, so rebinding it on a postback would add a
				// second "-1" entry.
				if (!Page.IsPostBack)
				{
					LoadComboConfig();
					LoadComboFont();
					LoadSelectDynamicFields();
					LoadComboBackgroundImage();
				}

				// Runs after the lists are bound because both prepare methods select values inside
				// those lists.
				LoadEditMode();
			}
			catch (Exception ex)
			{ MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error); }
		}

		/// <summary>
		/// Responsible to load all dynamic fields saved into file
		/// </summary>
		private void LoadSelectDynamicFields()
		{
			try
			{
				// The XML file location comes from the DynamicFieldsFilePath app setting. If the
				// read is not valid, the list stays empty and no alert is shown.
				OperationResult resultado = XMLDesserializer.GetData(typeof(DynamicFields), ConfigurationManager.AppSettings["DynamicFieldsFilePath"]);

				if (resultado.IsValid)
				{
					DynamicFields dynamicFields = (DynamicFields)resultado.ReturnObject;

					SelDynamicField.DataValueField = "Code";
					SelDynamicField.DataTextField  = "Desc";
					SelDynamicField.DataSource     = dynamicFields.Fields;
					SelDynamicField.DataBind();
				}
			}
			catch (Exception ex)
			{ MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error); }
		}

		/// <summary>
		/// Carrega a combo de Configurações
		/// </summary>
		private void LoadComboConfig()
		{
			try
			{
				DataFieldCollection filter = new DataFieldCollection();
				// Only settings whose status is Active are offered.
				filter.Add(TableDefinitions.ValidatorLedSettingsTd._VLS_STATUS, RegStatus.Active);
				
				var result = ValidatorLedSettings.List(LocalInstance.ConnectionInfo, filter);
				
				if (result.IsValid)
				{
					// AppendDataBoundItems keeps the manually added "-1" placeholder ahead of the
					// bound rows, which is the value PrepareToInsert selects.
					this.ddlConfig.AppendDataBoundItems = true;
					this.ddlConfig.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

					this.ddlConfig.DataSource = (DataTable)result.ReturnObject;
					this.ddlConfig.DataTextField = TableDefinitions.ValidatorLedSettingsTd._VLS_DESC.Name;
					this.ddlConfig.DataValueField = TableDefinitions.ValidatorLedSettingsTd._VLS_ID.Name;
					this.ddlConfig.DataBind();
				}
				else
				{
					MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
				}
			}
			catch (Exception ex)
			{ MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error); }
		}

		/// <summary>
		/// Load the combo of the display background image
		/// </summary>
		private void LoadComboBackgroundImage()
		{
			OperationResult result = new OperationResult();

			try
			{
				DataFieldCollection filter = new DataFieldCollection();
				filter.Add(TableDefinitions.ImagesMTTd._IMGMT_STATUS, RegStatus.Active.ToString());

				// The image list comes from ListValidatorBackgroundImages, which receives only the
				// connection.
				result = ImagesMT.ListValidatorBackgroundImages(LocalInstance.ConnectionInfo);

				if (result.IsValid)
				{
					// The list is cleared first, so the placeholder added below appears exactly
					// once even though AppendDataBoundItems is on.
					ddlBackgroundImage.Items.Clear();
					ddlBackgroundImage.AppendDataBoundItems = true;
					ddlBackgroundImage.DataTextField        = TableDefinitions.ImagesMTTd._IMGMT_DESC.Name;
					ddlBackgroundImage.DataValueField       = TableDefinitions.ImagesMTTd._IMGMT_ID.Name;
					this.ddlBackgroundImage.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

					this.ddlBackgroundImage.DataSource = (DataTable)result.ReturnObject;
					this.ddlBackgroundImage.DataBind();
				}
				else
				{ MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error); }
			}
			catch (Exception ex)
			{ MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error); }
		}

		/// <summary>
		/// Method responsible to start the edition mode of page
		/// </summary>
		private void LoadEditMode()
		{
			// Edit mode needs a present, non-empty RowEditId. A non-numeric value such as "abc"
			// makes Convert.ToInt32 throw, and Interface_LoadPage catches that and shows it as an
			// alert.
			Boolean edit = Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString());

			if (edit)
			{
				gRowEditId           = Convert.ToInt32(Request.QueryString["RowEditId"]);
				hidRowId.Value       = gRowEditId.ToString();
			}
			else
			{
				// With no record to edit, the hidden row id carries 0.
				hidRowId.Value       = 0.ToString();
			}

			if (edit)
				PrepareToUpdate();
			else
				PrepareToInsert();
		}

		/// <summary>
		/// Method responsible to make interface ready to insert a new record
		/// </summary>
		private void PrepareToInsert()
		{
			try
			{
				txtId.Text                  = string.Empty;
				txtDesc.Text                = string.Empty;

				// "-1" is the value of the placeholder items added by LoadComboConfig and
				// LoadComboBackgroundImage.
				ddlConfig.SelectedValue     = "-1";

				this.ddlBackgroundImage.SelectedValue = "-1";

				txtDesc.Focus();

				btnSave.Value = GetLocalResourceObject("btnSave.Insert.Text").ToString();
			}
			catch (Exception ex)
			{ MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error); }
		}

		/// <summary>
		/// Method responsible to make interface ready to update an existing record
		/// </summary>
		private void PrepareToUpdate()
		{
			btnSave.Value = GetLocalResourceObject("btnSave.Update.Text").ToString();

			// Loads the stored display for gRowEditId as a JSON-shaped object. This method has no
			// own try block, so exceptions reach the handler in Interface_LoadPage.
			OperationResult resultado   = ValidatorDisplaysMT.GetJSONData(LocalInstance.ConnectionInfo, gRowEditId);
			
			if (resultado.IsValid)
			{
				ValidatorDisplayJSON jsonData = (ValidatorDisplayJSON)resultado.ReturnObject;
			
				// A valid result with a null object means no record exists for the id, which
				// produces the localized not-exists alert.
				if (jsonData != null)
				{
					txtId.Text                = jsonData.Id;
					txtDesc.Text              = jsonData.Desc;
					// SelectedValue throws when the stored image or config id is not among the
					// combo items, for example when that setting is no longer active. In that
					// case the combo keeps its current selection.
					if (ddlBackgroundImage.Items.FindByValue(jsonData.Image) != null)
						ddlBackgroundImage.SelectedValue = jsonData.Image;
					if (ddlConfig.Items.FindByValue(jsonData.Config) != null)
						ddlConfig.SelectedValue   = jsonData.Config;


					// The details are serialized to a JSON string and placed in hidConfigs, so
					// client-side script can rebuild the per-display settings.
					JavaScriptSerializer sJson = new JavaScriptSerializer();
					string sDetails = sJson.Serialize(jsonData.Details);
					this.hidConfigs.Value = sDetails;
					
					txtDesc.Focus();
				}
				else
				{ MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error); }
			}
			else
			{ MasterPage.JavaScriptAlert(resultado.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error); }
		}

		/// <summary>
		/// Carrega o combo de Fonte
		/// </summary>
		private void LoadComboFont()
		{
			try
			{
				OperationResult result = ValidatorFont.ListCombo(LocalInstance.ConnectionInfo);

				if (result.IsValid)
				{
					DataTable dt = (DataTable)result.ReturnObject;
					ddlConfigDtDispFont.DataSource = dt;
					ddlConfigDtDispFont.DataTextField = "VFT_NAME";
					ddlConfigDtDispFont.DataValueField = "VFT_ID";
					ddlConfigDtDispFont.DataBind();

					// Arial is the preferred default font. When the table has no row named Arial,
					// the first list item is selected instead.
					DataRow[] fonts = dt.Select("VFT_NAME = 'Arial'");

					if (fonts.Length == 0)
						ddlConfigDtDispFont.SelectedIndex = 0;
					else
						ddlConfigDtDispFont.SelectedValue = fonts[0]["VFT_ID"].ToString();

					// The chosen default font's name and id are copied into hidden fields for
					// client-side use.
					hidDsFontDefault.Value = ddlConfigDtDispFont.SelectedItem.Text;
					hidIdFontDefault.Value = ddlConfigDtDispFont.SelectedValue;
				}
				else
				{ MasterPage.JavaScriptAlert(result.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error); }
			}
			catch (Exception ex)
			{ MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error); }
		}

		#region Eventos

		/// <summary>
		/// Every request, postback or not, goes through Interface_LoadPage.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			Interface_LoadPage();
		}

		#endregion
	}
}

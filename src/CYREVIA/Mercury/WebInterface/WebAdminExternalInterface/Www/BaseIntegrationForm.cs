/*
 * Builds the asynchronous replies for the integration-rule screens. Each loader reads a filter
 * from a loosely typed JSON payload and turns the filled fields into query criteria. It then runs
 * a list query and wraps the result in a JSONContent, where ReturnId "0" means success and "1"
 * means an error box or a no-data box. Lookup dictionaries for the drop-downs, and an applications
 * DataTable, are read from session on first use and kept on the page object, so they must be in
 * session before any loader runs. Error and success boxes are built as HTML controls and turned
 * into markup strings. ExecuteOperationGroup hands its item list to SaveSessionIntegrationList,
 * which writes it to session for later requests.
 */
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    /// <summary>
    /// A base page whose protected helpers are called by derived pages. The cached lookup fields
    /// below belong to one page object, so session is read at most once per page instance for each
    /// successful lookup.
    /// </summary>
    public class BaseIntegrationForm : BaseSeltefenPage
    {
        #region properties
        /// <summary>
        /// Each field starts null and is filled by its property on first read. If the session entry
        /// is missing, the field stays null, so every later read goes back to session and returns
        /// null again.
        /// </summary>
        private Dictionary<string, string> gDataSourceDDLIntegTypes = null, gDataSourceDDLIssuers = null,
           gDataSourceDDLIntegTimeGroups = null, gDataSourceDDLIntegTypeFare = null, gDataSourceDDLIntegDirections = null;

        /// <summary>
        /// Keys are codes as strings and values are display texts. Drop-downs bind to it with
        /// DataValueField "Key" and DataTextField "Value", so each key becomes an option value.
        /// Every LI_INTEG_TYPE found in the result rows must be a key, or the tooltip and
        /// description lookups throw KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> DataSourceDDLIntegTypes
        {
            // These are read lazily from session once per page instance and then kept. When the
            // session has no entry, the property returns null, and indexing it throws.
            get { if (this.gDataSourceDDLIntegTypes == null) this.gDataSourceDDLIntegTypes = (Dictionary<string, string>)base.Session["INTEG_TYPES"]; return this.gDataSourceDDLIntegTypes; }
        }

        /// <summary>
        /// Keyed by issuer id. ExecuteOperationGroup reads the "-1" entry directly for rows without
        /// an issuer, so the dictionary needs that key whenever such rows can appear. Any issuer id
        /// in a result row must also be a key, or the lookup throws.
        /// </summary>
        public Dictionary<string, string> DataSourceDDLIssuers
        {
            get { if (this.gDataSourceDDLIssuers == null) this.gDataSourceDDLIssuers = (Dictionary<string, string>)base.Session["INTEG_ISSUERS"]; return this.gDataSourceDDLIssuers; }
        }

        /// <summary>
        /// Used for both the origin and the destination direction of a rule. Each LI_ORIG_DIR and
        /// LI_DEST_DIR value in the results must exist as a key, because the grid tooltips and the
        /// group-operation descriptions index it directly.
        /// </summary>
        public Dictionary<string, string> DataSourceDDLDirections
        {
            get { if (this.gDataSourceDDLIntegDirections == null) this.gDataSourceDDLIntegDirections = (Dictionary<string, string>)base.Session["INTEG_DIRECTIONS"]; return this.gDataSourceDDLIntegDirections; }
        }

        /// <summary>
        /// Unlike issuers, directions and integration types, this dictionary is null-checked by
        /// every caller before it is indexed. For rows without a time group, the entry under key
        /// "-1" supplies the text.
        /// </summary>
        public Dictionary<string, string> DataSourceDDLTimeGroups
        {
            get { if (this.gDataSourceDDLIntegTimeGroups == null) this.gDataSourceDDLIntegTimeGroups = (Dictionary<string, string>)base.Session["INTEG_TIMEGROUPS"]; return this.gDataSourceDDLIntegTimeGroups; }
        }

        /// <summary>
        /// Keyed by fare-type id (LIVT_ID). The grid falls back to the "0" entry when a row has no
        /// fare type, so that key must exist whenever such rows can appear.
        /// </summary>
        public Dictionary<string, string> DataSourceDDLIntegTypeFare
        {
            get { if (this.gDataSourceDDLIntegTypeFare == null) this.gDataSourceDDLIntegTypeFare = (Dictionary<string, string>)base.Session["INTEG_TYPEFARE"]; return this.gDataSourceDDLIntegTypeFare; }
        }

        /// <summary>
        /// The list is built fresh on every call, so callers can change it freely.
        /// </summary>
        protected ListItemCollection GetDataSourceDDLApplications(string pIssuerID)
        {
            // The collection is created new on every call, so each drop-down gets its own ListItem
            // objects and selecting an item in one list does not affect the others.
            ListItemCollection rLIReturn = new ListItemCollection();
            // The applications table comes from session and is cached for the rest of the request.
            // It must have been stored under INTEG_APPLICATIONS before this runs.
            if (this.gDTApplications == null) this.gDTApplications = (DataTable)Session["INTEG_APPLICATIONS"];

            ListItem liItemApplication;
            // The issuer id is placed into the filter expression unquoted, so it must be a numeric
            // literal. An empty id makes the expression invalid.
            foreach (DataRow dRow in gDTApplications.Select(ApplicationTd._ISS_ID.Name + " = " + pIssuerID))
            {
                // The visible text joins id and short description, while the option value is the
                // id alone. For example, application 7 with short text ABC shows "7 | ABC" and
                // posts "7". Callers match stored APP_ID values against this option value.
                liItemApplication = new ListItem(dRow[ApplicationTd._APP_ID.Name].ToString() + " | " + dRow[ApplicationTd._APP_DESCSHORT.Name].ToString(), dRow[ApplicationTd._APP_ID.Name].ToString());
                // Each option keeps its issuer id, which client scripts use when they filter
                // applications by issuer.
                liItemApplication.Attributes.Add("iss_id", pIssuerID);
                rLIReturn.Add(liItemApplication);
            }

            // If the issuer has no applications, the collection is empty. A caller that then sets
            // SelectedValue to a specific id, or calls FindByValue and reads Text, fails, and that
            // failure ends in the caller's catch block.
            return rLIReturn;
        }
        #endregion

        #region methods

        /// <summary>
        /// The numbers match the order of the lookup lists kept in session.
        /// </summary>
        public enum DropDownListType
        {
            IntegTypes = 0,
            Issuers = 1,
            Directions = 2,
            IntegTimeGroups = 3
        }

        /// <summary>
        /// Retorna a mensagem de erro personalizada
        /// </summary>
        /// <param name="pEx"></param>
        /// <returns></returns>
        protected string ReturnAsyncError(Exception pEx)
        {
            // The exception message is set through InnerText, so it is HTML-encoded when rendered.
            // No resource lookup is done for it. The fixed 30px box height suits a single line of
            // text.
            string rAsync;
            HtmlGenericControl textAsc = new HtmlGenericControl("div");
            HtmlGenericControl textAsc_P = new HtmlGenericControl("p");

            // The light red background and grey border form the error box used by all three
            // ReturnAsyncError overloads. The styles are repeated in each overload, so a change to
            // the look must be made in all of them.
            textAsc.Style.Add("background-color", "#FDE3E3");
            textAsc.Style.Add("border", "1px solid #B9B7B7");
            textAsc.Style.Add("width", "99%");
            textAsc.Style.Add("height", "30px");
            textAsc.Style.Add("color", "red");
            textAsc_P.InnerText = pEx.Message;
            textAsc_P.Style.Add("color", "#7A1310");
            textAsc_P.Style.Add("padding", "0.8em");
            textAsc_P.Style.Add("font-size", "0.8em");

            textAsc.Controls.Add(textAsc_P);
            // The box is never added to the page. It is rendered on its own into a string, which
            // callers place into a JSONContent for the client to insert.
            rAsync = GetControlHTML(textAsc);
            return rAsync;
        }

        /// <summary>
        /// The argument is tried as a resource key first. When no such resource exists, the text is
        /// shown as given.
        /// </summary>
        protected string ReturnAsyncError(string pErrorMessage)
        {
            // Callers pass either a resource key, such as a no-data key text, or an already built
            // message, such as GetFullErrorMessages output. GetResourceValue handles both, because
            // an unknown key comes back unchanged.
            string rAsync;
            HtmlGenericControl textAsc = new HtmlGenericControl("div");
            HtmlGenericControl textAsc_P = new HtmlGenericControl("p");

            textAsc.Style.Add("background-color", "#FDE3E3");
            textAsc.Style.Add("border", "1px solid #B9B7B7");
            textAsc.Style.Add("width", "99%");
            textAsc.Style.Add("height", "30px");
            textAsc.Style.Add("color", "red");
            // InnerText encodes the resolved text, so characters such as '<' in a message show
            // literally instead of becoming markup.
            textAsc_P.InnerText = GetResourceValue(pErrorMessage);
            textAsc_P.Style.Add("color", "#7A1310");
            textAsc_P.Style.Add("padding", "0.8em");
            textAsc_P.Style.Add("font-size", "0.8em");

            textAsc.Controls.Add(textAsc_P);
            rAsync = GetControlHTML(textAsc);
            return rAsync;
        }

        protected string ReturnAsyncError(List<string> pErrorMessages)
        {
            // rAsync first collects the joined messages and is later reused to hold the rendered
            // box. Its empty starting value is what tells the loop whether a separator is needed
            // yet.
            string rAsync = string.Empty;
            string[] DsMultilíngua;
            string Ds;

            // Unlike the other overloads, this box gets no height up front. The height is added
            // after the loop, once the number of messages is known.
            HtmlGenericControl textAsc = new HtmlGenericControl("div");
            HtmlGenericControl textAsc_P = new HtmlGenericControl("p");

            textAsc.Style.Add("background-color", "#FDE3E3");
            textAsc.Style.Add("border", "1px solid #B9B7B7");
            textAsc.Style.Add("width", "99%");
            textAsc.Style.Add("color", "red");

            foreach (string DsMsg in pErrorMessages)
            {
                // Each message is expected to look like "MESSAGE:KEY". Splitting on ':' takes the
                // second segment as a resource key, swaps it for its localized text, and then
                // removes the "MESSAGE:" prefix. For example, "MESSAGE:ERR_DATE" becomes the
                // resource text for ERR_DATE. A message with no ':' has no second segment, so the
                // indexer throws. The replace works on the whole string, so every occurrence of
                // the key text is swapped.
                DsMultilíngua = DsMsg.Split(':'); Ds = DsMsg.Replace(DsMultilíngua[1], GetResourceValue(DsMultilíngua[1])); Ds = Ds.Replace("MESSAGE:", string.Empty);
                // Messages are joined with "<br/>" and no separator comes before the first one.
                // For example, translated texts "A" and "B" give "A<br/>B". If the first
                // translated text is empty, rAsync is still empty afterwards, so the next message
                // is again treated as the first.
                if (rAsync == string.Empty) rAsync = Ds; else rAsync = rAsync + "<br/>" + Ds;
            }

            // InnerHtml is used so the "<br/>" separators render as line breaks. The message text
            // is inserted as markup, not as encoded text.
            textAsc_P.InnerHtml = rAsync;
            // The paragraph styles match the other overloads, so the text colour comes from the
            // paragraph, not from the div's red colour.
            textAsc_P.Style.Add("color", "#7A1310");
            textAsc_P.Style.Add("padding", "0.8em");
            textAsc_P.Style.Add("font-size", "0.8em");
            // The box starts at 30px and grows 11px for each message after the first. One message
            // gives 30px and three give 52px. An empty list gives 19px.
            textAsc.Style.Add("height", ((pErrorMessages.Count - 1) * 11 + 30) + "px");

            textAsc.Controls.Add(textAsc_P);
            // From here on, rAsync holds the complete box markup instead of the joined message
            // text.
            rAsync = GetControlHTML(textAsc);
            return rAsync;
        }

        /// <summary>
        /// The message is shown as given, with no resource lookup.
        /// </summary>
        protected string ReturnAsyncSuccess(string pMessage)
        {
            // Mirrors the single-message error box but with a pale blue background and border. The
            // text is set with InnerText, so it is encoded on render.
            string rAsync;
            HtmlGenericControl textAsc = new HtmlGenericControl("div");
            HtmlGenericControl textAsc_P = new HtmlGenericControl("p");

            textAsc.Style.Add("background-color", "#EEFAFE");
            textAsc.Style.Add("border", "1px solid #AAE5E7");
            textAsc.Style.Add("width", "99%");
            textAsc.Style.Add("height", "30px");
            // The div's red colour is overridden for the text by the paragraph's own colour set
            // below, so the message shows in the dark blue-grey tone.
            textAsc.Style.Add("color", "red");
            textAsc_P.InnerText = pMessage;
            textAsc_P.Style.Add("color", "#325F69");
            textAsc_P.Style.Add("padding", "0.8em");
            textAsc_P.Style.Add("font-size", "0.8em");

            textAsc.Controls.Add(textAsc_P);
            rAsync = GetControlHTML(textAsc);
            return rAsync;
        }

        /// <summary>
        /// Renders any control tree into a string and returns only that markup. The loaders use it
        /// to send table and message HTML inside JSON, without adding the controls to the page.
        /// </summary>
        protected string GetControlHTML(Control pControl)
        {
            // The writers form a chain: HtmlTextWriter writes into StringWriter, which appends
            // into the StringBuilder. A new chain per call keeps each result limited to the
            // control passed in.
            StringBuilder sbHTML = new StringBuilder();
            StringWriter sWriter = new StringWriter(sbHTML);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(sWriter);

            // RenderControl writes the control and all its child controls, so a table renders with
            // every row, cell, input and drop-down added to it.
            pControl.RenderControl(htmlWriter);
            // The text is read back from the writer's buffer, which holds only the markup of this
            // control.
            return htmlWriter.InnerWriter.ToString();
        }

        /// <summary>
        /// Recupera o json do tbodySearch e grava na variável de sessão IntegrationList
        /// </summary>
        /// <param name="pJSONContent">Conteúdo do JSON</param>
        protected JSONContent SaveSessionIntegrationList(JSONContent pJSONContent)
        {
            // Called by ExecuteOperationGroup with a JSONContent whose Content is an
            // IntegrationMatrixJSON. It may also receive content from the client, because the
            // content is only required to serialize to the same shape.
            JavaScriptSerializer JSonSerializer = new JavaScriptSerializer();
            JSONContent JSONReturn = new JSONContent();
            IntegrationMatrixJSON IIntegrationList = new IntegrationMatrixJSON();
            HtmlTable tableJPosition = new HtmlTable();
            string HtmlContent = string.Empty;

            try
            {
                // RequestType is copied before anything can fail, so error replies still carry the
                // type of the request they answer.
                JSONReturn.RequestType = pJSONContent.RequestType;
                JSONReturn.ReturnId = "1";
                JSonSerializer.MaxJsonLength = Int32.MaxValue;
                // Content arrives as a loosely typed object graph. Serializing it and reading it
                // back converts it into the typed IntegrationMatrixJSON. MaxJsonLength is raised
                // first so large grids do not exceed the serializer's default limit.
                HtmlContent = JSonSerializer.Serialize(pJSONContent.Content);
                // The round trip gives a new IntegrationMatrixJSON built from JSON text. The
                // session therefore receives copies of the items, not the objects the caller
                // built. Content that does not fit the type throws here and goes to the catch
                // block.
                IIntegrationList = JSonSerializer.Deserialize<IntegrationMatrixJSON>(HtmlContent);
                // This stores only the item dictionary, not the rendered HTML. It replaces any
                // list saved earlier in this session.
                Session["IntegrationList"] = IIntegrationList.IntegrationItems;
                // ReturnId becomes "0" only after the session write succeeds. An exception keeps
                // it at "1", set above.
                JSONReturn.ReturnId = "0";
                JSONReturn.ReturnMsg = string.Empty;
                // On success Content is cleared, so the reply carries only status fields and the
                // request group.
                JSONReturn.RequestGroup = pJSONContent.RequestGroup;
                JSONReturn.Content = null;
            }
            catch (Exception ex)
            {
                // On failure, ReturnMsg holds the raw exception message and Content holds the
                // encoded error box. The session entry is left as it was if the failure happened
                // before the write.
                JSONReturn.ReturnId = "1";
                JSONReturn.ReturnMsg = ex.Message;
                JSONReturn.RequestGroup = pJSONContent.RequestGroup;
                JSONReturn.Content = ReturnAsyncError(ex);
            }
            return JSONReturn;
        }

        protected string GetResourceValue(string pResourceKey)
        {
            // Looks the key up in the page's local resources and returns the text. For example, a
            // key that exists returns its localized text, while "Some text" with no resource
            // behind it returns "Some text" unchanged.
            string rReturn;

            try
            {
                // A missing resource, or a null value, makes ToString throw. The key itself is
                // then returned, so unknown keys are shown as they are.
                rReturn = this.GetLocalResourceObject(pResourceKey).ToString();
            }
            catch
            { rReturn = pResourceKey; }

            // Every path returns a value. The catch never rethrows, so callers such as
            // ReturnAsyncError cannot fail because of a lookup.
            return rReturn;
        }

        /// <summary>
        /// Carrega as informações de integração
        /// </summary>
        /// <param name="pJSONContent">Conteúdo do JSON</param>
        protected JSONContent LoadIntegrationsTable(JSONContent pJSONContent)
        {
            // Builds the main integration grid. It turns the filter into criteria, lists the rules
            // for one integration code, and renders a header row plus one row per result row. Rows
            // sharing an LI_ID become one visible main row with hidden detail rows. The reply
            // carries the table HTML, an item dictionary keyed by row number, and the localized
            // action titles.
            JavaScriptSerializer JSonSerializer = new JavaScriptSerializer();
            JSONContent JSONReturn = new JSONContent();
            IntegrationFilterJSON IIntegrationListFilter;
            IntegrationMatrixJSON IIntegrationData = new IntegrationMatrixJSON();
            IntegrationMatrixItemJSON IIntegrationItem;
            DataFieldCollection objFields;
            OperationResult objOperationResult;
            HtmlTable tableJPosition = new HtmlTable();
            // Filled only when the query succeeds. It serves as the source of row action titles
            // and is also returned as TitleEvents.
            Dictionary<string, string> EventsTitle = new Dictionary<string, string>();
            string Json = string.Empty;
            // Set only in the no-data branch, from the part of the request group after 'X'.
            string StatusIntegLinhaGrupo = string.Empty;
            HtmlTableRow table, thead;
            HtmlTableCell box1, Main;
            HtmlInputCheckBox check; HtmlImage img; Label lbl;
            HtmlInputControl Input;
            DropDownList ddl;
            OperationResult objOperationResult2;
            string DecimalSeparator = string.Empty;
            DataTable dTable;
            Dictionary<string, string> dTable2;

            try
            {
                // ReturnId starts as "1" and becomes "0" only after the query succeeds, so any
                // early exception leaves the reply marked as failed.
                JSONReturn.RequestType = pJSONContent.RequestType;
                JSONReturn.ReturnId = "1";
                JSonSerializer.MaxJsonLength = Int32.MaxValue;
                // Content arrives as a loosely typed object graph. Serializing it and reading it
                // back gives a typed IntegrationFilterJSON. Fields missing from the payload stay
                // null in the filter.
                Json = JSonSerializer.Serialize(pJSONContent.Content);
                IIntegrationListFilter = JSonSerializer.Deserialize<IntegrationFilterJSON>(Json);

                // Criteria are added in this order. Each one is added only when the client filled
                // it in, using the rules shown on each line.
                objFields = new DataFieldCollection();
                // "-1" from a list means "no filter", and empty text boxes are skipped. Only
                // filled criteria reach the query.
                if (!string.IsNullOrEmpty(IIntegrationListFilter.IDOrig) && IIntegrationListFilter.IDOrig != "-1") objFields.Add(LineIntegrationTd._ORIG_ID, IIntegrationListFilter.IDOrig);
                // The origin description is passed exactly as typed. LoadLineMtTable, by contrast,
                // upper-cases a description before its line search.
                if (!string.IsNullOrEmpty(IIntegrationListFilter.DSOrig)) objFields.Add(LineIntegrationTd._ORIG_DESC, IIntegrationListFilter.DSOrig);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.StartIDOrig)) objFields.Add(LineIntegrationTd._ORIG_START_ID, IIntegrationListFilter.StartIDOrig);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.EndIDOrig)) objFields.Add(LineIntegrationTd._ORIG_END_ID, IIntegrationListFilter.EndIDOrig);
                // Here only "-1" is treated as unset. A null or empty value is still added as a
                // filter.
                if (IIntegrationListFilter.TransportProviderIDOrig != "-1") objFields.Add(LineIntegrationTd._ORIG_TP_ID, IIntegrationListFilter.TransportProviderIDOrig);
                // Destination id follows the same rule as the origin id: empty and "-1" both mean
                // no filter.
                if (!string.IsNullOrEmpty(IIntegrationListFilter.IDDest) && IIntegrationListFilter.IDDest != "-1") objFields.Add(LineIntegrationTd._DEST_ID, IIntegrationListFilter.IDDest);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.StartIDDest)) objFields.Add(LineIntegrationTd._DEST_START_ID, IIntegrationListFilter.StartIDDest);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.EndIDDest)) objFields.Add(LineIntegrationTd._DEST_END_ID, IIntegrationListFilter.EndIDDest);
                // Unlike the origin provider, the destination provider is skipped both when it is
                // "-1" and when it is empty.
                if (IIntegrationListFilter.TransportProviderIDDest != "-1" && !string.IsNullOrEmpty(IIntegrationListFilter.TransportProviderIDDest))
                    objFields.Add(LineIntegrationTd._DEST_TP_ID, IIntegrationListFilter.TransportProviderIDDest);
                // Integration type, issuer and application are compared only with "-1". A null or
                // empty value from the payload is still added as a criterion.
                if (IIntegrationListFilter.IntegrationType != "-1") objFields.Add(LineIntegrationTd._LI_INTEG_TYPE, IIntegrationListFilter.IntegrationType);
                // Status is skipped when it is empty or "-1", so the list then covers rules of
                // every status.
                if (!string.IsNullOrEmpty(IIntegrationListFilter.Status) && IIntegrationListFilter.Status != "-1") objFields.Add(LineIntegrationTd._LI_STATUS, IIntegrationListFilter.Status);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.StartValue)) objFields.Add(LineIntegrationTd._START_VALUE, IIntegrationListFilter.StartValue);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.EndValue)) objFields.Add(LineIntegrationTd._END_VALUE, IIntegrationListFilter.EndValue);
                if (IIntegrationListFilter.Issuer != "-1") objFields.Add(LineIntegrationTd._ISS_ID, IIntegrationListFilter.Issuer);
                if (IIntegrationListFilter.Application != "-1") objFields.Add(LineIntegrationTd._APP_ID, IIntegrationListFilter.Application);
                // The date string is handed on as received. Its format is not checked here, so a
                // bad value surfaces as an invalid operation result or an exception from the query
                // layer.
                if (!string.IsNullOrEmpty(IIntegrationListFilter.Date)) objFields.Add(LineIntegrationTd._LID_DATE, IIntegrationListFilter.Date);
                // The integration code is always sent, so the list is limited to the grid's own
                // origin/destination kind.
                objFields.Add(LineIntegrationTd._INTEG_CODE, pJSONContent.RequestGroup);
                // When the result is valid, ReturnObject is expected to be a DataTable. Its
                // columns are read below by table-definition names and by literal names such as
                // LI_DEST_ID, LI_ORIG_DESC, LID_DATE and VALUE.
                objOperationResult = LineIntegration.List(LocalInstance.ConnectionInfo, objFields);

                if (objOperationResult.IsValid)
                {
                    //Criando o thead
                    thead = new HtmlTableRow();
                    // The header row is built before any data row and added to the table first, so
                    // it renders as the table's first row.
                    thead.Attributes.Add("class", "CabecalhoGrid");

                    // The first header cell holds the add-new-line image, which sits above the
                    // expand-image column of the data rows.
                    box1 = new HtmlTableCell("th"); box1.Attributes.Add("class", "img");
                    // Ids carry the request group so that several grids on one page keep distinct
                    // ids.
                    img = new HtmlImage() { ID = "img" + pJSONContent.RequestGroup + "_AddNewLine" };
                    img.Attributes.Add("ClientID", img.ID);
                    img.Attributes.Add("class", "img");
                    img.Attributes.Add("src", "../../../Images/adicionar.png");
                    // Header texts call GetLocalResourceObject directly instead of
                    // GetResourceValue, so a missing resource key makes ToString throw. The whole
                    // reply then becomes an error box from the outer catch.
                    img.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLine_EventNewLine").ToString());
                    img.Attributes.Add("onclick", "AddNewLineFromListOrigin(this)");
                    img.Style.Add("cursor", "pointer");
                    img.Style.Add("width", "18px");
                    img.Style.Add("border", "none");
                    box1.Controls.Add(img); thead.Controls.Add(box1);

                    // The header cells follow the same column order as the cells added to each
                    // data row: code, origin, two directions, two section pairs, type, fare type,
                    // time group, time, date, issuer, application, value, actions. Counting the
                    // two-column cells as two, both give 18 columns, and any new column must be
                    // added in both places.
                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColCod").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColCodTitle").ToString());
                    thead.Controls.Add(box1);


                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColOrigin").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColOriginTitle").ToString());
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColDirOrigin").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColDirOriginTitle").ToString());
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColDirDestiny").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColDirDestinyTitle").ToString());
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    // Each section header spans two body columns, entry and exit. A full-width
                    // label sits on top, with the entry label floated left and the exit label
                    // floated right at 49% each.
                    box1.Attributes.Add("ColSpan", "2");
                    lbl = new Label(); lbl.Text = this.GetLocalResourceObject("dgListOriginLineHeader_ColSecOrigin").ToString();
                    lbl.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColSecOriginTitle").ToString());
                    lbl.Style.Add("width", "100%"); lbl.Style.Add("float", "left"); box1.Controls.Add(lbl);
                    lbl = new Label(); lbl.Text = this.GetLocalResourceObject("dgListOriginLineHeader_ColSecOriginEntry").ToString();
                    lbl.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColSecOriginEntryTitle").ToString());
                    lbl.Style.Add("width", "49%"); lbl.Style.Add("float", "left"); box1.Controls.Add(lbl);
                    lbl = new Label(); lbl.Text = this.GetLocalResourceObject("dgListOriginLineHeader_ColSecOriginExit").ToString();
                    lbl.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColSecOriginExitTitle").ToString());
                    lbl.Style.Add("width", "49%"); lbl.Style.Add("float", "right"); box1.Controls.Add(lbl);
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    // The destination section header repeats the origin layout so it lines up with
                    // the destination entry and exit cells.
                    box1.Attributes.Add("ColSpan", "2");
                    lbl = new Label(); lbl.Text = this.GetLocalResourceObject("dgListOriginLineHeader_ColSecDestiny").ToString();
                    lbl.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColSecDestinyTitle").ToString());
                    lbl.Style.Add("width", "100%"); lbl.Style.Add("float", "left"); box1.Controls.Add(lbl);
                    lbl = new Label(); lbl.Text = this.GetLocalResourceObject("dgListOriginLineHeader_ColSecDestinyEntry").ToString();
                    lbl.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColSecDestinyEntryTitle").ToString());
                    lbl.Style.Add("width", "49%"); lbl.Style.Add("float", "left"); box1.Controls.Add(lbl);
                    lbl = new Label(); lbl.Text = this.GetLocalResourceObject("dgListOriginLineHeader_ColSecDestinyExit").ToString();
                    lbl.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColSecDestinyExitTitle").ToString());
                    lbl.Style.Add("width", "49%"); lbl.Style.Add("float", "right"); box1.Controls.Add(lbl);
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColType").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColTypeTitle").ToString());
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColTypeFare").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColTypeFareTitle").ToString());
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColGroupTI").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColGroupTITitle").ToString());
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColTime").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColTimeTitle").ToString());
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColDate").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColDateTitle").ToString());
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColIssuer").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColIssuerTitle").ToString());
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColApp").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColAppTitle").ToString());
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    box1.InnerHtml = this.GetLocalResourceObject("dgListOriginLineHeader_ColValue").ToString();
                    box1.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLineHeader_ColValueTitle").ToString());
                    thead.Controls.Add(box1);

                    box1 = new HtmlTableCell("th");
                    // The last header cell matches the 9.5% width of the action cell in each row
                    // and holds the select-all check box.
                    box1.Attributes.Add("class", "img");
                    box1.Style.Add("text-align", "left");
                    box1.Style.Add("padding-left", "2px");
                    box1.Style.Add("width", "9.5%");
                    // The select-all box carries GroupType so the client can tick only the boxes
                    // of this grid.
                    check = new HtmlInputCheckBox() { ID = "chb" + pJSONContent.RequestGroup + "_SelectAllRecords" };
                    check.Attributes.Add("ClientID", check.ID);
                    check.Attributes.Add("name", check.ID);
                    check.Attributes.Add("GroupType", pJSONContent.RequestGroup);
                    check.Attributes.Add("Title", this.GetLocalResourceObject("dgListOriginLine_EventConfirmAllLine").ToString());
                    check.Attributes.Add("onclick", "CheckUncheckAllLines(this)");
                    check.Style.Add("width", "14px"); check.Style.Add("margin-right", "55px");
                    check.Style.Add("border", "none");
                    box1.Controls.Add(check);
                    thead.Controls.Add(box1);

                    // The table is still empty before this, so the header row becomes its first
                    // row.
                    tableJPosition.Controls.Add(thead);

                    // These titles are also returned to the client as TitleEvents, so scripts can
                    // reuse the same localized texts when they build rows.
                    EventsTitle.Add("dgListOriginLine_EventNewLineDt", this.GetLocalResourceObject("dgListOriginLine_EventNewLineDt").ToString());
                    EventsTitle.Add("dgListOriginLine_EventEditLine", this.GetLocalResourceObject("dgListOriginLine_EventEditLine").ToString());
                    EventsTitle.Add("dgListOriginLine_EventDeleteLine", this.GetLocalResourceObject("dgListOriginLine_EventDeleteLine").ToString());
                    EventsTitle.Add("dgListOriginLine_EventConfirmLine", this.GetLocalResourceObject("dgListOriginLine_EventConfirmLine").ToString());
                    EventsTitle.Add("dgListOriginLine_EventExpandLineDt", this.GetLocalResourceObject("dgListOriginLine_EventExpandLineDt").ToString());
                    EventsTitle.Add("dgListOriginLine_EventRetractLineDt", this.GetLocalResourceObject("dgListOriginLine_EventRetractLineDt").ToString());
                    EventsTitle.Add("dgListOriginLine_EventInactiveLine", this.GetLocalResourceObject("dgListOriginLine_EventInactiveLine").ToString());
                    EventsTitle.Add("dgListOriginLine_EventActiveLine", this.GetLocalResourceObject("dgListOriginLine_EventActiveLine").ToString());
                    // This text replaces section values that are empty or "0" in main rows.
                    // Because the same text goes into the item, the client receives the label, not
                    // "0".
                    EventsTitle.Add("dgListOriginLine_EventSectionAll", this.GetLocalResourceObject("dgListOriginLine_EventSectionAll").ToString());

                    // The setting read here is not used by the grid, and the read falls back to
                    // "0" when it fails.
                    objOperationResult2 = Select.SystemParameter("VTWEB", "ENABLE_SECTION_INTEG", LocalInstance.ConnectionInfo);
                    if (objOperationResult2.IsValid)
                        DecimalSeparator = objOperationResult2.ReturnObject.ToString();
                    else
                        DecimalSeparator = "0";

                    // Detail columns such as LIDAPP_ID, LITG_ID and LID_STATUS are read from the
                    // same rows. The list is expected to return one row per detail, joined with
                    // its integration.
                    dTable = (DataTable)objOperationResult.ReturnObject;

                    //Criando o tbody
                    decimal Id = 0; bool IsPar = true;
                    int SeqCount = 1, MainSeqCount = 1;
                    // The table id joins the request group, for example "dgLIXGL_ListOriginLine",
                    // so each integration code renders its own grid id.
                    tableJPosition.ID = "dg" + pJSONContent.RequestGroup + "_ListOriginLine";
                    tableJPosition.CellSpacing = 0;
                    tableJPosition.Border = 1;
                    tableJPosition.Attributes.Add("ClientID", tableJPosition.ID);
                    // The same GroupType value is set on the select-all box and on every row check
                    // box, so client scripts can limit their work to one grid.
                    tableJPosition.Attributes.Add("GroupType", pJSONContent.RequestGroup);
                    tableJPosition.Attributes.Add("class", "grid");
                    tableJPosition.Attributes.Add("style", "background-color:White;border-color:White;border-width:2px;border-style:Ridge;");
                    tableJPosition.Attributes.Add("rules", "All");

                    // This sort order is what makes the main/detail grouping work. Within one
                    // LI_ID, the newest LID_DATE comes first, so the main row shows the most
                    // recent date. Rows with equal dates are then ordered by issuer and
                    // application.
                    DataRow[] drRows = dTable.Select(string.Empty, "LI_ID ASC, LID_DATE DESC, ISS_ID ASC, APP_ID ASC");
                    // This culture is used only for currency formatting of values. Percentages use
                    // the thread's current culture.
                    CultureInfo culture = new CultureInfo("pt-Br");
                    foreach (DataRow dr in drRows)
                    {
                        // Each result row produces exactly one item. Every item starts in list
                        // mode, because it was read from storage rather than created or changed on
                        // the client.
                        IIntegrationItem = new IntegrationMatrixItemJSON();
                        IIntegrationItem.EditStatus = (int)EditMode.List;

                        table = new HtmlTableRow();
                        // The stripe class changes after every rendered row, main or detail, so
                        // the pattern follows row order in the table.
                        table.Attributes.Add("class", IsPar ? "GridLinha" : "GridLinhaAlternada");
                        // EditStatus "1" marks a row as shown from storage and not yet edited on
                        // the client.
                        table.Attributes.Add("EditStatus", "1");
                        // SeqID matches the item dictionary key built for this row, so the client
                        // can find the item for a row through this attribute.
                        table.Attributes.Add("SeqID", SeqCount.ToString());
                        // The row keeps its keys, so the client can locate the stored integration
                        // and detail when the row is saved.
                        table.Attributes.Add("LI_DEST_ID", dr["LI_DEST_ID"].ToString());
                        table.Attributes.Add("LI_ID", dr[LineIntegrationTd._LI_ID.Name].ToString());
                        table.Attributes.Add("LIDAPP_ID", dr[LineIntegrationDtXAppsTd._LIDAPP_ID.Name].ToString());

                        // Rows are sorted by LI_ID, so all rows of one integration sit next to
                        // each other. The first row of each LI_ID becomes the visible main row
                        // with the editable cells. The rows after it with the same LI_ID are
                        // hidden detail rows tied to it through ParentID. Id starts at 0, so the
                        // first row is always treated as a main row unless its LI_ID is 0.
                        if (Extensions.DBToDecimal(dr[LineIntegrationTd._LI_ID.Name]) != Id)
                        {
                            // The expand image stores this row's SeqCount as ParentID.
                            // MainSeqCount is set to the same number at the end of this branch, so
                            // every detail row that follows carries a matching ParentID.
                            Main = new HtmlTableCell();
                            Main.Attributes.Add("class", "img");
                            Main.Attributes.Add("style", "width:2.8%;");
                            img = new HtmlImage();
                            img.Attributes.Add("class", "img");
                            // The numeric value of Function.Expand tells the shared client handler
                            // which action the image performs. The same handler can then toggle
                            // between expanding and retracting.
                            img.Attributes.Add("FunctionType", ((int)Function.Expand).ToString());
                            img.Attributes.Add("ParentID", SeqCount.ToString());
                            img.Attributes.Add("style", "cursor:pointer;border:0px;width:10px;");
                            img.Attributes.Add("onclick", "ExpandRetractFromList(this)");
                            img.Attributes.Add("Title", EventsTitle["dgListOriginLine_EventExpandLineDt"].ToString());
                            img.Src = "../../../Images/add_correction_16x16.gif";
                            Main.Controls.Add(img);
                            table.Cells.Add(Main);

                            Main = new HtmlTableCell();
                            Main.Align = "center";
                            Main.Attributes.Add("style", "width:3.9%;");
                            // LI_ID is shown as plain text, not as an input, so it stays read-only
                            // even when the row is switched to editing.
                            Main.InnerText = dr[LineIntegrationTd._LI_ID.Name].ToString();
                            Main.Attributes.Add("Title", dr[LineIntegrationTd._LI_ID.Name].ToString());
                            table.Cells.Add(Main);
                            IIntegrationItem.LI_ID = dr[LineIntegrationTd._LI_ID.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:10.5%;");
                            // The input shows the origin description while valueid keeps the
                            // origin id. Like every input in the row, it starts disabled until the
                            // client turns on editing.
                            Input = new HtmlInputText();
                            Input.Attributes.Add("disabled", "disabled");
                            Input.Attributes.Add("class", "ListOrigin_ColOrigin");
                            Input.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColOrigin_" + SeqCount);
                            Input.ID = "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColOrigin_" + SeqCount;
                            Input.Value = dr["LI_ORIG_DESC"].ToString();
                            Input.Attributes.Add("valueid", dr["LI_ORIG_ID"].ToString());
                            Input.Attributes.Add("Title", dr["LI_ORIG_DESC"].ToString());
                            Main.Controls.Add(Input);
                            table.Cells.Add(Main);
                            IIntegrationItem.LI_ORIG_ID = dr["LI_ORIG_ID"].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:7.8%;");
                            ddl = new DropDownList();
                            ddl.ID = "ddl" + pJSONContent.RequestGroup + "_ListOrigin_ColDirOrigin_" + SeqCount;
                            ddl.Attributes.Add("ClientID", ddl.ID);
                            ddl.Attributes.Add("disabled", "disabled");
                            // The tooltip is read straight from the directions dictionary. A
                            // direction missing from it throws, and the reply becomes an error
                            // box.
                            ddl.Attributes.Add("Title", DataSourceDDLDirections[dr[LineIntegrationTd._LI_ORIG_DIR.Name].ToString()]);
                            ddl.DataTextField = "Value";
                            ddl.DataValueField = "Key";
                            ddl.DataSource = DataSourceDDLDirections;
                            ddl.DataBind();
                            // SelectedValue is set after DataBind, so the stored value must match
                            // one of the bound keys. A value that is not found throws
                            // ArgumentOutOfRangeException and ends in the outer catch.
                            ddl.SelectedValue = dr[LineIntegrationTd._LI_ORIG_DIR.Name].ToString();
                            Main.Controls.Add(ddl);
                            table.Cells.Add(Main);
                            IIntegrationItem.LI_ORIG_DIR = dr[LineIntegrationTd._LI_ORIG_DIR.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:7.8%;");
                            ddl = new DropDownList();
                            ddl.ID = "ddl" + pJSONContent.RequestGroup + "_ListOrigin_ColDirDestiny_" + SeqCount;
                            ddl.Attributes.Add("ClientID", ddl.ID);
                            ddl.Attributes.Add("disabled", "disabled");
                            // The destination direction uses the same dictionary and the same
                            // rules as the origin direction.
                            ddl.Attributes.Add("Title", DataSourceDDLDirections[dr[LineIntegrationTd._LI_DEST_DIR.Name].ToString()]);
                            ddl.DataTextField = "Value";
                            ddl.DataValueField = "Key";
                            ddl.DataSource = DataSourceDDLDirections;
                            ddl.DataBind();
                            ddl.SelectedValue = dr[LineIntegrationTd._LI_DEST_DIR.Name].ToString();
                            Main.Controls.Add(ddl);
                            table.Cells.Add(Main);
                            IIntegrationItem.LI_DEST_DIR = dr[LineIntegrationTd._LI_DEST_DIR.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:4.8%;");
                            Input = new HtmlInputText();
                            Input.Attributes.Add("disabled", "disabled");
                            // The two-character limit applies when the client enables the field,
                            // and the same limit is set on all four section inputs.
                            Input.Attributes.Add("maxlength", "2");
                            Input.Attributes.Add("class", "ListOrigin_ColSecOrig");
                            Input.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColSecOrig_" + SeqCount);
                            Input.ID = "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColSecOrig_" + SeqCount;

                            // A section that is empty or "0" is shown with the localized "all
                            // sections" label instead of the number. The tooltip still shows the
                            // raw stored value.
                            if (string.IsNullOrEmpty(dr[LineIntegrationTd._LI_ORIG_SECTION.Name].ToString()) || dr[LineIntegrationTd._LI_ORIG_SECTION.Name].ToString() == "0")
                            {
                                Input.Value = EventsTitle["dgListOriginLine_EventSectionAll"];
                                IIntegrationItem.LI_ORIG_SECTION = EventsTitle["dgListOriginLine_EventSectionAll"];
                            }
                            else
                            {
                                Input.Value = dr[LineIntegrationTd._LI_ORIG_SECTION.Name].ToString();
                                IIntegrationItem.LI_ORIG_SECTION = dr[LineIntegrationTd._LI_ORIG_SECTION.Name].ToString();
                            }
                            Input.Attributes.Add("Title", dr[LineIntegrationTd._LI_ORIG_SECTION.Name].ToString());
                            Main.Controls.Add(Input);
                            table.Cells.Add(Main);

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:4.8%;");
                            Input = new HtmlInputText();
                            Input.Attributes.Add("disabled", "disabled");
                            Input.Attributes.Add("maxlength", "2");
                            Input.Attributes.Add("class", "ListOrigin_ColSecOrigExit");
                            Input.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColSecOrigExit_" + SeqCount);
                            Input.ID = "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColSecOrigExit_" + SeqCount;

                            // Same rule as the origin entry section: an empty value or "0" means
                            // all sections.
                            if (string.IsNullOrEmpty(dr[LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString()) || dr[LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString() == "0")
                            {
                                Input.Value = EventsTitle["dgListOriginLine_EventSectionAll"];
                                IIntegrationItem.LI_ORIG_SECTIONEXIT = EventsTitle["dgListOriginLine_EventSectionAll"];
                            }
                            else
                            {
                                Input.Value = dr[LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString();
                                IIntegrationItem.LI_ORIG_SECTIONEXIT = dr[LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString();
                            }
                            Input.Attributes.Add("Title", dr[LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString());
                            Main.Controls.Add(Input);
                            table.Cells.Add(Main);

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:4.8%;");
                            Input = new HtmlInputText();
                            Input.Attributes.Add("disabled", "disabled");
                            Input.Attributes.Add("maxlength", "2");
                            Input.Attributes.Add("class", "ListOrigin_ColSecDest");
                            Input.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColSecDest_" + SeqCount);
                            Input.ID = "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColSecDest_" + SeqCount;

                            // Same rule for the destination entry section.
                            if (string.IsNullOrEmpty(dr[LineIntegrationTd._LI_DEST_SECTION.Name].ToString()) || dr[LineIntegrationTd._LI_DEST_SECTION.Name].ToString() == "0")
                            {
                                Input.Value = EventsTitle["dgListOriginLine_EventSectionAll"];
                                IIntegrationItem.LI_DEST_SECTION = EventsTitle["dgListOriginLine_EventSectionAll"];
                            }
                            else
                            {
                                Input.Value = dr[LineIntegrationTd._LI_DEST_SECTION.Name].ToString();
                                IIntegrationItem.LI_DEST_SECTION = dr[LineIntegrationTd._LI_DEST_SECTION.Name].ToString();
                            }
                            Input.Attributes.Add("Title", dr[LineIntegrationTd._LI_DEST_SECTION.Name].ToString());
                            Main.Controls.Add(Input);
                            table.Cells.Add(Main);

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:4.8%;");
                            Input = new HtmlInputText();
                            Input.Attributes.Add("disabled", "disabled");
                            Input.Attributes.Add("maxlength", "2");
                            Input.Attributes.Add("class", "ListOrigin_ColSecDestExit");
                            Input.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColSecDestExit_" + SeqCount);
                            Input.ID = "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColSecDestExit_" + SeqCount;

                            // Same rule for the destination exit section.
                            if (string.IsNullOrEmpty(dr[LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString()) || dr[LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString() == "0")
                            {
                                Input.Value = EventsTitle["dgListOriginLine_EventSectionAll"];
                                IIntegrationItem.LI_DEST_SECTIONEXIT = EventsTitle["dgListOriginLine_EventSectionAll"];
                            }
                            else
                            {
                                Input.Value = dr[LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString();
                                IIntegrationItem.LI_DEST_SECTIONEXIT = dr[LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString();
                            }
                            Input.Attributes.Add("Title", dr[LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString());
                            Main.Controls.Add(Input);
                            table.Cells.Add(Main);

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:4.7%;");
                            ddl = new DropDownList();
                            ddl.ID = "ddl" + pJSONContent.RequestGroup + "_ListOrigin_ColType_" + SeqCount;
                            ddl.Attributes.Add("ClientID", ddl.ID);
                            ddl.Attributes.Add("disabled", "disabled");
                            // A type missing from the dictionary throws here, before the list is
                            // bound.
                            ddl.Attributes.Add("Title", DataSourceDDLIntegTypes[dr[LineIntegrationTd._LI_INTEG_TYPE.Name].ToString()]);
                            // This is the only list in the row with a change handler other than
                            // the issuer list. Changing the type on the client runs
                            // OnIntegrationTypeChanged.
                            ddl.Attributes.Add("onchange", "OnIntegrationTypeChanged(this);");
                            ddl.DataTextField = "Value";
                            ddl.DataValueField = "Key";
                            ddl.DataSource = DataSourceDDLIntegTypes;
                            ddl.DataBind();
                            ddl.SelectedValue = dr[LineIntegrationTd._LI_INTEG_TYPE.Name].ToString();
                            Main.Controls.Add(ddl);
                            table.Cells.Add(Main);
                            IIntegrationItem.LI_INTEG_TYPE = dr[LineIntegrationTd._LI_INTEG_TYPE.Name].ToString();

                            Main = new HtmlTableCell();
                            // dTable2 is reused: it first holds the fare-type dictionary and then
                            // the time-group dictionary. Either can be null when session lacks it.
                            dTable2 = DataSourceDDLIntegTypeFare;
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:8%;");
                            ddl = new DropDownList();
                            ddl.ID = "ddl" + pJSONContent.RequestGroup + "_ListOrigin_ColTypeFare_" + SeqCount;
                            ddl.Attributes.Add("ClientID", ddl.ID);
                            ddl.Attributes.Add("disabled", "disabled");
                            // When the fare-type dictionary is missing, the tooltip is skipped and
                            // the list is bound to null.
                            if (dTable2 != null)
                            {
                                // When the row has no fare type, the tooltip falls back to the
                                // entry with key "0". Any key missing from the session dictionary
                                // throws KeyNotFoundException, which the outer catch turns into an
                                // error reply.
                                if (!string.IsNullOrEmpty(dr[LineIntegrationTd._LIVT_ID.Name].ToString())) ddl.Attributes.Add("Title", dTable2[dr[LineIntegrationTd._LIVT_ID.Name].ToString()]);
                                else ddl.Attributes.Add("Title", dTable2["0"]);
                            }
                            ddl.DataTextField = "Value";
                            ddl.DataValueField = "Key";
                            ddl.DataSource = dTable2;
                            ddl.DataBind();
                            ddl.SelectedValue = dr[LineIntegrationTd._LIVT_ID.Name].ToString();
                            Main.Controls.Add(ddl);
                            table.Cells.Add(Main);
                            // The item keeps the raw fare-type id, while the value cell further on
                            // uses it to choose between percentage and currency display.
                            IIntegrationItem.LIVT_ID = dr[LineIntegrationTd._LIVT_ID.Name].ToString();

                            Main = new HtmlTableCell();
                            // Time groups come from the detail side of the joined row (LITG_ID).
                            // Main and detail rows both show them.
                            dTable2 = DataSourceDDLTimeGroups;
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:8%;");
                            ddl = new DropDownList();
                            ddl.ID = "ddl" + pJSONContent.RequestGroup + "_ListOrigin_ColGroupTI_" + SeqCount;
                            ddl.Attributes.Add("ClientID", ddl.ID);
                            ddl.Attributes.Add("disabled", "disabled");
                            if (dTable2 != null)
                            {
                                // When the row has no time group, the tooltip falls back to the
                                // entry with key "-1".
                                if (!string.IsNullOrEmpty(dr[LineIntegrationDtTd._LITG_ID.Name].ToString())) ddl.Attributes.Add("Title", dTable2[dr[LineIntegrationDtTd._LITG_ID.Name].ToString()]);
                                else ddl.Attributes.Add("Title", dTable2["-1"]);
                            }
                            ddl.DataTextField = "Value";
                            ddl.DataValueField = "Key";
                            ddl.DataSource = dTable2;
                            ddl.DataBind();
                            ddl.SelectedValue = dr[LineIntegrationDtTd._LITG_ID.Name].ToString();
                            Main.Controls.Add(ddl);
                            table.Cells.Add(Main);
                            // An empty LITG_ID is kept as empty in the item. Only the tooltip uses
                            // the "-1" fallback.
                            IIntegrationItem.LITG_ID = dr[LineIntegrationDtTd._LITG_ID.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:5.2%;");
                            Input = new HtmlInputText();
                            Input.Attributes.Add("disabled", "disabled");
                            Input.Attributes.Add("class", "ListOrigin_ColTime");
                            Input.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColTime_" + SeqCount);
                            Input.ID = "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColTime_" + SeqCount;
                            // Time is shown exactly as stored, with no formatting.
                            Input.Value = dr[LineIntegrationTd._LI_INTEG_TIME.Name].ToString();
                            Input.Attributes.Add("Title", dr[LineIntegrationTd._LI_INTEG_TIME.Name].ToString());
                            Main.Controls.Add(Input);
                            table.Cells.Add(Main);
                            IIntegrationItem.LI_INTEG_TIME = dr[LineIntegrationTd._LI_INTEG_TIME.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:9.2%;");
                            Input = new HtmlInputText();
                            Input.Attributes.Add("disabled", "disabled");
                            Input.Attributes.Add("class", "ListOrigin_ColDate");
                            Input.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColDate_" + SeqCount);
                            Input.ID = "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColDate_" + SeqCount;
                            // The date is converted and formatted with the configured output
                            // pattern. The same string is used for the tooltip, the value and the
                            // item, so all three always agree.
                            Input.Attributes.Add("Title", Extensions.DBToDateTime(dr["LID_DATE"]).ToString(LocalInstance.ValidatedSettings.DateOutPut));
                            Input.Value = Extensions.DBToDateTime(dr["LID_DATE"]).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                            Main.Controls.Add(Input);
                            table.Cells.Add(Main);
                            IIntegrationItem.LID_DATE = Extensions.DBToDateTime(dr["LID_DATE"]).ToString(LocalInstance.ValidatedSettings.DateOutPut);

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:7%;");
                            ddl = new DropDownList();
                            ddl.ID = "ddl" + pJSONContent.RequestGroup + "_ListOrigin_ColIssuer_" + SeqCount;
                            ddl.Attributes.Add("ClientID", ddl.ID);
                            ddl.Attributes.Add("disabled", "disabled");
                            // The issuer tooltip is read directly from the dictionary, so every
                            // issuer id in the results must be a key.
                            ddl.Attributes.Add("Title", DataSourceDDLIssuers[dr[IssuerTd._ISS_ID.Name].ToString()]);
                            // RequestGroup is JavaScript-encoded because it is placed inside a
                            // quoted script string and a jQuery selector. After a new issuer is
                            // chosen, the "-1" option is removed from the matching application
                            // list.
                            ddl.Attributes.Add("onchange", "FilterApplications(jQuery(this).val(), '" + "ddl" + System.Web.HttpUtility.JavaScriptStringEncode(pJSONContent.RequestGroup) + "_ListOrigin_ColApplication_" + SeqCount + "');" +
                                                           "jQuery('[ClientId=ddl" + System.Web.HttpUtility.JavaScriptStringEncode(pJSONContent.RequestGroup) + "_ListOrigin_ColApplication_" + SeqCount + "]').find('[value=-1]').remove();");
                            ddl.DataTextField = "Value";
                            ddl.DataValueField = "Key";
                            ddl.DataSource = DataSourceDDLIssuers;
                            ddl.DataBind();
                            ddl.SelectedValue = dr[IssuerTd._ISS_ID.Name].ToString();
                            Main.Controls.Add(ddl);
                            table.Cells.Add(Main);
                            // The issuer is stored as APP_ISS_ID in the item, which is the field
                            // the client pairs with APP_ID.
                            IIntegrationItem.APP_ISS_ID = dr[IssuerTd._ISS_ID.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:6.5%;");
                            ddl = new DropDownList();
                            ddl.ID = "ddl" + pJSONContent.RequestGroup + "_ListOrigin_ColApplication_" + SeqCount;
                            ddl.Attributes.Add("ClientID", ddl.ID);
                            ddl.Attributes.Add("disabled", "disabled");
                            // The application list is a ListItemCollection, not a dictionary, so
                            // it binds to the ListItem properties Text and Value instead of Key
                            // and Value.
                            ddl.DataTextField = "Text";
                            ddl.DataValueField = "Value";
                            // The application list is filtered to the row's issuer, so only that
                            // issuer's applications can be chosen.
                            ddl.DataSource = GetDataSourceDDLApplications(dr[IssuerTd._ISS_ID.Name].ToString());
                            ddl.DataBind();
                            ddl.SelectedValue = dr[ApplicationTd._APP_ID.Name].ToString();
                            // An application of "-1" gets no tooltip. Any other value must exist
                            // in the issuer's application list, otherwise SelectedValue throws
                            // first.
                            if (dr[ApplicationTd._APP_ID.Name].ToString() != "-1") ddl.Attributes.Add("Title", ddl.SelectedItem.Text);
                            Main.Controls.Add(ddl);
                            table.Cells.Add(Main);
                            IIntegrationItem.APP_ID = dr[ApplicationTd._APP_ID.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:5.5%;");
                            Input = new HtmlInputText();
                            Input.Attributes.Add("disabled", "disabled");
                            Input.Attributes.Add("class", "ListOrigin_ColValue");
                            Input.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColValue_" + SeqCount);
                            Input.ID = "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColValue_" + SeqCount;
                            // Fare type "3" is displayed as a percentage, for example 12.5 becomes
                            // "12.5 %", using the thread's current culture. Every other type is
                            // shown as pt-BR currency, for example 12.5 becomes "R$ 12,50". The
                            // same string goes into the item, so the client receives formatted
                            // text, not a number.
                            if (dr[LineIntegrationTd._LIVT_ID.Name].ToString() == "3")
                            {
                                // Fare type is tested by its id string, so only an exact "3"
                                // selects the percentage form.
                                Input.Value = String.Format("{0} {1}", Extensions.DBToDecimal(dr["VALUE"]), "%");
                                Input.Attributes.Add("Title", String.Format("{0} {1}", Extensions.DBToDecimal(dr["VALUE"]), "%"));
                                IIntegrationItem.LI_INTEG_VALUE = String.Format("{0} {1}", Extensions.DBToDecimal(dr["VALUE"]), "%");
                            }
                            else
                            {
                                Input.Value = String.Format(culture, "{0:c}", Extensions.DBToDecimal(dr["VALUE"]));
                                Input.Attributes.Add("Title", String.Format(culture, "{0:c}", Extensions.DBToDecimal(dr["VALUE"])));
                                IIntegrationItem.LI_INTEG_VALUE = String.Format(culture, "{0:c}", Extensions.DBToDecimal(dr["VALUE"]));
                            }

                            Main.Controls.Add(Input);
                            table.Cells.Add(Main);

                            Main = new HtmlTableCell();
                            // The action cell holds, in order, the confirm check box, the edit
                            // image, the inactivate or reactivate image, and the add-detail image.
                            // Detail rows get the same cell without the add-detail image.
                            Main.Attributes.Add("style", "text-align: left; padding-left: 2px;width:9.5%;");
                            Main.Attributes.Add("class", "img");
                            Input = new HtmlInputCheckBox();
                            // The check box has no id. The client handler receives the element
                            // itself and works from its position in the row.
                            Input.Attributes.Add("onclick", "SaveLineMatrix(this)");
                            Input.Attributes.Add("style", "width:14px");
                            Input.Attributes.Add("Title", EventsTitle["dgListOriginLine_EventConfirmLine"].ToString());
                            Input.Style.Add("border", "none");
                            Input.Attributes.Add("GroupType", pJSONContent.RequestGroup);
                            Main.Controls.Add(Input);
                            img = new HtmlImage();
                            img.Attributes.Add("onclick", "ConfigureLineForEditing(this)");
                            img.Attributes.Add("class", "img");
                            img.Attributes.Add("style", "cursor:pointer;border:0px;width:16px;");
                            img.Attributes.Add("id", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColBtnEditLine_" + SeqCount);
                            img.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColBtnEditLine_" + SeqCount);
                            img.Attributes.Add("Title", EventsTitle["dgListOriginLine_EventEditLine"].ToString());
                            img.Src = "../../../Images/relat_b.gif";
                            Main.Controls.Add(img);
                            img = new HtmlImage();
                            img.Attributes.Add("class", "img");
                            img.Attributes.Add("onclick", "InactiveReactiveLineFromList(this)");
                            img.Attributes.Add("style", "cursor:pointer;border:0px;width:15px;");
                            // An active row gets the Inactive function and the delete icon. Any
                            // other status gets Reactive and the reactivate icon. The detail row
                            // below uses LID_STATUS instead of LI_STATUS.
                            img.Attributes.Add("FunctionType", dr[LineIntegrationTd._LI_STATUS.Name].ToString() == RegStatus.Active.ToString() ? ((int)Function.Inactive).ToString() : ((int)Function.Reactive).ToString());
                            img.Attributes.Add("Title", EventsTitle["dgListOriginLine_EventInactiveLine"].ToString());
                            // The icon follows the same status test as FunctionType, so the
                            // function and the picture always agree.
                            img.Src = dr[LineIntegrationTd._LI_STATUS.Name].ToString() == RegStatus.Active.ToString() ? "../../../Images/icon-delete.gif" : "../../../Images/icon-reativar-2.gif";
                            Main.Controls.Add(img);
                            img = new HtmlImage();
                            img.Attributes.Add("class", "img");
                            img.Attributes.Add("style", "cursor:pointer;border:0px;width:15px;");
                            img.Attributes.Add("onclick", "AddNewDetailFromListOrigin(this)");
                            // The add-detail button id ends in this main row's SeqCount, so each
                            // main row has its own button.
                            img.Attributes.Add("id", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColBtnAddNewDetail_" + SeqCount);
                            img.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColBtnAddNewDetail_" + SeqCount);
                            img.Attributes.Add("Title", EventsTitle["dgListOriginLine_EventNewLineDt"].ToString());
                            img.Src = "../../../Images/adicionar.png";
                            Main.Controls.Add(img);
                            table.Cells.Add(Main);

                            // These fields go only into the item, not into visible cells. The
                            // client still receives the origin and destination types, the status
                            // and the destination id for each row.
                            IIntegrationItem.LI_DEST_TYPE = dr[LineIntegrationTd._LI_DEST_TYPE.Name].ToString();
                            IIntegrationItem.LI_ORIG_TYPE = dr[LineIntegrationTd._LI_ORIG_TYPE.Name].ToString();
                            IIntegrationItem.LI_STATUS = dr[LineIntegrationTd._LI_STATUS.Name].ToString();
                            IIntegrationItem.LI_DEST_ID = dr["LI_DEST_ID"].ToString();


                            // Keys are "1", "2", ..., in the same order as the rows. Key N
                            // therefore matches the row whose SeqID is N, and the client relies on
                            // that to pair rows with items.
                            IIntegrationData.IntegrationItems.Add((IIntegrationData.IntegrationItems.Count + 1).ToString(), IIntegrationItem);

                            // Remembers the SeqID of this main row. The detail rows that follow
                            // use it as their ParentID.
                            MainSeqCount = SeqCount;
                        }
                        else
                        {
                            // Detail rows start hidden. The expand image on the main row shows
                            // them by matching ParentID against its SeqID.
                            table.Attributes.Add("ParentID", MainSeqCount.ToString());
                            // The first two cells of a detail row stay empty: there is no expand
                            // image and no LI_ID text, so the visible grouping rests on the main
                            // row above.
                            Main = new HtmlTableCell();
                            Main.Attributes.Add("class", "img");
                            Main.Attributes.Add("style", "width:2.8%;");
                            // Hiding is set on the row itself, so the whole detail row stays out
                            // of view until the expand handler shows it.
                            table.Style.Add("display", "none");
                            table.Cells.Add(Main);

                            Main = new HtmlTableCell();
                            Main.Align = "center";
                            Main.Attributes.Add("style", "width:3.9%;");
                            table.Cells.Add(Main);
                            // The detail item still carries the parent's LI_ID, so a save can tell
                            // which integration the detail belongs to.
                            IIntegrationItem.LI_ID = dr[LineIntegrationTd._LI_ID.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:10.5%;");
                            table.Cells.Add(Main);
                            IIntegrationItem.LI_ORIG_ID = dr["LI_ORIG_ID"].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:7.8%;");
                            table.Cells.Add(Main);
                            // Origin, directions, integration type and fare type are copied into
                            // detail items from the joined integration columns, though the cells
                            // stay empty.
                            IIntegrationItem.LI_ORIG_DIR = dr[LineIntegrationTd._LI_ORIG_DIR.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:7.8%;");
                            table.Cells.Add(Main);
                            IIntegrationItem.LI_DEST_DIR = dr[LineIntegrationTd._LI_DEST_DIR.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            // Empty placeholder cells keep the detail row aligned with the main
                            // row's columns. Only the time group, time, date, issuer, application,
                            // value and actions are rendered per detail.
                            Main.Attributes.Add("style", "width:4.8%;");
                            table.Cells.Add(Main);

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:4.8%;");
                            table.Cells.Add(Main);
                            // Detail items take their sections from the LID_ columns of the detail
                            // record, not from the LI_ columns of the integration.
                            IIntegrationItem.LI_ORIG_SECTION = dr[LineIntegrationDtTd._LID_ORIG_SECTION.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:4.8%;");
                            table.Cells.Add(Main);

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:4.8%;");
                            table.Cells.Add(Main);
                            // Only the entry sections are copied into detail items, from the LID_
                            // columns. No exit sections are set for details, and no "all sections"
                            // label is applied, so a "0" stays "0".
                            IIntegrationItem.LI_DEST_SECTION = dr[LineIntegrationDtTd._LID_DEST_SECTION.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:4.7%;");
                            table.Cells.Add(Main);
                            IIntegrationItem.LI_INTEG_TYPE = dr[LineIntegrationTd._LI_INTEG_TYPE.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:8%;");
                            table.Cells.Add(Main);
                            IIntegrationItem.LIVT_ID = dr[LineIntegrationTd._LIVT_ID.Name].ToString();

                            Main = new HtmlTableCell();
                            // Time group, time, date, issuer, application and value are rendered
                            // in full for each detail, because these belong to the detail record.
                            dTable2 = DataSourceDDLTimeGroups;
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:8%;");
                            ddl = new DropDownList();
                            // Control ids end in this detail row's own SeqCount. They never clash
                            // with the main row's ids, which use a different number.
                            ddl.ID = "ddl" + pJSONContent.RequestGroup + "_ListOrigin_ColGroupTI_" + SeqCount;
                            ddl.Attributes.Add("ClientID", ddl.ID);
                            ddl.Attributes.Add("disabled", "disabled");
                            if (dTable2 != null)
                            {
                                if (!string.IsNullOrEmpty(dr[LineIntegrationDtTd._LITG_ID.Name].ToString())) ddl.Attributes.Add("Title", dTable2[dr[LineIntegrationDtTd._LITG_ID.Name].ToString()]);
                                else ddl.Attributes.Add("Title", dTable2["-1"]);
                            }
                            ddl.DataTextField = "Value";
                            ddl.DataValueField = "Key";
                            ddl.DataSource = dTable2;
                            ddl.DataBind();
                            ddl.SelectedValue = dr[LineIntegrationDtTd._LITG_ID.Name].ToString();
                            Main.Controls.Add(ddl);
                            table.Cells.Add(Main);
                            IIntegrationItem.LITG_ID = dr[LineIntegrationDtTd._LITG_ID.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:5.2%;");
                            Input = new HtmlInputText();
                            Input.Attributes.Add("disabled", "disabled");
                            Input.Attributes.Add("class", "ListOrigin_ColTime");
                            Input.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColTime_" + SeqCount);
                            // Time is read from the integration column, so a detail row shows the
                            // same time as its main row.
                            Input.ID = "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColTime_" + SeqCount;
                            Input.Value = dr[LineIntegrationTd._LI_INTEG_TIME.Name].ToString();
                            Input.Attributes.Add("Title", dr[LineIntegrationTd._LI_INTEG_TIME.Name].ToString());
                            Main.Controls.Add(Input);
                            table.Cells.Add(Main);
                            IIntegrationItem.LI_INTEG_TIME = dr[LineIntegrationTd._LI_INTEG_TIME.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:9.2%;");
                            Input = new HtmlInputText();
                            Input.Attributes.Add("disabled", "disabled");
                            Input.Attributes.Add("class", "ListOrigin_ColDate");
                            Input.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColDate_" + SeqCount);
                            Input.ID = "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColDate_" + SeqCount;
                            Input.Attributes.Add("Title", Extensions.DBToDateTime(dr["LID_DATE"]).ToString(LocalInstance.ValidatedSettings.DateOutPut));
                            Input.Value = Extensions.DBToDateTime(dr["LID_DATE"]).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                            Main.Controls.Add(Input);
                            table.Cells.Add(Main);
                            IIntegrationItem.LID_DATE = Extensions.DBToDateTime(dr["LID_DATE"]).ToString(LocalInstance.ValidatedSettings.DateOutPut);

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:7%;");
                            ddl = new DropDownList();
                            ddl.ID = "ddl" + pJSONContent.RequestGroup + "_ListOrigin_ColIssuer_" + SeqCount;
                            ddl.Attributes.Add("ClientID", ddl.ID);
                            ddl.Attributes.Add("disabled", "disabled");
                            // As in main rows, the issuer must be a key of the issuers dictionary,
                            // or the tooltip lookup throws.
                            ddl.Attributes.Add("Title", DataSourceDDLIssuers[dr[IssuerTd._ISS_ID.Name].ToString()]);
                            // Same handler as on main rows. The id suffix is this detail row's
                            // SeqCount, not its parent's.
                            ddl.Attributes.Add("onchange", "FilterApplications(jQuery(this).val(), '" + "ddl" + System.Web.HttpUtility.JavaScriptStringEncode(pJSONContent.RequestGroup) + "_ListOrigin_ColApplication_" + SeqCount + "');" +
                                                           "jQuery('[ClientId=ddl" + System.Web.HttpUtility.JavaScriptStringEncode(pJSONContent.RequestGroup) + "_ListOrigin_ColApplication_" + SeqCount + "]').find('[value=-1]').remove();");
                            ddl.DataTextField = "Value";
                            ddl.DataValueField = "Key";
                            ddl.DataSource = DataSourceDDLIssuers;
                            ddl.DataBind();
                            ddl.SelectedValue = dr[IssuerTd._ISS_ID.Name].ToString();
                            Main.Controls.Add(ddl);
                            table.Cells.Add(Main);
                            IIntegrationItem.APP_ISS_ID = dr[IssuerTd._ISS_ID.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:6.5%;");
                            ddl = new DropDownList();
                            ddl.ID = "ddl" + pJSONContent.RequestGroup + "_ListOrigin_ColApplication_" + SeqCount;
                            ddl.Attributes.Add("ClientID", ddl.ID);
                            ddl.Attributes.Add("disabled", "disabled");
                            ddl.DataTextField = "Text";
                            ddl.DataValueField = "Value";
                            // The application list is filtered to this detail's own issuer, which
                            // can differ from the issuer of the main row.
                            ddl.DataSource = GetDataSourceDDLApplications(dr[IssuerTd._ISS_ID.Name].ToString());
                            ddl.DataBind();
                            ddl.SelectedValue = dr[ApplicationTd._APP_ID.Name].ToString();
                            // SelectedItem exists here because SelectedValue has just matched an
                            // option. An application of "-1" gets no tooltip.
                            if (dr[ApplicationTd._APP_ID.Name].ToString() != "-1") ddl.Attributes.Add("Title", ddl.SelectedItem.Text);
                            Main.Controls.Add(ddl);
                            table.Cells.Add(Main);
                            IIntegrationItem.APP_ID = dr[ApplicationTd._APP_ID.Name].ToString();

                            Main = new HtmlTableCell();
                            Main.Align = "left";
                            Main.Attributes.Add("style", "width:5.5%;");
                            Input = new HtmlInputText();
                            Input.Attributes.Add("disabled", "disabled");
                            Input.Attributes.Add("class", "ListOrigin_ColValue");
                            Input.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColValue_" + SeqCount);
                            Input.ID = "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColValue_" + SeqCount;
                            // Same display rule as on main rows: fare type "3" is a percentage,
                            // anything else is pt-BR currency.
                            if (dr[LineIntegrationTd._LIVT_ID.Name].ToString() == "3")
                            {
                                // Uses the integration's fare type, so all details of one
                                // integration format their values the same way.
                                Input.Value = String.Format("{0} {1}", Extensions.DBToDecimal(dr["VALUE"]), "%");
                                Input.Attributes.Add("Title", String.Format("{0} {1}", Extensions.DBToDecimal(dr["VALUE"]), "%"));
                                IIntegrationItem.LI_INTEG_VALUE = String.Format("{0} {1}", Extensions.DBToDecimal(dr["VALUE"]), "%");
                            }
                            else
                            {
                                Input.Value = String.Format(culture, "{0:c}", Extensions.DBToDecimal(dr["VALUE"]));
                                Input.Attributes.Add("Title", String.Format(culture, "{0:c}", Extensions.DBToDecimal(dr["VALUE"])));
                                IIntegrationItem.LI_INTEG_VALUE = String.Format(culture, "{0:c}", Extensions.DBToDecimal(dr["VALUE"]));
                            }
                            Main.Controls.Add(Input);
                            table.Cells.Add(Main);

                            Main = new HtmlTableCell();
                            Main.Attributes.Add("style", "text-align: left; padding-left: 2px;width:9.5%;");
                            Main.Attributes.Add("class", "img");
                            // The detail check box calls the same save handler and carries the
                            // same GroupType as main rows.
                            Input = new HtmlInputCheckBox();
                            Input.Attributes.Add("style", "width:14px");
                            Input.Attributes.Add("onclick", "SaveLineMatrix(this)");
                            Input.Attributes.Add("GroupType", pJSONContent.RequestGroup);
                            Input.Attributes.Add("Title", EventsTitle["dgListOriginLine_EventConfirmLine"].ToString());
                            Main.Controls.Add(Input);
                            img = new HtmlImage();
                            img.Attributes.Add("class", "img");
                            img.Attributes.Add("onclick", "ConfigureLineForEditing(this)");
                            img.Attributes.Add("style", "cursor:pointer;border:0px;width:16px;");
                            img.Attributes.Add("id", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColBtnEditLine_" + SeqCount);
                            img.Attributes.Add("ClientId", "txt" + pJSONContent.RequestGroup + "_ListOrigin_ColBtnEditLine_" + SeqCount);
                            img.Attributes.Add("Title", EventsTitle["dgListOriginLine_EventEditLine"].ToString());
                            img.Src = "../../../Images/relat_b.gif";
                            Main.Controls.Add(img);
                            img = new HtmlImage();
                            img.Attributes.Add("class", "img");
                            img.Attributes.Add("onclick", "InactiveReactiveLineFromList(this)");
                            img.Attributes.Add("style", "cursor:pointer;border:0px;width:15px;");
                            // Detail rows toggle on their own LID_STATUS, not on the parent's
                            // LI_STATUS.
                            img.Attributes.Add("FunctionType", dr[LineIntegrationDtTd._LID_STATUS.Name].ToString() == RegStatus.Active.ToString() ? ((int)Function.Inactive).ToString() : ((int)Function.Reactive).ToString());
                            img.Attributes.Add("Title", EventsTitle["dgListOriginLine_EventInactiveLine"].ToString());
                            img.Src = dr[LineIntegrationDtTd._LID_STATUS.Name].ToString() == RegStatus.Active.ToString() ? "../../../Images/icon-delete.gif" : "../../../Images/icon-reativar-2.gif";
                            Main.Controls.Add(img);
                            table.Cells.Add(Main);

                            // Parent-level fields are copied into the detail item so it is
                            // complete on its own when sent back for saving.
                            IIntegrationItem.LI_DEST_TYPE = dr[LineIntegrationTd._LI_DEST_TYPE.Name].ToString();
                            IIntegrationItem.LI_ORIG_TYPE = dr[LineIntegrationTd._LI_ORIG_TYPE.Name].ToString();
                            IIntegrationItem.LI_STATUS = dr[LineIntegrationTd._LI_STATUS.Name].ToString();
                            IIntegrationItem.LI_DEST_ID = dr["LI_DEST_ID"].ToString();
                            // ParentId links this detail item to the SeqID of its main row, for
                            // example "4" for every detail under the fourth rendered row.
                            IIntegrationItem.ParentId = MainSeqCount.ToString();
                            // Keys continue the same numbering used for main rows. Key N therefore
                            // still matches the row with SeqID N, across main and detail rows
                            // alike.
                            IIntegrationData.IntegrationItems.Add((IIntegrationData.IntegrationItems.Count + 1).ToString(), IIntegrationItem);
                        }
                        // Id is updated after each row, so the next row with the same LI_ID is
                        // treated as a detail.
                        Id = Extensions.DBToDecimal(dr[LineIntegrationTd._LI_ID.Name]);
                        // The row is added only after all its cells are built. IsPar flips so the
                        // next row gets the other stripe class.
                        IsPar = !IsPar; tableJPosition.Rows.Add(table);
                        SeqCount++;
                    }
                    // SeqCount was incremented once past the last row, so this sets SeqMaxID to
                    // the number of rendered rows. Five rows give 5; no rows give 0.
                    SeqCount--; tableJPosition.Attributes.Add("SeqMaxID", SeqCount.ToString());

                    // The query succeeded, so the reply is marked successful here. The no-data
                    // branch below sets it back to "1".
                    JSONReturn.ReturnId = "0";
                    JSONReturn.ReturnMsg = string.Empty;
                    JSONReturn.RequestGroup = pJSONContent.RequestGroup;
                    // Even with no rows, the header-only table is still rendered and returned. It
                    // comes with the "no data" box and ReturnId "1", so the client can draw the
                    // grid header next to the message.
                    if (dTable.Rows.Count > 0)
                    {
                        // The rendered markup includes the header row and every main and detail
                        // row. The same reply carries the item dictionary and the titles.
                        IIntegrationData.HTMLTable = GetControlHTML(tableJPosition);
                        IIntegrationData.TitleEvents = EventsTitle;
                        JSONReturn.Content = IIntegrationData;
                    }
                    else
                    {
                        // RequestGroup is an integration code such as "LIXGL". The part after the
                        // 'X' selects the resource key, for example LIST_ORIGIN_NO_DATA_FOUND_GL.
                        // A code without 'X' throws here, and the outer catch reports it.
                        StatusIntegLinhaGrupo = pJSONContent.RequestGroup.Split('X')[1];
                        JSONReturn.ReturnId = "1";
                        // The no-data box is placed after the header-only table inside a div with
                        // id NO_DATA_FOUND, which gives the client a fixed element to find the
                        // message.
                        IIntegrationData.HTMLTable = GetControlHTML(tableJPosition) + "<div id='NO_DATA_FOUND'>" +
                                                     ReturnAsyncError(this.GetLocalResourceObject("LIST_ORIGIN_NO_DATA_FOUND_" + StatusIntegLinhaGrupo).ToString()) + "</div>";
                        IIntegrationData.TitleEvents = EventsTitle;
                        JSONReturn.Content = IIntegrationData;
                    }
                }
                else
                {
                    JSONReturn.ReturnId = "1";
                    // ReturnMsg gets all the result's error messages joined, while the box shows
                    // only the exception message.
                    JSONReturn.ReturnMsg = objOperationResult.GetFullErrorMessages();
                    JSONReturn.RequestGroup = pJSONContent.RequestGroup;
                    // OperationException is read here; this assumes an invalid result always
                    // carries an exception.
                    JSONReturn.Content = ReturnAsyncError(objOperationResult.OperationException.Message);
                }
            }
            catch (Exception ex)
            {
                // Any exception in parsing, querying or building, such as a missing dictionary key
                // or a SelectedValue mismatch, lands here and replaces the reply's status with an
                // error.
                JSONReturn.ReturnId = "1";
                JSONReturn.ReturnMsg = ex.Message;
                JSONReturn.RequestGroup = pJSONContent.RequestGroup;
                JSONReturn.Content = ReturnAsyncError(ex);
            }
            return JSONReturn;
        }

        /// <summary>
        /// Carrega as informações de integração grupo
        /// </summary>
        /// <param name="pJSONContent">Conteúdo do JSON</param>
        protected JSONContent ExecuteOperationGroup(JSONContent pJSONContent)
        {
            // Lists the rules matched by a group operation and turns each row into an item with
            // ids and display descriptions. No HTML is built. The items are stored in session
            // through SaveSessionIntegrationList, and the reply only says whether that worked.
            JavaScriptSerializer JSonSerializer = new JavaScriptSerializer();
            JSONContent JSONReturn = new JSONContent();
            IntegrationFilterJSON IIntegrationListFilter;
            IntegrationMatrixJSON IIntegrationData = new IntegrationMatrixJSON();
            IntegrationMatrixItemJSON IIntegrationItem;
            DataFieldCollection objFields;
            OperationResult objOperationResult;
            string Json = string.Empty;
            DataTable dTable;
            // MainSeqCount numbers the items from 1. SavedSavEditMode is the EditStatus given to
            // every item and changes only when a group mode is sent.
            int MainSeqCount = 1, SavedSavEditMode = 1;
            string GroupType = string.Empty, GroupId = string.Empty;
            string StatusIntegLinhaGrupo = string.Empty;
            Dictionary<string, string> dTable2;

            try
            {
                JSONReturn.RequestType = pJSONContent.RequestType;
                JSONReturn.ReturnId = "1";
                JSonSerializer.MaxJsonLength = Int32.MaxValue;
                Json = JSonSerializer.Serialize(pJSONContent.Content);
                IIntegrationListFilter = JSonSerializer.Deserialize<IntegrationFilterJSON>(Json);
                // The culture is used for the currency text of each item's value.
                System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("pt-Br");

                // The criteria largely repeat LoadIntegrationsTable, but origin description,
                // status and date are not sent. The group-operation fields below are added
                // instead.
                objFields = new DataFieldCollection();
                if (!string.IsNullOrEmpty(IIntegrationListFilter.IDOrig) && IIntegrationListFilter.IDOrig != "-1") objFields.Add(LineIntegrationTd._ORIG_ID, IIntegrationListFilter.IDOrig);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.StartIDOrig)) objFields.Add(LineIntegrationTd._ORIG_START_ID, IIntegrationListFilter.StartIDOrig);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.EndIDOrig)) objFields.Add(LineIntegrationTd._ORIG_END_ID, IIntegrationListFilter.EndIDOrig);
                if (IIntegrationListFilter.TransportProviderIDOrig != "-1") objFields.Add(LineIntegrationTd._ORIG_TP_ID, IIntegrationListFilter.TransportProviderIDOrig);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.IDDest) && IIntegrationListFilter.IDDest != "-1") objFields.Add(LineIntegrationTd._DEST_ID, IIntegrationListFilter.IDDest);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.StartIDDest)) objFields.Add(LineIntegrationTd._DEST_START_ID, IIntegrationListFilter.StartIDDest);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.EndIDDest)) objFields.Add(LineIntegrationTd._DEST_END_ID, IIntegrationListFilter.EndIDDest);
                if (IIntegrationListFilter.TransportProviderIDDest != "-1" && !string.IsNullOrEmpty(IIntegrationListFilter.TransportProviderIDDest))
                    objFields.Add(LineIntegrationTd._DEST_TP_ID, IIntegrationListFilter.TransportProviderIDDest);
                if (IIntegrationListFilter.IntegrationType != "-1") objFields.Add(LineIntegrationTd._LI_INTEG_TYPE, IIntegrationListFilter.IntegrationType);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.StartValue)) objFields.Add(LineIntegrationTd._START_VALUE, IIntegrationListFilter.StartValue);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.EndValue)) objFields.Add(LineIntegrationTd._END_VALUE, IIntegrationListFilter.EndValue);
                if (IIntegrationListFilter.Issuer != "-1") objFields.Add(LineIntegrationTd._ISS_ID, IIntegrationListFilter.Issuer);
                if (IIntegrationListFilter.Application != "-1") objFields.Add(LineIntegrationTd._APP_ID, IIntegrationListFilter.Application);
                // Each group-operation field is sent only when it is neither "-1" nor empty, so a
                // partly filled group form narrows the query only by what was filled.
                if (IIntegrationListFilter.ValueGroupOperation != "-1" && !string.IsNullOrEmpty(IIntegrationListFilter.ValueGroupOperation)) objFields.Add(LineIntegrationTd._VALUE_GROUPOPERATION, IIntegrationListFilter.ValueGroupOperation);
                if (IIntegrationListFilter.TypeValueGroupOperation != "-1" && !string.IsNullOrEmpty(IIntegrationListFilter.TypeValueGroupOperation)) objFields.Add(LineIntegrationTd._TYPE_VALUE_GROUPOPERATION, IIntegrationListFilter.TypeValueGroupOperation);
                if (IIntegrationListFilter.ModeGroupOperation != "-1" && !string.IsNullOrEmpty(IIntegrationListFilter.ModeGroupOperation))
                {
                    objFields.Add(LineIntegrationTd._MODE_GROUPOPERATION, IIntegrationListFilter.ModeGroupOperation);
                    // Mode "1" marks every returned item for update. Any other mode that was given
                    // marks them for deletion. When no mode is sent, EditStatus stays 1.
                    if (IIntegrationListFilter.ModeGroupOperation == "1")
                        SavedSavEditMode = (int)EditMode.Update;
                    else
                        SavedSavEditMode = (int)EditMode.Delete;
                }
                if (IIntegrationListFilter.IssIdGroupOperation != "-1" && !string.IsNullOrEmpty(IIntegrationListFilter.IssIdGroupOperation))
                    objFields.Add(LineIntegrationTd._ISS_ID_GROUPOPERATION, IIntegrationListFilter.IssIdGroupOperation);
                if (IIntegrationListFilter.AppIdGroupOperation != "-1" && !string.IsNullOrEmpty(IIntegrationListFilter.AppIdGroupOperation))
                    objFields.Add(LineIntegrationTd._APP_ID_GROUPOPERATION, IIntegrationListFilter.AppIdGroupOperation);
                if (IIntegrationListFilter.DateGroupOperation != "-1" && !string.IsNullOrEmpty(IIntegrationListFilter.DateGroupOperation))
                    objFields.Add(LineIntegrationTd._DATE_GROUPOPERATION, IIntegrationListFilter.DateGroupOperation);
                // As in the grid, the integration code always limits the query to the request's
                // own origin and destination kind.
                objFields.Add(LineIntegrationTd._INTEG_CODE, pJSONContent.RequestGroup);
                objOperationResult = LineIntegration.ListOperationGroup(LocalInstance.ConnectionInfo, objFields);

                if (objOperationResult.IsValid)
                {
                    // ReturnId is set to "0" before the rows are counted. The no-row branch sets
                    // it back to "1", and SaveSessionIntegrationList sets it again from its own
                    // result.
                    JSONReturn.ReturnId = "0";
                    JSONReturn.ReturnMsg = string.Empty;
                    JSONReturn.RequestGroup = pJSONContent.RequestGroup;
                    dTable = (DataTable)objOperationResult.ReturnObject;
                    if (dTable.Rows.Count > 0)
                    {
                        // The integration code sets the origin and destination types stamped on
                        // every item. For example, "GIXLI" gives origin "N" and destination "L".
                        // An unlisted code leaves both types empty.
                        switch (pJSONContent.RequestGroup)
                        {
                            case "LIXLI":
                                GroupType = "L";
                                GroupId = "L";
                                break;
                            case "GLXGL":
                                GroupType = "G";
                                GroupId = "G";
                                break;
                            case "GLXLI":
                                GroupType = "G";
                                GroupId = "L";
                                break;
                            case "LIXGL":
                                GroupType = "L";
                                GroupId = "G";
                                break;
                            case "INXLI":
                                GroupType = "I";
                                GroupId = "L";
                                break;
                            case "INXGL":
                                GroupType = "I";
                                GroupId = "G";
                                break;
                            case "GIXLI":
                                GroupType = "N";
                                GroupId = "L";
                                break;
                            case "GIXGL":
                                GroupType = "N";
                                GroupId = "G";
                                break;
                            default:
                                break;

                        }

                        // The time-group dictionary is read once before the loop. A null
                        // dictionary leaves LITG_DESC unset on every item.
                        dTable2 = DataSourceDDLTimeGroups;
                        // Rows are sorted by destination, then origin description. There is no
                        // main and detail grouping here: every row becomes its own item.
                        foreach (DataRow dr in dTable.Select(string.Empty, "LI_DEST_DESC asc, LI_ORIG_DESC asc"))
                        {
                            IIntegrationItem = new IntegrationMatrixItemJSON();
                            IIntegrationItem.EditStatus = SavedSavEditMode;
                            // Unlike grid items, each item carries its own SeqId, which always
                            // equals its dictionary key because both start at 1 and advance
                            // together.
                            IIntegrationItem.SeqId = MainSeqCount.ToString();

                            IIntegrationItem.LI_ID = dr[LineIntegrationTd._LI_ID.Name].ToString();
                            IIntegrationItem.LI_ORIG_ID = dr["LI_ORIG_ID"].ToString();
                            IIntegrationItem.LI_ORIG_DESC = dr["LI_ORIG_DESC"].ToString();
                            // Origin and destination types come from the request-group switch, not
                            // from the row, so all items of one reply share them.
                            IIntegrationItem.LI_ORIG_TYPE = GroupType;
                            IIntegrationItem.LI_DEST_ID = dr["LI_DEST_ID"].ToString();
                            IIntegrationItem.LI_DEST_DESC = dr["LI_DEST_DESC"].ToString();
                            IIntegrationItem.LI_DEST_TYPE = GroupId;
                            IIntegrationItem.LI_ORIG_DIR = dr[LineIntegrationTd._LI_ORIG_DIR.Name].ToString();
                            // Directions and integration type are turned into descriptions by
                            // direct dictionary lookups. Any code missing from a dictionary throws
                            // and ends in the catch.
                            IIntegrationItem.LI_ORIG_DIR_DESC = DataSourceDDLDirections[dr[LineIntegrationTd._LI_ORIG_DIR.Name].ToString()];
                            IIntegrationItem.LI_DEST_DIR = dr[LineIntegrationTd._LI_DEST_DIR.Name].ToString();
                            IIntegrationItem.LI_DEST_DIR_DESC = DataSourceDDLDirections[dr[LineIntegrationTd._LI_DEST_DIR.Name].ToString()];
                            // Sections are read from the detail columns by literal name and passed
                            // through unchanged. No "all sections" label is applied here.
                            IIntegrationItem.LI_ORIG_SECTION = dr["LID_ORIG_SECTION"].ToString();
                            IIntegrationItem.LI_DEST_SECTION = dr["LID_DEST_SECTION"].ToString();
                            IIntegrationItem.LI_INTEG_TYPE = dr[LineIntegrationTd._LI_INTEG_TYPE.Name].ToString();
                            IIntegrationItem.LI_INTEG_TYPE_DESC = DataSourceDDLIntegTypes[dr[LineIntegrationTd._LI_INTEG_TYPE.Name].ToString()];
                            IIntegrationItem.LITG_ID = dr[LineIntegrationDtTd._LITG_ID.Name].ToString();
                            if (dTable2 != null)
                            {
                                // When the row has no time group, the "-1" entry supplies the
                                // description, matching the grid's tooltip fallback.
                                if (!string.IsNullOrEmpty(dr[LineIntegrationDtTd._LITG_ID.Name].ToString())) IIntegrationItem.LITG_DESC = DataSourceDDLTimeGroups[dr[LineIntegrationDtTd._LITG_ID.Name].ToString()];
                                else IIntegrationItem.LITG_DESC = DataSourceDDLTimeGroups["-1"];
                            }
                            IIntegrationItem.LI_INTEG_TIME = dr[LineIntegrationTd._LI_INTEG_TIME.Name].ToString();
                            // The date uses the same configured output pattern as the grid.
                            IIntegrationItem.LID_DATE = Extensions.DBToDateTime(dr["LID_DATE"]).ToString(LocalInstance.ValidatedSettings.DateOutPut);


                            // A missing issuer is normalized to "-1", and the application is then
                            // forced to "-1" with an empty description.
                            if (string.IsNullOrEmpty(dr[IssuerTd._ISS_ID.Name].ToString()) || dr[IssuerTd._ISS_ID.Name].ToString() == "-1")
                            {
                                IIntegrationItem.APP_ISS_ID = "-1";
                                // Issuer "-1" must exist in the issuers dictionary for this branch
                                // to work.
                                IIntegrationItem.APP_ISS_DESC = DataSourceDDLIssuers["-1"];
                                IIntegrationItem.APP_ID = "-1";
                                IIntegrationItem.APP_DESC = string.Empty;
                            }
                            else
                            {
                                IIntegrationItem.APP_ISS_ID = dr[IssuerTd._ISS_ID.Name].ToString();
                                // A real issuer id is looked up directly, so it must be a key of
                                // the issuers dictionary.
                                IIntegrationItem.APP_ISS_DESC = DataSourceDDLIssuers[dr[IssuerTd._ISS_ID.Name].ToString()];
                                if (string.IsNullOrEmpty(dr[ApplicationTd._APP_ID.Name].ToString()) || dr[ApplicationTd._APP_ID.Name].ToString() == "-1")
                                {
                                    IIntegrationItem.APP_ID = "-1";
                                    // The issuer's application list must contain a "-1" entry.
                                    // FindByValue returns null otherwise, reading Text then
                                    // throws, and the outer catch reports it.
                                    IIntegrationItem.APP_DESC = GetDataSourceDDLApplications(dr[IssuerTd._ISS_ID.Name].ToString()).FindByValue("-1").Text;
                                }
                                else
                                {
                                    IIntegrationItem.APP_ID = dr[ApplicationTd._APP_ID.Name].ToString();
                                    // A stored APP_ID that is not in the issuer's application list
                                    // also yields null here and ends in the outer catch.
                                    IIntegrationItem.APP_DESC = GetDataSourceDDLApplications(dr[IssuerTd._ISS_ID.Name].ToString()).FindByValue(dr[ApplicationTd._APP_ID.Name].ToString()).Text;
                                }
                            }

                            // Integration type "1" always carries a value of zero currency,
                            // whatever VALUE holds. Other types show the stored VALUE as pt-BR
                            // currency.
                            if (dr[LineIntegrationTd._LI_INTEG_TYPE.Name].ToString() != "1")
                            {
                                IIntegrationItem.LI_INTEG_VALUE = String.Format(culture, "{0:c}", Extensions.DBToDecimal(dr["VALUE"]));
                            }
                            else
                            {
                                IIntegrationItem.LI_INTEG_VALUE = String.Format(culture, "{0:c}", 0);
                            }
                            // Every item from a group operation is flagged as carrying a value.
                            IIntegrationItem.FL_LI_INTEG_VALUE = "1";

                            // Keys are "1", "2" and so on in sorted-row order, for example three
                            // matched rules give keys "1" to "3".
                            IIntegrationData.IntegrationItems.Add((IIntegrationData.IntegrationItems.Count + 1).ToString(), IIntegrationItem);
                            MainSeqCount++;
                        }

                        // The built item list becomes the content that SaveSessionIntegrationList
                        // serializes and stores.
                        JSONReturn.Content = IIntegrationData;
                        // The items are stored in session as IntegrationList, and that call
                        // replaces the whole reply. On success the client gets ReturnId "0" with
                        // Content null, not the item list. Later saves read the items from
                        // session, so this must run after all items are built.
                        JSONReturn = SaveSessionIntegrationList(JSONReturn);
                    }
                    else
                    {
                        // RequestGroup and ReturnMsg were already set above, so only the status
                        // and the error box change.
                        JSONReturn.ReturnId = "1";
                        // With no matching rules, nothing is written to session and the error box
                        // is returned.
                        JSONReturn.Content = ReturnAsyncError(this.GetLocalResourceObject("GROUP_OPERATION_NO_DATA_FOUND").ToString());
                    }
                }
                else
                {
                    JSONReturn.ReturnId = "1";
                    JSONReturn.ReturnMsg = objOperationResult.GetFullErrorMessages();
                    JSONReturn.RequestGroup = pJSONContent.RequestGroup;
                    // The joined error messages go through the string overload, which returns them
                    // unchanged unless they happen to match a resource key.
                    JSONReturn.Content = ReturnAsyncError(objOperationResult.GetFullErrorMessages());
                }
            }
            catch (Exception ex)
            {
                JSONReturn.ReturnId = "1";
                JSONReturn.ReturnMsg = ex.Message;
                JSONReturn.RequestGroup = pJSONContent.RequestGroup;
                JSONReturn.Content = ReturnAsyncError(ex);
            }
            return JSONReturn;
        }
        /// <summary>
        /// Carrega a tabela Linhas, recupera a seleção do motorista
        /// </summary>
        /// <param name="pJSONContent">Conteúdo do JSON</param>
        protected JSONContent LoadLineMtTable(JSONContent pJSONContent)
        {
            // Lists destinations, either lines or line groups, for picking. It first shows
            // destinations that already have rules of the matching code, then active destinations
            // with none. Both parts share one clickable table and one record count. Whether a
            // table exists at the end decides between the grid reply and a no-data box.
            JavaScriptSerializer JSonSerializer = new JavaScriptSerializer();
            JSONContent JSONReturn = new JSONContent();
            IntegrationFilterJSON IIntegrationListFilter;
            IntegrationMatrixJSON IIntegrationData = new IntegrationMatrixJSON();
            DataFieldCollection objFields;
            OperationResult objOperationResult;
            DataTable dTable;
            // Stays null until one of the two queries returns rows, and that null check picks the
            // final reply.
            HtmlTable tableJPosition = null;
            HtmlTableRow tr;
            HtmlTableCell th;
            HtmlInputControl Input;
            bool IsPar = true;
            string Json = string.Empty;
            string strOrig = string.Empty;
            string strIds = string.Empty;
            string strTypeDst = string.Empty;
            string IdColumn = string.Empty, DescriptionColumn = string.Empty, ExtraDescriptionColumn = string.Empty, RecordsDescription = string.Empty;
            // Sums the rows from both queries and appears in the DsQtyRecords attribute.
            long QtyRecords = 0;

            try
            {
                JSONReturn.RequestType = pJSONContent.RequestType;
                JSONReturn.ReturnId = "1";
                JSonSerializer.MaxJsonLength = Int32.MaxValue;
                Json = JSonSerializer.Serialize(pJSONContent.Content);
                IIntegrationListFilter = JSonSerializer.Deserialize<IntegrationFilterJSON>(Json);

                objFields = new DataFieldCollection();
                // These criteria restrict the first query over existing rules. Unlike the grid
                // loader, a destination description filter is included, and status is compared
                // only with "-1".
                if (!string.IsNullOrEmpty(IIntegrationListFilter.IDOrig) && IIntegrationListFilter.IDOrig != "-1") objFields.Add(LineIntegrationTd._ORIG_ID, IIntegrationListFilter.IDOrig);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.StartIDOrig)) objFields.Add(LineIntegrationTd._ORIG_START_ID, IIntegrationListFilter.StartIDOrig);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.EndIDOrig)) objFields.Add(LineIntegrationTd._ORIG_END_ID, IIntegrationListFilter.EndIDOrig);
                if (IIntegrationListFilter.TransportProviderIDOrig != "-1") objFields.Add(LineIntegrationTd._ORIG_TP_ID, IIntegrationListFilter.TransportProviderIDOrig);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.IDDest) && IIntegrationListFilter.IDDest != "-1") objFields.Add(LineIntegrationTd._DEST_ID, IIntegrationListFilter.IDDest);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.DSDest)) objFields.Add(LineIntegrationTd._DEST_DESC, IIntegrationListFilter.DSDest);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.StartIDDest)) objFields.Add(LineIntegrationTd._DEST_START_ID, IIntegrationListFilter.StartIDDest);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.EndIDDest)) objFields.Add(LineIntegrationTd._DEST_END_ID, IIntegrationListFilter.EndIDDest);
                if (IIntegrationListFilter.TransportProviderIDDest != "-1") objFields.Add(LineIntegrationTd._DEST_TP_ID, IIntegrationListFilter.TransportProviderIDDest);
                if (IIntegrationListFilter.IntegrationType != "-1") objFields.Add(LineIntegrationTd._LI_INTEG_TYPE, IIntegrationListFilter.IntegrationType);
                if (IIntegrationListFilter.Status != "-1") objFields.Add(LineIntegrationTd._LI_STATUS, IIntegrationListFilter.Status);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.StartValue)) objFields.Add(LineIntegrationTd._START_VALUE, IIntegrationListFilter.StartValue);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.EndValue)) objFields.Add(LineIntegrationTd._END_VALUE, IIntegrationListFilter.EndValue);
                if (IIntegrationListFilter.Issuer != "-1") objFields.Add(LineIntegrationTd._ISS_ID, IIntegrationListFilter.Issuer);
                if (IIntegrationListFilter.Application != "-1") objFields.Add(LineIntegrationTd._APP_ID, IIntegrationListFilter.Application);
                if (!string.IsNullOrEmpty(IIntegrationListFilter.Date)) objFields.Add(LineIntegrationTd._LID_DATE, IIntegrationListFilter.Date);
                string origType = pJSONContent.RequestGroup;
                // Splitting on a one-element array holding 'X' is the same as splitting on 'X'. A
                // request group without 'X' has no second part and throws here.
                char[] array = new char[1];
                array[0] = 'X';
                // The part after 'X' is the destination kind. "LI" lists rules of code LIXLI;
                // anything else lists GLXGL rules.
                strTypeDst = origType.Split(array)[1];
                if (strTypeDst == "LI")
                {
                    // For example, a request group "GLXLI" gives "LI" and lists rules with code
                    // LIXLI, while "LIXGL" gives "GL" and lists GLXGL rules.
                    objFields.Add(LineIntegrationTd._INTEG_CODE, "LIXLI");
                }
                else
                {
                    objFields.Add(LineIntegrationTd._INTEG_CODE, "GLXGL");
                }
                objOperationResult = LineIntegration.List(LocalInstance.ConnectionInfo, objFields);

                if (objOperationResult.IsValid)
                {
                    JSONReturn.ReturnId = "0";
                    JSONReturn.ReturnMsg = string.Empty;
                    JSONReturn.RequestGroup = pJSONContent.RequestGroup;

                    // Only distinct destinations are kept, so each destination with existing rules
                    // appears once, whatever its number of rules.
                    dTable = ((DataTable)objOperationResult.ReturnObject).DefaultView.ToTable(true, "LI_DEST_ID", "LI_DEST_DESC", "LI_DEST_DESCLONG");

                    if (dTable.Rows.Count > 0)
                    {
                        //Criando o tbody
                        tableJPosition = new HtmlTable();
                        tableJPosition.ID = "grd" + pJSONContent.RequestGroup + "_Destiny";
                        tableJPosition.CellSpacing = 0;
                        tableJPosition.Border = 1;
                        tableJPosition.Attributes.Add("ClientID", tableJPosition.ID);
                        tableJPosition.Attributes.Add("class", "grid");
                        tableJPosition.Attributes.Add("style", "background-color: White; border-color: White; border-width: 2px; border-style: ridge; cursor: pointer;");
                        tableJPosition.Attributes.Add("rules", "All");
                        // Destinations with rules are ordered by description.
                        DataRow[] drRows = dTable.Select(string.Empty, "LI_DEST_DESC ASC");
                        // strOrig starts empty, so the first id gets no leading comma. After the
                        // first row it holds "," for every later id.
                        strOrig = string.Empty; strIds = string.Empty;
                        foreach (DataRow dr in drRows)
                        {
                            tr = new HtmlTableRow();
                            tr.Attributes.Add("class", IsPar ? "GridLinha" : "GridLinhaAlternada");

                            // Lines show id, short and long description in the tooltip. Groups
                            // show only id and description.
                            if (strTypeDst == "LI")
                                tr.Attributes.Add("Title", dr["LI_DEST_ID"].ToString() + " | " +
                                                           dr["LI_DEST_DESC"].ToString() + " | " +
                                                           dr["LI_DEST_DESCLONG"].ToString());
                            else
                                tr.Attributes.Add("Title", dr["LI_DEST_ID"].ToString() + " | " + dr["LI_DEST_DESC"].ToString());

                            th = new HtmlTableCell();
                            th.Style.Add("display", "none");
                            Input = new HtmlInputHidden();
                            // The hidden field carries the destination id, which the client reads
                            // when a row is picked. The id is also part of the control id, so two
                            // rows with the same id would collide.
                            Input.ID = "grd" + pJSONContent.RequestGroup + "_Destiny_hidId_" + dr["LI_DEST_ID"].ToString();
                            Input.Value = dr["LI_DEST_ID"].ToString();
                            th.Controls.Add(Input);
                            tr.Cells.Add(th);

                            th = new HtmlTableCell();
                            // Only the description is visible. The id lives in the hidden cell,
                            // and the full text is in the row tooltip.
                            th.InnerText = dr["LI_DEST_DESC"].ToString();
                            tr.Cells.Add(th);

                            IsPar = !IsPar;
                            tableJPosition.Rows.Add(tr);
                            // This builds a comma list of destination ids already shown, for
                            // example "12,15,40". The second query passes it as NOT_LM_ID or
                            // NOT_LG_ID so those destinations are not listed twice. When no rules
                            // exist, the list is empty.
                            strIds = strIds + strOrig + dr["LI_DEST_ID"].ToString();
                            strOrig = ",";
                        }
                        // The first part of the count is the number of distinct destinations with
                        // rules.
                        QtyRecords = dTable.Rows.Count;
                    }
                }

                // The second query runs only when the first one succeeded. objOperationResult is
                // then overwritten, so the checks below look at the second query.
                if (objOperationResult.IsValid)
                {
                    // strTypeDst is computed again the same way, so it still holds the same
                    // destination kind as before.
                    strTypeDst = pJSONContent.RequestGroup.Split('X')[1];
                    if (strTypeDst == "LI")
                    {
                        objFields = new DataFieldCollection();
                        // The exclusion list holds the ids from the first part. It is an empty
                        // string when no destination had rules.
                        objFields.Add(LineMtTd._NOT_LM_ID, strIds);
                        // Only active lines are offered as new destinations.
                        objFields.Add(LineMtTd._LM_STATUS, RegStatus.Active.ToString());
                        if (!string.IsNullOrEmpty(IIntegrationListFilter.IDDest) && IIntegrationListFilter.IDDest != "-1") objFields.Add(LineMtTd._LM_ID, IIntegrationListFilter.IDDest);
                        // The description filter is upper-cased before it is sent for the line
                        // search. The group branch sends no description filter.
                        if (!string.IsNullOrEmpty(IIntegrationListFilter.DSDest)) objFields.Add(LineMtTd._LM_DESC, IIntegrationListFilter.DSDest.ToUpper());
                        if (!string.IsNullOrEmpty(IIntegrationListFilter.StartIDDest)) objFields.Add(LineMtTd._LM_ID_START, IIntegrationListFilter.StartIDDest);
                        if (!string.IsNullOrEmpty(IIntegrationListFilter.EndIDDest)) objFields.Add(LineMtTd._LM_ID_END, IIntegrationListFilter.EndIDDest);
                        // The transport provider is compared only with "-1", so a null or empty
                        // value is still passed.
                        if (IIntegrationListFilter.TransportProviderIDDest != "-1") objFields.Add(TransportProvidersTd._TP_ID, IIntegrationListFilter.TransportProviderIDDest);
                        objOperationResult = LineMT.List(LocalInstance.ConnectionInfo, objFields);
                        // The column names are recorded here so the shared loop below can read
                        // either table shape. Lines use short description for display and long
                        // description as extra tooltip text.
                        IdColumn = LineMtTd._LM_ID.Name;
                        DescriptionColumn = LineMtTd._LM_DESCSHORT.Name;
                        ExtraDescriptionColumn = LineMtTd._LM_DESC.Name;
                        RecordsDescription = this.GetLocalResourceObject("DESC_LINE").ToString();
                    }
                    else
                    {
                        objFields = new DataFieldCollection();
                        // Line groups follow the same pattern with their own exclusion, status and
                        // id-range fields.
                        objFields.Add(LineGroupsTd._NOT_LG_ID, strIds);
                        objFields.Add(LineGroupsTd._LG_STATUS, RegStatus.Active.ToString());
                        if (!string.IsNullOrEmpty(IIntegrationListFilter.IDDest) && IIntegrationListFilter.IDDest != "-1") objFields.Add(LineGroupsTd._LG_ID, IIntegrationListFilter.IDDest);
                        if (!string.IsNullOrEmpty(IIntegrationListFilter.StartIDDest)) objFields.Add(LineGroupsTd._LG_ID_START, IIntegrationListFilter.StartIDDest);
                        if (!string.IsNullOrEmpty(IIntegrationListFilter.EndIDDest)) objFields.Add(LineGroupsTd._LG_ID_END, IIntegrationListFilter.EndIDDest);
                        if (IIntegrationListFilter.TransportProviderIDDest != "-1") objFields.Add(TransportProvidersTd._TP_ID, IIntegrationListFilter.TransportProviderIDDest);
                        objOperationResult = LineGroups.List(LocalInstance.ConnectionInfo, objFields);
                        IdColumn = LineGroupsTd._LG_ID.Name;
                        DescriptionColumn = LineGroupsTd._LG_DESC.Name;
                        // Groups have no extra description column, so their tooltips below have
                        // two parts instead of three.
                        ExtraDescriptionColumn = string.Empty;
                        RecordsDescription = this.GetLocalResourceObject("DESC_GROUPLINE").ToString();
                    }
                }

                // This checks the second query's result when it ran. If the first query was
                // invalid, the second never ran and the first result sends the reply to the error
                // branch.
                if (objOperationResult.IsValid)
                {
                    JSONReturn.ReturnId = "0";
                    JSONReturn.ReturnMsg = string.Empty;
                    JSONReturn.RequestGroup = pJSONContent.RequestGroup;

                    // ReturnObject of the second query is read as the DataTable of lines or
                    // groups.
                    dTable = (DataTable)objOperationResult.ReturnObject;

                    if (dTable.Rows.Count > 0)
                    {
                        // The first query may have found no destinations, so the table is created
                        // here if it does not exist yet. Otherwise the new rows are appended after
                        // the existing ones.
                        if (tableJPosition == null)
                        {
                            //Criando o tbody
                            tableJPosition = new HtmlTable();
                            tableJPosition.ID = "grd" + pJSONContent.RequestGroup + "_Destiny";
                            tableJPosition.CellSpacing = 0;
                            tableJPosition.Border = 1;
                            tableJPosition.Attributes.Add("ClientID", tableJPosition.ID);
                            tableJPosition.Attributes.Add("class", "grid");
                            tableJPosition.Attributes.Add("style", "background-color: White; border-color: White; border-width: 2px; border-style: ridge; cursor: pointer;");
                            tableJPosition.Attributes.Add("rules", "All");
                        }
                        // Destinations without rules come after those with rules, ordered by id
                        // instead of description. The row striping continues from the first part.
                        foreach (DataRow dr in dTable.Select(string.Empty, IdColumn))
                        {
                            tr = new HtmlTableRow();
                            // IsPar continues from the first part, so the stripe pattern runs on
                            // without a break where the two parts meet.
                            tr.Attributes.Add("class", IsPar ? "GridLinha" : "GridLinhaAlternada");

                            if (string.IsNullOrEmpty(ExtraDescriptionColumn))
                                tr.Attributes.Add("Title", dr[IdColumn].ToString() + " | " + dr[DescriptionColumn].ToString());
                            else
                                tr.Attributes.Add("Title", dr[IdColumn].ToString() + " | " +
                                                           dr[DescriptionColumn].ToString() + " | " +
                                                           dr[ExtraDescriptionColumn].ToString());

                            th = new HtmlTableCell();
                            th.Style.Add("display", "none");
                            Input = new HtmlInputHidden();
                            // Hidden ids use the same "grd{group}_Destiny_hidId_" prefix as the
                            // first part, so the client reads both parts the same way.
                            Input.ID = "grd" + pJSONContent.RequestGroup + "_Destiny_hidId_" + dr[IdColumn].ToString();
                            Input.Value = dr[IdColumn].ToString();
                            th.Controls.Add(Input);
                            tr.Cells.Add(th);

                            th = new HtmlTableCell();
                            // The visible text comes from the column chosen per destination kind,
                            // which is short description for lines and description for groups.
                            th.InnerText = dr[DescriptionColumn].ToString();
                            tr.Cells.Add(th);

                            IsPar = !IsPar;
                            tableJPosition.Rows.Add(tr);
                        }
                        // QtyRecords adds both parts. For example, 3 destinations with rules plus
                        // 4 without give 7.
                        QtyRecords += dTable.Rows.Count;
                    }
                }

                if (objOperationResult.IsValid)
                {
                    // The table exists only when at least one of the two queries returned rows.
                    // Otherwise the reply is a "no data" error.
                    if (tableJPosition != null)
                    {
                        // Rendering is done inline with the same writer chain that GetControlHTML
                        // uses, after the count attribute has been added.
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        System.IO.StringWriter sw = new System.IO.StringWriter(sb);
                        HtmlTextWriter htmlwriter = new HtmlTextWriter(sw);
                        // The count is exposed on the table, for example "7" followed by the
                        // localized word for lines or groups.
                        tableJPosition.Attributes.Add("DsQtyRecords", string.Concat(QtyRecords, " ", RecordsDescription));
                        tableJPosition.RenderControl(htmlwriter);
                        IIntegrationData.HTMLTable = htmlwriter.InnerWriter.ToString();
                        JSONReturn.Content = IIntegrationData;
                    }
                    else
                    {
                        JSONReturn.ReturnId = "1";
                        // Reached only when both queries succeeded with no rows, so the reply
                        // carries the generic no-data box.
                        JSONReturn.Content = ReturnAsyncError(this.GetLocalResourceObject("NO_DATA_FOUND").ToString());
                    }
                }
                else
                {
                    // Reached when either query is invalid. Its joined error messages are returned
                    // both as ReturnMsg and inside the error box.
                    JSONReturn.ReturnId = "1";
                    JSONReturn.ReturnMsg = objOperationResult.GetFullErrorMessages();
                    JSONReturn.RequestGroup = pJSONContent.RequestGroup;
                    JSONReturn.Content = ReturnAsyncError(objOperationResult.GetFullErrorMessages());
                }
            }
            catch (Exception ex)
            {
                JSONReturn.ReturnId = "1";
                JSONReturn.ReturnMsg = ex.Message;
                JSONReturn.RequestGroup = pJSONContent.RequestGroup;
                JSONReturn.Content = ReturnAsyncError(ex);
            }
            return JSONReturn;
        }

        #endregion

        private ListItemCollection gDataSourceDDLApplications = new ListItemCollection();
        /// <summary>
        /// Cache for the applications table read from session by GetDataSourceDDLApplications. It
        /// is null until the first call, and is then reused for every row of the same request.
        /// </summary>
        private DataTable gDTApplications = null;
    }
}

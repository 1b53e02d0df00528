/*
 * Drives the admin pages for provider conditions, condition fees, application groups, price
 * correlations and applications through a Browser on the shared SiteFixture. Each test checks HTML
 * fragments, alert texts, form values and, in a few tests, rows read or written directly with
 * SiteDatabase. Most tests start on a list and reach the form from a link, button or grid command
 * found there, so the path between pages is checked as well as the save. gRun is fixed once for
 * the class, and new rows carry it in their text or numbers. Several tests edit seeded rows, so
 * the assertions about those rows expect values derived from gRun rather than the seed alone.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>Card applications, issuers, correlation prices and provider conditions: each job of
    /// the pages of Seltefen/Admin/ProviderConditions, ProviderConditionsFee, ProviderApplicationGroups,
    /// Application and Seltefen/WebAdmin/Correlation, reached from the page that leads to it, on the rows of
    /// db/113_providerconditions.sql and db/913_providerconditions_rows.sql. New rows carry a number of this run.</summary>
    [Collection("Site")]
    public class ProviderConditionsTests
    {
        /// <summary>
        /// Software=SaudeFacil selects that software's conditions, and the list's edit links carry
        /// the same parameter back, as the seeded-row assertion expects.
        /// </summary>
        private const string Conditions = "Seltefen/Admin/ProviderConditions/ProviderConditionsList.aspx?Software=SaudeFacil";
        private const string Fees = "Seltefen/Admin/ProviderConditionsFee/ProviderConditionsFeeList.aspx";
        private const string Groups = "Seltefen/Admin/ProviderApplicationGroups/ProviderApplicationGroupsList.aspx";
        private const string Correlations = "Seltefen/WebAdmin/Correlation/CorrelationList.aspx";
        private const string Applications = "Seltefen/Admin/Application/frmApplicationsList.aspx";
        private const string AppPopUp = "Seltefen/Admin/Application/ApplicationsList.aspx";
        /// <summary>
        /// Static, so it is computed once when the class is first used and every test of a run
        /// shares it. Text fields append it as is, and numeric fields reduce it: gRun % 90 + 10
        /// falls in 10..99 and gRun % 50 in 0..49 for a non-negative run number.
        /// </summary>
        private static readonly long gRun = Unique(5);
        private readonly SiteFixture gSite;

        /// <summary>
        /// xUnit hands in the fixture of the Site collection, and classes in one collection do not
        /// run in parallel, which these tests need because they change shared rows.
        /// </summary>
        public ProviderConditionsTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>A new condition of software SaudeFacil, made on the form the list's insert link opens;
        /// the list filtered by its description.</summary>
        private Browser NewCondition(string pDescription)
        {
            // The insert link's href is read from the list instead of being built, so the test
            // fails if the list stops offering it. The href is relative, which is why the folder
            // path is added in front.
            Browser lPage = new Browser(gSite, Conditions);
            lPage.Open("Seltefen/Admin/ProviderConditions/" + Regex.Match(lPage.Html, "id=\"lnkInsert\" href='([^']*)'").Groups[1].Value);
            // Assert.Single fails unless exactly one alert came back. Priority 9 is the value the
            // insert and status tests expect to see in the row.
            Assert.Equal("SaveSuccessfully", Assert.Single(lPage.Click("btnSave", "txtDescription=" + pDescription, "txtPriority=9", "ddlIntervalType=2", "ddlTypeOfCollection=2").Alerts));
            // Reopening the list leaves the form behind. Filtering by the description is what lets
            // callers find the new row among the rows added by other tests and runs.
            return lPage.Open(Conditions).Click("btnFilter", "txtDescription=" + pDescription);
        }

        [Fact]
        public void ConditionListShowsTheSeededConditionOfTheSoftware()
        {
            // filtered by its description: the conditions other tests (and runs) add would push it off the first page
            Browser lList = new Browser(gSite, Conditions).Click("btnFilter", "txtDescription=PRE-PAGO MENSAL");

            // The row's id cell is the edit link; &amp; is how the ampersand of the query string
            // appears in the HTML.
            Assert.Contains("href=\"ProviderConditionsForm.aspx?RowEditId=1&amp;Software=SaudeFacil\">1</a>", lList.Html);
            Assert.Contains("<td>PRE-PAGO MENSAL</td>", lList.Html);
        }

        [Fact]
        public void ConditionFormInsertsACondition()
        {
            // After an insert the row shows the description, the priority 9 that NewCondition
            // sends, and A as its status.
            Assert.Contains("<td>CONDICAO " + gRun + "</td><td>9</td><td>A</td>", NewCondition("CONDICAO " + gRun).Html);
        }

        [Fact]
        public void ConditionEditFromTheListUpdatesIt()
        {
            Browser lForm = new Browser(gSite, Conditions).Click("btnFilter", "txtDescription=PRE-PAGO MENSAL");
            // The edit href comes from the filtered list and is HTML-decoded, because the
            // attribute text holds &amp; where the URL needs &.
            lForm.Open("Seltefen/Admin/ProviderConditions/" + System.Net.WebUtility.HtmlDecode(Regex.Match(lForm.Html, "href=\"(ProviderConditionsForm.aspx\\?RowEditId=1&amp;[^\"]*)\"").Groups[1].Value));
            // Confirms that the form loaded the seeded row before anything is changed.
            Assert.Equal("PRE-PAGO MENSAL", lForm.Value("txtDescription"));
            Assert.Equal("1", lForm.Value("ddlIntervalType"));

            // Only the priority is sent. With gRun = 12345: 12345 % 90 = 15, plus 10 gives 25. The
            // save is expected to lead back to the list.
            Browser lList = lForm.Click("btnSave", "txtPriority=" + (gRun % 90 + 10)).Redirected();

            // The list is filtered again because, as with the seeded condition above, the edited
            // row need not be on the first page.
            Assert.Contains("<td>PRE-PAGO MENSAL</td><td>" + (gRun % 90 + 10) + "</td>", lList.Click("btnFilter", "txtDescription=PRE-PAGO MENSAL").Html);
        }

        [Fact]
        public void ConditionStatusCommandInactivatesIt()
        {
            Browser lList = NewCondition("INATIVAR " + gRun);

            // The status button is chosen by the row holding this description cell, because the
            // order of rows depends on what other tests have added.
            lList.Click(lList.RowControl("<td>INATIVAR " + gRun + "</td>", "imbStatus"));

            Assert.Equal("SaveSuccessfully", Assert.Single(lList.Alerts));
            Assert.Contains("<td>INATIVAR " + gRun + "</td><td>9</td><td>I</td>", lList.Html);
        }

        [Fact]
        public void ConditionPermissionsSaveTheObjectsItShows()
        {
            Browser lList = NewCondition("PERMISSAO " + gRun);
            // The permission button leads to another page, whose header span must show this
            // condition's description.
            Browser lPage = lList.Click(lList.RowControl("<td>PERMISSAO " + gRun + "</td>", "imbPermission")).Redirected();
            Assert.Contains("<span id=\"ctl00_ContentPlaceHolder1_litVlGroup\">PERMISSAO " + gRun + "</span>", lPage.Html);
            // Each object's checkbox carries its own id and its parent's id in myname and
            // fathername, and is wired to ControlCheck. The regex escapes the parentheses of that
            // call.
            Assert.Matches("<span class=\"TypeP\">PEDIDOS</span><input name=\"[^\"]*\" type=\"checkbox\"[^>]*myname=\"VIS_2133\" fathername=\"VIS_2132\" onclick=\"ControlCheck\\(this\\);\" />", lPage.Html);

            // hidSOIds is sent as id;flag pairs separated by commas. Object 2133 sent with 1 is
            // expected back checked.
            lPage.Click("btnUpdate", "hidSOIds=2133;1,2134;0");

            Assert.Equal("SaveSuccessfully", Assert.Single(lPage.Alerts));
            Assert.Matches("myname=\"VIS_2133\"[^>]*checked=\"checked\"", lPage.Html);
        }

        [Fact]
        public void FeeListShowsTheSeededFeeFormatted()
        {
            // Unfiltered: the seeded fee with id 1 is expected on the first page. The two numbers
            // after the external id are the card-number fields, 1 and 100 for the seed.
            Assert.Contains("<td>1</td><td>PRE-PAGO MENSAL</td><td>TX01</td><td>1</td><td>100</td>", new Browser(gSite, Fees).Html);
        }

        [Fact]
        public void FeeFormInsertsAFee()
        {
            Browser lPage = new Browser(gSite, Fees).Click("btnInsert").Redirected();

            // Decimals use a comma. The list then shows the administrative fee before the
            // percentage: 2,25 becomes R$ 2,25 and 1,5 becomes 1,50%.
            lPage.Click("btnSave", "dllModality=1", "txtExternalID=TX" + gRun, "txtCardNumber1=200", "txtCardNumber2=300", "txtPercentageRequest=1,5", "txtAdministrativeFee=2,25");

            Assert.Equal("SaveSuccessfully", Assert.Single(lPage.Alerts));
            // The new fee's id is assigned by the site and read back from the form's hidden field
            // after the save. Filtering the list by it then finds exactly this row.
            string lId = lPage.Value("hidRowEditId");
            Assert.Contains("<td>" + lId + "</td><td>PRE-PAGO MENSAL</td><td>TX" + gRun + "</td><td>200</td><td>300</td><td>R$ 2,25</td><td>1,50%</td>",
                lPage.Open(Fees).Click("btnFilter", "txtID=" + lId).Html);
        }

        [Fact]
        public void FeeEditFromTheListUpdatesIt()
        {
            // Raise posts the grid's Edit command for row index 0, which is the seeded fee because
            // the list is filtered on id 1.
            Browser lForm = new Browser(gSite, Fees).Click("btnFilter", "txtID=1").Raise("grdProviderConditionsFeeList", "Edit$0").Redirected();
            Assert.Equal("TX01", lForm.Value("txtExternalID"));

            // An integer fee is listed with two decimals: 25 is shown as R$ 25,00.
            Browser lList = lForm.Click("btnSave", "txtAdministrativeFee=" + (gRun % 90 + 10)).Redirected();

            Assert.Contains("<td>1</td><td>100</td><td>R$ " + (gRun % 90 + 10) + ",00</td>", lList.Html);
        }

        [Fact]
        public void GroupListShowsTheSeededGroup()
        {
            // The description is matched only as a prefix, because GroupEditFromTheListUpdatesIt
            // appends the run number to it.
            Assert.Matches("<td>1</td><td>GRUPO PASSES[^<]*</td><td>A</td>", new Browser(gSite, Groups).Html);
        }

        [Fact]
        public void GroupFormInsertsAGroupWithAnApplication()
        {
            Browser lPage = new Browser(gSite, Groups).Click("btnInsert").Redirected();

            // The group has to be saved on its own before an application can be added, and the
            // browser stays on the group form for that next step.
            Assert.Equal("INSERT_SUCCESSFULLY_GROUP", Assert.Single(lPage.Click("btnPAG", "txtPAG_DESC=GRUPO " + gRun).Alerts));
            // Application 131 appears in the group's grid under its short description, followed by
            // its priority.
            lPage.Click("btnAPP", "ddlAPP_DESCSHORT=131", "txtPAGAPP_PRIORITYORDER=1");

            Assert.Contains("<td>PASSE ATENDENTE</td><td>1</td>", lPage.Html);
            // The new group's id is not known to the test, so any number is accepted in the id
            // column.
            Assert.Matches("<td>\\d+</td><td>GRUPO " + gRun + "</td><td>A</td>", lPage.Open(Groups).Click("btnFilter", "txtPAG_DESC=GRUPO " + gRun).Html);
        }

        [Fact]
        public void GroupEditFromTheListUpdatesIt()
        {
            // ctl02$btnEdit is the edit button of the grid's first row, which after filtering on
            // id 1 is the seeded group.
            Browser lForm = new Browser(gSite, Groups).Click("btnFilter", "txtPAG_ID=1").Click("ctl02$btnEdit").Redirected();
            Assert.Equal("A", lForm.Value("ddlStatus"));

            // The new description keeps the seeded prefix, which the list test allows for.
            Assert.Equal("UPDATE_SUCCESSFULLY_GROUP", Assert.Single(lForm.Click("btnPAG", "txtPAG_DESC=GRUPO PASSES " + gRun).Alerts));
            Assert.Contains("<td>1</td><td>GRUPO PASSES " + gRun + "</td>", lForm.Open(Groups).Html);
        }

        [Fact]
        public void GroupApplicationAlterChangesItsPriority()
        {
            Browser lForm = new Browser(gSite, Groups).Click("btnInsert").Redirected();
            // Saving the group and adding application 100 are chained on the same form, so the
            // group has exactly one application row.
            lForm.Click("btnPAG", "txtPAG_DESC=ALTERAR " + gRun).Click("btnAPP", "ddlAPP_DESCSHORT=100", "txtPAGAPP_PRIORITYORDER=1");

            // Alter on the first application row loads it back into the inputs. The next save with
            // another priority must replace that row, not add a second one.
            lForm.Click("ctl02$btnAlter");
            Assert.Equal("100", lForm.Value("ddlAPP_DESCSHORT"));
            lForm.Click("btnAPP", "txtPAGAPP_PRIORITYORDER=2");

            Assert.Contains("<td>VALE TRANSPORTE</td><td>2</td>", lForm.Html);
            // No row keeps the old priority, which shows the row was changed in place.
            Assert.DoesNotContain("<td>VALE TRANSPORTE</td><td>1</td>", lForm.Html);
        }

        [Fact]
        public void GroupApplicationAlterOfOneAdministratorLeavesAnothersSaveANewApplication()
        {
            // Two browsers act as two administrators who have forms open at once.
            Browser lFirst = new Browser(gSite, Groups).Click("btnInsert").Redirected();
            lFirst.Click("btnPAG", "txtPAG_DESC=PRIMEIRO " + gRun).Click("btnAPP", "ddlAPP_DESCSHORT=100", "txtPAGAPP_PRIORITYORDER=1");
            Browser lSecond = new Browser(gSite, Groups).Click("btnInsert").Redirected();
            lSecond.Click("btnPAG", "txtPAG_DESC=SEGUNDO " + gRun);

            // The first form's alter runs before the second form adds its application. The second
            // save must still insert for its own group and must not update the first group's row.
            lFirst.Click("ctl02$btnAlter");
            lSecond.Click("btnAPP", "ddlAPP_DESCSHORT=200", "txtPAGAPP_PRIORITYORDER=1");

            // Each group is on a different page, so the result is read from the database.
            // hidRowEditId holds the id of the group each form saved.
            Assert.Equal("100", SiteDatabase.Value("SELECT APP_ID FROM PROVIDERAPPLICATIONGROUPXAPPS WHERE PAG_ID = " + lFirst.Value("hidRowEditId")));
            Assert.Equal("200", SiteDatabase.Value("SELECT APP_ID FROM PROVIDERAPPLICATIONGROUPXAPPS WHERE PAG_ID = " + lSecond.Value("hidRowEditId")));
        }

        [Fact]
        public void GroupApplicationExcludeRemovesItFromTheGroup()
        {
            Browser lForm = new Browser(gSite, Groups).Click("btnInsert").Redirected();
            lForm.Click("btnPAG", "txtPAG_DESC=EXCLUIR " + gRun).Click("btnAPP", "ddlAPP_DESCSHORT=200", "txtPAGAPP_PRIORITYORDER=1");
            Assert.Contains("<td>ESCOLAR</td>", lForm.Html);

            // Deletes the group's only application through the first row's command. The alert is
            // compared verbatim, as the page sends it.
            lForm.Click("ctl02$btnDelete");

            Assert.Equal("Inactive succesfully", Assert.Single(lForm.Alerts));
            Assert.DoesNotContain("<td>ESCOLAR</td>", lForm.Html);
        }

        [Fact]
        public void CorrelationListShowsTheSeededCorrelation()
        {
            // listed for its application, 130: the correlations of 131 the other tests add would push it off the first page
            Assert.Matches("<td>1</td><td>1</td><td>130 - PASSE DE VALOR[^<]*</td><td>1</td><td>131 - PASSE DO ATENDENTE</td><td>[^<]*%</td><td>5%</td><td>Active item</td>",
                new Browser(gSite, Correlations).Click("btnList", "ddlApplication=1|130|0").Html);
        }

        /// <summary>The correlation form, opened from the list's insert button, saving application 131's
        /// price correlated with 130's; back on the list filtered by application 131.</summary>
        private Browser InsertCorrelation(string pRecord)
        {
            // The list and the form both use btnInsert: here it opens the form, and on the form it
            // saves.
            Browser lForm = new Browser(gSite, Correlations).Click("btnInsert").Redirected();
            lForm.Click("btnInsert", "ddlIssuer=1", "ddlApplication=1|131|1", "ddlRelatedIssuer=1", "ddlRelatedApplication=1|130|0", "txtPercentRecord=" + pRecord);
            // Reopening the list and listing application 131 shows the correlations of the
            // application just saved.
            return lForm.Open(Correlations).Click("btnList", "ddlApplication=1|131|1");
        }

        /// <summary>Deactivates every active correlation of application 131 from the list.</summary>
        private Browser DeactivateAll(Browser pList)
        {
            // Each pass deactivates the first row's entry and lists application 131 again, so the
            // loop ends once the refreshed list has no deactivate button. On an empty list it does
            // nothing.
            while (pList.Html.Contains("$imbDeactivate\""))
                pList.Click("ctl02$imbDeactivate").Click("btnList", "ddlApplication=1|131|1");
            return pList;
        }

        [Fact]
        public void CorrelationFormInsertsACorrelation()
        {
            // Clearing the active correlations of 131 first leaves the new correlation as the only
            // row the assertion reads.
            DeactivateAll(new Browser(gSite, Correlations).Click("btnList", "ddlApplication=1|131|1"));

            // The percent record is gRun % 50: 12345 % 50 = 45, shown as 45%.
            Assert.Matches("<td>131 - PASSE DO ATENDENTE</td><td>1</td><td>130 - PASSE DE VALOR[^<]*</td><td>Zero percent value</td><td>" + (gRun % 50) + "%</td>",
                InsertCorrelation((gRun % 50).ToString()).Html);
        }

        [Fact]
        public void CorrelationDeactivateRemovesItFromTheActiveList()
        {
            Browser lList = InsertCorrelation("3");
            Assert.Contains("<td>131 - PASSE DO ATENDENTE</td>", lList.Html);

            // Deactivating everything active for 131 removes the row just inserted from the active
            // list.
            Assert.DoesNotContain("<td>131 - PASSE DO ATENDENTE</td>", DeactivateAll(lList).Html);
        }

        [Fact]
        public void CorrelationEditFromTheListUpdatesIt()
        {
            // The seeded correlation is opened from its list under application 130, and its form
            // shows 131 as the related application.
            Browser lForm = new Browser(gSite, Correlations).Click("btnList", "ddlApplication=1|130|0").Click("ctl02$imbEdit").Redirected();
            Assert.Equal("1|131|1", lForm.Value("ddlRelatedApplication"));

            // gRun % 90 + 1 gives 1..90. For 12345 that is 16, listed as 16%.
            Browser lList = lForm.Click("btnSave", "txtPercentDebit=" + (gRun % 90 + 1)).Redirected();

            Assert.Contains("<td>131 - PASSE DO ATENDENTE</td><td>" + (gRun % 90 + 1) + "%</td>", lList.Html);
        }

        [Fact]
        public void ApplicationPopUpHandsTheChosenApplicationToItsOpener()
        {
            Browser lPopUp = new Browser(gSite, AppPopUp).Click("btnFilter", "txtCode=131");

            // The grid control is raised with an empty argument. The reply is a script that writes
            // the chosen code and description into the opener's field and closes the window.
            lPopUp.Raise("grdApplications$ctl01$ctl00", "");

            Assert.Contains("page.document.getElementById('ctl00_ContentPlaceHolder1_txtApplication').value = '131 - PASSE ATENDENTE';window.close();", lPopUp.Html);
        }

        [Fact]
        public void ApplicationListFiltersAndOpensTheApplication()
        {
            Browser lList = new Browser(gSite, Applications).Click("btnFilter", "ddlIssuer=1", "txtDescShort=PASSE ATENDENTE");
            Assert.Contains("<td>131</td><td>1</td><td>PASSE ATENDENTE</td><td>PASSE DO ATENDENTE</td><td>A</td>", lList.Html);

            // Location holds where the Edit command sends the browser. Raise acts on lList itself,
            // so lList now shows the form and lForm is only a second name for it.
            Assert.EndsWith("frmApplicationsForm.aspx?APP=131&ISS=1", lList.Raise("grdApplications", "Edit$0").Location);
            Browser lForm = lList;

            Assert.Equal("PASSE DO ATENDENTE", lForm.Value("txtDescLong"));
            Assert.Equal("8", lForm.Value("ddlFunction"));
        }

        [Fact]
        public void ApplicationFormInsertsAnApplicationWithItsSaleRule()
        {
            // Adding gRun to 5000 gives a new application code each run; the same application is
            // later opened by this code.
            long lApp = 5000 + gRun;
            // bntInsert is the button's id exactly as the page has it.
            Browser lForm = new Browser(gSite, Applications).Click("bntInsert").Redirected();

            // Dates are day/month/year and decimals use a comma. hidListTranspProvidersSel takes
            // the selected provider ids joined by ;.
            lForm.Click("btnSave", "ddlIssuer=1", "txtApp=" + lApp, "txtDescShort=APP " + gRun, "txtDescLong=APLICACAO " + gRun, "txtPriority=4",
                "hidListTranspProvidersSel=1;2", "txtValStartDate=01/02/2026", "txtValEndDate=31/12/2026", "txtSalesStartDate=01/02/2026",
                "txtSalesEndDate=30/12/2026", "txtPrice=3,5", "txtMinSellQty=1", "txtMaxSellQty=5");

            Assert.Equal("INSERT_SUCCESFULLY", Assert.Single(lForm.Alerts));
            // The form is reopened by URL so the values read back are the stored ones, not what
            // the posted form still held.
            lForm.Open("Seltefen/Admin/Application/frmApplicationsForm.aspx?APP=" + lApp + "&ISS=1");
            Assert.Equal("APLICACAO " + gRun, lForm.Value("txtDescLong"));
            Assert.Equal("1;2", lForm.Value("hidListTranspProvidersSel"));
            Assert.Equal("3,5", lForm.Value("txtPrice"));
        }

        [Fact]
        public void ApplicationFormSavedAgainKeepsAnIntegrationOnlyFareRule()
        {
            // Fare rule 2 is set directly in the database so the form opens with it. Saving the
            // form unchanged must keep it.
            SiteDatabase.Run("UPDATE APPLICATIONS SET APP_FARERULE = 2 WHERE ISS_ID = 1 AND APP_ID = 130;");
            Browser lForm = new Browser(gSite, Applications).Click("btnFilter", "txtApp=130").Raise("grdApplications", "Edit$0").Redirected();
            Assert.Equal("2", lForm.Value("ddlIntegFareRule"));

            // Saved without sending any field, so only the loaded values are posted.
            lForm.Click("btnSave").Redirected();

            Assert.Equal("2", SiteDatabase.Value("SELECT APP_FARERULE FROM APPLICATIONS WHERE ISS_ID = 1 AND APP_ID = 130;"));
        }

        [Fact]
        public void ApplicationFormUpdatesTheApplication()
        {
            Browser lForm = new Browser(gSite, Applications).Click("btnFilter", "txtApp=130").Raise("grdApplications", "Edit$0").Redirected();

            // The long description, the validity conditions and the auto-reload fields are sent in
            // one save, which is expected to return to the list.
            Browser lList = lForm.Click("btnSave", "txtDescLong=PASSE DE VALOR " + gRun, "hidListValCondSel=1;2", "txtAutoReloadQty=2", "ddlAutoReloadPeriod=1").Redirected();

            Assert.Contains("<td>PASSE DE VALOR " + gRun + "</td>", lList.Click("btnFilter", "txtApp=130").Html);
            // The condition ids are read from the reopened form's hidden field, joined by ; as
            // they were sent.
            Assert.Equal("1;2", lList.Open("Seltefen/Admin/Application/frmApplicationsForm.aspx?APP=130&ISS=1").Value("hidListValCondSel"));
        }
    }
}

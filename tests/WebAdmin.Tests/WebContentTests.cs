/*
 * Drives the admin site's web content, web product and e-mail queue pages through a Browser on the
 * shared site fixture, and checks the pages it lands on, their alerts and their HTML. Tests that
 * change data first call Put, or Mails, which wraps Put. Put deletes every row keyed 934 and
 * inserts content 934 and product 934 again, plus whatever SQL the test appends. Form input is
 * written as "control=value" strings, which Pair splits so a reloaded page can be compared with
 * what was posted. The read-only tests use content 7 and product 340, which no test here changes.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>Web contents, web sales products and the e-mail queue: the content list filters,
    /// opens a content in its form and deletes it, the form inserts and updates; the product list filters,
    /// opens a product and deletes it, the product form inserts and updates (its provider from the search
    /// pop-up) and leads to the product's conditions, recharge templates, security objects, fee bands and
    /// payment modes, each listed, inserted, updated and deleted (a payment mode's status switched); the
    /// e-mail queue filters, sorts, pages and sends again or puts aside a mail or the ticked ones. Rows of
    /// db/133_webcontent.sql and db/933_webproducts_rows.sql; rows a test changes (key 934) are put there first.</summary>
    [Collection("Site")]
    public class WebContentTests
    {
        private const string ListPage = "Seltefen/WebContent/WebContentList.aspx";
        private const string ProductList = "Seltefen/WebProduct/WebProductList.aspx";
        private const string ProductForm = "Seltefen/WebProduct/WebProductForm.aspx?RowEditId=";
        /// <summary>
        /// These pages are fixed to product 934, whose rows Put recreates; the payment modes URL
        /// also carries the description Put inserts, with '+' for each space as in form encoding.
        /// </summary>
        private const string Templates = "Seltefen/WebProduct/WebProductRechargeTemplateForm.aspx?WPD_ID=934";
        private const string Objects = "Seltefen/WebProduct/WebProductSecurityObjectsForm.aspx?WPD_ID=934";
        private const string Taxes = "Seltefen/WebProduct/WebProductTaxForm.aspx?WPD_ID=934";
        private const string PaymentModes = "Seltefen/WebProduct/WebProductXPaymentModesForm.aspx?WPD_ID=934&WPD_DESC=PRODUTO+934";
        private const string MailPage = "Seltefen/EmailManagement/EmailManagement.aspx";
        private readonly SiteFixture gSite;
        /// <summary>
        /// Filled into each {0} of the insert test data, the filter and the expected row, so a test
        /// looks for the same description its own save produced.
        /// </summary>
        private readonly string gStamp = Unique(8).ToString();

        public WebContentTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        private Browser Open(string pPage)
        {
            return new Browser(gSite, pPage);
        }

        /// <summary>Content 934, product 934 (with no conditions, templates, objects, fees or payment modes but those of
        /// pRows) or mails of sender 934, as a test needs them.</summary>
        private static void Put(string pRows)
        {
            // The deletes run before the inserts, so Put can be called any number of times without
            // key clashes. The SENDMAILS range 934..955 covers every mail Mails creates. pRows is
            // appended after the last semicolon, so it must be whole statements, or "" for none.
            SiteDatabase.Run(@"DELETE FROM WEBCONTENT WHERE WC_ID = 934; DELETE FROM WEBPRODUCT WHERE WPD_ID = 934;
                DELETE FROM WEBPRODUCTXWEBPRODUCTCONDITION WHERE WPD_ID = 934; DELETE FROM WEBPRODUCTRECHARGETEMPLATE WHERE WPD_ID = 934;
                DELETE FROM SECURITYOBJECTSXWEBPRODUCTS WHERE WPD_ID = 934; DELETE FROM WEBPRODUCTTAX WHERE WPD_ID = 934;
                DELETE FROM WEBPRODUCTXPAYMENTMODES WHERE WPD_ID = 934; DELETE FROM SENDMAILS WHERE SMA_ID BETWEEN 934 AND 955;
                INSERT INTO WEBCONTENT (WC_ID, WC_DESC, SF_ID, WCT_ID, WCG_ID, WC_TITLE, WC_TEXT, WC_STARTDATE, WC_PRIORITY, WC_STATUS)
                VALUES (934, 'NEWSLETTER 934', 1, 1, 1, 'NEWS', 'TEXT', DATE '2026-03-01', 1, 'A');
                INSERT INTO WEBPRODUCT (WPD_ID, WPD_DESC, WPD_SHORTDESC, PRV_ID, WPD_MAXVALUE, WPD_STATUS) VALUES (934, 'PRODUTO 934', 'P934', 150, 200, 'A');" + pRows);
        }

        /// <summary>Mails 934..955 (those up to 954 of sender934@127.0.0.1), pRows their "(SMA_ID, SMA_TO, SMA_STATUS, SMA_REGDATE)".</summary>
        private static void Mails(string pRows)
        {
            // pRows may be a VALUES list or a SELECT, as the paging test uses. Mail 955 is left
            // out of the UPDATE, so the sender filter the mail tests apply does not match it.
            Put("INSERT INTO SENDMAILS (SMA_ID, SMA_TO, SMA_STATUS, SMA_REGDATE) " + pRows + "; UPDATE SENDMAILS SET SMA_FROM = 'sender934@127.0.0.1' WHERE SMA_ID BETWEEN 934 AND 954;");
        }

        /// <summary>Opens the search pop-up that the opener's icon opens (its query string), filtered with pFilter, and
        /// gives the id and text its first row's select button hands back to the opener's pIdField and pTextFields.</summary>
        private Match PopUpChoice(string pOpener, string pFilter, string pIdField, string pTextFields)
        {
            // The markup holds apostrophes as &#39;, and the lazy group stops at the first closing
            // one. HtmlDecode then turns encoded characters, such as &amp;, back into a usable
            // query string.
            string lPopUp = WebUtility.HtmlDecode(Regex.Match(pOpener, "popUpSearchList\\(&#39;(.*?)&#39;").Groups[1].Value);
            // Regex.Match returns the first match, so the first row's SelectValue call is taken:
            // group 1 is the numeric id and group 2 the text up to the next '&'. Regex.Escape is
            // needed because pTextFields can join two control ids with '|', which unescaped would
            // act as an alternation.
            return Regex.Match(Open("Seltefen/WebProduct/" + lPopUp).Click("btnFilter", pFilter).Html, "SelectValue\\(&#39;(\\d+)&#39;,&#39;([^&]*)&#39;,&#39;"
                + "ctl00_ContentPlaceHolder1_" + pIdField + "&#39;,&#39;" + Regex.Escape(pTextFields) + "&#39;\\)");
        }

        /// <summary>"control=value" as { control, value }.</summary>
        private static string[] Pair(string pSet)
        {
            // Splits at the first '=', so a value may itself contain '='. For example
            // "txtValue=10,00" gives { "txtValue", "10,00" } and "txtTaxValue=" gives an empty
            // value. A string without '=' makes Substring throw ArgumentOutOfRangeException.
            return new[] { pSet.Substring(0, pSet.IndexOf('=')), pSet.Substring(pSet.IndexOf('=') + 1) };
        }

        // ---- Web contents

        [Fact]
        public void WebContentListShowsTheSeededContentWithItsDates()
        {
            // No Put here: content 7 is read as found, with its dates shown as day/month/year.
            string lHtml = new Browser(gSite, ListPage).Html;

            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdWebContent\"", lHtml);
            Assert.Contains("<td>7</td><td>RECHARGE RECEIPT</td><td>05/01/2026</td><td>31/12/2026</td>", lHtml);
        }

        [Theory]
        [InlineData(ListPage, "btnInsertContent", "txtDesc=AVISO {0}", "</td><td>AVISO {0}</td><td>01/04/2026</td><td>30/04/2026</td>",
            "txtDesc=AVISO {0}", "txtStartDate=01/04/2026", "txtEndDate=30/04/2026", "ddlSoftware=1", "ddlGroup=1", "ddlType=1", "txtEditTitle=Aviso", "txtEditText=Texto")]
        [InlineData(ProductList, "btnInsert", "txtDescription=PRODUTO {0}", "</td><td>PRODUTO {0}</td><td>P{0}</td>", "txtDescription=PRODUTO {0}",
            "txtShortDescription=P{0}", "ddlApplication=1|100", "ddlCardDesign=4", "ddlUserType=5", "hidProviderId=150", "ddlSkin=340", "txtCardValue=7,50")]
        public void ListInsertSavesANewRow(string pList, string pInsert, string pFilter, string pRow, params string[] pSets)
        {
            // The values use a decimal comma ("7,50"), and a dropdown value may hold a pipe
            // ("1|100"); both are posted as written.
            Browser lPage = Open(pList).Click(pInsert);
            lPage.Click("btnSave", pSets.Select(s => string.Format(s, gStamp)).ToArray());

            // The save is expected to return to the list page. The list is then opened again and
            // filtered by the stamped description to find the new row.
            Assert.EndsWith(pList, lPage.Location);
            Assert.Contains(string.Format(pRow, gStamp), lPage.Open(pList).Click("btnFilter", string.Format(pFilter, gStamp)).Html);
        }

        /// <summary>Row 934, filtered with pFilter, opens in its form pForm showing pShown; the save of pSets updates it.</summary>
        [Theory]
        [InlineData(ListPage, "txtCod=934", "imgEdit", "Seltefen/WebContent/WebContentForm.aspx?RowEditId=934", "txtDesc=NEWSLETTER 934", "txtEditTitle=NEWS OF MARCH", "txtEndDate=31/03/2026")]
        [InlineData(ProductList, "txtDescription=PRODUTO 934", "imbEdit", ProductForm + "934", "txtMaxSellValue=200,00", "txtDescription=PRODUTO 934 ALTERADO", "ddlApplication=1|100", "txtMaxSellValue=250,50")]
        public void ListEditOpensTheFormWhoseSaveUpdatesTheRow(string pList, string pFilter, string pEdit, string pForm, string pShown, params string[] pSets)
        {
            // Put resets row 934, so the value shown before the save is the one Put inserted; for
            // example, max value 200 appears as "200,00".
            Put("");
            Browser lPage = Open(pList).Click("btnFilter", pFilter).Click(pEdit);
            Assert.EndsWith(pForm, lPage.Location);
            Assert.Equal(Pair(pShown)[1], lPage.Value(Pair(pShown)[0]));

            // The form is opened again so the asserts read what was stored, not the values just
            // posted.
            lPage.Click("btnSave", pSets).Open(pForm);

            foreach (string lSet in pSets)
                Assert.Equal(Pair(lSet)[1], lPage.Value(Pair(lSet)[0]));
        }

        [Theory]
        [InlineData(ListPage, "txtCod=934", "imgDelete", "NEWSLETTER 934")]
        [InlineData(ProductList, "txtDescription=PRODUTO 934", "imbDelete", "<td>934</td>")]
        public void ListDeleteRemovesTheRow(string pList, string pFilter, string pButton, string pGone)
        {
            Put("");
            Browser lPage = Open(pList).Click("btnFilter", pFilter).Click(pButton);

            // Comparing arrays means the page must raise exactly this one alert.
            Assert.Equal(new[] { "DeleteSucessfuly" }, lPage.Alerts);
            Assert.DoesNotContain(pGone, lPage.Html);
        }

        // ---- Web products

        [Fact]
        public void WebProductProviderPopUpChoiceIsSaved()
        {
            Put("");
            Browser lForm = Open(ProductForm + "934");
            // The opener's pop-up hands the text to two controls joined by '|'; both ids must
            // match the markup for the regex to find the row.
            Match lChoice = PopUpChoice(lForm.Html, "txtName=PADARIA", "hidProviderId", "ctl00_ContentPlaceHolder1_txtProvider|ctl00_ContentPlaceHolder1_hiddenTxtProvider");

            // The hidden id and the hidden text are posted together, as the pop-up would set them.
            lForm.Click("btnSave", "hidProviderId=" + lChoice.Groups[1].Value, "hiddenTxtProvider=" + lChoice.Groups[2].Value);

            // After the reload, the provider's name and id come from the saved product, not from
            // the post.
            Assert.Equal("PADARIA CENTRAL LTDA", lForm.Open(ProductForm + "934").Value("txtProvider"));
            Assert.Equal("1001", lForm.Value("hidProviderId"));
        }

        [Fact]
        public void WebProductConditionsSaveTheChosenOnes()
        {
            Put("");
            Browser lPage = Open(ProductForm + "934").Click("btnConditions");
            Assert.EndsWith("WebProductConditionForm.aspx?WPD_ID=934", lPage.Location);

            // Only the second row's group (rdbValue1) is posted. The first group is left unposted
            // and is expected back as N after the save.
            lPage.Click("btnSave", "rdbValue1=S");

            Assert.EndsWith("WebProductForm.aspx?RowEditId=934", lPage.Location);
            string lHtml = lPage.Open("Seltefen/WebProduct/WebProductConditionForm.aspx?WPD_ID=934").Html;
            Assert.Contains("ctl01_rdbValueS\" type=\"radio\" name=\"rdbValue1\" checked=\"checked\"", lHtml);
            Assert.Contains("ctl00_rdbValueN\" type=\"radio\" name=\"rdbValue0\" checked=\"checked\"", lHtml);
        }

        // ---- a product's recharge templates, security objects, fee bands and payment modes

        private const string Template934 = "INSERT INTO WEBPRODUCTRECHARGETEMPLATE (WPD_ID, WPDRT_SEQNBR, WPDRT_DESC, WPDRT_VALUE, WPDRT_PRIORITY, WPDRT_STATUS) VALUES (934, 1, 'RECARGA 934', 10, 1, 'A');";
        /// <summary>
        /// Object 2100 is later switched to 51 by the edit test, whose row shows that object's own
        /// name.
        /// </summary>
        private const string Object934 = "INSERT INTO SECURITYOBJECTSXWEBPRODUCTS (SOWPD_ID, SO_OBJECTID, WPD_ID, SOWPD_STATUS) VALUES (934, 2100, 934, 'A');";
        /// <summary>
        /// Fee type 1 is shown as an amount (R$), while type 2 in the insert tests is shown as a
        /// percentage.
        /// </summary>
        private const string Tax934 = "INSERT INTO WEBPRODUCTTAX (WPDT_ID, WPD_ID, WPDTT_ID, WPDT_MINVALUE, WPDT_MAXVALUE, WPDT_ADMINTAX, WPDT_STATUS) VALUES (934, 934, 1, 0, 50, 1, 'A');";
        /// <summary>
        /// These values reappear in the payment mode edit and status tests: min 1, max 90, at most
        /// 2.
        /// </summary>
        private const string PaymentMode934 = "INSERT INTO WEBPRODUCTXPAYMENTMODES (WPDPM_ID, WPD_ID, PM_CODE, WPDPM_MINVALUE, WPDPM_MAXVALUE, WPDPM_MAXTIMES, WPDPM_STATUS) VALUES (934, 934, 340, 1, 90, 2, 'A');";

        /// <summary>Product 340's form button pButton leads to pPage, which lists pRow.</summary>
        [Theory]
        [InlineData("btnRechargeTemplate", "WebProductRechargeTemplateForm.aspx?WPD_ID=340", "<td>RECARGA SEMANAL</td><td>1</td><td>R$ 25,00</td>")]
        [InlineData("btnSecurity", "WebProductSecurityObjectsForm.aspx?WPD_ID=340", "<td>2100</td><td>RECARGA PELA INTERNET</td>")]
        [InlineData("btnAdminTax", "WebProductTaxForm.aspx?WPD_ID=340", "<td>R$ 0,00</td><td>R$ 100,00</td><td>R$ 2,50</td>")]
        [InlineData("btnPaymentModes", "WebProductXPaymentModesForm.aspx?WPD_ID=340&WPD_DESC=VALE+TRANSPORTE+PELA+INTERNET", "<td>340</td><td>R$ 10,00</td><td>R$ 500,00</td><td>3</td>")]
        public void ProductFormButtonListsTheProductsRows(string pButton, string pPage, string pRow)
        {
            // Product 340 is never reset or changed by these tests, so each button's page lists
            // its rows as found.
            Browser lPage = Open(ProductForm + "340").Click(pButton);

            Assert.EndsWith(pPage, lPage.Location);
            Assert.Contains(pRow, lPage.Html);
        }

        /// <summary>With pRows of product 934 in place, pButton of pPage (with pSets) answers pAlert and shows pRow.</summary>
        private Browser Saves(string pRows, string pPage, string pButton, string pAlert, string pRow, params string[] pSets)
        {
            // The Browser is returned so callers can assert more. Passing "" as pRow always passes
            // the Contains check, which the delete tests use to skip it.
            Put(pRows);
            Browser lPage = Open(pPage).Click(pButton, pSets);

            Assert.Equal(new[] { pAlert }, lPage.Alerts);
            Assert.Contains(pRow, lPage.Html);
            return lPage;
        }

        [Theory]
        [InlineData(Templates, "btnInsert", "InsertSucessfuly", "<td>RECARGA DIARIA</td><td>3</td><td>R$ 5,50</td>", "txtDescription=RECARGA DIARIA", "txtPriority=3", "txtValue=5,50")]
        [InlineData(Taxes, "btnInsert", "InsertSucessfuly", "<td>R$ 100,01</td><td>R$ 500,00</td><td>1,50%</td>", "txtMinValue=100,01", "txtMaxValue=500", "ddlTaxType=2", "txtTaxValue=1,5")]
        [InlineData(PaymentModes, "btnSave", "SAVE_SUCCESSFULLY", "<td>341</td><td>R$ 20,00</td><td>R$ 300,00</td><td>1</td>", "ddlPaymentMode=341", "txtMinValue=20,00", "txtMaxValue=300,00", "txtMaxQuantity=1")]
        public void ProductPageInsertAddsTheRow(string pPage, string pButton, string pAlert, string pRow, params string[] pSets)
        {
            // No extra rows are put in place; the page starts with product 934 and nothing under
            // it.
            Saves("", pPage, pButton, pAlert, pRow, pSets);
        }

        [Fact]
        public void FeeBandWithoutAFeeIsSavedWithNone()
        {
            // An empty fee value is posted, and the band is expected to save and show 0,00%, just
            // as 1,5 shows as 1,50%.
            Saves("", Taxes, "btnInsert", "InsertSucessfuly", "<td>R$ 10,00</td><td>R$ 20,00</td><td>0,00%</td>", "txtMinValue=10", "txtMaxValue=20", "ddlTaxType=2", "txtTaxValue=");
        }

        [Fact]
        public void SecurityObjectInsertTakesThePopUpsChoice()
        {
            // Product 934 has to exist before its objects page is read for the pop-up link. Saves
            // runs Put again, which recreates the same rows.
            Put("");
            Match lChoice = PopUpChoice(Open(Objects).Html, "txtCode=2100", "hidSoObjectId", "ctl00_ContentPlaceHolder1_txtSecurityObject");

            // Group 1 is the object id from the pop-up row and group 2 its text, posted as the
            // pop-up would leave them.
            Saves("", Objects, "btnInsert", "InsertSucessfuly", "<td>2100</td><td>RECARGA PELA INTERNET</td>",
                "hidSoObjectId=" + lChoice.Groups[1].Value, "txtSecurityObject=" + lChoice.Groups[2].Value);
        }

        /// <summary>The row's edit button of pPage shows pShown ("control=value"); pSave with pSet updates the row to pRow.</summary>
        [Theory]
        [InlineData(Template934, Templates, "imbEdit", "txtValue=10,00", "btnUpate", "txtValue=12,50", "UpdateSucessfuly", "<td>RECARGA 934</td><td>1</td><td>R$ 12,50</td>")]
        [InlineData(Object934, Objects, "imbEdit", "txtSecurityObject=RECARGA PELA INTERNET", "btnUpate", "hidSoObjectId=51", "UpdateSucessfuly", "<td>51</td><td>ORDENS DE PAGAMENTO</td>")]
        [InlineData(Tax934, Taxes, "imbEdit", "txtMaxValue=50,00", "btnUpate", "txtTaxValue=3", "UpdateSucessfuly", "<td>R$ 0,00</td><td>R$ 50,00</td><td>R$ 3,00</td>")]
        [InlineData(PaymentMode934, PaymentModes, "imgEdit", "txtMaxValue=90,00", "btnSave", "txtMaxValue=95,00", "SAVE_SUCCESSFULLY", "<td>340</td><td>R$ 1,00</td><td>R$ 95,00</td><td>2</td>")]
        public void ProductPageEditUpdatesTheRow(string pRows, string pPage, string pEdit, string pShown, string pSave, string pSet, string pAlert, string pRow)
        {
            Put(pRows);
            // The edit buttons are named imbEdit or imgEdit depending on the page, so the name
            // comes from the test data.
            Browser lPage = Open(pPage).Click(pEdit);
            Assert.Equal(Pair(pShown)[1], lPage.Value(Pair(pShown)[0]));

            // Only one field is posted. In the objects case just the id changes, yet the row shows
            // the new object's name, so the name follows the id.
            lPage.Click(pSave, pSet);

            Assert.Equal(new[] { pAlert }, lPage.Alerts);
            Assert.Contains(pRow, lPage.Html);
        }

        [Theory]
        [InlineData(Template934, Templates, "imbDelete", "RECARGA 934")]
        [InlineData(Object934, Objects, "imbDelete", "<td>2100</td>")]
        [InlineData(Tax934, Taxes, "imbDelete", "R$ 50,00")]
        public void ProductPageDeleteRemovesTheRow(string pRows, string pPage, string pButton, string pGone)
        {
            // pRow is "", so only the alert is checked inside Saves, and absence is checked here.
            Assert.DoesNotContain(pGone, Saves(pRows, pPage, pButton, "DeleteSucessfuly", "").Html);
        }

        [Fact]
        public void PaymentModeStatusButtonDeactivatesIt()
        {
            // On this page the delete button switches the status instead of removing the row, so
            // the row stays and shows the inactive icon.
            Saves(PaymentMode934, PaymentModes, "imgDelete", "SAVE_SUCCESSFULLY", "title=\"Inactive - click to activate\" src=\"../../Images/check.gif\"");
        }

        // ---- the e-mail queue (SENDMAILS, sent by the Services job SendMails)

        [Fact]
        public void MailListSortsByRecipient()
        {
            Mails("VALUES (934, 'b934@127.0.0.1', 'S', DATE '2026-03-02'), (935, 'a934@127.0.0.1', 'S', DATE '2026-03-01')");
            Browser lPage = Open(MailPage).Click("btnFilter", "txtEmailFrom=sender934@127.0.0.1");
            // Under the list's first order, mail 934 (recipient b, 2 March) comes before 935
            // (recipient a, 1 March).
            Assert.True(lPage.Html.IndexOf("<td>934</td>") < lPage.Html.IndexOf("<td>935</td>"));

            // Posts the grid's sort event by SMA_TO, which puts a934 (mail 935) ahead of b934
            // (mail 934).
            lPage.Raise("grdSendMails", "Sort$SMA_TO");

            Assert.True(lPage.Html.IndexOf("<td>935</td>") < lPage.Html.IndexOf("<td>934</td>"));
        }

        [Fact]
        public void MailListPagesOnToTheNextPage()
        {
            // SEQ runs 0..20, giving 21 mails, 934..954. SIGN(SEQ) is 0 only for SEQ 0, so mail
            // 934 is dated 1 March and the other 20 are dated 2 March.
            Mails("SELECT 934 + SEQ, 'p934@127.0.0.1', 'S', DATE '2026-03-01' + INTERVAL SIGN(SEQ) DAY FROM SEQ_0_TO_20");
            Browser lPage = Open(MailPage).Click("btnFilter", "txtEmailFrom=sender934@127.0.0.1");
            // Mail 934 is not on the first page, even though the filter matches all 21 mails.
            Assert.DoesNotContain("<td>934</td>", lPage.Html);

            // Posts the pager's next-page link as the event target, with an empty argument.
            lPage.Raise("Wuc_Paginacao1$lnkProxima", "");

            Assert.Contains("<td>934</td>", lPage.Html);
            // The second page shows 934 but not 935, so 934 is the only one of the 21 mails left
            // after the first page.
            Assert.DoesNotContain("<td>935</td>", lPage.Html);
        }

        /// <summary>A mail's send button puts it back in the queue (N, which the job SendMails sends), its other
        /// button puts it aside (I).</summary>
        [Theory]
        [InlineData("I", "imbSendMail", "N")]
        [InlineData("N", "imbInactiveMail", "I")]
        public void MailRowButtonSetsItsStatus(string pStatus, string pButton, string pNew)
        {
            Mails("VALUES (934, 'c934@127.0.0.1', '" + pStatus + "', DATE '2026-03-01')");

            // The status cell sits just before the id cell, so this pair shows the mail's new
            // status.
            Assert.Contains("<td>" + pNew + "</td><td>934</td>", Open(MailPage).Click("btnFilter", "txtEmailFrom=sender934@127.0.0.1").Click(pButton).Html);
        }

        /// <summary>Send and Inactivate act on the ticked mails (pTick a row's box), or with the header box ticked on every
        /// mail of the filter, and on no other (mail 955 of another sender).</summary>
        [Theory]
        [InlineData("I", "I", "grdSendMails$ctl02$chkAdd", "btnSendMails", "N", "I")]
        [InlineData("N", "S", "grdSendMails$ctl01$chkAddAll", "btnInactiveMails", "I", "I")]
        public void MailButtonsActOnTheTickedMails(string p934, string p935, string pTick, string pButton, string p934After, string p935After)
        {
            // Mails 934 and 935 belong to the filtered sender. Mail 955 has status N and is
            // outside the sender filter, so it shows whether the buttons reach mails that are not
            // listed.
            Mails("VALUES (934, 'c934@127.0.0.1', '" + p934 + "', DATE '2026-03-02'), (935, 'd934@127.0.0.1', '" + p935 + "', DATE '2026-03-01'), (955, 'e934@127.0.0.1', 'N', DATE '2026-03-01')");
            Browser lPage = Open(MailPage).Click("btnFilter", "txtEmailFrom=sender934@127.0.0.1");

            // In the grid, ctl01 is the header row and ctl02 the first data row. The first case
            // ticks only mail 934 (dated later, listed first); the second ticks the header box.
            lPage.Click(pButton, "ctl00$ContentPlaceHolder1$" + pTick + "=on");

            Assert.Contains("<td>" + p934After + "</td><td>934</td>", lPage.Html);
            // In the first case, 935 was not ticked and stays I. In the second case, 935 goes from
            // S to I, because the header box acts on every listed mail.
            Assert.Contains("<td>" + p935After + "</td><td>935</td>", lPage.Html);
            // The sender filter is cleared and the list filtered by 955's recipient, to show that
            // 955 kept status N.
            Assert.Contains("<td>N</td><td>955</td>", lPage.Click("btnFilter", "txtEmailFrom=", "txtEmailTo=e934@127.0.0.1").Html);
        }
    }
}

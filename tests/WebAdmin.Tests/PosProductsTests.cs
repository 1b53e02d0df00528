using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>POS product catalogue and payment modes (area A04): the lists of products, card actions, main
    /// groups, payment modes, product groups and product conditions filter, open a row in its form and delete
    /// it; the forms insert and update, the product form adds and removes locations and conditions, the
    /// payment mode and condition forms link the devices and products moved to their chosen list. Rows of
    /// db/104_posproducts.sql and db/904_posproducts_rows.sql; a row a test deletes is put there first.</summary>
    [Collection("Site")]
    public class PosProductsTests
    {
        private const string Dir = "Seltefen/POSSys/";
        private const string ListPage = Dir + "Pos_Products_List.aspx";
        private readonly SiteFixture gSite;
        private readonly string gStamp = DateTime.Now.Ticks.ToString();

        public PosProductsTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        #region Browser

        /// <summary>A browser signed in as the administrator, and the page it has open.</summary>
        private sealed class Browser
        {
            public HttpClient Client;
            public string Url;
            public string Page;
            public string Html;
            public HttpResponseMessage Response;
        }

        private Browser Open(string pPage)
        {
            Browser lBrowser = new Browser { Client = gSite.NewClient(), Url = gSite.Url };
            Assert.Equal(HttpStatusCode.Found, lBrowser.Client.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", pPage)).Result.StatusCode);
            return Go(lBrowser, pPage);
        }

        private static Browser Go(Browser pBrowser, string pPage)
        {
            pBrowser.Page = pPage;
            pBrowser.Response = pBrowser.Client.GetAsync(pBrowser.Url + pPage).Result;
            pBrowser.Html = pBrowser.Response.Content.ReadAsStringAsync().Result;
            Assert.Equal(HttpStatusCode.OK, pBrowser.Response.StatusCode);
            return pBrowser;
        }

        /// <summary>Posts the open page's form as a browser does (its inputs and the selected option of each
        /// single list), with pSets ("control=value", the control's name or the end of it) on top.</summary>
        private static Browser Post(Browser pBrowser, params string[] pSets)
        {
            List<KeyValuePair<string, string>> lFields = new List<KeyValuePair<string, string>>();
            foreach (Match lInput in Regex.Matches(pBrowser.Html, "<input[^>]*>"))
            {
                string lName = Attribute(lInput.Value, "name"), lType = Attribute(lInput.Value, "type") ?? "text";
                if (lName == null || lType == "submit" || lType == "image" || lType == "button") continue;
                lFields.Add(new KeyValuePair<string, string>(lName, WebUtility.HtmlDecode(Attribute(lInput.Value, "value") ?? "")));
            }
            foreach (Match lSelect in Regex.Matches(pBrowser.Html, "(<select[^>]*>)(.*?)</select>", RegexOptions.Singleline))
            {
                if (lSelect.Groups[1].Value.Contains("multiple")) continue;
                Match lOption = Regex.Match(lSelect.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!lOption.Success) lOption = Regex.Match(lSelect.Groups[2].Value, "<option value=\"([^\"]*)\"");
                lFields.Add(new KeyValuePair<string, string>(Attribute(lSelect.Groups[1].Value, "name"), WebUtility.HtmlDecode(lOption.Groups[1].Value)));
            }
            foreach (string lSet in pSets)
            {
                string lKey = lSet.Substring(0, lSet.IndexOf('=')), lValue = lSet.Substring(lKey.Length + 1);
                string lName = Regex.Matches(pBrowser.Html, "name=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value)
                    .FirstOrDefault(n => n == lKey || n.EndsWith("$" + lKey)) ?? lKey;
                lFields.RemoveAll(f => f.Key == lName);
                lFields.Add(new KeyValuePair<string, string>(lName, lValue));
            }
            pBrowser.Response = pBrowser.Client.PostAsync(pBrowser.Url + pBrowser.Page, new FormUrlEncodedContent(lFields)).Result;
            pBrowser.Html = pBrowser.Response.Content.ReadAsStringAsync().Result;
            Assert.NotEqual(HttpStatusCode.InternalServerError, pBrowser.Response.StatusCode);
            return pBrowser;
        }

        private static string Attribute(string pTag, string pName)
        {
            Match lMatch = Regex.Match(pTag, " " + pName + "=\"([^\"]*)\"");
            return lMatch.Success ? lMatch.Groups[1].Value : null;
        }

        /// <summary>The two fields a browser posts for a click on the image button pName.</summary>
        private static string[] Click(string pName)
        {
            return new[] { pName + ".x=1", pName + ".y=1" };
        }

        /// <summary>The delete button (imbDelete) of the row of grid pGrid whose first shown cell is pCode.</summary>
        private static string DeleteButton(string pHtml, string pGrid, string pCode)
        {
            string lGrid = Regex.Match(pHtml, "<table[^>]*id=\"ctl00_ContentPlaceHolder1_" + pGrid + "\".*?</table>", RegexOptions.Singleline).Value;
            Match lRow = Regex.Match(lGrid, "<tr>\\s*<td>" + pCode + "</td>((?!</tr>).)*name=\"([^\"]*imbDelete)\"", RegexOptions.Singleline);
            Assert.True(lRow.Success, "no row " + pCode + " in " + pGrid);
            return lRow.Groups[2].Value;
        }

        /// <summary>Follows the redirect a save or row command answered with.</summary>
        private static Browser Follow(Browser pBrowser, string pPage)
        {
            Assert.Equal(HttpStatusCode.Found, pBrowser.Response.StatusCode);
            Assert.EndsWith(pPage, pBrowser.Response.Headers.Location.OriginalString);
            return Go(pBrowser, Dir + pPage);
        }

        /// <summary>Runs SQL on the site's database (the mariadb client): puts in place a row a test deletes.</summary>
        internal static void Sql(string pStatements)
        {
            ProcessStartInfo lInfo = new ProcessStartInfo("mariadb", "--no-defaults -h127.0.0.1 -P" + (Environment.GetEnvironmentVariable("MERCURY_DB_PORT") ?? "13306") + " -umercury -pmercury mercury")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true };
            using (Process lProcess = Process.Start(lInfo))
            {
                lProcess.StandardInput.Write(pStatements);
                lProcess.StandardInput.Close();
                string lError = lProcess.StandardError.ReadToEnd();
                lProcess.WaitForExit();
                Assert.True(lProcess.ExitCode == 0, lError);
            }
        }

        /// <summary>Filters the list pList with pSets.</summary>
        private Browser Filter(string pList, params string[] pSets)
        {
            return Post(Open(Dir + pList), pSets.Concat(new[] { "btnFilter=Filter" }).ToArray());
        }

        #endregion

        #region Lists and forms

        [Fact]
        public void ProductListShowsTheSeededProductWithItsStatus()
        {
            Browser lList = Open(ListPage);

            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdPos_Products\"", lList.Html);
            Assert.Contains("<td>1</td><td>VALE TRANSPORTE</td><td>RECARGA VALE TRANSPORTE</td><td>Select active</td>", lList.Html);
        }

        [Theory]
        [InlineData("Pos_Products_List.aspx", "txtDescription=vale transp", "<td>1</td><td>VALE TRANSPORTE</td>", "<td>2</td>")]
        [InlineData("Pos_CardActions_List.aspx", "txtDescription=vale", "<td>1</td><td>RECARGA VALE TRANSPORTE</td><td>Select status active</td>", "<td>2</td>")]
        [InlineData("Pos_MainGroups_List.aspx", "ddlStatus=I", "<td>2</td><td>SERVICOS</td><td>SERVICOS DE ATENDIMENTO</td><td>Status inactive</td>", "<td>1</td>")]
        [InlineData("Pos_PaymentModes_List.aspx", "txtShortDescription=dinh", "<td>1</td><td>DINHEIRO</td><td>PAGAMENTO EM DINHEIRO</td><td>Status active</td>", "<td>2</td>")]
        [InlineData("Pos_ProdGroups_List.aspx", "txtLongDescription=de cartao", "<td>1</td><td>RECARGAS</td><td>RECARGAS DE CARTAO</td><td>Status active</td>", "<td>2</td>")]
        [InlineData("Pos_ProductsConditions_List.aspx", "txtDescription=estud", "<td>1</td><td>ESTUDANTE</td>", "<td>2</td>")]
        public void ListFilterKeepsTheMatchingRows(string pList, string pFilter, string pShown, string pHidden)
        {
            Browser lList = Filter(pList, pFilter);

            Assert.Contains(pShown, lList.Html);
            Assert.DoesNotContain(pHidden, lList.Html);
        }

        /// <summary>A row's Edit (its row index) opens the form with the row's code as RowEditId; the form shows
        /// the row (pValue) and what hangs on it (pPattern).</summary>
        [Theory]
        [InlineData("Pos_Products_List.aspx", "grdPos_Products", "Pos_Products_Form.aspx", "value=\"VALE TRANSPORTE\"", "<option selected=\"selected\" value=\"100\">100 - VALE TRANSPORTE</option>")]
        [InlineData("Pos_CardActions_List.aspx", "grdPos_CardActions", "Pos_CardActions_Form.aspx", "value=\"RECARGA VALE TRANSPORTE\"", "<option selected=\"selected\" value=\"1\\|100\">100 - VALE TRANSPORTE</option>")]
        [InlineData("Pos_PaymentModes_List.aspx", "grdPos_PaymentModes", "Pos_PaymentModes_Form.aspx", "value=\"DINHEIRO\"", "lstDevicesSelected\"[^>]*>\\s*<option value=\"1\">POS LOJA CENTRO</option>")]
        [InlineData("Pos_ProdGroups_List.aspx", "grdPos_ProdGroups", "Pos_ProdGroups_Form.aspx", "value=\"RECARGAS\"", "value=\"RECARGAS DE CARTAO\"")]
        [InlineData("Pos_ProductsConditions_List.aspx", "grdPos_ProductsConditions", "Pos_ProductsConditions_Form.aspx", "value=\"ESTUDANTE\"", "lstProductsSelected\"[^>]*>\\s*<option value=\"1\">VALE TRANSPORTE</option>")]
        public void ListEditOpensTheRowInItsForm(string pList, string pGrid, string pForm, string pValue, string pPattern)
        {
            Browser lForm = Follow(Post(Open(Dir + pList), "__EVENTTARGET=ctl00$ContentPlaceHolder1$" + pGrid, "__EVENTARGUMENT=Edit$0"), pForm + "?RowEditId=1");

            Assert.Contains(pValue, lForm.Html);
            Assert.Matches(pPattern, lForm.Html);
        }

        /// <summary>Row 9001 ('A APAGAR', put in place first), filtered by its code, goes with its delete button;
        /// the seeded row pKept stays.</summary>
        [Theory]
        [InlineData("Pos_Products_List.aspx", "grdPos_Products", "PP_CODE", "POS_PRODUCTS (PP_CODE, PP_SHORTDESC, PP_STATUS) VALUES (9001, 'A APAGAR', 'A')", "VALE TRANSPORTE")]
        [InlineData("Pos_CardActions_List.aspx", "grdPos_CardActions", "PCA_CODE", "POS_CARDACTIONS (PCA_CODE, PCA_DESC, PCA_STATUS) VALUES (9001, 'A APAGAR', 'A')", "RECARGA VALE TRANSPORTE")]
        [InlineData("Pos_MainGroups_List.aspx", "grdPos_MainGroups", "PMG_CODE", "POS_MAINGROUPS (PMG_CODE, PMG_SHORTDESC, PMG_STATUS) VALUES (9001, 'A APAGAR', 'A')", "PRODUTOS DE TRANSPORTE")]
        [InlineData("Pos_PaymentModes_List.aspx", "grdPos_PaymentModes", "PPM_CODE", "POS_PAYMENTMODES (PPM_CODE, PPM_SHORTDESC, PPM_STATUS) VALUES (9001, 'A APAGAR', 'A')", "PAGAMENTO EM DINHEIRO")]
        [InlineData("Pos_ProdGroups_List.aspx", "grdPos_ProdGroups", "PPG_CODE", "POS_PRODGROUPS (PPG_CODE, PPG_SHORTDESC, PPG_STATUS) VALUES (9001, 'A APAGAR', 'A')", "RECARGAS DE CARTAO")]
        [InlineData("Pos_ProductsConditions_List.aspx", "grdPos_ProductsConditions", "PPC_CODE", "POS_PRODUCTSCONDITIONS (PPC_CODE, PPC_DESCRIPTION) VALUES (9001, 'A APAGAR')", "ESTUDANTE")]
        public void ListDeleteRemovesTheRowOnly(string pList, string pGrid, string pKey, string pInsert, string pKept)
        {
            Sql("DELETE FROM " + pInsert.Substring(0, pInsert.IndexOf(' ')) + " WHERE " + pKey + " = 9001; INSERT INTO " + pInsert + ";");
            Browser lList = Filter(pList, "txtID=9001");

            lList = Post(lList, Click(DeleteButton(lList.Html, pGrid, "9001")));

            Assert.Contains("alert(\"DELETE_SUCCESSFULLY\");", lList.Html);
            Assert.DoesNotContain("A APAGAR", lList.Html);
            Assert.Contains(pKept, Open(Dir + pList).Html);
        }

        /// <summary>The empty form saved with pSets ({0}: a stamp of the run) inserts the row: the list, filtered
        /// by the stamp in pFilter, shows it (pShown).</summary>
        [Theory]
        [InlineData("Pos_Products_Form.aspx", "Pos_Products_List.aspx", "txtDescription", "<td>NOVO {0}</td><td>PRODUTO {0}</td>",
            "txtShortDescription=NOVO {0}", "txtLongDescription=PRODUTO {0}", "txtPrice=1,50", "ddlGroup=1", "ddlMainGroup=1", "ddlCardApplicationAction=100", "ddlRechargeApplication=100")]
        [InlineData("Pos_CardActions_Form.aspx", "Pos_CardActions_List.aspx", "txtDescription", "<td>ACAO {0}</td>", "txtDescription=ACAO {0}", "ddlApplication=1|100", "ddlProduct=1")]
        [InlineData("Pos_PaymentModes_Form.aspx", "Pos_PaymentModes_List.aspx", "txtShortDescription", "<td>MODO {0}</td>", "txtShortDescription=MODO {0}")]
        [InlineData("Pos_ProdGroups_Form.aspx", "Pos_ProdGroups_List.aspx", "txtDescription", "<td>GRUPO {0}</td>", "txtShortDescription=GRUPO {0}")]
        [InlineData("Pos_ProductsConditions_Form.aspx", "Pos_ProductsConditions_List.aspx", "txtDescription", "<td>CONDICAO {0}</td>", "txtDescription=CONDICAO {0}")]
        public void FormSaveInsertsTheRow(string pForm, string pList, string pFilter, string pShown, params string[] pSets)
        {
            Browser lForm = Post(Open(Dir + pForm), pSets.Select(v => string.Format(v, gStamp)).Concat(new[] { "btnSave=Save" }).ToArray());

            Assert.Contains("alert(\"INSERT_SUCCESSFULLY\");", lForm.Html);
            Assert.Contains(string.Format(pShown, gStamp), Filter(pList, pFilter + "=" + gStamp).Html);
        }

        /// <summary>The form opened on row 2 and saved with pSet ({0}: a stamp of the run) goes back to the list,
        /// which shows the row updated (pShown).</summary>
        [Theory]
        [InlineData("Pos_Products_Form.aspx", "Pos_Products_List.aspx", "txtLongDescription=ESCOLAR {0}", "<td>2</td><td>PASSE ESCOLAR</td><td>ESCOLAR {0}</td>")]
        [InlineData("Pos_CardActions_Form.aspx", "Pos_CardActions_List.aspx", "txtDescription=ESCOLAR {0}", "<td>2</td><td>ESCOLAR {0}</td>")]
        [InlineData("Pos_PaymentModes_Form.aspx", "Pos_PaymentModes_List.aspx", "txtLongDescription=CARTAO {0}", "<td>2</td><td>CARTAO</td><td>CARTAO {0}</td>")]
        [InlineData("Pos_ProdGroups_Form.aspx", "Pos_ProdGroups_List.aspx", "txtLongDescription=CARTOES {0}", "<td>2</td><td>CARTOES</td><td>CARTOES {0}</td>")]
        [InlineData("Pos_ProductsConditions_Form.aspx", "Pos_ProductsConditions_List.aspx", "txtDescription=IDOSO {0}", "<td>2</td><td>IDOSO {0}</td>")]
        public void FormSaveUpdatesTheRow(string pForm, string pList, string pSet, string pShown)
        {
            Browser lList = Follow(Post(Open(Dir + pForm + "?RowEditId=2"), string.Format(pSet, gStamp), "btnSave=Save"), pList);

            Assert.Contains(string.Format(pShown, gStamp), lList.Html);
        }

        #endregion

        #region The product form's locations and conditions

        /// <summary>The product form's location or condition tab (pList, pButton) links product 2 to the row
        /// with code 2 and lists it (pShown).</summary>
        [Theory]
        [InlineData("POS_LOCATIONSXPRODUCTS", "ddlLocation", "LocationXProducts_btnInsert", "<td>2</td><td>TERMINAL NORTE</td>")]
        [InlineData("POS_PRODUCTSXPOSPRODCONDITIONS", "ddlCondition", "DeviceXCodition_btnInsert", "<td>2</td><td>IDOSO")]
        public void ProductFormAddsALink(string pTable, string pList, string pButton, string pShown)
        {
            Sql("DELETE FROM " + pTable + " WHERE PP_CODE = 2;");

            Browser lForm = Post(Open(Dir + "Pos_Products_Form.aspx?RowEditId=2"), pList + "=2", pButton + "=Insert");

            Assert.Contains("alert(\"INSERT_SUCCESSFULLY\");", lForm.Html);
            Assert.Contains(pShown, lForm.Html);
        }

        /// <summary>The delete button of a row (code 1) of the product form's grid pGrid removes product 2's link
        /// (pInsert, put in place first); product 1's link to the same row (seeded) stays.</summary>
        [Theory]
        [InlineData("POS_LOCATIONSXPRODUCTS (PL_CODE, PP_CODE) VALUES (1, 2)", "grdPos_LocationsXProducts", "<td>1</td><td>LOJA CENTRO</td>")]
        [InlineData("POS_PRODUCTSXPOSPRODCONDITIONS (PP_CODE, PPC_CODE, PPPPC_CODE) VALUES (2, 1, 9001)", "grdPos_DeviceXDeviceConditions", "<td>1</td><td>ESTUDANTE</td>")]
        public void ProductFormRemovesThisProductsLinkOnly(string pInsert, string pGrid, string pRow)
        {
            Sql("DELETE FROM " + pInsert.Substring(0, pInsert.IndexOf(' ')) + " WHERE PP_CODE = 2; INSERT INTO " + pInsert + ";");
            Browser lForm = Open(Dir + "Pos_Products_Form.aspx?RowEditId=2");

            lForm = Post(lForm, Click(DeleteButton(lForm.Html, pGrid, "1")));

            Assert.Contains("alert(\"DELETE_SUCCESSFULLY\");", lForm.Html);
            Assert.DoesNotContain(pRow, lForm.Html);
            Assert.Contains(pRow, Open(Dir + "Pos_Products_Form.aspx?RowEditId=1").Html);
        }

        #endregion

        #region Moving devices and products to the chosen list

        [Fact]
        public void PaymentModeFormSavesTheDevicesMovedToItsList()
        {
            Sql("DELETE FROM POS_DEVICEXPAYMENTMODES WHERE PPM_CODE = 2; INSERT INTO POS_DEVICEXPAYMENTMODES (PD_CODE, PPM_CODE) VALUES (2, 2);");
            Browser lForm = Post(Open(Dir + "Pos_PaymentModes_Form.aspx?RowEditId=2"), Click("ctl00$ContentPlaceHolder1$btnInsertAll"));
            lForm = Post(lForm, new[] { "lstDevicesSelected=1" }.Concat(Click("ctl00$ContentPlaceHolder1$btnRemoveSelected")).ToArray());
            Follow(Post(lForm, "btnSave=Save"), "Pos_PaymentModes_List.aspx");

            lForm = Open(Dir + "Pos_PaymentModes_Form.aspx?RowEditId=2");
            Assert.Matches("lstDevices\"[^>]*>\\s*<option value=\"1\">POS LOJA CENTRO</option>\\s*</select>", lForm.Html);
            Assert.Matches("lstDevicesSelected\"[^>]*>\\s*<option value=\"2\">POS QUIOSQUE</option>", lForm.Html);
        }

        [Fact]
        public void ProductConditionFormSavesTheProductsMovedToItsList()
        {
            Browser lForm = Post(Open(Dir + "Pos_ProductsConditions_Form.aspx?RowEditId=2"), Click("ctl00$ContentPlaceHolder1$btnRemoveAll"));
            lForm = Post(lForm, new[] { "lstProducts=2" }.Concat(Click("ctl00$ContentPlaceHolder1$btnInsertSelected")).ToArray());
            Follow(Post(lForm, "btnSave=Save"), "Pos_ProductsConditions_List.aspx");

            lForm = Open(Dir + "Pos_ProductsConditions_Form.aspx?RowEditId=2");
            Assert.Matches("lstProductsSelected\"[^>]*>\\s*<option value=\"2\">PASSE ESCOLAR</option>\\s*</select>", lForm.Html);
        }

        #endregion
    }
}

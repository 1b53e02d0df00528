/*
 * Tests the POS catalogue pages (products, card actions, main groups, payment modes, product
 * groups and product conditions) through a Browser on the shared SiteFixture. Most checks are
 * theories with one method per action and one InlineData row per page, naming the page, its grid
 * and the expected markup. Before a test deletes or relinks a row, SiteDatabase deletes and
 * reinserts that row's key, so the test starts from a known state. Inserts and updates format
 * gStamp into the text they post, so each test's rows differ from those of earlier tests.
 */
using System;
using System.Linq;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>POS product catalogue and payment modes: the lists of products, card actions, main
    /// groups, payment modes, product groups and product conditions filter, open a row in its form and delete
    /// it; the forms insert and update, the product form adds and removes locations and conditions, the
    /// payment mode and condition forms link the devices and products moved to their chosen list. Rows of
    /// db/104_posproducts.sql and db/904_posproducts_rows.sql; a row a test deletes is put there first.</summary>
    [Collection("Site")]
    public class PosProductsTests
    {
        /// <summary>
        /// Every page of these tests lies in this folder.
        /// </summary>
        private const string Dir = "Seltefen/POSSys/";
        private const string ListPage = Dir + "Pos_Products_List.aspx";
        private readonly SiteFixture gSite;
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own ticks value,
        /// which is formatted in wherever {0} appears.
        /// </summary>
        private readonly string gStamp = DateTime.Now.Ticks.ToString();

        public PosProductsTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>The list pList filtered with pSets.</summary>
        private Browser Filter(string pList, params string[] pSets)
        {
            // pSets are name=value pairs that are posted with the filter button.
            return new Browser(gSite, Dir + pList).Click("btnFilter", pSets);
        }

        #region Lists and forms

        [Fact]
        public void ProductListShowsTheSeededProductWithItsStatus()
        {
            Browser lList = new Browser(gSite, ListPage);

            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdPos_Products\"", lList.Html);
            // The grid renders the status as the text "Select active" rather than a code.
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
            // pHidden is the code cell of another seeded row that the filter must drop.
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
            // Edit$0 is the grid's postback for its first row, seeded code 1.
            Browser lForm = new Browser(gSite, Dir + pList).Raise(pGrid, "Edit$0");

            Assert.EndsWith(pForm + "?RowEditId=1", lForm.Location);
            Assert.Contains(pValue, lForm.Html);
            // pPattern is a regular expression. For example, "1\\|100" escapes the pipe, and
            // "[^>]*>\\s*" skips the select tag's attributes to reach its first option.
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
            // The table name is the text of pInsert up to the first space, for example
            // "POS_PRODUCTS". The delete and then the insert leave exactly one row 9001 however
            // earlier runs ended.
            SiteDatabase.Run("DELETE FROM " + pInsert.Substring(0, pInsert.IndexOf(' ')) + " WHERE " + pKey + " = 9001; INSERT INTO " + pInsert + ";");
            Browser lList = Filter(pList, "txtID=9001");

            // The delete button is looked up in the named grid, in the row whose cell reads 9001.
            lList.Click(lList.RowControl("<td>9001</td>", "imbDelete", pGrid));

            Assert.Contains("alert(\"DELETE_SUCCESSFULLY\");", lList.Html);
            Assert.DoesNotContain("A APAGAR", lList.Html);
            // A fresh unfiltered list must still show the seeded row, which proves the delete
            // removed row 9001 only.
            Assert.Contains(pKept, new Browser(gSite, Dir + pList).Html);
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
            // Each setting gets the stamp, so "txtShortDescription=NOVO {0}" posts NOVO followed
            // by the ticks value.
            Browser lForm = new Browser(gSite, Dir + pForm).Click("btnSave", pSets.Select(v => string.Format(v, gStamp)).ToArray());

            Assert.Contains("alert(\"INSERT_SUCCESSFULLY\");", lForm.Html);
            // Filtering on the stamp alone is enough to find the new row, since no other row
            // carries it.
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
            // Saving row 2 redirects to the list, which the Browser follows and then checks.
            Browser lList = new Browser(gSite, Dir + pForm + "?RowEditId=2").Click("btnSave", string.Format(pSet, gStamp));

            Assert.EndsWith(pList, lList.Location);
            Assert.Contains(string.Format(pShown, gStamp), lList.Html);
        }

        [Fact]
        public void ProductFormUpdateKeepsTheStockValues()
        {
            // The stock values are set directly before an unchanged save, so the later read shows
            // whether that save kept them.
            SiteDatabase.Run("UPDATE POS_PRODUCTS SET PP_CURRSTOCKQTY = 40, PP_MAXSTOCKQTY = 90 WHERE PP_CODE = 2;");
            Browser lList = new Browser(gSite, Dir + "Pos_Products_Form.aspx?RowEditId=2").Click("btnSave");

            Assert.EndsWith("Pos_Products_List.aspx", lList.Location);
            // Convert.ToInt32 turns the provider's numeric column types into plain integers for
            // the comparison.
            Assert.Equal("40 90", string.Join(" ", SiteDatabase.Query("SELECT PP_CURRSTOCKQTY, PP_MAXSTOCKQTY FROM POS_PRODUCTS WHERE PP_CODE = 2").Rows[0].ItemArray.Select(v => Convert.ToInt32(v))));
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
            // Product 2's links are cleared first, so the insert of code 2 cannot collide with a
            // link an earlier run left.
            SiteDatabase.Run("DELETE FROM " + pTable + " WHERE PP_CODE = 2;");

            // pList is the dropdown that picks the location or condition to link, here the one
            // with code 2.
            Browser lForm = new Browser(gSite, Dir + "Pos_Products_Form.aspx?RowEditId=2").Click(pButton, pList + "=2");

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
            // The same table-name cut as in the list delete theory is used here. Product 2 starts
            // with exactly one link, to row 1.
            SiteDatabase.Run("DELETE FROM " + pInsert.Substring(0, pInsert.IndexOf(' ')) + " WHERE PP_CODE = 2; INSERT INTO " + pInsert + ";");
            Browser lForm = new Browser(gSite, Dir + "Pos_Products_Form.aspx?RowEditId=2");

            // The delete button is taken from the grid row whose code cell reads 1.
            lForm.Click(lForm.RowControl("<td>1</td>", "imbDelete", pGrid));

            Assert.Contains("alert(\"DELETE_SUCCESSFULLY\");", lForm.Html);
            Assert.DoesNotContain(pRow, lForm.Html);
            // Product 1's form must still list its own seeded link to row 1.
            Assert.Contains(pRow, new Browser(gSite, Dir + "Pos_Products_Form.aspx?RowEditId=1").Html);
        }

        #endregion

        #region Moving devices and products to the chosen list

        [Fact]
        public void PaymentModeFormSavesTheDevicesMovedToItsList()
        {
            // Payment mode 2 starts linked to device 2 only.
            SiteDatabase.Run("DELETE FROM POS_DEVICEXPAYMENTMODES WHERE PPM_CODE = 2; INSERT INTO POS_DEVICEXPAYMENTMODES (PD_CODE, PPM_CODE) VALUES (2, 2);");
            // Insert-all moves both devices into the chosen list, and removing device 1 leaves
            // device 2 alone there before the save.
            Browser lForm = new Browser(gSite, Dir + "Pos_PaymentModes_Form.aspx?RowEditId=2").Click("btnInsertAll").Click("btnRemoveSelected", "lstDevicesSelected=1");
            Assert.EndsWith("Pos_PaymentModes_List.aspx", lForm.Click("btnSave").Location);

            lForm = new Browser(gSite, Dir + "Pos_PaymentModes_Form.aspx?RowEditId=2");
            // The closing select right after device 1 shows that it is the only device left in the
            // available list.
            Assert.Matches("lstDevices\"[^>]*>\\s*<option value=\"1\">POS LOJA CENTRO</option>\\s*</select>", lForm.Html);
            Assert.Matches("lstDevicesSelected\"[^>]*>\\s*<option value=\"2\">POS QUIOSQUE</option>", lForm.Html);
        }

        [Fact]
        public void ProductConditionFormSavesTheProductsMovedToItsList()
        {
            // Remove-all empties the chosen list, and then only product 2 is moved back in before
            // the save.
            Browser lForm = new Browser(gSite, Dir + "Pos_ProductsConditions_Form.aspx?RowEditId=2").Click("btnRemoveAll").Click("btnInsertSelected", "lstProducts=2");
            Assert.EndsWith("Pos_ProductsConditions_List.aspx", lForm.Click("btnSave").Location);

            lForm = new Browser(gSite, Dir + "Pos_ProductsConditions_Form.aspx?RowEditId=2");
            // The closing select right after product 2 shows that it is now the condition's only
            // product.
            Assert.Matches("lstProductsSelected\"[^>]*>\\s*<option value=\"2\">PASSE ESCOLAR</option>\\s*</select>", lForm.Html);
        }

        [Fact]
        public void ProductConditionFormKeepsMoreThanAHundredProducts()
        {
            // The same cleanup runs before the inserts and again in the finally block.
            const string lRows = "DELETE FROM POS_PRODUCTSXPOSPRODCONDITIONS WHERE PPC_CODE = 9002; DELETE FROM POS_PRODUCTSCONDITIONS WHERE PPC_CODE = 9002; DELETE FROM POS_PRODUCTS WHERE PP_CODE BETWEEN 9100 AND 9200;";
            // SEQ_0_TO_100 supplies 101 rows, so products 9100 to 9200 are created inactive and
            // each one is linked to condition 9002.
            SiteDatabase.Run(lRows + @"INSERT INTO POS_PRODUCTSCONDITIONS (PPC_CODE, PPC_DESCRIPTION) VALUES (9002, 'CENTO E UM');
                INSERT INTO POS_PRODUCTS (PP_CODE, PP_SHORTDESC, PP_STATUS) SELECT 9100 + SEQ, 'PRODUTO ' || SEQ, 'I' FROM SEQ_0_TO_100;
                INSERT INTO POS_PRODUCTSXPOSPRODCONDITIONS (PP_CODE, PPC_CODE, PPPPC_CODE) SELECT 9100 + SEQ, 9002, 9100 + SEQ FROM SEQ_0_TO_100;");
            try
            {
                // The form is saved without changes and must return to the list.
                Assert.EndsWith("Pos_ProductsConditions_List.aspx", new Browser(gSite, Dir + "Pos_ProductsConditions_Form.aspx?RowEditId=9002").Click("btnSave").Location);
                // All 101 links must survive the save.
                Assert.Equal(101, SiteDatabase.Query("SELECT PP_CODE FROM POS_PRODUCTSXPOSPRODCONDITIONS WHERE PPC_CODE = 9002").Rows.Count);
            }
            finally
            {
                // Running the cleanup in finally removes the 101 products even when an assertion
                // fails.
                SiteDatabase.Run(lRows);
            }
        }

        #endregion
    }
}

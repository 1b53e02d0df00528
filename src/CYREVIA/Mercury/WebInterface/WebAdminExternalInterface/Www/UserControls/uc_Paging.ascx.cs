/*
 * Server-side pager driven by its host page. The host passes a Paging object to Paging(), which
 * shows "page X of Y" and the total count, enables the navigation links, and stores the object,
 * the last page number and the current page in ViewState. Each link, the Go button or a text
 * change adjusts atualpage and then calls SetPage, which hands the stored Paging back to the host
 * through IPaging.PopulateSource. The host page must implement IPaging and must call Paging()
 * before any navigation, or the stored values are missing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using static CYREVIA.Framework.DataBase.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls
{
    public partial class uc_Paging : System.Web.UI.UserControl
    {
        /// <summary>
        /// Defaults to 1 on first read and persists across postbacks in ViewState.
        /// </summary>
        public int atualpage
        {
            get
            {
                if (ViewState["atualpage"] == null)
                {
                    ViewState["atualpage"] = 1;
                }
                return Convert.ToInt32(ViewState["atualpage"]);
            }
            set { ViewState["atualpage"] = value; }
        }
        private string gridName;
        public String GridName
        {
            get { return this.gridName; }
            set { this.gridName = value; }
        }

        public void Paging(Paging paging)
        {
            lblPaginaAtual.Text = this.GetLocalResourceObject("Page") + " <b>" + paging.atualpagenumber.ToString() + "</b> " + this.GetLocalResourceObject("Of") + " <b>" + paging.numberofpages.ToString() + "</b>";
            lblTotalRegistros.Text = this.GetLocalResourceObject("Total_Registers") + " <b>" + paging.numberofregisters.ToString() + "</b>";

            EnableFields(paging);

            // Stored in ViewState, so Paging must be serializable.
            this.ViewState["paging"] = paging;
            this.ViewState["lastpage"] = paging.numberofpages;
            this.atualpage = paging.atualpagenumber;
        }

        private void EnableFields(Paging paging)
        {
            // Example: page 1 of 5 disables First and Previous and enables Next and Last; page 5
            // of 5 does the reverse; with one page all four are disabled.
            lnkPrimeira.Enabled = ((paging.atualpagenumber == 1) ? false : true);
            lnkUltima.Enabled = ((paging.atualpagenumber == paging.numberofpages) ? false : true);
            lnkProxima.Enabled = ((paging.atualpagenumber != paging.numberofpages) && (paging.numberofpages != 1) ? true : false);
            lnkAnterior.Enabled = ((paging.atualpagenumber != 1) && (paging.numberofpages != 1) ? true : false);
        }

        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        protected void lnkPrimeira_Click(object sender, EventArgs e)
        {
            this.atualpage = 1;

            SetPage();
        }
        private void SetPage()
        {
            // The parent's page is cast to IPaging, so a host page that does not implement it
            // throws InvalidCastException.
            Page pagina = this.Parent.Page;
            ((IPaging)pagina).PopulateSource((Paging)this.ViewState["paging"]);
        }

        protected void lnkAnterior_Click(object sender, EventArgs e)
        {
            // EnableFields disables this link on page 1, which keeps the page at 1 or above.
            this.atualpage--;
            SetPage();
        }

        protected void lnkProxima_Click(object sender, EventArgs e)
        {
            this.atualpage++;
            SetPage();
        }

        protected void lnkUltima_Click(object sender, EventArgs e)
        {
            // lastpage holds numberofpages from the most recent Paging() call.
            this.atualpage = Convert.ToInt32(this.ViewState["lastpage"]);
            SetPage();
        }

        protected void btnGo_Click(object sender, EventArgs e)
        {
            // Whitespace-only input is ignored. Convert.ToInt32 throws on non-numeric text, so
            // cstPage is run first and a page it rejects is not loaded.
            cstPage.Validate();
            if (cstPage.IsValid && txtPage.Text.Trim() != String.Empty)
            {
                this.atualpage = Convert.ToInt32(txtPage.Text);

                SetPage();
            }
        }

        /// <summary>
        /// Rejects text that is not an integer, values of zero or less, and values above lastpage.
        /// For example, with 5 pages "3" passes, while "6", "0" and "abc" fail.
        /// </summary>
        protected void cstPage_ServerValidate(object source, ServerValidateEventArgs args)
        {
            try
            {
                int i = Convert.ToInt32(txtPage.Text);

                if (i <= 0)
                {
                    args.IsValid = false;
                }
                if (i > Convert.ToInt32(this.ViewState["lastpage"]))
                {
                    args.IsValid = false;
                }
            }
            catch
            {
                args.IsValid = false;
            }
        }

        /// <summary>
        /// Repeats the btnGo_Click steps, so a changed page number loads that page without pressing
        /// the button.
        /// </summary>
        protected void txtPage_TextChanged(object sender, EventArgs e)
        {
            cstPage.Validate();
            if (cstPage.IsValid && txtPage.Text.Trim() != String.Empty)
            {
                this.atualpage = Convert.ToInt32(txtPage.Text);

                SetPage();
            }
        }
    }
}

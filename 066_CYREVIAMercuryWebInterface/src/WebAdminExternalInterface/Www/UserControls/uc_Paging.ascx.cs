/*
 * Server-side pager that shows the current page and record count, enables the navigation links,
 * and turns clicks or a typed page number into a new current page. The host calls Paging with a
 * Paging object, which is rendered and kept in ViewState together with its last page and current
 * page. Each navigation handler updates atualpage, then SetPage hands the stored object back to
 * the page through IPaging.PopulateSource, so Paging must run before any click.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.DataBase.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls
{
    public partial class uc_Paging : System.Web.UI.UserControl
    {
        /// <summary>
        /// Current page number, kept in ViewState across postbacks; it reads 1 when nothing has
        /// been stored yet.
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

        public String GridName { get; set; }

        public void Paging(Paging paging)
        {
            // Label text joins localized resources with bold markup, so page 2 of 7 shows the
            // numbers 2 and 7 in bold.
            lblPaginaAtual.Text = GetLocalResourceObject("Page") + " <b>" + paging.atualpagenumber.ToString() +
                "</b> " + GetLocalResourceObject("Of") + " <b>" + paging.numberofpages.ToString() + "</b>";


            lblTotalRegistros.Text = GetLocalResourceObject("Total_Registers") + " <b>" + paging.numberofregisters.ToString() + "</b>";
			
			EnableFields(paging);
           
           
			ViewState["paging"] = paging;
            ViewState["lastpage"] = paging.numberofpages;
            atualpage = paging.atualpagenumber;
        }

        private void EnableFields(Paging paging)
        {
            // A link is disabled when its target is already the current page; for example, page 1
            // of 1 disables all four links, and page 3 of 5 enables all four.
            lnkPrimeira.Enabled = (paging.atualpagenumber == 1 ? false : true);
            lnkUltima.Enabled = (paging.atualpagenumber == paging.numberofpages ? false : true);
            lnkProxima.Enabled = (paging.atualpagenumber == paging.numberofpages || paging.numberofpages == 1 ? false : true);
            lnkAnterior.Enabled = (paging.atualpagenumber == 1 || paging.numberofpages == 1 ? false : true);
        }


        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }


        #region Componentes de Web Form Designer

        private void InitializeComponent()
        {

        }
        #endregion

        protected void lnkPrimeira_Click(object sender, EventArgs e)
        {
            atualpage = 1;
            SetPage();
        }


        /// <summary>
        /// Throws InvalidCastException if the hosting page does not implement IPaging.
        /// </summary>
        private void SetPage()
        {
            ((IPaging)Parent.Page).PopulateSource((Paging)ViewState["paging"]);
        }

        protected void lnkAnterior_Click(object sender, EventArgs e)
        {
            atualpage--;

            SetPage();
        }

        protected void lnkProxima_Click(object sender, EventArgs e)
        {
            atualpage++;

            SetPage();

        }


        protected void lnkUltima_Click(object sender, EventArgs e)
        {
            atualpage = Convert.ToInt32(ViewState["lastpage"]);

            SetPage();

        }

        protected void btnGo_Click(object sender, EventArgs e)
        {
            // Validate runs the custom check first, so IsValid reflects the typed value before it
            // is converted.
            cstPage.Validate();
            if (txtPage.Text.Trim() != string.Empty && cstPage.IsValid)
            {
				atualpage = Convert.ToInt32(txtPage.Text);

            	SetPage();
			}
        }

        protected void cstPage_ServerValidate(object source, ServerValidateEventArgs args)
        {
        	try
			{
            	// Non-numeric, empty or overflowing text makes Convert throw, which the catch
            	// treats as invalid; valid pages run from 1 to the stored last page.
            	int pagina = Convert.ToInt32(txtPage.Text);

				if (pagina <= 0)
				{
					args.IsValid = false;
					return;
				}

				if (pagina > Convert.ToInt32(ViewState["lastpage"]))
				{
					args.IsValid = false;
					return;
				}
			}catch
			{
				args.IsValid = false;
			}

        }

        protected void txtPage_TextChanged(object sender, EventArgs e)
        {
            cstPage.Validate();
            if (txtPage.Text.Trim() != string.Empty && cstPage.IsValid)
            {
				atualpage = Convert.ToInt32(txtPage.Text);

            	SetPage();
			}
        }
    }
}

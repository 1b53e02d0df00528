/*
 * Keeps paging state for a web page in ViewState: current page, last page, total and per-page
 * record counts, and a filter. Setting the current page also searches the control tree for the
 * pager user control, stores its ID in ViewState and calls SetaPaginaAtual on it through
 * IControle. SetaPaginacao fills the counts from a '|'-separated string before setting the page,
 * and LoadBase puts a first request on page 1.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Base
{
    public class Paginacao : WebPage
    {

        # region "Declaração de propriedades"

        /// <summary>
        /// An unset page reads as 1, and that 1 is written back to ViewState. The setter searches
        /// for the pager only while no ID is stored, so the search runs once per page's ViewState
        /// and the ID is reused on later postbacks.
        /// </summary>
        public int Pagina
        {
            get
            {
                if (this.ViewState["Pagina"] != null)
                    return (int)this.ViewState["Pagina"];
                else
                {
                    this.ViewState["Pagina"] = 1;
                    return 1;
                }
            }
            set
            {
                this.ViewState["Pagina"] = value;
                if (this.ViewState["Controle"] == null)
                    foreach (Control lControl in this.Controls)
                    {
                        ReturnControl(lControl);
                        if (this.ViewState["Controle"] != null)
                            break;
                    }

                // The stored ID is tried first; if that lookup finds nothing and the call throws,
                // the ID is tried again under the ctl00$ContentPlaceHolder1$ prefix.
                try
                {
                    ((IControle)FindControl(this.ViewState["Controle"].ToString())).SetaPaginaAtual();
                }
                catch
                {
                    String lstro = "ctl00$ContentPlaceHolder1$" + this.ViewState["Controle"];
                    ((IControle)FindControl(lstro)).SetaPaginaAtual();
                }
            }
        }

        /// <summary>
        /// Like the other counters here, an unset value reads as 1 and that 1 is written back to
        /// ViewState.
        /// </summary>
        public int UltimaPagina
        {
            get
            {
                if (this.ViewState["UltimaPagina"] != null)
                    return (int)this.ViewState["UltimaPagina"];
                else
                {
                    this.ViewState["UltimaPagina"] = 1;
                    return 1;
                }
            }
            set
            {
                this.ViewState["UltimaPagina"] = value;
            }
        }


        public int TotaldeRegistros
        {
            get
            {
                if (this.ViewState["TotaldeRegistros"] != null)
                    return (int)this.ViewState["TotaldeRegistros"];
                else
                {
                    this.ViewState["TotaldeRegistros"] = 1;
                    return 1;
                }
            }
            set
            {
                this.ViewState["TotaldeRegistros"] = value;
            }
        }

        public int quantidadeDeRegistros
        {
            get
            {
                if (this.ViewState["quantidadeDeRegistros"] != null)
                    return (int)this.ViewState["quantidadeDeRegistros"];
                else
                {
                    this.ViewState["quantidadeDeRegistros"] = 1;
                    return 1;
                }
            }
            set
            {
                this.ViewState["quantidadeDeRegistros"] = value;
            }
        }

        /// <summary>
        /// Has no setter; returns an empty string when nothing is stored under Filtro.
        /// </summary>
        public string RetornaFiltro
        {
            get
            {
                if (this.ViewState["Filtro"] != null)
                    return (string)this.ViewState["Filtro"];
                else
                {
                    this.ViewState["Filro"] = "";
                    return "";
                }
            }

        }
        #endregion

        /// <summary>
        /// Depth-first search for the first child whose runtime type name contains
        /// asp.controls_uc_paginacao, compared case-insensitively; once ViewState["Controle"] is
        /// set, every level of the recursion stops looping.
        /// </summary>
        private void ReturnControl(Control pControl)
        {
            foreach (Control lControl in pControl.Controls)
            {
                if (lControl.GetType().ToString().ToLower().IndexOf("asp.controls_uc_paginacao") >= 0)
                {
                    this.ViewState["Controle"] = lControl.ID;
                    break;
                }

                ReturnControl(lControl);
                if (this.ViewState["Controle"] != null)
                    break;
            }
        }


        /// <summary>
        /// Changes the stored page without going through the Pagina setter, so the pager is not
        /// notified; does nothing while no page is stored.
        /// </summary>
        public void Proxima()
        {
            if (this.ViewState["Pagina"] != null)
                this.ViewState["Pagina"] = int.Parse(this.ViewState["Pagina"].ToString()) + 1;
        }


        public void Anterior()
        {
            if (this.ViewState["Pagina"] != null)
                this.ViewState["Pagina"] = int.Parse(this.ViewState["Pagina"].ToString()) - 1;
        }

        public void LoadBase()
        {
            base.LoadBase();

            // Only on the first request: assigning Pagina also finds and refreshes the pager,
            // while postbacks keep the page saved in ViewState.
            if (!this.Page.IsPostBack)
            {
                Pagina = 1;
            }
        }

        /// <summary>
        /// Example: a result of "5|42" gives UltimaPagina 5 and TotaldeRegistros 42; a result
        /// without '|' or with non-numeric parts throws. Pagina is assigned last so the other
        /// values are already stored when its setter notifies the pager.
        /// </summary>
        public void SetaPaginacao(int pQuantidadeDeRegistros, int pNumeroPagina)
        {
            String pstrPaginacao = ObjectCollection.Paginacao(pQuantidadeDeRegistros, pNumeroPagina);
            
            String[] lstrSplit = pstrPaginacao.Split('|');
            
            UltimaPagina = int.Parse(lstrSplit[0].ToString());

            
            TotaldeRegistros = int.Parse(lstrSplit[1].ToString());            
            quantidadeDeRegistros = pQuantidadeDeRegistros;
            Pagina = pNumeroPagina;
        }

        public void SetaPaginacao(int pQuantidadeDeRegistros)
        {
            // Reuses the stored page and throws when none is stored, so Pagina must have been set
            // or read first, as LoadBase does on the first request.
            this.SetaPaginacao(pQuantidadeDeRegistros, int.Parse(this.ViewState["Pagina"].ToString()));
        }
    }
}

using System;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Base
{
    /// <summary>
    /// Base of the Library's pages (Paginacao, Report): an ASP.NET page that holds the collection
    /// it lists, from which the paging is worked out.
    /// </summary>
    public class WebPage : System.Web.UI.Page
    {
        private ICollection _ObjectCollection;

        /// <summary>
        /// The collection shown by the page; Paginacao asks it for the page count.
        /// </summary>
        public ICollection ObjectCollection
        {
            get { return _ObjectCollection; }
            set { _ObjectCollection = value; }
        }

        /// <summary>
        /// Called by the derived pages when they load, before their own set-up. The base page
        /// keeps no state of its own to prepare.
        /// </summary>
        public void LoadBase()
        {
        }
    }
}

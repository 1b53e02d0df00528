/*
 * Attribute that stores the page name given to its constructor and exposes it, read-only, through
 * PageName.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class EditPage : Attribute
    {
        private string _PageName = string.Empty;

        public EditPage(string pPagename)
        {
            _PageName = pPagename;
        }


        public string PageName {
            get
            {
                return _PageName;
            }
        }

    }
}

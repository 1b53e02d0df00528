/*
 * Holds one code and its description as a read-only pair, visible only inside this assembly. The
 * constructor stores both strings, and the CODE and DESC getters return them unchanged, since
 * nothing else assigns the fields.
 */
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.Exceptions;
using Users = CYREVIA.Mercury.DataObjects.User;

namespace CYREVIA.Mercury.Library.Class
{
    internal class BaseActionDocumentTypes : CYREVIA.Mercury.Library.Base.Object
    {
        private string _CODE;
        public string CODE
        {
            get { return _CODE; }
        }


        private string _DESC;
        public string DESC
        {
            get { return _DESC; }
        }

        /// <summary>
        /// Stores both arguments exactly as given, with no check for null or empty text.
        /// </summary>
        public BaseActionDocumentTypes(string pCode, string pDesc)
        {
            _CODE = pCode;
            _DESC = pDesc;
        }
    }
}

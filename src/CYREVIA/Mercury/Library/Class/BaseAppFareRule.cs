/*
 * Carries a code and a description that are fixed when the object is built. The constructor is the
 * only place that writes them, and the two properties only read them.
 */
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.Exceptions;
using Users = CYREVIA.Mercury.DataObjects.User;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class BaseAppFareRule : CYREVIA.Mercury.Library.Base.Object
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
        /// Keeps the arguments as passed, so a null code or description is returned as null by the
        /// getters.
        /// </summary>
        public BaseAppFareRule(string pCode, string pDesc)
        {
            _CODE = pCode;
            _DESC = pDesc;
        }
    }
}

/*
 * Pairs a code with a description in a serializable, sealed object. Both strings come from the
 * constructor and are exposed through getter-only properties.
 */
using System;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.Exceptions;
using Users = CYREVIA.Mercury.DataObjects.User;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    public sealed class BaseReloadModTypes : CYREVIA.Mercury.Library.Base.Object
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
        /// Copies the two arguments straight into the backing fields with no null check.
        /// </summary>
        public BaseReloadModTypes(string pCode, string pDesc)
        {
            _CODE = pCode;
            _DESC = pDesc;
        }
    }
}

/*
 * Wraps a code and its description in a sealed, serializable object whose two values are set once
 * by the constructor. The aliases and database usings are not referenced by this class.
 */
using System;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.Exceptions;
using Users = CYREVIA.Mercury.DataObjects.User;
using Classes = CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    public sealed class BaseHotListReasonType : CYREVIA.Mercury.Library.Base.Object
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
        /// Takes the code and description as given; no validation, trimming or lookup is done here.
        /// </summary>
        public BaseHotListReasonType(string pCode, string pDesc)
        {
            _CODE = pCode;
            _DESC = pDesc;
        }
    }
}

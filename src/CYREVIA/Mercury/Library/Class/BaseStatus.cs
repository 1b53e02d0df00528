/*
 * Holds a code and a description, with the class marked Obsolete so the compiler warns on any use.
 * The code is fixed by the constructor, while the description can be replaced afterwards.
 */
using System;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.Exceptions;
using Users = CYREVIA.Mercury.DataObjects.User;

namespace CYREVIA.Mercury.Library.Class
{
    [Obsolete("Não deve ser utilizada")]
    public class BaseStatus : CYREVIA.Mercury.Library.Base.Object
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
            // Unlike CODE, the description is writable after construction.
            set { _DESC = value; }
        }

        public BaseStatus(string pCode, string pDesc)
        {
            _CODE = pCode;
            _DESC = pDesc;
        }
    }
}

/*
 * Represents one code and description pair, marked serializable, that cannot be changed after
 * construction. CODE and DESC only return what the constructor stored, because neither property
 * has a setter.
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
    public sealed class BaseHotListReasonAction : CYREVIA.Mercury.Library.Base.Object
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
        /// Assigns both values directly, so duplicates or empty strings pass through without any
        /// check.
        /// </summary>
        public BaseHotListReasonAction(string pCode, string pDesc)
        {
            _CODE = pCode;
            _DESC = pDesc;
        }
    }
}

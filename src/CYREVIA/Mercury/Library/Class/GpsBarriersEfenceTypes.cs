/*
 * Holds a code and description pair: the code is set once by the constructor and can only be read
 * afterwards, while the description can be replaced at any time through its setter.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Class
{
    public class GpsBarriersEfenceTypes : CYREVIA.Mercury.Library.Base.Object
    {
        private string _CODE;
        private string _DESC;

        public string CODE
        {
            get { return this._CODE; }

        }

        public string DESC
        {
            get { return _DESC; }
            set { this._DESC = value; }
        }

        public GpsBarriersEfenceTypes(string pCode, string pDesc)
        {
            _CODE = pCode;
            _DESC = pDesc;
        }
    }
}

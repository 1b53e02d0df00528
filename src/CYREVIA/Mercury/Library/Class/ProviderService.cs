/*
 * Holds a provider's numeric ID and description as a plain value object built on the library's
 * base Object type. The constructor fills both values through the public properties. Those
 * properties read and write their backing fields with no checks, so a null or empty description
 * and any decimal ID are kept exactly as given.
 */
using System;
using CYREVIA.Mercury.Library.Attributes;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public class ProviderService : CYREVIA.Mercury.Library.Base.Object
    {
        private string _PRV_DESC;
        private decimal _PRV_ID;

        public ProviderService(decimal pPRV_ID, string pPRV_DESC)
        {
            PRV_DESC = pPRV_DESC;
            PRV_ID = pPRV_ID;
        }

        public string PRV_DESC
        {
            get
            {
                return this._PRV_DESC;
            }
            set
            {
                this._PRV_DESC = value;
            }
        }
        public decimal PRV_ID
        {
            get
            {
                return this._PRV_ID;
            }
            set
            {
                this._PRV_ID = value;
            }
        }
    }
}

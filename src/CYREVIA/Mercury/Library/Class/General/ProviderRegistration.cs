/*
 * Carries a provider's four registration values as plain settable strings and holds the query text
 * that selects those same four columns from PROVIDERS for a single PRV_ID. The constructor fills
 * every field through the properties, which store each value as given with no checks, so nulls and
 * empty strings pass through unchanged. The >>PRV_ID marker has the same form that the other
 * provider queries pair with a parameter named PRV_ID.
 */
using System;
using System.Data.Common;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class.General
{
    public sealed class ProviderRegistration: Base.Object
    {
        public enum SelectType { Active_Addresses_By_PRV_ID = 0, Active_Addresses_By_PRV_ID_AT_ID = 1 }

        /// <summary>
        /// The SELECT lists its columns in the constructor's parameter order, so a row read with
        /// this text can be passed field by field into the constructor.
        /// </summary>
        public const String CONST_Providers_By_PRV_ID =   @"SELECT PRV_INSCRMUNICIPAL, 
                                                                 PRV_INSCRESTADUAL, 
                                                                 PRV_IDENTIFYNBR, 
                                                                 PRV_RAMOATIV
                                                            FROM PROVIDERS
                                                           WHERE PRV_ID = >>PRV_ID";
        #region Attributes

        private string _PRV_INSCRMUNICIPAL;
        private string _PRV_INSCRESTADUAL;
        private string _PRV_IDENTIFYNBR;
        private string _PRV_RAMOATIV;

        #endregion

        #region Constructors

        public ProviderRegistration(string pPRV_INSCRMUNICIPAL, string pPRV_INSCRESTADUAL, 
                                    string pPRV_IDENTIFYNBR, string pPRV_RAMOATIV)
        {
            PRV_INSCRMUNICIPAL = pPRV_INSCRMUNICIPAL;
            PRV_INSCRESTADUAL = pPRV_INSCRESTADUAL;
            PRV_IDENTIFYNBR = pPRV_IDENTIFYNBR;
            PRV_RAMOATIV = pPRV_RAMOATIV;
        }

        #endregion

        #region Properties

        public string PRV_INSCRMUNICIPAL
        {
            get { return _PRV_INSCRMUNICIPAL; }
            set { _PRV_INSCRMUNICIPAL = value; }
        }

        public string PRV_INSCRESTADUAL
        {
            get { return _PRV_INSCRESTADUAL; }
            set { _PRV_INSCRESTADUAL = value; }
        }

        public string PRV_IDENTIFYNBR
        {
            get { return _PRV_IDENTIFYNBR; }
            set { _PRV_IDENTIFYNBR = value; }
        }

        public string PRV_RAMOATIV
        {
            get { return _PRV_RAMOATIV; }
            set { _PRV_RAMOATIV = value; }
        }

        #endregion
    }
}

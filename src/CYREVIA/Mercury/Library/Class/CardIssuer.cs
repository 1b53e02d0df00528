/*
 * Models a card issuer as a numeric ID plus a short description, and lists active issuers by
 * handing this type and a fixed SQL query to the shared Base.Object.List helper.
 */
using System;
using System.Data.OleDb;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public sealed class CardIssuer : Base.Object
    {
        /// <summary>
        /// Issuer key, filled from the ISS_ID column.
        /// </summary>
        private decimal _ISS_ID;
        private string _ISS_DESCSHORT;

        /// <summary>
        /// Holds only the ID and short description, as returned by List.
        /// </summary>
        public CardIssuer(decimal pID, string pName)
        {
            _ISS_ID = pID;
            _ISS_DESCSHORT = pName;
        }

        public decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }

        public string ISS_DESCSHORT
        {
            get { return _ISS_DESCSHORT; }
            set { _ISS_DESCSHORT = value; }
        }

        /// <summary>
        /// The query selects ID then description, the same order as the constructor's two
        /// parameters.
        /// </summary>
        public static IObject[] List()
        {
            // Only issuers with status 'A' are listed.
            return Base.Object.List(typeof(CardIssuer), "SELECT ISS_ID, ISS_DESCSHORT FROM ISSUERS WHERE ISS_STATUS = 'A'");
        }
    }
}

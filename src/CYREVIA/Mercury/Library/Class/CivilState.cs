/*
 * Holds one civil-status entry, an id and a description, together with query text for filling a
 * combo box from CIVILSTATUSES, either all rows or only the active ones.
 */
using System;


namespace CYREVIA.Mercury.Library.Class
{
    public sealed class CivilState : Base.Object
    {

        #region Constantes
        public const string CONST_PopulateCombo         = "SELECT CS_ID,CS_DESC FROM CIVILSTATUSES";
        /// <summary>
        /// Returns only rows with CS_STATUS 'A', sorted by CS_DESC for display.
        /// </summary>
        public const string CONST_PopulateCombo_Active  =   @"SELECT CS_ID, CS_DESC 
                                                            FROM CIVILSTATUSES 
                                                            WHERE CS_STATUS = 'A' 
                                                            ORDER BY CS_DESC";
        #endregion

        #region Atributos
        private decimal _CS_ID;
        private string _CS_DESC;

        #endregion

        #region Construtor
        /// <summary>
        /// Sets both values through the properties; the class has no parameterless constructor.
        /// </summary>
        public CivilState(decimal pInt_CS_ID, string pStr_CS_DESC)
        {
            CS_ID = pInt_CS_ID;
            CS_DESC = pStr_CS_DESC;
        }
        #endregion

        #region Propriedades

        public decimal CS_ID
        {
            set { this._CS_ID = value; }
            get { return this._CS_ID; }
        }

        public string CS_DESC
        {
            set { this._CS_DESC = value; }
            get { return this._CS_DESC; }
        }
        #endregion

        /// <summary>
        /// Has a single member, PopulateCombo.
        /// </summary>
        public enum SelectType
        {
            PopulateCombo,
        }

        private const string QUERY_PopulateCombo = "SELECT CS_ID,CS_DESC FROM CIVILSTATUSES";

    }
}

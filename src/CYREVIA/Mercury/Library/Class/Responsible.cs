/*
 * Holds one responsible entry as an id and description pair, set through its constructor or the
 * property setters. CONST_PopualteCombo selects the same two columns, RES_ID and RES_DESC, for
 * entries with status 'A', sorted by description.
 */
using System;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;


using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class Responsible : CYREVIA.Mercury.Library.Base.Object
    {
        #region Constantes
        public const string CONST_PopualteCombo = @"SELECT RES_ID,RES_DESC 
                                       FROM RESPONSIBLE 
                                       WHERE RES_STATUS = 'A'
                                       ORDER BY RES_DESC";
        #endregion
        private decimal _RES_ID;
        private string _RES_DESC;

        public decimal RES_ID
        {
            get { return _RES_ID; }
            set { _RES_ID = value; }
        }
        public string RES_DESC
        {
            get { return _RES_DESC; }
            set { _RES_DESC = value; }
        }

        /// <summary>
        /// No parameterless constructor is declared, so every instance starts from an explicit id
        /// and description.
        /// </summary>
        public Responsible(decimal pRES_ID, string pRES_DESC)
        {
            RES_ID                        = pRES_ID;
            RES_DESC                      = pRES_DESC;
        }
    }
}

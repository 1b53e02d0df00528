/*
 * Holds one FAMILYGAIN row, an id and its description, in two properties and carries SQL text that
 * lists every row ordered by FG_ID; the class runs no query itself.
 */
using System;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe responsável por armazenar os dados da entidade FAMILYGAIN
    /// </summary>
    [Serializable()]
    public sealed class FamilyGain : CYREVIA.Mercury.Library.Base.Object
    {
        #region "Consultas"

        /// <summary>
        /// Public listing query whose FG_ID and FG_DESC columns match the two properties of this
        /// class.
        /// </summary>
        public const string CONST_FamilyGain = @"SELECT FG_ID, FG_DESC
                                                 FROM FAMILYGAIN
                                                 ORDER BY FG_ID";

        /// <summary>
        /// Same SQL text as the public constant, visible only inside this class.
        /// </summary>
        private const string QUERY_FamilyGain = @"SELECT FG_ID, FG_DESC
                                                 FROM FAMILYGAIN
                                                 ORDER BY FG_ID";

        #endregion

        #region Propriedades

        /// <summary>
        /// SelectType
        /// </summary>
        public enum SelectType
        {
            FamilyGain
        };
        
        /// <summary>
        /// FG_ID is decimal so it can hold the table's numeric id column.
        /// </summary>
        private decimal _FG_ID;
        private string _FG_DESC;

        /// <summary>
        /// ID
        /// </summary>
        public decimal FG_ID
        {
            get { return _FG_ID; }
            set { _FG_ID = value; }
        }

        /// <summary>
        /// Descrição
        /// </summary>
        public string FG_DESC
        {
            get { return _FG_DESC; }
            set { _FG_DESC = value; }
        }

        #endregion

    }
}

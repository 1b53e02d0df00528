/*
 * Date status record with a numeric id and description, both settable after construction, plus the
 * SQL text that lists the id and description of every row in DATESTATUS.
 */
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class DateStatus : Base.Object
    {
        #region Declaração de variáveis

        #region SQL
        //Listar
        public const string CONST_PopulateCombo = "SELECT DS_ID,DS_DESC FROM DATESTATUS";
        #endregion

        #region Atributos
        private decimal _DS_ID;
        private string _DS_DESC;

        #endregion

        #endregion

        #region Propriedades

        public decimal DS_ID
        {
            get { return _DS_ID; }
            set { _DS_ID = value; }
        }
        public string DS_DESC
        {
            get { return _DS_DESC; }
            set { _DS_DESC = value; }
        }

        #endregion



        /// <summary>
        /// Assigns through the property setters rather than the fields, so anything the setters do
        /// also runs during construction.
        /// </summary>
        public DateStatus(decimal pDS_ID, string pDS_DESC)
        {
            DS_ID = pDS_ID;
            DS_DESC = pDS_DESC;
        }

    }
}

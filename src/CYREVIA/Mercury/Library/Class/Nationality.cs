/*
 * Holds one nationality's id and description, both set by the only constructor, and exposes the
 * SELECT texts used to list nationalities.
 */
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Tabela NATIONALITY
    /// </summary>
    public sealed class Nationality : Object
    {
        private decimal _ID;
        private string _DESC;
        /// <summary>
        /// CONST_PopulateCombo and QUERY_PopulateCombo carry the same text and share their suffix
        /// with the SelectType member below. The _Active form keeps only rows whose NAT_STATUS is
        /// 'A' and sorts them by description.
        /// </summary>
        public const string CONST_PopulateCombo = "SELECT NAT_ID,NAT_DESC FROM NATIONALITY";
        private const string QUERY_PopulateCombo = "SELECT NAT_ID,NAT_DESC FROM NATIONALITY";
        public const string CONST_PopulateCombo_Active = @"SELECT NAT_ID, NAT_DESC 
                                                    FROM NATIONALITY 
                                                    WHERE NAT_STATUS = 'A' 
                                                    ORDER BY NAT_DESC";
        public Nationality(decimal pNAT_ID, string pNAT_DESC)
        {
            this._ID = pNAT_ID;
            this._DESC = pNAT_DESC; 
        }
        /// <summary>
        /// Propriedade relacionada a NAT_ID
        /// </summary>
        public decimal NAT_ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// Propriedade relacionada a NAT_DESC
        /// </summary>
        public string NAT_DESC
        {
            get { return _DESC; }
            set { _DESC = value; }
        }
        /// <summary>
        /// Its single member names the PopulateCombo query pair above.
        /// </summary>
        public enum SelectType
        {
            PopulateCombo
        }
    }
}

using System.Threading.Tasks;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class SystemParameterQd
	{
		/// <summary>
		/// Verifica se um determinado parametro do sistema ja existe no banco. Task S-1088
		/// </summary>
		/// <param name="SP_TYPE">TYPE Task S-1088</param>
		/// <param name="SP_CODE">CODE Task S-1088</param>
		public static string qCheckParameterExists
		{
			get
			{
				// A result of 0 means the type/code pair is absent; the count does not prove
				// uniqueness.
				return "SELECT COUNT(SP_CODE) FROM SystemParameters WHERE SP_TYPE = >>SP_TYPE AND SP_CODE = >>SP_CODE";
			}
		}

        public static string qSelectSPValue
        {
            get
            {
                // Returns no row when the pair is missing, so callers must handle an empty result.
                return "SELECT SP_VALUE FROM SystemParameters WHERE SP_TYPE = >>SP_TYPE AND SP_CODE = >>SP_CODE";
            }
        }
	}
}

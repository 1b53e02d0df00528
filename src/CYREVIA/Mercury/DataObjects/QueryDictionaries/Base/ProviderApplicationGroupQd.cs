/*
 * Returns SQL that lists active applications (APP_STATUS 'A') for a selection list.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
	/// <summary>
	/// Summary description for ProviderApplicationGroupQd.
	/// </summary>
	public class ProviderApplicationGroupQd
	{
		#region Application
		public static string qLoadComboApplication 
		{ 
			get{
				// The || operator joins ISS_ID, a dot and APP_DESCSHORT, so 3 and ABC yield 3.ABC.
				return @"SELECT APP_ID,
                                ISS_ID || '.' || APP_DESCSHORT AS APP_DESCSHORT,
                                APP_DESCLONG 
                           FROM APPLICATIONS
                          WHERE APP_STATUS = 'A'";

				}
		}
		#endregion
    }
}

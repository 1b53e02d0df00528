using System.Security;
using CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects {
	/// <summary>
	/// Builds a DataBase from stored connection settings.
	/// </summary>
	public class Instance {

		/// <summary>
		/// Método responsável por criar uma nova instância de banco de dados.
		/// </summary>
		public static DataBase CreateDatabase(ConnectionInfo pInfo) {
			// The stored type value is cast straight to DataBaseType, so it must match a defined
			// member.
			return new DataBase((DataBaseType)pInfo.DataBaseType, pInfo.ConnectionString);
		}
	}
}

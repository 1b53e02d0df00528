namespace CYREVIA.Framework.DataBase
{
	/// <summary>
	/// Enum que indica o tipo de banco de dados.
	/// </summary>
	public enum DataBaseType
	{
		/// <summary>
		/// Indica que se trata de um bando de dados Oracle.
		/// </summary>
		Oracle = 0,
		/// <summary>
		/// Indica que se trata de um bando de dados SqlServer.
		/// </summary>
		SqlServer = 1,
		/// <summary>
		/// Outros bancos com que a Library compara; a configuração atual não os produz.
		/// </summary>
		MySQL = 2,
		FireBird = 3,
		PostgreSQL = 4,
		OleDb = 5
	}
}

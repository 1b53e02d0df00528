using System;

using System.IO;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.DataBase
{
	/// <summary>
	/// Classe de instância do acesso a base de dados.
	/// </summary>
	public class Instance
	{
		/// <summary>
		/// Cria uma nova instancia para acesso a base de dados.
		/// </summary>
		/// <returns>Instancia de acesso a base de dados.</returns>
		public static global::CYREVIA.Framework.DataBase.DataBase CreateDatabase()
		{
			string path = null;
			
			// BaseDirectory ends with a separator, so GetDirectoryName returns the base directory
			// itself. The file is read from the application folder.
			path = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\DataAccess.config";
            ConfigurationReader reader = ConfigurationCache.Fetch(path);
            // The provider name is compared case-insensitively. Any value other than "oracle"
            // selects SQL Server.
            DataBaseType type = reader.Provider.ToLower() == "oracle" ? DataBaseType.Oracle : DataBaseType.SqlServer;
            return new global::CYREVIA.Framework.DataBase.DataBase(type, reader.ConnectionString);
        }

        /// <summary>
        /// Cria uma nova instancia para acesso a base de dados a partir do arquivo de configuração informado,
        /// localizado no diretório da aplicação.
        /// </summary>
        /// <param name="pDataAccessNameConfig">Nome do arquivo de configuração, sem a extensão ".config".</param>
        /// <returns>Instancia de acesso a base de dados.</returns>
        public static global::CYREVIA.Framework.DataBase.DataBase CreateDatabase(string pDataAccessNameConfig)
		{
			string path = null;

			path = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\" + pDataAccessNameConfig + ".config";
            ConfigurationReader reader = ConfigurationCache.Fetch(path);
            DataBaseType type = reader.Provider.ToLower() == "oracle" ? DataBaseType.Oracle : DataBaseType.SqlServer;
            return new global::CYREVIA.Framework.DataBase.DataBase(type, reader.ConnectionString);
		}

		/// <summary>
		/// Recupera informações de conexão a base de dados.
		/// </summary>
		/// <returns>Retorna as informações de conexão</returns>
		public static global::CYREVIA.Mercury.DataObjects.ConnectionInfo GetConnectionInfo()
		{
            global::CYREVIA.Mercury.DataObjects.ConnectionInfo info = null;
            try
            {
                // Any exception, including one from reading the configuration, yields null, so
                // callers must check the result.
                info = new global::CYREVIA.Mercury.DataObjects.ConnectionInfo(Instance.GetConnInfo().ConnectionString, 0, 1, new System.Globalization.CultureInfo("pt-Br"));
            }
            catch
            {
                info = null;
            }
            return info;
 		}

        /// <summary>
        /// Recupera informações de conexão a base de dados.
        /// </summary>
        /// <returns>Leitor da configuração de acesso a dados.</returns>
        public static global::CYREVIA.Framework.DataBase.ConfigurationReader GetConnInfo()
        {
            ConfigurationReader r;
            // Same file as the parameterless CreateDatabase.
            string l_arquivo_arq = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\DataAccess.config";
            
            r = ConfigurationCache.Fetch(l_arquivo_arq);

            return r;
        }


	}
}

/*
 * Builds the DataBase objects the CEP lookups run on, either from the provider and connection
 * string in DataAccess.config, read through ConfigurationCache, or from a connection string the
 * caller supplies, with the dialect guessed from its text.
 */
using System;
using System.IO;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.CEP
{

	public class Instance
	{
        public static DataBase CreateDatabase()
        {
            // For a base directory of C:\app\, GetDirectoryName drops the trailing separator, and
            // the file read is C:\app\DataAccess.config.
            string configfile = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + @"\DataAccess.config";

            ConfigurationReader config = ConfigurationCache.Fetch(configfile);

            DataBaseType dbtype = config.Provider.ToLower() == "oracle" ? DataBaseType.Oracle : DataBaseType.SqlServer;
            
            return new DataBase(dbtype, config.ConnectionString);
        }

        public static DataBase CreateDatabase(string ConnectionString)
        {
            DataBaseType dbtype;

            // The dialect is inferred only from the text "initial catalog", in any letter case;
            // anything else is treated as Oracle.
            if (ConnectionString.IndexOf("initial catalog", StringComparison.OrdinalIgnoreCase) >= 0)
                dbtype = DataBaseType.SqlServer;
            else
                dbtype = DataBaseType.Oracle;

            return new DataBase(dbtype, ConnectionString);
        }
	}
}

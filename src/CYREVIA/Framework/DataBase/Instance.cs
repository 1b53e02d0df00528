/*
 * Creates a DataBase from DataAccess.config in the application base directory; a provider of
 * oracle in any letter case selects Oracle, and any other value selects SQL Server.
 */
namespace CYREVIA.Framework.DataBase
{
    using System;
    using System.IO;

    internal class Instance
    {
        internal static DataBase CreateDatabase()
        {
            string configFile = null;
            configFile = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\DataAccess.config";

            ConfigurationReader mConfigurationReader = ConfigurationCache.Fetch(configFile);
            DataBaseType mDataBaseType =
                ((mConfigurationReader.Provider.ToLower() == "oracle") ? DataBaseType.Oracle : DataBaseType.SqlServer);

            return new DataBase(mDataBaseType, mConfigurationReader.ConnectionString);
        }
    }
} 

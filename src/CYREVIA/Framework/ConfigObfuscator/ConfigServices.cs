using System.Xml;

namespace CYREVIA.Framework.ConfigObfuscator
{
    /// <summary>
    /// Contains a method that facilitates Configuration encryption
    /// </summary>
    public static class ConfigServices
    {
        /// <summary>
        /// This method loads the input file and read the specified configuration
        /// After reading, encrypt it and replace the original
        /// </summary>
        /// <param name="pFilePath">Configuration file path</param>
        /// <param name="pConfigPath">Path to specific configuration to read</param>
        /// <param name="pProperty">This parameter is use when the configuration contained in a property list, this will filter and return only the proper key value pair</param>
        public static void SaveEncryptedConfig(string pFilePath, string pConfigPath, string pProperty = null)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(pFilePath);
            var nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            // Config paths may use the "cfg" prefix, which is bound to this namespace in every
            // method of this class.
            nsmgr.AddNamespace("cfg", "urn:cfg-schema");
            var root = xmlDoc.DocumentElement;
            // SelectSingleNode returns null when the path matches nothing, and the InnerText
            // access that follows then throws.
            var nodeList = root.SelectSingleNode(pConfigPath, nsmgr);

            if (pProperty != null)
            {
                // The node text is trimmed and split on ';', so a trailing separator yields an
                // empty entry that the loop skips.
                var propeties = nodeList.InnerText.Trim().Split(';');
                var properties = string.Empty;
                foreach (var entryStr in propeties)
                {
                    if (string.IsNullOrEmpty(entryStr)) continue;
                    // Split at the first '=' only, so a value that itself contains '=' (Base64
                    // padding) is kept whole; entries without any '=' are dropped.
                    var entry = entryStr.Split(new[] { '=' }, 2);
                    if (entry.Length != 2) continue;
                    // The key match ignores case; every matching entry is encrypted, so calling
                    // this twice encrypts the value twice.
                    if (entry[0] != null && entry[0].ToLower().Equals(pProperty.ToLower()))
                        entry[1] = CryptoServices.Encrypt(entry[1]);
                    properties += entry[0] + "=" + entry[1] + ";";
                }
                // The list is rebuilt with a ';' after every entry, including the last.
                nodeList.InnerText = properties;
            }
            else
                nodeList.InnerText = CryptoServices.Encrypt(nodeList.InnerText);

            // The whole document is written back over the input file, so any other changes made
            // since loading are kept too.
            xmlDoc.Save(pFilePath);
        }

        /// <summary>
        /// Simple method to read configuration value from a specified file
        /// </summary>
        /// <param name="pFilePath">Configuration file path</param>
        /// <param name="pConfigPath">Path to specific configuration to read</param>
        /// <returns></returns>
        public static string ReadConfig(string pFilePath, string pConfigPath)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(pFilePath);
            var nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("cfg", "urn:cfg-schema");
            var root = xmlDoc.DocumentElement;
            var nodeList = root.SelectSingleNode(pConfigPath, nsmgr);
            return nodeList.InnerText;
        }

        /// <summary>
        /// This method loads the input file, reads the specified configuration then attempts to decrypt it and return the result
        /// </summary>
        /// <param name="pFilePath">Configuration file path</param>
        /// <param name="pConfigPath">Path to specific configuration to read</param>
        /// <param name="pProperty">This parameter is use when the configuration contained in a property list, this will filter and return only the proper key value pair</param>
        /// <returns>Returns decrypted config if decryption is successful</returns>
        public static string ReadEncryptedConfig(string pFilePath, string pConfigPath, string pProperty = null)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(pFilePath);
            var nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("cfg", "urn:cfg-schema");
            var root = xmlDoc.DocumentElement;
            var nodeList = root.SelectSingleNode(pConfigPath, nsmgr);

            var nodeText = nodeList.InnerText;

            if (pProperty != null)
            {
                // Unlike the save path, the text is not trimmed before splitting.
                var propeties = nodeText.Split(';');
                nodeText = string.Empty;
                foreach (var entryStr in propeties)
                {
                    if (string.IsNullOrEmpty(entryStr)) continue;
                    var entry = entryStr.Split(new[] { '=' }, 2);
                    // password encryption is case sensitive so we need to deal with that condition
                    if (entryStr.ToLower().Contains("password="))
                    {
                        // Everything after the first '=' is kept, so an encrypted value containing
                        // '=' padding survives.
                        var cred = entryStr.Substring(entryStr.IndexOf("=", System.StringComparison.Ordinal) + 1).Replace(";", string.Empty);
                        // The key is rewritten in lower case, whatever case the file used.
                        entry = new[] { "password", cred };
                        var decrypted = string.Empty;
                        // Decrypt returns null when decryption throws, which is treated here as a
                        // value that has not been encrypted yet.
                        decrypted = CryptoServices.Decrypt(cred);

                        if (!string.IsNullOrEmpty(decrypted))
                            entry[1] = decrypted;
                        else
                            SaveEncryptedConfig(pFilePath, pConfigPath, pProperty); // saves the config if unable to decrypt
                    }
                    nodeText += entry[0] + "=" + entry[1] + ";";
                }
            }

            // Without pProperty, the node text is returned unchanged and is not decrypted.
            return nodeText;
        }
    }
}

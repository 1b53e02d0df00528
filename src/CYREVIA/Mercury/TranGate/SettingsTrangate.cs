/*
 * Looks up a setting value in BanksResource.xml, which is searched for in up to five places
 * relative to the running assembly. The per-bank settings classes forward here, each with its own
 * section tag. The file is located and parsed again on every call. No file, no matching node, no
 * value attribute and any exception all yield an empty string, so callers cannot tell a missing
 * setting from a failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;

namespace CYREVIA.Mercury.TranGate
{
    public static class SettingsTrangate
    {
        public static string GetSetting(string pKey, string pBankTag)
        {
            try
            {
                // The locations are tried in order: the parent of the assembly folder plus
                // Config/, the assembly folder plus Config\, the parent folder, the assembly
                // folder, then the assembly folder plus Resource/. The first one that exists wins.
                string sfilepath = Path.Combine(Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Replace("file:\\", "")).FullName, "Config/BanksResource.xml");
                if (!File.Exists(sfilepath))
                {
                    EventLog.WriteEntry("BilletRegistrationService", $"Arquivo BanksResource.xml não encontrado em: {sfilepath}", EventLogEntryType.Information);
                    // This candidate turns the CodeBase file URI into a path with Uri.LocalPath,
                    // where the others strip the prefix as text.
                    sfilepath = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), @"Config\BanksResource.xml");
                }

                if (!File.Exists(sfilepath))
                {
                    sfilepath = Path.Combine(Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Replace("file:\\", "")).FullName, "BanksResource.xml");
                    EventLog.WriteEntry("BilletRegistrationService", $"Arquivo BanksResource.xml não encontrado em: {sfilepath}", EventLogEntryType.Information);
                }

                if (!File.Exists(sfilepath))
                {
                    sfilepath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Replace("file:\\", ""), "BanksResource.xml");
                    EventLog.WriteEntry("BilletRegistrationService", $"Arquivo BanksResource.xml não encontrado em: {sfilepath}", EventLogEntryType.Information);
                }

                if (!File.Exists(sfilepath))
                {
                    sfilepath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Replace("file:\\", ""), "Resource/BanksResource.xml");
                    EventLog.WriteEntry("BilletRegistrationService", $"Arquivo BanksResource.xml não encontrado em: {sfilepath}", EventLogEntryType.Information);
                }

                if (!File.Exists(sfilepath))
                {
                    EventLog.WriteEntry("BilletRegistrationService", $"Arquivo BanksResource.xml não encontrado.", EventLogEntryType.Information);
                    return string.Empty;
                }

                XmlDocument config1 = new XmlDocument();
                XmlNode node = null;

                config1.Load(sfilepath);
                // Example: key NFE_LOGIN with tag settingsNFE selects
                // settingsTrangate//settingsNFE/setting[@key='NFE_LOGIN']. That is a setting
                // element under a settingsNFE element at any depth below the root. Only the first
                // match counts.
                node = config1.SelectSingleNode($"settingsTrangate//{pBankTag}/setting[@key='{pKey}']");

                if (node != null && node.Attributes["value"] != null)
                    return node.Attributes["value"].Value;
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("BilletRegistrationService", "ERRO: " + e.Message, EventLogEntryType.Error);
            }
            return string.Empty;
        }
    }
}

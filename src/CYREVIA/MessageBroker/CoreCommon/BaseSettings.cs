/*
 * Fills the public properties of a derived settings class from an XML file and checks that the
 * required ones were present. Load walks the child elements of the root element. For each one,
 * BuildProperty finds a property with the same name in any letter case, ConvertValue turns the
 * element text into that property's type, and the lowercased property name is added to a list.
 * Analysis_LoadedProperties then compares that list with the properties marked
 * SaveToConfigFile(true) and throws if any are missing. Only after that check does the OnLoad
 * handler receive the parsed document. The other methods list, look up and copy properties by
 * reflection.
 */
#region
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;
#endregion

namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// Derived classes declare their settings as public instance properties, and a property is
    /// loaded only when an XML element has the same name in any letter case.
    /// </summary>
    public abstract class BaseSettings
    {
        /// <summary>
        /// Marks whether a property must appear in the configuration file: with true, Load fails
        /// when its element is absent, while with false or with no attribute the property is
        /// optional.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
        public sealed class SaveToConfigFile : Attribute
        {
            private bool mSave;
            public bool Save { get { return mSave; } private set { mSave = value; } }
            public SaveToConfigFile(bool pSave)
            {
                Save = pSave;
            }
        }

        protected BaseSettings()
        {
            CompleteFilePath = string.Empty;
        }

        /// <summary>
        /// Optional callback that Load invokes last with the whole XmlDocument, so a derived class
        /// can read elements it handles itself, such as those whose normalread attribute is not
        /// true.
        /// </summary>
        private OnLoadHandler mOnLoad;
        protected OnLoadHandler OnLoad { get { return mOnLoad; } set { mOnLoad = value; } }
        private string mCompleteFilePath;
        /// <summary>
        /// Left out of the required-property check because Load sets it from the file name, not
        /// from an element.
        /// </summary>
        [SaveToConfigFile(false)]
        public string CompleteFilePath { get { return mCompleteFilePath; } set { mCompleteFilePath = value; } }


        /// <summary>
        /// Only bool, string, int and long are supported; any other property type throws, and
        /// BuildProperty's final catch swallows that, so the property stays unset and unrecorded.
        /// </summary>
        protected virtual object ConvertValue(string pValue, PropertyInfo pProperty)
        {
            object lReturn;
            // Types are matched by full name. For int, empty text becomes 0, so <Port></Port>
            // yields 0, while the same empty text for a bool or long property raises
            // FormatException.
            if (pProperty.PropertyType.FullName == typeof(bool).FullName)
                lReturn = Convert.ToBoolean(pValue);
            else if (pProperty.PropertyType.FullName == typeof(string).FullName)
                lReturn = pValue;
            else if (pProperty.PropertyType.FullName == typeof(int).FullName)
                lReturn = Convert.ToInt32(pValue == "" ? "0" : pValue);
            else if (pProperty.PropertyType.FullName == typeof(Int64).FullName)
                lReturn = Convert.ToInt64(pValue);
            else
                throw new Exception("Tipo " + pProperty.PropertyType.FullName + " não implementado na função ConvertValue");

            return lReturn;
        }

        /// <summary>
        /// Sets one property from one element and records its lowercased name in pLoadedProperties
        /// only after the value was assigned; an element with no matching property is ignored.
        /// </summary>
        protected void BuildProperty(XmlNode pNode, List<string> pLoadedProperties)
        {
            try
            {
                var lProperty = GetType().GetProperty(pNode.LocalName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (lProperty != null)
                {
                    var lValue = ConvertValue(pNode.InnerText, lProperty);
                    lProperty.SetValue(this, lValue, null);
                    pLoadedProperties.Add(lProperty.Name.ToLower());
                }
            }
            catch (FormatException)
            {
                // Conversion errors are rethrown with the element name so the bad field can be
                // found; exception types other than this and NullReferenceException end in the
                // empty catch.
                throw new FormatException("A informação n campo " + pNode.LocalName + " não está formatada corretamente");
            }
            catch (NullReferenceException)
            {
                throw new NullReferenceException("O campo " + pNode.LocalName + " do XML não existe na classe");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// XmlDocument.Load throws for a missing or malformed file before any property is touched.
        /// </summary>
        public void Load(string pFileName)
        {
            XmlDocument lDoc = new XmlDocument();
            List<string> lLoadedProperties = new List<string>();

            lDoc.Load(pFileName);
            CompleteFilePath = pFileName;

            // Comment nodes are skipped. An element is read only when it has no normalread
            // attribute or its value is true in any letter case, so normalread="False" leaves that
            // element to OnLoad.
            if (lDoc.DocumentElement != null)
                foreach (XmlNode lNode in lDoc.DocumentElement.ChildNodes)
                    if (lNode.NodeType != XmlNodeType.Comment)
                        if (lNode.Attributes["normalread"] == null || lNode.Attributes["normalread"].Value.ToLower() == "true")
                            BuildProperty(lNode, lLoadedProperties);

            // Runs before OnLoad, so when a required property is missing this throws and the
            // handler is never called.
            Analysis_LoadedProperties(lLoadedProperties);

            if (OnLoad != null)
                OnLoad(lDoc);
        }

        public string ListPropertiesz()
        {
            return ListProperties(false);
        }
        /// <summary>
        /// Returns every public property name, each followed by CRLF, after a leading CRLF.
        /// </summary>
        public string ListProperties(bool pLowerCase)
        {
            StringBuilder lStr = new StringBuilder("\r\n");

            PropertyInfo[] lProperties = GetType().GetProperties();
            foreach (PropertyInfo lProperty in lProperties)
            {
                if (!pLowerCase)
                    lStr.Append(lProperty.Name);
                else
                    lStr.Append(lProperty.Name.ToLower());
                lStr.Append("\r\n");
            }

            return lStr.ToString();
        }
        /// <summary>
        /// Produces one line such as "Port" = '8080' for each public property, after a leading
        /// CRLF, using each value's ToString.
        /// </summary>
        public string ListPropertiesWithValue(bool pLowerCase)
        {
            StringBuilder lStr = new StringBuilder("\r\n");

            PropertyInfo[] lProperties = GetType().GetProperties();
            foreach (PropertyInfo lProperty in lProperties)
            {
                lStr.Append('\"');
                if (!pLowerCase)
                    lStr.Append(lProperty.Name);
                else
                    lStr.Append(lProperty.Name.ToLower());

                lStr.Append("\" = '");
                lStr.Append(lProperty.GetValue(this, null).ToString());
                lStr.Append("'");

                lStr.Append("\r\n");
            }

            return lStr.ToString();
        }

        public PropertyInfo GetProperty(string pParameter)
        {
            return GetProperty(pParameter, false);
        }

        /// <summary>
        /// Linear search over the public properties that returns the first name match or null; with
        /// pIgnoreCaseSensitive, both names are lowercased before the comparison.
        /// </summary>
        public PropertyInfo GetProperty(string pParameter, bool pIgnoreCaseSensitive)
        {
            PropertyInfo lReturn = null;
            PropertyInfo[] lProp = GetType().GetProperties();
            foreach (var lProperty in lProp)
            {
                if (pIgnoreCaseSensitive)
                {
                    if (lProperty.Name.ToLower() == pParameter.ToLower())
                    {
                        lReturn = lProperty;
                        break;
                    }
                }
                else
                {
                    if (lProperty.Name == pParameter)
                    {
                        lReturn = lProperty;
                        break;
                    }
                }
            }
            return lReturn;
        }
        /// <summary>
        /// Creates T through its parameterless constructor and copies each public property value
        /// from this instance. The PropertyInfo objects come from this object's runtime type, so T
        /// is expected to be that type or one derived from it. Reference-type values are shared
        /// between the two objects, not duplicated.
        /// </summary>
        public T Clone<T>()
        {
            T lReturn = Activator.CreateInstance<T>();
            PropertyInfo[] lProp = GetType().GetProperties();
            foreach (PropertyInfo lProperty in lProp)
            {
                lProperty.SetValue(lReturn, lProperty.GetValue(this, null), null);
            }
            return lReturn;
        }

        /// <summary>
        /// Collects one message for each property marked SaveToConfigFile(true) whose lowercased
        /// name is not in pLoadedProperties, then throws a single exception holding all of the
        /// messages.
        /// </summary>
        private void Analysis_LoadedProperties(ICollection<string> pLoadedProperties)
        {
            PropertyInfo[] lProperties = GetType().GetProperties();
            StringBuilder lSb = new StringBuilder();

            foreach (PropertyInfo lProperty in lProperties)
            {
                object[] lAttributes = lProperty.GetCustomAttributes(typeof(SaveToConfigFile), true);
                foreach (object lAttribute in lAttributes)
                {
                    if (!(lAttribute is SaveToConfigFile))
                        continue;

                    if (((SaveToConfigFile)lAttributes[0]).Save)
                        if (!pLoadedProperties.Contains(lProperty.Name.ToLower()))
                            lSb.Append("Não existe a propriedade   " + lProperty.Name + "   no arquivo de configuração.\r\n");
                }
            }

            // Throws only when at least one message was collected.
            if (lSb.ToString().Trim().Length > 0)
                throw new Exception(lSb.ToString());
        }
    }
}

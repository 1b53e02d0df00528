/*
 * Translates ASP.NET page text into one of the GlobalizationType languages, using name/value pairs
 * read from a per-language XML file under the application's Config folder. The constructor works
 * out that file's path, stores it in the static CurrentPath and loads the file into a static cache
 * keyed by path. AddGlobalization then walks the page's control tree and sets the text of every
 * control that carries a CYREVIAGlobalization attribute. Because the path and cache are static,
 * the most recently constructed translator decides which language every lookup uses, so construct
 * one before calling AddGlobalization, Find_Key or AllowGlobalization.
 */
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Collections.Generic;

namespace CYREVIA.Mercury.Globalization
{
    public class GlobalTranslator
    {

        #region ------------------------------- Propreties -------------------------------------|

        /// <summary>
        /// Set by the constructor; assigning it later changes neither CurrentPath nor the loaded
        /// translations.
        /// </summary>
        private GlobalizationType _Language;

        public GlobalizationType Language
        {
            get { return _Language; }
            set { _Language = value; }
        }

        /// <summary>
        /// Contains the current path on which the class is reading from.
        /// </summary>
        private static string _CurrentPath;

        /// <summary>
        /// Maps a full XML file path to that file's field-name-to-text pairs, shared by every
        /// instance in the AppDomain.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _CachedFields = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Guards the cache and CurrentPath in the constructor, Find_Key and AllowGlobalization.
        /// </summary>
        private static readonly object _CacheLock = new object();

        public static Dictionary<string, Dictionary<string, string>> CachedFields
        {
            get { return GlobalTranslator._CachedFields; }
            set { GlobalTranslator._CachedFields = value; }
        }

        public static Dictionary<string, string> CurrentCachedFields
        {
            // Throws KeyNotFoundException if nothing has been loaded for the current path.
            get { return _CachedFields[_CurrentPath]; }
            set { _CachedFields[_CurrentPath] = value; }
        }

        public static string CurrentPath
        {
            get { return GlobalTranslator._CurrentPath; }
            set { GlobalTranslator._CurrentPath = value; }
        }

        public static string Default_XML_Config
        {
            get
            {
                // BaseDirectory normally ends in a separator, so GetDirectoryName returns the
                // folder itself: "C:\app\" becomes "C:\app", giving
                // "C:\app\Config\DefaultTrans.xml".
                return Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory), Path.Combine(@"Config", @"DefaultTrans.xml"));
            }
        }

        #endregion  ----------------------------------------------------------------------------|

        #region ---------------------    Constructor    -------------------------------------------|

        /// <summary>
        /// Constructor of Globalization Class
        /// </summary>
        /// <param name="pType">Language of Translation from Config File</param>
        /// <param name="pClearCache">Flag do limpar cache.</param>
        public GlobalTranslator(GlobalizationType pType, bool pClearCache)
        {
            _Language = pType;
            // The path assignment and the check-then-add run under one lock, so two constructors
            // cannot both add the same key, which Dictionary.Add would reject.
            lock (_CacheLock)
            {
            // The enum name becomes part of the file name, so English gives
            // "Config\FieldsTrans_English.xml".
            _CurrentPath = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory), Path.Combine(@"Config", string.Format(@"FieldsTrans_{0}.xml", _Language.ToString())));

            #region " Carrega a tradução direto do xml (novo) "

            if (pClearCache)
            {
                if (_CachedFields.ContainsKey(_CurrentPath))
                {
                    // The old dictionary is emptied before removal, so code still holding it sees
                    // no entries rather than stale ones.
                    _CachedFields[_CurrentPath].Clear();
                    _CachedFields.Remove(_CurrentPath);
                }

                // If the file cannot be read, the exception propagates and the entry removed above
                // stays absent.
                _CachedFields.Add(_CurrentPath, LoadFieldsData());
            }
            else
            {
                // Without the clear flag the file is read only the first time its path is seen;
                // later instances reuse the cached pairs.
                if (!_CachedFields.ContainsKey(_CurrentPath))
                    _CachedFields.Add(_CurrentPath, LoadFieldsData());
            }

            #endregion " Carrega a tradução direto do xml (novo) "
            }
        }

        #endregion ------------------------------------------------------------------------------|


        public void AddGlobalization(Page pPage)
        {

            #region " Carrega a tradução direto do xml (novo) "
            // Only the page's direct children are visited here; Globalization_Replace recurses
            // into the rest.
            foreach (Control aControl in pPage.Controls)
                Globalization_Replace(aControl);
            #endregion " Carrega a tradução direto do xml (novo) "
        }

        public static string Find_Key(string pKey)
        {
            lock (_CacheLock)
            {
            // A missing key yields a visible marker, e.g. "Title" becomes "[--- Title ---]", so
            // untranslated fields show on the page.
            return (_CachedFields.ContainsKey(_CurrentPath) && _CachedFields[_CurrentPath].ContainsKey(pKey)) ? _CachedFields[_CurrentPath][pKey] : "[--- " + pKey + " ---]";
            }
        }

        public static bool AllowGlobalization(string pKey)
        {
            var allow = true;

            lock (_CacheLock)
            {
            // A field whose XML value is this marker string is meant to be shown blank; grid
            // headers use this to empty a column title.
            if (_CachedFields.ContainsKey(_CurrentPath) && _CachedFields[_CurrentPath].ContainsKey(pKey) && _CachedFields[_CurrentPath][pKey] == "[---NULL_CYREVIA_VALUE---]")
                allow = false;
            }

            return allow;
        }

        private void Globalization_Replace(Control pControl)
        {
            #region " Carrega a tradução direto do xml (novo) "  
            // Children are handled before their parent, so the whole subtree is covered
            // depth-first.
            foreach (Control aControl in pControl.Controls)
                Globalization_Replace(aControl);

            ApplyChangesToControl(pControl);
            #endregion " Carrega a tradução direto do xml (novo) "        
        }

        private void ApplyChangesToControl(Control pControl)
        {
            
            #region " Carrega a tradução direto do xml (novo) "

            // Only controls carrying the CYREVIAGlobalization attribute are touched; the attribute
            // value is the lookup key.
            if (pControl is IAttributeAccessor && (((IAttributeAccessor)pControl).GetAttribute("CYREVIAGlobalization") != null))
            {
                // The first matching type wins, so a control implementing more than one of these
                // interfaces is handled only by the earliest branch.
                if (pControl is ITextControl)
                    (pControl as ITextControl).Text = Find_Key((pControl as IAttributeAccessor).GetAttribute("CYREVIAGlobalization"));
                else if (pControl is IButtonControl)
                    (pControl as IButtonControl).Text = Find_Key((pControl as IAttributeAccessor).GetAttribute("CYREVIAGlobalization"));
                else if (pControl is CheckBox)
                    (pControl as CheckBox).Text = Find_Key((pControl as IAttributeAccessor).GetAttribute("CYREVIAGlobalization"));
                else if (pControl is HtmlContainerControl)
                    (pControl as HtmlContainerControl).InnerText = Find_Key((pControl as IAttributeAccessor).GetAttribute("CYREVIAGlobalization"));
                else if (pControl is HtmlInputControl)
                    (pControl as HtmlInputControl).Value = Find_Key((pControl as IAttributeAccessor).GetAttribute("CYREVIAGlobalization"));
                else if (pControl is GridView)
                    Find_Replace_GridView((pControl as GridView));
                else if (pControl is DataList)
                    Find_Replace_DataList((pControl as DataList));
                else if (pControl is Repeater)
                    Find_Replace_Repeater((pControl as Repeater));
                else if (pControl is DataGrid)
                    Find_Replace_DataGrid((pControl as DataGrid));
            }
            #endregion " Carrega a tradução direto do xml (novo) "     
        }

        private void Find_Replace_GridView(GridView pGrid)
        {
            #region " Carrega a tradução direto do xml (novo) "

            #region " Alterar o Header "
            if (pGrid.HeaderRow != null)
                for (var i = 0; i < pGrid.HeaderRow.Cells.Count; i++)
                {

                    // Header keys are the grid's attribute plus a 1-based column number: attribute
                    // "grdUsers" gives "grdUsers_1" for the first cell.
                    var aTempName = pGrid.Attributes["CYREVIAGlobalization"] + "_" + (i + 1);

                    // Cells are only filled when the header row already exists, i.e. after data
                    // binding.
                    pGrid.HeaderRow.Cells[i].Text = (AllowGlobalization(aTempName) ? Find_Key(aTempName) : string.Empty);
                }

            #endregion " Alterar o Header "

            #endregion " Carrega a tradução direto do xml (novo) "
        }

        private void Find_Replace_DataList(DataList pDataList)
        {
            #region " Carrega a tradução direto do xml (novo) "

            // Each item is walked like a page subtree, so controls inside the items are translated
            // by their own attributes.
            for (var i = 0; i < pDataList.Items.Count; i++)
                Globalization_Replace(pDataList.Items[i]);

            #endregion " Carrega a tradução direto do xml (novo) "
        }

        private void Find_Replace_Repeater(Repeater pRepeater)
        { 
        }

        private void Find_Replace_DataGrid(DataGrid pDataGrid)
        {
            #region " Carrega a tradução direto do xml (novo) "


            #region " Alterar o Header "
            for (var i = 0; i < pDataGrid.Columns.Count; i++)
            {
                // Uses the same 1-based key scheme as the GridView header, but sets the column
                // definitions, so no header row is needed.
                var aTempName = pDataGrid.Attributes["CYREVIAGlobalization"] + "_" + (i + 1);

                pDataGrid.Columns[i].HeaderText = (AllowGlobalization(aTempName) ? Find_Key(aTempName) : string.Empty);
            }
            #endregion " Alterar o Header "

            #endregion " Carrega a tradução direto do xml (novo) "
        }

        private Dictionary<string, string> LoadFieldsData()
        {

            var dicFieldsValues = new Dictionary<string, string>();

            var aLstNodeFields = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            aLstNodeFields.XmlResolver = null;
            // Throws if the file for the current path is missing or malformed.
            aLstNodeFields.Load(_CurrentPath);
            // The root element must be FieldsValues; each child element supplies a Name and a
            // Value attribute.
            var aBuscaNoFields = aLstNodeFields.SelectSingleNode("/FieldsValues").ChildNodes;

            foreach (XmlNode aFieldNode in aBuscaNoFields)
            {
                // Entries with no Value or an empty one are skipped, so their keys fall back to
                // the marker from Find_Key; a duplicate Name makes Add throw.
                if (aFieldNode.Attributes["Value"] != null && aFieldNode.Attributes["Value"].Value != string.Empty)
                    dicFieldsValues.Add(aFieldNode.Attributes["Name"].Value, aFieldNode.Attributes["Value"].Value);
            }

            return dicFieldsValues;
        }

    }
}

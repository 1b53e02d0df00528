using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Both properties read and write per-instance fields; the static fields still receive
    /// the most recently assigned value.
    /// </summary>
    [Serializable]
    public sealed class ReturnPageReport
    {
        public static object ObjectValue;
        public static string NameValue;

        private object _objectValue;
        private string _nameValue;

        public ReturnPageReport()
        {
            ;
        }

        public ReturnPageReport(object pValor, string pNamepage)
        {
            // Stores the values on this instance.
            Objects = pValor;
            NamePage = pNamepage;
        }

        public object Objects
        {
            get { return _objectValue; }
            set { _objectValue = value; ObjectValue = value; }
        }

        public string NamePage
        {
            get { return _nameValue; }
            set { _nameValue = value; NameValue = value; }
        }
    }
}

using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Both properties read and write static fields, so every instance shares one value per
    /// process, and the last constructor call wins.
    /// </summary>
    [Serializable]
    public sealed class ReturnPageReport
    {
        public static object ObjectValue;
        public static string NameValue;

        public ReturnPageReport()
        {
            ;
        }

        public ReturnPageReport(object pValor, string pNamepage)
        {
            // Overwrites the value seen by all other instances.
            Objects = pValor;
            NamePage = pNamepage;
        }

        public object Objects
        {
            get { return ObjectValue; }
            set { ObjectValue = value; }
        }

        public string NamePage
        {
            get { return NameValue; }
            set { NameValue = value; }
        }
    }
}

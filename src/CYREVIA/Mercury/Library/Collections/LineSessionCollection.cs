/*
 * Builds a fixed two-item list of Class.LineSession objects without querying any database.
 * Obsolete with true blocks all compiled use.
 */
using System;
using System.Collections;

namespace CYREVIA.Mercury.Library.Collections
{
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class LineSessionCollection : System.Collections.CollectionBase
    {
        public LineSessionCollection(bool All)
        {
            // Activator picks a LineSession constructor that takes two strings, here a code and
            // its display label.
            InnerList.Add(Activator.CreateInstance(typeof(Class.LineSession), new object[] { "0", "Normal" }));
            InnerList.Add(Activator.CreateInstance(typeof(Class.LineSession), new object[] { "1", "Seccionada" }));
        }
    }
}

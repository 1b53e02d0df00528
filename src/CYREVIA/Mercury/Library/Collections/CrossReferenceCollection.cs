/*
 * Keeps CrossReference objects in the framework's non-generic CollectionBase list; because the
 * Obsolete flag is false, using the class only raises a compile warning.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;
namespace CYREVIA.Mercury.Library.Collections
{
    [Obsolete("Não deve ser utilizada. Não sofreu migração ainda", false)]
    public sealed class CrossReferenceCollection : System.Collections.CollectionBase
    {

        /// <summary>
        /// Appends straight to InnerList without checking crossObject.
        /// </summary>
        public void Add(CrossReference crossObject)
        {
            InnerList.Add(crossObject);
        }

    }
}

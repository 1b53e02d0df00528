/*
 * Read-only id and description pair: both values are set once by the constructor and only exposed
 * through getters, with no checks, so a null description is kept.
 */
using System;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    public class CrossReferenceList : Base.Object
    {
        private decimal _Id;
        private string _Description;
        public CrossReferenceList(decimal pId, string pDescription)
        {
            _Id = pId;
            _Description = pDescription;
        }

        public decimal Id
        {
            get { return _Id; }
        }

        public string Description
        {
            get { return _Description; }
        }
    }
}

/*
 * Holds one HR_ID string in a Base.Object subclass, set through the constructor or the property,
 * with no database access of its own.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    public class DistinctHR_ID : Base.Object
    {
        private String _HR_ID;

        public DistinctHR_ID(String pHR_ID)
        {
            this.HR_ID = pHR_ID;
        }

        public String HR_ID
        {
            get { return this._HR_ID; }
            set { this._HR_ID = value; }
        }
    }
}

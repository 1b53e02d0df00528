/*
 * Carries a call's result: an untyped data payload plus a return code and a return description,
 * both kept as plain strings.
 */
using CYREVIA.Mercury.Library;
using CYREVIA.Framework.DataBase;


namespace CYREVIA.Mercury.Library.Class
{
    public class Response
    {
        public object data;

        /// <summary>
        /// Backing field for returnid; dy below backs returndesc, and neither accessor checks or
        /// transforms the value.
        /// </summary>
        private string dx;
        public string returnid 
        { 
            get 
            {
                return dx;
            }
            set
            {
                dx = value;
            }
        }

        private string dy;
        public string returndesc
        {
            get
            {
                return dy;
            }
            set
            {
                dy = value;
            }
        }

    }
}

/*
 * Plain holder for an operator record: five public string fields with no behavior or validation.
 */
using CYREVIA.Mercury.Library;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public class Operators
    {
        public string id;
        public string hrid;
        public string tpid;
        public string name;
        public string card;

    }
}

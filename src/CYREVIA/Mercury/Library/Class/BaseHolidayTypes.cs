/*
 * Declares an internal class whose only member is an empty public constructor.
 */
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.Exceptions;
using Users = CYREVIA.Mercury.DataObjects.User;

namespace CYREVIA.Mercury.Library.Class
{
    class BaseHolidayTypes
    {

        public BaseHolidayTypes() { }
    }
}

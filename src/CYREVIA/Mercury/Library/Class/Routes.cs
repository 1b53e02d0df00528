/*
 * Represents one route of a student as a direction plus a check-in and a check-out endpoint, each
 * given by a type, a value and a number. The static List builds a query for one student's routes
 * and hands it, with the Routes type, to the base List, which yields the results as IObject items.
 * The seven-parameter constructor only fills the properties and does not call BuildRow.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Interface;


namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// A student's route between a check-in and a check-out point, each with a type and a number.
    /// </summary>
    public sealed class Routes : CYREVIA.Mercury.Library.Base.Object
    {
        #region "Class Variables"

        /// <summary>
        /// The fields are declared checkout first, the reverse of the constructor's parameter
        /// order, so match values by name and not by position.
        /// </summary>
        private decimal _RO_CHECKOUTNUMBER;

        private string _RO_CHECKOUT;

        private string _RO_CHECKOUTTYPE;

        private decimal _RO_CHECKINNUMBER;

        private string _RO_CHECKIN;

        private string _RO_CHECKINTYPE;

        private string _RO_DIRECTION;

        #endregion

        #region "Properties"

        public decimal RO_CHECKOUTNUMBER
        {
            get { return _RO_CHECKOUTNUMBER; }
            set { _RO_CHECKOUTNUMBER = value; }
        }

        public string RO_CHECKOUT
        {
            get { return _RO_CHECKOUT; }
            set { _RO_CHECKOUT = value; }
        }

        public string RO_CHECKOUTTYPE
        {
            get { return _RO_CHECKOUTTYPE; }
            set { _RO_CHECKOUTTYPE = value; }
        }

        public decimal RO_CHECKINNUMBER
        {
            get { return _RO_CHECKINNUMBER; }
            set { _RO_CHECKINNUMBER = value; }
        }

        public string RO_CHECKIN
        {
            get { return _RO_CHECKIN; }
            set { _RO_CHECKIN = value; }
        }

        public string RO_CHECKINTYPE
        {
            get { return _RO_CHECKINTYPE; }
            set { _RO_CHECKINTYPE = value; }
        }

        public string RO_DIRECTION
        {
            get { return _RO_DIRECTION; }
            set { _RO_DIRECTION = value; }
        }

        #endregion

        #region "Constructors / Destructors"

        //Novo regitro
        public Routes(string pRO_DIRECTION, string pRO_CHECKINTYPE,
                      string pRO_CHECKIN, decimal pRO_CHECKINNUMBER,
                      string pRO_CHECKOUTTYPE, string pRO_CHECKOUT,
                      decimal pRO_CHECKOUTNUMBER)
        {
            // Each value is stored as passed, with no checks, so a null string or a zero number
            // lands in the property unchanged; the base row is not filled here.
            RO_DIRECTION = pRO_DIRECTION;
            RO_CHECKINTYPE = pRO_CHECKINTYPE;
            RO_CHECKIN = pRO_CHECKIN;
            RO_CHECKINNUMBER = pRO_CHECKINNUMBER;
            RO_CHECKOUTTYPE = pRO_CHECKOUTTYPE;
            RO_CHECKOUT = pRO_CHECKOUT;
            RO_CHECKOUTNUMBER = pRO_CHECKOUTNUMBER;
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Active routes (RO_STATUS 'A') of a student. The id is concatenated into the SQL text, so
        /// its decimal ToString output must be valid SQL.
        /// </summary>
        public static IObject[] List(decimal pSTU_ID)
        {
            // With pSTU_ID = 42 the query text ends WHERE STU_ID = 42 AND RO_STATUS = 'A', and the
            // seven selected columns line up one to one with the constructor parameters.
            try
            {
                // The selected column order is the order the constructor expects.
                return List(typeof(Routes), "SELECT RO_DIRECTION, RO_CHECKINTYPE, RO_CHECKIN, RO_CHECKINNUMBER, RO_CHECKOUTTYPE,RO_CHECKOUT,RO_CHECKOUTNUMBER FROM ROUTES WHERE STU_ID = " + pSTU_ID + " AND RO_STATUS = 'A'");
            }
            catch (Exception ex)
            {
                // Anything that fails, whether building the text or running the base List, is
                // rethrown as a plain Exception with the cause kept as InnerException.
                throw new Exception("Erro ao retornar a lista de Rotas a partir de um estudante", ex);
            }

        }
        #endregion
    }
}

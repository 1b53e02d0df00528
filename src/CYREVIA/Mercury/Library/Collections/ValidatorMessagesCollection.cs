using System;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// This class is use for your collection only.
    /// </summary>> 

    [Serializable()]
    [Obsolete ("Não deve ser utilizada",true)]
    public sealed class ValidatorMessagesCollection : CollectionBase
    {
        /// <summary>
        /// Creates an empty collection with no query attached.
        /// </summary>
        public ValidatorMessagesCollection()
        {
            ///<summary>
            /// It constructs a empty collection .
            ///<para>Cria uma coleção vazia.</para>
            ///</summary>
            ///<parameter>
            /// No parameters.
            ///<para>Sem parametros.</para>
            ///</parameter>
        }
        /// <summary>
        /// The Filter text is appended directly after the table name, so it must begin with WHERE
        /// or ORDER BY, or be empty. The class is marked obsolete as an error, which means any use
        /// of it fails to compile. Unlike the single-row query, this query does not select
        /// MSG_ID_OLD.
        /// </summary>
        public ValidatorMessagesCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(ValidatorMessages),
            NumberofRegs,
            Page,
            "SELECT MSG_ID,MSG_DESC,MSG_KIND,MSG_COLOR,MSG_BLINKYELLOW,MSG_BLINKRED,MSG_SHORTBEEP,MSG_RED,MSG_YELLOW,MSG_GREEN,MSG_LONGBEEP,MSG_SETLEDS,MSG_ORLEDS,MSG_COMMENT,MSG_BLINKGREEN,MSG_STATUS,MSG_REGDATE,MSG_REGUSER FROM VALIDATORMESSAGES " + Filter)
        {
            ///<summary>
            /// It constructs a collection according to the filter condition
            ///<para>Cria uma coleção de acordo com o filtro de condição</para>
            ///</summary> 
            ///<parameter>
            /// Page
            ///<para>Página</para>
            ///</parameter>
            ///<parameter>
            /// Number of regs
            ///<para>Número de registros</para>
            ///</parameter>
            ///<parameter> 
            /// Filter
            ///<para>Filtro</para>
            ///</parameter>
        }
    }
}

//Data Connection
using System.Data.Common;
//Executing Operations

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data Base methods of the table "Sequence".
    /// </summary>
    public class SequenceDo
    {
        /// <summary>
        /// The class has no members other than this empty constructor.
        /// </summary>
        public SequenceDo()
        {

        }
    }
}

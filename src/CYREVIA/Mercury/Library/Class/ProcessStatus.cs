/*
 * Holds mutable state for one processing step: a line of text, counters, an error message and two
 * lists, all exposed with no validation.
 */
using System.Collections;


namespace CYREVIA.Mercury.Library.Class
{
    public class ProcessStatus
    {
        /// <summary>
        /// Typed as decimal rather than int, and the setter accepts any value.
        /// </summary>
        public decimal CountErrorCurrentLine
        {
            get { return _CountErrorCurrentLine; }
            set { _CountErrorCurrentLine = value; }
        }
        private decimal _CountErrorCurrentLine;
        public int LineCount
        {
            get { return _LineCount; }
            set { _LineCount = value; }
        }
        private int _LineCount;
        public int Sequence
        {
            get { return _Sequence; }
            set { _Sequence = value; }
        }
        private int _Sequence;
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }
        private string _ErrorMessage;
        public string Line
        {
            get { return _Line; }
            set { _Line = value; }
        }
        private string _Line;
        /// <summary>
        /// Each new instance starts with both lists empty rather than null, but callers can replace
        /// these public fields; ArrayList holds untyped objects, so readers must cast.
        /// </summary>
        public ArrayList LogError = new ArrayList();
        public ArrayList RequiredFields = new ArrayList();
    }
}

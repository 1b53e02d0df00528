using System;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Copy of an exception that travels with an OperationResult: it keeps the text of the
    /// exception (type, message, source, stack trace and inner exceptions) as plain fields, so
    /// the result can be serialized (binary or XML) where an Exception cannot.
    /// </summary>
    [Serializable]
    public class SerializableException
    {
        private string gExceptionType;
        private string gMessage;
        private string gSource;
        private string gStackTrace;
        private SerializableException gInnerException;

        public string ExceptionType
        {
            get { return gExceptionType; }
            set { gExceptionType = value; }
        }

        public string Message
        {
            get { return gMessage; }
            set { gMessage = value; }
        }

        public string Source
        {
            get { return gSource; }
            set { gSource = value; }
        }

        public string StackTrace
        {
            get { return gStackTrace; }
            set { gStackTrace = value; }
        }

        public SerializableException InnerException
        {
            get { return gInnerException; }
            set { gInnerException = value; }
        }

        public SerializableException()
        {
        }

        public SerializableException(Exception pException)
        {
            if (pException != null)
            {
                this.ExceptionType = pException.GetType().FullName;
                this.Message = pException.Message;
                this.Source = pException.Source;
                this.StackTrace = pException.StackTrace;
                if (pException.InnerException != null)
                    this.InnerException = new SerializableException(pException.InnerException);
            }
        }

        public override string ToString()
        {
            string lText = string.Format("{0}: {1}", this.ExceptionType, this.Message);
            if (this.InnerException != null)
                lText += " ---> " + this.InnerException.ToString();
            if (!string.IsNullOrEmpty(this.StackTrace))
                lText += Environment.NewLine + this.StackTrace;
            return lText;
        }
    }
}

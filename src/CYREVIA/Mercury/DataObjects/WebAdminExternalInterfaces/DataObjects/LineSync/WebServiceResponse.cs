namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.DataObjects.LineSync
{
	/// <summary>Estructura que se utilizará para enviar la respuesta de los servicios
	/// </summary>
	public class WebServiceResponse
	{
        private string _Message;
        private int _Status;
        /// <summary>
        /// Stays null until assigned, so check it before reading its members.
        /// </summary>
        private GetServiceStatusResponse _Result;
        /// <summary>
        /// Typed as object, so any value fits; readers must check its runtime type before casting.
        /// </summary>
        private object _Trace;

        /// <summary>Propiedad publica de un string</summary> 
        public string Message
        {
            get => _Message;
            set => _Message = value;
        }

        /// <summary>Propiedad publica de un int</summary>
        public int Status
        {
            get => _Status;
            set => _Status = value;
        }
        
        /// <summary>Propiedad publica de tipo GetServiceStatusResponse</summary>
        public GetServiceStatusResponse Result
        {
            get => _Result;
            set => _Result = value;
        }

        /// <summary>Propiedad publica de un objeto</summary>
        public object Trace
        {
            get => _Trace;
            set => _Trace = value;
        }
    }
}

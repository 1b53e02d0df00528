using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.DataObjects.LineSync
{
	/// <summary>
	/// Plain holder with no validation; nothing here ties the run counts, times and details
	/// together, so whoever fills it must keep them consistent.
	/// </summary>
	public class WebServiceOperation
	{
		private string _Name;
		private string _UrlName;
		private int _WsehId;
		private string _GroupName;
		private DateTime _StartProcess;
		/// <summary>
		/// The only nullable timestamp; the other DateTime fields read DateTime.MinValue until
		/// assigned.
		/// </summary>
		private DateTime? _LastExecution;
		private DateTime _NextExecution;
		private DateTime _StartConfirmation;
		private DateTime _EndConfirmation;
		private double _ProcessTime;
		/// <summary>
		/// Text form of ProcessTime, set separately, so changing one does not update the other.
		/// </summary>
		private string _Time;
		private int _NumberSuccess;
		private int _NumberErrors;
		/// <summary>
		/// Starts as null, not an empty list, so assign a list before adding details.
		/// </summary>
		private List<WebServiceDetail> _Details;

		/// <summary>Nombre de la operacion</summary>
		public string Name
		{
			get => _Name;
			set => _Name = value;
		}

		/// <summary>Url del servicio</summary>
		public string UrlName
		{
			get => _UrlName;
			set => _UrlName = value;
		}

		/// <summary>Id del servicio activo</summary>
		public int WsehId
		{
			get => _WsehId;
			set => _WsehId = value;
		}

		/// <summary>grupo al que pertenece la operacion</summary>
		public string GroupName
		{
			get => _GroupName;
			set => _GroupName = value;
		}

		/// <summary>Inicio del Proceso</summary>
		public DateTime StartProcess
		{
			get => _StartProcess;
			set => _StartProcess = value;
		}

		/// <summary>Última ejecución</summary>
		public DateTime? LastExecution
		{
			get => _LastExecution;
			set => _LastExecution = value;
		}

		/// <summary>Siguiente ejecución</summary>
		public DateTime NextExecution
		{
			get => _NextExecution;
			set => _NextExecution = value;
		}

		/// <summary>Inicio de la confirmación</summary>
		public DateTime StartConfirmation
		{
			get => _StartConfirmation;
			set => _StartConfirmation = value;
		}

		/// <summary>Fin de la confirmación</summary>
		public DateTime EndConfirmation
		{
			get => _EndConfirmation;
			set => _EndConfirmation = value;
		}

		/// <summary>Tiempo de proceso</summary>
		public double ProcessTime
		{
			get => _ProcessTime;
			set => _ProcessTime = value;
		}

		/// <summary>Tiempo de proceso en texto</summary>
		public string Time
		{
			get => _Time;
			set => _Time = value;
		}

		/// <summary>Aciertos</summary>
		public int NumberSuccess
		{
			get => _NumberSuccess;
			set => _NumberSuccess = value;
		}

		/// <summary>Errores</summary>
		public int NumberErrors
		{
			get => _NumberErrors;
			set => _NumberErrors = value;
		}

		/// <summary>Detalles de la operacion</summary>
		public List<WebServiceDetail> Details
		{
			get => _Details;
			set => _Details = value;
		}
	}
}

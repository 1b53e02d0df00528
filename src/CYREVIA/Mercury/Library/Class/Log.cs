using System;
using System.Net;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Records an execution period of a provider.
	/// </summary>
	[Serializable]
	public sealed class Log:CYREVIA.Mercury.Library.Base.Object
	{
		DateTime end;
		DateTime start;
		IPAddress ip;
		decimal _id;
		CYREVIA.Mercury.Library.Base.Object _Owner;

		/// <summary>
		/// The provider must not be null, because its PRV_ID is read here and stored as the id of
		/// the history row.
		/// </summary>
		private Log(Provider provider, DateTime start, DateTime end, IPAddress ip)
		{
			this.start = start;
			this.end = end;
			this.ip = ip;
			this.id = provider.PRV_ID;
			this._Owner = provider;

		}
		/// <summary>
		/// Time when the execution ended.
		/// </summary>
		public DateTime End
		{
			get { return this.end; }
		}

		/// <summary>
		/// Time when the execution started.
		/// </summary>
		public DateTime Start
		{
			get { return this.start; }
		}

		/// <summary>
		/// IP address of the machine that executed the software.
		/// </summary>
		public IPAddress IP
		{
			get { return this.ip; }
			set { this.ip = value; }
		}

		/// <summary>
		/// Total execution time of the software.
		/// </summary>
		public TimeSpan Duration
		{
			// This is end minus start. For example, start 10:00:00 and end 10:05:30 give 00:05:30.
			// It is zero until Stop or Save runs, because New sets both times to the same value.
			get { return this.end.Subtract(start); }
		}

		public decimal id
		{
			get { return this._id; }
			set { this._id = value; }
		}
		/// <summary>
		/// Creates a new Log object with a given machine IP address.
		/// </summary>
		/// <param name="ip">The IP address of the executing machine.</param>
		/// <returns>A newly created Log object.</returns>
		public static Log New(Provider owner, IPAddress ip)
		{
			// Reading the clock once makes start and end equal, so the log begins with a zero
			// duration.
			DateTime now = DateTime.Now;
			return new Log(owner, now, now, ip);
		}
		/// <summary>
		/// Sets the end time at the current time.
		/// </summary>
		public void Stop()
		{
			this.end = DateTime.Now;
		}

		/// <summary>
		/// Stops the execution, sets the end time at the current time, and commits.
		/// </summary>
		public void Save()
		{
			try
			{
				// The row is written only when _Owner is a Provider. Otherwise Save does nothing
				// and the end time stays unchanged.
				if (this._Owner is Provider)
				{
					// Stop runs before the fields are added, so PRVHIS_FINALTIME records the
					// moment of saving.
					this.Stop();
					InsertCommand ic = new InsertCommand("PROVIDERSHISTORY");
					ic.Fields.Add("PRV_ID", this.id, ItemType.Number);
					ic.Fields.Add("PRVHIS_ID", Sequence.NextValue("PRVHIS_ID"));
					ic.Fields.Add("PRVHIS_INITIALTIME", this.start, ItemType.Date);
					ic.Fields.Add("PRVHIS_FINALTIME", this.end, ItemType.Date);
					ic.Fields.Add("PRVHIS_IP", this.ip);
					ic.Execute(Instance.CreateDatabase());
				}
			}
			catch (Exception Ex)
			{
				// The original failure is kept as the inner exception.
				throw new Exception("Erro ao inserir um log", Ex);
			}
		}
	}
}

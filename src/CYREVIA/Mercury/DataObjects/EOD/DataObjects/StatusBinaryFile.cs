using System;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.EOD.Serializable;
using File = CYREVIA.Mercury.DataObjects.EOD.Serializable.File;

namespace CYREVIA.Mercury.DataObjects.EOD.DataObjects
{
	/// <summary>
	/// Steps of the generation of one binary file, shown in the status file.
	/// </summary>
	public enum BinaryFileStep
	{
		/// <summary>
		/// Reading the layout and data into field values (BinaryLevel.GetValues).
		/// </summary>
		GetValues,
		/// <summary>
		/// Writing the field values into the binary stream.
		/// </summary>
		SetStream
	}

	/// <summary>
	/// Status of a binary generation run for one company (TP_ID) or for the general files
	/// (TP_ID -1). When enabled it is kept in an XML file, STATUSBINARYFILE.xml for the general
	/// run and STATUSBINARYFILE_&lt;TP_ID&gt;.xml per company, in the scheduled process's
	/// SCHPRC_STATUSFILEPATH folder (or the configured default folder), which the monitoring
	/// pages read while the scheduler is running.
	/// </summary>
	public class StatusBinaryFile
	{
		private const string gStatusRunning = "Em execução";
		private const string gStatusDone = "Finalizado";
		private const string gStatusError = "Erro";

		private bool gEnabled;
		private string gFilePath;
		private int gQtySync = 1;
		private bool gHasError;
		private Process gProcess = new Process();
		private File gCurrentFile;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pSchedulerId">Scheduler (SCH_ID) whose process folder holds the status file</param>
		/// <param name="pTpId">Company id; -1 (or any value below 1) for the general files</param>
		/// <param name="pConnInfo">Connection used to read the folder and the company name</param>
		/// <param name="pEnabled">When false nothing is written</param>
		/// <param name="pPathDefault">Folder used when the scheduled process has none</param>
		/// <param name="pFileName">Base name of the status file, e.g. STATUSBINARYFILE</param>
		public StatusBinaryFile(int pSchedulerId, int pTpId, ConnectionInfo pConnInfo, bool pEnabled, string pPathDefault, string pFileName)
		{
			gEnabled = pEnabled;
			gProcess.TransportProvider.statusProcess = gStatusRunning;
			gProcess.TransportProvider.name = pTpId > 0 ? pTpId.ToString() : "Geral";

			if (!gEnabled)
				return;

			string lFolder = pPathDefault;
			DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

			SqlQuery lQuery = new SqlQuery(lDataBase, ScheduledProcessQd.qGetScheduledProcess);
			lQuery.AddParameter("SCH_ID", pSchedulerId);
			DataRow lProcess = lQuery.ExecuteDataRow();
			if (lProcess != null && !string.IsNullOrEmpty(lProcess["SCHPRC_STATUSFILEPATH"].ToString()))
				lFolder = lProcess["SCHPRC_STATUSFILEPATH"].ToString();

			if (pTpId > 0)
			{
				lQuery = new SqlQuery(lDataBase, TransportProviderQd.qGetTransportProvider);
				lQuery.AddParameter("TP_ID", pTpId);
				DataRow lTp = lQuery.ExecuteDataRow();
				if (lTp != null)
					gProcess.TransportProvider.name = lTp["TP_DESC"].ToString();
			}

			string lExtension = Path.GetExtension(pFileName);
			string lName = Path.GetFileNameWithoutExtension(pFileName) + (pTpId > 0 ? "_" + pTpId : string.Empty)
				+ (string.IsNullOrEmpty(lExtension) ? ".xml" : lExtension);
			gFilePath = Path.Combine(lFolder, lName);
			Save();
		}

		/// <summary>
		/// True once SetError was called in this run.
		/// </summary>
		public bool HasError
		{
			get { return gHasError; }
		}

		/// <summary>
		/// Starts the entry of the next binary file; the following calls report on it.
		/// </summary>
		public void AddFile(string pName)
		{
			gCurrentFile = new File();
			gCurrentFile.name = pName;
			gCurrentFile.status = BinaryFileStep.GetValues + " 0%";
			gProcess.TransportProvider.Files.File.Add(gCurrentFile);
			gQtySync = 1;
			Save();
		}

		/// <summary>
		/// Sets how many records pass between two writes of the status file, so that a file of
		/// pQty records is written about every 5%.
		/// </summary>
		public void CalculateQtySync(int pQty)
		{
			gQtySync = Math.Max(1, pQty / 20);
		}

		/// <summary>
		/// Reports record pIndex of pTotal of the given step; the file is written every
		/// CalculateQtySync records and at the last one.
		/// </summary>
		public void Refresh(int pIndex, int pTotal, BinaryFileStep pStep)
		{
			if (pIndex % gQtySync != 0 && pIndex != pTotal)
				return;
			SetFileStatus(pStep + " " + (pTotal > 0 ? pIndex * 100 / pTotal : 100) + "%");
		}

		/// <summary>
		/// Marks the given step of the current file as complete.
		/// </summary>
		public void Finish(BinaryFileStep pStep)
		{
			SetFileStatus(pStep + " 100%");
		}

		/// <summary>
		/// Marks the current file and the run as failed.
		/// </summary>
		public void SetError()
		{
			gHasError = true;
			gProcess.TransportProvider.statusProcess = gStatusError;
			SetFileStatus(gStatusError);
		}

		/// <summary>
		/// Closes the run: finished, or failed when any file failed.
		/// </summary>
		public void End()
		{
			gProcess.TransportProvider.statusProcess = gHasError ? gStatusError : gStatusDone;
			Save();
		}

		private void SetFileStatus(string pStatus)
		{
			if (gCurrentFile != null)
				gCurrentFile.status = pStatus;
			Save();
		}

		private void Save()
		{
			if (!gEnabled)
				return;

			XmlSerializer lSerializer = new XmlSerializer(typeof(Process));
			using (FileStream lStream = new FileStream(gFilePath, FileMode.Create, FileAccess.Write, FileShare.Read))
				lSerializer.Serialize(lStream, gProcess);
		}
	}
}

using System;
using System.Data;
using System.IO;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.EOD.DataObjects
{
	/// <summary>
	/// Generates the binary files of one EOD package version, either the general files or the
	/// files of one company. The files of the package (EOD_PACKAGEFILE cursor: EFM_ID,
	/// EFM_FILENAME, EFM_FLLITTLEBIG) are built with EODBinaryGenerator.BuildBinStream and
	/// written to the version's folder (EODControlFile.GetBinFolder), company files in a
	/// sub-folder named by the company id.
	/// </summary>
	public class EODBinaryGeneratorThread
	{
		/// <summary>
		/// Which files of the package the run builds.
		/// </summary>
		public enum EODThreadType
		{
			General,
			Company
		}

		private int gEpkgId;
		private string gEviCode;
		private int gEviVersion;
		private int gCompanyId = -1;
		private EODConfig gConfig;
		private ConnectionInfo gConnInfo;
		private EODThreadType gType;
		private int gSchedulerId;
		private EventLog gLogEvent = new EventLog();

		/// <summary>
		/// Constructor for the general files.
		/// </summary>
		public EODBinaryGeneratorThread(int pEpkgId, string pEviCode, int pEviVersion, EODConfig pConfig,
			ConnectionInfo pConnInfo, EODThreadType pType, int pSchedulerId)
		{
			gEpkgId = pEpkgId;
			gEviCode = pEviCode;
			gEviVersion = pEviVersion;
			gConfig = pConfig;
			gConnInfo = pConnInfo;
			gType = pType;
			gSchedulerId = pSchedulerId;
		}

		/// <summary>
		/// Constructor for the files of one company.
		/// </summary>
		public EODBinaryGeneratorThread(int pEpkgId, string pEviCode, int pEviVersion, int pCompanyId, EODConfig pConfig,
			ConnectionInfo pConnInfo, EODThreadType pType, int pSchedulerId)
			: this(pEpkgId, pEviCode, pEviVersion, pConfig, pConnInfo, pType, pSchedulerId)
		{
			gCompanyId = pCompanyId;
		}

		public int SchedulerId
		{
			get { return gSchedulerId; }
			set { gSchedulerId = value; }
		}

		/// <summary>
		/// Runs the generation in the calling thread; true when every file was written.
		/// </summary>
		public bool StartWithoutThread()
		{
			bool lOk = true;
			int lTpId = gType == EODThreadType.General ? -1 : gCompanyId;
			EODBinaryGenerator lGenerator = new EODBinaryGenerator(gConnInfo, gLogEvent, gSchedulerId, lTpId);

			try
			{
				OperationResult lFiles = EODBinGeneratorDo.ReturnFiles(gConnInfo, gEpkgId,
					gType == EODThreadType.General ? EODFilesMtTd.ProviderFlag.General : EODFilesMtTd.ProviderFlag.Company);
				if (!lFiles.IsValid)
				{
					gLogEvent.Log(EventLog.EventLogLevel.Error, lFiles.GetFullErrorMessages());
					lGenerator.StatusBinaryFile.SetError();
					lGenerator.StatusBinaryFile.End();
					return false;
				}

				string lFolder = EODControlFile.GetBinFolder(gEviVersion, gEviCode, gConnInfo);
				if (gType == EODThreadType.Company)
					lFolder = Path.Combine(lFolder, gCompanyId.ToString());
				Directory.CreateDirectory(lFolder);

				foreach (DataRow lFile in lFiles.ReturnObjectDataTable.Rows)
				{
					string lName = lFile["EFM_FILENAME"].ToString();
					lGenerator.StatusBinaryFile.AddFile(lName);
					try
					{
						Stream lStream = gType == EODThreadType.General
							? lGenerator.BuildBinStream(Convert.ToInt32(lFile["EFM_FLLITTLEBIG"]), Convert.ToInt32(lFile["EFM_ID"]), gEviCode, gEviVersion)
							: lGenerator.BuildBinStream(Convert.ToInt32(lFile["EFM_FLLITTLEBIG"]), Convert.ToInt32(lFile["EFM_ID"]), gEviCode, gEviVersion, gCompanyId);

						using (FileStream lOut = new FileStream(Path.Combine(lFolder, lName), FileMode.Create, FileAccess.Write))
						{
							lStream.Position = 0;
							lStream.CopyTo(lOut);
						}
					}
					catch (Exception pErr)
					{
						gLogEvent.Log(EventLog.EventLogLevel.Error, lName + ": " + pErr.Message);
						lOk = false;
					}
				}
			}
			catch (Exception pErr)
			{
				gLogEvent.Log(EventLog.EventLogLevel.Error, pErr.Message);
				lGenerator.StatusBinaryFile.SetError();
				lOk = false;
			}

			lGenerator.StatusBinaryFile.End();
			return lOk && !lGenerator.StatusBinaryFile.HasError;
		}
	}
}

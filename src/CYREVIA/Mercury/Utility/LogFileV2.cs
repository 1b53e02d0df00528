/*
 * Appends timestamped lines to one log file per day under the given directory's Config/ref
 * subfolder. Register takes a Mutex, gets today's path from TryGetLogFile, which creates the
 * folder and file when missing, and appends one line. Failures go to the Windows event log instead
 * of reaching the caller.
 */
#pragma warning disable CS0105

using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace CYREVIA.Mercury.Utility
{
	/// <summary>
	/// Classe de log, versão 2.
	/// </summary>
	/// <remarks>Essa versão guarda os arquivos em uma pasta separada, sem escritas concorrentes.</remarks>
	public class LogFileV2
	{
		#region Private Fields

		private readonly string gBaseDirectory;
		private readonly Mutex gFileControl;
		#endregion

		#region Constructors

		/// <summary>
		/// Construtor padrão da classe.
		/// </summary>
		public LogFileV2(string pBaseDirectory)
		{
			this.gBaseDirectory = $"{pBaseDirectory}/Config/ref/";
			// Unnamed Mutex, so it only serializes threads sharing this instance.
			this.gFileControl = new Mutex();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Registra uma entrada no arquivo de log.
		/// </summary>
		/// <param name="pMessage">Mensagem que será registrada.</param>
		public void Register(string pMessage)
		{
			try
			{
				this.gFileControl.WaitOne();
				var lFileName = this.TryGetLogFile();
				if (!string.IsNullOrEmpty(lFileName))
				{
					using (var lfs = new FileStream(lFileName, FileMode.Append, FileAccess.Write, FileShare.Read))
					{
						using (var lsw = new StreamWriter(lfs))
						{
							// Each call opens the file, appends one line and closes it;
							// FileShare.Read lets readers open it meanwhile.
							lsw.WriteLine($"[{DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss")}] {pMessage}");
						}
					}
				}
			}
			catch (Exception ex)
			{
				EventLog.WriteEntry("application", $"Erro ao logar {ex.ToString()}");
			}
			finally
			{
				this.gFileControl.ReleaseMutex();
			}
		}

		#endregion

		#region Private Methods

		private string TryGetLogFile()
		{
			try
			{
				var lFileName = this.GetFilename(DateTime.Now);
				if (!Directory.Exists(this.gBaseDirectory))
					Directory.CreateDirectory(this.gBaseDirectory);

				var lFullPath = Path.Combine(this.gBaseDirectory, lFileName);
				if (!File.Exists(lFullPath))
				{
					var lFilestream = File.Create(lFullPath);
					lFilestream.Close();
					lFilestream.Dispose();
				}

				return lFullPath;
			}
			catch
			{
				// Any failure yields an empty path, which Register treats as nothing to write.
				return string.Empty;
			}
		}


		private string GetFilename(DateTime pFileDate)
		{
			// "ref", the date as yyyyMMdd, then ".bin", so a new file starts each calendar day.
			return $"ref{pFileDate.ToString("yyyyMMdd")}.bin";
		}

		#endregion
	}
}

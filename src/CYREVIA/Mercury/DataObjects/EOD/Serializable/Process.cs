using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CYREVIA.Mercury.DataObjects.EOD.Serializable
{
	/// <summary>
	/// Content of a binary generation status file (STATUSBINARYFILE.xml for the general files,
	/// STATUSBINARYFILE_&lt;TP_ID&gt;.xml per company), written by StatusBinaryFile and read by the
	/// monitoring pages with XmlSerializer.
	/// </summary>
	[Serializable]
	[XmlRoot("Process")]
	public class Process
	{
		[XmlElement("TransportProvider")]
		public TransportProvider TransportProvider = new TransportProvider();
	}

	/// <summary>
	/// Company (or "general") whose files are being generated, with the state of the whole run.
	/// </summary>
	[Serializable]
	public class TransportProvider
	{
		[XmlAttribute("name")]
		public string name;

		[XmlAttribute("statusProcess")]
		public string statusProcess;

		[XmlElement("Files")]
		public Files Files = new Files();
	}

	/// <summary>
	/// The files of the run, in generation order.
	/// </summary>
	[Serializable]
	public class Files
	{
		[XmlElement("File")]
		public List<File> File = new List<File>();
	}

	/// <summary>
	/// One binary file and its current step/progress text.
	/// </summary>
	[Serializable]
	public class File
	{
		[XmlAttribute("name")]
		public string name;

		[XmlAttribute("status")]
		public string status;
	}
}

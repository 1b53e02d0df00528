/*
 * Returns an HTML tree built from the status XML files of a scheduled process, but only while the
 * executed-scheduler status of the requested id is "R". The process id leads through
 * ReturnProcessPath to a status directory. With a positive _TpId, only that transport provider's
 * file is read; when _TpId is absent or not positive, the parent file and every provider file are
 * read. CreateTreeView turns each deserialized Process into a list item under divTreeView, and
 * DivMain is rendered into a string that is written as the entire response. Any other status ends
 * the response without rendering anything here.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

using System.IO;
using System.Text;
using System.Data;
using System.Xml.Serialization;
using CYREVIA.Mercury.DataObjects;
using OD = CYREVIA.Mercury.DataObjects;
using Process = CYREVIA.Mercury.DataObjects.EOD.Serializable.Process;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmGenerationBinary_Async : BaseSeltefenPage
    {
        /// <summary>
        /// Id whose executed status gates the whole response; it is 0 when _EditId is missing.
        /// </summary>
        decimal gEditId;
        /// <summary>
        /// Scheduled process whose SCHPRC_STATUSFILEPATH row value names the status directory.
        /// </summary>
        decimal gProcessId;
        /// <summary>
        /// Transport provider id: a value above 0 selects the single-file branch, and 0 (unset) or
        /// less loads every file.
        /// </summary>
        decimal gTransPrvId;
        string gUrl;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(this.Page.Request["_EditId"])) { this.gEditId = Convert.ToDecimal(this.Page.Request["_EditId"]); }
                if (!string.IsNullOrEmpty(this.Page.Request["_ProcessId"])) { this.gProcessId = Convert.ToDecimal(this.Page.Request["_ProcessId"]); }
                if (!string.IsNullOrEmpty(this.Page.Request["_TpId"])) { this.gTransPrvId = Convert.ToDecimal(this.Page.Request["_TpId"]); }
                if (!string.IsNullOrEmpty(this.Page.Request["_Url"])) { this.gUrl = this.Page.Request["_Url"].ToString(); }

                // Only status "R" produces a tree. The single-provider branch calls Response.End
                // only when the directory exists, while the all-providers branch calls it even
                // when nothing was found.
                if (OD.WebAdminExternalInterfaces.ExecutedScheduler.GetExecutedStatus(LocalInstance.ConnectionInfo, this.gEditId).Equals("R"))
                {
                    if (this.gTransPrvId > 0)
                    {
                        string directoryPath = ReturnProcessPath(this.gProcessId);
                        if (!string.IsNullOrEmpty(directoryPath))
                        {
                            if (Directory.Exists(directoryPath))
                            {
                                Process lProcess = LoadXML(directoryPath, this.gTransPrvId);

                                StringBuilder sb = new StringBuilder();
                                StringWriter sw = new StringWriter(sb);
                                HtmlTextWriter writer = new HtmlTextWriter(sw);

                                // A missing or unreadable provider file still clears divTreeView
                                // and sends DivMain, so the client gets an empty tree rather than
                                // no reply.
                                if (lProcess == null)
                                { 
                                     divTreeView.Controls.Clear();
                                }                                   
                                else 
                                {
                                    divTreeView.Controls.Clear();
                                    CreateTreeView(lProcess);
                                }

                                this.DivMain.RenderControl(writer);
                                Response.Write(sb.ToString());
                                Response.End();
                            }
                        }
                    }
                    else
                    {
                        List<Process> lProcesses = new List<Process>();
                        string directoryPath = ReturnProcessPath(this.gProcessId);
                        if (!string.IsNullOrEmpty(directoryPath))
                            directoryPath = Path.GetFullPath(directoryPath);

                        if (!string.IsNullOrEmpty(directoryPath) && Directory.Exists(directoryPath))
                        {
                            lProcesses = LoadXML(directoryPath);
                            // When no process was loaded, nothing is written and only Response.End
                            // runs, so the reply is empty.
                            if (lProcesses.Count > 0)
                            {
                                divTreeView.Controls.Clear();
                                foreach (Process lProcess in lProcesses)
                                {
                                    CreateTreeView(lProcess);
                                }
                                StringBuilder sb = new StringBuilder();
                                StringWriter sw = new StringWriter(sb);
                                HtmlTextWriter writer = new HtmlTextWriter(sw);
                                this.DivMain.RenderControl(writer);
                                Response.Write(sb.ToString());
                            }
                        }
                        Response.End();
                    }
                }
                else
                {
                    // Ends with an empty reply for every status other than "R".
                    Response.Flush();
                    Response.End();
                }
            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads every provider file first, then inserts the parent StatusBinaryFile.xml at index
        /// 0, so the parent always renders first whatever order Directory.GetFiles returns. For
        /// example, StatusBinaryFile.xml, StatusBinaryFile_3.xml and StatusBinaryFile_5.xml give
        /// [parent, 3, 5] or [parent, 5, 3].
        /// </summary>
        private List<Process> LoadXML(string lPathXML)
        {

            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Process));
            List<Process> lProcesses = new List<Process>();
            string[] files = Directory.GetFiles(lPathXML);
            Process lProcess;

            foreach (string file in files)
            {                
                // The prefix test ignores case through ToUpper and does not check the extension.
                // The parent file has no underscore, so this test skips it.
                if (Path.GetFileName(file).ToUpper().StartsWith("STATUSBINARYFILE_"))
                {
                    // Carrega processos para TRANSPROVIDER.
                    // O ficheiro XML começa por StatusBinaryFile_XX onde XX é o id transportador                        
                    try
                    {
                        using (FileStream lStream = File.OpenRead(file))
                        {
                            lProcess = (Process)xmlSerializer.Deserialize(lStream);
                        }
                        lProcesses.Add(lProcess);
                    }
                    catch { 
                        /// Ficheiro sem estrutura EOD.Process, apenas ignora o ficheiro..
                    }
                }
            }

            foreach (string file in files)
            {
                // Unlike the provider loop, a parent file that fails to deserialize is not caught
                // here, so the exception reaches Page_Load and is rethrown there.
                if (Path.GetFileName(file).ToUpper() == "STATUSBINARYFILE.XML")
                {
                    // Carrega processo para O PROCESSO MÁE                                         
                    using (FileStream lStream = File.OpenRead(file))
                    {
                        lProcess = (Process)xmlSerializer.Deserialize(lStream);
                    }
                    lProcesses.Insert(0, lProcess);                    
                }
            }

            return lProcesses;
        }

        /// <summary>
        /// Returns null when no file matches or every match fails to parse, and Page_Load then
        /// sends an empty tree. The id keeps any decimal places given in the request, so "7.0" does
        /// not match the file for provider 7.
        /// </summary>
        private Process LoadXML(string lPathXML, decimal pTpId)
        {
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Process));            
            Process lProcess = null;
            string[] files = Directory.GetFiles(lPathXML);

            foreach (string file in files)
            {
                // Exact match on the name without extension, so id 1 does not match the files for
                // 10, 11 and so on; the last matching file that parses wins.
                if (Path.GetFileNameWithoutExtension(file).ToUpper() == "STATUSBINARYFILE_" + pTpId.ToString())
                {                    
                    try
                    {
                        using (FileStream lStream = File.OpenRead(file))
                        {
                            lProcess = (Process)xmlSerializer.Deserialize(lStream);
                        }
                    }
                    catch { 
                        /// Ficheiro sem estrutura EOD.Process, apenas ignora o ficheiro..
                    }
                }
            }

            return lProcess;
        }

        /// <summary>
        /// Appends one collapsible li to divTreeView for a Process. Its folder span shows the
        /// transport provider's name and status, and a nested ul holds one span per file, written
        /// as "name [status]".
        /// </summary>
        private void CreateTreeView(Process pProcess)
        {
            System.Web.UI.HtmlControls.HtmlGenericControl lPrincipalUL = new System.Web.UI.HtmlControls.HtmlGenericControl("ul");
            System.Web.UI.HtmlControls.HtmlGenericControl lSecondUL = new System.Web.UI.HtmlControls.HtmlGenericControl("ul");
            System.Web.UI.HtmlControls.HtmlGenericControl lPrincipalLI = new System.Web.UI.HtmlControls.HtmlGenericControl("li");
            
            System.Web.UI.HtmlControls.HtmlGenericControl lPrincipalSPAN = new System.Web.UI.HtmlControls.HtmlGenericControl("span");
            System.Web.UI.HtmlControls.HtmlGenericControl lDivExpand = new System.Web.UI.HtmlControls.HtmlGenericControl("div");

            lPrincipalSPAN.InnerText = pProcess.TransportProvider.name + "     " + pProcess.TransportProvider.statusProcess;
            lPrincipalSPAN.Attributes.Add("class", "folder");
            lDivExpand.Attributes.Add("class", "hitarea collapsable-hitarea");

            lPrincipalLI.Controls.Add(lDivExpand);
            lPrincipalLI.Controls.Add(lPrincipalSPAN);
            lPrincipalLI.Attributes.Add("class", "collapsable");
            
            foreach (CYREVIA.Mercury.DataObjects.EOD.Serializable.File file in pProcess.TransportProvider.Files.File)
            {
                System.Web.UI.HtmlControls.HtmlGenericControl lSecondLI = new System.Web.UI.HtmlControls.HtmlGenericControl("li");
                System.Web.UI.HtmlControls.HtmlGenericControl lSecondtSPAN = new System.Web.UI.HtmlControls.HtmlGenericControl("span");

                lSecondtSPAN.InnerText = file.name + "     " + "[" + file.status + "]";
                lSecondtSPAN.Attributes.Add("class", "file");

                lSecondLI.Controls.Add(lSecondtSPAN);

                lSecondUL.Controls.Add(lSecondLI);
                // The nested list is attached only inside this loop, so a provider with an empty
                // file list renders as a folder with no children.
                lPrincipalLI.Controls.Add(lSecondUL);

                // Marks the final entry for the tree styling; for example, with 3 files, index 2
                // equals Count - 1 and gets class "last".
                if (pProcess.TransportProvider.Files.File.IndexOf(file) == pProcess.TransportProvider.Files.File.Count - 1)
                {
                    lSecondLI.Attributes.Add("class", "last");
                }
            }

            lSecondUL.Style.Add("display", "block");

            divTreeView.Controls.Add(lPrincipalLI);
            // The container class is set on every call, and repeated calls in the all-providers
            // loop set the same value again.
            divTreeView.Attributes.Add("class", "filetree treeview");
        }

        /// <summary>
        /// Returns an empty string when the row lookup is invalid, and callers then skip the
        /// directory. A database null in the column also becomes an empty string through ToString.
        /// </summary>
        private string ReturnProcessPath(decimal pProcessId)
        {
            DataRow lDr;
            OperationResult lResult;
            string directoryPath = string.Empty;
            lResult = OD.WebAdminExternalInterfaces.ScheduledProcess.GetRow(LocalInstance.ConnectionInfo, pProcessId);
            if (lResult.IsValid)
            {
                lDr = (DataRow)lResult.ReturnObject;
                directoryPath = lDr["SCHPRC_STATUSFILEPATH"].ToString();
            }
            return directoryPath;
        }
    }
}

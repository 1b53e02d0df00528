/*
 * Answers a polling request with an HTML fragment showing the status of a scheduled binary
 * generation. Page_Load acts only when ExecutedScheduler reports status "R" for the edit id. It
 * then takes the folder path from the scheduled process row, deserializes one provider's status
 * XML or all of them, and builds tree items into divTreeView. The rendered DivMain is written as
 * the whole response, and Response.End stops normal page rendering. Any other status ends the
 * response empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Xml.Serialization;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.DataObjects.EOD.Serializable;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmGenerationBinary_Async : BaseSeltefenPage, IRequiresSessionState
    {
        protected HtmlGenericControl divTreeView;
        protected Panel pnlXml;
        protected HtmlGenericControl DivMain;
        protected HtmlForm form1;

        /// <summary>
        /// Each id stays 0 when its parameter is missing or empty. A non-numeric value makes
        /// Convert.ToDecimal throw, which reaches the general catch and is rethrown.
        /// </summary>
        private decimal gEditId;
        private decimal gProcessId;
        private decimal gTransPrvId;
        private string gUrl;
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }



        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {


                if (!string.IsNullOrEmpty(Page.Request["_EditId"]))
                {
                    gEditId = Convert.ToDecimal(Page.Request["_EditId"]);

                }

                if (!string.IsNullOrEmpty(Page.Request["_ProcessId"]))
                {
                    gProcessId = Convert.ToDecimal(Page.Request["_ProcessId"]);

                }

                if (!string.IsNullOrEmpty(Page.Request["_TpId"]))
                {
                    gTransPrvId = Convert.ToDecimal(Page.Request["_TpId"]);

                }

                if (!string.IsNullOrEmpty(Page.Request["_Url"]))
                {
                    gUrl = Page.Request["_Url"].ToString();

                }

                //Análise rapida se existe ou foi finalizado.

                if (ExecutedScheduler.GetExecutedStatus(LocalInstance.ConnectionInfo, gEditId).Equals("R"))
                {

                    // A positive provider id renders that provider alone; 0 or a negative id
                    // renders every status file in the folder.
                    if (gTransPrvId > 0)
                    {

                        string tStrPath = ReturnProcessPath(gProcessId);

                        // When the path is empty or the folder is missing, this branch writes
                        // nothing and does not call Response.End, so the request continues into
                        // the page's normal rendering.
                        if (!string.IsNullOrEmpty(tStrPath) && Directory.Exists(tStrPath))
                        {
                            CYREVIA.Mercury.DataObjects.EOD.Serializable.Process objTransportProvider = LoadXML(tStrPath, gTransPrvId);

                            if (objTransportProvider == null)
                            {
                                divTreeView.Controls.Clear();
                            }
                            else
                            {
                                divTreeView.Controls.Clear();

                                CreateTreeView(objTransportProvider);
                            }



                            // Rendering DivMain to a string and ending the response sends only
                            // this fragment. Response.End raises ThreadAbortException, which the
                            // first catch absorbs.
                            StringBuilder sb = new StringBuilder();
                            StringWriter sw = new StringWriter(sb);
                            HtmlTextWriter htw = new HtmlTextWriter(sw);
                            DivMain.RenderControl(htw);


                            Response.Write(sb.ToString());
                            Response.End();


                        }
                    }
                    else
                    {
                        //Chama todos os processos

                        List<CYREVIA.Mercury.DataObjects.EOD.Serializable.Process> lstTransportProvider = new List<CYREVIA.Mercury.DataObjects.EOD.Serializable.Process>();


                        string tStrPath = ReturnProcessPath(gProcessId);

                        if (!string.IsNullOrEmpty(tStrPath))
                        {
                            // The full path is resolved before GetFiles; a missing folder is
                            // skipped like in the single-provider branch.
                            tStrPath = Path.GetFullPath(tStrPath);
                        }

                        if (!string.IsNullOrEmpty(tStrPath) && Directory.Exists(tStrPath))
                        {

                            lstTransportProvider = LoadXML(tStrPath);



                            // With no status files, nothing is written and the response ends
                            // empty.
                            if (lstTransportProvider.Count > 0)
                            {

                                divTreeView.Controls.Clear();

                                foreach (CYREVIA.Mercury.DataObjects.EOD.Serializable.Process obj in lstTransportProvider)
                                {
                                    CreateTreeView(obj);

                                }

                                StringBuilder sb = new StringBuilder();
                                StringWriter sw = new StringWriter(sb);
                                HtmlTextWriter htw = new HtmlTextWriter(sw);
                                DivMain.RenderControl(htw);

                                Response.Write(sb.ToString());
                            }

                        }
                        // Unlike the single-provider branch, the response ends here even when the
                        // path is empty or the folder is missing.
                        Response.End();



                    }

                }
                else
                {

                    // Any status other than "R" returns an empty body at once.
                    Response.Flush();
                    Response.End();


                }



            }
            catch (System.Threading.ThreadAbortException)
            {

                // RESPONSE.END

            }
            catch (Exception ex)
            {

                // Any other exception is rethrown out of Page_Load.
                throw ex;
            }


        }


        /// <summary>
        /// The first pass deserializes every file whose upper-cased name starts with
        /// STATUSBINARYFILE_, in Directory.GetFiles order, and silently skips those that fail to
        /// parse. The second pass puts a file named exactly STATUSBINARYFILE.XML at index 0, and
        /// its parse errors are not caught here. Example: STATUSBINARYFILE.XML,
        /// STATUSBINARYFILE_3.XML and STATUSBINARYFILE_7.XML give the main process first, then 3
        /// and 7 in enumeration order.
        /// </summary>
        private List<CYREVIA.Mercury.DataObjects.EOD.Serializable.Process> LoadXML(string lPathXML)
        {

            XmlSerializer mySerializer = new XmlSerializer(typeof(CYREVIA.Mercury.DataObjects.EOD.Serializable.Process));

            List<CYREVIA.Mercury.DataObjects.EOD.Serializable.Process> lstTransportProvider = new List<CYREVIA.Mercury.DataObjects.EOD.Serializable.Process>();


            string[] DataFile = Directory.GetFiles(lPathXML);

            CYREVIA.Mercury.DataObjects.EOD.Serializable.Process myCollection;

            foreach (string sFile in DataFile)
            {
                if (Path.GetFileName(sFile).ToUpper().StartsWith("STATUSBINARYFILE_"))
                {

                    try
                    {
                        myCollection = DeserializeProcess(mySerializer, sFile);

                        lstTransportProvider.Add(myCollection);
                    }
                    catch
                    {
                        //Nada
                    }
                }
            }


            CYREVIA.Mercury.DataObjects.EOD.Serializable.Process objProcessOrd = new CYREVIA.Mercury.DataObjects.EOD.Serializable.Process();


            //Valida se existe o principal para colocar na primeira posição.
            foreach (string sFile in DataFile)
            {
                // The main file name has no underscore, so the first pass never adds it as well.
                if (Path.GetFileName(sFile).ToUpper() == "STATUSBINARYFILE.XML")
                {
                    objProcessOrd = DeserializeProcess(mySerializer, sFile);

                    lstTransportProvider.Insert(0, objProcessOrd);
                }
            }


            return lstTransportProvider;
        }

        /// <summary>
        /// Returns the last file whose name starts with STATUSBINARYFILE_ plus the id, or null when
        /// none parses. A digit right after the id marks a longer id, so id 1 does not match
        /// STATUSBINARYFILE_12.
        /// </summary>
        private CYREVIA.Mercury.DataObjects.EOD.Serializable.Process LoadXML(string lPathXML, decimal pTpId)
        {

            XmlSerializer mySerializer = new XmlSerializer(typeof(CYREVIA.Mercury.DataObjects.EOD.Serializable.Process));

            CYREVIA.Mercury.DataObjects.EOD.Serializable.Process lTransportProvider = null;


            string[] DataFile = Directory.GetFiles(lPathXML);

            foreach (string sFile in DataFile)
            {
                string tPrefix = "STATUSBINARYFILE_" + pTpId.ToString();
                string tName = Path.GetFileName(sFile).ToUpper();
                // The length test lets a name equal to the prefix match; otherwise the character
                // after the prefix must not be a digit.
                if (tName.StartsWith(tPrefix) && (tName.Length == tPrefix.Length || !char.IsDigit(tName[tPrefix.Length])))
                {



                    // Each matching file overwrites the earlier result. One that fails to parse is
                    // skipped, keeping the previous match.
                    try
                    {
                        lTransportProvider = DeserializeProcess(mySerializer, sFile);


                    }
                    catch
                    {
                        //Nada
                    }
                }
            }

            return lTransportProvider;
        }

        /// <summary>
        /// DTD processing is ignored and no XmlResolver is set, so no external resources are
        /// fetched while reading. The using blocks dispose the stream and the reader even when
        /// Deserialize throws, and the exception passes to the caller.
        /// </summary>
        private static CYREVIA.Mercury.DataObjects.EOD.Serializable.Process DeserializeProcess(XmlSerializer pSerializer, string pFile)
        {
            XmlReaderSettings objSettings = new XmlReaderSettings();
            objSettings.DtdProcessing = DtdProcessing.Ignore;
            objSettings.XmlResolver = null;

            using (FileStream objStream = System.IO.File.OpenRead(pFile))
            using (XmlReader objReader = XmlReader.Create(objStream, objSettings))
            {
                return (CYREVIA.Mercury.DataObjects.EOD.Serializable.Process)pSerializer.Deserialize(objReader);
            }
        }

        /// <summary>
        /// Appends one collapsible li per process to divTreeView. Each li holds a hitarea div, a
        /// folder span with the provider name and status separated by five spaces, and a nested ul
        /// with one li per file showing its name and bracketed status. InnerText HTML-encodes these
        /// texts. The nested ul is attached inside the loop, so a process with no files renders
        /// without it.
        /// </summary>
        private void CreateTreeView(CYREVIA.Mercury.DataObjects.EOD.Serializable.Process pProcess)
        {


            HtmlGenericControl div;
            HtmlGenericControl span;
            HtmlGenericControl ul;
            HtmlGenericControl li;

            ul = new HtmlGenericControl("ul");

            ul = new HtmlGenericControl("ul");

            li = new HtmlGenericControl("li");


            span = new HtmlGenericControl("span");

            div = new HtmlGenericControl("div");

            span.InnerText = pProcess.TransportProvider.name + "     " + pProcess.TransportProvider.statusProcess;

            span.Attributes.Add("class", "folder");

            div.Attributes.Add("class", "hitarea collapsable-hitarea");

            li.Controls.Add(div);

            li.Controls.Add(span);

            li.Attributes.Add("class", "collapsable");

            foreach (CYREVIA.Mercury.DataObjects.EOD.Serializable.File f in pProcess.TransportProvider.Files.File)
            {
                HtmlGenericControl li2 = new HtmlGenericControl("li");



                HtmlGenericControl span2 = new HtmlGenericControl("span");

                span2.InnerText = f.name + "     " + "[" + f.status + "]";


                span2.Attributes.Add("class", "file");

                li2.Controls.Add(span2);

                ul.Controls.Add(li2);

                li.Controls.Add(ul);


                // The file at the last index gets class "last"; with three files, only the third
                // li gets it.
                if (pProcess.TransportProvider.Files.File.IndexOf(f) == pProcess.TransportProvider.Files.File.Count - 1)
                {
                    li2.Attributes.Add("class", "last");
                }
            }



            ul.Style.Add("display", "block");

            divTreeView.Controls.Add(li);

            divTreeView.Attributes.Add("class", "filetree treeview");

        }


        /// <summary>
        /// Returns the SCHPRC_STATUSFILEPATH column of the scheduled process row as text, or an
        /// empty string when the lookup is not valid. A null column also becomes empty, since
        /// DBNull.ToString returns an empty string.
        /// </summary>
        private string ReturnProcessPath(decimal pProcessId)
        {

            OperationResult opResult;

            DataRow dr;

            string tStrReturn = string.Empty;

            opResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledProcess.GetRow(LocalInstance.ConnectionInfo, pProcessId);


            if (opResult.IsValid)
            {

                dr = (DataRow)(opResult.ReturnObject);


                tStrReturn = dr["SCHPRC_STATUSFILEPATH"].ToString();

            }

            return tStrReturn;

        }






    }
}

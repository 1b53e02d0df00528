/*
 * Collects the users to export offline for one application. The input users' ids are split into
 * comma-separated chunks of at most 1000, each chunk is passed as a filter to
 * UserBr.ReturnUserToExportOffLine, and the returned tables are merged into one.
 * ProcessUsersExport returns both the chunk strings and the merged table, and progress counts are
 * written to the console along the way.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.GarvaRo;
using CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;


namespace CYREVIA.Mercury.DataObjects.GarvaRo.DataObjectsBr
{
    public class UserExportBrOffLine
    {
        protected const int LogLevel = 0;
        /// <summary>
        /// Serves both as the chunk size for the id lists and as the limit passed to
        /// UserBr.ReturnUserToExportOffLine.
        /// </summary>
        protected const int _MaxQtyExport = 1000;

        protected string _GarvaRoApp;
        protected List<UserExportBrCancelTD> _oLstBrOffLine;
        protected ConnectionInfo _oConnectionInfo;
        protected OperationResult getUserExportOffLine(string pFilterUsers)
        {
            OperationResult lReturn = new OperationResult();
            try
            {
                lReturn.Trace(LogLevel, "Inicio do Obtem Usuários " + pFilterUsers, "UserExportOffLine");
                lReturn.ChildOperationResults.Add(UserBr.ReturnUserToExportOffLine(_GarvaRoApp, _oConnectionInfo, _MaxQtyExport, pFilterUsers));
                lReturn.ReturnObject = (DataTable)lReturn.ChildOperationResults[0].ReturnObject;
                lReturn.Trace(LogLevel, "Termino do Obtem Usuários" + pFilterUsers, "UserExportOffLine");
            }
            catch (Exception oException)
            {
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }

            return lReturn;
        }
        public UserExportBrOffLine(string pGarvaRoApp, List<UserExportBrCancelTD> pLstBrOffLine, ConnectionInfo pConnectionInfo)
        {
            _GarvaRoApp = pGarvaRoApp;
            _oLstBrOffLine = pLstBrOffLine;
            _oConnectionInfo = pConnectionInfo;
        }

        /// <summary>
        /// The ArrayList is created with capacity 1000 and a chunk is flushed each time Count
        /// reaches Capacity; Clear keeps the capacity, so every chunk but the last holds exactly
        /// 1000 ids. For example 2500 users give chunks of 1000, 1000 and 500 ids, and an empty
        /// input gives an empty list.
        /// </summary>
        protected List<string> getUserExportBrIN(List<UserExportBrCancelTD> oLstBrOffLine)
        {
            List<string> lstRetorno = new List<string>();
            ArrayList arrRetorno = new ArrayList(_MaxQtyExport);
            for (int i = 0; i < oLstBrOffLine.Count; i++)
            {
                try
                {

                    arrRetorno.Add(oLstBrOffLine[i].USR_ID.ToString());
                    if (arrRetorno.Count == arrRetorno.Capacity)
                    {
                        lstRetorno.Add(string.Join(",", (string[])arrRetorno.ToArray(typeof(string))));
                        arrRetorno.Clear();
                    }
                }
                catch (Exception)
                {
                }
            }
            if (arrRetorno.Count > 0)
            {
                lstRetorno.Add(string.Join(",", (string[])arrRetorno.ToArray(typeof(string))));
                arrRetorno.Clear();
            }
            // The printed number counts the ids across all chunks by joining the chunks and
            // splitting on commas.
            Console.WriteLine("Quantidade de arquivos a serem processados " + string.Join(",", lstRetorno.ToArray()).Split(',').Length + Environment.NewLine);
            return lstRetorno;
        }
        /// <summary>
        /// Queries one chunk at a time and combines the tables: the first result is copied and
        /// later ones are merged into that copy, so rows from all chunks end up in dtRetorno.
        /// </summary>
        protected OperationResult getDtUsersExportOffLine()
        {
            List<string> lstRetorno = this.getUserExportBrIN(_oLstBrOffLine);
            DataTable dtRetorno = null;

            OperationResult lReturn = new OperationResult();

            try
            {
                lReturn.Trace(LogLevel, "Inicio - Obter Usuários ", "UserExportOffLine");
                foreach (string pFilterUsers in lstRetorno)
                {
                    // lReturn is replaced by each chunk's result, so the returned result carries
                    // the trace and children of the last chunk only.
                    lReturn = getUserExportOffLine(pFilterUsers);

                    DataTable dtResult = ((DataTable)lReturn.ReturnObject);

                    if (dtRetorno == null)
                    {
                        dtRetorno = dtResult.Copy();
                    }
                    else
                    {
                        dtRetorno.Merge(dtResult.Copy());

                    }
                    //apenas para verificar o quanto já foi passado
                    Console.WriteLine(dtRetorno.Rows.Count.ToString());
                }

                lReturn.Trace(LogLevel, "Término - Obter Usuários ", "UserExportOffLine");
            }
            catch (Exception oException)
            {
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }
            // Set after the try, so it is returned even when an exception was caught; with no
            // chunks dtRetorno stays null.
            lReturn.ReturnObject = new List<object> { lstRetorno, dtRetorno };
            return lReturn;
        }
        /// <summary>
        /// ReturnObject is a two-item list: index 0 is the List&lt;string&gt; of id chunks, index 1
        /// the merged DataTable or null.
        /// </summary>
        public OperationResult ProcessUsersExport()
        {
            OperationResult lReturn = new OperationResult();

            lReturn.ChildOperationResults.Add(getDtUsersExportOffLine());
            lReturn.ReturnObject = lReturn.ChildOperationResults[0].ReturnObject;

            return lReturn;
        }

    }
}

/*
 * Maps a row of LINESELECTGROUPS, which holds an id and a description. The class can load a row by
 * id, build one in memory, insert it with a generated id, and update its description. The id
 * constructor queries the database, while the two-value constructor and Build only fill the
 * object.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Grupos de linhas validador")]
    public class LineSelectGroups : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Filters on LSG_ID alone; the id constructor binds its argument to the &gt;&gt;LSG_ID
        /// marker.
        /// </summary>
        private const string QUERY_CONSTRUCTOR = @"SELECT LSG_ID, LSG_DESC FROM LINESELECTGROUPS WHERE LSG_ID = >>LSG_ID ORDER BY LSG_DESC";

        private decimal _LSG_ID;
        private string _LSG_DESC;

        public LineSelectGroups()
        {
        }

        public LineSelectGroups(decimal pLSG_ID)
        {
            SelectCommand sel = new SelectCommand(QUERY_CONSTRUCTOR);
            sel.Fields.Add("LSG_ID", pLSG_ID);
            DataRow Row = sel.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(Row);
        }
       
        /// <summary>
        /// Unlike Build, this constructor sets only the properties and does not call BuildRow.
        /// </summary>
        public LineSelectGroups(decimal pLSG_ID, string pLSG_DESC)
        {
            LSG_ID = pLSG_ID;
            LSG_DESC = pLSG_DESC;
        }

        public void Build(decimal pLSG_ID, string pLSG_DESC)
        {
            LSG_ID = pLSG_ID;
            LSG_DESC = pLSG_DESC;
            this.BuildRow(Row, new object[] { pLSG_ID, pLSG_DESC });
        }

        public void Add()
        {
            try
            {
                InsertCommand insLineSelectGroups = new InsertCommand("LINESELECTGROUPS");
                // Any LSG_ID set by the caller is replaced by the value from
                // DataBase.Max.NextValue, and the new id stays on the object afterwards. Because
                // the id is assigned before Execute, it also stays changed if the insert fails.
                LSG_ID = DataBase.Max.NextValue("LINESELECTGROUPS", "LSG_ID");
                insLineSelectGroups.Fields.Add("LSG_ID", LSG_ID);
                insLineSelectGroups.Fields.Add("LSG_DESC", LSG_DESC);
                
                insLineSelectGroups.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Failures are rethrown as CYREVIAException with the original as the inner
                // exception.
                throw new CYREVIAException("Erro ao inserir dados do banco", ex);
            }
        }

        public void Update()
        {
            try
            {
                // Writes only LSG_DESC, for the row whose LSG_ID equals the current property. The
                // <<LSG_ID marker in Condition takes its value from the Conditions entry of the
                // same name.
                UpdateCommand updLineSelectGroups = new UpdateCommand("LINESELECTGROUPS");
                updLineSelectGroups.Fields.Add("LSG_DESC", LSG_DESC, ItemType.Text);
                updLineSelectGroups.Condition = "WHERE LSG_ID = <<LSG_ID";
                updLineSelectGroups.Conditions.Add("LSG_ID", LSG_ID);
                
                updLineSelectGroups.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao atualizar dados do banco", ex);
            }
        }

        /// <summary>
        /// The validator accepts integers from 1 to 99999.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, 3)]
        [RangesValidator("Apenas Número", System.Web.UI.WebControls.ValidationDataType.Integer, "1", "99999")]
        [Hidden(false, true, true)]
        [PrimaryKey()]
        [Required]
        public decimal LSG_ID
        {
            get
            {
                return _LSG_ID;
            }
            set
            {
                _LSG_ID = value;
            }
        }

        [PropertyDetails("Descrição", VarType.String, 10)]
        [Required]
        public string LSG_DESC
        {
            get
            {
                return _LSG_DESC;
            }
            set
            {
                _LSG_DESC = value;
            }
        }
    }
}

using CYREVIA.Framework.DataBase;
using System;

namespace CYREVIA.Mercury.DataObjects
{
    [Serializable]
    public class DataField
    {
        #region

        private string name;
        private byte dbType;

        #endregion

        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        /// <summary>
        /// The byte does not record which provider enum the code came from, so the same value can
        /// mean different types under SqlDbType, OleDbType or OracleType.
        /// </summary>
        public byte DBType
        {
            get { return dbType; }
            set { dbType = value; }
        }

        public DataField()
        {

        }

        /// <summary>
        /// A field given without a type is bound as text (DataFieldType.String).
        /// </summary>
        public DataField(string pName) : this(pName, DataFieldType.String)
        {
        }

        /// <summary>
        /// Crea un campo del datos de la clase DataField para ser ejecutado en una base de datos.
        /// </summary>
        /// <param name="pName">El nombre de un campo en la base de datos. </param>
        /// <param name="pDBType">
        /// El tipo de campo se obtiene haciendo un cast de cualquier 
        /// <see cref="System.Data.SqlDbType"/>,
        /// <see cref="System.Data.OleDb.OleDbType"/>,
        /// <see cref="System.Data.OracleClient.OracleType" />
        /// </param>
        public DataField(string pName, byte pDBType)
        {
            this.Name = pName;            
            this.DBType = pDBType;
        }

        /// <summary>
        /// This hides Object.ToString rather than overriding it, so the text appears only through a
        /// DataField-typed reference.
        /// </summary>
        public string ToString()
        {
            // The type prints as its number, e.g. "Field: Id Type: 8".
            return string.Format("Field: {0} Type: {1}",this.Name,this.DBType);
        }
    }
}

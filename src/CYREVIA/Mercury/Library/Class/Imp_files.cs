/*
 * Holds one row of the IMP_FILES table as a serializable object whose properties carry attributes
 * giving a label, a value type and a length, and for some a key, read-only, hidden, default-value
 * or combo-box setting. The constructor fills only the id and name, so the other properties keep
 * their type defaults until they are set. No database access happens here; the class only exposes
 * a query text that lists rows.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Imp_files 
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Imp_files ")]
    public sealed class Imp_files : Base.Object
    {
        /// <summary>
        /// Returns two columns, id then name, for rows whose status is 'A', sorted by name.
        /// </summary>
        public const string CONST_PopulateCombo = "SELECT IMPFIL_ID, IMPFIL_NAME FROM IMP_FILES WHERE IMPFIL_STATUS = 'A' ORDER BY IMPFIL_NAME";


        private decimal _IMPFIL_ID;

        private DateTime _IMPFIL_DATEINIPROC;

        private string _IMPFIL_NAME;

        private DateTime _IMPFIL_DATEENDPROC;

        private string _IMPFIL_STATUS;

        private DateTime _IMPFIL_REGDATE;

        private string _IMPFIL_REGUSER;




        /// <summary>
        /// Sets only the key and the name and reads no row, so both processing dates and the
        /// register date stay DateTime.MinValue, and status and register user stay null.
        /// </summary>
        public Imp_files(decimal pImpfil_id, string pImpfil_name)
        {

            IMPFIL_ID = pImpfil_id;
            IMPFIL_NAME = pImpfil_name;

        }

        [PrimaryKey]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [ReadOnly]
        [Hidden(false, false, true)]
        public decimal IMPFIL_ID
        {
            get { return _IMPFIL_ID; }
            set { _IMPFIL_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime IMPFIL_DATEINIPROC
        {
            get { return _IMPFIL_DATEINIPROC; }
            set { _IMPFIL_DATEINIPROC = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 100)]
        public string IMPFIL_NAME
        {
            get { return _IMPFIL_NAME; }
            set { _IMPFIL_NAME = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime IMPFIL_DATEENDPROC
        {
            get { return _IMPFIL_DATEENDPROC; }
            set { _IMPFIL_DATEENDPROC = value; }
        }

        /// <summary>
        /// Length 1; the attribute names a collection type and its DESC and CODE members as the
        /// source of the choices.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string IMPFIL_STATUS
        {
            get { return _IMPFIL_STATUS; }
            set { _IMPFIL_STATUS = value; }
        }

        /// <summary>
        /// The default is the marker string REGDATE, not a date value; the user property below uses
        /// REGUSER the same way.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        public DateTime IMPFIL_REGDATE
        {
            get { return _IMPFIL_REGDATE; }
            set { _IMPFIL_REGDATE = value; }
        }

        [PropertyDetails("Usuário", VarType.String, 20)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        public string IMPFIL_REGUSER
        {
            get { return _IMPFIL_REGUSER; }
            set { _IMPFIL_REGUSER = value; }
        }
    }
}

/*
 * Loads, builds, inserts and updates rows of CARDTYPESXAPPLICATIONS, keyed by card type, issuer
 * and application, each with four sector bound columns and a repeat count. The loading constructor
 * selects one row by the three keys and fills the object from it; the other constructor and Build
 * fill it from given values and mirror them into the base Row. The application id appears in two
 * forms: the bare application number stored in the table, and a combined issuer+application number
 * returned by the select query and offered by the APP_ID combo. Add and Update first reduce APP_ID
 * to the bare form, overwriting ISS_ID and APP_ID, then write; every failure is rethrown as
 * CYREVIAException.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using DB = CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Tipos de Cartões com Aplicações")]
    public sealed class ApplicationXCardType : Base.Object
    {
        private decimal _CTY_ID;
        private decimal _ISS_ID;
        /// <summary>
        /// May hold the combined issuer+application number until Add or Update splits it.
        /// </summary>
        private decimal _APP_ID;
        
        /// <summary>
        /// Build also stores 0 for DBNull, so these properties never carry a null marker, while the
        /// base Row keeps the raw values.
        /// </summary>
        private decimal _CTYAPP_MASTERSECIDMIN = 0;
        private decimal _CTYAPP_MASTERSECIDMAX = 0;
        private decimal _CTYAPP_BUSECIDMIN = 0;
        private decimal _CTYAPP_BUSECIDMAX = 0;
        private decimal _CTYAPP_REPEATQTY = 0;

        /// <summary>
        /// As an instance field initializer this runs on every construction, the parameterless
        /// constructor included, calling DB.Instance.CreateDatabase() to pick the Oracle or SQL
        /// Server text. Both return APP_ID combined: issuer padded to 3 digits then application
        /// padded to 5, cast to decimal, so ISS_ID 12 and APP_ID 345 give 1200345, while the WHERE
        /// clause still compares the stored bare APP_ID. The column order matches the array Build
        /// passes to BuildRow.
        /// </summary>
        private string QUERYCARDTYPESXAPPLICATIONS = DB.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ? "SELECT CTY_ID,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID,CTYAPP_MASTERSECIDMIN,CTYAPP_MASTERSECIDMAX,CTYAPP_BUSECIDMIN,CTYAPP_BUSECIDMAX,CTYAPP_REPEATQTY FROM CARDTYPESXAPPLICATIONS WHERE CTY_ID = >>CTY_ID AND ISS_ID = >>ISS_ID  AND APP_ID = >>APP_ID " : "SELECT CTY_ID,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,CTYAPP_MASTERSECIDMIN,CTYAPP_MASTERSECIDMAX,CTYAPP_BUSECIDMIN,CTYAPP_BUSECIDMAX,CTYAPP_REPEATQTY FROM CARDTYPESXAPPLICATIONS WHERE CTY_ID = >>CTY_ID AND ISS_ID = >>ISS_ID  AND APP_ID = >>APP_ID "; 
        
        /// <summary>
        /// Inicializa um novo Application.
        /// </summary>
        /// <param name="pCty_id">Tipos de Cartões</param>
        /// <param name="pApp_id">Aplicação</param>
        public ApplicationXCardType(decimal pCty_id, decimal pApp_id,decimal pIss_id)
        {
            // Here pApp_id is the second parameter and pIss_id the third, the reverse of the
            // filling constructor and Build.
            SelectCommand cmd = new SelectCommand(QUERYCARDTYPESXAPPLICATIONS);
            cmd.Fields.Add("CTY_ID", pCty_id);
            // The combined value is padded to 8 digits and its last 5 are the application, as in
            // Add. For example, 1200345 gives "01200345" and "00345", which becomes 345.
            cmd.Fields.Add("APP_ID", System.Convert.ToDecimal(Base.Object.PadLeftAppID(pApp_id.ToString()).Substring(3, 5)));
            // The issuer is bound as passed, not taken from the first digits of pApp_id, so the
            // caller supplies it separately even when pApp_id is combined.
            cmd.Fields.Add("ISS_ID", pIss_id);
            DataRow row = cmd.ReturnDataRow(DB.Instance.CreateDatabase());
            
            // The row carries the combined APP_ID from the query, e.g. 1200345 rather than the
            // stored 345, so Add and Update split it again.
            ReflectRow(row);
        }

        /// <summary>
        /// Inicializa um novo Application já preenchido.
        /// </summary>
        /// <param name="pCty_id">Tipos de Cartões</param>
        /// <param name="pApp_id">Aplicação</param>
        public ApplicationXCardType(decimal pCty_id, decimal pIss_id,decimal pApp_id, object ctyapp_mastersecidmin, object ctyapp_mastersecidmax, object ctyapp_busecidmin, object ctyapp_busecidmax, object ctyapp_repeatqty)
        {
            // Arguments pass through in cty, iss, app order.
            Build(pCty_id,pIss_id, pApp_id, ctyapp_mastersecidmin, ctyapp_mastersecidmax, ctyapp_busecidmin, ctyapp_busecidmax, ctyapp_repeatqty);
        }

        /// <summary>
        /// Inicializa um novo Application.
        /// </summary>
        public ApplicationXCardType()
        {

        }

        /// <summary>
        /// Método que inicializa os atributos do objeto com os dados informados.
        /// </summary>
        /// <param name="pCty_id">Tipos de Cartões</param>
        /// <param name="pApp_id">Aplicação</param>
        public void Build(decimal pCty_id, decimal pIss_id, decimal pApp_id, object pCtyapp_mastersecidmin, object pCtyapp_mastersecidmax, object pCtyapp_busecidmin, object pCtyapp_busecidmax, object pCtyapp_repeatqty)
        {
            // Keys are stored as given, so APP_ID may be combined or bare here; no split happens
            // before Add or Update.
            this.CTY_ID = pCty_id;
            this.ISS_ID = pIss_id;
            this.APP_ID = pApp_id;
            // DBNull becomes 0; any other value goes through Convert.ToDecimal, which throws for
            // non-numeric text and gives 0 for a C# null.
            this.CTYAPP_MASTERSECIDMIN = pCtyapp_mastersecidmin == DBNull.Value ? 0 : System.Convert.ToDecimal(pCtyapp_mastersecidmin);
            this.CTYAPP_MASTERSECIDMAX = pCtyapp_mastersecidmax == DBNull.Value ? 0 : System.Convert.ToDecimal(pCtyapp_mastersecidmax);
            this.CTYAPP_BUSECIDMIN = pCtyapp_busecidmin == DBNull.Value ? 0 : System.Convert.ToDecimal(pCtyapp_busecidmin);
            this.CTYAPP_BUSECIDMAX = pCtyapp_busecidmax == DBNull.Value ? 0 : System.Convert.ToDecimal(pCtyapp_busecidmax);
            this.CTYAPP_REPEATQTY = pCtyapp_repeatqty == DBNull.Value ? 0 : System.Convert.ToDecimal(pCtyapp_repeatqty);
            // The raw arguments, DBNull included, go into the base Row in the select query's
            // column order.
            this.BuildRow(this.Row, new object[] { pCty_id, pIss_id, pApp_id, pCtyapp_mastersecidmin, pCtyapp_mastersecidmax, pCtyapp_busecidmin, pCtyapp_busecidmax, pCtyapp_repeatqty });
            
        }
        /// <summary>
        /// Método para adicionar um objeto do tipo ApplicationXCardType no banco de dados
        /// </summary> 
        public void Add()
        {

            try
            {
                decimal v_app_id;

                // The split depends only on the digit count of APP_ID. Seven digits is a combined
                // value with a two-digit issuer: 1200345 yields ISS_ID 12 and APP_ID 345.
                if (this._APP_ID.ToString().Length == 7)
                {
                    v_app_id = System.Convert.ToDecimal(Base.Object.PadLeftAppID(this._APP_ID.ToString()).Substring(3, 5));
                    this.ISS_ID = System.Convert.ToDecimal(Base.Object.PadLeftAppID(this._APP_ID.ToString()).Substring(0, 3));
                    this.APP_ID = v_app_id;
                }
                else
                {
                    v_app_id = 0;
                    // Three to six digits, and eight or more, are kept unchanged as the
                    // application number with ISS_ID left as already set; an eight-digit combined
                    // value such as 10000345 (issuer 100) or a six-digit one such as 100345
                    // (issuer 1) takes this path too.
                    if (this.APP_ID.ToString().Length >= 3)
                    {

                        v_app_id = System.Convert.ToDecimal(this._APP_ID.ToString());
                        this.APP_ID = v_app_id;
                    }
                    else
                    {
                        // One or two digits: with the padding the first three characters are
                        // zeros, so 45 gives "00000045", ISS_ID 0 and APP_ID 45.
                        v_app_id = System.Convert.ToDecimal(Base.Object.PadLeftAppID(this._APP_ID.ToString()).Substring(3, 5));
                        this.ISS_ID = System.Convert.ToDecimal(Base.Object.PadLeftAppID(this._APP_ID.ToString()).Substring(0, 3));
                        this.APP_ID = v_app_id;
                    }
                }

                    // All eight columns are written with the split keys; the properties were
                    // overwritten before this, so the object keeps the split values even if the
                    // insert fails.
                    InsertCommand command = new InsertCommand("CARDTYPESXAPPLICATIONS");
                    command.Fields.Add("CTY_ID", this.CTY_ID);
                    command.Fields.Add("ISS_ID", this.ISS_ID);
                    command.Fields.Add("APP_ID", this.APP_ID);
                    command.Fields.Add("CTYAPP_MASTERSECIDMIN", this.CTYAPP_MASTERSECIDMIN);
                    command.Fields.Add("CTYAPP_MASTERSECIDMAX", this.CTYAPP_MASTERSECIDMAX);
                    command.Fields.Add("CTYAPP_BUSECIDMIN", this.CTYAPP_BUSECIDMIN);
                    command.Fields.Add("CTYAPP_BUSECIDMAX", this.CTYAPP_BUSECIDMAX);
                    command.Fields.Add("CTYAPP_REPEATQTY", this.CTYAPP_REPEATQTY);
                

                    command.Execute(DB.Instance.CreateDatabase());
            }
            catch (Exception e)
            {
                // Any failure, including a conversion during the split, surfaces as this exception
                // with the cause as inner exception.
                throw new CYREVIAException("Erro ao inserir",e);
            }


            
        }

        /// <summary>
        /// Método para fazer atualização de um objeto do tipo ApplicationXCardType no banco de dados
        /// </summary>
        public void Update()
        {
           try
            {
                decimal v_app_id;

                // Same split as in Add, needed because the WHERE clause compares the stored bare
                // APP_ID and ISS_ID, which a combined number would never match.
                if (this._APP_ID.ToString().Length == 7)
                {
                    v_app_id = System.Convert.ToDecimal(Base.Object.PadLeftAppID(this._APP_ID.ToString()).Substring(3, 5));
                    this.ISS_ID = System.Convert.ToDecimal(Base.Object.PadLeftAppID(this._APP_ID.ToString()).Substring(0, 3));
                    this.APP_ID = v_app_id;
                }
                else
                {
                    v_app_id = 0;
                    if (this.APP_ID.ToString().Length >= 3)
                    {

                        v_app_id = System.Convert.ToDecimal(this._APP_ID.ToString());
                        this.APP_ID = v_app_id;
                    }
                    else
                    {
                        v_app_id = System.Convert.ToDecimal(Base.Object.PadLeftAppID(this._APP_ID.ToString()).Substring(3, 5));
                        this.ISS_ID = System.Convert.ToDecimal(Base.Object.PadLeftAppID(this._APP_ID.ToString()).Substring(0, 3));
                        this.APP_ID = v_app_id;
                    }
                }
                    // Only the five non-key columns are set; the keys appear only in the
                    // condition, so Update cannot change them.
                    UpdateCommand command = new UpdateCommand("CARDTYPESXAPPLICATIONS");
                    command.Fields.Add("CTYAPP_MASTERSECIDMIN", this.CTYAPP_MASTERSECIDMIN);
                    command.Fields.Add("CTYAPP_MASTERSECIDMAX", this.CTYAPP_MASTERSECIDMAX);
                    command.Fields.Add("CTYAPP_BUSECIDMIN", this.CTYAPP_BUSECIDMIN);
                    command.Fields.Add("CTYAPP_BUSECIDMAX", this.CTYAPP_BUSECIDMAX);
                    command.Fields.Add("CTYAPP_REPEATQTY", this.CTYAPP_REPEATQTY);
                    // The << names in this text are bound from Conditions below, as the >> names
                    // in the select query are bound from Fields.
                    command.Condition = "WHERE CTY_ID = <<CTY_ID AND ISS_ID = <<ISS_ID AND APP_ID = <<APP_ID";

                    command.Conditions.Add("CTY_ID", this.CTY_ID);
                    command.Conditions.Add("ISS_ID", this.ISS_ID);
                    command.Conditions.Add("APP_ID", this.APP_ID);

                    command.Execute(DB.Instance.CreateDatabase());
           }
           catch (Exception e)
           {
               // Failures are wrapped the same way as in Add, with the cause kept as inner
               // exception.
               throw new CYREVIAException("Erro ao atualizar",e);
           }
            
        }
       


        /// <summary>
        /// CTY_ID - Tipos de Cartões
        /// </summary>
        [PrimaryKey]
        [PropertyDetails("Tipos de Cartões", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.CardTypeCollection", "CTY_DESC", "CTY_ID")]
        [System.ComponentModel.DefaultValue("PARENT")]
        public decimal CTY_ID
        {
            get { return _CTY_ID; }
            set { _CTY_ID = value; }
        }
        /// <summary>
        /// APP_ID - Aplicação
        /// </summary>
        [UniLine]
        [PrimaryKey]
        [Required(true)]
        [Hidden(false, false, false)]
        [PropertyDetails("Aplicação", VarType.Decimal, 30,InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES","APP_ID_ORIG" )]
        public decimal APP_ID
        {
            // The combo for this property names ApplicationXIssCollection with APP_NAMES and
            // APP_ID_ORIG, whose values are combined issuer+application numbers, so this property
            // can hold either form until Add or Update reduces it.
            get { return _APP_ID; }
            set { _APP_ID = value; }
        }

        /// <summary>
        /// ISS_ID - Emissor
        /// </summary>
        [PrimaryKey]
        [Required(true)]
        [Hidden(true, true, true)]
        [ReadOnly()]
        [PropertyDetails("Emissor", VarType.Decimal, 0, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.IssuerCollection", "ISS_DESCSHORT", "ISS_ID", true, "Selecionar")]
        public decimal ISS_ID
        {
            // Hidden and read-only in its attributes; Add and Update set it from the first three
            // digits of a combined APP_ID.
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }

        /// <summary>
        /// CTYAPP_MASTERSECIDMIN - Setor Minimo Principal
        /// </summary>
        [Required()]
        [PropertyDetails("Setor Minimo Principal", VarType.Decimal, 0)]
        public decimal CTYAPP_MASTERSECIDMIN
        {
            get { return _CTYAPP_MASTERSECIDMIN; }
            set { _CTYAPP_MASTERSECIDMIN = value; }
        }
        /// <summary>
        /// CTYAPP_MASTERSECIDMAX - Setor Máximo Principal
        /// </summary>
        [PropertyDetails("Setor Máximo Principal", VarType.Decimal, 0)]
        [Required()]
        public decimal CTYAPP_MASTERSECIDMAX
        {
            get { return _CTYAPP_MASTERSECIDMAX; }
            set { _CTYAPP_MASTERSECIDMAX = value; }
        }
        /// <summary>
        /// CTYAPP_BUSECIDMIN - Setor Mínimo de Backup
        /// </summary>
        [PropertyDetails("Setor Mínimo de Backup", VarType.Decimal, 0)]
        public decimal CTYAPP_BUSECIDMIN
        {
            // Unlike the master bounds, the backup bounds carry no Required attribute and fall
            // back to 0 when Build receives DBNull.
            get { return _CTYAPP_BUSECIDMIN; }
            set { _CTYAPP_BUSECIDMIN = value; }
        }
        /// <summary>
        /// CTYAPP_BUSECIDMAX - Setor Máximo de Backup
        /// </summary>
        [PropertyDetails("Setor Máximo de Backup", VarType.Decimal, 0)]
        public decimal CTYAPP_BUSECIDMAX
        {
            get { return _CTYAPP_BUSECIDMAX; }
            set { _CTYAPP_BUSECIDMAX = value; }
        }
        /// <summary>
        /// CTYAPP_REPEATQTY - Quant.Repetições
        /// </summary>
        [PropertyDetails("Quant.Repetições", VarType.Decimal, 0)]
        public decimal CTYAPP_REPEATQTY
        {
            get { return _CTYAPP_REPEATQTY; }
            set { _CTYAPP_REPEATQTY = value; }
        }
    }
}

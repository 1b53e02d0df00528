/*
 * Maps one row of the VALIDATORDISPLAYSMT table to an object and writes it back through the
 * framework's insert and update commands. The column VDM_LEDSETTINGS is a bitmask. Assigning it
 * runs CalcLEDs, which splits it into ten decimal flag properties holding 0 or 1. TotalOptions
 * rebuilds the mask from those flags, so Add and Update call it just before writing. VDM_CODE_OLD
 * keeps the code the object was loaded or built with, which lets Update change the primary key and
 * then move the detail rows in VALIDATORDISPLAYSDT to the new code. Failures in Add and Update
 * reach the caller as exceptions carrying a fixed text or message key.
 */
using System;
using System.Linq;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using System.ComponentModel;
using Query = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe ValidatorDisplaysmt - Master
    /// </summary>
    /// <TableName>VALIDATORDISPLAYSMT</TableName>
    /// <PrimaryKey Seq="1">VDM_CODE</PrimaryKey>
    /// <AutoIncrementPrimeKey>N</AutoIncrementPrimeKey>
    [ClassDetails("Display do Validador - Master", new string[] { "ValidatorDisplaysdt" })]
    [Serializable()]
    public sealed class ValidatorDisplaysmt : CYREVIA.Mercury.Library.Base.Object
    {
        #region "Declares"

        // Reads VDM_CODE twice, once aliased as VDM_CODE_OLD, so a loaded object starts with both
        // codes equal. The ten flag columns are returned as constant zeros rather than read from
        // the table, because the bits they stand for are stored together in VDM_LEDSETTINGS.
        private const string QUERYVALIDATORDISPLAYSMT = @"SELECT CAST(VDM_CODE AS DECIMAL)VDM_CODE_OLD, CAST(VDM_CODE AS DECIMAL)VDM_CODE,VDM_DESC,CAST(VDM_LEDSETTINGS AS DECIMAL)VDM_LEDSETTINGS,CAST(VDM_OPTIONS AS DECIMAL)VDM_OPTIONS,VDM_STATUS,VDM_REGDATE,VDM_REGUSER,CAST(0 AS DECIMAL)PISCAVERMELHO,CAST(0 AS DECIMAL)PISCAAMARELO,CAST(0  AS DECIMAL)PISCAVERDE,CAST(0 AS DECIMAL) BEEPCURTO ,CAST(0 AS DECIMAL) VERMELHO ,CAST(0 AS DECIMAL) AMARELO ,CAST(0 AS DECIMAL) VERDE ,CAST(0 AS DECIMAL) BEEPLONGO ,CAST(0 AS DECIMAL) SETLEDS ,CAST(0 AS DECIMAL) ORLEDS FROM VALIDATORDISPLAYSMT WHERE VDM_CODE = >>VDM_CODE";
        // Selects the detail rows of VALIDATORDISPLAYSDT that belong to one master code, using the
        // same VDM_CODE parameter name as the master query.
        private const string QUERYVALIDATORDISPLAYSDT = @"SELECT VDM_CODE,VDD_LINE,VDD_COLUMN,VDD_FONT,VDD_TEXT,VDD_STATUS,VDD_REGDATE,VDD_REGUSER FROM VALIDATORDISPLAYSDT WHERE VDM_CODE = >>VDM_CODE";

        // Each constant is one bit of VDM_LEDSETTINGS, from 0x1 up to 0x200. CalcLEDs tests a flag
        // by masking the setting with its bit, and TotalOptions sums the bits of the flags that
        // are set. Because SETLEDS and ORLEDS are never both added, TotalOptions returns at most
        // 0xFF + 0x200 = 767, which fits the Int16 conversions used on the mask.
        private const short _piscavermelho = 0x1;
        private const short _piscaamarelo = 0x2;
        private const short _piscaverde = 0x4;
        private const short _beepcurto = 0x8;
        private const short _vermelho = 0x10;
        private const short _amarelo = 0x20;
        private const short _verde = 0x40;
        private const short _beeplongo = 0x80;
        // SETLEDS (0x100) and ORLEDS (0x200) are kept mutually exclusive by TotalOptions.
        private const short _setleds = 0x100;
        private const short _orleds = 0x200;


        // Holds the key the row had when it was loaded or built. Update matches on this value, so
        // VDM_CODE can be edited without losing track of the stored row.
        private decimal _VDM_CODE_OLD;
        private decimal _VDM_CODE;
        private string _VDM_DESC;
        // The packed LED and beep bitmask that is persisted. The ten flag fields below are views
        // of it, decoded by CalcLEDs whenever the property is assigned.
        private decimal _VDM_LEDSETTINGS;
        private decimal _VDM_OPTIONS;
        private string _VDM_STATUS;
        private DateTime _VDM_REGDATE;
        private string _VDM_REGUSER;
        // Each flag field holds 1 when its bit is set in VDM_LEDSETTINGS and 0 otherwise, as
        // decoded by CalcLEDs. TotalOptions treats any value above 0 as set.
        private decimal _PISCAVERMELHO;
        private decimal _PISCAAMARELO;
        private decimal _PISCARVERDE;
        private decimal _BEEPCURTO;
        private decimal _VERMELHO;
        private decimal _AMARELO;
        private decimal _VERDE;
        private decimal _BEEPLONGO;
        private decimal _SETLEDS;
        private decimal _ORLEDS;
        #endregion "Declarações"

        #region "Constructors/Destructors/Clones"

        /// <summary>
        /// Cria uma nova instância da classe ValidatorDisplaysmt
        /// </summary>
        public ValidatorDisplaysmt(decimal pVdm_code)
        {
            // Loads the master row whose VDM_CODE equals pVdm_code from the default database and
            // hands it to the base class's ReflectRow.
            Query.SelectCommand sComm = null;
            System.Data.DataRow sRow = null;

            sComm = new Query.SelectCommand(QUERYVALIDATORDISPLAYSMT);
            // The code is bound as a numeric parameter to the >>VDM_CODE placeholder in
            // QUERYVALIDATORDISPLAYSMT.
            sComm.Fields.Add("VDM_CODE", pVdm_code, Query.ItemType.Numeric); 
            sRow = sComm.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());       

            this.ReflectRow(sRow);
        }

        /// <summary>
        /// Cria uma nova instância da classe ValidatorDisplaysmt
        /// </summary>
        public ValidatorDisplaysmt(decimal pVdm_code, object pVdm_desc, object pVdm_ledsettings, object pVdm_options, string pVdm_status, DateTime pVdm_regdate, string pVdm_reguser, decimal pPiscavermelho, decimal pPiscaamarelo, decimal pPiscaverde, decimal pBeepcurto, decimal pVermelho, decimal pAmarelo, decimal pVerde, decimal pBeeplongo, decimal pSetleds, decimal pOrleds)
        {
            // Builds the object from the given values without a database read; Build decides the
            // flag values from pVdm_ledsettings.
            this.Build(pVdm_code, pVdm_desc, pVdm_ledsettings, pVdm_options, pVdm_status, pVdm_regdate, pVdm_reguser, pPiscavermelho, pPiscaamarelo, pPiscaverde, pBeepcurto, pVermelho, pAmarelo, pVerde, pBeeplongo, pSetleds, pOrleds);
        }

        /// <summary>
        /// Cria uma nova instância da classe ValidatorDisplaysmt
        /// </summary>
        public ValidatorDisplaysmt()
        {           
        }

        // Decodes VDM_LEDSETTINGS into the ten flag properties. For each flag, the mask is
        // converted to Int16, ANDed with the flag's bit, turned into a bool (nonzero is true) and
        // then into decimal 1 or 0. For example, a setting of 81 (0x51) contains 0x1, 0x10 and
        // 0x40, so PISCAVERMELHO, VERMELHO and VERDE become 1 and the rest 0.
        private void CalcLEDs()
        {
            // Convert.ToInt16 throws for a mask outside the Int16 range. The exception is
            // swallowed here, so the flags assigned before the failure keep their new values and
            // the rest keep their old ones.
            try
            {
                PISCAVERMELHO = Convert.ToDecimal(Convert.ToBoolean(Convert.ToInt16(VDM_LEDSETTINGS) & _piscavermelho));
                PISCAAMARELO = Convert.ToDecimal(Convert.ToBoolean(Convert.ToInt16(VDM_LEDSETTINGS) & _piscaamarelo));
                PISCAVERDE = Convert.ToDecimal(Convert.ToBoolean(Convert.ToInt16(VDM_LEDSETTINGS) & _piscaverde));

                BEEPCURTO = Convert.ToDecimal(Convert.ToBoolean(Convert.ToInt16(VDM_LEDSETTINGS) & _beepcurto));
                VERMELHO = Convert.ToDecimal(Convert.ToBoolean(Convert.ToInt16(VDM_LEDSETTINGS) & _vermelho));
                AMARELO = Convert.ToDecimal(Convert.ToBoolean(Convert.ToInt16(VDM_LEDSETTINGS) & _amarelo));
                VERDE = Convert.ToDecimal(Convert.ToBoolean(Convert.ToInt16(VDM_LEDSETTINGS) & _verde));
                BEEPLONGO = Convert.ToDecimal(Convert.ToBoolean(Convert.ToInt16(VDM_LEDSETTINGS) & _beeplongo));
                SETLEDS = Convert.ToDecimal(Convert.ToBoolean(Convert.ToInt16(VDM_LEDSETTINGS) & _setleds));
                ORLEDS = Convert.ToDecimal(Convert.ToBoolean(Convert.ToInt16(VDM_LEDSETTINGS) & _orleds));                
            }
            catch
            {
            }

        }

        // Fills every property from raw values, which may be DBNull for the description, LED
        // settings and options.
        public void Build(decimal pVdm_code, object pVdm_desc, object pVdm_ledsettings, object pVdm_options, string pVdm_status, DateTime pVdm_regdate, string pVdm_reguser, decimal pPiscavermelho, decimal pPiscaamarelo, decimal pPiscaverde, decimal pBeepcurto, decimal pVermelho, decimal pAmarelo, decimal pVerde, decimal pBeeplongo, decimal pSetleds, decimal pOrleds)
        {
            // Both codes get the same value, so a later Update targets this key unless VDM_CODE is
            // changed afterwards.
            this.VDM_CODE_OLD = pVdm_code;
            this.VDM_CODE = pVdm_code;
            // A DBNull description becomes an empty string. Any other value is stored through
            // ToString.
            this.VDM_DESC = (pVdm_desc == DBNull.Value ? "" : pVdm_desc.ToString());
            // A DBNull mask becomes 0, which clears all ten flags. This assignment runs CalcLEDs,
            // so the flag properties are decoded from the mask before the row is built below.
            this.VDM_LEDSETTINGS = (pVdm_ledsettings == DBNull.Value ? 0 : Convert.ToDecimal(pVdm_ledsettings));
            this.VDM_OPTIONS = (pVdm_options == DBNull.Value ? 0 : Convert.ToDecimal(pVdm_options));
            this.VDM_STATUS = pVdm_status;
            this.VDM_REGDATE = pVdm_regdate;
            this.VDM_REGUSER = pVdm_reguser;

            // Passes the values to the base class's BuildRow in parameter order. The flag entries
            // are taken from the properties CalcLEDs just set.
            this.BuildRow(this.Row, new object[] {
				pVdm_code, 	
				pVdm_desc, 	
				pVdm_ledsettings, 	
				pVdm_options, 	
				pVdm_status, 	
				pVdm_regdate, 	
				pVdm_reguser, 	
				this.PISCAVERMELHO, 	
				this.PISCAAMARELO, 	
				this.PISCAVERDE, 	
				this.BEEPCURTO, 	
				this.VERMELHO, 	
				this.AMARELO, 	
				this.VERDE, 	
				this.BEEPLONGO, 	
				this.SETLEDS, 	
				this.ORLEDS 	});

        }

        #endregion "Constructors/Destructors"

        #region "DAO Members"
        /// <summary>
        /// Inseri um objeto  Display do Validador no repositorio de dados.
        /// </summary>
        public void Add()
        {
            // Stays 0 unless the duplicate check below finds a row. The catch block uses it to
            // decide whether to wrap the exception.
            int verificacao = 0;

            try
            {

                var defaultDb = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase();

                // Re-encodes the flags into the mask before inserting. This assignment runs
                // CalcLEDs again, so the flag properties match what is written; for example,
                // SETLEDS and ORLEDS both become 0 if both were set.
                VDM_LEDSETTINGS = this.TotalOptions();

                Query.InsertCommand iComm = null;

                if (String.IsNullOrEmpty(VDM_CODE.ToString()))
                {
                    // Takes the next code for VDM_CODE in VALIDATORDISPLAYSMT from
                    // DataBase.Max.NextValue.
                    VDM_CODE = CYREVIA.Mercury.Library.DataBase.Max.NextValue("VALIDATORDISPLAYSMT", "VDM_CODE");
                }
                else
                {
                    // Counts rows that already use this code. A count above zero raises the
                    // duplicate-code message before any insert is attempted.
                    Query.SelectCommand sComm = new Query.SelectCommand("SELECT COUNT(1) FROM VALIDATORDISPLAYSMT WHERE VDM_CODE = >>VDM_CODE");
                    sComm.Fields.Add("VDM_CODE", VDM_CODE, Query.ItemType.Numeric);
                    verificacao = Convert.ToInt32(sComm.ReturnScalar(defaultDb));
                    if (verificacao > 0) throw new Exception("Já existe um display cadastrado com o código informado.");
                }

                // Only the seven table columns are inserted. The flag properties live in the table
                // only as bits of VDM_LEDSETTINGS.
                iComm = new Query.InsertCommand("VALIDATORDISPLAYSMT");

                iComm.Fields.Add("VDM_CODE", VDM_CODE, Query.ItemType.Numeric);
                iComm.Fields.Add("VDM_DESC", VDM_DESC, Query.ItemType.String);
                iComm.Fields.Add("VDM_LEDSETTINGS", VDM_LEDSETTINGS, Query.ItemType.Numeric);
                iComm.Fields.Add("VDM_OPTIONS", VDM_OPTIONS, Query.ItemType.Numeric);
                iComm.Fields.Add("VDM_STATUS", VDM_STATUS, Query.ItemType.String);
                iComm.Fields.Add("VDM_REGDATE", VDM_REGDATE, Query.ItemType.Date);
                iComm.Fields.Add("VDM_REGUSER", VDM_REGUSER, Query.ItemType.String);
                // Runs on the same database object that was used for the duplicate count.
                iComm.Execute(defaultDb);
            }
            catch (Exception x)
            {
                // The duplicate-code exception is the only one thrown while verificacao is above
                // zero, so it reaches the caller with its own message. Any other failure, such as
                // in NextValue or the insert, is wrapped in a generic insert error that keeps the
                // original as the inner exception.
                if (verificacao == 0) throw new Exception("Erro ao Inserir um Display do validador", x);
                else throw x;
            }

        }
        /// <summary>
        /// Atualiza um objeto Display do Validador no repositorio de dados.
        /// </summary>
        public void Update()
        {
            try
            {
              
                // Like Add, this re-encodes the flags into VDM_LEDSETTINGS, and the assignment
                // decodes them again through CalcLEDs.
                VDM_LEDSETTINGS = this.TotalOptions();

                // Writes every column, VDM_CODE included, to the row found by the old code. This
                // is how a changed primary key reaches the table.
                Query.UpdateCommand uComm = new Query.UpdateCommand("VALIDATORDISPLAYSMT");

                uComm.Fields.Add("VDM_CODE", VDM_CODE, Query.ItemType.Numeric);
                uComm.Fields.Add("VDM_DESC", VDM_DESC, Query.ItemType.String);
                uComm.Fields.Add("VDM_LEDSETTINGS", VDM_LEDSETTINGS, Query.ItemType.Numeric);
                uComm.Fields.Add("VDM_OPTIONS", VDM_OPTIONS, Query.ItemType.Numeric);
                uComm.Fields.Add("VDM_STATUS", VDM_STATUS, Query.ItemType.String);
                uComm.Fields.Add("VDM_REGDATE", VDM_REGDATE, Query.ItemType.Date);
                uComm.Fields.Add("VDM_REGUSER", VDM_REGUSER, Query.ItemType.String);
                // The condition refers to the VDM_CODE_OLD parameter added on the next line.
                uComm.Condition = "WHERE VDM_CODE = <<VDM_CODE_OLD";
                uComm.Conditions.Add("VDM_CODE_OLD", VDM_CODE_OLD, Query.ItemType.Numeric);

                uComm.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

                // Runs only after the master row has been written with the new code. It moves
                // every detail row in VALIDATORDISPLAYSDT from the old code to the new one so they
                // stay attached to the master.
                if (VDM_CODE != VDM_CODE_OLD)
                {
                    Query.UpdateCommand uComm1 = new Query.UpdateCommand("VALIDATORDISPLAYSDT");
                    uComm1.Fields.Add("VDM_CODE", VDM_CODE, Query.ItemType.Numeric);
                    uComm1.Condition = "WHERE VDM_CODE = <<VDM_CODE_OLD";
                    uComm1.Conditions.Add("VDM_CODE_OLD", VDM_CODE_OLD, Query.ItemType.Numeric);
                    uComm1.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                }
            }
            catch (Exception x)
            {
                string msg = string.Empty;

                // The message is upper-cased first, so a unique-constraint error in any letter
                // case maps to the code-already-exists key. Every other failure maps to the
                // generic update key. The original exception is kept as the inner exception in
                // both cases.
                if (x.Message.ToUpper().Contains("UNIQUE CONSTRAINT")) msg = "VALIDATOR_DISPLAYMT_CODE_ALREADY_EXISTS";
                else msg = "VALIDATOR_DISPLAYMT_UPDATE_ERROR";

                throw new Exception(msg, x);
            }

        }

        // Rebuilds the bitmask from the flag properties, adding a flag's bit when its Int16 value
        // is above 0. For example, PISCAVERDE, AMARELO and BEEPLONGO set gives 4 + 32 + 128 = 164.
        public decimal TotalOptions()
        {

            decimal total = 0;

            total += (Convert.ToInt16(this.PISCAVERMELHO) > 0 ? _piscavermelho : 0);
            total += (Convert.ToInt16(this.PISCAAMARELO) > 0 ? _piscaamarelo : 0);
            total += (Convert.ToInt16(this.PISCAVERDE) > 0 ? _piscaverde : 0);

            total += (Convert.ToInt16(this.BEEPCURTO) > 0 ? _beepcurto : 0);
            total += (Convert.ToInt16(this.VERMELHO) > 0 ? _vermelho : 0);
            total += (Convert.ToInt16(this.AMARELO) > 0 ? _amarelo : 0);
            total += (Convert.ToInt16(this.VERDE) > 0 ? _verde : 0);
            total += (Convert.ToInt16(this.BEEPLONGO) > 0 ? _beeplongo : 0);


            // SETLEDS and ORLEDS cannot be stored together. When both are 1, both properties are
            // cleared and neither bit is added; for example, SETLEDS, ORLEDS and VERDE all set
            // gives 64. This changes the object's state, not only the return value.
            if (Convert.ToInt16(this.SETLEDS) == 1 && Convert.ToInt16(this.ORLEDS) == 1)
            {
                this.SETLEDS = 0;
                this.ORLEDS = 0;
            }
            total += (Convert.ToInt16(this.SETLEDS) > 0 ? _setleds : 0);
            total += (Convert.ToInt16(this.ORLEDS) > 0 ? _orleds : 0);

            return total;
        }

        // Returns the key SETLEDS_REGISTRADO when the string form of SETLEDS is not "0", and an
        // empty string otherwise. Both branches apply the same test.
        public string ValidateOrLeds(int pType)
        {
            if (pType == 1)
            {
                
                if(this.SETLEDS.ToString() != "0")
                {
                    return "SETLEDS_REGISTRADO";
                }
            }
            else
            {
                if (this.SETLEDS.ToString() != "0")
                {
                    return "SETLEDS_REGISTRADO";
                }
            }
            return "";
        }
        #endregion "DAO Members"

        #region "Properties"
        /// <summary>
        /// Determina/Retorna o valor do campo VDM_CODE da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>Codigo_OLD</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid()]
        [Hidden(true, true, true)]
        [PropertyDetails("Codigo_OLD", VarType.Decimal)]
        public decimal VDM_CODE_OLD
        {
            get { return _VDM_CODE_OLD; }
            set { _VDM_CODE_OLD = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo VDM_CODE da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>VDM_CODE</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [PrimaryKey()]
        [Required()]
        [AllowChangePK()]
        [PropertyDetails("Codigo", VarType.Decimal)]
        public decimal VDM_CODE
        {
            // Marked with AllowChangePK. A new value is saved by Update, which locates the stored
            // row through VDM_CODE_OLD.
            get { return _VDM_CODE; }
            set { _VDM_CODE = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo VDM_DESC da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>VDM_DESC</Name>
        /// <DataType>String</DataType>
        /// <Size>50</Size>
        /// </TableField>
        [Required()]
        [PropertyDetails("Descrição", VarType.String, 50)]
        public string VDM_DESC
        {
            get { return _VDM_DESC; }
            set { _VDM_DESC = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo VDM_LEDSETTINGS da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>VDM_LEDSETTINGS</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, true, true)]
        [PropertyDetails("Configuração do Led", VarType.Decimal)]
        public decimal VDM_LEDSETTINGS
        {
            get { return _VDM_LEDSETTINGS; }
            // Every assignment, including the ones in Build, Add and Update, runs CalcLEDs and
            // overwrites all ten flag properties from the new mask.
            set { _VDM_LEDSETTINGS = value;
            CalcLEDs();
            }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo VDM_OPTIONS da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>VDM_OPTIONS</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [RangesValidator("Apenas Número", System.Web.UI.WebControls.ValidationDataType.Double, "0", "999999")]
        [PropertyDetails("Opções", VarType.Decimal, 3)]
        public decimal VDM_OPTIONS
        {
            get { return _VDM_OPTIONS; }
            set { _VDM_OPTIONS = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo VDM_STATUS da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>VDM_STATUS</Name>
        /// <DataType>StringFixed</DataType>
        /// <Size>1</Size>
        /// </TableField>
        [Required()]
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string VDM_STATUS
        {
            get { return _VDM_STATUS; }
            set { _VDM_STATUS = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo VDM_REGDATE da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>VDM_REGDATE</Name>
        /// <DataType>DateTime</DataType>
        /// <Size></Size>
        /// </TableField>
        [Required()]
        [Hidden(true, true, true)]
        [DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime VDM_REGDATE
        {
            get { return _VDM_REGDATE; }
            set { _VDM_REGDATE = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo VDM_REGUSER da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>VDM_REGUSER</Name>
        /// <DataType>String</DataType>
        /// <Size>20</Size>
        /// </TableField>
        [Hidden(true, true, true)]
        [DefaultValue("REGUSER")]
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        public string VDM_REGUSER
        {
            get { return _VDM_REGUSER; }
            set { _VDM_REGUSER = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo PISCAVERMELHO da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>PISCAVERMELHO</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("Pisca Vermelho", VarType.Decimal, 0, InterfaceType.CheckBox, "0")]
        public decimal PISCAVERMELHO
        {
            get { return _PISCAVERMELHO; }
            set { _PISCAVERMELHO = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo PISCAVERDE da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>PISCAVERDE</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("Pisca Verde", VarType.Decimal, 0, InterfaceType.CheckBox, "0")]
        public decimal PISCAVERDE
        {
            // Backed by the field _PISCARVERDE. CalcLEDs sets it from bit 0x4, and TotalOptions
            // reads it back.
            get { return _PISCARVERDE; }
            set { _PISCARVERDE = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo PISCAAMARELO da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>PISCAAMARELO</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("Pisca Amarelo", VarType.Decimal, 0, InterfaceType.CheckBox, "0")]
        public decimal PISCAAMARELO
        {
            get { return _PISCAAMARELO; }
            set { _PISCAAMARELO = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo BEEPCURTO da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>BEEPCURTO</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("BeepCurto", VarType.Decimal, 0, InterfaceType.CheckBox, "0")]
        public decimal BEEPCURTO
        {
            get { return _BEEPCURTO; }
            set { _BEEPCURTO = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo VERMELHO da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>VERMELHO</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("Vermelho", VarType.Decimal, 0, InterfaceType.CheckBox, "0")]
        public decimal VERMELHO
        {
            get { return _VERMELHO; }
            set { _VERMELHO = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo AMARELO da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>AMARELO</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("Amarelo", VarType.Decimal, 0, InterfaceType.CheckBox, "0")]
        public decimal AMARELO
        {
            get { return _AMARELO; }
            set { _AMARELO = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo VERDE da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>VERDE</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("Verde", VarType.Decimal, 0, InterfaceType.CheckBox, "0")]
        public decimal VERDE
        {
            get { return _VERDE; }
            set { _VERDE = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo BEEPLONGO da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>BEEPLONGO</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("Beep Longo", VarType.Decimal, 0, InterfaceType.CheckBox, "0")]
        public decimal BEEPLONGO
        {
            get { return _BEEPLONGO; }
            set { _BEEPLONGO = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo ORLEDS da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>ORLEDS</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("OrLeds", VarType.Decimal, 0, InterfaceType.CheckBox, "0")]
        public decimal ORLEDS
        {
            // If ORLEDS and SETLEDS are both 1 when TotalOptions runs, both are reset to 0.
            get { return _ORLEDS; }
            set { _ORLEDS = value; }
        }
        /// <summary>
        /// Determina/Retorna o valor do campo SETLEDS da tabela VALIDATORDISPLAYSMT.
        /// </summary>
        /// <TableField>
        /// <Name>SETLEDS</Name>
        /// <DataType>Numeric</DataType>
        /// <Size></Size>
        /// </TableField>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("SetLeds", VarType.Decimal, 0, InterfaceType.CheckBox, "0")]
        public decimal SETLEDS
        {
            // ValidateOrLeds reads this flag. TotalOptions clears it together with ORLEDS when
            // both are 1.
            get { return _SETLEDS; }
            set { _SETLEDS = value; }
        }
        #endregion "Properties"
    }
}

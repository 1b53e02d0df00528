/*
 * Represents one row of HANDICAPEQUIPMENT, which lists locomotion equipment types with a
 * description and a status. Its properties carry attributes such as PrimaryKey, Required and
 * PropertyDetails. An instance is filled by setting properties, by Build, or by loading a row by
 * HCE_ID and passing it to ReflectRow. Build also pushes the values into the base Row through
 * BuildRow. Add and Update each run one command on a new database instance without a transaction,
 * and Add first takes a new HCE_ID from Max.NextValue and stores it on the instance.
 */
using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{

    /// <summary>
    /// Representação básica dos Equipamentos de Locomoção para Deficientes do sistema
    /// </summary>
    [Serializable]
    [ClassDetails("Equipamentos de Locomoção para Deficientes")]
    public sealed class HandicappedEquipment : CYREVIA.Mercury.Library.Base.Object
    {

        #region Tipos

        #endregion


        #region Constantes e Querys
        /// <summary>
        /// Lists every equipment id and description regardless of status; the _Active variant keeps
        /// only status 'A' and sorts by description.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT HCE_ID, HCE_DESC FROM HANDICAPEQUIPMENT";
        public const string CONST_PopulateCombo_Active = @"SELECT HCE_ID, HCE_DESC 
                                                           FROM HANDICAPEQUIPMENT
                                                           WHERE HCE_STATUS ='A' 
                                                           ORDER BY HCE_DESC";

        #endregion

        #region querys

        private const string QUERY_PopulateCombo = @"SELECT HCE_ID, HCE_DESC FROM HANDICAPEQUIPMENT";

        /// <summary>
        /// Loads one row by HCE_ID with every column the properties hold.
        /// </summary>
        private const string QUERYCONSTRUCTOR = "SELECT HCE_ID, HCE_DESC, HCE_STATUS, HCE_REGDATE, HCE_REGUSER FROM HANDICAPEQUIPMENT WHERE HCE_ID = >>HCE_ID";

        #endregion

        #region variáveis locais

        private decimal _HCE_ID;

        private string _HCE_DESC;

        private string _HCE_STATUS;

        private string _HCE_REGUSER;

        private DateTime _HCE_REGDATE;

        #endregion

        #region Construtores


        /// <summary>
        /// Sets only the id and description, leaving status, registration data and the base Row
        /// untouched.
        /// </summary>
        public HandicappedEquipment(decimal pHCE_ID, string pHCE_DESC)
        {
            this._HCE_ID = pHCE_ID;
            this._HCE_DESC = pHCE_DESC;
        }
        /// <summary>
        /// Construtor que todos os atributos e é preenchido um determinado item.
        /// </summary>
        /// <param name="pHCE_ID"></param>
        /// <param name="pHCE_DESC"></param>
        /// <param name="pHCE_STATUS"></param>
        /// <param name="pHCE_REGDATE"></param>
        /// <param name="pHCE_REGUSER"></param>
        public HandicappedEquipment(decimal pHCE_ID, string pHCE_DESC, string pHCE_STATUS, DateTime pHCE_REGDATE, string pHCE_REGUSER)
        {
            // Has the same effect as constructing an empty instance and calling Build.
            Build(pHCE_ID, pHCE_DESC, pHCE_STATUS, pHCE_REGDATE, pHCE_REGUSER);
        }

        /// <summary>
        ///  Construtor que o item é preenchido pelo seu primary key
        /// </summary>
        /// <param name="pHCE_ID"></param>
        public HandicappedEquipment(decimal pHCE_ID)
        {
            SelectCommand cmd = new SelectCommand(QUERYCONSTRUCTOR);
            cmd.Fields.Add("HCE_ID", pHCE_ID, ItemType.Number);
            // Reads on a new database instance outside any transaction, then lets ReflectRow fill
            // the instance from the row.
            DataRow dr = cmd.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
            ReflectRow(dr);
        }
        /// <summary>
        /// Atribuiu em determinado item os dados passados
        /// </summary>
        /// <param name="pHCE_ID"></param>
        /// <param name="pHCE_DESC"></param>
        /// <param name="pHCE_STATUS"></param>
        /// <param name="pHCE_REGDATE"></param>
        /// <param name="pHCE_REGUSER"></param>
        public void Build(decimal pHCE_ID, string pHCE_DESC, string pHCE_STATUS, DateTime pHCE_REGDATE, string pHCE_REGUSER)
        {
            this._HCE_ID = pHCE_ID;
            this._HCE_DESC = pHCE_DESC;
            this._HCE_STATUS = pHCE_STATUS;
            this._HCE_REGDATE = pHCE_REGDATE;
            this._HCE_REGUSER = pHCE_REGUSER;

            // HCE_STATUS here is the property, just assigned from pHCE_STATUS, so the row receives
            // the same status as the parameter. Row belongs to the base class.
            BuildRow(Row, pHCE_ID, pHCE_DESC, HCE_STATUS, pHCE_REGDATE, pHCE_REGUSER);
        }

        /// <summary>
        /// Construtor default
        /// </summary>
        public HandicappedEquipment()
        {

        }

        #endregion

        #region propriedades

        /// <summary>
        /// HCE_ID is the key: Add assigns it, and Update uses it only in its condition, never in
        /// the SET list.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.ReadOnly]
        [CYREVIA.Mercury.Library.Attributes.ReadOnly]
        [PropertyDetails("Id Equipamento", VarType.Decimal, -1)]
        [PrimaryKey]
        [Hidden(true, true, true)]
        public decimal HCE_ID
        {
            get { return this._HCE_ID; }
            set { this._HCE_ID = value; }
        }

        [Required]
        [PropertyDetails("Descrição", VarType.String, 50)]
        public string HCE_DESC
        {
            get { return this._HCE_DESC; }
            set { this._HCE_DESC = value; }
        }

        /// <summary>
        /// PropertyDetails names BaseStatusCollection, with its DESC and CODE members, as the combo
        /// source and gives a length of 1.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string HCE_STATUS
        {
            get { return this._HCE_STATUS; }
            set { this._HCE_STATUS = value; }
        }

        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        [Hidden(true, true, true)]
        [DefaultValue("REGDATE")]
        public DateTime HCE_REGDATE
        {
            get { return this._HCE_REGDATE; }
            set { this._HCE_REGDATE = value; }
        }

        [Hidden(true, true, true)]
        [PropertyDetails("Usuário", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        public String HCE_REGUSER
        {
            get { return this._HCE_REGUSER; }
            set { this._HCE_REGUSER = value; }
        }

        #endregion

        #region métodos públicos

        /// <summary>
        /// Adicionar esta instância da classe atual na tabela
        /// </summary>
        public void Add()
        {
            try
            {
                // The new key overwrites HCE_ID on the instance before the insert, so after a
                // successful Add the instance holds the stored id. Max.NextValue is called without
                // a transaction or filter, apart from the insert.
                this.HCE_ID = Library.DataBase.Max.NextValue("HANDICAPEQUIPMENT", "HCE_ID");
                InsertCommand cmd = new InsertCommand("HANDICAPEQUIPMENT");
                cmd.Fields.Add("HCE_ID", HCE_ID, ItemType.Number);
                cmd.Fields.Add("HCE_DESC", HCE_DESC, ItemType.String);
                cmd.Fields.Add("HCE_STATUS", HCE_STATUS, ItemType.String);
                // HCE_REGDATE and HCE_REGUSER are written as set on the instance. Add does not
                // fill them, so an unset date goes in as DateTime.MinValue.
                cmd.Fields.Add("HCE_REGDATE", HCE_REGDATE, ItemType.Date);
                cmd.Fields.Add("HCE_REGUSER", HCE_REGUSER, ItemType.String);
                cmd.Execute(Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir um tipo de equipamento de um deficiênte", ex);
            }
        }

        /// <summary>
        /// Atualizar esta instância da classe atual na tabela
        /// </summary>
        public void Update()
        {
            try
            {
                // Every column except the key is overwritten from the instance, so all properties
                // must hold current values before this call.
                UpdateCommand cmd = new UpdateCommand("HANDICAPEQUIPMENT");
                cmd.Fields.Add("HCE_DESC", HCE_DESC, ItemType.String);
                cmd.Fields.Add("HCE_STATUS", HCE_STATUS, ItemType.String);
                cmd.Fields.Add("HCE_REGDATE", HCE_REGDATE, ItemType.Date);
                cmd.Fields.Add("HCE_REGUSER", HCE_REGUSER, ItemType.String);
                cmd.Condition = "WHERE HCE_ID = <<HCE_ID";
                cmd.Conditions.Add("HCE_ID", HCE_ID, ItemType.Number);
                cmd.Execute(Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar um equipamento de um deficiênte", ex);
            }
        }
        public enum SelectType
        {
            PopulateCombo
        }
        #endregion
    }
}

/*
 * Maps one row of PROVIDERFILESDT, a numbered detail line of a provider file, to properties and
 * writes it back. An instance is filled in one of two ways: by loading it by PF_ID, which hands
 * the row to the inherited ReflectRow, or from explicit values through Build, which also feeds the
 * same values to the inherited BuildRow with Row. Add inserts all nine columns, and Update
 * rewrites every column but PF_ID for the row matching PF_ID and PFD_LINENUMBER. CARDCODE derives
 * a formatted card code from the issuer, design and serial fields.
 */
using System;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using System.Data;
using System.ComponentModel;
using CYREVIA.Framework.Math;
using Module11 = CYREVIA.Mercury.DataObjects.Module11;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Descrição para Providerfilesdt ")]
    public sealed class ProviderFilesDt : Base.Object
    {
        /// <summary>
        /// The filter is PF_ID alone, so the line number plays no part in which row the loading
        /// constructor receives.
        /// </summary>
        private const string QUERYCONSTRUCTOR = "SELECT PF_ID,PFD_LINENUMBER,RI_ID,RISTF_DOCNBR,ISS_ID,CD_ID,CRD_SNR,PFD_REGDATE,PFD_REGUSER FROM PROVIDERFILESDT WHERE PF_ID = >>PF_ID";

        private decimal _PF_ID;
        private decimal _PFD_LINENUMBER;
        private decimal _RI_ID;
        private string _RISTF_DOCNBR;
        private decimal _ISS_ID;
        private decimal _CD_ID;
        private decimal _CRD_SNR;
        private DateTime _PFD_REGDATE;
        private string _PFD_REGUSER;

        /// <summary>
        /// Monta classe provider files detalhe, baseada na chave primária da PF_ID
        /// </summary>
        public ProviderFilesDt(decimal pf_id)
        {
            SelectCommand oSelect = new SelectCommand(QUERYCONSTRUCTOR);
            oSelect.Fields.Add("PF_ID", pf_id);
            DataRow oData = oSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(oData);
        }

        /// <summary>
        /// Monta classe do provider files detalhe, baseado em todos os atributos da tabela ProviderFilesDT
        /// </summary>
        public ProviderFilesDt(decimal pf_id, decimal pfd_linenumber, decimal ri_id, string ristf_docnbr, decimal iss_id, decimal cd_id, decimal crd_snr, DateTime pfd_regdate, String pfd_reguser)
        {
           // Same path as calling Build on a new instance.
           Build(pf_id, pfd_linenumber, ri_id, ristf_docnbr, iss_id, cd_id, crd_snr, pfd_regdate, pfd_reguser);
        }
      
        /// <summary>
        /// Constroi a classe provider files detalhe
        /// </summary>
        public void Build(decimal pf_id, decimal pfd_linenumber, decimal ri_id, string ristf_docnbr, decimal iss_id, decimal cd_id, decimal crd_snr, DateTime pfd_regdate, String pfd_reguser)
        {
            // Properties are set first, then BuildRow gets the same raw arguments, so the object
            // and Row start out with matching values. Setting a property later changes only its
            // backing field, not Row.
            PF_ID = pf_id;
            PFD_LINENUMBER = pfd_linenumber;
            RI_ID = ri_id;
            RISTF_DOCNBR = ristf_docnbr;
            ISS_ID = iss_id;
            CD_ID = cd_id;
            CRD_SNR = crd_snr;
            PFD_REGDATE = pfd_regdate;
            PFD_REGUSER = pfd_reguser;
            BuildRow(Row, pf_id, pfd_linenumber, ri_id, ristf_docnbr, iss_id, cd_id, crd_snr, pfd_regdate, pfd_reguser);
        }

        /// <summary>
        /// Adiciona a classe com os dados na tabela
        /// </summary>
        public void Add() 
        {
            try
            {
                // Every property is inserted as it stands, including the PF_ID key and the
                // registration date and user. A failure while building or executing the command is
                // rethrown wrapped in a new Exception that keeps the original as inner exception.
                InsertCommand oInsert = new InsertCommand("PROVIDERFILESDT");
                oInsert.Fields.Add("PF_ID", PF_ID); 
                oInsert.Fields.Add("PFD_LINENUMBER", PFD_LINENUMBER); 
                oInsert.Fields.Add("RI_ID", RI_ID); 
                oInsert.Fields.Add("RISTF_DOCNBR", RISTF_DOCNBR); 
                oInsert.Fields.Add("ISS_ID", ISS_ID); 
                oInsert.Fields.Add("CD_ID", CD_ID); 
                oInsert.Fields.Add("CRD_SNR", CRD_SNR); 
                oInsert.Fields.Add("PFD_REGDATE", PFD_REGDATE); 
                oInsert.Fields.Add("PFD_REGUSER", PFD_REGUSER); 
                oInsert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar", ex);
            }
        }

        /// <summary>
        /// Atualiza a tabela ProviderFilesDT com os dados da classe
        /// </summary>
        public void Update()
        {
            try
            {
                // PF_ID is only used in the condition, never set.
                UpdateCommand oUpdate = new UpdateCommand("PROVIDERFILESDT");
                oUpdate.Fields.Add("PFD_LINENUMBER", PFD_LINENUMBER);
                oUpdate.Fields.Add("RI_ID", RI_ID);
                oUpdate.Fields.Add("RISTF_DOCNBR", RISTF_DOCNBR);
                oUpdate.Fields.Add("ISS_ID", ISS_ID);
                oUpdate.Fields.Add("CD_ID", CD_ID);
                oUpdate.Fields.Add("CRD_SNR", CRD_SNR);
                oUpdate.Fields.Add("PFD_REGDATE", PFD_REGDATE);
                oUpdate.Fields.Add("PFD_REGUSER", PFD_REGUSER);
                // Condition matches on PF_ID and PFD_LINENUMBER, so only this detail line of the
                // file gets these values.
                oUpdate.Condition = "PF_ID = <<PF_ID AND PFD_LINENUMBER = <<PFD_LINENUMBER";
                // Both condition values come from the current properties. Changing PFD_LINENUMBER
                // before Update therefore targets the line with the new number while also writing
                // that same number.
                oUpdate.Conditions.Add("PF_ID", PF_ID);
                oUpdate.Conditions.Add("PFD_LINENUMBER", PFD_LINENUMBER);
                oUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir", ex);
            }
        }

        #region Properties

        /// <summary>
        /// Campo Id
        /// </summary>
        [Attributes.ReadOnly()]
        [Hidden(false, false, true)]
        [PrimaryKey]
        [PropertyDetails("Id", VarType.Decimal)]
        public decimal PF_ID
        {
            get { return _PF_ID; }
            set { _PF_ID = value; }
        }

        /// <summary>
        /// Campo PFD_LINENUMBER
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal PFD_LINENUMBER
        {
            get { return _PFD_LINENUMBER; }
            set { _PFD_LINENUMBER = value; }
        }

        /// <summary>
        /// Campo RI_ID
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal RI_ID
        {
            get { return _RI_ID; }
            set { _RI_ID = value; }
        }

        /// <summary>
        /// Campo RISTF_DOCNBR
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 25)]
        public string RISTF_DOCNBR
        {
            get { return _RISTF_DOCNBR; }
            set { _RISTF_DOCNBR = value; }
        }

        /// <summary>
        /// Campo ISS_ID
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }

        /// <summary>
        /// Campo CD_ID
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal CD_ID
        {
            get { return _CD_ID; }
            set { _CD_ID = value; }
        }

        /// <summary>
        /// Campo CRD_SNR
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal CRD_SNR
        {
            get { return _CRD_SNR; }
            set { _CRD_SNR = value; }
        }

        /// <summary>
        /// Campo PFD_REGDATE
        /// </summary>
        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime PFD_REGDATE
        {
            get { return _PFD_REGDATE; }
            set { _PFD_REGDATE = value; }
        }

        /// <summary>
        /// Campo PFD_REGUSER
        /// </summary>
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 20)]
        public string PFD_REGUSER
        {
            get { return _PFD_REGUSER; }
            set { _PFD_REGUSER = value; }
        }

        /// <summary>
        /// Cardcode deste registro.
        /// </summary>
        public string CARDCODE
        {
            get 
            {
                // First a digit string is built: '947', the issuer as two digits, the design as
                // two digits and the serial as eight. For ISS_ID 5, CD_ID 12 and CRD_SNR 345 this
                // gives '947051200000345'. A value wider than its pattern, such as an issuer of
                // 123, prints all its digits and lengthens the string.
                string output = string.Format("947{0:00}{1:00}{2:00000000}",
                    ISS_ID,
                    CD_ID,
                    CRD_SNR);
                // The returned code drops the '947' prefix and separates the parts with dots, then
                // adds a dash and the Module11.Execute result over the first string. The example
                // above gives '05.12.00000345-' followed by that result.
                // ProviderFilesMt.GetDynamicLine repeats the same logic, so a change here must be
                // mirrored there.
                output = string.Format("{0:00}.{1:00}.{2:00000000}-",
                    ISS_ID,
                    CD_ID,
                    CRD_SNR) + Module11.Execute(output);
                return output;
            }
        }

        #endregion
    }
}

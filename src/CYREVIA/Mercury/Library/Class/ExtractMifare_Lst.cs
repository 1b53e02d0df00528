/*
 * Loads and holds one row of a card extract query: issuer id, card id, card serial number and the
 * user name linked to that card. The filtered constructor puts a caller-supplied clause into a
 * fixed SQL query, runs it and reflects the returned row onto the properties. The four-argument
 * constructor and Build fill the same properties and the base Row directly, with no database
 * access. The query reads card-type-2 rows of CREDITSERIESACCOUNTDT dated in the last 30 days,
 * adds SAM account totals and issuer keys from card-type-1 rows, and returns only the four columns
 * this class exposes.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using System;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public sealed class ExtractMifare_Lst : Mercury.Library.Base.Object
    {
        /// <summary>
        /// <code>MF_ISS_ID,MF_CD_ID,MF_CRD_SNR,USERNAME</code>
        /// Ex.: SELECT MF_ISS_ID,MF_CD_ID,MF_CRD_SNR,USERNAME<br />
        /// @@TABLE_NAME <br />
        /// <b>where </b>Col =@@Val <br />
        /// Col Like '%'+@@Val+'%'
        /// </summary>
        private const string QUERYCONSTRUCTOR = @"SELECT MF_ISS_ID,MF_CD_ID,MF_CRD_SNR,USERNAME FROM (SELECT CSAD_CARDTYPE,CRS_ID,CSAM_DATE,MF_ISS_ID,MF_CD_ID,MF_CRD_SNR,CSAM_TRANNBR,AMOUNT,MF_CRYPT_SIGN,SAMTTP_ID,USERNAME,ISS_ID,SAM_SNR,RECHARD,SAMTTP_DESC,RESUMO.CRS_ID SAMACC_CRS_ID,ISS_ID SAMACC_ISS_ID,STP_ID SAMACC_STP_ID,SAM_SNR SAMACC_SAM_SNR,(SELECT SAMACC_TOTALCREDIT FROM SAMACCOUNT SAMACC WHERE SAMACC.CRS_ID = RESUMO.CRS_ID AND SAMACC.ISS_ID = RESUMO.ISS_ID AND SAMACC.STP_ID = RESUMO.STP_ID AND SAMACC.SAM_SNR = RESUMO.SAM_SNR) TOTALCREDIT,(SELECT SAMACC_TOTALDEBIT FROM SAMACCOUNT SAMACC WHERE SAMACC.CRS_ID = RESUMO.CRS_ID AND SAMACC.ISS_ID = RESUMO.ISS_ID AND SAMACC.STP_ID = RESUMO.STP_ID AND SAMACC.SAM_SNR = RESUMO.SAM_SNR)TOTALDEBIT,(SELECT SAMACC_TOTALBALANCE FROM SAMACCOUNT SAMACC WHERE SAMACC.CRS_ID = RESUMO.CRS_ID AND SAMACC.ISS_ID = RESUMO.ISS_ID AND SAMACC.STP_ID = RESUMO.STP_ID AND SAMACC.SAM_SNR = RESUMO.SAM_SNR)TOTALBALANCE,(SELECT SAMAPPGROUPS.SAG_CREDITTYPE FROM SAMAPPGROUPS LEFT JOIN SAM ON SAMAPPGROUPS.SAG_ID = SAM.SAG_ID WHERE SAM.ISS_ID = RESUMO.ISS_ID AND SAM.STP_ID = RESUMO.STP_ID AND SAM.SAM_SNR = RESUMO.SAM_SNR) SAMGRUPO,CASE WHEN MF_CRYPT_SIGN  IS NULL THEN        'Não'else'Sim'end CONFIRMADO FROM (SELECT CSADMF.*,(SELECT MAX(CSAD.CSAD_CARDKEY1) FROM CREDITSERIESACCOUNTDT CSAD WHERE csad.crs_id = csadmf.crs_id and CSAD.CSAD_CARDTYPE = 1 and CSADMF.CSAM_TRANNBR = CSAD.CSAM_TRANNBR) ISS_ID,(SELECT MAX(CSAD.CSAD_CARDKEY2) FROM CREDITSERIESACCOUNTDT CSAD WHERE csad.crs_id = csadmf.crs_id and CSAD.CSAD_CARDTYPE = 1 and CSADMF.CSAM_TRANNBR = CSAD.CSAM_TRANNBR) STP_ID,(SELECT MAX(CSAD.CSAD_CARDKEY3) FROM CREDITSERIESACCOUNTDT CSAD WHERE csad.crs_id = csadmf.crs_id and CSAD.CSAD_CARDTYPE = 1 and CSADMF.CSAM_TRANNBR = CSAD.CSAM_TRANNBR) SAM_SNR,(SELECT sum(case when csad_crypt_sign is not null then CSAD_AMOUNT / 100 else 0 end) Rechard FROM CREDITSERIESACCOUNTDT CSAD_REC                               WHERE csad_rec.crs_id = csadmf.crs_id and  CSAD_CARDTYPE = 2 and CSAD_REC.CSAM_TRANNBR =  CSADMF.CSAM_TRANNBR) Rechard,(SELECT SAMTTP_DESC FROM SAMTRANTYPES WHERE SAMTRANTYPES.SAMTTP_ID = CSADMF.SAMTTP_ID) SAMTTP_DESC FROM (SELECT CSADMF.CSAD_CARDTYPE, CSADMF.CRS_ID,                          (SELECT CSAM_DATE FROM CREDITSERIESACCOUNTMT CSAMT WHERE CSAMT.CSAM_TRANNBR = CSADMF.CSAM_TRANNBR and CSAMT.CRS_ID = CSADMF.CRS_ID) CSAM_DATE,CSADMF.CSAD_CARDKEY1 MF_ISS_ID, CSADMF.CSAD_CARDKEY2 MF_CD_ID , CSADMF.CSAD_CARDKEY3 MF_CRD_SNR,CSADMF.CSAM_TRANNBR,CSADMF.CSAD_AMOUNT / 100 AMOUNT, CSADMF.csad_crypt_sign MF_CRYPT_SIGN,CSADMF.SAMTTP_ID,(select (SELECT USR_NAME FROM USERS U WHERE U.USR_ID = CAU.USR_ID) USERNAME FROM CARDSXUSERS CAU WHERE CAU.ISS_ID = CSADMF.CSAD_CARDKEY1 AND          CAU.CD_ID = CSADMF.CSAD_CARDKEY2 AND CAU.CRD_SNR = CSADMF.CSAD_CARDKEY3) UserName                         FROM CREDITSERIESACCOUNTDT CSADMF WHERE CSADMF.CSAD_CARDTYPE = 2) CSADMF  WHERE CSAM_DATE BETWEEN CURRENT_DATE - 30 AND CURRENT_DATE)  RESUMO {0} order by crs_id, csam_date)Resumo";
        #region Variáveis de classe
        /// <summary>
        /// Backing fields for the four properties; the three decimals receive CSAD_CARDKEY1,
        /// CSAD_CARDKEY2 and CSAD_CARDKEY3 through the query's MF_ aliases.
        /// </summary>
        private decimal _MF_ISS_ID;
        private decimal _MF_CD_ID;
        private decimal _MF_CRD_SNR;
        private string _USERNAME;
        #endregion
        #region Construtores
        /// <summary>
        /// Ex.: SELECT MF_ISS_ID,MF_CD_ID,MF_CRD_SNR,USERNAME<br />
        /// @@TABLE_NAME <br />
        /// <b>where </b>Col =@@Val <br />
        /// Col Like '%'+@@Val+'%'
        /// </summary>
        public ExtractMifare_Lst(string filtro)
        {
            // filtro is inserted at {0}, between the RESUMO alias and order by crs_id, csam_date,
            // so it must be a whole clause such as WHERE ISS_ID = 5, or empty for no filter. It
            // can use RESUMO columns such as CSAM_DATE, AMOUNT, ISS_ID or RECHARD, where AMOUNT is
            // CSAD_AMOUNT / 100 (1250 gives 12.5). Because string.Format parses the constant, the
            // query must hold no other braces.
            SelectCommand qs = new SelectCommand(string.Format(QUERYCONSTRUCTOR, filtro));
            DataRow dr = qs.ReturnDataRow(Mercury.Library.DataBase.Instance.CreateDatabase());
            // The row's columns have the same names as this class's properties: MF_ISS_ID,
            // MF_CD_ID, MF_CRD_SNR and USERNAME.
            ReflectRow(dr);
        }
        public ExtractMifare_Lst(decimal mf_iss_id, decimal mf_cd_id, decimal mf_crd_snr, object username)
        {
            Build(mf_iss_id, mf_cd_id, mf_crd_snr, username);
        }
        /// <summary>
        /// Empty instance for callers that set properties or call Build later.
        /// </summary>
        public ExtractMifare_Lst()
        { }

        /// <summary>
        ///  Class instance builder.
        ///  <para>Classe criada com o intuito de montar o extrato de saldo consolidado.</para>
        /// </summary>
        public void Build(decimal mf_iss_id, decimal mf_cd_id, decimal mf_crd_snr, object username)
        {
            MF_ISS_ID = mf_iss_id;
            MF_CD_ID = mf_cd_id;
            MF_CRD_SNR = mf_crd_snr;
            // username is an object because the USERNAME subquery gives NULL when no CARDSXUSERS
            // row matches the card keys. DBNull becomes an empty string on the property, so (1, 2,
            // 345, DBNull.Value) gives USERNAME "".
            USERNAME = (username == DBNull.Value) ? "" : Convert.ToString(username);
            // Values go to Row in the outer select's column order, and the raw username is passed,
            // so the row keeps DBNull where the property holds "".
            BuildRow(Row, new object[]{
                mf_iss_id,
		mf_cd_id,
		mf_crd_snr,
		username
        });
        }

        public void Add()
        {
            try
            {
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar um tipo de aprovação", ex);
            }
        }

        public void Update()
        {
            try
            {
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir um tipo de aprovação", ex);
            }
        }
	#endregion
		
		#region Propriedades

        /// <summary>
        /// MF_ISS_ID
        /// </summary>
	    public decimal MF_ISS_ID{
		    get 	{ return this._MF_ISS_ID;}
		    set	    { this._MF_ISS_ID = value;}
	    }

        /// <summary>
        /// MF_CD_ID
        /// </summary>
	    public decimal MF_CD_ID{
		    get 	{ return this._MF_CD_ID;}
		    set	    { this._MF_CD_ID = value;}
	    }

        /// <summary>
        /// MF_CRD_SNR
        /// </summary>
	    public decimal MF_CRD_SNR{
		    get 	{ return this._MF_CRD_SNR;}
		    set	    { this._MF_CRD_SNR = value;}
	    }

        /// <summary>
        /// USERNAME
        /// </summary>
	    public string USERNAME{
		    get 	{ return this._USERNAME;}
		    set	    { this._USERNAME = value;}
	    }
	    #endregion
    }
}

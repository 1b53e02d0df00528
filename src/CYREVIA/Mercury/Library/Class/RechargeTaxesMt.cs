/*
 * Loads one recharge tax master row and a single detail row from the database into this object,
 * either for an order's provider and date or for a master id. Each constructor calls the matching
 * Build overload. Build runs a parameterized select, copies the returned row into the master
 * properties and a new RechargeTaxesDt, and clears Row whether it succeeds or fails. GetTaxByType
 * maps a tax enum to an id held in SystemParameters and builds the object from that id.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public class RechargeTaxesMt : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Finds tax rates that apply to one provider on one date. Master and detail must both be
        /// active, the master type must be 1, the provider-type link must be active, and the detail
        /// must have started on or before the date. The ADDR subquery keeps one active address per
        /// provider, the one with the highest PRVADD_SEQNBR. A master matches when both zip bounds
        /// are null, or when the numeric address zip falls inside its bounds. If the provider has
        /// no address, the zip is null and only masters with no bounds match.
        /// </summary>
        private const string QUERYRECHARGETAXES_ISS = @"SELECT 
                                                            RTXM.RTXM_ID,
                                                            RTXM.RTXM_TYPE,
                                                            RTXM.RTXM_DESCLONG,
                                                            RTXM.RTXM_DESCSHORT,
                                                            RTXM.RTXM_COMMENT,
                                                            RTXM.RTXM_STATUS,
                                                            RTXM.RTXM_REGDATE,
                                                            RTXM.RTXM_REGUSER,
                                                            PTXRTMT.PRVT_CODE,
                                                            PRV.PRV_ID,
                                                            RTXD.RTXM_ID,
                                                            RTXD.RTXD_ID,
                                                            RTXD.RTXD_STARTDATE,
                                                            RTXD.RTXD_PERCENTAGE,
                                                            RTXD.RTXD_CONDITION,
                                                            RTXD.RTXD_STATUS,
                                                            RTXD.RTXD_REGDATE,
                                                            RTXD.RTXD_REGUSER,
                                                            RTXM.RTXM_ZIPCODESTART,
                                                            RTXM.RTXM_ZIPCODEEND
                                                        FROM RECHARGETAXESMT RTXM
                                                       INNER JOIN RECHARGETAXESDT RTXD
                                                          ON RTXM.RTXM_ID = RTXD.RTXM_ID
                                                       INNER JOIN PROVIDERTYPESXRECHTAXESMT PTXRTMT
                                                          ON PTXRTMT.RTXM_ID = RTXM.RTXM_ID
                                                       INNER JOIN PROVIDERSXPROVIDERTYPES PXPT
                                                          ON PXPT.PRVT_CODE = PTXRTMT.PRVT_CODE
                                                       INNER JOIN PROVIDERS PRV
                                                          ON PRV.PRV_ID = PXPT.PRV_ID
                                                        LEFT JOIN (SELECT PRVADD_DISTRICT              ,
                                                                          PRVADD_CITY                  ,
                                                                          PRVADD_ADDRESS_ADDNBR_ADDCOMP,
                                                                          PRVADD_ADDRESS               ,
                                                                          PRVADD_ADDNBR                ,
                                                                          PRVADD_ADDCOMP               ,
                                                                          ST_CODE                      ,
                                                                          PRVADD_ZIP                   ,
                                                                          PRV_ID
                                                                     FROM (SELECT NVL(PRVADD_DISTRICT,'') AS PRVADD_DISTRICT                  ,
                                                                                  NVL(PRVADD_CITY,'') AS PRVADD_CITY                          ,
                                                                                  NVL(PRVADD_ADDRESS,'') || ' ' ||
                                                                                  NVL(PRVADD_ADDNBR,'') || ' ' ||
                                                                                  NVL(PRVADD_ADDCOMP,'') AS PRVADD_ADDRESS_ADDNBR_ADDCOMP     ,
                                                                                  NVL(PRVADD_ADDRESS,'') AS PRVADD_ADDRESS                    ,
                                                                                  NVL(PRVADD_ADDCOMP,'') AS PRVADD_ADDCOMP                    ,
                                                                                  NVL(PRVADD_ADDNBR,'')  AS PRVADD_ADDNBR                     ,
                                                                                  NVL(ST_CODE,'') AS ST_CODE                                  ,
                                                                                  NVL(PRVADD_ZIP,'')  AS PRVADD_ZIP                           ,
                                                                                  PRV_ID                                                      ,
                                                                                  ROW_NUMBER() OVER(PARTITION BY PRV_ID ORDER BY PRVADD_SEQNBR DESC) AS ROWIDNUMBER
                                                                             FROM PROVIDERADDRESSES
                                                                            WHERE PRVADD_STATUS = 'A')
                                                                    WHERE ROWIDNUMBER = 1)  ADDR
                                                          ON PRV.PRV_ID = ADDR.PRV_ID
                                                       WHERE RTXM.RTXM_STATUS = 'A'
                                                         AND RTXD.RTXD_STATUS = 'A'
                                                         AND RTXM.RTXM_TYPE = 1
                                                         AND PRV.PRV_ID = >>PRV_ID
                                                         AND RTXD.RTXD_STARTDATE <= >>RTXD_STARTDATE
                                                         AND PXPT.PRVPRVT_STATUS = 'A'
                                                         AND (
                                                                (RTXM.RTXM_ZIPCODESTART IS NULL AND RTXM.RTXM_ZIPCODEEND IS NULL)
                                                              OR
                                                                (
                                                                    RTXM.RTXM_ZIPCODESTART <= TO_NUMBER(ADDR.PRVADD_ZIP)
                                                                 AND
                                                                    RTXM.RTXM_ZIPCODEEND >= TO_NUMBER(ADDR.PRVADD_ZIP)
                                                                )
                                                             )
                                                       ORDER BY  RTXM.RTXM_ZIPCODESTART NULLS LAST
                                                                ,RTXD.RTXD_STARTDATE DESC";

        /// <summary>
        /// Loads one master with its detail rows, filtered by id only. Status and start date are
        /// not filtered here, but ORDER BY puts active details first, then those already started,
        /// then the most recent start date, so the first row is the current rate when one exists.
        /// </summary>
        private const string QUERYRECHARGETAXES_BY_RTXM_ID = @"  SELECT RTXM.RTXM_ID,
                                                                        RTXM.RTXM_TYPE,
                                                                        RTXM.RTXM_DESCLONG,
                                                                        RTXM.RTXM_DESCSHORT,
                                                                        RTXM.RTXM_COMMENT,
                                                                        RTXM.RTXM_STATUS,
                                                                        RTXM.RTXM_REGDATE,
                                                                        RTXM.RTXM_REGUSER,
                                                                        RTXD.RTXD_ID,
                                                                        RTXD.RTXD_STARTDATE,
                                                                        RTXD.RTXD_PERCENTAGE,
                                                                        RTXD.RTXD_CONDITION,
                                                                        RTXD.RTXD_STATUS,
                                                                        RTXD.RTXD_REGDATE,
                                                                        RTXD.RTXD_REGUSER,
                                                                        RTXM.RTXM_ZIPCODESTART,
                                                                        RTXM.RTXM_ZIPCODEEND
                                                                   FROM RECHARGETAXESMT RTXM
                                                                   JOIN RECHARGETAXESDT RTXD
                                                                     ON RTXM.RTXM_ID = RTXD.RTXM_ID
                                                                  WHERE RTXM.RTXM_ID = >>RTXM_ID
                                                                  ORDER BY CASE WHEN RTXD.RTXD_STATUS = 'A' THEN 0 ELSE 1 END,
                                                                           CASE WHEN RTXD.RTXD_STARTDATE <= SYSDATE THEN 0 ELSE 1 END,
                                                                           RTXD.RTXD_STARTDATE DESC";

        #region "Atributos"

        private decimal _rtxM_ID;
        private decimal _rtxM_TYPE;
        private string _rtxM_DESCLONG;
        private string _rtxM_DESCSHORT;
        private string _rtxM_COMMENT;
        private string _rtxM_STATUS;
        private DateTime _rtxM_REGDATE;
        private string _rtxM_REGUSER;
        /// <summary>
        /// Holds the one detail row built together with the master. It stays null when the query
        /// returns no row.
        /// </summary>
        private RechargeTaxesDt _rechargeTaxesDt;

        #endregion

        #region "Propriedades"

        /// <summary>
        /// Conversions in Build use Convert.ToInt32, so the decimal properties only ever receive
        /// whole values that fit in an int.
        /// </summary>
        public decimal RTXM_ID { get => _rtxM_ID; set => _rtxM_ID = value; }
        public decimal RTXM_TYPE { get => _rtxM_TYPE; set => _rtxM_TYPE = value; }
        public string RTXM_DESCLONG { get => _rtxM_DESCLONG; set => _rtxM_DESCLONG = value; }
        public string RTXM_DESCSHORT { get => _rtxM_DESCSHORT; set => _rtxM_DESCSHORT = value; }
        public string RTXM_COMMENT { get => _rtxM_COMMENT; set => _rtxM_COMMENT = value; }
        public string RTXM_STATUS { get => _rtxM_STATUS; set => _rtxM_STATUS = value; }
        public DateTime RTXM_REGDATE { get => _rtxM_REGDATE; set => _rtxM_REGDATE = value; }
        public string RTXM_REGUSER { get => _rtxM_REGUSER; set => _rtxM_REGUSER = value; }
        /// <summary>
        /// Set only by Build, from the same database row as the master properties.
        /// </summary>
        public RechargeTaxesDt RechargeTaxesDt { get => _rechargeTaxesDt; set => _rechargeTaxesDt = value; }

        #endregion

        #region "Construtores"

        /// <summary>
        /// Looks up the rate using pOrder.ProviderID and pOrder.Date. If nothing matches, the
        /// object keeps its default property values.
        /// </summary>
        public RechargeTaxesMt(Order pOrder)
        {
            this.Build(pOrder);
        }

        /// <summary>
        /// The id is sent to the query as a string parameter. GetTaxByType uses this path with ids
        /// read from SystemParameters.
        /// </summary>
        public RechargeTaxesMt(string pRTXM_ID)
        {
            this.Build(pRTXM_ID);
        }

        #endregion

        #region "Básicos de build e criação"

        /// <summary>
        /// Binds the order's provider id and date to the QUERYRECHARGETAXES_ISS placeholders, then
        /// fills the object from the row that ReturnDataRow gives back. When that row is null, no
        /// property is touched.
        /// </summary>
        protected void Build(Order pOrder)
        {
            // Conversion errors, such as an empty string from a null column passed to
            // Convert.ToDecimal or Convert.ToDateTime, are caught below along with any database
            // error.
            try
            {
                // inicializa a classe de objetos de acesso ao banco
                CYREVIA.Framework.DataBase.SelectCommand cress = new CYREVIA.Framework.DataBase.SelectCommand(QUERYRECHARGETAXES_ISS);

                // PRV_ID
                cress.Fields.Add("PRV_ID", pOrder.ProviderID);

                // RTXD_STARTDATE
                cress.Fields.Add("RTXD_STARTDATE", pOrder.Date);

                // select command
                this.Row = cress.ReturnDataRow(Mercury.Library.DataBase.Instance.CreateDatabase());

                // se encontrou alguma coisa
                if (this.Row != null)
                {
                    // Every column is read through ToString, so a null text column becomes an
                    // empty string rather than null.
                    this.RTXM_COMMENT = this.Row["RTXM_COMMENT"].ToString();
                    this.RTXM_DESCLONG = this.Row["RTXM_DESCLONG"].ToString();
                    this.RTXM_DESCSHORT = this.Row["RTXM_DESCSHORT"].ToString();
                    // The id goes through Convert.ToInt32. A value with a fractional part or
                    // outside the int range throws, and the catch below wraps that error.
                    this.RTXM_ID = Convert.ToInt32(this.Row["RTXM_ID"].ToString());
                    // Dates pass through text and back with Convert.ToDateTime, which parses using
                    // the current culture.
                    this.RTXM_REGDATE = Convert.ToDateTime(this.Row["RTXM_REGDATE"].ToString());
                    this.RTXM_REGUSER = this.Row["RTXM_REGUSER"].ToString();
                    this.RTXM_STATUS = this.Row["RTXM_STATUS"].ToString();
                    this.RTXM_TYPE = Convert.ToInt32(this.Row["RTXM_TYPE"].ToString());
                    // The detail is built from the same row, so it always belongs to the master
                    // just loaded. RTXD_PERCENTAGE and RTXD_CONDITION must be non-empty numeric
                    // text, otherwise the conversion throws.
                    this.RechargeTaxesDt = new RechargeTaxesDt(Convert.ToDecimal(this.Row["RTXM_ID"].ToString())
                                                                , Convert.ToDecimal(this.Row["RTXD_ID"].ToString())
                                                                , Convert.ToDateTime(this.Row["RTXD_STARTDATE"].ToString())
                                                                , Convert.ToDecimal(this.Row["RTXD_PERCENTAGE"].ToString())
                                                                , Convert.ToDecimal(this.Row["RTXD_CONDITION"].ToString())
                                                                , this.Row["RTXD_STATUS"].ToString()
                                                                , Convert.ToDateTime(this.Row["RTXD_REGDATE"].ToString())
                                                                , this.Row["RTXD_REGUSER"].ToString());
                }
            }
            catch (Exception anException)
            {
                // The original error is kept as the inner exception.
                throw new Exception("Erro ao construir a taxa de desconto.", anException);
            }
            finally
            {
                // Runs on success and on failure, so Row is always null once Build returns or
                // throws.
                this.Row = null;
            }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="pRTXM_ID">Identificador único</param>
        protected void Build(string pRTXM_ID)
        {
            // Works like the order-based overload, but binds only RTXM_ID and uses
            // QUERYRECHARGETAXES_BY_RTXM_ID. No status or date filter is applied here.
            try
            {
                // inicializa a classe de objetos de acesso ao banco
                CYREVIA.Framework.DataBase.SelectCommand command = new CYREVIA.Framework.DataBase.SelectCommand(QUERYRECHARGETAXES_BY_RTXM_ID);

                // RTXM ID
                command.Fields.Add("RTXM_ID", pRTXM_ID);

                // select command
                this.Row = command.ReturnDataRow(Mercury.Library.DataBase.Instance.CreateDatabase());

                // se encontrou alguma coisa
                if (this.Row != null)
                {
                    this.RTXM_COMMENT = this.Row["RTXM_COMMENT"].ToString();
                    this.RTXM_DESCLONG = this.Row["RTXM_DESCLONG"].ToString();
                    this.RTXM_DESCSHORT = this.Row["RTXM_DESCSHORT"].ToString();
                    // Same int conversion as the order path: a master id that is not a whole
                    // number in int range makes Build throw.
                    this.RTXM_ID = Convert.ToInt32(this.Row["RTXM_ID"].ToString());
                    this.RTXM_REGDATE = Convert.ToDateTime(this.Row["RTXM_REGDATE"].ToString());
                    this.RTXM_REGUSER = this.Row["RTXM_REGUSER"].ToString();
                    this.RTXM_STATUS = this.Row["RTXM_STATUS"].ToString();
                    this.RTXM_TYPE = Convert.ToInt32(this.Row["RTXM_TYPE"].ToString());
                    // The detail comes from whichever row ReturnDataRow returns for this id. That
                    // row may be inactive or have a future start date if no better row exists.
                    this.RechargeTaxesDt = new RechargeTaxesDt(Convert.ToDecimal(this.Row["RTXM_ID"].ToString()),
                                                                Convert.ToDecimal(this.Row["RTXD_ID"].ToString()),
                                                                Convert.ToDateTime(this.Row["RTXD_STARTDATE"].ToString()),
                                                                Convert.ToDecimal(this.Row["RTXD_PERCENTAGE"].ToString()),
                                                                Convert.ToDecimal(this.Row["RTXD_CONDITION"].ToString()),
                                                                this.Row["RTXD_STATUS"].ToString(),
                                                                Convert.ToDateTime(this.Row["RTXD_REGDATE"].ToString()),
                                                                this.Row["RTXD_REGUSER"].ToString());
                }
            }
            catch (Exception anException)
            {
                // Wraps any query or conversion failure, keeping it as the inner exception.
                throw new Exception("Erro ao construir a taxa de desconto.", anException);
            }
            finally
            {
                // Clears Row on every exit path, as in the order-based overload.
                this.Row = null;
            }
        }

        #endregion

        #region "Métodos de negócios do objeto"

        /// <summary>
        /// Gets the value of the tax from the database
        /// </summary>
        /// <param name="pType">Type of tax</param>
        /// <returns></returns>
        public static RechargeTaxesMt GetTaxByType(Class.General.Enums.RechargeTaxes pType)
        {
            // Stays null unless a mapped, non-"0" id is found.
            RechargeTaxesMt retorno = null;
            string id_rt = string.Empty;

            try
            {
                // Each supported tax type reads its master id from a SystemParameters member. Any
                // other enum value falls to the default case.
                switch (pType)
                {
                    case General.Enums.RechargeTaxes.ISSVALUE: id_rt = SystemParameters.ORDERISSTAXVALUE; break;
                    case General.Enums.RechargeTaxes.PISVALUE: id_rt = SystemParameters.ORDERPISTAXVALUE; break;
                    case General.Enums.RechargeTaxes.IRVALUE: id_rt = SystemParameters.ORDERIRTAXVALUE; break;
                    case General.Enums.RechargeTaxes.RETISSVALUE: id_rt = SystemParameters.ORDERRETENTIONISSTAXVALUE; break;
                    case General.Enums.RechargeTaxes.INSSVALUE: id_rt = SystemParameters.ORDERINSSTAXVALUE; break;
                    case General.Enums.RechargeTaxes.COFINSVALUE: id_rt = SystemParameters.ORDERCOFINSTAXVALUE; break;
                    case General.Enums.RechargeTaxes.ALQISSVALUE: id_rt = SystemParameters.ORDERALIQUOTAISSTAXVALUE; break;
                    case General.Enums.RechargeTaxes.CSLLVALUE: id_rt = SystemParameters.ORDERCSLLTAXVALUE; break;
                    case General.Enums.RechargeTaxes.DISCOUNTINCVALUE: id_rt = SystemParameters.ORDERDISCOUNTINCTAXVALUE; break;
                    // "0" marks an unmapped type, and the check below skips the lookup for it.
                    default: id_rt = '0'.ToString(); break;
                }

                // A parameter whose value is "0" is skipped the same way as an unmapped type. Any
                // other id creates an object, even when the database has no matching row.
                if (id_rt != "0")
                    retorno = new RechargeTaxesMt(id_rt);
            }
            catch (Exception)
            {
                // Replaces any failure from reading the parameter or building the object with this
                // message alone.
                throw new Exception("Não foi possível recuperar o valor da taxa.");
            }

            // Returns null for an unmapped type or an id of "0". If the id matches no row, it
            // returns an object with default properties and a null RechargeTaxesDt.
            return retorno;
        }

        #endregion
    }
}

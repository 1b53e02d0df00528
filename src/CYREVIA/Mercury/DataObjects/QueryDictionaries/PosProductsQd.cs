/*
 * Gathers SQL texts for POS_PRODUCTS and its group tables. They cover general and active listings,
 * drop-down sources for two SQL dialects, products tied to a card action, lookup by code, an
 * existence count for updates and an unfiltered delete. Most SELECTs end in a WHERE clause so that
 * conditions can be appended with AND; the two group listings have no WHERE at all. Texts with a
 * >> token must have it replaced by a value before they run.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosProductsQd
    {
        /// <summary>
        /// Listado de todos los productos posibles con un filtro por los parametros que le pase
        /// </summary>
        public static string qPosProducts
        {
            // Returns seven product columns for products in any status. WHERE 1 = 1 matches every
            // row until AND conditions are added.
            get { return @"
                        SELECT
                            PP_CODE,
                            PP_LONGDESC,
                            PP_PRICE,
                            PP_STATUS,
                            PP_REGDATE,
                            PP_REGUSER,
                            PP_SHORTDESC
                        FROM
                            POS_PRODUCTS PP
                        WHERE
                            1 = 1
                        "; 
            }
        }
        
        /// <summary>
        /// COMBO PARA GESTION IDENTIF. Lista de productos disponibles para mostrar en pagina Gestion Identificadores
        /// </summary>
        public static string qPosProductsComboOracle
        {
            get
            {
                // Builds PPCodeDesc with the Oracle || operator, so code P1 with short description
                // Bono gives 'P1 - Bono'. Oracle treats a NULL PP_SHORTDESC as empty text, which
                // gives 'P1 - '.
                return @"
                        SELECT
                            PP_CODE,
                            PP_LONGDESC,
                            PP_PRICE,
                            PP_STATUS,
                            PP_REGDATE,
                            PP_REGUSER,
                            PP_SHORTDESC,
                            (PP_CODE || ' - ' || PP_SHORTDESC) AS PPCodeDesc
                        FROM
                            POS_PRODUCTS PP
                        WHERE
                            1 = 1
                        ";
            }
        }


        public static string qPosProductsComboSql
        {
            get
            {
                // Builds the same PPCodeDesc with + for SQL Server. Under the default NULL
                // handling, a NULL PP_SHORTDESC makes the whole value NULL rather than 'P1 - '.
                // The + operator only joins strings when both sides are character types.
                return @"
                        SELECT
                            PP_CODE,
                            PP_LONGDESC,
                            PP_PRICE,
                            PP_STATUS,
                            PP_REGDATE,
                            PP_REGUSER,
                            PP_SHORTDESC,
                            (PP_CODE + ' - ' + PP_SHORTDESC) AS PPCodeDesc
                        FROM
                            POS_PRODUCTS PP
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Lista de productos ASOCIADOS A UNA ACCION (es POS_PRODUCTSXCARDACTIONS)
        /// </summary>
        public static string qPosProductsXCARDACTIONS
        {
            get
            {
                // The inner join keeps only products that have a POS_PRODUCTSXCARDACTIONS row for
                // the card action supplied in place of the CA_CODE token. A product linked twice
                // to that action appears twice.
                return @"
                         SELECT
                              PP.PP_CODE,
                              PP.PP_LONGDESC,
                              PP.PP_PRICE,
                              PP.PP_STATUS,
                              PP.PP_REGDATE,
                              PP.PP_REGUSER,
                              PP.PP_SHORTDESC
                          FROM
                              POS_PRODUCTS PP
                    INNER JOIN
                              POS_PRODUCTSXCARDACTIONS PPC ON
                                                       PP.PP_CODE = PPC.PP_CODE
                        WHERE
                            PPC.CA_CODE = >> CA_CODE
                        ";
            }
        }


        /// <summary>
        /// Obtiene la lista de productos informada para el filtrado
        /// </summary>
        public static string qListById
        {
            get
            {
                // Only statuses 'T' and 'A' pass, so a product in any other status reads as not
                // found. PP_SHORTDESC is not among the returned columns.
                return @"
                        SELECT
                            PP_CODE,
                            PP_LONGDESC,
                            PP_PRICE,
                            PP_STATUS,
                            PP_REGDATE,
                            PP_REGUSER
                        FROM
                            POS_PRODUCTS PP
                        WHERE
                                PP_CODE      = >>PP_CODE
                            AND PP_STATUS IN ('T','A')
                        ";
            }
        }
        /// <summary>
        /// Comprueba si existe un producto independientemente de si esta activo.
        /// </summary>
        public static string qPosProductsCheckExistsForUpdate
        {
            get
            {
                // Counts products whose code differs from the supplied one, whatever their status.
                // With P1, P2 and P3 stored and P2 supplied, the result is 2 before appended
                // conditions narrow it.
                return @"
                        SELECT 
							COUNT(PP_CODE)	                            
						FROM 
							POS_PRODUCTS
						WHERE								
	                        1 = 1
	                        AND PP_CODE <> >>PP_CODE           
						";
            }
        }

        /// <summary>
        /// Listado de todos los productos posibles sin ningún filtro
        /// </summary>
        public static string qPosProductsWithoutFilter
        {
            get
            {
                // Returns the wider column set, including group codes, quantities and flags.
                // TO_CHAR is an Oracle function, so this text targets Oracle and hands PP_PRICE
                // back as text rather than a number.
                return @"
                                                
                        SELECT PP_CODE,
                               PVC_CODE,
                               PPG_CODE,
                               PMG_CODE,
                               PP_SHORTDESC,
                               PP_LONGDESC,
                               PP_OPENPRESET,
                               TO_CHAR(PP_PRICE) AS PP_PRICE,
                               PP_DISCOUNT,
                               PP_MINSELLQTY,
                               PP_MAXSELLQTY,
                               PP_MINSTOCKQTY, 
                               PP_MAXSTOCKQTY,
                               PP_CURRSTOCKQTY,
                               PP_CERTIFICATE,
                               PP_STATUS,
                               PP_REGUSER,
                               PP_REGDATE,
                               PP_CANCEL,
                               PP_RECHARGEMULT,
                               PP_VISIBLE,
                               PP_MINVALUERECEIPT
                          FROM
                               POS_PRODUCTS PP
                        WHERE
                            1 = 1
                        ";
            }
        }
        /// <summary>
        /// Listado de todos los grupos de productos posibles sin ningún filtro
        /// </summary>
        public static string qGroupList
        {
            get
            {
                // There is no WHERE clause, so appended text cannot begin with AND. As written,
                // every group row is returned whatever its status.
                return @"
                        SELECT
                            PPG_CODE,
                            PPG_SHORTDESC,
                            PPG_LONGDESC,
                            PPG_STATUS,
                            PPG_REGDATE,
                            PPG_REGUSER
                        FROM
                            POS_PRODUCTSGROUP PPG
                        ";
            }
        }
        /// <summary>
        /// Listado de todos los maingroup de productos posibles sin ningún filtro
        /// </summary>
        public static string qMainGroupList
        {
            get
            {
                // Like qGroupList, this lists every main group and has no WHERE clause.
                return @"
                        SELECT
                            PMG_CODE,
                            PMG_SHORTDESC,
                            PMG_LONGDESC,
                            PMG_STATUS,
                            PMG_REGDATE,
                            PMG_REGUSER
                        FROM
                            POS_MAINGROUPS PMG
                        ";
            }
        }
        /// <summary>
        /// Borrado de todos los productos sin ningún filtro
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                // Removes every product row unless an AND condition is appended.
                return @"
                        DELETE FROM 
                            POS_PRODUCTS
                        WHERE
                            1 = 1
						";
            }
        }

        /// <summary>
        /// Devuelve una lista de productos ACTIVOS
        /// </summary>
        public static string qPosProductsActive
        {
            get {
                // Unlike qPosProducts, this starts from PP_STATUS = 'A', so appended AND
                // conditions narrow the active set further.
                return @"
                        SELECT
                            PP_CODE,
                            PP_LONGDESC,
                            PP_PRICE,
                            PP_STATUS,
                            PP_REGDATE,
                            PP_REGUSER,
                            PP_SHORTDESC
                        FROM
                            POS_PRODUCTS PP
                        WHERE
                            PP_STATUS = 'A'
                        ";
            }
        }
    }
}

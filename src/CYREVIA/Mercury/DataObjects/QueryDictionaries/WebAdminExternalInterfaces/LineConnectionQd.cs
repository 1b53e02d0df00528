/*
 * Gathers the SQL behind line connection listings. Connections link an origin line section to a
 * destination section with a time, price and timeout fare. Five queries walk provider,
 * provider-line link, line, line detail and line section, then attach LINECONNECTION on the origin
 * or destination side. All but qLine end in WHERE 1 = 1 so filters can be appended. The
 * >>LCO_LDIDORIG and >>LCO_STATIONIDORIG markers are not SQL and must be replaced before
 * qLineConnectionDestList runs.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class LineConnectionQd
    {
        /// <summary>
        /// Returns a row for every line section of every provider, whether or not a connection
        /// exists. Connection columns are filled only for an active connection that ends at that
        /// section and provider and starts at the line and station given by the two markers;
        /// otherwise they are NULL. The markers sit in the ON clause rather than in WHERE, which
        /// keeps unmatched sections in the result. ENTITY joins on the provider, so a provider with
        /// two entity rows doubles each section.
        /// </summary>
        public static string qLineConnectionDestList
        {
            get
            {
                return @"
                        SELECT
                            TP.TP_ID, TP.TP_DESC, LD.LD_DESC, LS.LS_DESC, LS.LD_ID, LS.LS_ID, LCO.LCO_TIME, LCO.LCO_PRICE, LCO.LCO_TIMEOUTFARE, LCO.LCO_ID,
                            LCO.LCO_PRVIDDEST, LCO.LCO_LDIDDEST, LCO.LCO_ENTITYDEST, LCO.LCO_STATIONIDDEST,
                            EN.EN_ENTID, TP.PRV_ID
                        FROM
                            TRANSPORTPROVIDERS TP INNER JOIN TRANSPORTPROVIDERSXLINEMT TPLM ON TPLM.TP_ID = TP.TP_ID
                            INNER JOIN LINEMT LM ON LM.LM_ID = TPLM.LM_ID
                            INNER JOIN LINEDETAILS LD ON LD.LM_ID = LM.LM_ID
                            INNER JOIN LINESECTIONS LS ON LS.LD_ID = LD.LD_ID
                            LEFT OUTER JOIN LINECONNECTION LCO ON LS.LD_ID = LCO.LCO_LDIDDEST AND LS.LS_ID = LCO.LCO_STATIONIDDEST AND TP.PRV_ID = LCO.LCO_PRVIDDEST AND LCO.LCO_STATUS = 'A' AND LCO.LCO_LDIDORIG = >>LCO_LDIDORIG AND LCO.LCO_STATIONIDORIG = >>LCO_STATIONIDORIG
                            LEFT OUTER JOIN ENTITY EN ON TP.PRV_ID = EN.PRV_ID
                        WHERE
                            1 = 1
						";
            }
        }

        /// <summary>
        /// Mirrors qLineConnectionDestList from the origin side, matching connections that leave
        /// each section for the provider's PRV_ID. There is no status or marker condition. A
        /// section with three outgoing connections yields three rows, and one with none yields a
        /// single row of NULL connection columns. ENTITY joins on the connection's destination
        /// entity here, not on the provider.
        /// </summary>
        public static string qLineConnectionOrigList
        {
            get
            {
                return @"
                        SELECT
                            TP.TP_ID, TP.TP_DESC, LD.LD_DESC, LS.LS_DESC, LS.LD_ID, LS.LS_ID, LCO.LCO_TIME, LCO.LCO_PRICE, LCO.LCO_TIMEOUTFARE, LCO.LCO_ID,
                            LCO.LCO_PRVIDDEST, LCO.LCO_LDIDDEST, LCO.LCO_ENTITYDEST, LCO.LCO_STATIONIDDEST,
                            EN.EN_ENTID, TP.PRV_ID
                        FROM
                            TRANSPORTPROVIDERS TP INNER JOIN TRANSPORTPROVIDERSXLINEMT TPLM ON TPLM.TP_ID = TP.TP_ID
                            INNER JOIN LINEMT LM ON LM.LM_ID = TPLM.LM_ID
                            INNER JOIN LINEDETAILS LD ON LD.LM_ID = LM.LM_ID
                            INNER JOIN LINESECTIONS LS ON LS.LD_ID = LD.LD_ID
                            LEFT OUTER JOIN LINECONNECTION LCO ON LS.LD_ID = LCO.LCO_LDIDORIG AND LS.LS_ID = LCO.LCO_STATIONIDORIG AND TP.PRV_ID = LCO.LCO_PRVIDORIG
                            LEFT OUTER JOIN ENTITY EN ON LCO.LCO_ENTITYDEST = EN.EN_ENTID
                        WHERE
                            1 = 1
						";
            }
        }

        /// <summary>
        /// Reads connection rows alone, with no joins or status filter; appended conditions after
        /// WHERE 1 = 1 narrow it.
        /// </summary>
        public static string qLineConnectionList
        {
            get
            {
                return @"
                        SELECT
                            LCO.LCO_TIME, LCO.LCO_PRICE, LCO.LCO_TIMEOUTFARE, LCO.LCO_ID,
                            LCO.LCO_PRVIDDEST, LCO.LCO_LDIDDEST, LCO.LCO_ENTITYDEST, LCO.LCO_STATIONIDDEST
                        FROM
                            LINECONNECTION LCO 
                        WHERE
                            1 = 1
						";
            }
        }



        /// <summary>
        /// Lists each origin section that has a connection leaving it. The inner join would repeat
        /// a section once per connection or per linked provider, and DISTINCT reduces that to one
        /// row per section.
        /// </summary>
        public static string qLineConnectionOrigFareList
        {
            get
            {
                return @"SELECT DISTINCT 
                             LS.LS_DESC, LS.LS_ID, LS.LD_ID
                         FROM
                             TRANSPORTPROVIDERS TP INNER JOIN TRANSPORTPROVIDERSXLINEMT TPLM ON TPLM.TP_ID = TP.TP_ID
                             INNER JOIN LINEMT LM ON LM.LM_ID = TPLM.LM_ID
                             INNER JOIN LINEDETAILS LD ON LD.LM_ID = LM.LM_ID
                             INNER JOIN LINESECTIONS LS ON LS.LD_ID = LD.LD_ID
                             INNER JOIN LINECONNECTION LCO ON LCO.LCO_LDIDORIG = LS.LD_ID
                                                          AND LCO.LCO_STATIONIDORIG = LS.LS_ID
                         WHERE
                             1 = 1";
            }
        }

        /// <summary>
        /// Destination-side counterpart of qLineConnectionOrigFareList, matching connections by
        /// LCO_LDIDDEST and LCO_STATIONIDDEST.
        /// </summary>
        public static string qLineConnectionDestFareList
        {
            get
            {
                return @"SELECT DISTINCT 
                             LS.LS_DESC, LS.LS_ID, LS.LD_ID
                         FROM
                             TRANSPORTPROVIDERS TP INNER JOIN TRANSPORTPROVIDERSXLINEMT TPLM ON TPLM.TP_ID = TP.TP_ID
                             INNER JOIN LINEMT LM ON LM.LM_ID = TPLM.LM_ID
                             INNER JOIN LINEDETAILS LD ON LD.LM_ID = LM.LM_ID
                             INNER JOIN LINESECTIONS LS ON LS.LD_ID = LD.LD_ID
                             INNER JOIN LINECONNECTION LCO ON LCO.LCO_LDIDDEST = LS.LD_ID
                                                          AND LCO.LCO_STATIONIDDEST = LS.LS_ID
                         WHERE
                             1 = 1";
            }
        }

        /// <summary>
        /// Produces one row per connection, with the origin section, the price and the destination
        /// section. A second LINESECTIONS alias resolves the destination through LCO_STATIONIDDEST
        /// and LCO_LDIDDEST. Only the origin section has to lie on the provider's line. The _ORIG
        /// and _DEST column aliases are needed because both section aliases expose LS_DESC, LS_ID
        /// and LD_ID.
        /// </summary>
        public static string qLineConnectionFareList
        {
            get
            {
                return @"SELECT
                             LS_ORIG.LS_DESC LS_DESC_ORIG, LS_ORIG.LS_ID LS_ID_ORIG, LS_ORIG.LD_ID LD_ID_ORIG, LCO.LCO_PRICE, LS_DEST.LS_DESC LS_DESC_DEST, LS_DEST.LS_ID LS_ID_DEST, LS_DEST.LD_ID LD_ID_DEST
                         FROM
                             TRANSPORTPROVIDERS TP_ORIG INNER JOIN TRANSPORTPROVIDERSXLINEMT TPLM ON TPLM.TP_ID = TP_ORIG.TP_ID
                             INNER JOIN TRANSPORTPROVIDERS TP_DEST ON TPLM.TP_ID = TP_DEST.TP_ID
                             INNER JOIN LINEMT LM ON LM.LM_ID = TPLM.LM_ID
                             INNER JOIN LINEDETAILS LD ON LD.LM_ID = LM.LM_ID
                             INNER JOIN LINESECTIONS LS_ORIG ON LS_ORIG.LD_ID = LD.LD_ID
                             INNER JOIN LINECONNECTION LCO ON LCO.LCO_STATIONIDORIG = LS_ORIG.LS_ID
                                                          AND LCO.LCO_LDIDORIG = LS_ORIG.LD_ID
                             INNER JOIN LINESECTIONS LS_DEST ON LS_DEST.LS_ID = LCO.LCO_STATIONIDDEST
                                                            AND LS_DEST.LD_ID = LCO.LCO_LDIDDEST
                         WHERE
                             1 = 1";
            }
        }

        /// <summary>
        /// Returns active lines with id and description, sorted by description; unlike the other
        /// queries in this class it has no trailing always-true filter.
        /// </summary>
        public static string qLine
        {
            get
            {
                return @"SELECT LM_ID                 , 
                                LM_DESC
                           FROM LINEMT
                          WHERE LM_STATUS = 'A'
                          ORDER BY LM_DESC ASC       ";
            }
        }
    }
}

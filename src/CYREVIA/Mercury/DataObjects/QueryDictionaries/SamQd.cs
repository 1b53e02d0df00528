/*
 * Builds SQL texts over the sam table. Each returns the same twelve columns for SAMs whose
 * sam_status equals RegStatus.Active. Two of them split the active SAMs by whether an active row
 * in samxtransportproviders refers to them, matching on sam_snr, stp_id and iss_id together. The
 * split is exact, so each active SAM lands in exactly one of those two lists.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public class SamQd
    {
        /// <summary>
        /// Listado de todos los Sams activos
        /// </summary>
        public static string qActiveList
        {
            // RegStatus.Active is spliced between single quotes, so its text becomes a SQL string
            // literal inside the query.
            get { return @"
                      select  
                            iss_id,
                            stp_id,
                            sam_snr,
                            sam_intsnr,
                            sam_intsnr_orig,
                            sam_emissiondate,
                            sam_status,
                            sam_regdate,
                            sam_reguser,
                            sag_id,
                            sam_osversion,
                            sam_osrelease
                       from sam    
                      where sam_status = '" + RegStatus.Active + @"' ";
            }
        }

        /// <summary>
        /// Lista para la pagina transportes con SAMs (Transport Medium)
        /// </summary>
        public static string qActiveAvailableList
        {
            get
            {
                // A SAM appears here when no link row with all three key columns equal has an
                // active samtp_status. Links in other statuses do not count, so a SAM whose only
                // link is inactive is listed as available.
                return @"
                    select
                        iss_id,
                        stp_id,
                        sam_snr,
                        sam_intsnr,
                        sam_intsnr_orig,
                        sam_emissiondate,
                        sam_status,
                        sam_regdate,
                        sam_reguser,
                        sag_id,
                        sam_osversion,
                        sam_osrelease
                    from sam
                    where sam_status = '" + RegStatus.Active + @"'
                    and not exists
                    (
                        select tp_id 
                        from samxtransportproviders
                        where 
                            sam.sam_snr = samxtransportproviders.sam_snr 
                            and sam.stp_id = samxtransportproviders.stp_id
                            and sam.iss_id = samxtransportproviders.iss_id
                            and samxtransportproviders.samtp_status = '" + RegStatus.Active + @"'
                    )
                        ";
            }
        }

        public static string qActiveUnavailableList
        {
            get
            {
                // This is the exact complement of qActiveAvailableList within the active SAMs: one
                // matching active link is enough. A SAM with several active links still appears
                // once, because EXISTS does not multiply rows.
                return @"
                      select  
                            iss_id,
                            stp_id,
                            sam_snr,
                            sam_intsnr,
                            sam_intsnr_orig,
                            sam_emissiondate,
                            sam_status,
                            sam_regdate,
                            sam_reguser,
                            sag_id,
                            sam_osversion,
                            sam_osrelease
                       from sam
                    where sam_status = '" + RegStatus.Active + @"'
                    and exists
                    (
                        select tp_id 
                        from samxtransportproviders
                        where 
                            sam.sam_snr = samxtransportproviders.sam_snr 
                            and sam.stp_id = samxtransportproviders.stp_id
                            and sam.iss_id = samxtransportproviders.iss_id
                            and samxtransportproviders.samtp_status = '" + RegStatus.Active + @"'
                    )
                        ";
            }
        }
    }
}

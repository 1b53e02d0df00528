/*
 * Stores and reads CARDPROTOCOL rows, which tie a card (ISS_ID, CD_ID, CRD_SNR) to a transport
 * provider store (TPS_ID) and an external number (CPR_EXTNBR). AddProtocol takes the next CPR_ID
 * from Max.NextValue and inserts a row with status "B", either on a newly created database or
 * inside a transaction the caller passes in. The read methods put a user or card key into a
 * SelectCommand built from one of the SQL constants below and return the resulting DataTable. Two
 * of them also read USERSXTRANSPPROVSTORE and merge those rows into the CARDPROTOCOL result.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using System.Data.OracleClient;
using CYREVIA.TranGate;

namespace CYREVIA.Mercury.Library.Class
{
    public class CardProtocol
    {
        /// <summary>
        /// Only the AddProtocol overload without a transaction takes this lock, so calls through
        /// the transactional overload are not ordered against it.
        /// </summary>
        private static readonly object nextIdLock = new object();

        /// <summary>
        /// The &gt;&gt;USR_ID marker pairs with the field named USR_ID that ReturnDataFromUser
        /// adds; rows come back only for cards linked to that user in CARDSXUSERS.
        /// </summary>
        private const string QUERYDATAFROMUSER = @"SELECT CPR_ID, CPR_EXTNBR, A.ISS_ID, A.CD_ID, A.CRD_SNR, CPR_REGDATE, CPR_STATUS  FROM CARDPROTOCOL A
JOIN CARDSXUSERS B ON A.ISS_ID = B.ISS_ID
AND A.CD_ID = B.CD_ID
AND A.CRD_SNR = B.CRD_SNR
WHERE USR_ID = >>USR_ID";

        /// <summary>
        /// The left join keeps provider rows that have no USERSXTRANSPPROVSTORE match, with
        /// C.USR_ID null. The GROUP BY folds the repeats that the two joins can produce into one
        /// row per distinct column set.
        /// </summary>
        private const string QUERYTPSFROMUSER = @"SELECT A.ISS_ID, A.CD_ID, A.CRD_SNR, A.TPS_ID, B.TPS_DESC, B.TPS_ADDRESS, C.USR_ID,cpr_extnbr FROM CARDPROTOCOL A
JOIN TRANSPPROVIDERSTORE B ON A.TPS_ID =B.TPS_ID
join Cardsxusers cdx on cdx.iss_id = a.iss_id and cdx.cd_id = a.cd_id and cdx.crd_snr = a.crd_snr
left JOIN USERSXTRANSPPROVSTORE C ON A.TPS_ID = C.TPS_ID AND A.ISS_ID = C.ISS_ID AND A.CD_ID = C.CD_ID AND A.CRD_SNR = C.CRD_SNR
WHERE Cdx.USR_ID = >>USR_ID  group by A.ISS_ID, A.CD_ID, A.CRD_SNR, A.TPS_ID, B.TPS_DESC, B.TPS_ADDRESS, C.USR_ID,cpr_extnbr";


        /// <summary>
        /// The first branch reads the card's provider stores through CARDPROTOCOL and turns a
        /// cpr_extnbr of 0 into null. The second adds the user's own provider links with a null
        /// cpr_extnbr. UNION drops rows that are identical across both branches, and the outer
        /// ORDER BY sorts everything by card key.
        /// </summary>
        private const string QUERYTPSFROMUSERATENDIMENTALL = @"SELECT *
  FROM ((SELECT A.ISS_ID,
                A.CD_ID,
                A.CRD_SNR,
                A.TPS_ID,
                B.TPS_DESC,
                B.TPS_ADDRESS,
                CU.USR_ID,
                case
                  when cpr_extnbr = 0 then
                   null
                  else
                   cpr_extnbr
                end cpr_extnbr
           FROM CARDPROTOCOL A
           JOIN TRANSPPROVIDERSTORE B ON A.TPS_ID = B.TPS_ID
           JOIN CARDSXUSERS cu on cu.iss_id = a.iss_id
                              and cu.cd_id = a.cd_id
                              and cu.crd_snr = a.crd_snr
          WHERE cu.USR_ID = >> USR_ID
          group by A.ISS_ID,
                   A.CD_ID,
                   A.CRD_SNR,
                   A.TPS_ID,
                   B.TPS_DESC,
                   B.TPS_ADDRESS,
                   CU.USR_ID,
                   cpr_extnbr) UNION
       
        (SELECT C.ISS_ID,
                C.CD_ID,
                C.CRD_SNR,
                C.TPS_ID,
                B.TPS_DESC,
                B.TPS_ADDRESS,
                C.USR_ID,
                null as cpr_extnbr
           FROM USERSXTRANSPPROVSTORE C
           left JOIN TRANSPPROVIDERSTORE B ON B.TPS_ID = C.TPS_ID
          WHERE C.USR_ID = >> USR_ID)) RESUMO
 order by ISS_ID, CD_ID, CRD_SNR";

        /// <summary>
        /// Same rows as the first branch of QUERYTPSFROMUSERATENDIMENTALL, sorted on their own.
        /// </summary>
        private const string QUERYTPSFROMUSERATENDIMENT = @"SELECT A.ISS_ID, A.CD_ID, A.CRD_SNR, A.TPS_ID, B.TPS_DESC, B.TPS_ADDRESS, CU.USR_ID,case when cpr_extnbr = 0 then null else cpr_extnbr end cpr_extnbr FROM CARDPROTOCOL A
JOIN TRANSPPROVIDERSTORE B ON A.TPS_ID =B.TPS_ID JOIN CARDSXUSERS cu on cu.iss_id = a.iss_id and cu.cd_id = a.cd_id and cu.crd_snr = a.crd_snr
WHERE cu.USR_ID = >>USR_ID group by A.ISS_ID, A.CD_ID, A.CRD_SNR, A.TPS_ID, B.TPS_DESC, B.TPS_ADDRESS, CU.USR_ID,cpr_extnbr order by A.ISS_ID,A.CD_ID,A.CRD_SNR";


        /// <summary>
        /// The null cpr_extnbr gives this query the same columns as QUERYTPSFROMUSERATENDIMENT, so
        /// the two results line up when merged. The left join leaves TPS_DESC and TPS_ADDRESS null
        /// when no provider store matches.
        /// </summary>
        private const string QUERYTPSFROMUSERATENDIMENTCOMUM = @"SELECT C.ISS_ID, C.CD_ID, C.CRD_SNR, C.TPS_ID, B.TPS_DESC, B.TPS_ADDRESS, C.USR_ID, null as cpr_extnbr FROM USERSXTRANSPPROVSTORE C 
left JOIN TRANSPPROVIDERSTORE B ON B.TPS_ID =C.TPS_ID 
WHERE C.USR_ID = >>USR_ID order by C.ISS_ID,C.CD_ID,C.CRD_SNR";


        /// <summary>
        /// Returns only TPS_DESC and cpr_extnbr, a smaller column set than
        /// QUERYTPSFROMCARDATENDIMENTCOMUM.
        /// </summary>
        private const string QUERYTPSFROMCARDATENDIMENT = @"SELECT B.TPS_DESC,cpr_extnbr FROM CARDPROTOCOL A
JOIN TRANSPPROVIDERSTORE B ON A.TPS_ID =B.TPS_ID
WHERE A.ISS_ID = >>ISS_ID AND A.CD_ID = >>CD_ID AND A.CRD_SNR = >>CRD_SNR order by A.ISS_ID,A.CD_ID,A.CRD_SNR";

        private const string QUERYTPSFROMCARDATENDIMENTCOMUM = @"SELECT C.ISS_ID, C.CD_ID, C.CRD_SNR, C.TPS_ID, B.TPS_DESC, B.TPS_ADDRESS, C.USR_ID  FROM USERSXTRANSPPROVSTORE C 
left JOIN TRANSPPROVIDERSTORE B ON B.TPS_ID =C.TPS_ID 
WHERE C.ISS_ID = >>ISS_ID AND C.CD_ID = >>CD_ID AND C.CRD_SNR = >>CRD_SNR order by C.ISS_ID,C.CD_ID,C.CRD_SNR";

        /// <summary>
        /// Inner joins to both provider tables, so a protocol row appears only if the same card and
        /// TPS_ID also have a USERSXTRANSPPROVSTORE row.
        /// </summary>
        private const string QUERYTPSFROMCARDATENDIMENTINFO = @"SELECT B.TPS_DESC FROM CARDPROTOCOL A
JOIN TRANSPPROVIDERSTORE B ON A.TPS_ID =B.TPS_ID
JOIN USERSXTRANSPPROVSTORE C ON A.TPS_ID = C.TPS_ID AND A.ISS_ID = C.ISS_ID AND A.CD_ID = C.CD_ID AND A.CRD_SNR = C.CRD_SNR
WHERE A.ISS_ID = >>ISS_ID AND A.CD_ID = >>CD_ID AND A.CRD_SNR = >>CRD_SNR order by A.ISS_ID,A.CD_ID,A.CRD_SNR";
        public static void AddProtocol(Card card, decimal TPS_ID, decimal CPR_EXTNBR, string CPR_REGUSER)
        {
            // The next CPR_ID is read before the insert, so the read and the insert are held under
            // one lock to keep concurrent calls in this process from getting the same value.
            lock (nextIdLock)
            {
            decimal nextid = CYREVIA.Mercury.Library.DataBase.Max.NextValue("CARDPROTOCOL", "CPR_ID");

            InsertCommand any = new InsertCommand("CARDPROTOCOL");

            any.Fields.Add("CPR_ID", nextid);
            any.Fields.Add("CPR_EXTNBR", CPR_EXTNBR);
            any.Fields.Add("ISS_ID", card.Issuer.ISS_ID);
            any.Fields.Add("CD_ID", card.Design.CD_ID);
            any.Fields.Add("CRD_SNR", card.CRD_SNR);
            // Stores the local clock time of the application server, not the database time.
            any.Fields.Add("CPR_REGDATE", DateTime.Now);
            any.Fields.Add("CPR_REGUSER", CPR_REGUSER);
            // Every new protocol row starts with status "B".
            any.Fields.Add("CPR_STATUS", "B");
            any.Fields.Add("TPS_ID", TPS_ID);
            

            // Runs on a database from Instance.CreateDatabase, so the insert is separate from any
            // transaction the caller may hold.
            any.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
        }

        /// <summary>
        /// Same insert as the overload above, but it runs in pTransaction, so it commits or rolls
        /// back with the caller's other work. It does not take nextIdLock.
        /// </summary>
        public static void AddProtocol(Card card, decimal TPS_ID, decimal CPR_EXTNBR, string CPR_REGUSER, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            decimal nextid = CYREVIA.Mercury.Library.DataBase.Max.NextValue("CARDPROTOCOL", "CPR_ID");

            InsertCommand any = new InsertCommand("CARDPROTOCOL");

            any.Fields.Add("CPR_ID", nextid);
            any.Fields.Add("CPR_EXTNBR", CPR_EXTNBR);
            any.Fields.Add("ISS_ID", card.Issuer.ISS_ID);
            any.Fields.Add("CD_ID", card.Design.CD_ID);
            any.Fields.Add("CRD_SNR", card.CRD_SNR);
            any.Fields.Add("CPR_REGDATE", DateTime.Now);
            any.Fields.Add("CPR_REGUSER", CPR_REGUSER);
            any.Fields.Add("CPR_STATUS", "B");
            any.Fields.Add("TPS_ID", TPS_ID);

            any.Execute(pTransaction);
        }
        
        public static DataTable ReturnDataFromUser(decimal USR_ID)
        {
            SelectCommand any = new SelectCommand(QUERYDATAFROMUSER);

            any.Fields.Add("USR_ID", USR_ID);

            return any.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }
        
        public static DataTable ReturnDataTPSFromUser(decimal USR_ID)
        {
            SelectCommand any = new SelectCommand(QUERYTPSFROMUSER);

            any.Fields.Add("USR_ID", USR_ID);

            return any.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Returns the sorted and de-duplicated UNION in a single round trip.
        /// ReturnDataTPSFromUserforAtendiment gets the same rows with two queries and a merge.
        /// </summary>
        public static DataTable ReturnDataTPSFromUserforAtendimentall(decimal pUSR_ID)
        {
            SelectCommand any = new SelectCommand(QUERYTPSFROMUSERATENDIMENTALL);

            any.Fields.Add("USR_ID", pUSR_ID);

            return any.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Runs QUERYTPSFROMUSERATENDIMENT, then QUERYTPSFROMUSERATENDIMENTCOMUM, each on its own
        /// database from CreateDatabase. It then merges the second result into the first.
        /// </summary>
        public static DataTable ReturnDataTPSFromUserforAtendiment(decimal pUSR_ID)
        {
            DataTable resultado = new DataTable();
            DataTable resultado1 = new DataTable();
            SelectCommand any = new SelectCommand(QUERYTPSFROMUSERATENDIMENT);

             any.Fields.Add("USR_ID", pUSR_ID);

            resultado = any.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            SelectCommand comuns = new SelectCommand(QUERYTPSFROMUSERATENDIMENTCOMUM);

            comuns.Fields.Add("USR_ID", pUSR_ID);

            resultado1 = comuns.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            // DataTable.Merge adds the provider-store rows to the protocol rows. Unlike the UNION
            // query, nothing re-sorts the combined rows by card key.
            resultado.Merge(resultado1);

            return resultado;
        }

        /// <summary>
        /// Merges a two-column protocol result with a store result that has different columns.
        /// Merge adds the missing columns by default, so each row has nulls in the columns its own
        /// query did not select.
        /// </summary>
        public static DataTable ReturnDataTPSFromCardforAtendiment(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
        {
            DataTable resultado = new DataTable();
            SelectCommand any = new SelectCommand(QUERYTPSFROMCARDATENDIMENT);

            any.Fields.Add("ISS_ID", pISS_ID);
            any.Fields.Add("CD_ID", pCD_ID);
            any.Fields.Add("CRD_SNR", pCRD_SNR);

            resultado = any.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            DataTable comuns = new DataTable();
            SelectCommand cmd = new SelectCommand(QUERYTPSFROMCARDATENDIMENTCOMUM);

            cmd.Fields.Add("ISS_ID", pISS_ID);
            cmd.Fields.Add("CD_ID", pCD_ID);
            cmd.Fields.Add("CRD_SNR", pCRD_SNR);

            comuns = cmd.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            // After this, TPS_DESC comes from both queries, while cpr_extnbr is filled only in the
            // rows from CARDPROTOCOL.
            resultado.Merge(comuns);

            return resultado;
            
        }

        /// <summary>
        /// Lists the TPS_DESC of provider stores that the card reaches both through CARDPROTOCOL
        /// and through USERSXTRANSPPROVSTORE.
        /// </summary>
        public static DataTable ReturnDataTPSFromCardforAtendimentInfo(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
        {
            DataTable resultado = new DataTable();
            SelectCommand any = new SelectCommand(QUERYTPSFROMCARDATENDIMENTINFO);

            any.Fields.Add("ISS_ID", pISS_ID);
            any.Fields.Add("CD_ID", pCD_ID);
            any.Fields.Add("CRD_SNR", pCRD_SNR);

            resultado = any.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            return resultado;

        }

    }



    /// <summary>
    /// Declares no members and, having no access modifier, is internal to its assembly.
    /// </summary>
    class CardSamM1
    {
        

    }
}

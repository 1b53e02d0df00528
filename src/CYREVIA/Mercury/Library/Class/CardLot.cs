/*
 * Represents a card linked to a user, with that link's job number, and loads lists of these links
 * from the database. The two static List overloads build the same join of CARDSXUSERS, CARDS and
 * USERS and differ only in the WHERE clause. One filters by job number and the other by the
 * three-part card key. Both pass the SQL pieces to the inherited List with typeof(CardLot) and
 * rethrow any failure wrapped in an Exception with a Portuguese message. The constructors only
 * copy values into properties.
 */
using System;
using System.Globalization;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que faz a criação de um lote de cartões.
    /// </summary>
    public sealed class CardLot : Base.Object
    {
        #region Atributos
        /// <summary>
        /// ISS_ID, CD_ID and CRD_SNR together form the card key, and the queries match CARDSXUSERS
        /// to CARDS on all three columns.
        /// </summary>
        private decimal _ISS_ID;
        private decimal _CD_ID;
        private decimal _CRD_SNR;
        private decimal _CRD_CHKDG;
        private string _USR_NAME;
        private decimal _USR_ID;
        /// <summary>
        /// Numero de autenticação para a confecção de cartões
        /// </summary>
        private string _CRDUSR_JOBNBR;
        #endregion Atributos

        #region Propriedades
        public decimal ISS_ID
        {
            set { _ISS_ID = value; }
            get { return _ISS_ID; }
        }
        public decimal CD_ID
        {
            set { _CD_ID = value; }
            get { return _CD_ID; }
        }
        public decimal CRD_SNR
        {
            set { _CRD_SNR = value; }
            get { return _CRD_SNR; }
        }
        public decimal CRD_CHKDG
        {
            set { _CRD_CHKDG = value; }
            get { return _CRD_CHKDG; }
        }
        public string USR_NAME
        {
            set { _USR_NAME = value; }
            get { return _USR_NAME; }
        }
        public decimal USR_ID
        {
            set { _USR_ID = value; }
            get { return _USR_ID; }
        }

        public string CRDUSR_JOBNBR { get => _CRDUSR_JOBNBR; set => _CRDUSR_JOBNBR = value; }
        #endregion Propriedades

        /// <summary>
        /// Takes the values in the order the queries select them: ISS_ID, CD_ID, CRD_SNR,
        /// CRD_CHKDG, USR_NAME, USR_ID. CRDUSR_JOBNBR stays null here, and neither query selects
        /// it.
        /// </summary>
        public CardLot(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pCRD_CHKDG, string pUSR_NAME, decimal pUSR_ID)
        {
            ISS_ID = pISS_ID;
            CD_ID = pCD_ID;
            CRD_SNR = pCRD_SNR;
            CRD_CHKDG = pCRD_CHKDG;
            USR_NAME = pUSR_NAME;
            USR_ID = pUSR_ID;
        }

        /// <summary>
        /// Same as the six-value constructor, but it also sets CRDUSR_JOBNBR.
        /// </summary>
        public CardLot(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pCRD_CHKDG, string pUSR_NAME, decimal pUSR_ID, string pCRDUSR_JOBNBR)
        {
            ISS_ID = pISS_ID;
            CD_ID = pCD_ID;
            CRD_SNR = pCRD_SNR;
            CRD_CHKDG = pCRD_CHKDG;
            USR_NAME = pUSR_NAME;
            USR_ID = pUSR_ID;
            CRDUSR_JOBNBR = pCRDUSR_JOBNBR;
        }


        /// <summary>
        /// Retorna os lotes que tem a ligação com cards para o número do campo CRDUSR_JOBNBR informado.
        /// </summary>
        /// <param name="pCRDUSR_JOBNBR"></param>
        /// <returns></returns>
        public static IObject[] List(string pCRDUSR_JOBNBR)
        {
            try
            {
                // The job number arrives as text and must parse as a decimal under invariant rules
                // with NumberStyles.Float. For example, "150" gives 150 and "1.5E2" also gives
                // 150, while "1,000" or null throws and is caught below. Rendering it again with
                // the invariant culture puts the parsed number, not the caller's text, into the
                // WHERE clause, with '.' as the decimal point.
                decimal jobNumber = decimal.Parse(pCRDUSR_JOBNBR, NumberStyles.Float, CultureInfo.InvariantCulture);
                // Each piece ends with a space, so read in order they form one statement.
                // CRD_CHKDG comes from CARDS, and the user name and id come from USERS.
                return List(typeof(CardLot), new object[] { @"SELECT CARDSXUSERS.ISS_ID, CARDSXUSERS.CD_ID,CARDSXUSERS.CRD_SNR, CARDS.CRD_CHKDG, USERS.USR_NAME, USERS.USR_ID ",
                                                                    "FROM CARDSXUSERS JOIN CARDS ",
                                                                    "ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID ",
                                                                    "AND CARDSXUSERS.CD_ID = CARDS.CD_ID ",
                                                                    "AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR ",
                                                                    "JOIN USERS ON  CARDSXUSERS.USR_ID = USERS.USR_ID ",
                                                                    @"WHERE CRDUSR_JOBNBR  = " + jobNumber.ToString(CultureInfo.InvariantCulture)});
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao retornar a lista de lotes a partir de um numero do campo CRDUSR_JOBNBR", e);
            }
        }
        

        /// <summary>
        /// Retorna os lotes de um cartão.
        /// </summary>
        /// <param name="pISS_ID"></param>
        /// <param name="pCD_ID"></param>
        /// <param name="pCRD_SNR"></param>
        /// <returns></returns>
        public static IObject[] List(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
        {
            try
            {
                // The WHERE clause uses all three key columns of CARDSXUSERS, so it returns every
                // user link of one card. The decimals are appended with their default ToString,
                // which follows the current culture; whole ids such as 12 print as 12 in any
                // culture.
                return List(typeof(CardLot), new object[] { @"SELECT CARDSXUSERS.ISS_ID, CARDSXUSERS.CD_ID,CARDSXUSERS.CRD_SNR, CARDS.CRD_CHKDG, USERS.USR_NAME, USERS.USR_ID ",
                                                                    "FROM CARDSXUSERS JOIN CARDS ",
                                                                    "ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID ",
                                                                    "AND CARDSXUSERS.CD_ID = CARDS.CD_ID ",
                                                                    "AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR ",
                                                                    "JOIN USERS ON  CARDSXUSERS.USR_ID = USERS.USR_ID ",
                                                                    @"WHERE CARDSXUSERS.ISS_ID = " + pISS_ID +
                                                                    " and CARDSXUSERS.CD_ID = " + pCD_ID +
                                                                    " and CARDSXUSERS.CRD_SNR = " + pCRD_SNR});
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao retornar a lista de lotes a partit de um numero de cartões", e);
            }
        }
    }
}

/*
 * Reads and sets the card-generation status stored on the active RECHARGEINFOSTAFFS rows of a
 * recharge identified by RI_ID. In code the status is the StatusGenerationCard enum, whose members
 * carry the stored character codes, and it is written as a one-character string. Updates can run
 * inside a caller's Transaction or in one the method opens and commits itself.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Interface;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class RechargeInfoStaffs : CYREVIA.Mercury.Library.Base.Object
    {
        #region Enumerators

        /// <summary>
        /// Each member's underlying value is a char code, 'T' for Waiting and 'A' for CardCreated,
        /// and that code is what gets stored.
        /// </summary>
        public enum StatusGenerationCard
        {
            Waiting = 'T',

            CardCreated = 'A'
        }

        #endregion

        #region Querys

        /// <summary>
        /// The LEFT JOIN keeps the RECHARGEINFO row even when it has no active staff row, so the
        /// status column is then null rather than the row missing.
        /// </summary>
        private const string gQuery_GetStatusGenerationCard = @"SELECT
                                                                    RECHARGEINFOSTAFFS.RISTF_STATUSGENERATIONCARD
                                                                FROM
                                                                    RECHARGEINFO
                                                                        LEFT JOIN RECHARGEINFOSTAFFS ON (RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS = 'A')
                                                                WHERE
                                                                    RECHARGEINFO.RI_ID = >>RI_ID";

        /// <summary>
        /// Lists every staff row of one RI_ID, active or not, with the highest RISTF_ID first.
        /// </summary>
        public const string gQuery_GetProviderGroups =
            @"SELECT
                                                            PRVGRP_SEQNBR,
                                                            RISTF_ID,
                                                            RI_ID
                                                          FROM
                                                            RECHARGEINFOSTAFFS
                                                          WHERE
                                                            RI_ID = >>RI_ID
                                                          ORDER BY
                                                            RISTF_ID DESC";

        #endregion

        #region public methods

        /// <summary>
        /// Opens its own transaction and commits after the update; on failure it rolls back and
        /// then rethrows the caught exception.
        /// </summary>
        public static void UpdateStatusGenerationCard(decimal pRiId, StatusGenerationCard pStatusGenerationCard, string pRegUser)
        {
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                UpdateStatusGenerationCard(lTransaction, pRiId, pStatusGenerationCard, pRegUser);
                lTransaction.Commit();
            }
            catch (Exception er)
            {
                if (lTransaction != null) lTransaction.Rollback();
                throw er;
            }
        }

        /// <summary>
        /// Runs on the caller's transaction and neither commits nor rolls back, which leaves both
        /// to the caller.
        /// </summary>
        public static void UpdateStatusGenerationCard(Transaction pTransaction, decimal pRiId, StatusGenerationCard pStatusGenerationCard, string pRegUser)
        {
            try
            {
                UpdateCommand lCmd = new UpdateCommand("RECHARGEINFOSTAFFS");

                // Convert.ToChar reads the enum's underlying value, so Waiting is stored as the
                // string "T" and CardCreated as "A".
                lCmd.Fields.Add("RISTF_STATUSGENERATIONCARD", Convert.ToString(Convert.ToChar(pStatusGenerationCard)));

                // Every active row of the recharge is updated, not just one; inactive rows keep
                // their old status.
                lCmd.Condition = @"WHERE 
                                        RI_ID           = <<RI_ID
                                    AND RISTF_STATUS    = 'A' ";

                lCmd.Conditions.Add("RI_ID", pRiId, ItemType.Number);

                lCmd.Execute(pTransaction);
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// Returns the first column of the join query as a string; Convert.ToString turns a null or
        /// DBNull scalar into an empty string.
        /// </summary>
        public static string ReturnStatusGenerationCard(decimal pRiId)
        {
            SelectCommand lCmd = new SelectCommand(gQuery_GetStatusGenerationCard);
            lCmd.Fields.Add("RI_ID", pRiId, ItemType.Number);

            return Convert.ToString(lCmd.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
        }

        #endregion
    }
}

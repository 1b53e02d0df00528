/*
 * Manages the link table POS_DEVICEXDEVICECONDITIONS between POS devices and device conditions. It
 * can list the active devices linked to a condition and the active devices not yet linked to it.
 * It can add a single device-condition link and remove every link of a condition at once. Each
 * call opens its own connection through Mercury.Library.DataBase.Instance.CreateDatabase, and the
 * DC_ID value fills the >>DC_ID marker by name.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class Pos_DeviceXDeviceConditions : Base.Object
    {
        /// <summary>
        /// Removes every device linked to the given condition, not one device-condition pair.
        /// </summary>
        private const string DELETE_POS_DEVICEXDEVICECONDITIONS = @"DELETE FROM POS_DEVICEXDEVICECONDITIONS WHERE DC_ID = >>DC_ID";

        /// <summary>
        /// Returns only active devices; the GROUP BY collapses repeated link rows for the same
        /// device into one line.
        /// </summary>
        public const string CONST_Get_Pos_DeviceXDeviceConditions = @"SELECT 
                                                                            PD.PD_CODE, PD.PD_DESC, PDDC.DC_ID
                                                                      FROM 
                                                                            POS_DEVICE PD
                                                                            INNER JOIN POS_DEVICEXDEVICECONDITIONS PDDC ON PD.PD_CODE = PDDC.PD_CODE    
                                                                      WHERE 
                                                                            PD.PD_STATUS = 'A'
                                                                            AND PDDC.DC_ID = >>DC_ID
                                                                      GROUP BY
                                                                            PD.PD_CODE, PD.PD_DESC, PDDC.DC_ID
                                                                      ORDER BY
                                                                            PD.PD_CODE";

        /// <summary>
        /// Returns the active devices with no link to the given condition, so together with the
        /// previous query it splits the active devices in two.
        /// </summary>
        public const string CONST_Get_Pos_DeviceNoConditions = @"SELECT 
                                                                    PD.PD_CODE, PD.PD_DESC
                                                                 FROM 
                                                                    POS_DEVICE PD 
                                                                 WHERE 
                                                                    PD.PD_STATUS = 'A'
                                                                    AND PD.PD_CODE NOT IN (SELECT PDDC.PD_CODE FROM POS_DEVICEXDEVICECONDITIONS PDDC WHERE PDDC.DC_ID = >>DC_ID)
                                                                 GROUP BY
                                                                    PD.PD_CODE, PD.PD_DESC
                                                                 ORDER BY
                                                                    PD.PD_CODE";

        public Pos_DeviceXDeviceConditions()
        {

        }

        /// <summary>
        /// Lists the active devices already linked to pDC_ID, with DC_ID passed as a numeric field.
        /// </summary>
        public System.Data.DataTable DeviceConditions(decimal pDC_ID)
        {
            CYREVIA.Framework.DataBase.SelectCommand cmd = new SelectCommand(Pos_DeviceXDeviceConditions.CONST_Get_Pos_DeviceXDeviceConditions);
            cmd.Fields.Add("DC_ID", pDC_ID, ItemType.Numeric);

            return cmd.ReturnData(Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Lists the active devices not yet linked to pDC_ID, which makes them the candidates for
        /// AssociateConditions.
        /// </summary>
        public System.Data.DataTable NotDeviceConditions(decimal pDC_ID)
        {
            CYREVIA.Framework.DataBase.SelectCommand cmd = new SelectCommand(Pos_DeviceXDeviceConditions.CONST_Get_Pos_DeviceNoConditions);
            cmd.Fields.Add("DC_ID", pDC_ID, ItemType.Numeric);

            return cmd.ReturnData(Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Inserts one link row. The code does no check for an existing pair, so calling it twice
        /// with the same values issues two inserts.
        /// </summary>
        public void AssociateConditions(decimal pPD_CODE, decimal pDC_ID)
        {
            CYREVIA.Framework.DataBase.InsertCommand cmd = new InsertCommand("POS_DEVICEXDEVICECONDITIONS");
            cmd.Fields.Add("PD_CODE", pPD_CODE);
            cmd.Fields.Add("DC_ID", pDC_ID);
            cmd.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Deletes all links of pDC_ID, leaving the condition with no devices until
        /// AssociateConditions adds them again.
        /// </summary>
        public void DeAssociateConditions(decimal pDC_ID)
        {
            CYREVIA.Framework.DataBase.SqlQuery cmd = new SqlQuery(Mercury.Library.DataBase.Instance.CreateDatabase(), Pos_DeviceXDeviceConditions.DELETE_POS_DEVICEXDEVICECONDITIONS);
            cmd.AddParameter("DC_ID", pDC_ID);
            cmd.ExecuteNonQuery();
        }
    }
}

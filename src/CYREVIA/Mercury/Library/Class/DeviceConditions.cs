/*
 * Holds the SQL text that lists device conditions whose DC_STATUS is 'A', returning their DC_ID
 * and DC_DESC.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;


namespace CYREVIA.Mercury.Library.Class
{
    public sealed class DeviceConditions : Base.Object
    {
        public const string CONST_Get_DeviceConditions = "SELECT DC_ID, DC_DESC FROM DEVICECONDITIONS WHERE DC_STATUS = 'A'";

        public DeviceConditions()
        {

        }
    }
}

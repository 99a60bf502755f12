/*
 * Folds the rows of one stored procedure, one row per device and support type, into one
 * DeviceInformation per device, then fills each device's model text from a second procedure's
 * result. A separate method reads the first feature row for a company and patient and disconnects
 * DBSolmetix afterwards, even when reading fails.
 */
using System.Collections.Generic;
using System.Data;

using Solmetix.SqlServer.Contract;
using Solmetix.DeviceManagement.Contract;
using Solmetix.Utilities;

namespace Solmetix.DeviceManagement.DA
{
    /// <summary>
    /// Reads device lists and per-patient device features through stored procedures on the
    /// DBSolmetix connection.
    /// </summary>
    public class DeviceManagementDA : DALBase
    {                        
        /// <summary>
        /// Rows are grouped only across consecutive rows: a new device starts whenever DeviceID
        /// differs from the previous row, so one device's rows must arrive together or it appears
        /// twice. Example: rows (1,A), (1,B), (2,A) give device 1 with types A and B, then device 2
        /// with A.
        /// </summary>
        public List<DeviceInformation> GetAllDevicesInformation()
        {
            List<DeviceInformation> devicesInfo;
            
            devicesInfo = new List<DeviceInformation>();

            using (ISqlCommandWrapper cmd = DBSolmetix.CreateCommand("dbo.GetDevicesWithSupportType"))
            {
                using (DataTable resultTable = DBSolmetix.GetDataTable(cmd))
                {
                    // Holds the device being built; null means no row has been read yet.
                    DeviceInformation deviceInformation = null;

                    for (int i = 0; i < resultTable.Rows.Count; i++)
                    {
                        if (deviceInformation == null)
                        {
                            deviceInformation = new DeviceInformation();

                            deviceInformation.ID = Utility.GetSafeInt(resultTable.Rows[i]["DeviceID"].ToString());
                            deviceInformation.Name = resultTable.Rows[i]["DeviceCode"].ToString();
                            deviceInformation.SupportedDeliveryTypes = new List<DeviceSupportType>();
                            deviceInformation.SupportedDeliveryTypes.Add((DeviceSupportType)Utility.GetSafeInt(resultTable.Rows[i]["DeviceSupportTypeID"]));
                        }
                        else
                        {
                            // int.Parse throws on a non-numeric DeviceID here, while the id stored
                            // when a device is created comes from Utility.GetSafeInt.
                            if (deviceInformation.ID != int.Parse(resultTable.Rows[i]["DeviceID"].ToString()))
                            {
                                // A finished device is added only when the next device's first row
                                // appears; the last one is added after the loop.
                                devicesInfo.Add(deviceInformation);

                                deviceInformation = new DeviceInformation();

                                deviceInformation.ID = Utility.GetSafeInt(resultTable.Rows[i]["DeviceID"].ToString());
                                deviceInformation.Name = resultTable.Rows[i]["DeviceCode"].ToString();
                                deviceInformation.SupportedDeliveryTypes = new List<DeviceSupportType>();
                                deviceInformation.SupportedDeliveryTypes.Add((DeviceSupportType)Utility.GetSafeInt(resultTable.Rows[i]["DeviceSupportTypeID"]));
                            }
                            else
                            {
                                deviceInformation.SupportedDeliveryTypes.Add((DeviceSupportType)Utility.GetSafeInt(resultTable.Rows[i]["DeviceSupportTypeID"]));
                            }
                        }
                    }

                    // Stays null on an empty result, which then yields an empty list.
                    if (deviceInformation != null)
                    {
                        devicesInfo.Add(deviceInformation);
                    }
                }                                
            }

            return GetAllDevicesModelInformation(devicesInfo);                                
        }        

        /// <summary>
        /// Sets ModelInformation in place on each device to its UnitModel values from
        /// dbo.GetDevicesWithModels, joined by a comma, space and newline, and returns the same
        /// list; a device with no model rows gets an empty string.
        /// </summary>
        private List<DeviceInformation> GetAllDevicesModelInformation(List<DeviceInformation> devicesInfo)
        {                                             
            string filterExpression;
            DataRow[] rows;

            using (ISqlCommandWrapper cmd = DBSolmetix.CreateCommand("dbo.GetDevicesWithModels"))
            {
                using (DataTable resultTable = DBSolmetix.GetDataTable(cmd))
                {
                    foreach (DeviceInformation deviceInformation in devicesInfo)
                    {
                        deviceInformation.ModelInformation = string.Empty;

                        filterExpression = "DeviceID = " + deviceInformation.ID.ToString();

                        rows = resultTable.Select(filterExpression);
                        if (rows.Length > 0)
                        {
                            for (int i = 0; i < rows.Length; i++)
                            {
                                deviceInformation.ModelInformation = deviceInformation.ModelInformation + rows[i]["UnitModel"].ToString() + ", \n";
                            }

                            // Drops the three characters ", \n" after the last model. Example: "X,
                            // \nY, \n" becomes "X, \nY".
                            deviceInformation.ModelInformation = deviceInformation.ModelInformation.Remove(deviceInformation.ModelInformation.LastIndexOf(","), 3);
                        }
                    }
                }        

                return devicesInfo;
            }          
        }

        /// <summary>
        /// Returns null when the procedure yields no row, and reads only the first row otherwise;
        /// parse errors reach the caller after the finally block disconnects.
        /// </summary>
        internal DeviceFeatureInfo GetDeviceFeatureInformation(int companyId, int patientId)
        {
            DeviceFeatureInfo deviceFeatureInfo = null;

            try
            {
                using (ISqlCommandWrapper cmd = DBSolmetix.CreateCommand("dbo.GetDeviceFeatureInformation"))
                {
                    // CompanyID is sent as SmallInt, so the company id must fit the range -32768
                    // to 32767.
                    cmd.AddInParameter("@CompanyID", SqlDbType.SmallInt, companyId);
                    cmd.AddInParameter("@PatientID", SqlDbType.Int, patientId);

                    using (IDataReader records = DBSolmetix.GetDataReader(cmd))
                    {
                        if (records.Read())
                        {
                            deviceFeatureInfo = new DeviceFeatureInfo();

                            deviceFeatureInfo.DeviceId = int.Parse(records["DeviceID"].ToString());
                            // The three UDF versions are parsed as bytes, so each must be 0 to 255
                            // or byte.Parse throws.
                            deviceFeatureInfo.UDFVersion = byte.Parse(records["UDFVersion"].ToString());
                            deviceFeatureInfo.UDFFamilyVersion = byte.Parse(records["UDFFamilyVersion"].ToString());
                            deviceFeatureInfo.UDFFamilyContentVersion = byte.Parse(records["UDFFamilyContentVersion"].ToString());
                            deviceFeatureInfo.IsPatientMessagesSupported = Utility.GetSafeBoolean(records["IsPatientMessagesSupported"]);
                        }
                    }

                    return deviceFeatureInfo;
                }
            }
            finally
            {
                // Runs after the reader and command are disposed, whether the read succeeded or
                // threw.
                DBSolmetix.Disconnect();
            }
        }        
    }
}

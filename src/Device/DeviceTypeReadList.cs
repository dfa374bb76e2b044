/*
 * Loads all rows of the device type dictionary table into a read-only list of DeviceTypeRead
 * items. GetDeviceTypeReadList passes an empty Criteria to the data portal, which calls
 * DataPortal_Fetch. That method adds one child per row, in the order the reader returns them.
 */
using System;
using System.Linq;
using CslaExtend.Data;
using System.Data;
using Csla;

namespace RALRITIX.CoreLib.Device
{
    /// <summary>
    /// 设备类型
    /// </summary>
    [Serializable()]
    public class DeviceTypeReadList : ReadOnlyListBase<DeviceTypeReadList, DeviceTypeRead>
    {
        #region Construction

        private DeviceTypeReadList()
        { }

        public static DeviceTypeReadList GetDeviceTypeReadList()
        {
            return DataPortal.Fetch<DeviceTypeReadList>(new Criteria());
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Loads all <see cref="DeviceTypeReadList"/> collection items from the database.
        /// </summary>
        private void DataPortal_Fetch(Criteria criteria)
        {
            const string sqlStr =
                @"select t.device_teyp_id,t.device_teyp_name,t.pratent_id,t.device_desc,t.device_forctotory,t.device_version,t.input_code,t.order_id from dict.device_teyp_dict t";
            using(var dr=new CslaExtend.SafeDataReaderExtend(DbHelper.ExecuteReader(UtilitiesLib.Utils.Database.ECGCoreConnection,CommandType.Text,sqlStr)))
            {
                // Add is refused while the list is read-only, so the flag is lowered only for the
                // read loop and raised again once every row has been added.
                IsReadOnly = false;
                while(dr.Read())
                {
                    this.Add(DeviceTypeRead.GetDeviceTypeRead(dr));
                }
                IsReadOnly = true;
            }
        }

        #endregion

        /// <summary>
        /// Holds no values; it lets the data portal route the fetch to DataPortal_Fetch(Criteria).
        /// </summary>
        [Serializable]
        private class Criteria
        {
            public Criteria()
            {
            }
        }
    }
}

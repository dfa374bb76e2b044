/*
 * Holds one device row as read-only properties, filled from a data reader by the private
 * constructor. GetDeviceRead is the only way to reach that constructor. GetIdValue returns the
 * device ID, so CSLA compares instances by it.
 */
using System;
using Csla;
using CslaExtend;

namespace RALRITIX.CoreLib.Operate
{
    /// <summary>
    /// 设备(基本信息)
    /// </summary>
    [Serializable]
    public class DeviceRead : ReadOnlyBase<DeviceRead>
    {
        #region 业务属性方法

        /// <summary>
        /// Kept as text even though the reader column is read as an integer.
        /// </summary>
        private string _deviceId;
        /// <summary>
        /// 设备ID
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        public string DeviceId
        {
            get
            {
                return _deviceId;
            }
        }

        private string _deviceName;
        /// <summary>
        /// 设备名称
        /// </summary>
        public string DeviceName
        {
            get
            {
                return _deviceName;
            }
        }
        private string _deviceStatus;
        /// <summary>
        /// 设备状态
        /// </summary>
        public string DeviceStatus
        {
            get
            {
                return _deviceStatus;
            }
        }
        private string _deviceTypeName;
        /// <summary>
        /// 设备型号
        /// </summary>
        public string DeviceTypeName
        {
            get
            {
                return _deviceTypeName;
            }
        }

        /// <summary>
        /// Taken from the integer column ordernum and exposed unchanged.
        /// </summary>
        private int _orderNum;
        public int OrderNum
        {
            get { return _orderNum; }
        }
        /// <summary>
        /// 生产厂家
        /// </summary>
        private string _deviceForctory;
        public string DeviceForctory
        {
            get { return _deviceForctory; }
        }
        private string _checkType;

        public string CheckType
        {
            get { return _checkType; }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// 重载键值
        /// </summary>
        protected override object GetIdValue()
        {
            return _deviceId;
        }
        #endregion

        #region Factory Methods
        /// <summary>
        /// 读入数据
        /// </summary>
        /// <param name="dr">DataReader</param>
        /// <returns>根数据实例</returns>
        public static DeviceRead GetDeviceRead(CslaExtend.SafeDataReaderExtend dr)
        {
            return new DeviceRead(dr);
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dr">外部IDataReader</param>
        private DeviceRead(CslaExtend.SafeDataReaderExtend dr)
        {
            // Every column is read by name, so the query must supply all eight with these exact
            // aliases and spellings. The integer device_id is turned into its decimal string so
            // the key matches the string property type.
            _deviceId = dr.GetInt32("device_id").ToString();
            _deviceName = dr.GetString("device_name");
            _deviceStatus = dr.GetString("device_Status");
            _deviceTypeName = dr.GetString("device_teyp_name");
            _orderNum = dr.GetInt32("ordernum");
            _deviceForctory = dr.GetString("device_forctotory");
            _checkType = dr.GetString("checkType");
            _name = dr.GetString("name");
        }


    }
}

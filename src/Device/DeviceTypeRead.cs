/*
 * Represents one device type record as a read-only object built from a data reader row. The
 * internal GetDeviceTypeRead factory calls the private constructor, which copies eight columns
 * into fields. Getters expose the fields, and the type id doubles as the identity value for the
 * CSLA base class.
 */
using System;

using Csla;
using CslaExtend;
using CslaExtend.Data;

namespace RALRITIX.CoreLib.Device
{
    /// <summary>
    /// 设备类型信息DeviceTypeRead
    /// </summary>
    [Serializable()]
    public class DeviceTypeRead : ReadOnlyBase<DeviceTypeRead>
    {
        #region 私有字段


        /// <summary>
        /// Each field is filled once by the private constructor and is exposed only through a
        /// getter.
        /// </summary>
        private string _deviceTypeId;
        private string _deviceTypeName;
        private string _pratentid;
        private string _deviceDesc;
        private string _deviceForctoy;

        private string _deviceVersion;
        private string _inputCode;
        private int _orderId;


        #endregion
        #region 主键

        /// <summary>
        /// The device type id is the identity value for the base class.
        /// </summary>
        protected override object GetIdValue()
        {
            return _deviceTypeId;
        }
        #endregion

        #region 构造函数

        [System.ComponentModel.DataObjectField(true)]
        public string DeviceTypeId
        {
            get { return _deviceTypeId; }
        }
        public string DeviceTypeName
        {
            get { return _deviceTypeName; }
        }
        public string Pratentid
        {
            get { return _pratentid; }
        }
        public string DeviceDesc
        {
            get { return _deviceDesc; }
        }
        public string DeviceForctoy
        {
            get { return _deviceForctoy; }
        }

        public string DeviceVersion
        {
            get { return _deviceVersion; }
        }

        public string InputCode
        {
            get { return _inputCode; }
        }
        public int OrderId
        {
            get { return _orderId; }
        }


        #endregion
        #region "AddMethod"
        /// <summary>
        /// This factory is internal, and the reader passed in must already be positioned on a row.
        /// </summary>
        static internal DeviceTypeRead GetDeviceTypeRead(SafeDataReaderExtend dr)
        {
            return new DeviceTypeRead(dr);
        }
        #endregion
        #region 私有方法

        private DeviceTypeRead(SafeDataReaderExtend dr)
        {
            // Column names are used exactly as spelled here, for example Device_teyp_id and
            // device_forctotory, and must match the query that produced the reader.
            _deviceTypeId = dr.GetString("Device_teyp_id");
            _deviceTypeName = dr.GetString("Device_teyp_Name");
            _pratentid = dr.GetString("pratent_id");
            _deviceDesc = dr.GetString("Device_Desc");
            _deviceForctoy = dr.GetString("device_forctotory");
            _deviceVersion = dr.GetString("Device_Version");
            _inputCode = dr.GetString("input_code");
            // Order_id is the only integer column and is read with GetInt32; the rest are read as
            // strings.
            _orderId = dr.GetInt32("Order_id");
        }
        #endregion

    }
}

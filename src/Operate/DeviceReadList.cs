/*
 * Builds a per-device usage summary from the operate table and can turn it into a display table.
 * GetDeviceReadList wraps an optional filter string in Criteria and fetches through the CSLA data
 * portal. DataPortal_Fetch chooses between the unfiltered and filtered grouped query and adds one
 * DeviceRead per result row. GetDataTable then maps any such list onto eight named columns for
 * display.
 */
using System;

using System.Data;
using System.Data.SqlClient;
using CslaExtend;
using CslaExtend.Data;
using CslaExtend.Command;
using RALRITIX.UtilitiesLib.Utils;
using Csla;
using Csla.Data;



namespace RALRITIX.CoreLib.Operate
{
    /// <summary>
    /// 设备信息读列表类
    /// </summary>
    [Serializable()]
    public class DeviceReadList : ReadOnlyListBase<DeviceReadList, DeviceRead>
    {
        #region 工厂函数
        private DeviceReadList() { }
        /// <summary>
        /// 生成设备信息列表
        /// </summary>
        /// <returns><see cref="DeviceReadList"/>设备信息列表</returns>
        public static DeviceReadList GetDeviceReadList(string where)
            {
                
                // A null or empty where string makes DataPortal_Fetch run the query without a
                // filter.
                return Csla.DataPortal.Fetch<DeviceReadList>(new Criteria (where));
            }
        #endregion
        #region 数据访问
        /// <summary>
        /// Loads a <see cref="DeviceReadList"/> collection from the database, based on given criteria.
        /// </summary>
        /// <param name="criteria">条件</param>
        void DataPortal_Fetch(Criteria criteria)
        {
            //查询语句
            string query = "select o.device_id,o.device_name,o.Device_status,o.device_teyp_name,o.device_forctotory,o.name,"+
                            "count(o.orderNum) as orderNum,o.test_type_name as checkType from busi.operate o group by device_id,"+
                            "device_name,Device_status,device_teyp_name,device_forctotory,name,test_type_name";
            // The where text is appended verbatim after where 1=1, so it must begin with a
            // connector, for example " and o.name = 'X'", and the fixed 1=1 gives that leading and
            // something to attach to. Both queries group by every selected device column and count
            // orderNum per group.
            if (!string.IsNullOrEmpty(criteria.Where))
            {
                query = "select o.device_id,o.device_name,o.Device_status,o.device_teyp_name,o.device_forctotory,o.name," +
                        "count(o.orderNum) as orderNum,o.test_type_name as checkType from busi.operate o where 1=1 " + criteria.Where + " group by device_id," +
                        "device_name,Device_status,device_teyp_name,device_forctotory,name,test_type_name";
            }
            // The reader is disposed when the block ends, and IsReadOnly is lifted only while rows
            // are added.
            using (SafeDataReaderExtend dr = new SafeDataReaderExtend(DbHelper.ExecuteReader(Database.ECGCoreConnection, CommandType.Text, query)))
            {
                IsReadOnly = false;
                while (dr.Read())
                {
                    //增加数据到列表
                    Add(DeviceRead.GetDeviceRead (dr));
                }
                IsReadOnly = true;
            }
        }

        /// <summary>
        /// Builds the table from the list passed in, not from this instance. A null or empty list
        /// gives a table with the eight headers and no rows.
        /// </summary>
        public DataTable GetDataTable(DeviceReadList deviceReadList)
        {
            //列数
            int columnCount = 8;
            DataTable dt = new DataTable();
            // Columns are created unnamed and then named by index below, so the order of those
            // names must match the dr[i] assignments.
            for (int i = 0; i < columnCount; i++)
            {
                DataColumn column = new DataColumn();
                dt.Columns.Add(column);
            }
            dt.Columns[0].ColumnName = "设备编号";
            dt.Columns[1].ColumnName = "设备名称";
            dt.Columns[2].ColumnName = "设备状态";
            dt.Columns[3].ColumnName = "设备类型";
            dt.Columns[4].ColumnName = "设备厂家";
            dt.Columns[5].ColumnName = "科室名称";
            dt.Columns[6].ColumnName = "检查类型";
            dt.Columns[7].ColumnName = "使用次数";
            if (deviceReadList != null && deviceReadList.Count > 0)
            {
                for (int i = 0; i < deviceReadList.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr[0] = deviceReadList[i].DeviceId;
                    dr[1] = deviceReadList[i].DeviceName;
                    dr[2] = deviceReadList[i].DeviceStatus;
                    dr[3] = deviceReadList[i].DeviceTypeName;
                    dr[4] = deviceReadList[i].DeviceForctory;
                    dr[5] = deviceReadList[i].Name;
                    dr[6] = deviceReadList[i].CheckType;
                    // Column 7 holds the per-group count that the query returns as orderNum.
                    dr[7] = deviceReadList[i].OrderNum;
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }
        #endregion

        #region 条件类定义
        /// <summary>
        /// 条件类
        /// 用于DataPortal_fetch方法中定义参数
        /// </summary>
        [Serializable()]
        class Criteria
        {
            private string where;
            public string Where
            {
                get { return where; }
                set { if (where == null) where = string.Empty; }
            }
            /// <summary>
            /// 构缩函数
            /// </summary>
            public Criteria() { }
            /// <summary>
            /// The constructor stores the value as given, null included; DataPortal_Fetch treats
            /// null and empty the same way.
            /// </summary>
            public Criteria(string where) { this.where = where; }
        }
        #endregion

    }
}

/*
 * Loads the whole department dictionary into a read-only list. GetDepartmentReadList sends an
 * empty Criteria through the CSLA data portal, which creates the list and calls DataPortal_Fetch.
 * That method runs one SQL query against the core connection, wraps the reader, and adds one
 * DepartmentRead per row in name order.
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



namespace RALRITIX.CoreLib.Apply
{
    /// <summary>
    /// 科室字典中属性列表进行初始化
    /// </summary>
    [Serializable()]
    public class DepartmentReadList : ReadOnlyListBase<DepartmentReadList, DepartmentRead>
    {
        #region 工厂函数
        /// <summary>
        /// The constructor is private, so lists come only from the data portal through the factory
        /// below.
        /// </summary>
        private DepartmentReadList() { }
        /// <summary>
        /// 生成科室字典列表
        /// </summary>
        /// <returns><see cref="DepartmentReadList"/>科室字典列表对象</returns>
        public static DepartmentReadList GetDepartmentReadList()
            {
                
                // Criteria carries no values and only selects which DataPortal_Fetch overload the
                // portal runs.
                return Csla.DataPortal.Fetch<DepartmentReadList>(new Criteria ());
            }
        #endregion
        #region 数据访问
        /// <summary>
        /// Loads a <see cref="DepartmentReadList"/> collection from the database, based on given criteria.
        /// </summary>
        /// <param name="criteria">条件</param>
        void DataPortal_Fetch(Criteria criteria)
        {
            //查询语句
            string query = "select CODE,NAME,ALIAS,OUT_IN_PATIENT,INTERNAL_SURGERY,INPUT_CODE,PARENT_ID,ORDER_ID from DICT.DEPT_DICT order by name ";
            //执行查询
            using (SafeDataReaderExtend dr = new SafeDataReaderExtend(DbHelper.ExecuteReader(Database.ECGCoreConnection, CommandType.Text, query)))
            {
                //设置当前列表为可修改
                IsReadOnly = false;
                // An empty table yields an empty list. IsReadOnly is lifted before this loop
                // because the base list rejects Add while read-only, and it is set again after the
                // last row.
                while (dr.Read())
                {
                    //增加数据到列表
                    Add(DepartmentRead.GetDepartmentRead(dr));
                }
                //设置当前列表为只读
                IsReadOnly = true;
            }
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
            /// <summary>
            /// 构缩函数
            /// </summary>
            public Criteria() { }
        }
        #endregion

    }
}

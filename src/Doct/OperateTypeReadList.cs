/*
 * Loads every operation type into a read-only list. GetOperateTypeReadList passes an empty
 * Criteria to the CSLA data portal, which calls DataPortal_Fetch. That method runs one query on
 * the core connection and adds an OperateTypeRead per reader row.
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



namespace RALRITIX.CoreLib.Doct
{
    /// <summary>
    /// The read-only list of operation types is created only through GetOperateTypeReadList.
    /// </summary>
    [Serializable()]
    public class OperateTypeReadList : ReadOnlyListBase<OperateTypeReadList, OperateTypeRead>
    {
        #region 工厂函数
        private OperateTypeReadList() { }
        public static OperateTypeReadList GetOperateTypeReadList()
        {

            return Csla.DataPortal.Fetch<OperateTypeReadList>(new Criteria());
        }
        #endregion

        #region 数据访问
        /// <summary>
        /// Loads a <see cref="OperateTypeReadList"/> collection from the database, based on given criteria.
        /// </summary>
        /// <param name="criteria">条件判断</param>
        void DataPortal_Fetch(Criteria criteria)
        {
            // The query has no where or order by clause, so the whole dictionary is loaded in
            // whatever order the database returns.
            string query = "select t.operate_type_id,t.operate_type_name,t.operate_type_desc from dict.operate_type_dict t";

            using (SafeDataReaderExtend dr = new SafeDataReaderExtend(DbHelper.ExecuteReader(Database.ECGCoreConnection, CommandType.Text, query)))
            {
                // Add is only allowed while IsReadOnly is false, so the flag is cleared around the
                // loop and restored after it; an empty table leaves the list empty.
                IsReadOnly = false;

                while (dr.Read())
                {
                    Add(OperateTypeRead.GetOperateTypeRead(dr));
                }

                IsReadOnly = true;
            }
        }
        #endregion

        #region 条件类定义
        /// <summary>
        /// 条件类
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

/*
 * Represents one operation type with an id, name and description, and can be built two ways.
 * GetOperateTypeRead wraps a reader row supplied by a list loader. GetSferOperateTypeRead fetches
 * a single entry by id through the CSLA data portal, which creates the object with the private
 * parameterless constructor and then calls DataPortal_Fetch. Both paths fill the fields through
 * Init, so the column mapping lives in one place.
 */
using System;
using System.Data;

using Csla;
using CslaExtend;
using CslaExtend.Data;
using RALRITIX.UtilitiesLib.Utils;


namespace RALRITIX.CoreLib.Doct
{
    /// <summary>
    /// 操作类型对象类
    /// </summary>
    [Serializable()]
    public class OperateTypeRead : ReadOnlyBase<OperateTypeRead>
    {
        #region Method
        /// <summary>
        /// 操作类型编码
        /// </summary>
        [System.ComponentModel.DataObjectField(true)]
        public string OperateTypeId
        {
            get { return _operateTypeId; }
        }

        /// <summary>
        /// 操作类型名称
        /// </summary>
        public string OperateTypeName
        {
            get { return _operateTypeName; }
        }
        /// <summary>
        /// 操作类型描述
        /// </summary>
        public string OperateTypeDesc
        {
            get { return _operateTypeDesc; }
        }
        #endregion
        #region 主键

        /// <summary>
        /// 给出对象主键标识值.
        /// </summary>
        /// <returns>值</returns>
        protected override object GetIdValue()
        {
            return _operateTypeId;
        }
        #endregion

        #region
        /// <summary>
        /// 操作类型编码
        /// </summary>
		private string _operateTypeId;

        /// <summary>
        /// 操作类型名称
        /// </summary>
		private string _operateTypeName;

        /// <summary>
        /// 操作类型描述
        /// </summary>
        private string _operateTypeDesc;


        #endregion

        #region 构造函数
        /// <summary>
        /// The data portal uses this constructor to create an empty object before DataPortal_Fetch
        /// fills it.
        /// </summary>
        private OperateTypeRead() { }

        /// <summary>
        /// 生成操作类型列表的一条数据
        /// </summary>
        /// <param name="dr"><see cref="SafeDataReaderExtend"/>实例包含操作类型列表一条数据</param>
        private OperateTypeRead(SafeDataReaderExtend dr)
        {
            Init(dr);
        }

        /// <summary>
        /// Init is shared by the reader constructor and DataPortal_Fetch, so changing a column name
        /// here affects both paths.
        /// </summary>
        private void Init(SafeDataReaderExtend dr)
        {
            _operateTypeId = dr.GetString("Operate_Type_ID");
            _operateTypeName = dr.GetString("Operate_Type_name");
            _operateTypeDesc = dr.GetString("Operate_Type_Desc");
        }

        /// <summary>
        /// 生成操作类型读列表的一条数据对象
        /// </summary>
        /// <param name="dr"><see cref="SafeDataReaderExtend"/>实例包含操作类型列表一条数据</param>
        /// <returns>OperateTypeRead 操作类型信息</returns>
        public static OperateTypeRead GetOperateTypeRead(SafeDataReaderExtend dr)
        {
            return new OperateTypeRead(dr);
        }

        /// <summary>
        /// 按编码获取操作类型对象
        /// </summary>
        /// <param name="operateTypeId">操作类型编码</param>
        /// <returns><see cref="OperateTypeRead"/></returns>
        public static OperateTypeRead GetSferOperateTypeRead(string operateTypeId)
        {
            // If no row matches the id, the returned object still exists but its three fields stay
            // null.
            return Csla.DataPortal.Fetch<OperateTypeRead>(new Criteria(operateTypeId));
        }

        /// <summary>
        /// 获取一个OperateTypeRead类
        /// </summary>
        /// <param name="criteria"></param>
        private void DataPortal_Fetch(Criteria criteria)
        {
            // The id is bound as the named parameter :OperateTypeId, with the value taken from the
            // criteria.
            string query = "select t.operate_type_id,t.operate_type_name,t.operate_type_desc from dict.operate_type_dict t where t.operate_type_id=:OperateTypeId";

            using (SafeDataReaderExtend dr = new SafeDataReaderExtend(DbHelper.ExecuteReader(Database.ECGCoreConnection, CommandType.Text, query, new CustomParam[] { new CustomParam(":OperateTypeId",DbType.String,criteria.OperateTypeId) })))
            {
                // Init runs for every row read, so if several rows share the id the last one read
                // wins. With no rows, nothing is assigned.
                while (dr.Read())
                {
                    Init(dr);
                }
            }
        }
        #endregion
        #region 查询条件
        /// <summary>
        /// 条件类
        /// </summary>
        [Serializable()]
        private class Criteria
        {
            private string operateTypeId;
            /// <summary>
            /// The id is read-only and is set once by the constructor.
            /// </summary>
            public string OperateTypeId
            {
                get { return operateTypeId; }
            }
            /// <summary>
            /// 构缩函数
            /// </summary>
            /// <param name="operateTypeId"></param>
            public Criteria(string operateTypeId)
            {
                this.operateTypeId = operateTypeId;
            }
        }
        #endregion
    }
}

/*
 * Holds one read-only row of application statistics: a code, a name and three counts, all copied
 * from a data reader when the object is built. Callers that already have a SafeDataReaderExtend
 * positioned on a row call GetApplyRead once per row. The private constructor reads the columns by
 * name. The object exposes its values only through getters, so nothing changes after loading.
 */
using System;

using Csla;
using CslaExtend;
using CslaExtend.Data;
using RALRITIX.UtilitiesLib.Utils;

namespace RALRITIX.CoreLib.Apply
{
    /// <summary>
    /// 申请统计对象类
    /// </summary>
    [Serializable()]
    public class ApplyRead : ReadOnlyBase<ApplyRead>
    {
        #region 私有字段

        /// <summary>
        /// 申请单编码
        /// </summary>
        private string _code;
        /// <summary>
        /// 名称
        /// </summary>
        private string _name;

        /// <summary>
        /// The three counts are kept as strings because the constructor converts each integer
        /// column with ToString.
        /// </summary>
        private string _deviceNum;
        private string _userNum;
        private string _operateNum;
        #endregion

        #region 主键

        /// <summary>
        /// 给出对象主键标识值<see cref="_code"/>.
        /// </summary>
        /// <returns>值</returns>
        protected override object GetIdValue()
        {
            // The application code is the identity value supplied to the CSLA base class.
            return _code;
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// 申请单编码
        /// </summary>
        [System.ComponentModel.DataObjectField(true)]
        public string Code
        {
            get
            {
                return _code;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string DeviceNum
        {
            get { return _deviceNum; }
        }

        public string UserNum
        {
            get { return _userNum; }
        }
        public string OperateNum
        {
            get { return _operateNum; }
        }

        /// <summary>
        /// 生成申请单条数据对象
        /// </summary>
        /// <param name="dr"><see cref="SafeDataReaderExtend"/>实例包含申请数据</param>
        /// <returns>ApplyRead 申请信息对象</returns>
        public static ApplyRead GetApplyRead(SafeDataReaderExtend dr)
        {
            // The reader must already be on a row; this method neither calls Read nor advances the
            // reader.
            return new ApplyRead(dr);
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 生成申请表对象
        /// </summary>
        /// <param name="dr"><see cref="SafeDataReaderExtend"/>实例包含申请表数据</param>
        private ApplyRead(SafeDataReaderExtend dr)
        {
            _code = dr.GetString("code");
            _name = dr.GetString("name");
            // Each count is converted right after reading, so its text form is fixed at load time;
            // for example, a userNum of 12 is stored as "12".
            _userNum = dr.GetInt32("userNum").ToString();
            _deviceNum = dr.GetInt32("deviceNum").ToString();
            _operateNum= dr.GetInt32("operateNum").ToString();
        }
        #endregion
    }
}

/*
 * Holds one test type read from a data reader row, taking its code from test_type_id and its name
 * from test_type_name. GetIdValue returns the code, so CSLA treats two instances with the same
 * code as the same object. The public constructor and GetDiagnosisTypeRead both build from the
 * reader's current row, which the caller must already have advanced.
 */
using System;
using Csla;
using CslaExtend;
namespace RALRITIX.CoreLib.Device
{
    /// <summary>
    /// 检查类型
    /// </summary>
    [Serializable]
    public class DiagnosisTypeRead : ReadOnlyBase<DiagnosisTypeRead>
    {
        #region 业务属性方法

        private string _diagnosisTypeCode;
        /// <summary>
        /// 检查类型编码
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        public string  DiagnosisTypeCode
        {
            get
            {
                return _diagnosisTypeCode;
            }
        }
        private string _diagnosisTypeName;
        /// <summary>
        /// 检查类型名称
        /// </summary>
        public string  DiagnosisTypeName
        {
            get
            {
                return _diagnosisTypeName;
            }
        }
        /// <summary>
        /// 重载键值
        /// </summary>
        protected override object GetIdValue()
        {
            return _diagnosisTypeCode;
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dr">外部IDataReader</param>
        public DiagnosisTypeRead(CslaExtend.SafeDataReaderExtend dr)
        {
            // Reads by column name, so the query must supply columns with exactly these names.
            _diagnosisTypeCode = dr.GetString("test_type_id");
            _diagnosisTypeName = dr.GetString("test_type_name");
        }

        /// <summary>
        /// 读入数据
        /// </summary>
        /// <param name="dr">DataReader</param>
        /// <returns>根数据实例</returns>
        public static DiagnosisTypeRead GetDiagnosisTypeRead(CslaExtend.SafeDataReaderExtend dr)
        {
            return new DiagnosisTypeRead(dr);
        }
    }
}

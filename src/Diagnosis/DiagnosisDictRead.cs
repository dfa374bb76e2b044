/*
 * Holds one diagnosis dictionary entry, a code and a name, as a read-only object. The public
 * GetDiagnosisDictRead factory calls the private constructor, which reads both columns from a
 * reader already on a row. The code also serves as the object's identity.
 */
using System;
using Csla;
using CslaExtend;
using CslaExtend.Data;

namespace RALRITIX.CoreLib.Diagnosis
{
    /// <summary>
    /// 诊断字典DiagnosisDictRead
    /// </summary>
    [Serializable()]
    public class DiagnosisDictRead : ReadOnlyBase<DiagnosisDictRead>
    {
        #region 私有字段

        /// <summary>
        ///诊断编码
        /// </summary>
        private string _diagnosisCode;
        /// <summary>
        /// 诊断名称
        /// </summary>
        private string _diagnosisName;
        #endregion

        #region 主键
        /// <summary>
        /// 给出对象主键标识值<see cref="_diagnosisCode"/>.
        /// </summary>
        /// <returns>值</returns>
        protected override object GetIdValue()
        {
            // The diagnosis code is the identity value passed to the CSLA base class.
            return _diagnosisCode;
        }
        #endregion

        #region 公共属性

        /// <summary>
        ///诊断编码
        /// </summary>
        public string DiagnosisCode
        {
            get { return _diagnosisCode; }
        }

        /// <summary>
        /// 诊断名称
        /// </summary>
        public string DiagnosisName
        {
            get { return _diagnosisName; }
        }
        #endregion

        #region 构造函数
      
        /// <summary>
        /// 生成诊断信息表对象
        /// </summary>
        /// <param name="dr"><see cref="SafeDataReaderExtend"/>实例包含DiagnosisDictRead数据</param>
        private DiagnosisDictRead(SafeDataReaderExtend dr)
        {
            // Both columns are read as strings by their lower-case names diagnosis_code and
            // diagnosis_name.
            _diagnosisCode = dr.GetString("diagnosis_code");
            _diagnosisName = dr.GetString("diagnosis_name");
        }
        #endregion

        #region "工厂函数"
        /// <summary>
        /// 生成诊断信息表对象
        /// </summary>
        /// <param name="dr"><see cref="SafeDataReaderExtend"/>实例包含DiagnosisDictRead数据</param>
        /// <returns>DiagnosisDictRead 诊断信息表对象</returns>
        public static DiagnosisDictRead GetDiagnosisDictRead(SafeDataReaderExtend dr)
        {
            // The factory is public, so code outside this assembly can build entries from its own
            // reader, provided it is positioned on a row.
            return new DiagnosisDictRead(dr);
        }
        #endregion
    }
}

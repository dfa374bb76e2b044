/*
 * Holds one gender dictionary entry, an integer code and a name, as a read-only object. The
 * internal factory GetGenderDictRead calls the private constructor, which reads both values from a
 * reader row. The integer code is returned as the identity for the CSLA base class.
 */
using System;
using System.ComponentModel;

using Csla;
using CslaExtend;
using CslaExtend.Data;

namespace RALRITIX.CoreLib.Diagnosis
{
    /// <summary>
    /// 性别字典GenderDictRead
    /// </summary>
    [Serializable()]
    public class GenderDictRead : ReadOnlyBase<GenderDictRead>
    {
        #region 私有字段

        /// <summary>
        /// 性别编号
        /// </summary>
        private int _genderCode;
        /// <summary>
        /// 性别名称
        /// </summary>
        private string _genderName;

        #endregion

        #region 公共属性
        /// <summary>
        /// 性别编号
        /// </summary>
        [System.ComponentModel.DataObjectField(true)]
        public int GenderCode
        {
            get
            {
                return _genderCode;
            }
        }

        /// <summary>
        /// 性别名称
        /// </summary>
        public string GenderName
        {
            get
            {
                return _genderName;
            }
        }
        #endregion

        #region 主键
        /// <summary>
        /// 给出对象主键标识值<see cref="_genderCode"/>.
        /// </summary>
        /// <returns>值</returns>
        protected override object GetIdValue()
        {
            // The integer code is boxed to object to serve as the identity value.
            return _genderCode;
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 生成性别字典对象
        /// </summary>
        /// <param name="dr"><see cref="SafeDataReaderExtend"/>实例包含GenderDictRead数据</param>
        /// <returns>GenderDictRead 性别字典对象</returns>
        static internal GenderDictRead GetGenderDictRead(SafeDataReaderExtend dr)
        {
            // The factory is internal, and the reader must already be on a row; it is not advanced
            // here.
            return new GenderDictRead(dr);
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 生成性别字典对象
        /// </summary>
        /// <param name="dr"><see cref="SafeDataReaderExtend"/>实例包含GenderDictRead数据</param>
        private GenderDictRead(SafeDataReaderExtend dr)
        {
            // gender_code must be readable with GetInt32. The name column is read under its
            // mixed-case name gender_Name as written.
            _genderCode = dr.GetInt32("gender_code");  
            _genderName = dr.GetString("gender_Name");
        }
        #endregion
    }
}

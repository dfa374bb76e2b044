/*
 * Represents one department dictionary entry as a read-only object filled from a data reader. A
 * list loader calls the internal GetDepartmentRead factory for each row. The private constructor
 * copies eight named columns into fields, and getters expose them. IsSelected is the only value
 * that is not read from the database, and it is the only one callers may change after loading.
 */
using System;
using System.ComponentModel;

using Csla;
using CslaExtend;
using CslaExtend.Data;

namespace RALRITIX.CoreLib.Apply
{
    /// <summary>
    /// 科室字典对象类
    /// </summary>
    [Serializable()]
    public class DepartmentRead : ReadOnlyBase<DepartmentRead>
    {
        #region 私有字段

        /// <summary>
        /// 科室编码
        /// </summary>
        private string _code;
        /// <summary>
        /// 科室名称
        /// </summary>
        private string _name; private string _alias;
        /// <summary>
        /// 门/住院属性
        /// </summary>
        private string _outInPatient;
        /// <summary>
        /// 医技科室类别:电生理室11;心导管室12;内窥镜室13;ET室14;
        /// </summary>
        private string _internalSurgery;
        /// <summary>
        /// 科室名称拼音缩写
        /// </summary>
        private string _inputCode;
        /// <summary>
        /// 上级科室编码
        /// </summary>
        private string _parentId;
        /// <summary>
        /// This field is filled with GetInt16, so the ORDER_ID column must hold a value in the
        /// 16-bit range of -32768 to 32767.
        /// </summary>
        private short _orderId;
        /// <summary>
        /// 是否被选中
        /// </summary>
        private bool _isSelected;

        #endregion

        #region 公共属性
        /// <summary>
        /// 科室编码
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
        /// 科室名称
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }
        public string Alias
        {
            get
            {
                return _alias;
            }
        }
        /// <summary>
        /// 门/住院属性
        /// </summary>
        public string OutInPatient
        {
            get
            {
                return _outInPatient;
            }
        }
        /// <summary>
        /// 医技科室类别:电生理室11;心导管室12;内窥镜室13;ET室14;
        /// </summary>
        public string InternalSurgery
        {
            get
            {
                return _internalSurgery;
            }
        }
        /// <summary>
        /// 科室名称拼音缩写
        /// </summary>
        public string InputCode
        {
            get
            {
                return _inputCode;
            }
        }
        /// <summary>
        /// 上级科室编码
        /// </summary>
        public string ParentId
        {
            get
            {
                return _parentId;
            }
        }
        /// <summary>
        /// 排序编号
        /// </summary>
        public short OrderId
        {
            get
            {
                return _orderId;
            }
        }
        /// <summary>
        /// 是否被选中
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            // This is the only setter in the class. The flag starts false on every new object,
            // lives only in memory and is never written back by any method here.
            set
            {
                _isSelected = value;
            }
        }
        #endregion

        #region 主键
        /// <summary>
        /// 给出对象主键标识值
        /// </summary>
        /// <returns>值</returns>
        protected override object GetIdValue()
        {
            // The department code is the identity handed to the CSLA base class, so two entries
            // with the same CODE value carry the same identity.
            return _code;
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 生成科室字典对象
        /// </summary>
        /// <param name="dr"><see cref="SafeDataReaderExtend"/>实例包含科室字典数据</param>
        /// <returns><see cref="DepartmentRead"/>科室字典对象</returns>
        static internal DepartmentRead GetDepartmentRead(SafeDataReaderExtend dr)
        {
            // The factory is internal, so only this assembly creates entries. The reader must
            // already be positioned on a row, and this call does not move it.
            return new DepartmentRead(dr);
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 生成科室字典对象
        /// </summary>
        /// <param name="dr"><see cref="SafeDataReaderExtend"/>实例包含科室字典数据</param>
        private DepartmentRead(SafeDataReaderExtend dr)
        {
            // Columns are read by the upper-case names the department query selects, so renaming a
            // column in that query requires the matching change here or the lookup fails.
            _code = dr.GetString("CODE");
            _name = dr.GetString("NAME");
            _alias = dr .GetString("ALIAS");
            _outInPatient = dr .GetString("OUT_IN_PATIENT");
            _internalSurgery = dr .GetString("INTERNAL_SURGERY");
            _inputCode = dr.GetString("INPUT_CODE");
            _parentId = dr .GetString ("PARENT_ID");
            // ORDER_ID is read last as a 16-bit integer; the other seven columns are read as
            // strings.
            _orderId = dr.GetInt16("ORDER_ID");
        }
        #endregion
    }
}

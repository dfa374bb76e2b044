/*
 * Models one operation log entry as an editable CSLA child object stored in BUSI.OPERATE_RECORD,
 * keyed by exam id plus operation id. NewOperateRecord creates a new entry. GetOperateRecord fills
 * an entry from a reader row and marks it old. Setters mark the object dirty and recheck its
 * rules. The internal Insert, Update and DeleteSelf methods each write to the database only while
 * the object is dirty.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using CslaExtend;
using Csla;
using Csla.Validation;
using CslaExtend.Data;

namespace RALRITIX.CoreLib
{
	/// <summary>
	/// 任务操作
	/// </summary>
	[Serializable]
	public class OperateRecord : Csla.BusinessBase<OperateRecord>
	{
		#region 字段定义

		/// <summary>
		/// Together these two fields form the composite key used by GetIdValue, Update and
		/// DeleteSelf.
		/// </summary>
		private string _medicalExamId;
		private string _operateId;
		private SmartDate _operateTime;
		private string _doctId;
		private string _doctName;
		private string _operateTypeId;
		private string _doctDept;
		private string _desc;
		private string _objectId;

		#endregion
		#region Factory Methods

		private OperateRecord()
		{
			// Because the object is marked as a child, saving it directly fails; it has to be
			// persisted through a parent.
			MarkAsChild();
		}

		private OperateRecord(SafeDataReaderExtend dr)
		{
			MarkAsChild();
			// Fetch loads the row and then marks the object old, so a freshly loaded record is
			// neither new nor dirty.
			Fetch(dr);
		}

		#endregion   //factory methods

		#region Validation

		public override bool IsValid
		{
			get
			{
				return base.IsValid;
			}
		}

		public override bool IsDirty
		{
			get
			{
				return base.IsDirty;
			}
		}

		#endregion   //验证
		protected override object GetIdValue()
		{
			// Joins the two key parts with a colon. For example, exam "A12" and operation "7" give
			// "A12:7".
			return string.Format("{0}:{1}", _medicalExamId, _operateId);
		}

		#region Public Properties
		/// <summary>
		/// ECG号
		/// </summary>
		[DataObjectField(true, false)]
		public string MedicalExamId
		{
			get { return _medicalExamId; }
		}
		/// <summary>
		/// 操作ID
		/// </summary>
		[DataObjectField(true, false)]
		public string OperateId
		{
			get { return _operateId; }
			// Only same-assembly code can set the operation id. MedicalExamId has no setter at
			// all; it changes only through Fetch or Insert.
			internal set { _operateId = value; }
		}

        public DateTime OperateTime
        {
            // Returns the underlying DateTime. Because the SmartDate treats empty as the minimum,
            // an empty time comes back as DateTime.MinValue, and Insert and Update write that
            // value.
            get { return _operateTime.Date; }
        }
		/// <summary>
		/// 操作时间
		/// </summary>
		public string OperateTimeString
		{
			get { return _operateTime.Text; }
			set
			{
				// Null is turned into empty text. The SmartDate Text setter parses the string, and
				// PropertyHasChanged runs only when the value differs, which marks the object
				// dirty and rechecks this property's rules.
				if (value == null)
					value = string.Empty;
				if (!_operateTime.Equals(value))
				{
					_operateTime.Text = value;
					PropertyHasChanged("OperateTimeString");
				}
			}
		}
		/// <summary>
		/// 操作医师
		/// </summary>
		public string DoctId
		{
			get { return _doctId; }
			set
			{
				// This setter and every setter below follow the same pattern: null becomes an
				// empty string, and assigning an equal value leaves the object clean.
				if (value == null)
					value = string.Empty;
				if (!_doctId.Equals(value))
				{
					_doctId = value;
					PropertyHasChanged("DoctId");
				}
			}
		}
		/// <summary>
		/// 操作医师名称
		/// </summary>
		public string DoctName
		{
			get { return _doctName; }
			set
			{
				if (value == null)
					value = string.Empty;
				if (!_doctName.Equals(value))
				{
					_doctName = value;
					PropertyHasChanged("DoctName");
				}
			}
		}
		/// <summary>
		/// 操作类型
		/// </summary>
		public string OperateTypeId
		{
			get { return _operateTypeId; }
			set
			{
				if (value == null)
					value = string.Empty;
				if (!_operateTypeId.Equals(value))
				{
					_operateTypeId = value;
					PropertyHasChanged("OperateTypeId");
				}
			}
		}
		/// <summary>
		/// 操作医师科室
		/// </summary>
		public string DoctDept
		{
			get { return _doctDept; }
			set
			{
				if (value == null)
					value = string.Empty;
				if (!_doctDept.Equals(value))
				{
					_doctDept = value;
					PropertyHasChanged("DoctDept");
				}
			}
		}
		/// <summary>
		/// 描述
		/// </summary>
		public string Desc
		{
			get { return _desc; }
			set
			{
				if (value == null)
					value = string.Empty;
				if (!_desc.Equals(value))
				{
					_desc = value;
					PropertyHasChanged("Desc");
				}
			}
		}
		/// <summary>
		/// 操作对象(医嘱或其他)
		/// </summary>
		public string ObjectId
		{
			get { return _objectId; }
			set
			{
				if (value == null)
					value = string.Empty;
				if (!_objectId.Equals(value))
				{
					_objectId = value;
					PropertyHasChanged("ObjectId");
				}
			}
		}
		#endregion

        #region ValidationRules
		/// <summary>
		/// Adds no rules. AddBusinessRules calls it after AddCommonRules.
		/// </summary>
		private void AddCustomRules()
		{
		}
		/// <summary>
		/// Registers rules by property name, and any broken rule makes IsValid false. MedicalExamId
		/// and OperateId must not be empty. Every other string property except OperateTimeString is
		/// capped: 20 characters for OperateTypeId, 256 for Desc and 32 for the rest.
		/// </summary>
		private void AddCommonRules()
		{
			//字符串必填规则
			ValidationRules.AddRule(CommonRules.StringRequired, "MedicalExamId");
			//字符串最大长度（32）
			ValidationRules.AddRule(CommonRules.StringMaxLength,
				new CommonRules.MaxLengthRuleArgs("MedicalExamId", 32));
			//字符串必填规则
			ValidationRules.AddRule(CommonRules.StringRequired, "OperateId");
			//字符串最大长度（32）
			ValidationRules.AddRule(CommonRules.StringMaxLength,
				new CommonRules.MaxLengthRuleArgs("OperateId", 32));
			//字符串最大长度（32）
			ValidationRules.AddRule(CommonRules.StringMaxLength,
				new CommonRules.MaxLengthRuleArgs("DoctId", 32));
			ValidationRules.AddRule(CommonRules.StringMaxLength,
				new CommonRules.MaxLengthRuleArgs("DoctName", 32));
			//字符串最大长度（20）
			ValidationRules.AddRule(CommonRules.StringMaxLength,
				new CommonRules.MaxLengthRuleArgs("OperateTypeId", 20));
			//字符串最大长度（32）
			ValidationRules.AddRule(CommonRules.StringMaxLength,
				new CommonRules.MaxLengthRuleArgs("DoctDept", 32));
			//字符串最大长度（256）
			ValidationRules.AddRule(CommonRules.StringMaxLength,
				new CommonRules.MaxLengthRuleArgs("Desc", 256));
			//字符串最大长度（32）
			ValidationRules.AddRule(CommonRules.StringMaxLength,
				new CommonRules.MaxLengthRuleArgs("ObjectId", 32));
		}

        #endregion //验证

		protected override void AddBusinessRules()
		{
			AddCommonRules();
			AddCustomRules();
		}

		/// <summary>
		/// A new object starts out new and dirty, holding the empty values set in Initialize.
		/// </summary>
		public static OperateRecord NewOperateRecord()
		{

			return new OperateRecord();
		}

		public static OperateRecord GetOperateRecord(SafeDataReaderExtend dr)
		{
			return new OperateRecord(dr);
		}

		#region Data Access

		#region Fetch

		private void Fetch(SafeDataReaderExtend dr)
		{
			FetchObject(dr);
			MarkOld();
		}

		private void FetchObject(SafeDataReaderExtend dr)
		{
			_medicalExamId = dr.GetString("MEDICAL_EXAM_ID");
			_operateId = dr.GetString("OPERATE_ID");
			// Passes the EmptyIsMin setting of the SmartDate built in Initialize, so an empty
			// database value becomes the minimum date.
			_operateTime = dr.GetSmartDate("OPERATE_TIME", _operateTime.EmptyIsMin);
			_doctId = dr.GetString("DOCT_ID");
			_doctName = dr.GetString("DOCT_NAME");
			_operateTypeId = dr.GetString("OPERATE_TYPE_ID");
			_doctDept = dr.GetString("DOCT_DEPT");
			_desc = dr.GetString("Desc");
			_objectId = dr.GetString("OBJECT_ID");
		}

		#endregion   //Fetch

		#region Insert

        /// <summary>
		/// 插入
		/// </summary>
		internal void Insert(OperateRecord obj, string MedicalExamId)
		{
			// Tests this instance's IsDirty, stamps obj with the supplied exam id, and then takes
			// every value from obj; the MarkOld afterwards applies to this instance.
			if (IsDirty)
			{
			obj._medicalExamId = MedicalExamId;
			// Desc is double-quoted because DESC is an SQL keyword. The nine colon-prefixed
			// placeholders are bound by the parameters below, in the same order.
			string sqlText = "insert into BUSI.OPERATE_RECORD(MEDICAL_EXAM_ID,OPERATE_ID,OPERATE_TIME,DOCT_ID,DOCT_NAME,OPERATE_TYPE_ID,DOCT_DEPT,\"Desc\",OBJECT_ID) values(:MedicalExamId,:OperateId,:OperateTime,:DoctId,:DoctName,:OperateTypeId,:DoctDept,:Desc,:ObjectId)";

            DbHelper.ExecuteNonQuery(RALRITIX.UtilitiesLib.Utils.Database.ECGCoreConnection, CommandType.Text, sqlText,
                                       new CustomParam(":MedicalExamId", DbType.String, obj.MedicalExamId),
				new CustomParam(":OperateId", DbType.String, obj.OperateId),
				new CustomParam(":OperateTime", DbType.DateTime, obj.OperateTime),
				new CustomParam(":DoctId", DbType.String, obj.DoctId),
				new CustomParam(":DoctName", DbType.String, obj.DoctName),
				new CustomParam(":OperateTypeId", DbType.String, obj.OperateTypeId),
				new CustomParam(":DoctDept", DbType.String, obj.DoctDept),
				new CustomParam(":Desc", DbType.String, obj.Desc),
				new CustomParam(":ObjectId", DbType.String, obj.ObjectId));
				// Marking the object old clears its new and dirty flags, so a second call writes
				// nothing.
				MarkOld();
			}
		}

		#endregion

		#region UPDATE
        internal void Update(OperateRecord obj)
		{
			if (IsDirty)
			{
			string sqlText = "update BUSI.OPERATE_RECORD set OPERATE_TIME=:OperateTime,DOCT_ID=:DoctId,DOCT_NAME=:DoctName,OPERATE_TYPE_ID=:OperateTypeId,DOCT_DEPT=:DoctDept,\"Desc\"=:Desc,OBJECT_ID=:ObjectId where MEDICAL_EXAM_ID=:MedicalExamId  and OPERATE_ID=:OperateId  ";

            // The parameters follow the placeholder order in the SQL: the set columns first, then
            // the two key columns.
            DbHelper.ExecuteNonQuery(RALRITIX.UtilitiesLib.Utils.Database.ECGCoreConnection, CommandType.Text, sqlText,
				new CustomParam(":OperateTime", DbType.DateTime, obj.OperateTime),
				new CustomParam(":DoctId", DbType.String, obj.DoctId),
				new CustomParam(":DoctName", DbType.String, obj.DoctName),
				new CustomParam(":OperateTypeId", DbType.String, obj.OperateTypeId),
				new CustomParam(":DoctDept", DbType.String, obj.DoctDept),
				new CustomParam(":Desc", DbType.String, obj.Desc),
				new CustomParam(":ObjectId", DbType.String, obj.ObjectId),
				new CustomParam(":MedicalExamId", DbType.String, obj.MedicalExamId),
				new CustomParam(":OperateId", DbType.String, obj.OperateId));
			}
		}

		#endregion

		#region DELETE

		internal void DeleteSelf(string medicalExamId, string operateId)
		{
			// Nothing is deleted for a clean object, or for one that is still new and so has no
			// stored row.
			if (!IsDirty) return;
			if (IsNew) return;

		string sqlText = "delete from BUSI.OPERATE_RECORD where MEDICAL_EXAM_ID=:MedicalExamId  and   OPERATE_ID=:OperateId  ";

        DbHelper.ExecuteNonQuery(RALRITIX.UtilitiesLib.Utils.Database.ECGCoreConnection, CommandType.Text, sqlText,
			new CustomParam("MedicalExamId", DbType.String, medicalExamId),
			new CustomParam("OperateId", DbType.String, operateId));
			// MarkNew flags the object as new and dirty again, so its state matches that of an
			// unsaved record.
			MarkNew();
		}

		#endregion

		#endregion  //Data Access

		#region Initialize Private Members

		protected override void Initialize()
		{
			// Gives every string field an empty value, so the setters' Equals calls have a
			// non-null field to call on. The date is built with empty-is-min set to true.
			_medicalExamId = String.Empty;
			_operateId = String.Empty;
			_operateTime = new SmartDate(true);
			_doctId = String.Empty;
			_doctName = String.Empty;
			_operateTypeId = String.Empty;
			_doctDept = String.Empty;
			_desc = String.Empty;
			_objectId = String.Empty;

		}

		#endregion   //Initialize Private Members

		/// <summary>
		/// Exposes the protected MarkOld to same-assembly code, clearing the new and dirty flags.
		/// </summary>
		internal void MarkOldAll()
		{
			MarkOld();
		}
	}
}

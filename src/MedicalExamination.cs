/*
 * Represents one medical examination record as an editable CSLA child object that maps to a single
 * row of BUSI.MEDICAL_EXAMINATION. The static factories send a Criteria holding the exam id
 * through the data portal to the matching DataPortal_Create, Fetch or Delete method.
 * ExsitMedicalExamination counts matching rows directly instead. String setters turn null into
 * empty and call PropertyHasChanged only on a real change. Insert and Update write only when the
 * object is dirty, and UpdateAsServer lets an owner assign the id and choose between them from
 * IsNew.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using RALRITIX.CoreLib.CommandQuery;
using Csla;
using Csla.Validation;
using CslaExtend;
using CslaExtend.Data;
using EntLib.Utilities.Mix;

#endregion

namespace RALRITIX.CoreLib
{
    /// <summary>
    /// MedicalExamination (editable child object).
    /// </summary>
    [Serializable]
    public class MedicalExamination : BusinessBase<MedicalExamination>
    {
        #region Business Properties and Methods

        //declare members
        private string _medicalExamId;
        private string _patientId;
        private string _deviceId;
        private string _deviceType;
        private int _shareStatus;
        /// <summary>
        /// Initialize creates this with emptyIsMin set to true, so an empty date counts as the
        /// minimum date rather than the maximum.
        /// </summary>
        private SmartDate _changeTime;
        private int _examinationStatus;
        /// <summary>
        /// 健康档案ID
        /// </summary>
        [DataObjectField(true, false)]
        public string MedicalExamId
        {
            get { return _medicalExamId; }
        }

        /// <summary>
        /// 病人ID
        /// </summary>
        public string PatientId
        {
            get { return _patientId; }
            set
            {
                // Null is stored as empty so that the Equals call below never runs on a null; this
                // depends on Initialize having set the field to empty.
                if (value == null) value = string.Empty;
                // Assigning the value already held leaves the object clean, because
                // PropertyHasChanged marks it dirty and rechecks the PatientId rules.
                if (!_patientId.Equals(value))
                {
                    _patientId = value;
                    PropertyHasChanged("PatientId");
                }
            }
        }

        /// <summary>
        /// 设备号
        /// </summary>
        public string DeviceId
        {
            get { return _deviceId; }
            set
            {
                // Same null-to-empty rule and change check as PatientId; the 16-character limit is
                // enforced by the rules, not here.
                if (value == null) value = string.Empty;
                if (!_deviceId.Equals(value))
                {
                    _deviceId = value;
                    PropertyHasChanged("DeviceId");
                }
            }
        }

        /// <summary>
        /// 设备类型
        /// </summary>
        public string DeviceType
        {
            get { return _deviceType; }
            set
            {
                // Same pattern as PatientId; the rules limit this value to 50 characters.
                if (value == null) value = string.Empty;
                if (!_deviceType.Equals(value))
                {
                    _deviceType = value;
                    PropertyHasChanged("DeviceType");
                }
            }
        }

        /// <summary>
        /// 共享状态
        /// </summary>
        public int ShareStatus
        {
            get { return _shareStatus; }
            set
            {
                if (!_shareStatus.Equals(value))
                {
                    _shareStatus = value;
                    PropertyHasChanged("ShareStatus");
                }
            }
        }

        /// <summary>
        /// Gets the 'ChangeTime' property.
        /// </summary>
        public DateTime ChangeTime
        {
            // With emptyIsMin set, an empty change time reads as DateTime.MinValue here.
            get { return _changeTime.Date; }
        }
        /// <summary>
        /// Gets/sets the 'ChangeTime' property as string.
        /// </summary>
        public string ChangeTimeString
        {
            get { return _changeTime.Text; }
            set
            {
                if (value == null) value = string.Empty;
                // Equals is given the raw string, and assigning Text parses it into the stored
                // date; the change is reported under ChangeTimeString, not ChangeTime.
                if (!_changeTime.Equals(value))
                {
                    _changeTime.Text = value;
                    PropertyHasChanged("ChangeTimeString");
                }
            }
        }

        /// <summary>
        /// Gets/sets the 'ExaminationStatus' property.
        /// </summary>
        public int ExaminationStatus
        {
            get { return _examinationStatus; }
            set
            {
                if (!_examinationStatus.Equals(value))
                {
                    _examinationStatus = value;
                    PropertyHasChanged("ExaminationStatus");
                }
            }
        }
        /// <summary>
        /// Returns true if self or all child objects are savable.
        /// </summary>
        public override bool IsValid
        {
            get { return base.IsValid; }
        }

        /// <summary>
        /// Returns true if self or any child object is dirty
        /// (has unsaved changes).
        /// </summary>
        public override bool IsDirty
        {
            get { return base.IsDirty; }
        }

        protected override object GetIdValue()
        {
            // The exam id serves as this object's identity for the CSLA base class's Equals and
            // GetHashCode.
            return _medicalExamId;
        }

        private void AddCustomRules()
        {
            // 添加自定义的业务规则
        }

        private void AddCommonRules()
        {
            // The id must be non-empty and at most 32 characters, and the other strings are capped
            // at 16, 16 and 50 characters. For example, a 17-character DeviceId breaks its rule
            // and makes IsValid false.
            ValidationRules.AddRule(CommonRules.StringRequired, "MedicalExamId");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("MedicalExamId", 32));
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("PatientId", 16));
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("DeviceId", 16));
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("DeviceType", 50));
        }

        /// <summary>
        /// Allows derived types to add
        /// their own business rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // Common rules are registered before the custom hook, which adds none.
            AddCommonRules();
            AddCustomRules();
        }

        #endregion

        #region Factory Methods

        ///<summary>
        ///Creates a new <see cref="MedicalExamination"/> object.
        ///</summary>
        ///<returns>A reference to the created <see cref="MedicalExamination"/> object.</returns>
        public static MedicalExamination NewMedicalExamination()
        {
            // Runs the parameterless DataPortal_Create, so the id stays empty and the required
            // rule leaves the object invalid until an id is assigned, for example through
            // UpdateAsServer.
            return DataPortal.Create<MedicalExamination>();
        }

        ///<summary>
        ///Creates a new <see cref="MedicalExamination"/> object.
        ///</summary>
        public static MedicalExamination NewMedicalExamination(string medicalExamId)
        {
            // Seeds the id through Criteria, so the object can be valid as soon as it is created
            // if the id is 1 to 32 characters long.
            return DataPortal.Create<MedicalExamination>(new Criteria(medicalExamId));
        }
        /// <summary>
        /// Factory method. Loads a <see cref="MedicalExamination"/> object.
        /// </summary>
        /// <param name="medicalExamId">The Medical Exam Id.</param>
        /// <returns>A reference to the fetched <see cref="MedicalExamination"/> object.</returns>
        public static MedicalExamination GetMedicalExamination(string medicalExamId)
        {
            return DataPortal.Fetch<MedicalExamination>(new Criteria(medicalExamId));
        }

        /// <summary>
        /// Factory method. Deletes a <see cref="MedicalExamination"/> object.
        /// </summary>
        /// <param name="medicalExamId">The Medical Exam Id.</param>
        public static void DeleteMedicalExamination(string medicalExamId)
        {
            DataPortal.Delete(new Criteria(medicalExamId));
        }

        public static bool ExsitMedicalExamination(string medicalExamId)
        {
            // Bypasses the data portal and builds the SQL text directly. Null becomes empty, and
            // each single quote is doubled so it stays inside the literal: O'1 is sent as 'O''1'.
            // Returns true for any count above zero.
            return ConvertUtils.ToInt32(ScalarCommand.ExecuteDataScalar(System.Data.CommandType.Text,
                string.Format(
                    "select count(MEDICAL_EXAM_ID) from BUSI.MEDICAL_EXAMINATION where MEDICAL_EXAM_ID= '{0}'",
                    (medicalExamId ?? string.Empty).Replace("'", "''")))) > 0;
        }
        #endregion
        #region Data Access

        /// <summary>
        /// Create MedicalExamination
        /// </summary>
        [RunLocal]
        protected override void DataPortal_Create()
        {
            // RunLocal keeps creation on the client. Only the rules run, against the defaults from
            // Initialize, so the empty id starts as a broken rule.
            ValidationRules.CheckRules();
        }

        private void DataPortal_Create(Criteria criteria)
        {
            // The id is set before CheckRules so the required and length rules judge it and not
            // the empty default.
            _medicalExamId = criteria.MedicalExamId;
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Load Medical_Examination.
        /// </summary>
        /// <param name="criteria">The Criteria.</param>
        private void DataPortal_Fetch(Criteria criteria)
        {
            const string sqlCmd =
                "select MEDICAL_EXAM_ID,PATIENT_ID,DEVICE_ID,DEVICE_TYPE,SHARE_STATUS,CHANGE_TIME,EXAMINATION_STATUS " +
                "from busi.medical_examination  where MEDICAL_EXAM_ID=:MedicalExamId";
            using (
                var dr =
                    new SafeDataReaderExtend(
                        CslaExtend.Data.DbHelper.ExecuteReader(UtilitiesLib.Utils.Database.ECGCoreConnection,
                            CommandType.Text, sqlCmd, new CslaExtend.Data.CustomParam(
                                ":MedicalExamId", DbType.String, criteria.MedicalExamId))))
            {
                // Precondition: a row with this id exists, because the columns are read straight
                // after Read without testing its result.
                dr.Read();
                _medicalExamId = dr.GetString("MEDICAL_EXAM_ID");
                _patientId = dr.GetString("PATIENT_ID");
                _deviceId = dr.GetString("DEVICE_ID");
                _deviceType = dr.GetString("DEVICE_TYPE");
                _shareStatus = dr.GetInt32("SHARE_STATUS");
                // Reuses the emptyIsMin flag of the current _changeTime, so a database null gives
                // an empty date that reads as the minimum.
                _changeTime = dr.GetSmartDate("CHANGE_TIME", _changeTime.EmptyIsMin);
                _examinationStatus = dr.GetInt32("EXAMINATION_STATUS");
                dr.NextResult();
            }
        }

        /// <summary>
        /// Inserts a new <see cref="MedicalExamination"/> object in the database.
        /// </summary>
        protected override void DataPortal_Insert()
        {
            // A clean new object is skipped: no row is written and the object stays new.
            if (IsDirty)
            {
                // DBValue sends DBNull for an empty change time, so an unset date is stored as a
                // database null.
                DbHelper.ExecuteNonQuery(UtilitiesLib.Utils.Database.ECGCoreConnection, CommandType.Text,
                                      "insert into BUSI.medical_examination(MEDICAL_EXAM_ID,PATIENT_ID,DEVICE_ID,DEVICE_TYPE,SHARE_STATUS,CHANGE_TIME,EXAMINATION_STATUS) values (:MedicalExamId,:PatientId,:DeviceId,:DeviceType,:ShareStatus,:ChangeTime,:ExaminationStatus)",
                      new CslaExtend.Data.CustomParam("MedicalExamId", DbType.String, _medicalExamId),
            new CslaExtend.Data.CustomParam("PatientId", DbType.String, _patientId),
            new CslaExtend.Data.CustomParam("DeviceId", DbType.String, _deviceId),
            new CslaExtend.Data.CustomParam("DeviceType", DbType.String, _deviceType),
            new CslaExtend.Data.CustomParam("ShareStatus", DbType.Int32, _shareStatus),
            new CslaExtend.Data.CustomParam("ChangeTime", DbType.DateTime, _changeTime.DBValue),
            new CslaExtend.Data.CustomParam("ExaminationStatus", DbType.Int32, _examinationStatus));
                // Clears IsNew and the dirty flag, so a later save through UpdateAsServer takes
                // the update path.
                MarkOld();
            }
        }

        /// <summary>
        /// Updates in the database all changes made to the <see cref="MedicalExamination"/> object.
        /// </summary>
        protected override void DataPortal_Update()
        {
            // Only a dirty object is written. The WHERE clause keys on the exam id, so an update
            // can change every column except the id.
            if (IsDirty)
                CslaExtend.Data.DbHelper.ExecuteNonQuery(UtilitiesLib.Utils.Database.ECGCoreConnection, CommandType.Text,
                                      "update BUSI.MEDICAL_EXAMINATION set PATIENT_ID=:PatientId,DEVICE_ID=:DeviceId,DEVICE_TYPE=:DeviceType,SHARE_STATUS=:ShareStatus,CHANGE_TIME=:ChangeTime,EXAMINATION_STATUS=:ExaminationStatus where MEDICAL_EXAM_ID=:MedicalExamId",
            new CslaExtend.Data.CustomParam(":PatientId", DbType.String, _patientId),
            new CslaExtend.Data.CustomParam(":DeviceId", DbType.String, _deviceId),
            new CslaExtend.Data.CustomParam(":DeviceType", DbType.String, _deviceType),
            new CslaExtend.Data.CustomParam(":ShareStatus", DbType.Int32, _shareStatus),
            new CslaExtend.Data.CustomParam(":ChangeTime", DbType.DateTime, _changeTime.DBValue),
            new CslaExtend.Data.CustomParam(":ExaminationStatus", DbType.Int32, _examinationStatus),
            new CslaExtend.Data.CustomParam(":MedicalExamId", DbType.String, _medicalExamId));
        }

        /// <summary>
        /// Self deletes the <see cref="MedicalExamination"/> object from database.
        /// </summary>
        protected override void DataPortal_DeleteSelf()
        {
            // Reuses the criteria-based delete with this object's own id.
            DataPortal_Delete(new Criteria(_medicalExamId));
        }

        /// <summary>
        /// Deletes Medical_Examination in the database.
        /// </summary>
        /// <param name="criteria">The MedicalExamId.</param>
        private void DataPortal_Delete(Criteria criteria)
        {
            const string sqlCmd = "delete from BUSI.MEDICAL_EXAMINATION where MEDICAL_EXAM_ID=:MedicalExamId";
            // Removes every row that has the given id; if no row matches, nothing is deleted.
            DbHelper.ExecuteNonQuery(UtilitiesLib.Utils.Database.ECGCoreConnection, CommandType.Text, sqlCmd,
                                  new CslaExtend.Data.CustomParam(":MedicalExamId", DbType.String, criteria.MedicalExamId));
        }

        /// <summary>
        /// Lets an owner save this child outside the data portal. The given id replaces the current
        /// one before IsNew picks insert or update, and neither branch writes when the object is
        /// not dirty.
        /// </summary>
        public void UpdateAsServer(string medicalExamId)
        {
            _medicalExamId = medicalExamId;
            if (IsNew)
                DataPortal_Insert();
            else
                DataPortal_Update();
        }
        #endregion
        #region Initialized

        /// <summary>
        /// Carries the exam id through the data portal; the portal call that is made (Create, Fetch
        /// or Delete) decides which DataPortal method gets it.
        /// </summary>
        [Serializable]
        private class Criteria
        {
            private string _medicalExamId;
            public string MedicalExamId
            {
                get { return _medicalExamId; }
                set { _medicalExamId = value; }
            }
            
            public Criteria(string medicalExamId)
            {
                MedicalExamId = medicalExamId;
            }
        }
        /// <summary>
        /// Initialize properties
        /// </summary>
        protected override void Initialize()
        {
            // Strings start as empty, not null, because the setters call Equals on the current
            // field value. ShareStatus and ExaminationStatus keep their default of zero.
            _medicalExamId = String.Empty;
            _patientId = String.Empty;
            _deviceId = String.Empty;
            _deviceType = String.Empty;
            _changeTime = new SmartDate(true);
        }
        #endregion

        /// <summary>
        /// Protected so that instances come from the factories or from a derived type. MarkAsChild
        /// makes this a child object, so it is meant to be saved through an owner and not on its
        /// own.
        /// </summary>
        protected MedicalExamination()
        {
            /* require use of factory method */
            MarkAsChild();
        }
        /// <summary>
        /// Setting DisableIEditableObject makes data binding's BeginEdit, CancelEdit and EndEdit
        /// calls do nothing on this object.
        /// </summary>
        private void SetUnEdit()
        {
            DisableIEditableObject = true;
        }
        /// <summary>
        /// Public wrapper so an owner can clear IsNew and the dirty flag after saving this object
        /// itself.
        /// </summary>
        public void MarkOldAll()
        {
            MarkOld();
        }
    }
}

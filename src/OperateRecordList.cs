/*
 * Holds the editable operate records of one medical examination and persists them.
 * GetOperateRecordList loads every BUSI.OPERATE_RECORD row for a medical exam ID through a bound
 * parameter. DeleteOperateRecordList removes all of those rows. The lookup, Assign and Remove
 * helpers work by OperateId. UpdateAsServer writes pending changes: removed records first, then
 * inserts for new records and updates for the rest.
 */
using System;
using Csla;
using CslaExtend;
using System.Data;
using Csla.Data;
using RALRITIX.UtilitiesLib.Utils;
using Csla.Validation;
namespace RALRITIX.CoreLib
{
    [Serializable]
    public class OperateRecordList : BusinessListBase<OperateRecordList, OperateRecord>
    {
        #region 业务属性方法

        /// <summary>
        /// Returns the first record whose OperateId matches, or null. It calls Equals on each
        /// record's OperateId, whereas GetItem and Contains use the null-tolerant == comparison.
        /// </summary>
        public OperateRecord this[string OperateId]
        {
            get
            {
                foreach (OperateRecord ctsl in this)
                {

                    if (ctsl.OperateId.Equals(OperateId))
                    {
                        return ctsl;
                    }
                }
                return null;
            }
        }

        public OperateRecord GetItem(string OperateId)
        {
            foreach (OperateRecord ctsl in this)
            {

                if (ctsl.OperateId == OperateId)
                {
                    return ctsl;
                }
            }
            return null;
        }
        /// <summary>
        /// Creates a record only when none with this OperateId is in the list, so Assign never adds
        /// a duplicate.
        /// </summary>
        public void Assign(string OperateId)
        {

            if (!Contains(OperateId))
            {
                OperateRecord ctsl = OperateRecord.NewOperateRecord();
                ctsl.OperateId = OperateId;

                Add(ctsl);
            }
        }




        /// <summary>
        /// Stops after the first match because removing an item changes the collection being
        /// enumerated, and continuing the foreach would then throw.
        /// </summary>
        public void Remove(string OperateId)
        {

            foreach (OperateRecord ctsl in this)
            {

                if (ctsl.OperateId.Equals(OperateId))
                {
                    Remove(ctsl);
                    break;
                }
            }
        }


        public bool Contains(string OperateId)
        {
            foreach (OperateRecord ctsl in this)
            {

                if (ctsl.OperateId == OperateId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks only at records that were removed but not yet written back.
        /// </summary>
        public bool ContainsDeleted(string OperateId)
        {

            foreach (OperateRecord ctsl in DeletedList)
            {
                if (ctsl.OperateId.Equals(OperateId))
                {
                    return true;
                }
            }
            return false;
        }


        #endregion

        #region Factory Methods


        private OperateRecordList()
        { /* require use of factory method */ }

        /// <summary>
        /// 创建新操作记录列表实例
        /// </summary>
        /// <returns>操作记录列表实例</returns>
        public static OperateRecordList NewOperateRecordList()
        {
            return DataPortal.Create<OperateRecordList>();
        }
        /// <summary>
        /// 读出全部记录
        /// </summary>
        /// <returns>操作记录列表实例</returns>
        public static OperateRecordList GetOperateRecordList(string medicalExamId)
        {
            return DataPortal.Fetch<OperateRecordList>(new Criteria(medicalExamId));
        }

        public static void DeleteOperateRecordList(string MedicalExamId)
        {
            DataPortal.Delete(new Criteria(MedicalExamId));
        }
        /// <summary>
        /// 写入更新
        /// </summary>
        public void UpdateAsServer(string medicalExamId)
        {

            // List-changed events are suppressed while records are written and turned back on at
            // the end.
            this.RaiseListChangedEvents = false;

            // Deletions run first. The deleted list is then emptied so the same records are not
            // deleted again on a later call.
            foreach (OperateRecord ctsl in this.DeletedList)
            {
                ctsl.DeleteSelf(ctsl.MedicalExamId,ctsl.OperateId);
            }

            this.DeletedList.Clear();

            foreach (OperateRecord ctsl in this)
            {
                // New records are inserted under the medicalExamId passed in, not their own. Every
                // other record is updated whether or not it changed.
                if (ctsl.IsNew)
                {
                    ctsl.Insert(ctsl,medicalExamId);
                }
                else
                {
                    ctsl.Update(ctsl);
                }
            }


            this.RaiseListChangedEvents = true;

        }


        #endregion

        #region Data Access

        // called to retrieve not-undoable list data
        private void DataPortal_Fetch(Criteria criteria)
        {            

            // The exam ID goes in as a bound parameter; "Desc" is quoted because DESC is an SQL
            // keyword.
            using (SafeDataReaderExtend dr = new SafeDataReaderExtend(
                CslaExtend.Data.DbHelper.ExecuteReader(Database.ECGCoreConnection,  
                    CommandType.Text,
                    @"select MEDICAL_EXAM_ID,OPERATE_ID,OPERATE_TIME,DOCT_ID,DOCT_NAME,OPERATE_TYPE_ID,DOCT_DEPT,""Desc"",OBJECT_ID from BUSI.OPERATE_RECORD where MEDICAL_EXAM_ID=:MedicalExamId"
                    , new CslaExtend.Data.CustomParam(":MedicalExamId", DbType.String, criteria.MedicalExamId))))
            {
                // Events are suppressed while rows are added one by one.
                this.RaiseListChangedEvents = false;
                while (dr.Read())
                {
                    Add(OperateRecord.GetOperateRecord(dr));
                }
                this.RaiseListChangedEvents = true;
            }
        }
        /// <summary>
        /// Removes every operate record of the exam in one statement, without loading them first.
        /// </summary>
        private void DataPortal_Delete(Criteria criteria)
        {
            CslaExtend.Data.DbHelper.ExecuteNonQuery(Database.ECGCoreConnection, CommandType.Text,
                @"delete from BUSI.OPERATE_RECORD where MEDICAL_EXAM_ID=:MedicalExamId",
                new CslaExtend.Data.CustomParam(":MedicalExamId", DbType.String, criteria.MedicalExamId));
        }
        /// <summary>
        /// Forwards to each record's own MarkOldAll.
        /// </summary>
        public void MarkOldAll()
        {
            foreach (OperateRecord info in this)
            {
                info.MarkOldAll();
            }
        }

        #endregion

        #region Criteria

        private class Criteria
        {
            private string _medicalExamId;
            public string MedicalExamId
            {

                set
                {
                    _medicalExamId = value;
                }
                get
                {

                    return _medicalExamId;
                }
            }
            public Criteria(string medicalExamId)
            {
                MedicalExamId = medicalExamId;
            }

        }

        #endregion

    }
}

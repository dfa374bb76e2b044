/*
 * Builds a per-doctor workload report. It counts distinct examinations per test type, once for
 * operate type '2' and once for operate types '5' or '6'. With no condition it calls the
 * busi.get_viewdoctcount stored procedure on the dictionary connection. With a condition it builds
 * a query over busi.doct on the core connection, splicing the condition into every subquery and an
 * alias-rewritten copy into the outer filter. Each row becomes a DoctRead, and GetDataTable copies
 * a given list into an eight-column table.
 */
using System;
using Csla;
using CslaExtend;
using RALRITIX.UtilitiesLib.Utils;
using System.Data;
using Csla.Data;

namespace RALRITIX.CoreLib.Doct
{
    /// <summary>
    /// 医师工作量统计
    /// </summary>
    [Serializable]
    public class DoctReadList : ReadOnlyListBase<DoctReadList, DoctRead>
    {
        #region Business Methods

        private DoctReadList() { }

        #endregion

        #region Factory Methods

        /// <summary>
        /// where is raw SQL appended verbatim; it should start with "and" and refer to busi.doct
        /// columns through the alias tt.
        /// </summary>
        public static DoctReadList GetDoctReadList(string where)
        {
            return DataPortal.Fetch<DoctReadList>(new Criteria(where));
        }

        #endregion

        #region Data Access

        // called to retrieve not-undoable list data
        private void DataPortal_Fetch(Criteria criteria)
        {
            // Criteria.Where never returns null, so an unset or empty condition takes the
            // stored-procedure path.
            if (string.IsNullOrEmpty(criteria.Where))
            {
                using (SafeDataReaderExtend dr = new SafeDataReaderExtend(CslaExtend.Data.DbHelper.ExecuteReader(Database.DictMaintConnection, CommandType.StoredProcedure, @"busi.get_viewdoctcount")))
                {

                    IsReadOnly = false;
                    while (dr.Read())
                    {
                        Add(DoctRead.GetDoctRead(dr));
                    }
                    IsReadOnly = true;
                }
            }
            else
            {
                // The subqueries alias busi.doct as tt and the outer query uses t, so the outer
                // copy swaps the prefix: " and tt.dept_code='01'" becomes " and t.dept_code='01'".
                string strSql = criteria.Where.Replace("tt.", "t.");

                // Each subquery counts distinct medical_exam_id, so several records for one exam
                // count once. Each also matches on test_type_id or parent_id, so child types roll
                // up into their parent code 1000, 2000, 3000 or 4000. Subqueries tie to the outer
                // row by true_name. The outer SELECT adds the four type-'2' counts into countSum
                // and the four Diagnose counts into Diagnosecount, then sorts by countSum
                // descending and then Diagnoseabp.
                string strSqlSumEcg = " select m.true_name,m.main_dept_name,m.id,m.ecg,m.hotler,m.cases,m.abp, (m.ecg+m.hotler+m.cases+m.abp) as countSum, m.Diagnoseecg,m.Diagnosehotler,m.Diagnosecases,m.Diagnoseabp,(m.Diagnoseecg+m.Diagnosehotler+m.Diagnosecases+m.Diagnoseabp) as Diagnosecount from ( select t.true_name,t.main_dept_name,t.id,(select count(distinct tt.medical_exam_id) from busi.doct tt where(tt.test_type_id='1000' or tt.parent_id='1000') and tt.true_name=t.true_name and tt.operate_type_id='2' "
                    + criteria.Where + " )as ecg,(select count(distinct tt.medical_exam_id) from busi.doct tt where(tt.test_type_id='2000' or tt.parent_id='2000') and tt.true_name=t.true_name and tt.operate_type_id='2' "
                    + criteria.Where + ")as hotler,(select count(distinct tt.medical_exam_id) "
                     + "from busi.doct tt where(tt.test_type_id='3000' or tt.parent_id='3000') and tt.true_name=t.true_name and tt.operate_type_id='2' "
                     + criteria.Where + ")as cases,(select count(distinct tt.medical_exam_id) from busi.doct tt where(tt.test_type_id='4000' or tt.parent_id='4000') and tt.true_name=t.true_name and tt.operate_type_id='2' "
                     + criteria.Where + ")as abp,"
                     + "(select count(distinct tt.medical_exam_id) from busi.doct tt where(tt.test_type_id='1000' or tt.parent_id='1000') and tt.true_name=t.true_name and (tt.operate_type_id='5' or tt.operate_type_id='6') " + criteria.Where + " )as Diagnoseecg,(select count(distinct tt.medical_exam_id) from busi.doct tt where(tt.test_type_id='2000' or tt.parent_id='2000') and tt.true_name=t.true_name and (tt.operate_type_id='5' or tt.operate_type_id='6') " + criteria.Where + ")as Diagnosehotler,(select count(distinct tt.medical_exam_id) from busi.doct tt where(tt.test_type_id='3000' or tt.parent_id='3000') and tt.true_name=t.true_name and (tt.operate_type_id='5' or tt.operate_type_id='6') " + criteria.Where + ")as Diagnosecases,(select count(distinct tt.medical_exam_id) from busi.doct tt where(tt.test_type_id='4000' or tt.parent_id='4000') and tt.true_name=t.true_name and (tt.operate_type_id='5' or tt.operate_type_id='6') " + criteria.Where + ")as Diagnoseabp"
                     + "    from busi.doct t   where 1=1 "
                     + strSql +
                     "  group by t.true_name,t.main_dept_name,t.id    order by t.main_dept_name desc) m order by countSum desc,Diagnoseabp";                    

                using (SafeDataReaderExtend dr = new SafeDataReaderExtend(CslaExtend.Data.DbHelper.ExecuteReader(Database.ECGCoreConnection, CommandType.Text, strSqlSumEcg)))
                {

                    IsReadOnly = false;
                    while (dr.Read())
                    {
                        Add(DoctRead.GetDoctRead(dr));
                    }
                    IsReadOnly = true;
                }
            }

        }

        #endregion

        #region Criteria

        [Serializable()]
        private class Criteria
        {
            private string where;
            public string Where
            {
                get
                {
                    // Replaces null with the empty string on first read, so the emptiness test and
                    // the concatenation both see "".
                    if (this.where == null)
                        this.where = string.Empty;
                    return this.where;
                }
            }
            public Criteria()
            {
            }
            public Criteria(string where)
            {
                this.where = where;
            }
        }

        #endregion

        /// <summary>
        /// 将医师工作量列表转换为数据表
        /// </summary>
        /// <param name="doctReadList">医师工作量列表</param>
        /// <returns></returns>
        public System.Data.DataTable GetDataTable(DoctReadList doctReadList)
        {
            // Columns take no data type and so default to string.
            const int cols = 8;
            DataTable dt = new DataTable();
            for (int i = 0; i < cols; i++)
            {
                DataColumn column = new DataColumn();
                dt.Columns.Add(column);
            }
            dt.Columns[0].ColumnName = "医师编号";
            dt.Columns[1].ColumnName = "医师姓名";
            dt.Columns[2].ColumnName = "科室名称";
            dt.Columns[3].ColumnName = "静息心电";
            dt.Columns[4].ColumnName = "运动平板";
            dt.Columns[5].ColumnName = "运动心电";
            dt.Columns[6].ColumnName = "动态血压";
            dt.Columns[7].ColumnName = "检查人数";
           
            //填入数据
            if (doctReadList != null && doctReadList.Count > 0)
            {
                // Columns 3 to 6 take CountEcg, CountCase, CountHotler and CountAbp in that order,
                // and column 7 takes CountSum. The Diagnose counts are not exported, and a null or
                // empty list yields headers only.
                for (int i = 0; i < doctReadList.Count; i++)
                {
                    DataRow newRow = dt.NewRow();                  
                    newRow[0] = doctReadList[i].Id;
                    newRow[1] = doctReadList[i].TrueName;
                    newRow[2] = doctReadList[i].MainDeptName;
                    newRow[3] = doctReadList[i].CountEcg;
                    newRow[4] = doctReadList[i].CountCase;
                    newRow[5] = doctReadList[i].CountHotler;
                    newRow[6] = doctReadList[i].CountAbp;
                    newRow[7] = doctReadList[i].CountSum;                   

                    //新行加入表格中
                    dt.Rows.Add(newRow);
                }
            }            

            return dt;
        }
    }
}

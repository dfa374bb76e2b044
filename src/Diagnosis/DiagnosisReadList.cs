/*
 * Queries diagnosed records from busi.diagnose under a caller-supplied SQL condition and turns
 * them into a DataTable with Chinese headers. GetDiagnosisReadList stores the condition in
 * Criteria. DataPortal_Fetch appends it after "where 1=1" and builds one DiagnosisRead per row.
 * GetDataTable copies a given list into a sixteen-column table. Rows without a diagnose value are
 * always excluded, and results are ordered by patient name.
 */
using System;
using Csla;
using CslaExtend;
using RALRITIX.UtilitiesLib.Utils;
using System.Data;
using Csla.Data;

namespace RALRITIX.CoreLib.Diagnosis
{
    /// <summary>
    /// 诊断查询
    /// </summary>
    [Serializable]
    public class DiagnosisReadList : ReadOnlyListBase<DiagnosisReadList, DiagnosisRead>
    {
        #region Business Methods

        private DiagnosisReadList() { }

        #endregion

        #region Factory Methods

        /// <summary>
        /// where is raw SQL inserted verbatim and should begin with "and", for example " and
        /// d.dept_name='X'".
        /// </summary>
        public static DiagnosisReadList GetDiagnosisReadList(string where)
        {
            return DataPortal.Fetch<DiagnosisReadList>(new Criteria(where));
        }

        #endregion

        #region Data Access

        // called to retrieve not-undoable list data
        private void DataPortal_Fetch(Criteria criteria)
        {
            // The condition sits between "1=1" and the fixed "and d.diagnose is not null". A null
            // Where concatenates as an empty string, so it yields every diagnosed row.
            string strSql = @"select d.QTC,d.T,d.QRS,d.PW,d.QRSD,d.PR,d.HR,d.QT,d.P,d.report_doct_name,d.name,d.age,d.gender_name,d.diagnose,d.dept_name,d.report_time,d.medical_exam_id from busi.diagnose d  where 1=1 " 
                + criteria.Where + " and d.diagnose is not null order by d.name";


            using (SafeDataReaderExtend dr = new SafeDataReaderExtend(
                CslaExtend.Data.DbHelper.ExecuteReader(Database.ECGCoreConnection,
                    CommandType.Text,
                    strSql)))
            {
                // Add is permitted only while IsReadOnly is false, so the flag is lifted for the
                // load loop and restored afterwards.
                IsReadOnly = false;
                while (dr.Read())
                {
                    Add(DiagnosisRead.GetDiagnosisRead(dr));
                }
                IsReadOnly = true;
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
                { return this.where; }
                set
                {
                    if (this.where == null)
                        this.where = string.Empty;
                }
            }
            public Criteria()
            {
            }
            /// <summary>
            /// Stores the parameter as given; a null is kept and only matters when the SQL text is
            /// built.
            /// </summary>
            public Criteria(string @where)
            {
                this.where = where;
            }
        }

        #endregion

        /// <summary>
        /// 将诊断列表转换为数据表
        /// </summary>
        /// <param name="diagnosisReadList">诊断列表</param>
        /// <returns></returns>
        public System.Data.DataTable GetDataTable(DiagnosisReadList diagnosisReadList)
        {
            // The columns get no data type, so they use the DataColumn default of string.
            const int cols = 16;
            DataTable dt = new DataTable();
            for (int i = 0; i < cols; i++)
            {
                DataColumn column = new DataColumn();
                dt.Columns.Add(column);
            }
            // Demographics and report details come first, then the nine measurements, then the
            // diagnosis text. This order differs from the SELECT list.
            dt.Columns[0].ColumnName = "患者姓名";
            dt.Columns[1].ColumnName = "性别";
            dt.Columns[2].ColumnName = "年龄";
            dt.Columns[3].ColumnName = "诊断医师";
            dt.Columns[4].ColumnName = "科室名称";
            dt.Columns[5].ColumnName = "诊断时间";
            dt.Columns[6].ColumnName = "QTC";
            dt.Columns[7].ColumnName = "T";
            dt.Columns[8].ColumnName = "QRS";
            dt.Columns[9].ColumnName = "PW";
            dt.Columns[10].ColumnName = "QRSD";
            dt.Columns[11].ColumnName = "PR";
            dt.Columns[12].ColumnName = "HR";
            dt.Columns[13].ColumnName = "QT";
            dt.Columns[14].ColumnName = "P";
            dt.Columns[15].ColumnName = "诊断";
            //填入数据
            if (diagnosisReadList != null && diagnosisReadList.Count > 0)
            {
                for (int i = 0; i < diagnosisReadList.Count; i++)
                {
                    DataRow newRow = dt.NewRow();                  
                    newRow[0] = diagnosisReadList[i].Name;
                    newRow[1] = diagnosisReadList[i].GenderName;
                    newRow[2] = diagnosisReadList[i].Age;
                    newRow[3] = diagnosisReadList[i].DoctName;
                    newRow[4] = diagnosisReadList[i].DeptName;
                    newRow[5] = diagnosisReadList[i].ReportTime;
                    newRow[6] = diagnosisReadList[i].Qtc;
                    newRow[7] = diagnosisReadList[i].T;
                    newRow[8] = diagnosisReadList[i].Qrs;
                    newRow[9] = diagnosisReadList[i].Pw;
                    newRow[10] = diagnosisReadList[i].Qrsd;
                    newRow[11] = diagnosisReadList[i].Pr;
                    newRow[12] = diagnosisReadList[i].Hr;
                    newRow[13] = diagnosisReadList[i].Qt;
                    newRow[14] = diagnosisReadList[i].P;
                    newRow[15] = diagnosisReadList[i].Diagnose;

                    //新行加入表格中
                    dt.Rows.Add(newRow);
                }
            }

            return dt;
        }
    }
}

/*
 * Loads a per-department report of device count, user count and count of operate records of type
 * '2', then flattens it into a DataTable. GetApplyReadList wraps a raw SQL condition in Criteria,
 * whose constructor splits it into a department part and an operate-time part. DataPortal_Fetch
 * splices both parts into SQL text and turns each reader row into an ApplyRead. GetDataTable works
 * on whatever list it is passed, not on the instance it is called on.
 */
using System;
using Csla;
using CslaExtend;
using RALRITIX.UtilitiesLib.Utils;
using System.Data;
using Csla.Data;

namespace RALRITIX.CoreLib.Apply
{
    /// <summary>
    ///科室易用度报表查询
    /// </summary> 
    [Serializable]
    public class ApplyReadList : ReadOnlyListBase<ApplyReadList, ApplyRead>
    {
        #region Business Methods

        private ApplyReadList() { }

        #endregion

        #region Factory Methods

        /// <summary>
        /// The where text is SQL appended verbatim, so each condition in it should start with
        /// "and".
        /// </summary>
        public static ApplyReadList GetApplyReadList(string where)
        {
            return DataPortal.Fetch<ApplyReadList>(new Criteria(where));
        }

        #endregion

        #region Data Access

        // called to retrieve not-undoable list data
        private void DataPortal_Fetch(Criteria criteria)
        {
            // Used only when both Criteria parts are empty; it reads the three counts as stored
            // columns of busi.dept instead of counting them.
            string strSql = @"select t.code,t.name,t.deviceNum,t.userNum,t.operateNum from busi.dept t ";

            if(!(string.IsNullOrEmpty(criteria.Where)&&string.IsNullOrEmpty(criteria.DeptName)))
            {
                // Criteria.Where lands inside the operate-record subquery, so it narrows only
                // operateNum. DeptName follows "where 1=1" and decides which departments appear at
                // all. Rows come out busiest first: by operateNum, then userNum, then deviceNum.
                strSql = "select d.code,d.name,(select count(de.device_id) from dict.device_dict de where de.dept_code=d.code) as deviceNum "
                    + ",(select count(u.id) from up.users u where u.main_dept_code=d.code) as userNum, "
                    + "(select count(*) from busi.operate_record o where o.operate_type_id='2' and o.doct_dept=d.code "
                  + criteria.Where +
                ") as operateNum from dict.dept_dict d where 1=1 "+criteria.DeptName+" order by operateNum desc,userNum desc,deviceNum";
            }

            using (SafeDataReaderExtend dr = new SafeDataReaderExtend(
                CslaExtend.Data.DbHelper.ExecuteReader(Database.ECGCoreConnection, CommandType.Text, strSql)))
            {
                // The read-only list refuses Add until IsReadOnly is lifted, and it is locked
                // again once all rows are in.
                IsReadOnly = false;
                while (dr.Read())
                {
                    Add(ApplyRead.GetApplyRead(dr));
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
            private string deptName;
            public string DeptName
            {
                get { return deptName; }
                set 
                { if (this.deptName == null)
                        this.deptName = string.Empty;   
                }
            }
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
            /// Everything before the four characters that precede "o.operate_time" becomes the
            /// department filter, and the rest becomes the time filter. For "and
            /// o.operate_time&gt;x" the index is 4, so DeptName is empty and Where is the whole
            /// string. The marker must sit at least four characters in, or Substring throws. Text
            /// without the marker goes entirely to DeptName; an empty string leaves both parts
            /// empty, which selects the default query.
            /// </summary>
            public Criteria(string @where)
            {
                if (@where.Contains("o.operate_time"))
                {
                    
                    int index = @where.IndexOf("o.operate_time");
                    //前一个and
                    deptName = @where.Substring(0,index-4);
                    //后一个and
                    this.where = @where.Substring(index - 4); 
                }
                else {
                    this.deptName = @where;
                }
            }
        }

        #endregion

        /// <summary>
        /// 将科室易用度列表转换为数据表
        /// </summary>
        /// <param name="applyReadList">科室易用度列表</param>
        /// <returns></returns>
        public System.Data.DataTable GetDataTable(ApplyReadList applyReadList)
        {
            // Headers are set by position. Values go in as name, UserNum, OperateNum, DeviceNum,
            // which differs from the SQL column order.
            const int cols = 4;
            DataTable dt = new DataTable();
            for (int i = 0; i < cols; i++)
            {
                DataColumn column = new DataColumn();
                dt.Columns.Add(column);
            }
            dt.Columns[0].ColumnName = "科室名称";
            dt.Columns[1].ColumnName = "医师数量";
            dt.Columns[2].ColumnName = "科室工作量";
            dt.Columns[3].ColumnName = "科室设备量";


            //填入数据
            if (applyReadList != null && applyReadList.Count > 0)
            {
                for (int i = 0; i < applyReadList.Count; i++)
                {
                    DataRow newRow = dt.NewRow();
                    newRow[0] = applyReadList[i].Name;
                    newRow[1] = applyReadList[i].UserNum;
                    newRow[2] = applyReadList[i].OperateNum;
                    newRow[3] = applyReadList[i].DeviceNum;
                    
                    //新行加入表格中
                    dt.Rows.Add(newRow);
                }
            }

            return dt;
        }
    }
}

/*
 * Fetches the whole department dictionary, ordered by name, into a read-only CSLA list of
 * DepartmentRead items. It goes through the data portal, which invokes DataPortal_Fetch with the
 * empty Criteria.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using RALRITIX.UtilitiesLib.Utils;
using CslaExtend;
using CslaExtend.Data;

namespace RALRITIX.CoreLib.Doct
{
    [Serializable]
    public class DepartmentReadList : Csla.ReadOnlyListBase<DepartmentReadList, DepartmentRead>
    {
        /// <summary>
        /// The constructor is private, so outside code gets a list only from GetDepartmentReadList;
        /// the data portal still creates the instance itself.
        /// </summary>
        private DepartmentReadList()
        { }

        public static DepartmentReadList GetDepartmentReadList()
        {
            return Csla.DataPortal.Fetch<DepartmentReadList>(new Criteria());
        }
        #region DATA ACCESS
        [Serializable]
        private class Criteria
        {
        }

        private void DataPortal_Fetch(Criteria criteria)
        {
            // The order by clause on NAME sets the order of the items in the returned list.
            string sqlText =
                "select CODE,NAME,ALIAS,OUT_IN_PATIENT,INTERNAL_SURGERY,INPUT_CODE,PARENT_ID,ORDER_ID from DICT.DEPT_DICT order by name ";

            using (var dr = new SafeDataReaderExtend(DbHelper.ExecuteReader(Database.ECGCoreConnection,
                CommandType.Text, sqlText)))
            {
                // The list is opened for the load loop and closed again afterwards, so callers
                // cannot add items.
                IsReadOnly = false;
                while (dr.Read())
                {
                    Add(DepartmentRead.GetDepartmentRead(dr));
                }
                IsReadOnly = true;
            }
        }
        #endregion
    }
}

/*
 * Fetches the top-level test types, those whose parent_id is null or the empty string, over the
 * dictionary connection and wraps each row as a DiagnosisTypeRead.
 */
using System;
using Csla;
using CslaExtend;
using RALRITIX.UtilitiesLib.Utils;
using System.Data;
using Csla.Data;

namespace RALRITIX.CoreLib.Device
{
    /// <summary>
    /// 检查类型列表(顶级检查类型)
    /// </summary>
    [Serializable()]
    public class DiagnosisTypeReadList : ReadOnlyListBase<DiagnosisTypeReadList, DiagnosisTypeRead>
    {
        #region Business Methods

        private DiagnosisTypeReadList() { }

        #endregion

        #region Factory Methods

        public static DiagnosisTypeReadList GetDiagnosisTypeReadList()
        {
            return DataPortal.Fetch<DiagnosisTypeReadList>(new Criteria());
        }

        #endregion

        #region Data Access

        // called to retrieve not-undoable list data
        private void DataPortal_Fetch(Criteria criteria)
        {
            // Both null and '' are tested so either form marks a root type; rows pointing at a
            // parent are left out.
            string sql = @"select t.test_type_id,t.test_type_name from dict.test_type t where t.parent_id is null or t.parent_id=''";
           

            using (SafeDataReaderExtend dr = new SafeDataReaderExtend(
                CslaExtend.Data.DbHelper.ExecuteReader(Database.DictMaintConnection, CommandType.Text, sql)))
            {
                // Add is allowed only while IsReadOnly is false; the list is locked again after
                // the last row.
                IsReadOnly = false;
                while (dr.Read())
                {
                    Add(DiagnosisTypeRead.GetDiagnosisTypeRead(dr));
                }
                IsReadOnly = true;
            }
        }

        #endregion

        #region Criteria

        /// <summary>
        /// Carries no data; it exists so DataPortal.Fetch can route to the DataPortal_Fetch
        /// overload that takes this type.
        /// </summary>
        [Serializable()]
        private class Criteria
        {
        }

        #endregion

    }
}

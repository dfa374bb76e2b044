/*
 * Loads every row of the diagnosis dictionary table into a read-only CSLA list of
 * DiagnosisDictRead items. The static factory goes through the data portal, which calls
 * DataPortal_Fetch with the empty Criteria; that method reads the rows and builds one item per
 * row.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CslaExtend;
using CslaExtend.Data;
using Csla;

namespace RALRITIX.CoreLib.Diagnosis
{
    [Serializable]
    public class DiagnosisDictReadList : ReadOnlyListBase<DiagnosisDictReadList, DiagnosisDictRead>
    {
        public DiagnosisDictReadList()
        { }

        public static DiagnosisDictReadList GetDiagnosisDictReadList()
        {
            return DataPortal.Fetch<DiagnosisDictReadList>(new Criteria());
        }


        [Serializable]
        private class Criteria
        { }

        private void DataPortal_Fetch(Criteria criteria)
        {
            string sqlText = "select d.diagnosis_code,d.diagnosis_name from dict.diagnosis_dict d";

            using (var dr = new SafeDataReaderExtend(DbHelper.ExecuteReader(RALRITIX.UtilitiesLib.Utils.Database.ECGCoreConnection, CommandType.Text, sqlText)))
            {
                // The list is unlocked only for the load loop, because Add is refused while the
                // list is read-only.
                IsReadOnly = false;
                while (dr.Read())
                {
                    Add(DiagnosisDictRead.GetDiagnosisDictRead(dr));
                }
                IsReadOnly = true;
            }
        }
    }
}

/*
 * Loads the gender dictionary (code and name, ordered by order_id) as a read-only list, with one
 * GenderDictRead per reader row. GetGenderDictReadList takes no arguments and always returns the
 * full dictionary.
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
    /// 性别
    /// </summary>
    [Serializable]
    public class GenderDictReadList : ReadOnlyListBase<GenderDictReadList, GenderDictRead>
    {
        #region Business Methods

        private GenderDictReadList() { }

        #endregion

        #region Factory Methods

        public static GenderDictReadList GetGenderDictReadList()
        {
            return DataPortal.Fetch<GenderDictReadList>(new Criteria());
        }

        #endregion

        #region Data Access

        // called to retrieve not-undoable list data
        private void DataPortal_Fetch(Criteria criteria)
        {            

            using (SafeDataReaderExtend dr = new SafeDataReaderExtend(
                CslaExtend.Data.DbHelper.ExecuteReader(Database.DictMaintConnection,CommandType.Text,@"select gender_code,gender_name from DICT.gender_dict order by order_id ")))
            {
                // Lifts the read-only flag only for the load loop, then restores it so callers
                // cannot change the list.
                IsReadOnly = false;
                while (dr.Read())
                {
                    Add(GenderDictRead.GetGenderDictRead(dr));
                }
                IsReadOnly = true;
            }
        }

        #endregion

        #region Criteria

        /// <summary>
        /// Empty type used only so DataPortal.Fetch selects DataPortal_Fetch(Criteria).
        /// </summary>
        [Serializable()]
        private class Criteria
        {
        }

        #endregion

    }
}

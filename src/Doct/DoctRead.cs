/*
 * Carries one doctor's per-category totals, read from a single reader row. The Count values are
 * fixed once the private constructor copies them. The Diagnose values and Id have public setters
 * and can be overwritten after loading. Only code in the same assembly can build an instance,
 * through GetDoctRead.
 */
using System;
using System.ComponentModel;
using CslaExtend;

namespace RALRITIX.CoreLib.Doct
{
    [Serializable]
    public class DoctRead : Csla.ReadOnlyBase<DoctRead>
    {
        private string _id;
        private string _trueName;
        private string _mainDeptName;

        /// <summary>
        /// These counts come from the ecg, hotler, cases, abp and countSum columns. countSum is
        /// taken from the query as it is, not computed here from the four other counts.
        /// </summary>
        private int _countEcg;
        private int _countHotler;
        private int _countCase;
        private int _countAbp;
        private int _countSum;

        /// <summary>
        /// These are read from columns named Diagnose followed by the category. The cases value
        /// maps to Diagnosecases and the total maps to Diagnosecount.
        /// </summary>
        private int _diagnoseEcg;
        private int _diagnoseHotler;
        private int _diagnoseCases;
        private int _diagnoseAbp;
        private int _diagnoseCount;

        /// <summary>
        /// The setters in this class assign the field directly and raise no change notification.
        /// </summary>
        public int DiagnoseCount
        {
            get { return _diagnoseCount; }
            set { _diagnoseCount = value; }
        }

        public int DiagnoseAbp
        {
            get { return _diagnoseAbp; }
            set { _diagnoseAbp = value; }
        }

        public int DiagnoseCases
        {
            get { return _diagnoseCases; }
            set { _diagnoseCases = value; }
        }

        public int DiagnoseHotler
        {
            get { return _diagnoseHotler; }
            set { _diagnoseHotler = value; }
        }

        public int DiagnoseEcg
        {
            get { return _diagnoseEcg; }
            set { _diagnoseEcg = value; }
        }

        /// <summary>
        /// DataObjectField(true, false) marks Id as a primary key that is not an identity column,
        /// for data-binding tools. The object's own identity value is the true name instead.
        /// </summary>
        [DataObjectField(true, false)]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string TrueName
        {
            get { return _trueName; }
        }
        public string MainDeptName
        {
            get { return _mainDeptName; }
        }
        public int CountEcg
        {
            get { return _countEcg; }
        }
        public int CountHotler
        {
            get { return _countHotler; }
        }
        public int CountCase
        {
            get { return _countCase; }
        }
        public int CountAbp
        {
            get { return _countAbp; }
        }
        public int CountSum
        {
            get { return _countSum; }
        }


        /// <summary>
        /// Identity is based on the true name, so two rows with the same name share an identity
        /// value.
        /// </summary>
        protected override object GetIdValue()
        {
            return _trueName;
        }
        

        /// <summary>
        /// Ids and names are read as strings, and every count is read through GetInt32 from the
        /// current row.
        /// </summary>
        private DoctRead(SafeDataReaderExtend dr)
        {
            this._id = dr.GetString("id");
            this._trueName = dr.GetString("true_name");
            this._mainDeptName = dr.GetString("main_dept_name");
            this._countEcg = dr.GetInt32("ecg");
            this._countHotler = dr.GetInt32("hotler");
            this._countCase = dr.GetInt32("cases");
            this._countAbp = dr.GetInt32("abp");
            this._countSum = dr.GetInt32("countSum");
            this._diagnoseEcg = dr.GetInt32("Diagnoseecg");
            this._diagnoseHotler = dr.GetInt32("Diagnosehotler");
            this._diagnoseAbp = dr.GetInt32("Diagnoseabp");
            this._diagnoseCases = dr.GetInt32("Diagnosecases");
            this._diagnoseCount = dr.GetInt32("Diagnosecount");
        }

        internal static DoctRead GetDoctRead(SafeDataReaderExtend dr)
        {
            return new DoctRead(dr);
        }
    }
}

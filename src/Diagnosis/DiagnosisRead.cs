/*
 * Holds one diagnosis report row as an object that cannot be changed. The private constructor
 * copies seventeen columns of the reader's current row into fields, and the getters return them
 * unchanged, except Diagnose. Instances come only from GetDiagnosisRead, so a caller must position
 * the reader on a row before calling it.
 */
using CslaExtend;
using CslaExtend.Data;
using Csla;
using System.Data.SqlClient;
using System.Data;
using System;

namespace RALRITIX.CoreLib.Diagnosis
{
    [Serializable]
    public class DiagnosisRead : ReadOnlyBase<DiagnosisRead>
    {
        private string _doctName;
        private string _name;
        private string _genderName;
        private string _age;
        private string _diagnose;
        private DateTime _reportTime;
        private string _deptName;
        private string _qtc;
        private string _t;
        private string _qrs;
        private string _pw;
        private string _qrsd;
        private string _pr;
        private string _hr;
        private string _qt;
        private string _p;
        private string _medicalExamId;
        /// <summary>
        /// The doctor name is the identity value handed to the CSLA base, so any two reports that
        /// share a doctor name share an identity value.
        /// </summary>
        protected override object GetIdValue()
        {
            return _doctName;
        }

        public string DoctName
        {
            get { return _doctName; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string GenderName
        {
            get { return _genderName; }
        }

        public string Age
        {
            get { return _age; }
        }

        public string Diagnose
        {
            // Removes line feeds and writes the result back to the field, so repeated reads return
            // the same text. Carriage returns stay: for example, "A\r\nB" becomes "A\rB".
            get
            {
                _diagnose = _diagnose.Replace("\n", "");
                return _diagnose;
            }
        }

        public DateTime ReportTime
        {
            get { return _reportTime; }
        }

        public string DeptName
        {
            get { return _deptName; }
        }

        public string Qtc
        {
            get { return _qtc; }
        }

        public string T
        {
            get { return _t; }
        }

        public string Qrs
        {
            get { return _qrs; }
        }

        public string Pw
        {
            get { return _pw; }
        }

        public string Qrsd
        {
            get { return _qrsd; }
        }

        public string Pr
        {
            get { return _pr; }
        }

        public string Hr
        {
            get { return _hr; }
        }

        public string Qt
        {
            get { return _qt; }
        }

        public string P
        {
            get { return _p; }
        }

        public string MedicalExamId
        {
            get { return _medicalExamId; }
        }


        /// <summary>
        /// Reads from whatever row the reader is currently on; it does not call Read itself.
        /// </summary>
        public static DiagnosisRead GetDiagnosisRead(SafeDataReaderExtend dr)
        {
            return new DiagnosisRead(dr);
        }

        private DiagnosisRead(SafeDataReaderExtend dr)
        {
            // Column names are matched exactly as written here, mixed case included. Each
            // short-named field takes the column with the same letters, and all of them are read
            // as strings.
            this._doctName = dr.GetString("report_doct_name");
            this._name = dr.GetString("name");
            this._genderName = dr.GetString("gender_Name");
            this._age = dr.GetString("age");
            this._diagnose = dr.GetString("Diagnose");
            // This is the only field that is not a string; report_time is read as a DateTime.
            this._reportTime = dr.GetDateTime("report_time");
            this._deptName = dr.GetString("Dept_name");
            this._qtc = dr.GetString("QTC");
            this._t = dr.GetString("T");
            this._qrs = dr.GetString("QRS");
            this._pw = dr.GetString("PW");
            this._qrsd = dr.GetString("QRSD");
            this._pr = dr.GetString("PR");
            this._hr = dr.GetString("HR");
            this._qt = dr.GetString("QT");
            this._p = dr.GetString("P");
            this._medicalExamId = dr.GetString("medical_exam_id");

        }
    }
}

/*
 * Checks four statistics reports: per-device use, per-department use, diagnosis records and
 * per-doctor workload. Each test seeds its source tables and reads a list through a factory that
 * takes a SQL condition fragment starting with " and ", where an empty string adds no filter. A
 * filtered list is then turned into a DataTable by GetDataTable, and its headers and cells, all
 * text here, are compared; Row gives one row's values as an object array.
 */
using System.Data;
using System.Linq;
using RALRITIX.CoreLib.Apply;
using RALRITIX.CoreLib.Diagnosis;
using RALRITIX.CoreLib.Doct;
using RALRITIX.CoreLib.Operate;
using Xunit;

namespace RALRITIX.CoreLib.Tests
{
    public class ReportTests
    {
        private static object[] Row(DataTable table, int index)
        {
            return table.Rows[index].ItemArray;
        }

        [Fact]
        public void DeviceUsesAreCountedPerDevice()
        {
            // Device 1 has three rows, but one has null in the counted column, so device 1 counts
            // 2 and device 2 counts 1.
            Db.Run("delete from busi.operate; insert into busi.operate values " +
                   "(1, 'MAC', 'ok', 'ECG', 'Acme', 'Medicine', 'o1', 'ECG'), (1, 'MAC', 'ok', 'ECG', 'Acme', 'Medicine', 'o2', 'ECG'), " +
                   "(1, 'MAC', 'ok', 'ECG', 'Acme', 'Medicine', null, 'ECG'), (2, 'Hol', 'ok', 'Holter', 'Bcme', 'Surgery', 'o3', 'Holter')");
            DeviceReadList all = DeviceReadList.GetDeviceReadList("");
            Assert.Equal(new[] { "1:2", "2:1" }, all.Select(d => d.DeviceId + ":" + d.OrderNum).OrderBy(s => s));

            DeviceReadList medicine = DeviceReadList.GetDeviceReadList(" and o.name='Medicine'");
            DataTable table = medicine.GetDataTable(medicine);
            Assert.Equal(new[] { "设备编号", "设备名称", "设备状态", "设备类型", "设备厂家", "科室名称", "检查类型", "使用次数" },
                table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Filtering on the department leaves only device 1, and its count comes through as the
            // text "2".
            Assert.Equal(new object[] { "1", "MAC", "ok", "ECG", "Acme", "Medicine", "ECG", "2" }, Row(table, 0));
            Assert.Equal(1, table.Rows.Count);
        }

        [Fact]
        public void DepartmentUseIsCountedFromViewOrCondition()
        {
            // Medicine has devices 1 and 2, user u3 and type-2 records E1 and E2; Surgery has
            // device 3, users u1 and u2 and E4. E3 has operate type 5 and is not counted, which
            // gives 2:1:2 and 1:2:1.
            Db.Run("delete from dict.dept_dict; delete from dict.device_dict; delete from up.users; delete from busi.operate_record;" +
                   "insert into dict.dept_dict(code, name) values ('01', 'Medicine'), ('02', 'Surgery');" +
                   "insert into dict.device_dict values (1, '01'), (2, '01'), (3, '02');" +
                   "insert into up.users values ('u1', '02'), ('u2', '02'), ('u3', '01');" +
                   "insert into busi.operate_record(medical_exam_id, operate_id, operate_type_id, doct_dept, operate_time) values " +
                   "('E1', '1', '2', '01', '2024-01-10'), ('E2', '1', '2', '01', '2024-06-10'), ('E3', '1', '5', '01', '2024-06-10'), ('E4', '1', '2', '02', '2024-06-10')");
            ApplyReadList all = ApplyReadList.GetApplyReadList("");
            Assert.Equal(new[] { "Medicine:2:1:2", "Surgery:1:2:1" }, all.Select(a => a.Name + ":" + a.DeviceNum + ":" + a.UserNum + ":" + a.OperateNum));

            Assert.Equal("2", Assert.Single(ApplyReadList.GetApplyReadList(" and d.name='Medicine'")).OperateNum);
            // The time condition drops E1, which is earlier than the cut-off, so Medicine's
            // workload falls from 2 to 1 while its doctor and device counts stay.
            ApplyReadList span = ApplyReadList.GetApplyReadList(" and d.name='Medicine' and o.operate_time>='2024-03-01'");
            DataTable table = span.GetDataTable(span);
            Assert.Equal(new[] { "科室名称", "医师数量", "科室工作量", "科室设备量" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "Medicine", "1", "1", "2" }, Assert.Single(table.Rows.Cast<DataRow>()).ItemArray);
        }

        [Fact]
        public void DiagnosesAreQueriedByCondition()
        {
            // Wang's row, with no diagnosis and empty qtc and hr, is left out of both reads; Chen
            // is expected before Zhang.
            Db.Run("delete from busi.diagnose; insert into busi.diagnose(medical_exam_id, name, age, gender_name, dept_name, report_doct_name, report_time, diagnose, qtc, hr) values " +
                   "('E1', 'Zhang', '60', 'Male', 'Medicine', 'Li', '2024-05-01 09:00', 'Sinus\nrhythm', '420', '72'), " +
                   "('E2', 'Chen', '45', 'Female', 'Surgery', 'Li', '2024-05-02 09:00', 'AF', '400', '90'), " +
                   "('E3', 'Wang', '30', 'Male', 'Medicine', 'Li', '2024-05-03 09:00', null, '', '')");
            Assert.Equal(new[] { "Chen", "Zhang" }, DiagnosisReadList.GetDiagnosisReadList("").Select(d => d.Name));

            DiagnosisReadList medicine = DiagnosisReadList.GetDiagnosisReadList(" and d.dept_name='Medicine'");
            DataTable table = medicine.GetDataTable(medicine);
            Assert.Equal(16, table.Columns.Count);
            Assert.Equal(("患者姓名", "诊断"), (table.Columns[0].ColumnName, table.Columns[15].ColumnName));
            object[] row = Assert.Single(table.Rows.Cast<DataRow>()).ItemArray;
            // The report time cell is the fetched DateTime turned into text with the current
            // culture, so the expected text is built the same way.
            Assert.Equal(new object[] { "Zhang", "Male", "60", "Li", "Medicine", new System.DateTime(2024, 5, 1, 9, 0, 0).ToString() }, row.Take(6));
            // Column 6 holds qtc and column 12 hr; the line break inside Zhang's diagnosis is
            // removed, giving Sinusrhythm.
            Assert.Equal(("420", "72", "Sinusrhythm"), (row[6], row[12], row[15]));
        }

        [Fact]
        public void DoctorWorkloadIsCountedPerDoctor()
        {
            // Li's type-2 rows are E1 (1000) and E2 (1001, parent 1000), counted together as ECG,
            // plus E3 (2000) as Holter, for a sum of 3; Wu's type-2 row, 4000, counts as ABP. Rows
            // with operate type 5 or 6 feed the Diagnose counts: Li's E1 (type 5) and E6 (type 6)
            // give 2, and Wu's E5 (3000, type 6) counts as a case.
            Db.Run("delete from busi.doct; insert into busi.doct values " +
                   "('d1', 'Li', 'Medicine', 'E1', '1000', null, '2', '2024-01-10'), ('d1', 'Li', 'Medicine', 'E2', '1001', '1000', '2', '2024-06-10'), " +
                   "('d1', 'Li', 'Medicine', 'E3', '2000', null, '2', '2024-06-10'), ('d1', 'Li', 'Medicine', 'E1', '1000', null, '5', '2024-06-11'), " +
                   "('d1', 'Li', 'Medicine', 'E6', '2000', null, '6', '2024-01-12'), " +
                   "('d2', 'Wu', 'Surgery', 'E4', '4000', null, '2', '2024-01-10'), ('d2', 'Wu', 'Surgery', 'E5', '3000', null, '6', '2024-06-10')");
            DoctReadList all = DoctReadList.GetDoctReadList("");
            Assert.Equal(new[] { "Li:2:1:0:0:3:2:1", "Wu:0:0:0:1:1:1:0" },
                all.Select(d => string.Join(":", d.TrueName, d.CountEcg, d.CountHotler, d.CountCase, d.CountAbp, d.CountSum, d.DiagnoseCount, d.DiagnoseEcg)));
            Assert.Equal(1, all.Last().DiagnoseCases);

            DoctReadList span = DoctReadList.GetDoctReadList(" and tt.operate_time>='2024-03-01'");
            // After the cut-off, Li keeps only the type-5 ECG diagnosis, because E6 is earlier,
            // and Wu keeps the E5 case.
            Assert.Equal(new[] { "Li:1:0:0:0:1", "Wu:0:0:1:0:1" },
                span.Select(d => string.Join(":", d.TrueName, d.DiagnoseEcg, d.DiagnoseHotler, d.DiagnoseCases, d.DiagnoseAbp, d.DiagnoseCount)));
            DataTable table = span.GetDataTable(span);
            Assert.Equal(new[] { "医师编号", "医师姓名", "科室名称", "静息心电", "运动平板", "运动心电", "动态血压", "检查人数" },
                table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The table counts come from the type-2 rows: Li's E2 and E3 give 1 and 1 and a total
            // of 2, while Wu's only type-2 row is before the cut-off, so his row is all zeros.
            Assert.Equal(new object[] { "d1", "Li", "Medicine", "1", "0", "1", "0", "2" }, Row(table, 0));
            Assert.Equal(new object[] { "d2", "Wu", "Surgery", "0", "0", "0", "0", "0" }, Row(table, 1));
        }
    }
}

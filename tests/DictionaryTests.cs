/*
 * Checks that the dictionary read lists map their table's columns onto properties and apply their
 * filters and ordering. Each test empties one dictionary table, inserts a few known rows through
 * Db.Run, then reads through a static factory; where order is not asserted, the test sorts the
 * results itself before comparing.
 */
using System.Linq;
using RALRITIX.CoreLib.Device;
using RALRITIX.CoreLib.Diagnosis;
using RALRITIX.CoreLib.Doct;
using Xunit;

namespace RALRITIX.CoreLib.Tests
{
    public class DictionaryTests
    {
        [Fact]
        public void DepartmentsComeInNameOrderFromBothLists()
        {
            // Surgery is inserted before Medicine and has order id 2, so getting Medicine first
            // from both lists shows they sort rather than follow insertion order.
            Db.Run("delete from dict.dept_dict; insert into dict.dept_dict values " +
                   "('02', 'Surgery', 'S', '1', '11', 'WK', '00', 2), ('01', 'Medicine', 'M', '2', '12', 'NK', '00', 1)");
            Apply.DepartmentRead apply = Apply.DepartmentReadList.GetDepartmentReadList().First();
            // The eight inserted values come back in column order on these eight properties, the
            // last as a short.
            Assert.Equal(("01", "Medicine", "M", "2", "12", "NK", "00", (short)1),
                (apply.Code, apply.Name, apply.Alias, apply.OutInPatient, apply.InternalSurgery, apply.InputCode, apply.ParentId, apply.OrderId));
            Assert.Equal(new[] { "Medicine", "Surgery" }, DepartmentReadList.GetDepartmentReadList().Select(d => d.Name));
        }

        [Fact]
        public void DiagnosesAreRead()
        {
            Db.Run("delete from dict.diagnosis_dict; insert into dict.diagnosis_dict values ('D1', 'Sinus rhythm'), ('D2', 'Atrial fibrillation')");
            Assert.Equal(new[] { "D1:Sinus rhythm", "D2:Atrial fibrillation" },
                DiagnosisDictReadList.GetDiagnosisDictReadList().Select(d => d.DiagnosisCode + ":" + d.DiagnosisName).OrderBy(s => s));
        }

        [Fact]
        public void GendersComeInOrderIdOrder()
        {
            Db.Run("delete from dict.gender_dict; insert into dict.gender_dict values (1, 'Male', 2), (2, 'Female', 1)");
            // Male has code 1 but order id 2, so Female comes first: the list follows the order
            // id, not the code.
            Assert.Equal(new[] { "2:Female", "1:Male" },
                GenderDictReadList.GetGenderDictReadList().Select(g => g.GenderCode + ":" + g.GenderName));
        }

        [Fact]
        public void OnlyTopLevelTestTypesAreRead()
        {
            Db.Run("delete from dict.test_type; insert into dict.test_type values " +
                   "('1000', 'ECG', null), ('2000', 'Holter', ''), ('1001', 'Rest ECG', '1000')");
            // A null parent and an empty parent both count as top level, while Rest ECG, whose
            // parent is 1000, is left out.
            Assert.Equal(new[] { "1000:ECG", "2000:Holter" },
                DiagnosisTypeReadList.GetDiagnosisTypeReadList().Select(t => t.DiagnosisTypeCode + ":" + t.DiagnosisTypeName).OrderBy(s => s));
        }

        [Fact]
        public void OperateTypesAreReadAllAndById()
        {
            Db.Run("delete from dict.operate_type_dict; insert into dict.operate_type_dict values ('2', 'Check', 'Examined'), ('5', 'Report', 'Diagnosed')");
            Assert.Equal(2, OperateTypeReadList.GetOperateTypeReadList().Count);
            // One type is also fetched by its id, with name and description from the second and
            // third columns.
            OperateTypeRead type = OperateTypeRead.GetSferOperateTypeRead("5");
            Assert.Equal(("5", "Report", "Diagnosed"), (type.OperateTypeId, type.OperateTypeName, type.OperateTypeDesc));
        }

        [Fact]
        public void DeviceTypesAreRead()
        {
            Db.Run("delete from dict.device_teyp_dict; insert into dict.device_teyp_dict values " +
                   "('T1', 'Recorder', 'P', 'Holter recorder', 'Acme', 'V2', 'JLQ', 1), ('T2', 'Monitor', 'P', 'ABP monitor', 'Bcme', 'V1', 'JHY', 2)");
            // Only T1 is checked, and its seven other columns must match these properties one by
            // one.
            DeviceTypeRead type = DeviceTypeReadList.GetDeviceTypeReadList().Single(t => t.DeviceTypeId == "T1");
            Assert.Equal(("Recorder", "P", "Holter recorder", "Acme", "V2", "JLQ", 1),
                (type.DeviceTypeName, type.Pratentid, type.DeviceDesc, type.DeviceForctoy, type.DeviceVersion, type.InputCode, type.OrderId));
        }
    }
}

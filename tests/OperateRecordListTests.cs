/*
 * Drives OperateRecordList through assigning records by operate id, saving them under one exam id,
 * reading, editing, removing and deleting them. A row seeded for exam E9 checks that saves and
 * deletes for E8 touch only E8's rows.
 */
using System;
using Xunit;

namespace RALRITIX.CoreLib.Tests
{
    public class OperateRecordListTests
    {
        [Fact]
        public void RecordsAreAssignedSavedEditedRemovedAndDeleted()
        {
            Db.Run("delete from busi.operate_record; insert into busi.operate_record(medical_exam_id, operate_id, doct_name) values ('E9', '1', 'Sun')");
            OperateRecordList list = OperateRecordList.NewOperateRecordList();
            list.Assign("1");
            list.Assign("2");
            // Assigning an operate id a second time adds nothing, so three calls leave two
            // records.
            list.Assign("1");
            Assert.Equal(2, list.Count);
            list["1"].DoctName = "Li";
            list["1"].Desc = "first";
            list["1"].OperateTimeString = "2024-05-01 08:00:00";
            list.GetItem("2").DoctName = "Wang";
            // The exam id is given only at save time; the records read back carry it as
            // MedicalExamId.
            list.UpdateAsServer("E8");

            OperateRecordList read = OperateRecordList.GetOperateRecordList("E8");
            Assert.Equal(2, read.Count);
            Assert.Equal(("E8", "Li", "first"), (read["1"].MedicalExamId, read["1"].DoctName, read["1"].Desc));
            Assert.Equal(new DateTime(2024, 5, 1, 8, 0, 0), read["1"].OperateTime);
            Assert.Equal("Wang", read.GetItem("2").DoctName);

            read["1"].DoctName = "Zhao";
            read.UpdateAsServer("E8");
            list.Remove("2");
            Assert.True(list.ContainsDeleted("2"));
            Assert.False(list.Contains("2"));
            // Remove moved record 2 to the deleted list, so this save deletes its row; the list's
            // record 1, still named Li, must not overwrite the Zhao saved through read.
            list.UpdateAsServer("E8");

            OperateRecordList again = OperateRecordList.GetOperateRecordList("E8");
            Assert.Equal("Zhao", Assert.Single(again).DoctName);

            OperateRecordList.DeleteOperateRecordList("E8");
            Assert.Empty(OperateRecordList.GetOperateRecordList("E8"));
            Assert.Equal("Sun", Assert.Single(OperateRecordList.GetOperateRecordList("E9")).DoctName);
        }

        [Fact]
        public void LongDoctNameMakesFetchedRecordInvalid()
        {
            // Only the ids are inserted, so DoctName is null and the fetched record starts valid.
            Db.Run("delete from busi.operate_record; insert into busi.operate_record(medical_exam_id, operate_id) values ('E8', '1')");
            OperateRecord record = OperateRecordList.GetOperateRecordList("E8")["1"];
            Assert.True(record.IsValid);
            record.DoctName = new string('x', 33);
            Assert.False(record.IsValid);
        }
    }
}

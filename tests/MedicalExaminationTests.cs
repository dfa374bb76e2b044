/*
 * Exercises MedicalExamination against busi.medical_examination: its validation rules, saving
 * through UpdateAsServer, and the static existence, fetch and delete calls. The save test walks
 * one record through create, read back, change and delete, so each step depends on the one before.
 */
using System;
using Xunit;

namespace RALRITIX.CoreLib.Tests
{
    public class MedicalExaminationTests
    {
        [Fact]
        public void RulesNeedIdAndLimitLengths()
        {
            // No id breaks the required rule and 33 characters break the id's length limit, while
            // a two-character id passes.
            Assert.False(MedicalExamination.NewMedicalExamination().IsValid);
            Assert.False(MedicalExamination.NewMedicalExamination(new string('x', 33)).IsValid);

            MedicalExamination exam = MedicalExamination.NewMedicalExamination("E1");
            Assert.True(exam.IsValid);
            // Setting DeviceType rechecks the rules at once: 51 characters make the object invalid
            // and a short value makes it valid again.
            exam.DeviceType = new string('x', 51);
            Assert.False(exam.IsValid);
            exam.DeviceType = "ECG";
            Assert.True(exam.IsValid);
        }

        [Fact]
        public void SavedRecordIsFetchedUpdatedAndDeleted()
        {
            Db.Run("delete from busi.medical_examination");
            MedicalExamination exam = MedicalExamination.NewMedicalExamination("E7");
            exam.PatientId = "P1";
            exam.DeviceId = "D1";
            exam.DeviceType = "ECG";
            exam.ShareStatus = 1;
            exam.ChangeTimeString = "2024-05-01 10:30:00";
            exam.ExaminationStatus = 2;
            // 预约库另在一处:新记录仍存入心电核心库
            Environment.SetEnvironmentVariable("AppointmentConnection", "Host=localhost;Database=appointment");
            // The variable is cleared in finally so it does not carry over into the other tests.
            try { exam.UpdateAsServer("E7"); }
            finally { Environment.SetEnvironmentVariable("AppointmentConnection", null); }
            Assert.True(MedicalExamination.ExsitMedicalExamination("E7"));

            MedicalExamination read = MedicalExamination.GetMedicalExamination("E7");
            Assert.Equal(("E7", "P1", "D1", "ECG", 1, 2), (read.MedicalExamId, read.PatientId, read.DeviceId, read.DeviceType, read.ShareStatus, read.ExaminationStatus));
            Assert.Equal(new DateTime(2024, 5, 1, 10, 30, 0), read.ChangeTime);
            Assert.False(read.IsNew || read.IsDirty);

            read.DeviceType = "Holter";
            read.UpdateAsServer("E7");
            Assert.Equal("Holter", MedicalExamination.GetMedicalExamination("E7").DeviceType);

            MedicalExamination.DeleteMedicalExamination("E7");
            Assert.False(MedicalExamination.ExsitMedicalExamination("E7"));
        }

        [Fact]
        public void ExistsTakesAnIdWithAQuote()
        {
            Db.Run("delete from busi.medical_examination");
            // An id holding a single quote must get through both the existence check and the save
            // without breaking their SQL.
            Assert.False(MedicalExamination.ExsitMedicalExamination("O'Neil"));
            MedicalExamination.NewMedicalExamination("O'Neil").UpdateAsServer("O'Neil");
            Assert.True(MedicalExamination.ExsitMedicalExamination("O'Neil"));
        }
    }
}

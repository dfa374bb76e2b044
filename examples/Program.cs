/*
 * Prints the department dictionary, then loads four report lists with an empty filter. Each list
 * is turned into a DataTable and written to the console as tab-separated text under its title.
 */
using System;
using System.Data;
using System.Linq;
using RALRITIX.CoreLib.Apply;
using RALRITIX.CoreLib.Diagnosis;
using RALRITIX.CoreLib.Doct;
using RALRITIX.CoreLib.Operate;

// 载入科室字典与四张统计报表(无条件)并打印
foreach (var dept in RALRITIX.CoreLib.Apply.DepartmentReadList.GetDepartmentReadList())
    Console.WriteLine("科室 {0} {1}", dept.Code, dept.Name);

DeviceReadList devices = DeviceReadList.GetDeviceReadList("");
Print("设备使用统计", devices.GetDataTable(devices));
ApplyReadList applies = ApplyReadList.GetApplyReadList("");
Print("科室易用度", applies.GetDataTable(applies));
DiagnosisReadList diagnoses = DiagnosisReadList.GetDiagnosisReadList("");
Print("诊断查询", diagnoses.GetDataTable(diagnoses));
DoctReadList docts = DoctReadList.GetDoctReadList("");
Print("医师工作量", docts.GetDataTable(docts));

static void Print(string title, DataTable table)
{
    Console.WriteLine("== " + title);
    // The header joins the column names in column order, which is the order ItemArray uses for
    // each row below, so values line up under their headings.
    Console.WriteLine(string.Join("\t", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
    // string.Join calls ToString on each cell, so DBNull cells print as empty text between tabs.
    foreach (DataRow row in table.Rows)
        Console.WriteLine(string.Join("\t", row.ItemArray));
}

/*
 * Lets tests reset and seed tables by running raw SQL, often several semicolon-separated
 * statements, as one non-query on the ECG core connection.
 */
using System.Data;
using CslaExtend.Data;
using RALRITIX.UtilitiesLib.Utils;
using Xunit;

// 各测试共用一个数据库,依次运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALRITIX.CoreLib.Tests
{
    /// <summary>
    /// 测试数据:在 db/setup 建立的数据库上执行 SQL
    /// </summary>
    internal static class Db
    {
        public static void Run(string sql)
        {
            DbHelper.ExecuteNonQuery(Database.ECGCoreConnection, CommandType.Text, sql);
        }
    }
}

/*
 * Each property reads the environment variable of its own name on every access. When that variable
 * is unset, it falls back to the one shared local connection string, so all three databases point
 * at the same local database unless overridden.
 */
using System;

namespace RALRITIX.UtilitiesLib.Utils
{
    /// <summary>
    /// 数据库连接字符串:取同名环境变量,否则为本机 db/setup 建立的数据库
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// 本机数据库默认连接字符串
        /// </summary>
        private const string LocalConnection = "Host=localhost;Database=ralritix;Username=ralritix;Password=ralritix";

        /// <summary>
        /// 心电核心库连接字符串
        /// </summary>
        public static string ECGCoreConnection
        {
            // An environment variable set to an empty string is not null, so that empty value is
            // returned as is instead of the local default.
            get { return Environment.GetEnvironmentVariable("ECGCoreConnection") ?? LocalConnection; }
        }

        /// <summary>
        /// 字典维护库连接字符串
        /// </summary>
        public static string DictMaintConnection
        {
            get { return Environment.GetEnvironmentVariable("DictMaintConnection") ?? LocalConnection; }
        }

        /// <summary>
        /// 预约库连接字符串
        /// </summary>
        public static string AppointmentConnection
        {
            get { return Environment.GetEnvironmentVariable("AppointmentConnection") ?? LocalConnection; }
        }
    }
}

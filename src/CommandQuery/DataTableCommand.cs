/*
 * Runs database calls that return one DataTable through the CSLA data portal. Every static
 * overload builds an ExecuteParam describing the call and executes a new DataTableCommand with
 * DataPortal.Execute. Results are read from the command the portal returns: Result is converted to
 * DataTable, and _outValue is passed out where the signature asks for it. The connection is fixed
 * by SetCntString, so all these calls target the core database.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Csla;
using CslaExtend.Command;
using CslaExtend.Data;

using RALRITIX.UtilitiesLib.Utils;

namespace RALRITIX.CoreLib.CommandQuery
{
    /// <summary>
    /// 查询DataTable数据命令
    /// </summary>
    [Serializable()]
    internal class DataTableCommand : DataTableCommandBase
    {
        #region Private Methods

        /// <summary>
        /// 初始化<see cref="DataTableCommand"/>实例.
        /// </summary>
        /// <param name="param">执行参数</param>
        private DataTableCommand(ExecuteParam param) : base(param) { }

        #endregion

        #region Internal Methods

        /// <summary>
        /// 执行DataTable结果集的存储过程
        /// </summary>
        /// <param name="commandType">存储过程类型</param>
        /// <param name="commandText">存储过程名称</param>
        /// <returns>返回执行DataTable数据结果</returns>
        internal static DataTable ExecuteDataTable(CommandType commandType, string commandText)
        {
            // No parameters are sent; this uses StringArray mode. A Result that is not a DataTable
            // becomes null because of the as conversion.
            return DataPortal.Execute<DataTableCommand>(new DataTableCommand(new ExecuteParam(CommandParamsType.StringArray, commandType, commandText))).Result as DataTable;
        }

        /// <summary>
        /// 执行DataTable结果集的存储过程
        /// </summary>
        /// <param name="commandType">存储过程类型</param>
        /// <param name="commandText">存储过程名称</param>
        /// <param name="commandParameters">存储过程参数</param>
        /// <returns>返回执行DataTable数据结果</returns>
        internal static DataTable ExecuteDataTable(CommandType commandType, string commandText, params CustomParam[] commandParameters)
        {
            // CustomParam mode with the caller's parameters. With no extra arguments, C# picks the
            // two-argument overload instead.
            return DataPortal.Execute<DataTableCommand>(new DataTableCommand(new ExecuteParam(CommandParamsType.CustomParam, commandType, commandText, commandParameters))).Result as DataTable;
        }

        /// <summary>
        /// Overload for calls with output parameters. It uses CustomParamWithOutValue mode, and the
        /// output name/value pairs come from _outValue on the command the portal returns, alongside
        /// the table.
        /// </summary>
        internal static DataTable ExecuteDataTable(CommandType commandType, string commandText, out List<KeyValuePair<string, object>> outValue, params CustomParam[] customParam)
        {
            DataTableCommand cmd = DataPortal.Execute<DataTableCommand>(new DataTableCommand(new ExecuteParam(CommandParamsType.CustomParamWithOutValue, commandType, commandText, customParam)));
            outValue = cmd._outValue;
            return cmd.Result as DataTable;
        }

        /// <summary>
        /// 执行DataTable结果集的Oracle存储过程
        /// </summary>
        /// <param name="commandText">存储过程名称</param>
        /// <param name="outValue">输出参数</param>
        /// <param name="customParam">存储过程参数</param>
        /// <returns>返回执行DataTable数据结果</returns>
        internal static DataTable ExecuteDataTableOraProc(string commandText, out List<KeyValuePair<string, object>> outValue, params CustomParam[] customParam)
        {
            // Builds ExecuteParam from just the procedure text and parameters, without a
            // CommandType, and still passes the returned output values out.
            DataTableCommand cmd = DataPortal.Execute<DataTableCommand>(new DataTableCommand(new ExecuteParam(commandText, customParam)));
            outValue = cmd._outValue;
            return cmd.Result as DataTable;
        }

        /// <summary>
        /// 执行DataTable结果集的Oracle存储过程
        /// </summary>
        /// <param name="commandText">存储过程名称</param>
        /// <param name="customParam">存储过程参数</param>
        /// <returns>返回执行DataTable数据结果</returns>
        internal static DataTable ExecuteDataTableOraProc(string commandText, params CustomParam[] customParam)
        {
            // Same as the overload above, but the output values are discarded.
            DataTableCommand cmd = DataPortal.Execute<DataTableCommand>(new DataTableCommand(new ExecuteParam(commandText, customParam)));
            return cmd.Result as DataTable;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// 设置数据库连接字符串
        /// </summary>
        protected override void SetCntString()
        {
            // Assigns the core connection string that the base command keeps in _cntString.
            _cntString = Database.ECGCoreConnection;
        }

        #endregion
    }
}

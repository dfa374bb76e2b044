/*
 * Wraps database calls that return a DataSet so they run through the CSLA data portal. Each static
 * method packs the command type, text and parameters into an ExecuteParam and sends a new command
 * object through DataPortal.Execute. It then reads Result from the object the portal returns,
 * along with _outValue for the overloads that take an out list. SetCntString pins every call to
 * the core database connection.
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
    /// 查询DataSet数据命令
    /// </summary>
    [Serializable()]
    internal class DataSetCommand : DataSetCommandBase
    {
        #region Private Methods

        /// <summary>
        /// 初始化<see cref="DataSetCommand"/>实例.
        /// </summary>
        /// <param name="param">执行参数</param>
        private DataSetCommand(ExecuteParam param) : base(param) { }

        #endregion

        #region Internal Methods

        /// <summary>
        /// 执行DataSet结果集的存储过程
        /// </summary>
        /// <param name="commandType">存储过程类型</param>
        /// <param name="commandText">存储过程名称</param>
        /// <returns>返回执行DataSet数据结果</returns>
        internal static DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            // This overload uses CommandParamsType.StringArray with no parameters. Result is
            // converted with as, so a result that is not a DataSet comes back as null instead of
            // throwing.
            return DataPortal.Execute<DataSetCommand>(new DataSetCommand(new ExecuteParam(CommandParamsType.StringArray, commandType, commandText))).Result as DataSet;
        }

        /// <summary>
        /// 执行DataSet结果集的存储过程
        /// </summary>
        /// <param name="commandType">存储过程类型</param>
        /// <param name="commandText">存储过程名称</param>
        /// <param name="commandParameters">存储过程参数</param>
        /// <returns>返回执行DataSet数据结果</returns>
        internal static DataSet ExecuteDataSet(CommandType commandType, string commandText, params CustomParam[] commandParameters)
        {
            // CustomParam mode passes the given parameters. A call with only two arguments binds
            // to the overload above by C# overload rules, not to this one.
            return DataPortal.Execute<DataSetCommand>(new DataSetCommand(new ExecuteParam(CommandParamsType.CustomParam, commandType, commandText, commandParameters))).Result as DataSet;
        }

        /// <summary>
        /// 执行DataSet的存储过程，用于有输出参数的情况
        /// </summary>
        /// <param name="commandType">存储过程类型</param>
        /// <param name="commandText">存储过程名称</param>
        /// <param name="outValue">输出的数量</param>
        /// <param name="customParam">存储过程参数,包含输出参数</param>
        /// <returns>返回执行DataSet数据结果</returns>
        internal static DataSet ExecuteDataSet(CommandType commandType, string commandText, out List<KeyValuePair<string, object>> outValue, params CustomParam[] customParam)
        {
            // Both Result and _outValue are read from the instance DataPortal.Execute hands back
            // after running, not from the object passed in.
            DataSetCommand cmd = DataPortal.Execute<DataSetCommand>(new DataSetCommand(new ExecuteParam(CommandParamsType.CustomParamWithOutValue, commandType, commandText, customParam)));
            outValue = cmd._outValue;
            return cmd.Result as DataSet;
        }

        /// <summary>
        /// 执行DataSet结果集的Oracle存储过程
        /// </summary>
        /// <param name="commandText">存储过程名称</param>
        /// <param name="outValue">输出参数</param>
        /// <param name="customParam">存储过程参数</param>
        /// <returns>返回执行DataSet数据结果</returns>
        internal static DataSet ExecuteDataSetOraProc(string commandText, out List<KeyValuePair<string, object>> outValue, params CustomParam[] customParam)
        {
            // Uses the ExecuteParam overload that takes only the procedure text and parameters,
            // with no CommandType or CommandParamsType. The output name/value pairs are still
            // taken from the returned command.
            DataSetCommand cmd = DataPortal.Execute<DataSetCommand>(new DataSetCommand(new ExecuteParam(commandText, customParam)));
            outValue = cmd._outValue;
            return cmd.Result as DataSet;
        }

        /// <summary>
        /// 执行DataSet结果集的Oracle存储过程
        /// </summary>
        /// <param name="commandText">存储过程名称</param>
        /// <param name="customParam">存储过程参数</param>
        /// <returns>返回执行DataSet数据结果</returns>
        internal static DataSet ExecuteDataSetOraProc(string commandText, params CustomParam[] customParam)
        {
            // Same call as the overload above, but any output values are not passed back to the
            // caller.
            DataSetCommand cmd = DataPortal.Execute<DataSetCommand>(new DataSetCommand(new ExecuteParam(commandText, customParam)));
            return cmd.Result as DataSet;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// 设置数据库连接字符串
        /// </summary>
        protected override void SetCntString()
        {
            // Override that fills _cntString, so every command of this type runs against
            // Database.ECGCoreConnection.
            _cntString = Database.ECGCoreConnection;
        }

        #endregion
    }
}

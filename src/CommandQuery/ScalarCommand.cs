/*
 * Fetches a single value from the database by running a ScalarCommand through the CSLA data
 * portal. The three static overloads differ only in how parameters are described to ExecuteParam:
 * none, custom parameters, or custom parameters with output values. Each executes a fresh command
 * and reads Result, and where asked _outValue, from the object DataPortal.Execute returns.
 * SetCntString makes every call use the core connection.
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
    /// 查询单条数据命令
    /// </summary>
    [Serializable()]
    internal class ScalarCommand : ScalarCommandBase
    {
        #region Private Methods

        /// <summary>
        /// 初始化<see cref="ScalarCommand"/>实例.
        /// </summary>
        /// <param name="param">执行参数</param>
        private ScalarCommand(ExecuteParam param) : base(param) { }

        #endregion

        #region Internal Methods

        /// <summary>
        /// 执行查询单条数据的存储过程
        /// </summary>
        /// <param name="commandType">存储过程类型</param>
        /// <param name="commandText">存储过程名称</param>
        /// <returns>返回查询单条数据结果</returns>
        internal static Object ExecuteDataScalar(CommandType commandType, string commandText)
        {
            // Result is passed back as a plain object, so the caller chooses the conversion.
            return DataPortal.Execute<ScalarCommand>(new ScalarCommand(new ExecuteParam(CommandParamsType.StringArray, commandType, commandText))).Result;
        }

        /// <summary>
        /// 执行查询单条数据的存储过程
        /// </summary>
        /// <param name="commandType">存储过程类型</param>
        /// <param name="commandText">存储过程名称</param>
        /// <param name="commandParameters">存储过程参数</param>
        /// <returns>返回查询单条数据结果</returns>
        internal static Object ExecuteDataScalar(CommandType commandType, string commandText, params CustomParam[] commandParameters)
        {
            // CustomParam mode. Use it when parameters are supplied, since a two-argument call
            // binds to the overload above.
            return DataPortal.Execute<ScalarCommand>(new ScalarCommand(new ExecuteParam(CommandParamsType.CustomParam, commandType, commandText, commandParameters))).Result;
        }

        /// <summary>
        ///  执行查询单条数据的存储过程 用于存在输出符的情况
        /// </summary>
        /// <param name="commandType">存储过程类型</param>
        /// <param name="commandText">存储过程名称</param>
        /// <param name="outValue">输出参数</param>
        /// <param name="customParam">存储过程参数</param>
        /// <returns>返回查询单条数据结果</returns>
        internal static Object ExecuteDataScalar(CommandType commandType, string commandText, out List<KeyValuePair<string, object>> outValue, params CustomParam[] customParam)
        {
            // The output pairs and the value are both taken from the command object the portal
            // returns, which is the instance that was executed.
            ScalarCommand cmd = DataPortal.Execute<ScalarCommand>(new ScalarCommand(new ExecuteParam(CommandParamsType.CustomParamWithOutValue, commandType, commandText, customParam)));
            outValue = cmd._outValue;
            return cmd.Result;
        }

        #endregion Internal Methods

        #region Protected Methods

        /// <summary>
        /// 设置数据库连接字符串
        /// </summary>
        protected override void SetCntString()
        {
            // Sets the connection string held in _cntString to the core database for all scalar
            // calls.
            _cntString = Database.ECGCoreConnection;
        }

        #endregion

    }
}

/*
 * Runs database commands that return no result set through the CSLA data portal and hands back the
 * number they report in Result. Each overload builds an ExecuteParam, executes a new
 * NonQueryCommand via DataPortal.Execute, and unboxes Result from the returned instance.
 * SetCntString binds all calls to the core connection.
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
    /// Command object for statements whose only result is a count. The constructor is private, so
    /// instances come only from the static ExecuteNonQuery overloads.
    /// </summary>
    [Serializable()]
    internal class NonQueryCommand : NonQueryCommandBase
    {
        #region Private Methods

        /// <summary>
        /// 初始化<see cref="NonQueryCommand"/>实例.
        /// </summary>
        /// <param name="param">执行参数</param>
        private NonQueryCommand(ExecuteParam param) : base(param) { }

        #endregion

        #region Internal Methods

        /// <summary>
        /// 执行无返回结果的存储过程
        /// </summary>
        /// <param name="commandType">存储过程类型</param>
        /// <param name="commandText">存储过程名称</param>
        /// <returns>返回执行Sql受影响的数量</returns>
        internal static int ExecuteNonQuery(CommandType commandType, string commandText)
        {

            // Result is unboxed with a direct int cast, so a null or non-int Result throws instead
            // of yielding a default.
            return (int)DataPortal.Execute<NonQueryCommand>(new NonQueryCommand(new ExecuteParam(CommandParamsType.StringArray, commandType, commandText))).Result;
        }
        /// <summary>
        /// 执行无返回结果的存储过程
        /// </summary>
        /// <param name="commandType">存储过程类型</param>
        /// <param name="commandText">存储过程名称</param>
        /// <param name="commandParameters">存储过程参数</param>
        /// <returns>返回执行Sql受影响的数量</returns>
        internal static int ExecuteNonQuery(CommandType commandType, string commandText, params CustomParam[] commandParameters)
        {
            // CustomParam mode sends the given parameters; the same int cast applies to Result.
            return (int)DataPortal.Execute<NonQueryCommand>(new NonQueryCommand(new ExecuteParam(CommandParamsType.CustomParam, commandType, commandText, commandParameters))).Result;
        }


        /// <summary>
        /// Uses CustomParamWithOutValue mode so output parameters are collected. The pairs come
        /// from _outValue and the count from Result, both on the command the portal returns.
        /// </summary>
        internal static int ExecuteNonQuery(CommandType commandType, string commandText, out List<KeyValuePair<string, object>> outValue, params CustomParam[] customParam)
        {
            NonQueryCommand cmd = DataPortal.Execute<NonQueryCommand>(new NonQueryCommand(new ExecuteParam(CommandParamsType.CustomParamWithOutValue, commandType, commandText, customParam)));
            outValue = cmd._outValue;
            return (int)cmd.Result;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// 设置数据库连接字符串
        /// </summary>
        protected override void SetCntString()
        {
            // Fixes _cntString to Database.ECGCoreConnection for every non-query call.
            _cntString = Database.ECGCoreConnection;
        }

        #endregion
    }
}

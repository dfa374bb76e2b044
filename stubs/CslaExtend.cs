// Stand-in for CslaExtend.Data and CslaExtend.Command, the data helpers and command bases that
// RALRITIX.CoreLib calls, written from its callers. The database work hands on to Npgsql.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Npgsql;

namespace CslaExtend.Data
{
    /// <summary>A named, typed parameter of a command.</summary>
    public class CustomParam
    {
        public CustomParam(string name, DbType dbType, object value)
        {
            Name = name;
            DbType = dbType;
            Value = value;
        }

        public string Name { get; }

        public DbType DbType { get; }

        public object Value { get; }
    }

    /// <summary>Runs commands on PostgreSQL; a stored procedure is a set-returning function.</summary>
    public static class DbHelper
    {
        static DbHelper()
        {
            AppContext.SetSwitch("Npgsql.EnableStoredProcedureCompatMode", true);
        }

        public static IDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params CustomParam[] commandParameters)
        {
            NpgsqlCommand command = CreateCommand(connectionString, commandType, commandText, ParameterDirection.Input, commandParameters);
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                command.Connection.Dispose();
                throw;
            }
        }

        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params CustomParam[] commandParameters)
        {
            using (NpgsqlCommand command = CreateCommand(connectionString, commandType, commandText, ParameterDirection.Input, commandParameters))
            using (command.Connection)
            {
                return command.ExecuteNonQuery();
            }
        }

        internal static NpgsqlCommand CreateCommand(string connectionString, CommandType commandType, string commandText, ParameterDirection direction, CustomParam[] commandParameters)
        {
            NpgsqlCommand command = new NpgsqlCommand(commandText, new NpgsqlConnection(connectionString)) { CommandType = commandType };
            foreach (CustomParam param in commandParameters ?? new CustomParam[0])
            {
                // DbType.DateTime is a date and time without a zone: PostgreSQL's timestamp, which Npgsql calls DateTime2
                DbType dbType = param.DbType == DbType.DateTime ? DbType.DateTime2 : param.DbType;
                command.Parameters.Add(new NpgsqlParameter(param.Name, dbType) { Value = param.Value ?? DBNull.Value, Direction = direction });
            }
            command.Connection.Open();
            return command;
        }
    }
}

namespace CslaExtend.Command
{
    using CslaExtend.Data;

    public enum CommandParamsType
    {
        StringArray,
        CustomParam,
        CustomParamWithOutValue
    }

    /// <summary>What a command runs: its text, its type and its parameters.</summary>
    [Serializable]
    public class ExecuteParam
    {
        public ExecuteParam(CommandParamsType paramsType, CommandType commandType, string commandText, params CustomParam[] customParams)
        {
            ParamsType = paramsType;
            CommandType = commandType;
            CommandText = commandText;
            CustomParams = customParams;
        }

        /// <summary>A stored procedure whose parameters also give values back.</summary>
        public ExecuteParam(string commandText, params CustomParam[] customParams)
            : this(CommandParamsType.CustomParamWithOutValue, CommandType.StoredProcedure, commandText, customParams)
        {
        }

        public CommandParamsType ParamsType { get; }

        public CommandType CommandType { get; }

        public string CommandText { get; }

        public CustomParam[] CustomParams { get; }
    }

    /// <summary>Runs its <see cref="ExecuteParam"/> on the connection that SetCntString gives.</summary>
    [Serializable]
    public abstract class DbCommandBase : Csla.CommandBase
    {
        private readonly ExecuteParam _param;
        protected string _cntString;
        protected List<KeyValuePair<string, object>> _outValue;

        protected DbCommandBase(ExecuteParam param)
        {
            _param = param;
        }

        public object Result { get; private set; }

        protected abstract void SetCntString();

        internal abstract object Execute(NpgsqlCommand command);

        protected internal override void DataPortal_Execute()
        {
            SetCntString();
            ParameterDirection direction = _param.ParamsType == CommandParamsType.CustomParamWithOutValue ? ParameterDirection.InputOutput : ParameterDirection.Input;
            using (NpgsqlCommand command = DbHelper.CreateCommand(_cntString, _param.CommandType, _param.CommandText, direction, _param.CustomParams))
            using (command.Connection)
            {
                Result = Execute(command);
                _outValue = command.Parameters.Where(p => p.Direction != ParameterDirection.Input)
                    .Select(p => new KeyValuePair<string, object>(p.ParameterName, p.Value)).ToList();
            }
        }
    }

    [Serializable]
    public abstract class DataSetCommandBase : DbCommandBase
    {
        protected DataSetCommandBase(ExecuteParam param) : base(param)
        {
        }

        internal override object Execute(NpgsqlCommand command)
        {
            DataSet dataSet = new DataSet();
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                while (!reader.IsClosed)
                {
                    DataTable table = new DataTable();
                    table.Load(reader);
                    dataSet.Tables.Add(table);
                }
            }
            return dataSet;
        }
    }

    [Serializable]
    public abstract class DataTableCommandBase : DbCommandBase
    {
        protected DataTableCommandBase(ExecuteParam param) : base(param)
        {
        }

        internal override object Execute(NpgsqlCommand command)
        {
            DataTable table = new DataTable();
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                table.Load(reader);
            }
            return table;
        }
    }

    [Serializable]
    public abstract class NonQueryCommandBase : DbCommandBase
    {
        protected NonQueryCommandBase(ExecuteParam param) : base(param)
        {
        }

        internal override object Execute(NpgsqlCommand command)
        {
            return command.ExecuteNonQuery();
        }
    }

    [Serializable]
    public abstract class ScalarCommandBase : DbCommandBase
    {
        protected ScalarCommandBase(ExecuteParam param) : base(param)
        {
        }

        internal override object Execute(NpgsqlCommand command)
        {
            return command.ExecuteScalar();
        }
    }
}

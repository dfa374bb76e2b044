// Stand-in for CSLA's Csla.Data.SafeDataReader and CslaExtend's SafeDataReaderExtend: a reader
// read by column name, NULL read as "" or 0. Written from RALRITIX.CoreLib's callers.
using System;
using System.Data;

namespace Csla.Data
{
    /// <summary>
    /// CSLA's SafeDataReader implements IDataReader; this stub implements only IDisposable and the
    /// few reads shown.
    /// </summary>
    public class SafeDataReader : IDisposable
    {
        private readonly IDataReader _dataReader;

        public SafeDataReader(IDataReader dataReader)
        {
            _dataReader = dataReader;
        }

        public bool Read()
        {
            return _dataReader.Read();
        }

        public bool NextResult()
        {
            return _dataReader.NextResult();
        }

        public string GetString(string name)
        {
            return Get(name, _dataReader.GetString) ?? string.Empty;
        }

        public int GetInt32(string name)
        {
            return Get(name, _dataReader.GetInt32);
        }

        public short GetInt16(string name)
        {
            return Get(name, _dataReader.GetInt16);
        }

        public DateTime GetDateTime(string name)
        {
            return Get(name, _dataReader.GetDateTime);
        }

        public SmartDate GetSmartDate(string name, bool minIsEmpty)
        {
            int i = _dataReader.GetOrdinal(name);
            return _dataReader.IsDBNull(i) ? new SmartDate(minIsEmpty) : new SmartDate(_dataReader.GetDateTime(i), minIsEmpty);
        }

        public void Dispose()
        {
            _dataReader.Dispose();
        }

        private T Get<T>(string name, Func<int, T> read)
        {
            int i = _dataReader.GetOrdinal(name);
            return _dataReader.IsDBNull(i) ? default(T) : read(i);
        }
    }
}

namespace CslaExtend
{
    public class SafeDataReaderExtend : Csla.Data.SafeDataReader
    {
        public SafeDataReaderExtend(IDataReader dataReader) : base(dataReader)
        {
        }
    }
}

using System;
using System.Data;

namespace CommonLayer
{
    /// <summary>
    /// One parameter of a stored procedure: its name, value and type, and the column it is bound
    /// to when a DataSet is saved.
    /// </summary>
    public struct SqlParamStruct
    {
        public string Name;
        public object Value;
        public SqlDbType Type;
        public string ColName;

        /// <summary>
        /// Gives n fresh parameters.
        /// </summary>
        public SqlParamStruct[] GetInstance(int n)
        {
            return new SqlParamStruct[n];
        }

        /// <summary>
        /// Grows the array by one fresh parameter.
        /// </summary>
        public void AddOne(ref SqlParamStruct[] arr)
        {
            Array.Resize(ref arr, arr.Length + 1);
        }
    }
}

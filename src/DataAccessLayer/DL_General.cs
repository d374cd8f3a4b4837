using System;
using System.Data;
using System.Linq;
using CommonLayer;
using CommonLayer.Enums;
using CommonLayer.EOS_Exception;
using CommonLayer.Variables;
using MySqlConnector;

namespace DataAccessLayer
{
    /// <summary>
    /// General data access: runs stored procedures and SQL text on the database that
    /// CL_Variable.ConnectionString names.
    /// </summary>
    public partial class DL_General
    {
        #region helpers
        /// <summary>
        /// Runs a procedure or SQL text with the given parameters and gives every result set; a
        /// database error comes back as an EOS_Exception.
        /// </summary>
        internal DataSet Run(string text, CommandType type, SqlParamStruct[] sqlPar)
        {
            try
            {
                using (var cn = new MySqlConnection(CL_Variable.ConnectionString))
                using (var cmd = Command(text, type, cn, sqlPar, false))
                {
                    var ds = new DataSet();
                    new MySqlDataAdapter(cmd).Fill(ds);
                    return ds;
                }
            }
            catch (MySqlException ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Message);
            }
        }

        private static MySqlCommand Command(string text, CommandType type, MySqlConnection cn, SqlParamStruct[] sqlPar, bool bind)
        {
            var cmd = new MySqlCommand(text, cn) { CommandType = type };
            foreach (var s in sqlPar ?? new SqlParamStruct[0])
            {
                var par = cmd.Parameters.AddWithValue(s.Name.StartsWith("@") ? s.Name : "@" + s.Name,
                    s.Value is Enum ? Convert.ToInt32(s.Value) : s.Value ?? DBNull.Value);
                if (bind)
                    par.SourceColumn = s.ColName;
            }
            return cmd;
        }

        /// <summary>
        /// The procedure's first result set; an empty table when it gives none.
        /// </summary>
        internal DataTable Table(string sp, SqlParamStruct[] sqlPar = null)
        {
            var ds = Run(sp, CommandType.StoredProcedure, sqlPar);
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// The procedure's first result set, or null when it has no rows.
        /// </summary>
        internal DataTable TableOrNull(string sp, SqlParamStruct[] sqlPar = null)
        {
            var dt = Table(sp, sqlPar);
            return dt.Rows.Count > 0 ? dt : null;
        }

        /// <summary>
        /// The first cell of the procedure's result, or null.
        /// </summary>
        internal object Scalar(string sp, SqlParamStruct[] sqlPar = null)
        {
            var dt = TableOrNull(sp, sqlPar);
            return dt == null ? null : dt.Rows[0][0];
        }

        /// <summary>
        /// Builds parameters from pairs of name and value.
        /// </summary>
        internal static SqlParamStruct[] Parameters(params object[] nameValue)
        {
            var sqlPar = new SqlParamStruct[nameValue.Length / 2];
            for (int i = 0; i < sqlPar.Length; i++)
            {
                sqlPar[i].Name = (string)nameValue[2 * i];
                sqlPar[i].Value = nameValue[2 * i + 1];
            }
            return sqlPar;
        }

        /// <summary>
        /// Runs sp_Insert/sp_Update/sp_Delete followed by name, as type says. Insert gives back the
        /// new code; delete sends only @Code.
        /// </summary>
        internal bool InsertEditDelete(string name, SqlParamStruct[] sqlPar, string type, ref int code)
        {
            switch (type.ToLower().Trim())
            {
                case "insert":
                    code = Convert.ToInt32(Scalar("sp_Insert" + name, sqlPar));
                    return true;
                case "delete":
                    return sp_ExecuteSqlNonQuery("sp_Delete" + name,
                        sqlPar.Where(s => s.Name.TrimStart('@').Equals("Code", StringComparison.OrdinalIgnoreCase)).ToArray());
                default:
                    return sp_ExecuteSqlNonQuery("sp_Update" + name, sqlPar);
            }
        }
        #endregion

        #region general
        public bool sp_ExecuteSqlNonQuery(string sp, SqlParamStruct[] sqlPar)
        {
            Run(sp, CommandType.StoredProcedure, sqlPar);
            return true;
        }

        public DataTable sp_ExecuteSqlScalar(string sp, SqlParamStruct[] sqlPar)
        {
            return Table(sp, sqlPar);
        }

        public object sp_ExecuteSqlScalar(string sp, SqlParamStruct[] sqlPar, bool scalar)
        {
            return Scalar(sp, sqlPar);
        }

        public DataTable tbl_ExecuteSqlScalar(string sp)
        {
            return Table(sp);
        }

        public DataTable tbl_ExecuteSqlScalar(string sp, SqlParamStruct[] sqlPar)
        {
            return Table(sp, sqlPar);
        }

        public DataTable sp_tblSelectSqlSrvRows(string sp)
        {
            return Table(sp);
        }

        public DataTable Fill(string sp)
        {
            return Table(sp);
        }

        public DataTable Fill(string sp, SqlParamStruct[] sqlPar)
        {
            return Table(sp, sqlPar);
        }

        public bool ExecuteSqlNonQuery(string sql)
        {
            Run(sql, CommandType.Text, null);
            return true;
        }

        public object ExecuteSqlScalar(string sp)
        {
            return Scalar(sp);
        }

        /// <summary>
        /// Saves the added, changed and deleted rows of a table through the three procedures; each
        /// parameter takes its value from the column its ColName names, and an added row takes the
        /// code its insert procedure returns.
        /// </summary>
        public bool UpdateDataSet(DataSet ds, string table, SqlParamStruct[] sqlPar, string insertSp, string updateSp, string deleteSp)
        {
            try
            {
                using (var cn = new MySqlConnection(CL_Variable.ConnectionString))
                {
                    var da = new MySqlDataAdapter
                    {
                        InsertCommand = Command(insertSp, CommandType.StoredProcedure, cn, sqlPar, true),
                        UpdateCommand = Command(updateSp, CommandType.StoredProcedure, cn, sqlPar, true),
                        DeleteCommand = Command(deleteSp, CommandType.StoredProcedure, cn, sqlPar, true),
                        UpdateBatchSize = 1
                    };
                    da.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
                    foreach (MySqlParameter par in da.DeleteCommand.Parameters)
                        par.SourceVersion = DataRowVersion.Original;
                    da.Update(ds, table);
                    return true;
                }
            }
            catch (MySqlException ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Message);
            }
        }
        #endregion
    }
}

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
        internal DataSet Run(string text, CommandType type, SqlParamStruct[] p)
        {
            try
            {
                using (var cn = new MySqlConnection(CL_Variable.ConnectionString))
                using (var cmd = Command(text, type, cn, p, false))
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

        private static MySqlCommand Command(string text, CommandType type, MySqlConnection cn, SqlParamStruct[] p, bool bind)
        {
            var cmd = new MySqlCommand(text, cn) { CommandType = type };
            foreach (var s in p ?? new SqlParamStruct[0])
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
        internal DataTable Table(string sp, SqlParamStruct[] p = null)
        {
            var ds = Run(sp, CommandType.StoredProcedure, p);
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// The procedure's first result set, or null when it has no rows.
        /// </summary>
        internal DataTable TableOrNull(string sp, SqlParamStruct[] p = null)
        {
            var dt = Table(sp, p);
            return dt.Rows.Count > 0 ? dt : null;
        }

        /// <summary>
        /// The first cell of the procedure's result, or null.
        /// </summary>
        internal object Scalar(string sp, SqlParamStruct[] p = null)
        {
            var dt = TableOrNull(sp, p);
            return dt == null ? null : dt.Rows[0][0];
        }

        /// <summary>
        /// Builds parameters from pairs of name and value.
        /// </summary>
        internal static SqlParamStruct[] P(params object[] nameValue)
        {
            var p = new SqlParamStruct[nameValue.Length / 2];
            for (int i = 0; i < p.Length; i++)
            {
                p[i].Name = (string)nameValue[2 * i];
                p[i].Value = nameValue[2 * i + 1];
            }
            return p;
        }

        /// <summary>
        /// Runs sp_Insert/sp_Update/sp_Delete followed by name, as type says. Insert gives back the
        /// new code; delete sends only @Code.
        /// </summary>
        internal bool InsertEditDelete(string name, SqlParamStruct[] p, string type, ref int code)
        {
            switch (type.ToLower().Trim())
            {
                case "insert":
                    code = Convert.ToInt32(Scalar("sp_Insert" + name, p));
                    return true;
                case "delete":
                    return sp_ExecuteSqlNonQuery("sp_Delete" + name,
                        p.Where(s => s.Name.TrimStart('@').Equals("Code", StringComparison.OrdinalIgnoreCase)).ToArray());
                default:
                    return sp_ExecuteSqlNonQuery("sp_Update" + name, p);
            }
        }
        #endregion

        #region general
        public bool sp_ExecuteSqlNonQuery(string sp, SqlParamStruct[] p)
        {
            Run(sp, CommandType.StoredProcedure, p);
            return true;
        }

        public DataTable sp_ExecuteSqlScalar(string sp, SqlParamStruct[] p)
        {
            return Table(sp, p);
        }

        public object sp_ExecuteSqlScalar(string sp, SqlParamStruct[] p, bool scalar)
        {
            return Scalar(sp, p);
        }

        public DataTable tbl_ExecuteSqlScalar(string sp)
        {
            return Table(sp);
        }

        public DataTable tbl_ExecuteSqlScalar(string sp, SqlParamStruct[] p)
        {
            return Table(sp, p);
        }

        public DataTable sp_tblSelectSqlSrvRows(string sp)
        {
            return Table(sp);
        }

        public DataTable Fill(string sp)
        {
            return Table(sp);
        }

        public DataTable Fill(string sp, SqlParamStruct[] p)
        {
            return Table(sp, p);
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
        public bool UpdateDataSet(DataSet ds, string table, SqlParamStruct[] p, string insertSp, string updateSp, string deleteSp)
        {
            try
            {
                using (var cn = new MySqlConnection(CL_Variable.ConnectionString))
                {
                    var da = new MySqlDataAdapter
                    {
                        InsertCommand = Command(insertSp, CommandType.StoredProcedure, cn, p, true),
                        UpdateCommand = Command(updateSp, CommandType.StoredProcedure, cn, p, true),
                        DeleteCommand = Command(deleteSp, CommandType.StoredProcedure, cn, p, true),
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

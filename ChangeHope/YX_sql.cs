/*
 * Wraps one SqlConnection, built from the ConnectionString entry in configuration, and runs SQL
 * text or stored procedures over it. Exec, YX_GetObj and YX_PROCEDURE_DataSet note whether the
 * connection was closed on entry and close it again only in that case. A caller that opened it
 * with Open therefore keeps it open across several calls. The methods that return a SqlDataReader
 * open the connection and leave it open, so the caller closes the reader and then calls Close or
 * Dispose.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace ChangeHope
{
    /// <summary>
    /// 数据库访问类：连接串取自 web.config 的 ConnectionString。
    /// 每个方法在连接未打开时自行打开；自行打开的连接在执行后关闭（读取器除外，由调用者 Close）。
    /// </summary>
    public class YX_sql
    {
        /// <summary>
        /// This field is public so callers can attach their own SqlCommand objects to it and wrap
        /// them in Open and Close.
        /// </summary>
        public SqlConnection con;

        public YX_sql()
        {
            // A missing ConnectionString entry makes the indexer return null, so this line throws
            // NullReferenceException.
            con = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
        }

        /// <summary>存储过程参数</summary>
        public struct YX_ProceducreParameter
        {
            public string L_strPName;
            public SqlDbType L_dbtPType;
            public int L_iPSize;
            public object L_obPValue;
            public ParameterDirection L_pdDirection;
        }

        public void Open()
        {
            // Only a Closed connection is opened, so calling Open on an open connection does
            // nothing.
            if (con.State == ConnectionState.Closed)
                con.Open();
        }

        public void Close()
        {
            if (con.State != ConnectionState.Closed)
                con.Close();
        }

        public void Dispose()
        {
            con.Dispose();
        }

        /// <summary>返回读取器</summary>
        public SqlDataReader Re_dr(string sql)
        {
            Open();
            SqlCommand cmd = new SqlCommand(sql, con);
            // The connection stays open after this returns, until the caller closes it.
            return cmd.ExecuteReader();
        }

        /// <summary>执行语句，返回受影响的行数；ps 为语句的参数</summary>
        public int YX_ExecSql(string sql, params SqlParameter[] ps)
        {
            // The command has no connection yet, and Exec attaches this object's connection.
            SqlCommand cmd = new SqlCommand(sql);
            // With no extra arguments, ps is an empty array, so the single-argument call from
            // Executesql adds no parameters.
            cmd.Parameters.AddRange(ps);
            return Exec(cmd);
        }

        /// <summary>在本连接上执行命令，返回受影响的行数</summary>
        protected int Exec(SqlCommand cmd)
        {
            // This value is captured before Open, and true means this call must close the
            // connection itself. For example, inside Open(); YX_ExecSql(a); YX_ExecSql(b);
            // Close(); each YX_ExecSql call leaves the connection open.
            bool opened = con.State == ConnectionState.Closed;
            Open();
            try
            {
                cmd.Connection = con;
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                if (opened) Close();
            }
        }

        public void Executesql(string sql)
        {
            YX_ExecSql(sql);
        }

        /// <summary>返回第一行第一列；ps 为语句的参数</summary>
        public object YX_GetObj(string sql, params SqlParameter[] ps)
        {
            bool opened = con.State == ConnectionState.Closed;
            Open();
            try
            {
                SqlCommand cmd = new SqlCommand(sql, con);
                cmd.Parameters.AddRange(ps);
                // ExecuteScalar returns null when there are no rows and DBNull.Value when the
                // first column is NULL.
                return cmd.ExecuteScalar();
            }
            finally
            {
                if (opened) Close();
            }
        }

        /// <summary>返回第一行第一列的整数值，无值时为 0</summary>
        public int YX_Execint(string sql)
        {
            object o = YX_GetObj(sql);
            // Both null and DBNull count as 0. For example, max() over no rows gives DBNull, and
            // so 0.
            return o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o);
        }

        private SqlCommand ProcedureCommand(string name, YX_ProceducreParameter[] para)
        {
            SqlCommand cmd = new SqlCommand(name, con);
            cmd.CommandType = CommandType.StoredProcedure;
            foreach (YX_ProceducreParameter p in para)
            {
                SqlParameter sp = new SqlParameter(p.L_strPName, p.L_dbtPType, p.L_iPSize);
                sp.Value = p.L_obPValue;
                // A direction left at 0, which is not a defined ParameterDirection value, is
                // treated as Input, so callers may leave the field unset.
                sp.Direction = p.L_pdDirection == 0 ? ParameterDirection.Input : p.L_pdDirection;
                cmd.Parameters.Add(sp);
            }
            return cmd;
        }

        /// <summary>执行存储过程，返回数据集</summary>
        public DataSet YX_PROCEDURE_DataSet(string name, YX_ProceducreParameter[] para)
        {
            bool opened = con.State == ConnectionState.Closed;
            Open();
            try
            {
                DataSet ds = new DataSet();
                // The connection is already open when Fill runs, so Fill leaves it open and the
                // finally block decides whether to close it.
                new SqlDataAdapter(ProcedureCommand(name, para)).Fill(ds);
                return ds;
            }
            finally
            {
                if (opened) Close();
            }
        }

        /// <summary>执行存储过程，返回读取器</summary>
        public SqlDataReader YX_PROCEDURE_DataReader(string name, YX_ProceducreParameter[] para)
        {
            Open();
            // Unlike the DataSet version, this leaves the connection open for the reader's whole
            // lifetime. Output parameters are filled only after the reader is closed.
            return ProcedureCommand(name, para).ExecuteReader();
        }

        /// <summary>按主键 YX_ID（整数）读取表中的一行</summary>
        public SqlDataReader Re_dr(int id, string table)
        {
            // This calls the text overload, so the connection also stays open after this call.
            return Re_dr("select * from " + table + " where YX_ID=" + id);
        }
    }
}

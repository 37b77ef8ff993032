/*
 * Wraps the database file beside the executable in static one-shot calls: each method opens its
 * own connection from strConn, runs one statement or adapter operation, and closes the connection
 * before returning. ExecuteReader is the exception, because it passes ownership of the connection
 * to the reader it returns. Failures are shown in a message box and not rethrown, so callers get a
 * fallback value (null, -1 or a null DataSet) instead of an exception.
 */
using System;
using System.Data;
using System.Data.OleDb;
using  System.Windows.Forms;


namespace netbank
{
	/// <summary>
	/// 操作Access数据库的辅助类
	/// </summary>
	public class AccessDbHelper
	{
		public AccessDbHelper()
		{
		}
        /// <summary>
        /// The data file path is built from the folder the executable started from, so the .mdb
        /// must sit next to the program rather than in the current working directory.
        /// </summary>
        public static string strConn="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+System.Windows.Forms.Application.StartupPath +"\\VelsaLia.mdb;Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";
        public static object ExecuteScalar(string strSql)
        {
            object result = null;
            OleDbConnection conn = new OleDbConnection(strConn);
            OleDbCommand cmd = new OleDbCommand(strSql, conn);
            try
            {
                conn.Open();
                // Returns the first column of the first row; a query with no rows yields null, as
                // does any failure caught below.
                result = cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                conn.Close();
            }
            return result;
        }

        //带参数执行查询，返回第一行第一列
        public static object ExecuteScalar(string strSql, params OleDbParameter[] parameters)
        {
            object result = null;
            OleDbConnection conn = new OleDbConnection(strConn);
            OleDbCommand cmd = new OleDbCommand(strSql, conn);
            cmd.Parameters.AddRange(parameters);
            try
            {
                conn.Open();
                result = cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                conn.Close();
            }
            return result;
        }

        public static int ExecuteNonQuery(string strSql)
        {
            // -1 stays as the result when opening or executing fails, so callers can tell a
            // failure from zero affected rows.
            int result = -1;
            OleDbConnection conn = new OleDbConnection(strConn);
            OleDbCommand cmd = new OleDbCommand(strSql, conn);
            try
            {
                conn.Open();
                result = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                conn.Close();
            }
            return result;
        }

        //带参数执行SQL语句
        public static int ExecuteNonQuery(string strSql, params OleDbParameter[] parameters)
        {
            int result = -1;
            OleDbConnection conn = new OleDbConnection(strConn);
            OleDbCommand cmd = new OleDbCommand(strSql, conn);
            // A null parameter array is skipped, so the call then behaves like the plain overload.
            if (parameters != null)
            {
                cmd.Parameters.AddRange(parameters);
            }
            try
            {
                conn.Open();
                result = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                conn.Close();
            }
            return result;
        }

        public static OleDbDataReader ExecuteReader(string strSql)
        {
            OleDbConnection conn = new OleDbConnection(strConn);
            OleDbCommand cmd = new OleDbCommand(strSql, conn);
            conn.Open();
            try
            {
                // CloseConnection ties the connection's lifetime to the reader: the caller must
                // close the reader to release the connection.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                conn.Close();
                MessageBox.Show(ex.Message);
                return null;
            }
        }
        //返回DataSet数据集
        public static DataSet ExecuteDataSet(string strSql)
        {
            DataSet ds = new DataSet();
            OleDbConnection conn = new OleDbConnection(strConn);
            try
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(strSql, conn);

                // Fill opens and closes the connection itself and names the first result table
                // "Table", which callers read as Tables[0].
                oda.Fill(ds);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                ds = null;
            }
            finally
            {
                conn.Close();
            }
            return ds;
        }
        //更新数据集
        public static void UpdateDataSet(string strSql, DataSet ds)
        {
            OleDbConnection conn = new OleDbConnection(strConn);
            try
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(strSql, conn);
                // The command builder derives INSERT, UPDATE and DELETE from the select text, so
                // strSql must be the same single-table query, including a key column, that
                // produced ds.
                OleDbCommandBuilder ocb = new OleDbCommandBuilder(oda);
                // Update with a DataSet writes the pending changes of its table named "Table", the
                // name ExecuteDataSet gives it.
                oda.Update(ds);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                conn.Close();
            }
        }
    }
}

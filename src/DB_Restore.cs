/*
 * Copies table data from one Jet database file into another that has the same table names.
 * Get_Table_List supplies the table names from a connection. For each table, Insert_Data builds a
 * select over the source and a parameterized insert into the target, then runs the insert once per
 * source row. Both statements use only the non-auto-increment columns present in both tables,
 * listed in the same order. Failed rows are recorded rather than stopping the loop, and reported
 * by throwing once the table is finished; Dispose releases both connections owned by the instance.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Windows.Forms;
using  System.Text;


namespace netbank
{
	/// <summary>
	/// DB_Restore 的摘要说明。
	/// </summary>
	internal sealed  class DB_Restore:IDisposable
	{
        public OleDbConnection Source_Connection
        {
            get
            {
                return Source_Conn;
            }
        }
        public OleDbConnection Aim_Connection
        {
            get
            {
                return Aim_Conn;
            }
        }
        private OleDbConnection Source_Conn =null;
        private OleDbConnection Aim_Conn = null;
        private OleDbCommand Comm = null;
        /// <summary>
        /// Holds the most recent row-insert failure of the current Insert_Data call; DbHelper sets
        /// it, and Insert_Data resets it and throws it.
        /// </summary>
        private Exception Row_Error = null;
        #region "构造函数"
        public DB_Restore(string strSconn,string strAconn)
        {
            //判断传过来的参数是否为空

            if(strSconn != string.Empty && strAconn != string.Empty && strSconn != null && strAconn != null)
            {
                Source_Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strSconn+ ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD;");
                Aim_Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strAconn + ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD;");
            }
            else
            {
                throw new System.ArgumentNullException(strSconn,"数据源不能为空!");
            }
        }
        #endregion

        #region "Dispose"
        //实现IDispose接口
        
        public void Dispose()
        {
            // Closes and disposes both connections, which Get_ColumnName_List and Insert_Data can
            // leave open.
            if(Comm!=null)
            {
                Comm.Dispose();
            }
            if(Source_Conn != null)
            {
                Source_Conn.Close();
                Source_Conn.Dispose();
            }
            if(Aim_Conn != null)
            {
                Aim_Conn.Close();
                Aim_Conn.Dispose();   
            }
            
        }
        #endregion
       #region "获取表名"
        //获取数据库的所有表名
        public ArrayList Get_Table_List(OleDbConnection Db_Name)
        {
            if(Db_Name == null)
            {
                throw new System.ArgumentNullException("Db_Name","数据源不能为空");
            }
            ArrayList A_List = new ArrayList(200);
            if (Db_Name.State != ConnectionState.Open)
            {
                Db_Name.Open();
            }
            try
            {
                //GetOleDbSchemaTable 方法返回有关数据源架构的信息。内部参数实例为‘表’
                
                DataTable Table = Db_Name.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                if (Table != null)
                {
                    foreach (DataRow Row in Table.Rows)
                    {
                        // Column 2 of the schema table is TABLE_NAME; a table named login, in any
                        // letter case, is excluded from the list.
                        if(Row[2].ToString().ToLower() != "login")
                        {
                            A_List.Add(Row[2]);
                        }
                    }
                }
               
             }
             finally
             {
                 // The connection is closed here whether or not it was open on entry.
                 Db_Name.Close();
             } 
             return A_List; 
        }
        #endregion

        #region "获取表的字段名"
        private ArrayList Get_ColumnName_List(OleDbConnection Db_Name, string Table_Name)
        {
            if (Db_Name == null || Table_Name == string.Empty || Table_Name == null)
            {
                throw new System.ArgumentNullException(Db_Name == null ? "Db_Name" : Db_Name.ToString(),"参数不能为空");
            }     
            ArrayList A_List = new ArrayList(50);
            OleDbCommand Co = new OleDbCommand("Select * from " + Table_Name, Db_Name);
            if (Db_Name.State != ConnectionState.Open)
            {
                Db_Name.Open();
            }

            // SchemaOnly returns column metadata without reading rows; the connection stays open
            // afterwards for later commands.
            OleDbDataReader Dr = Co.ExecuteReader(CommandBehavior.SchemaOnly);

            try
            {
                // Auto-increment columns are dropped so that the target generates its own key
                // values instead of receiving the source's.
                DataRow[] Schema_Table = Dr.GetSchemaTable().Select("IsAutoIncrement=false");
                foreach (DataRow Schemarow in Schema_Table)
                {
                    A_List.Add(Schemarow["ColumnName"]);
                }
            }
            finally
            {
                Dr.Close();
                Co.Dispose();
            }
            return A_List;
        }
        #endregion
    
        #region "获取两个表的相同字段名"
        //获取两个表的相同字段名
        public ArrayList Get_Compared_List(ArrayList A1,ArrayList A2)
        {
            ArrayList Temp = new ArrayList(50);
            // Keeps A1's order and only the names also found in A2: A1 [a, b, c] with A2 [b, a]
            // gives [a, b].
            for (int i = 0; i < A1.Count; i++)
            {
                if (A2.Contains(A1[i]))
                {
                    Temp.Add(A1[i]);
                }
            }
            return Temp;
        }
        #endregion

        #region "数据库表数据的导还原"
        public void Insert_Data(string Table_Name,ProgressBar Pbar)
        {
            // "0" builds the insert for the target and "1" below builds the select for the source,
            // both from the same shared column list, so the value order matches the placeholder
            // order.
            string strA = Create_SqlText(Table_Name, "0");
            Comm = new OleDbCommand(strA,Aim_Conn);
            if (Aim_Conn.State != ConnectionState.Open)
            {
                Aim_Conn.Open();
            }
            DataSet Ds = new DataSet();
            // Reset so that an error left from a previous table does not fail this one.
            Row_Error = null;
            OleDbDataAdapter Da = new OleDbDataAdapter(Create_SqlText(Table_Name, "1"), Source_Conn);

            try
            {
                if (Source_Conn.State != ConnectionState.Open)
                {
                    Source_Conn.Open();

                }
                Da.Fill(Ds);
                if (Ds.Tables[0].Rows.Count > 0)
                {
                    // Each processed row advances the bar by one, whether or not its insert
                    // succeeded.
                    Pbar.Maximum = Ds.Tables[0].Rows.Count;
                    ArrayList H = new ArrayList();
                    foreach (DataRow Dr in Ds.Tables[0].Rows)
                    {
                        for (int i = 0; i < Dr.ItemArray.Length; i++)
                        {
                            // H alternates column name and value, for example [name, "x", amount,
                            // 5], which DbHelper turns into one parameter per pair in column
                            // order.
                            H.Add(Ds.Tables[0].Columns[i].ColumnName );
                            H.Add(Dr[i]);
                        }
                        DbHelper(H, Comm);
                        Pbar.Value += 1 ;
                        H.Clear();
                    }
                    //有记录插入失败时，该表按导入失败报告
                    if (Row_Error != null)
                    {
                        // Failed rows are skipped, not rolled back, so rows inserted before and
                        // after a failure stay in the target while the table is still reported as
                        // failed.
                        throw Row_Error;
                    }
                }
            }
           finally
            {
                Pbar.Value = Pbar.Maximum ;
                Da.Dispose();
                Ds.Clear();
                Ds.Dispose();
                Comm.Dispose();
            }
            
        }
        //创建SQL语句
        private string Create_SqlText(string Table_Name,string Operation)
        {
            if(Table_Name == null || Operation == null)
            {
                throw new System.ArgumentNullException(Table_Name, "参数不能为空!");
            }
            StringBuilder S_Build = new StringBuilder(300);
            ArrayList A = Get_Compared_List(Get_ColumnName_List(Source_Conn, Table_Name), Get_ColumnName_List(Aim_Conn, Table_Name));

            // An Operation below 1 builds an insert and anything else a select; a non-numeric
            // value throws from int.Parse.
            if(int.Parse(Operation) < 1)
            {
                // For columns [a, b] on table T the insert is "Insert into T (a,b) values (@a,@b)"
                // and the select is "select a,b from T".
                S_Build.AppendFormat("Insert into {0} (",Table_Name );
                for (int i = 0; i < A.Count; i++)
                {
                    if (i < A.Count - 1)
                    {
                        S_Build.Append(A[i].ToString() + ",");
                    }
                    else
                    {
                        S_Build.Append(A[i].ToString());
                    }
                }
                S_Build.Append(") values (");
                for (int i = 0; i < A.Count; i++)
                {
                    if (i < A.Count - 1)
                    {
                        S_Build.Append("@" + A[i].ToString() + ",");
                    }
                    else
                    {
                        S_Build.Append("@" + A[i].ToString());
                    }
                }
                S_Build.Append(")");
            }
            else
            {
                S_Build.Append("select ");
                for (int i = 0; i < A.Count; i++)
                {
                    if (i < A.Count - 1)
                    {
                        S_Build.Append(A[i].ToString() + ",");
                    }
                    else
                    {
                        S_Build.Append(A[i].ToString());
                    }
                }
                S_Build.AppendFormat(" from {0}",Table_Name);
            }
            return S_Build.ToString();
        }
        private void DbHelper(ArrayList H_Values,OleDbCommand Comm)
        {
            if (H_Values == null || Comm == null)
            {
                throw new System.ArgumentNullException(Comm == null ? "Comm" : Comm.ToString(),"参数不能为空！");
            }
            try
            {
                // Cleared because the same command is reused for every row.
                Comm.Parameters.Clear();
                for (int i = 0; i < H_Values.Count; i++, i++)
                {
                    // Pairs are read two at a time; the provider binds parameters by position, so
                    // their order must match the placeholder order built by Create_SqlText.
                    Comm.Parameters.Add(new OleDbParameter(H_Values[i].ToString(), H_Values[i + 1]));
                }
                if (Comm.Connection.State != ConnectionState.Open)
                {
                    Comm.Connection.Open();
                }
                Comm.ExecuteNonQuery();

            }
            catch (Exception e)
            {
                // Stored instead of thrown so that the remaining rows still run; a later failure
                // overwrites an earlier one.
                Row_Error = e;
            }
        }
        #endregion
    }
}

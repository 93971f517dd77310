/*
 * Runs queries and one kind of update against a single SQLite file. Each call opens a new
 * connection and closes it before returning, so no connection or state is kept between calls. The
 * table name is concatenated into the SQL, and at most one value is bound as @value. Query fills
 * and returns a disconnected DataTable, and SetInfoById uses the same Open and Command helpers to
 * run an UPDATE.
 */
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace WelviVio.LIB
{
    /// <summary>
    /// SQLite 数据库访问
    /// </summary>
    public class SQLiteDataBaseHelper
    {
        /// <summary>
        /// The path is only stored here; nothing checks it until a call opens a connection.
        /// </summary>
        private readonly string dbFile;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbFile">数据库文件</param>
        public SQLiteDataBaseHelper(string dbFile)
        {
            this.dbFile = dbFile;
        }

        #region 查询
        /// <summary>
        /// 获取表的全部数据
        /// </summary>
        public DataTable GetTableSchema(string tableName)
        {
            // Returns every row and every column, not just the schema.
            return Query("SELECT * FROM " + tableName);
        }

        /// <summary>
        /// 获取表的全部数据
        /// </summary>
        public DataTable GetDBTable(string tableName)
        {
            // Gives the same result as GetTableSchema, which it simply calls.
            return GetTableSchema(tableName);
        }

        /// <summary>
        /// 获取全部族名和图片
        /// </summary>
        public DataTable GetAllName(string tableName)
        {
            // All four named columns must exist in the table, or the query fails when the table is
            // filled.
            return Query("SELECT Id, Name, Image, Preview2D FROM " + tableName);
        }

        /// <summary>
        /// 获取全部族名、图片和类别
        /// </summary>
        public DataTable GetAllNameAndCategory(string tableName)
        {
            return Query("SELECT Id, Name, Image, Category FROM " + tableName);
        }

        /// <summary>
        /// 获取某类别的族名和图片
        /// </summary>
        public DataTable GetAllNameAndImage2DByCategory(string tableName, int category)
        {
            // The category is bound as @value rather than spliced into the SQL text.
            return Query("SELECT Id, Name, Image FROM " + tableName + " WHERE Category = @value", category);
        }

        /// <summary>
        /// 根据编号获取族信息
        /// </summary>
        public DataTable GetInfoById(string tableName, int id)
        {
            return Query("SELECT * FROM " + tableName + " WHERE Id = @value", id);
        }

        /// <summary>
        /// 根据名称获取族信息
        /// </summary>
        public DataTable GetInfoByName(string tableName, string name)
        {
            return Query("SELECT * FROM " + tableName + " WHERE Name = @value", name);
        }

        /// <summary>
        /// 根据父编号获取族信息
        /// </summary>
        public DataTable GetInfoByParentId(string tableName, int parentId)
        {
            return Query("SELECT * FROM " + tableName + " WHERE ParentId = @value", parentId);
        }

        /// <summary>
        /// 根据系列类型获取数据
        /// </summary>
        public DataTable GetTableInfoByName(string tableName, string seriesType)
        {
            return Query("SELECT * FROM " + tableName + " WHERE SeriesType = @value", seriesType);
        }

        /// <summary>
        /// 获取全部族名、父编号和族文件
        /// </summary>
        public DataTable GetAllNameAndParentId(string tableName)
        {
            return Query("SELECT Id, Name, ParentId, FamilyFile FROM " + tableName);
        }
        #endregion

        #region 修改
        /// <summary>
        /// 根据编号修改信息
        /// </summary>
        /// <param name="setText">SET 子句，如 Name='A',Width=600</param>
        /// <returns>有一行被修改时为 true</returns>
        public bool SetInfoById(string tableName, int id, string setText)
        {
            // A null or empty SET clause returns false without touching the database. Otherwise
            // setText is spliced into the SQL unchanged, so its literals must already be quoted,
            // as in Name='A',Width=600.
            if (string.IsNullOrEmpty(setText))
            {
                return false;
            }
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, "UPDATE " + tableName + " SET " + setText + " WHERE Id = @value", id))
            {
                // ExecuteNonQuery returns the number of rows changed. For an id that matches no
                // row it returns 0, which gives false.
                return command.ExecuteNonQuery() > 0;
            }
        }
        #endregion

        /// <summary>
        /// When value is null, no parameter is added to the command.
        /// </summary>
        private DataTable Query(string sql, object value = null)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, value))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
            {
                DataTable table = new DataTable();
                // Fill leaves the already open connection open, and the using blocks close it. The
                // DataTable holds its own copy of the rows, so it stays usable after disposal.
                adapter.Fill(table);
                return table;
            }
        }

        /// <summary>
        /// The caller owns the returned open connection and must dispose it, as the using blocks in
        /// Query and SetInfoById do.
        /// </summary>
        private SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection("Data Source=" + dbFile);
            connection.Open();
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, object value)
        {
            SqliteCommand command = new SqliteCommand(sql, connection);
            if (value != null)
            {
                command.Parameters.AddWithValue("@value", value);
            }
            return command;
        }
    }
}

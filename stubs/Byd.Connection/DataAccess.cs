// Stand-in for Byd's own Byd.Connection library, which can't be had: the provider is the type name of an
// ADO.NET DbProviderFactory (e.g. "Npgsql.NpgsqlFactory, Npgsql"), which does the real work.
namespace Byd.Connection
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// 按实例名保存的数据库连接
    /// </summary>
    public class DataAccess
    {
        private static Dictionary<string, Dictionary<string, string>> properties = new Dictionary<string, Dictionary<string, string>>();

        private DbProviderFactory factory;

        private string connectionString;

        /// <summary>
        /// 设置实例的属性（provider、ConnectionString 等）
        /// </summary>
        public static void SetProperty(string argName, string argValue, string argInstance)
        {
            if (!DataAccess.properties.ContainsKey(argInstance))
            {
                DataAccess.properties[argInstance] = new Dictionary<string, string>();
            }
            DataAccess.properties[argInstance][argName] = argValue;
        }

        /// <summary>
        /// 按实例的 provider 和 ConnectionString 得到连接
        /// </summary>
        public static DataAccess GetInstance(string argInstance)
        {
            Dictionary<string, string> lproperties = DataAccess.properties[argInstance];
            DataAccess result = new DataAccess();
            result.factory = (DbProviderFactory)Type.GetType(lproperties["provider"], true).GetField("Instance").GetValue(null);
            result.connectionString = lproperties["ConnectionString"];
            return result;
        }

        /// <summary>
        /// 为 SQL 建立查询
        /// </summary>
        public PreparedQuery CreatePreparedQuery(string argSql)
        {
            DbConnection connection = this.factory.CreateConnection();
            connection.ConnectionString = this.connectionString;
            DbCommand command = connection.CreateCommand();
            command.CommandText = argSql;
            return new PreparedQuery(this.factory, command);
        }
    }

    /// <summary>
    /// 一条 SQL 查询，释放时关闭连接
    /// </summary>
    public class PreparedQuery : IDisposable
    {
        private DbProviderFactory factory;

        private DbCommand command;

        internal PreparedQuery(DbProviderFactory argFactory, DbCommand argCommand)
        {
            this.factory = argFactory;
            this.command = argCommand;
        }

        /// <summary>
        /// 把结果填入表中
        /// </summary>
        /// <returns>填入的行数</returns>
        public int Fill(DataTable argTable)
        {
            using (DbDataAdapter adapter = this.factory.CreateDataAdapter())
            {
                adapter.SelectCommand = this.command;
                return adapter.Fill(argTable);
            }
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Dispose()
        {
            this.command.Connection.Dispose();
            this.command.Dispose();
        }
    }
}

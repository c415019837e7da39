/*
 * Keeps one DataAccess instance per process in a static field and hands it out to callers. The
 * first call registers the provider, connection string and an instance status under the "CURRENT"
 * key and then fetches that instance. Later calls return the cached object.
 */
namespace QuaraRio.Common
{
    using System;
    using System.Data.Common;

    using Byd.Connection;

    /// <summary>
    /// 处理 DataAccess 的操作函数
    /// </summary>
    public class DataAccessHelper
    {
        /// <summary>
        /// Null until the first call that reaches GetInstance without an exception; nothing shown
        /// resets it.
        /// </summary>
        private static DataAccess currentDataAccess = null;
        

        /// <summary>
        /// 用于连接当前的数据库
        /// </summary>
        /// <returns>如果得到连接返回该连接，否则返回空</returns>
        public static DataAccess GetCurrentDataAccess(string argPROVIDER, string argCONNECTION_STRING)
        {
            // Once an instance is cached, the arguments of later calls are ignored, so a second
            // provider or connection string has no effect.
            if (DataAccessHelper.currentDataAccess != null)
            {
                return DataAccessHelper.currentDataAccess;
            }
            else
            {
                try
                {
                    // All three properties use the same "CURRENT" key that GetInstance reads just
                    // after.
                    DataAccess.SetProperty("provider", argPROVIDER, "CURRENT");
                    DataAccess.SetProperty("ConnectionString", argCONNECTION_STRING, "CURRENT");
                    DataAccess.SetProperty("InstanceStatus", "new", "CURRENT");
                    DataAccessHelper.currentDataAccess = DataAccess.GetInstance("CURRENT");
                    return DataAccessHelper.currentDataAccess;
                }
                catch (Exception dE)
                {
                    throw dE;
                }
            }
        }

        private static DataAccess localDataAccess = null;
    }
}

// Stand-in for Byd's own Byd.Connection library, which can't be had.
namespace Byd.Connection
{
    using System;

    /// <summary>
    /// 数据库值的转换函数
    /// </summary>
    public class DBHelper
    {
        /// <summary>
        /// 值的文本，null 和 DBNull 为空文本
        /// </summary>
        public static string GetString(object argValue)
        {
            return Convert.ToString(argValue);
        }
    }
}

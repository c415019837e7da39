/*
 * Runs one or more SQL queries from the command line and prints each result as tab-separated text.
 * Main checks the arguments, opens the shared connection through DataAccessHelper and fills a
 * DataTable per query. PrintData turns each table into text. All output goes into one buffer that
 * is written once at the end. On an exception, results already gathered print first, then the
 * arguments and the exception.
 */
using System;
using System.Linq;
using System.Text;
using Byd.Connection;
using System.Windows.Forms;
using QuaraRio.Common;
using System.Data;

namespace RunQuery
{
    class Program
    {
        static void Main(string[] args)
        {
            // Only the argument count is checked on the query path, so args[0] may be any token
            // when four or more arguments are given.
            if (args.Length == 1 && args[0] == "-a")
            {
                MessageBox.Show("TEST");
            }
            else if (args.Length < 4)
            {
                Console.WriteLine("RunQuery.exe -s PROVIDER CONNECTION_STRING QUERY");
                Console.WriteLine("Example：RunQuery.exe -s Byd.Connection.OracleDbProvider \"Data Source =DataBaseName;User ID=User;Password=Pwd\" \"SELECT SYSDATE FROM DUAL\"");
            }
            else
            {
                StringBuilder lbuffer = new StringBuilder();
                try
                {
                    DataAccess dataAccess = DataAccessHelper.GetCurrentDataAccess(args[1], args[2]);
                    // For example, "-s P C Q1 Q2" gives five arguments, so Q1 and Q2 run in that
                    // order over the same connection.
                    for (int i = 3; i < args.Length; i++)
                    {
                        // A fresh table per query keeps one query's columns and rows out of the
                        // next one's output.
                        DataTable result = new DataTable();
                        using (PreparedQuery comm = dataAccess.CreatePreparedQuery(args[i]))
                        {
                            comm.Fill(result);
                            lbuffer.Append(PrintData(result));
                            lbuffer.Append("\n");
                        }
                    }
                }
                catch (Exception ex)
                {
                    lbuffer.AppendLine("args: ");
                    for (int i = 0; i < args.Length; i++)
                    {
                        lbuffer.AppendLine(string.Format("\t{0}", args[i]));
                    }
                    lbuffer.AppendLine("=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=--=");
                    lbuffer.AppendLine(ex.ToString());
                }
                Console.Write(lbuffer.ToString());
            }
        }

        /// <summary>
        /// Builds one header line of column names, then one line per row, with values in column
        /// order.
        /// </summary>
        static string PrintData(DataTable argData)
        {
            StringBuilder buffer = new StringBuilder();
            foreach (DataColumn item in argData.Columns)
            {
                // IndexOf returns 0 only for the first column, so tabs fall between fields and
                // never before the first; a table with no columns gives a header that is just a
                // newline.
                if (argData.Columns.IndexOf(item) > 0)
                {
                    buffer.Append("\t");
                }
                buffer.Append(item.ColumnName);
            }
            buffer.Append("\n");
            foreach (DataRow row in argData.Rows)
            {
                foreach (DataColumn item in argData.Columns)
                {
                    if (argData.Columns.IndexOf(item) > 0)
                    {
                        buffer.Append("\t");
                    }
                    // Each cell is read by column name and turned into text by DBHelper.GetString.
                    buffer.Append(DBHelper.GetString(row[item.ColumnName]));
                }
                buffer.Append("\n");
            }

            return buffer.ToString();
        } 
    }
}

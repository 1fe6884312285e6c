/*
 * Reads and writes the Elririo_Types table over OLE DB, using the connectionString field inherited
 * from AbstractDb. GetTypes fills a new DataSet with every row in TypeName order and returns null
 * on any error. UpdateTypes sends an edited DataSet's added, deleted and modified rows through one
 * adapter, in that order, and returns a Chinese status message instead of throwing. Each call
 * builds its own connection, which the adapter opens and closes around Fill and Update.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Bralatia.Elririo.ElleTro
{
//  類型資料庫
	public class TypesDb : AbstractDb
	{
        public TypesDb()
        {
        }

        /// <summary>
        /// Stores the connection string that both methods pass to a new OleDbConnection.
        /// </summary>
        public TypesDb(string iConnectionString)
        {
            connectionString = iConnectionString;
        }

        public DataSet GetTypes()
        {
            // 指定 SQL
            string aSql = "SELECT * FROM Elririo_Types WHERE '1'='1' ";
            // The WHERE clause is true for every row, so the result is the whole table sorted by
            // TypeName.
            aSql += " ORDER BY TypeName ";

            // 依 SQL 取得 Dataset
            DataSet ds = new DataSet();
            try
            {
                OleDbConnection myConnection = new OleDbConnection(connectionString);
                OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(aSql, myConnection);
                // The rows land in a table named Elririo_Types, the same name UpdateTypes maps to,
                // so a DataSet from here can be edited and passed back.
                myDataAdapter.Fill(ds, "Elririo_Types");
            }
            catch
            {	
                // Any failure, such as a bad connection string or an SQL error, yields null rather
                // than an exception, so callers must test for null.
                ds = null;
            }

            return ds;
        }

        /// <summary>
        /// Works the same way as UpdateProducts, but for Elririo_Types: inserts, then deletes,
        /// then updates, stopping at the first failure.
        /// </summary>
        public string UpdateTypes(DataSet iTypes)
        {
            // Stage messages are appended in order; for example, two inserts and one update give
            // 插入成功，已插入2行。更新成功，已更新1行。 Every failure message contains 失败.
            string aMessage = "";
            // 指定 SQL
            string aSql = "SELECT * FROM Elririo_Types ";
            try
            {
                OleDbConnection myConnection = new OleDbConnection(connectionString);
                OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(aSql, myConnection);
                // The builder derives the INSERT, DELETE and UPDATE commands from the SELECT.
                // Updates and deletes need the table's key columns among the selected columns.
                OleDbCommandBuilder custCB = new OleDbCommandBuilder(myDataAdapter);

                // GetChanges returns null when no row is in that state, so an empty stage adds
                // nothing to the message.
                DataSet aDataSet = iTypes.GetChanges(DataRowState.Added);
                if (aDataSet != null)
                {
                    int aUpdateCount = 0;
                    try
                    {
                        aUpdateCount = myDataAdapter.Update(aDataSet, "Elririo_Types");
                        aMessage += "插入成功，已插入" + aUpdateCount.ToString() + "行。";
                    }
                    catch (Exception e)
                    {
                        aMessage += "插入失败，已插入" + aUpdateCount.ToString() + "行，失败原因：" + e.Message + "。";
                        // Returning here skips the delete and update stages; rows sent before the
                        // failure are not rolled back here.
                        return aMessage;
                    }
                }

                aDataSet = iTypes.GetChanges(DataRowState.Deleted);
                if (aDataSet != null)
                {
                    int aUpdateCount = 0;
                    try
                    {
                        aUpdateCount = myDataAdapter.Update(aDataSet, "Elririo_Types");
                        aMessage += "删除成功，已删除" + aUpdateCount.ToString() + "行。";
                    }
                    catch (Exception e)
                    {
                        aMessage += "删除失败，已删除" + aUpdateCount.ToString() + "行，失败原因：" + e.Message + "。";
                        return aMessage;
                    }
                }

                // Modified rows go last, after inserts and deletes have both succeeded.
                aDataSet = iTypes.GetChanges(DataRowState.Modified);
                if (aDataSet != null)
                {
                    int aUpdateCount = 0;
                    try
                    {
                        aUpdateCount = myDataAdapter.Update(aDataSet, "Elririo_Types");
                        aMessage += "更新成功，已更新" + aUpdateCount.ToString() + "行。";
                    }
                    catch (Exception e)
                    {
                        aMessage += "更新失败，已更新" + aUpdateCount.ToString() + "行，失败原因：" + e.Message + "。";
                        return aMessage;
                    }
                }
            }
            catch (Exception e)
            {
                // Catches failures outside the three stages, such as a null iTypes, and keeps any
                // stage messages gathered so far.
                return aMessage + "失败原因：" + e.Message + "。";
            }

            // An empty string means the DataSet had no pending changes of any of the three kinds.
            return aMessage;
        }
    }
}

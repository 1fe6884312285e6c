/*
 * Reads and writes the Elririo_Products table over OLE DB, using the connectionString field
 * inherited from AbstractDb. GetProducts returns every row sorted by ProductName, or null on
 * failure. UpdateProducts saves a caller's edited DataSet in three passes: inserts, then deletes,
 * then modifications. It returns a message with the row count for each pass, and the first error
 * stops the passes that follow.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Bralatia.Elririo.ElleTro
{
//  產品資料庫
	public class ProductsDb : AbstractDb
	{
        public ProductsDb()
        {
        }

        public ProductsDb(string iConnectionString)
        {
            connectionString = iConnectionString;
        }

        public DataSet GetProducts()
        {
            // 指定 SQL
            string aSql = "SELECT * FROM Elririo_Products WHERE '1'='1' ";
            // The spaces at each end keep the joined SQL words apart.
            aSql += " ORDER BY ProductName ";

            // 依 SQL 取得 Dataset
            DataSet ds = new DataSet();
            try
            {
                OleDbConnection myConnection = new OleDbConnection(connectionString);
                OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(aSql, myConnection);
                // The connection is closed here, so Fill opens it and closes it again when done.
                myDataAdapter.Fill(ds, "Elririo_Products");
            }
            catch
            {	
                // Every error gives null rather than an empty DataSet, so callers must check for
                // null.
                ds = null;
            }

            return ds;
        }

        public string UpdateProducts(DataSet iProducts)
        {
            string aMessage = "";
            // 指定 SQL
            string aSql = "SELECT * FROM Elririo_Products ";
            try
            {
                OleDbConnection myConnection = new OleDbConnection(connectionString);
                OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(aSql, myConnection);
                // The builder makes the INSERT, UPDATE and DELETE commands from the SELECT, which
                // needs a primary key on the table.
                OleDbCommandBuilder custCB = new OleDbCommandBuilder(myDataAdapter);

                // GetChanges gives null when no row is in that state, so an empty pass is skipped.
                DataSet aDataSet = iProducts.GetChanges(DataRowState.Added);
                if (aDataSet != null)
                {
                    int aUpdateCount = 0;
                    try
                    {
                        aUpdateCount = myDataAdapter.Update(aDataSet, "Elririo_Products");
                        aMessage += "插入成功，已插入" + aUpdateCount.ToString() + "行。";
                    }
                    catch (Exception e)
                    {
                        // If Update throws, aUpdateCount is still 0, so the count shown is 0 even
                        // if some rows were already written.
                        aMessage += "插入失败，已插入" + aUpdateCount.ToString() + "行，失败原因：" + e.Message + "。";
                        return aMessage;
                    }
                }

                aDataSet = iProducts.GetChanges(DataRowState.Deleted);
                if (aDataSet != null)
                {
                    int aUpdateCount = 0;
                    try
                    {
                        aUpdateCount = myDataAdapter.Update(aDataSet, "Elririo_Products");
                        aMessage += "删除成功，已删除" + aUpdateCount.ToString() + "行。";
                    }
                    catch (Exception e)
                    {
                        aMessage += "删除失败，已删除" + aUpdateCount.ToString() + "行，失败原因：" + e.Message + "。";
                        return aMessage;
                    }
                }

                aDataSet = iProducts.GetChanges(DataRowState.Modified);
                if (aDataSet != null)
                {
                    int aUpdateCount = 0;
                    try
                    {
                        aUpdateCount = myDataAdapter.Update(aDataSet, "Elririo_Products");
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
                // Errors outside the three passes land here, such as a bad connection string, and
                // the earlier messages are kept in front.
                return aMessage + "失败原因：" + e.Message + "。";
            }

            // Empty when the DataSet had no changes.
            return aMessage;
        }
    }
}

/*
 * Reads every row of Elririo_Prints, sorted by PrintId, into a DataSet and writes edited rows
 * back. GetPrints returns null on failure. UpdatePrints sends added, deleted and modified rows in
 * that order through builder-generated statements and returns a Chinese status text that stops at
 * the first failing step.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Bralatia.Elririo.ElleTro
{
	/// <summary>
	/// 摘要：打印设置数据库服务组件。
	/// </summary>
	public class PrintsDb : AbstractDb
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		public PrintsDb()
		{
		}
		
		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="iConnectionString">数据库连接字符串。</param>
		public PrintsDb(string iConnectionString)
		{
			connectionString = iConnectionString;
		}

		/// <summary>
		/// 方法：获取全部打印设置信息。
		/// </summary>
		/// <returns>当前数据库中全部打印设置信息。</returns>
		public DataSet GetPrints()
		{
			string selectStatement = "SELECT * FROM Elririo_Prints ";
			selectStatement += " WHERE '1'='1' ";
			selectStatement += " ORDER BY PrintId ";
			
			DataSet printsDataSet = new DataSet();
			try
			{
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(selectStatement,connection);
				// A DataSet returned here holds its table under the name Elririo_Prints, which
				// UpdatePrints passes to Update, so it can be edited and passed back as is.
				dataAdapter.Fill(printsDataSet,"Elririo_Prints");
			}
			catch
			{
				printsDataSet = null;
			}

			return printsDataSet;
		}

		/// <summary>
		/// 方法：更新打印设置。
		/// </summary>
		/// <param name="iPrints">被更新的打印设置。</param>
		/// <returns>功能执行结果。</returns>
		public string UpdatePrints(DataSet iPrints)
		{
			// 操作结果初始化。             
			string result = "";
			// 用于更新数据库中表的select语句。
			string selectStatement = "SELECT * FROM Elririo_Prints ";
			// 动作执行结果计数器实始化。
			int intResult;
			// The connection is never opened explicitly because Update, like Fill, opens and
			// closes a closed connection itself.
			try
			{
				// 对数据库执行操作的链接对象实例初始化。
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				// 对数据库执行操作的数据存取对象实例初始化。
				OleDbDataAdapter _OleDbDataAdapter = new OleDbDataAdapter(selectStatement,connection);
				// 对数据库执行操作的数据存取对象的更新部分自动生成器实例初始化。
				OleDbCommandBuilder _OleDbCommandBuilder = new OleDbCommandBuilder(_OleDbDataAdapter);
				// INSERT语句实例初始化。
				DataSet insertedDataSet = iPrints.GetChanges(DataRowState.Added);
				// When the DataSet has no pending changes, all three GetChanges calls return null
				// and the method returns an empty string.
				if (insertedDataSet!=null)
				{
					intResult = 0;
					try
					{
						intResult = _OleDbDataAdapter.Update(insertedDataSet,"Elririo_Prints");
						result += "插入成功，已插入" + intResult.ToString() + "行。";
					}
					catch (Exception exception)
					{
						result += "插入失败，已插入" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
						return result;
					}
				}
				// DELETE语句实例初始化。
				DataSet deletedDataSet = iPrints.GetChanges(DataRowState.Deleted);
				if (deletedDataSet!=null)
				{
					intResult = 0;
					try
					{
						intResult = _OleDbDataAdapter.Update(deletedDataSet,"Elririo_Prints");
						result += "删除成功，已删除" + intResult.ToString() + "行。";
					}
					catch (Exception exception)
					{
						result += "删除失败，已删除" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
						return result;
					}
				}
				// UPDATE语句实例初始化。
				DataSet modifiedDataSet = iPrints.GetChanges(DataRowState.Modified);
				if (modifiedDataSet!=null)
				{
					intResult = 0;
					try
					{
						// The builder's UPDATE matches each row on its original values. If a row
						// was changed in the database since it was read, no row is affected, and
						// Update throws DBConcurrencyException, which the catch below reports.
						intResult = _OleDbDataAdapter.Update(modifiedDataSet,"Elririo_Prints");
						result += "更新成功，已更新" + intResult.ToString() + "行。";
					}
					catch (Exception exception)
					{
						result += "更新失败，已更新" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
						return result;
					}
				}
			}
			catch (Exception exception)
			{
				result += "失败原因：" + exception.Message + "。";
				return result;
			}
			return result;
		}
	}
}

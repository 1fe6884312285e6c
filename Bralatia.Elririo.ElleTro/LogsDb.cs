/*
 * Reads, appends and clears rows of Elririo_Logs. GetLogs can limit rows to an OperationTime range
 * and returns them newest first, or null on failure. InsertAnLog adds one entry and DeleteLogs
 * removes every entry; each opens and closes its own connection and returns a Chinese status text.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Bralatia.Elririo.ElleTro
{
	/// <summary>
	/// 摘要：日志数据库服务组件。
	/// </summary>
	public class LogsDb:AbstractDb
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		public LogsDb()
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="iConnectionString">数据库连接字符串。</param>
		public LogsDb(string iConnectionString)
		{
			connectionString = iConnectionString;
		}

		/// <summary>
		/// 方法：按操作时间查询日志信息。
		/// </summary>
		/// <param name="iOperationTime1">查询起始时间。</param>
		/// <param name="iOperationTime2">查询结束时间。</param>
		/// <param name="iIgnoreDate">是否忽略日期条件。</param>
		/// <returns>当前数据库中符合条件的日志信息。</returns>
		public DataSet GetLogs(DateTime iOperationTime1, DateTime iOperationTime2, bool iIgnoreDate)
		{
			string selectStatement = "SELECT * FROM Elririo_Logs ";
			selectStatement += " WHERE '1'='1' ";
			if (!iIgnoreDate)
			{
				// The clause is added here and its two parameters are added later, both under the
				// same iIgnoreDate test. The two checks must stay in step, or the "?" marks and
				// the parameters no longer match.
				selectStatement += " AND (OperationTime Between ? And ?)";
			}
			// DESC puts the most recent OperationTime first.
			selectStatement += " ORDER BY OperationTime DESC ";
			
			DataSet logsDataSet = new DataSet();
			try
			{
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(selectStatement,connection);
				if (!iIgnoreDate)
				{
					// .Date cuts both bounds to midnight, so BETWEEN compares against the start of
					// each given day. The first parameter binds to the first "?" and is the lower
					// bound.
					dataAdapter.SelectCommand.Parameters.Add("OperationTime1", OleDbType.Date).Value = iOperationTime1.Date;
					dataAdapter.SelectCommand.Parameters.Add("OperationTime2", OleDbType.Date).Value = iOperationTime2.Date;
				}
				dataAdapter.Fill(logsDataSet,"Elririo_Logs");
			}
			catch
			{
				logsDataSet = null;
			}

			return logsDataSet;
		}

		/// <summary>
		/// 方法：插入日志。
		/// </summary>
		/// <param name="iLogName">日志内容。</param>
		/// <param name="iOperator">操作者。</param>
		/// <param name="iOperationTime">操作时间。</param>
		/// <returns>功能执行结果。</returns>
		public string InsertAnLog(string iLogName,string iOperator,DateTime iOperationTime)
		{
			// 操作结果初始化。             
			string result = "";
			// 用于更新数据库中表的insert语句。
			string insertStatement = "INSERT INTO Elririo_Logs(LogName, Operator, OperationTime) VALUES(?, ?, ?)";
			try
			{
				// 对数据库执行操作的链接对象实例初始化，并打开连接。
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				connection.Open();
				// 对数据库执行操作的命令对象实例初始化。
				OleDbCommand command = new OleDbCommand(insertStatement,connection);
				command.Parameters.AddWithValue("LogName", iLogName ?? "");
				command.Parameters.AddWithValue("Operator", iOperator ?? "");
				// The operation time keeps its time of day, since no .Date is applied here. The
				// three parameters follow the column order LogName, Operator, OperationTime in the
				// INSERT.
				command.Parameters.Add("OperationTime", OleDbType.Date).Value = iOperationTime;
				// 动作执行结果计数器实始化。
				int intResult = 0;
				try
				{
					intResult = command.ExecuteNonQuery();
					result += "插入成功，已插入" + intResult.ToString() + "行。";
				}
				catch (Exception exception)
				{
					result += "插入失败，已插入" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
					connection.Close();
					return result;
				}
				// 关闭数据库连接。
				connection.Close();
			}
			catch (Exception exception)
			{
				result += "失败原因：" + exception.Message + "。";
				return result;
			}		
			return result;
		}

		/// <summary>
		/// 方法：删除所有的日志。
		/// </summary>
		/// <returns>功能执行结果。</returns>
		public string	DeleteLogs()
		{
			// 操作消息内容。
			string result = "";
			// 用于删除日志的语句。
			string deleteStatement = "DELETE FROM Elririo_Logs";
        
			try
			{
				// 对数据库执行操作的链接对象实例初始化，并打开连接。
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				connection.Open();
				// 对数据库执行操作的命令对象实例初始化。
				OleDbCommand command = new OleDbCommand(deleteStatement,connection);
				// 动作执行结果计数器实始化。
				int intResult = 0;
				try
				{
					// Without a WHERE clause, the statement removes every log row. The reported
					// count is the number removed, which is 0 on an empty table.
					intResult = command.ExecuteNonQuery();
					result += "删除成功，已删除" + intResult.ToString() + "行。";
				}
				catch (Exception exception)
				{
					result += "删除失败，已删除" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
					connection.Close();
					return result;
				}
				connection.Close();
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

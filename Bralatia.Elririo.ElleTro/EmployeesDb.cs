/*
 * Reads employee rows from Elririo_Employees, either all of them, filtered by id and name, or
 * matched on id and password together, and writes employee data back. UpdateAnPassword depends on
 * GetEmployeesByIdAndPassword and changes the password only when that lookup returns at least one
 * row. UpdateEmployeeBackgroundImage and UpdateAnPassword each open a connection, run one
 * parameterized UPDATE, and close the connection on both the success path and the inner failure
 * path. UpdateEmployees pushes a whole changed DataSet. Reads return null on failure, and writes
 * return a Chinese status text.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Bralatia.Elririo.ElleTro
{
	/// <summary>
	/// 摘要：员工数据库服务组件。
	/// </summary>
	public class EmployeesDb : AbstractDb
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		public EmployeesDb()
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="iConnectionString">数据库连接字符串。</param>
		public EmployeesDb(string iConnectionString)
		{
			connectionString = iConnectionString;
		}

		/// <summary>
		/// 方法：获取全部员工信息。
		/// </summary>
		/// <returns>当前数据库中全部员工信息。</returns>
		public DataSet GetEmployees()
		{
			string selectStatement = "SELECT * FROM Elririo_Employees ";
			selectStatement += " WHERE '1'='1' ";
			selectStatement += " ORDER BY EmployeeId ";
			
			DataSet employeesDataSet = new DataSet();
			try
			{
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(selectStatement,connection);
				dataAdapter.Fill(employeesDataSet,"Elririo_Employees");
			}
			catch
			{
				employeesDataSet = null;
			}

			return employeesDataSet;
		}

		/// <summary>
		/// 方法：获取关键字查询员工信息。
		/// </summary>
		/// <param name="iEmployeeId">员工代号。</param>
		/// <param name="iEmployeeName">姓名。</param>
		/// <returns>当前数据库中符合关键字查询员工信息。</returns>
		public DataSet GetEmployees(string iEmployeeId, string iEmployeeName)
		{
			string selectStatement = "SELECT * FROM Elririo_Employees ";
			selectStatement += " WHERE '1'='1' ";
			
			DataSet employeesDataSet = new DataSet();
			try
			{
				OleDbCommand selectCommand = new OleDbCommand();
				// 组装条件。
				if (iEmployeeId!="")
				{
					// The id must match exactly, while the name below is matched as a substring.
					// So id "7" does not find "17", but name "an" finds any name containing it.
					selectStatement += " AND EmployeeId = ?";
					selectCommand.Parameters.AddWithValue("EmployeeId", iEmployeeId ?? "");
				}
				if (iEmployeeName!="")
				{
					selectStatement += " AND EmployeeName like ?";
					selectCommand.Parameters.AddWithValue("EmployeeName", "%" + iEmployeeName + "%");
				}
				// Sorting is appended after both optional conditions so it always ends the
				// statement. With both arguments empty, the query returns every employee.
				selectStatement += " ORDER BY EmployeeId ";
			
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				selectCommand.CommandText = selectStatement;
				selectCommand.Connection = connection;
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(selectCommand);
				dataAdapter.Fill(employeesDataSet,"Elririo_Employees");
			}
			catch
			{
				employeesDataSet = null;
			}

			return employeesDataSet;
		}

		/// <summary>
		/// 方法：获取用户名和密码查询员工信息。
		/// </summary>
		/// <param name="iEmployeeId">员工代号。</param>
		/// <param name="iEmployeePassword">员工密码。</param>
		/// <returns>当前数据库中符合关键字查询员工信息。</returns>
		public DataSet GetEmployeesByIdAndPassword(string iEmployeeId, string iEmployeePassword)
		{
			// The two "?" marks are filled by position, so the parameters below must be added as
			// EmployeeId first and EmployeePassword second.
			string selectStatement = "SELECT * FROM Elririo_Employees "
				+ "WHERE EmployeeId=? " 
				+ "AND EmployeePassword=?";
			
			DataSet employeesDataSet = new DataSet();
			try
			{
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(selectStatement,connection);
				// A null argument is bound as an empty string rather than DBNull.
				dataAdapter.SelectCommand.Parameters.AddWithValue("EmployeeId", iEmployeeId ?? "");
				dataAdapter.SelectCommand.Parameters.AddWithValue("EmployeePassword", iEmployeePassword ?? "");
				// No match yields a DataSet whose Elririo_Employees table has zero rows, not null.
				// Null is returned only when the query itself fails, and UpdateAnPassword relies
				// on that difference.
				dataAdapter.Fill(employeesDataSet,"Elririo_Employees");
			}
			catch
			{
				employeesDataSet = null;
			}

			return employeesDataSet;
		}

		/// <summary>
		/// 方法：更新员工背景图片URL。
		/// </summary>
		/// <param name="iEmployeeId">员工代号。</param>
		/// <param name="iImageUrl">图片URL地址。</param>
		/// <returns>功能执行结果。</returns>
		public string UpdateEmployeeBackgroundImage(string iEmployeeId,string iImageUrl)
		{
			// 操作结果初始化。             
			string result = "";
			try
			{
				// 用于更新数据库中表的update语句。
				string updateStatement = "UPDATE Elririo_Employees SET "
					+ "EmployeeBackground=? "
                    + "WHERE EmployeeId=?";

				// 对数据库执行操作的链接对象实例初始化，并打开连接。
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				// Unlike Fill, ExecuteNonQuery requires an open connection, so it is opened
				// explicitly here and closed on each exit path below.
				connection.Open();
				// 对数据库执行操作的命令对象实例初始化。
				OleDbCommand command = new OleDbCommand(updateStatement,connection);
				// These parameters follow the statement order: EmployeeBackground is the first "?"
				// and EmployeeId the second. Swapping the two lines would match rows whose
				// EmployeeId equals the URL and set their background to the id.
				command.Parameters.AddWithValue("EmployeeBackground", iImageUrl ?? "");
				command.Parameters.AddWithValue("EmployeeId", iEmployeeId ?? "");
				// 动作执行结果计数器实始化。
				int intResult = 0;
				try
				{
					intResult = command.ExecuteNonQuery();
					// An id that matches no row still takes this path and reports "已更新0行", so a
					// zero count rather than an exception signals an unknown id.
					result += "更新成功，已更新" + intResult.ToString() + "行。";
				}
				catch (Exception exception)
				{
					result += "更新失败，已更新" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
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
		/// 方法：更新员工。
		/// </summary>
		/// <param name="iEmployees">被更新的员工。</param>
		/// <returns>功能执行结果。</returns>
		public string UpdateEmployees(DataSet iEmployees)
		{
			// 操作结果初始化。             
			string result = "";
			// 用于更新数据库中表的select语句。
			string selectStatement = "SELECT * FROM Elririo_Employees ";
			// 动作执行结果计数器实始化。
			int intResult;
			// Update looks up the table by name, so iEmployees must contain a table named
			// Elririo_Employees, as one returned by GetEmployees does.
			try
			{
				// 对数据库执行操作的链接对象实例初始化。
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				// 对数据库执行操作的数据存取对象实例初始化。
				OleDbDataAdapter _OleDbDataAdapter = new OleDbDataAdapter(selectStatement,connection);
				// 对数据库执行操作的数据存取对象的更新部分自动生成器实例初始化。
				OleDbCommandBuilder _OleDbCommandBuilder = new OleDbCommandBuilder(_OleDbDataAdapter);
				// INSERT语句实例初始化。
				DataSet insertedDataSet = iEmployees.GetChanges(DataRowState.Added);
				if (insertedDataSet!=null)
				{
					intResult = 0;
					try
					{
						intResult = _OleDbDataAdapter.Update(insertedDataSet,"Elririo_Employees");
						result += "插入成功，已插入" + intResult.ToString() + "行。";
					}
					catch (Exception exception)
					{
						result += "插入失败，已插入" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
						return result;
					}
				}
				// DELETE语句实例初始化。
				DataSet deletedDataSet = iEmployees.GetChanges(DataRowState.Deleted);
				if (deletedDataSet!=null)
				{
					intResult = 0;
					try
					{
						intResult = _OleDbDataAdapter.Update(deletedDataSet,"Elririo_Employees");
						result += "删除成功，已删除" + intResult.ToString() + "行。";
					}
					catch (Exception exception)
					{
						result += "删除失败，已删除" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
						return result;
					}
				}
				// UPDATE语句实例初始化。
				DataSet modifiedDataSet = iEmployees.GetChanges(DataRowState.Modified);
				if (modifiedDataSet!=null)
				{
					intResult = 0;
					try
					{
						intResult = _OleDbDataAdapter.Update(modifiedDataSet,"Elririo_Employees");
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

		/// <summary>
		/// 方法：更新密码。
		/// </summary>
		/// <param name="iEmployeeId">用户帐号。</param>
		/// <param name="iOldEmployeePassword">原密码。</param>
		/// <param name="iNewEmployeePassword">新密码。</param>
		/// <returns>功能执行结果。</returns>
		public string UpdateAnPassword(string iEmployeeId,string iOldEmployeePassword,string iNewEmployeePassword)
		{
			// 操作结果初始化。             
			string result = "";
			try
			{
				// 得到的检验数据。
				DataSet employeesDataSet = GetEmployeesByIdAndPassword(iEmployeeId,iOldEmployeePassword);
				// If GetEmployeesByIdAndPassword failed and returned null, reading Tables throws
				// NullReferenceException and the outer catch reports it. A wrong id or password
				// gives zero rows and takes the else branch.
				if (employeesDataSet.Tables["Elririo_Employees"].Rows.Count>0)
				{
					// 用于更新数据库中表的update语句。
					string updateStatement = "UPDATE Elririo_Employees SET "
						+ "EmployeePassword=? "
						+ "WHERE EmployeeId=?";

					// 对数据库执行操作的链接对象实例初始化，并打开连接。
					OleDbConnection connection = new OleDbConnection(this.connectionString);
					connection.Open();
					// 对数据库执行操作的命令对象实例初始化。
					OleDbCommand command = new OleDbCommand(updateStatement,connection);
					// The new password fills the first "?" and the id the second. The statement
					// changes every row with that EmployeeId.
					command.Parameters.AddWithValue("EmployeePassword", iNewEmployeePassword ?? "");
					command.Parameters.AddWithValue("EmployeeId", iEmployeeId ?? "");
					// 动作执行结果计数器实始化。
					int intResult = 0;
					try
					{
						intResult = command.ExecuteNonQuery();
						result += "更新成功，已更新" + intResult.ToString() + "行。";
					}
					catch (Exception exception)
					{
						result += "更新失败，已更新" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
						connection.Close();
						return result;
					}
					// 关闭数据库连接。
					connection.Close();
				}
				else
				{
					// This branch returns a fixed message without opening a connection for the
					// update.
					result += "失败原因：用户名或密码错误！";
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

/*
 * Reads the Elririo_Companys table and writes company data back in two ways. UpdateCompanys pushes
 * a changed DataSet through command-builder statements, while UpdateCompanyStartDate1 passes one
 * date to a stored procedure through RunProcedure. RunProcedure opens its own connection, adds the
 * given parameters in order, runs the procedure, and closes the connection in a finally block
 * whether or not the call succeeded. Each write method returns a Chinese status text, and
 * GetCompanys returns null on failure.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Bralatia.Elririo.ElleTro
{
	/// <summary>
	/// 摘要：公司数据库服务组件。
	/// </summary>
	public class CompanysDb : AbstractDb
	{
		// 数据库连接对象。
		OleDbConnection connection = null;

		/// <summary>
		/// 构造函数。
		/// </summary>
		public CompanysDb()
		{
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="iConnectionString">数据库连接字符串。</param>
		public CompanysDb(string iConnectionString)
		{
			connectionString = iConnectionString;
		}

		/// <summary>
		/// 方法：获取全部公司信息。
		/// </summary>
		/// <returns>当前数据库中全部公司信息。</returns>
		public DataSet GetCompanys()
		{
			string selectStatement = "SELECT * FROM Elririo_Companys ";
			selectStatement += " WHERE '1'='1' ";
			selectStatement += " ORDER BY CompanyName ";
			
			DataSet companysDataSet = new DataSet();
			try
			{
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(selectStatement,connection);
				dataAdapter.Fill(companysDataSet,"Elririo_Companys");
			}
			catch
			{
				companysDataSet = null;
			}

			return companysDataSet;
		}

		/// <summary>
		/// 方法：更新公司启动时间。
		/// </summary>
		/// <param name="iCompanyStartDate1">公司启动时间。</param>
		/// <returns>功能执行结果。</returns>
		public string UpdateCompanyStartDate1(DateTime iCompanyStartDate1)
		{
			OleDbParameter[] paras = new OleDbParameter[1];
			// The parameter is typed OleDbType.Date and given the full DateTime, including its
			// time of day, unlike the date filters in the card and log queries, which cut values
			// to .Date.
			paras[0] = new OleDbParameter("CompanyStartDate1", OleDbType.Date);
			paras[0].Value = iCompanyStartDate1;
			// The returned text reports the row count that ExecuteNonQuery gives for the
			// procedure, or the failure reason.
			return RunProcedure("sp_Companys_UpdateStartDate1",paras);
		}

		/// <summary>
		/// 方法：执行存储过程。
		/// </summary>
		/// <param name="iStoredProcName">存储过程名称。</param>
		/// <param name="iParameters">存储过程的参数</param>
		/// <returns>功能执行结果。</returns>
		protected string RunProcedure(string iStoredProcName, IDataParameter[] iParameters)
		{
			int intResult = 0;

			// 操作结果初始化。             
			string result = "";
			// 对数据库执行操作的链接对象实例初始化。
			OleDbConnection connection = new OleDbConnection(this.connectionString);

			try
			{
				// 打开连接。
				connection.Open();
				// 构建执行存储过程的命令。
				OleDbCommand _OleDbCommand = new OleDbCommand(iStoredProcName, connection);
				// Marking the command as a stored procedure makes the provider treat the command
				// text as a procedure name instead of SQL text.
				_OleDbCommand.CommandType = CommandType.StoredProcedure;

				foreach (IDataParameter parameter in iParameters)
				{
					// Each parameter is cast to OleDbParameter, and any other IDataParameter type
					// throws InvalidCastException, which the catch below turns into a failure
					// message. A null iParameters likewise throws here, after the connection was
					// opened, and the finally block still closes it.
					OleDbParameter sqlParameter = (OleDbParameter) parameter;
					_OleDbCommand.Parameters.Add(sqlParameter);
				}

				// 执行命令。
				intResult = _OleDbCommand.ExecuteNonQuery();
				result += "操作成功，影响的行数为" + intResult.ToString() + "行。";
			}
			catch (Exception exception)
			{
				// Assigning with = rather than += replaces the text. intResult is still 0 at this
				// point because the exception came before ExecuteNonQuery returned.
				result = "操作失败，影响的行数为" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
			}
			finally
			{
				// 关闭连接。
				connection.Close();
			}
			return result;
		}

		/// <summary>
		/// 方法：更新公司。
		/// </summary>
		/// <param name="iCompanys">被更新的公司。</param>
		/// <returns>功能执行结果。</returns>
		public string UpdateCompanys(DataSet iCompanys)
		{
			// 操作结果初始化。             
			string result = "";
			// 用于更新数据库中表的select语句。
			string selectStatement = "SELECT * FROM Elririo_Companys ";
			// 动作执行结果计数器实始化。
			int intResult;
			try
			{
				// 对数据库执行操作的链接对象实例初始化。
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				// 对数据库执行操作的数据存取对象实例初始化。
				OleDbDataAdapter _OleDbDataAdapter = new OleDbDataAdapter(selectStatement,connection);
				// 对数据库执行操作的数据存取对象的更新部分自动生成器实例初始化。
				OleDbCommandBuilder _OleDbCommandBuilder = new OleDbCommandBuilder(_OleDbDataAdapter);
				// INSERT语句实例初始化。
				DataSet insertedDataSet = iCompanys.GetChanges(DataRowState.Added);
				// Company rows follow the same order as the other DataSet update methods: added,
				// deleted, then modified, each step skipped when GetChanges returns null.
				if (insertedDataSet!=null)
				{
					intResult = 0;
					try
					{
						intResult = _OleDbDataAdapter.Update(insertedDataSet,"Elririo_Companys");
						result += "插入成功，已插入" + intResult.ToString() + "行。";
					}
					catch (Exception exception)
					{
						result += "插入失败，已插入" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
						return result;
					}
				}
				// DELETE语句实例初始化。
				DataSet deletedDataSet = iCompanys.GetChanges(DataRowState.Deleted);
				if (deletedDataSet!=null)
				{
					intResult = 0;
					try
					{
						intResult = _OleDbDataAdapter.Update(deletedDataSet,"Elririo_Companys");
						result += "删除成功，已删除" + intResult.ToString() + "行。";
					}
					catch (Exception exception)
					{
						result += "删除失败，已删除" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
						return result;
					}
				}
				// UPDATE语句实例初始化。
				DataSet modifiedDataSet = iCompanys.GetChanges(DataRowState.Modified);
				if (modifiedDataSet!=null)
				{
					intResult = 0;
					try
					{
						intResult = _OleDbDataAdapter.Update(modifiedDataSet,"Elririo_Companys");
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

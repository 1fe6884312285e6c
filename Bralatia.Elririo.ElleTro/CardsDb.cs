/*
 * Loads card rows from Elririo_Cards into one DataSet, together with the product, color, type and
 * employee lookup tables, and writes edited card rows back. Both GetCards overloads fill five
 * named tables through separate OleDbDataAdapter objects that share one connection. If any fill
 * fails they return null instead of throwing. The filtering overload adds an AND clause and a
 * positional parameter for each criterion that is not an empty string, and joins the employee name
 * onto each card. UpdateCards sends added rows, then deleted rows, then modified rows through
 * command-builder statements and returns a Chinese status text rather than throwing.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Bralatia.Elririo.ElleTro
{
	/// <summary>
	/// 摘要：合格证数据库服务组件。
	/// </summary>
	public class CardsDb : AbstractDb
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		public CardsDb()
		{
		}
		
		/// <summary>
		/// 构造函数。
		/// </summary>
		/// <param name="iConnectionString">数据库连接字符串。</param>
		public CardsDb(string iConnectionString)
		{
			// Stores the connection string in the inherited field. The parameterless constructor
			// leaves it null, and every method here then fails when the adapter tries to open the
			// connection, which shows up as a null or error-text result.
			connectionString = iConnectionString;
		}

		/// <summary>
		/// 方法：获取全部合格证信息。
		/// </summary>
		/// <returns>当前数据库中全部合格证信息。</returns>
		public DataSet GetCards()
		{
			string selectStatement = "SELECT * FROM Elririo_Cards ";
			// The always-true '1'='1' keeps a WHERE clause in place, so extra conditions can be
			// appended as " AND ..." without checking whether one is the first.
			selectStatement += " WHERE '1'='1' ";
			selectStatement += " ORDER BY StartDate ";

			string products = "SELECT * FROM Elririo_Products ";
			products += " WHERE '1'='1' ";
			products += " ORDER BY ProductName ";

			string colors = "SELECT * FROM Elririo_Colors ";
			colors += " WHERE '1'='1' ";
			colors += " ORDER BY ColorName ";

			string types = "SELECT * FROM Elririo_Types ";
			types += " WHERE '1'='1' ";
			types += " ORDER BY TypeName ";

			string employees = "SELECT * FROM Elririo_Employees ";
			employees += " WHERE '1'='1' ";
			employees += " ORDER BY EmployeeId ";

			DataSet cardsDataSet = new DataSet();
			try
			{
				OleDbConnection connection = new OleDbConnection(this.connectionString);

				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(selectStatement,connection);
				// Fill opens the closed connection itself and closes it again afterwards, so no
				// Open or Close call is needed. The second argument becomes the DataTable name
				// that callers look up in Tables.
				dataAdapter.Fill(cardsDataSet,"Elririo_Cards");

				OleDbDataAdapter productsAdapter = new OleDbDataAdapter(products,connection);
				productsAdapter.Fill(cardsDataSet,"Elririo_Products");

				OleDbDataAdapter colorsAdapter = new OleDbDataAdapter(colors,connection);
				colorsAdapter.Fill(cardsDataSet,"Elririo_Colors");

				OleDbDataAdapter typesAdapter = new OleDbDataAdapter(types,connection);
				typesAdapter.Fill(cardsDataSet,"Elririo_Types");

				OleDbDataAdapter employeesAdapter = new OleDbDataAdapter(employees,connection);
				employeesAdapter.Fill(cardsDataSet,"Elririo_Employees");
			}
			catch
			{
				// A failure in any of the five fills discards the tables already loaded and
				// returns null, so callers must check for null before reading Tables.
				cardsDataSet = null;
			}

			return cardsDataSet;
		}

		/// <summary>
		/// 方法：获取关键字查询合格证信息。
		/// </summary>
		/// <param name="iCardId">出厂编号。</param>
		/// <param name="iProductName">产品名称。</param>
		/// <param name="iColorName">颜色名称。</param>
		/// <param name="iTypeName">类型名称。</param>
		/// <param name="iFrameId">车架号。</param>
		/// <param name="iEnginId">电机编号。</param>
		/// <param name="iStartDate1">出厂日期起始日期。</param>
		/// <param name="iStartDate2">出厂日期结束日期。</param>
		/// <param name="iIgnoreDate">是否忽略日期条件。</param>
		/// <returns>当前数据库中符合关键字查询合格证信息。</returns>
		public DataSet GetCards(string iCardId, string iProductName, string iColorName, string iTypeName, string iFrameId, string iEnginId, DateTime iStartDate1, DateTime iStartDate2, bool iIgnoreDate)
		{
			string products = "SELECT * FROM Elririo_Products ";
			products += " WHERE '1'='1' ";
			products += " ORDER BY ProductName ";

			string colors = "SELECT * FROM Elririo_Colors ";
			colors += " WHERE '1'='1' ";
			colors += " ORDER BY ColorName ";

			string types = "SELECT * FROM Elririo_Types ";
			types += " WHERE '1'='1' ";
			types += " ORDER BY TypeName ";

			string employees = "SELECT * FROM Elririo_Employees ";
			employees += " WHERE '1'='1' ";
			employees += " ORDER BY EmployeeId ";

			// The LEFT JOIN keeps cards whose EmployeeId has no match in Elririo_Employees, and
			// their EmployeeName comes back as DBNull. This overload's Elririo_Cards table
			// therefore has an EmployeeName column that the unfiltered overload lacks.
			string selectStatement = "SELECT a.*, b.EmployeeName ";
			selectStatement += " FROM Elririo_Cards a LEFT JOIN Elririo_Employees b ON a.EmployeeId=b.EmployeeId ";
			selectStatement += " WHERE '1'='1' ";

			DataSet cardsDataSet = new DataSet();
			try
			{
				OleDbCommand selectCommand = new OleDbCommand();
				// 组装条件。
				if (iCardId!="")
				{
					// OleDb binds parameters by position, not by name, so each "?" appended to the
					// text must be matched by a parameter added in the same order. The names
					// passed to AddWithValue are only labels. A null iCardId passes the != "" test
					// and is then bound as an empty string.
					selectStatement += " AND a.CardId = ?";
					selectCommand.Parameters.AddWithValue("CardId", iCardId ?? "");
				}
				if (iProductName!="")
				{
					selectStatement += " AND a.ProductName like ?";
					// Wrapping the value in % gives a substring match: iProductName "Red" becomes
					// "%Red%". A null argument passes the check and yields "%%", which matches
					// every non-null ProductName.
					selectCommand.Parameters.AddWithValue("ProductName", "%" + iProductName + "%");
				}
				if (iColorName!="")
				{
					selectStatement += " AND a.ColorName like ?";
					selectCommand.Parameters.AddWithValue("ColorName", "%" + iColorName + "%");
				}
				if (iTypeName!="")
				{
					selectStatement += " AND a.TypeName like ?";
					selectCommand.Parameters.AddWithValue("TypeName", "%" + iTypeName + "%");
				}
				if (iFrameId!="")
				{
					selectStatement += " AND a.FrameId like ?";
					selectCommand.Parameters.AddWithValue("FrameId", "%" + iFrameId + "%");
				}
				if (iEnginId!="")
				{
					selectStatement += " AND a.EnginId like ?";
					selectCommand.Parameters.AddWithValue("EnginId", "%" + iEnginId + "%");
				}
				if (!iIgnoreDate)
				{
					// BETWEEN includes both bounds, and .Date drops the time of day from each
					// argument, so the range runs from midnight of iStartDate1 to midnight of
					// iStartDate2. When iIgnoreDate is true, neither the clause nor its two
					// parameters are added, which keeps the text and the parameters aligned.
					selectStatement += " AND (a.StartDate Between ? And ?)";
					selectCommand.Parameters.Add("StartDate1", OleDbType.Date).Value = iStartDate1.Date;
					selectCommand.Parameters.Add("StartDate2", OleDbType.Date).Value = iStartDate2.Date;
				}
				// ORDER BY must follow every AND clause, so it is appended only after all criteria
				// are in place.
				selectStatement += " ORDER BY a.StartDate ";

				OleDbConnection connection = new OleDbConnection(this.connectionString);

				// The text is assigned only now because the conditions above kept extending it
				// after their parameters were created.
				selectCommand.CommandText = selectStatement;
				selectCommand.Connection = connection;
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(selectCommand);
				dataAdapter.Fill(cardsDataSet,"Elririo_Cards");

				OleDbDataAdapter productsAdapter = new OleDbDataAdapter(products,connection);
				productsAdapter.Fill(cardsDataSet,"Elririo_Products");

				OleDbDataAdapter colorsAdapter = new OleDbDataAdapter(colors,connection);
				colorsAdapter.Fill(cardsDataSet,"Elririo_Colors");

				OleDbDataAdapter typesAdapter = new OleDbDataAdapter(types,connection);
				typesAdapter.Fill(cardsDataSet,"Elririo_Types");

				OleDbDataAdapter employeesAdapter = new OleDbDataAdapter(employees,connection);
				employeesAdapter.Fill(cardsDataSet,"Elririo_Employees");
			}
			catch
			{
				cardsDataSet = null;
			}

			return cardsDataSet;
		}

		/// <summary>
		/// 方法：更新合格证信息。
		/// </summary>
		/// <param name="iCards">被更新的合格证信息。</param>
		/// <returns>功能执行结果。</returns>
		public string UpdateCards(DataSet iCards)
		{
			// 操作结果初始化。             
			string result = "";
			// 用于更新数据库中表的select语句。
			string selectStatement = "SELECT * FROM Elririo_Cards ";
			// 动作执行结果计数器实始化。
			int intResult;
			// The outer try catches failures outside the three Update calls, such as a null
			// iCards, which throws on GetChanges; those produce only a reason text.
			try
			{
				// 对数据库执行操作的链接对象实例初始化。
				OleDbConnection connection = new OleDbConnection(this.connectionString);
				// 对数据库执行操作的数据存取对象实例初始化。
				OleDbDataAdapter _OleDbDataAdapter = new OleDbDataAdapter(selectStatement,connection);
				// 对数据库执行操作的数据存取对象的更新部分自动生成器实例初始化。
				OleDbCommandBuilder _OleDbCommandBuilder = new OleDbCommandBuilder(_OleDbDataAdapter);
				// INSERT语句实例初始化。
				DataSet insertedDataSet = iCards.GetChanges(DataRowState.Added);
				// GetChanges returns null when no row has the requested state, so that step is
				// skipped. For example, a DataSet with two new rows and nothing else produces only
				// "插入成功，已插入2行。".
				if (insertedDataSet!=null)
				{
					intResult = 0;
					try
					{
						// Update needs INSERT, DELETE and UPDATE commands, which the
						// OleDbCommandBuilder above generates from the SELECT text. Constructing
						// the builder is what attaches it to the adapter, so removing that line
						// makes these calls fail. Update and delete statements can only be
						// generated when the SELECT returns the table's primary key.
						intResult = _OleDbDataAdapter.Update(insertedDataSet,"Elririo_Cards");
						result += "插入成功，已插入" + intResult.ToString() + "行。";
					}
					catch (Exception exception)
					{
						// intResult is still 0 here because Update threw before its result was
						// assigned. Returning at once skips the later steps, while rows written by
						// earlier steps stay in the database.
						result += "插入失败，已插入" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
						return result;
					}
				}
				// DELETE语句实例初始化。
				DataSet deletedDataSet = iCards.GetChanges(DataRowState.Deleted);
				// Deletes run after inserts and before modifications. Each step appends its own
				// sentence to result, so a full run yields up to three sentences.
				if (deletedDataSet!=null)
				{
					intResult = 0;
					try
					{
						intResult = _OleDbDataAdapter.Update(deletedDataSet,"Elririo_Cards");
						result += "删除成功，已删除" + intResult.ToString() + "行。";
					}
					catch (Exception exception)
					{
						result += "删除失败，已删除" + intResult.ToString() + "行，失败原因：" + exception.Message + "。";
						return result;
					}
				}
				// UPDATE语句实例初始化。
				DataSet modifiedDataSet = iCards.GetChanges(DataRowState.Modified);
				if (modifiedDataSet!=null)
				{
					intResult = 0;
					try
					{
						intResult = _OleDbDataAdapter.Update(modifiedDataSet,"Elririo_Cards");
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

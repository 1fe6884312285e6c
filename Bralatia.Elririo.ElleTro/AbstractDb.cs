namespace Bralatia.Elririo.ElleTro
{
	/// <summary>
	/// 摘要：抽象数据库服务组件。
	/// </summary>
	public class AbstractDb
	{
		// 数据库连接字符串。
		protected string connectionString;

		/// <summary>
		/// 构造函数。
		/// </summary>
		public AbstractDb()
		{
		}
	}
}

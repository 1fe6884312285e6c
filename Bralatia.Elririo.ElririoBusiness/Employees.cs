/*
 * Facade over EmployeesDb for the employee list, lookups, login, background image and password
 * changes. Each method builds a new EmployeesDb from the configured connection string. The login
 * and password-change paths first run plain passwords through Assist.GetHashPassword, so
 * EmployeesDb receives only SHA1 hex strings for them, and stored passwords must be in that same
 * form to match.
 */
using System.Data;
using Bralatia.Elririo.ElririoConfiguration;
using Bralatia.Elririo.ElleTro;
namespace Bralatia.Elririo.ElririoBusiness
{
    public class Employees
    {
        /// <summary>
        /// 构造器
        /// </summary>
        public Employees()
        {
        }
        /// <summary>
        /// 方法 - 获得用户清单
        /// </summary>
        /// <returns>返回用户清单数据集</returns>
        public DataSet GetEmployees()
        {
            EmployeesDb employeesDb = new EmployeesDb(ModuleConfig.GetSettings().ConnectionString);
            return employeesDb.GetEmployees();
        }
        /// <summary>
        /// 方法 - 按代号和姓名获得用户信息
        /// </summary>
        /// <param name="iEmployeeId">用户代号</param>
        /// <param name="iEmployeeName">用户姓名</param>
        /// <returns>返回按代号和姓名得到的用户清单数据集</returns>
        public DataSet GetEmployees(string iEmployeeId, string iEmployeeName)
        {
            EmployeesDb employeesDb = new EmployeesDb(ModuleConfig.GetSettings().ConnectionString);
            // Both filters pass through unchanged; how blank values are matched is up to
            // EmployeesDb.
            return employeesDb.GetEmployees(iEmployeeId, iEmployeeName);
        }
        /// <summary>
        /// 方法 - 按代号和口令获取用户信息
        /// </summary>
        /// <param name="iEmployeeId">用户代号</param>
        /// <param name="iEmployeePassword">用户口令</param>
        /// <returns>返回用户信息的数据集</returns>
        public DataSet GetEmployeesByIdAndPassword(string iEmployeeId, string iEmployeePassword)
        {
            EmployeesDb employeesDb = new EmployeesDb(ModuleConfig.GetSettings().ConnectionString);
            // A new Assist is created only to reach GetHashPassword; none of its settings fields
            // are used here.
            Assist assist = new Assist();
            // Hashing happens before the query, so EmployeesDb gets the 40-character hex digest
            // instead of the plain password; the same password always yields the same digest.
            return employeesDb.GetEmployeesByIdAndPassword(iEmployeeId, assist.GetHashPassword(iEmployeePassword));
        }
        /// <summary>
        /// 方法 - 用户更新背景图片
        /// </summary>
        /// <param name="iEmployeeId">用户代号</param>
        /// <param name="iImageUrl">用户背景图片Url</param>
        /// <returns>成功时返回空字符串，失败时返回失败原因</returns>
        public string UpdateEmployeeBackgroundImage(string iEmployeeId, string iImageUrl)
        {
            EmployeesDb employeesDb = new EmployeesDb(ModuleConfig.GetSettings().ConnectionString);
            // The URL is passed as given; no check is made here that the image exists.
            return employeesDb.UpdateEmployeeBackgroundImage(iEmployeeId, iImageUrl);
        }
        /// <summary>
        /// 方法 - 更新用户清单
        /// </summary>
        /// <param name="iEmployees">用户清单数据集</param>
        /// <returns>空字符串表示成功，否则失败并显示失败原因</returns>
        public string UpdateEmployees(DataSet iEmployees)
        {
            EmployeesDb employeesDb = new EmployeesDb(ModuleConfig.GetSettings().ConnectionString);
            // Rows pass through as given; unlike the login and password-change paths, no hashing
            // is applied in this method.
            return employeesDb.UpdateEmployees(iEmployees);
        }
        /// <summary>
        /// 方法 - 更新一个用户的口令
        /// </summary>
        /// <param name="iEmployeeId">用户代号</param>
        /// <param name="iOldEmployeePassword">用户原口令</param>
        /// <param name="iNewEmployeePassword">用户新口令</param>
        /// <returns>空字符串表示成功，否则失败并显示失败原因</returns>
        public string UpdateAnPassword(string iEmployeeId, string iOldEmployeePassword, string iNewEmployeePassword)
        {
            EmployeesDb employeesDb = new EmployeesDb(ModuleConfig.GetSettings().ConnectionString);
            Assist assist = new Assist();
            // Old and new passwords are both hashed the same way, so EmployeesDb receives hex
            // digests for both and never the plain text.
            return employeesDb.UpdateAnPassword(iEmployeeId, assist.GetHashPassword(iOldEmployeePassword), assist.GetHashPassword(iNewEmployeePassword));
        }
    }
}

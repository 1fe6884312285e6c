/*
 * Holds per-session values for the UI layer: the signed-in employee's code, the report header
 * text, a background image URL, one PrintsSettings instance and an IsNT flag, each with a plain
 * get/set and a preset default. It also supplies two helpers. GetHashPassword turns plain
 * passwords into SHA1 hex, and Employees calls it before anything reaches EmployeesDb.
 * GetPrimaryKeyByDate builds a key string from the clock.
 */
using System;
using System.Web.Security;
namespace Bralatia.Elririo.ElririoBusiness
{
    /// <summary>
    /// 包含系统的[各种助手]的相关属性和方法
    /// </summary>
    public class Assist
    {
        private string employeeId = "8888";///管理员代号
        private string companyReportHeader = "蓝桥软件公司";
        private string backgroundImageUrl = "";
        /// <summary>
        /// Created when the Assist is created, so PrintsSetting is not null unless a caller assigns
        /// null; every offset in it starts at 0.
        /// </summary>
        private PrintsSettings printsSetting = new PrintsSettings();
        private bool isNT = true;
        /// <summary>
        /// 构造器
        /// </summary>
        public Assist()
        {
        }
        /// <summary>
        /// Only holds whatever a caller assigns; nothing in this class probes the system to set it.
        /// </summary>
        public bool IsNT
        {
            get { return this.isNT; }
            set { this.isNT = value; }
        }
        /// <summary>
        /// 属性 - 返回用户单位背景图片Url
        /// </summary>
        public string BackgroundImageUrl
        {
            get { return this.backgroundImageUrl; }
            set { this.backgroundImageUrl = value; }
        }
        /// <summary>
        /// 属性 - 返回一个[PrintsSettings]的对象
        /// </summary>
        public PrintsSettings PrintsSetting
        {
            get { return this.printsSetting; }
            set { this.printsSetting = value; }
        }
        /// <summary>
        /// 属性 - 返回用户代号
        /// </summary>
        public string EmployeeId
        {
            get { return this.employeeId; }
            set { this.employeeId = value; }
        }
        /// <summary>
        /// 属性 - 返回用户单位名称
        /// </summary>
        public string CompanyReportHeader
        {
            get { return this.companyReportHeader; }
            set { this.companyReportHeader = value; }
        }
        /// <summary>
        /// 方法 - 返回一个SHA1的加密口令
        /// </summary>
        /// <param name="iPassword">口令</param>
        /// <returns>返回加密口令</returns>
        public string GetHashPassword(string iPassword)
        {
            // FormsAuthentication returns the digest as 40 uppercase hex characters, so the same
            // plain text always gives the same string; stored passwords must be in this exact form
            // to match.
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(iPassword, "SHA1");
        }
        /// <summary>
        /// 方法 - 返回一个根据时间产生的主键
        /// </summary>
        /// <returns>返回一个根据时间产生的主键：格式为 yyMMddHHmmss（24小时制）加上随机产生的0--9的一位数</returns>
        public string GetPrimaryKeyByDate()
        {
            Random r1 = new Random();
            // Twelve digits from the local clock plus one digit from Next(10), which is 0 through
            // 9, make a 13-character key; keys made within the same second differ only in that
            // last digit.
            return DateTime.Now.ToString("yyMMddHHmmss") + r1.Next(10).ToString();
        }
    }
}

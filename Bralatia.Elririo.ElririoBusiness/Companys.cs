/*
 * Facade over CompanysDb for reading the company list, saving it, and changing its start date.
 * Each method builds a new CompanysDb from the configured connection string and returns its result
 * as is, so the class holds no state.
 */
using System;
using System.Data;
using Bralatia.Elririo.ElririoConfiguration;
using Bralatia.Elririo.ElleTro;
namespace Bralatia.Elririo.ElririoBusiness
{
    public class Companys
    {
        /// <summary>
        /// 构造器
        /// </summary>
        public Companys()
        {
        }
        /// <summary>
        /// 方法 - 获得单位清单
        /// </summary>
        /// <returns>返回单位清单数据集</returns>
        public DataSet GetCompanys()
        {
            CompanysDb companysDb = new CompanysDb(ModuleConfig.GetSettings().ConnectionString);
            return companysDb.GetCompanys();
        }
        /// <summary>
        /// 方法 - 更新单位清单
        /// </summary>
        /// <param name="iCompanys">单位清单数据集</param>
        /// <returns>空字符串表示成功，否则失败并显示失败原因</returns>
        public string UpdateCompanys(DataSet iCompanys)
        {
            // The DataSet passes through with no checks here; an empty returned string means
            // success.
            CompanysDb companysDb = new CompanysDb(ModuleConfig.GetSettings().ConnectionString);
            return companysDb.UpdateCompanys(iCompanys);
        }
        /// <summary>
        /// 方法 - 更新单位清单的建立日期
        /// </summary>
        /// <param name="iCompanyStartDate1">新的建立日期</param>
        /// <returns>空字符串表示成功，否则失败并显示失败原因</returns>
        public string UpdateCompanyStartDate1(DateTime iCompanyStartDate1)
        {
            // The date passes straight to CompanysDb; which rows receive it is decided there, and
            // no range check is done in this layer.
            CompanysDb companysDb = new CompanysDb(ModuleConfig.GetSettings().ConnectionString);
            return companysDb.UpdateCompanyStartDate1(iCompanyStartDate1);
        }
    }
}

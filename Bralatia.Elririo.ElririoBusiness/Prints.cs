/*
 * Facade over PrintsDb: each method builds a fresh PrintsDb from the configured connection string
 * and returns its result as is, keeping no state.
 */
using System.Data;
using Bralatia.Elririo.ElririoConfiguration;
using Bralatia.Elririo.ElleTro;
namespace Bralatia.Elririo.ElririoBusiness
{
    public class Prints
    {
        /// <summary>
        /// 构造器
        /// </summary>
        public Prints()
        {
        }
        /// <summary>
        /// 方法 - 获得打印清单
        /// </summary>
        /// <returns>返回打印清单数据集</returns>
        public DataSet GetPrints()
        {
            PrintsDb printsDb = new PrintsDb(ModuleConfig.GetSettings().ConnectionString);
            return printsDb.GetPrints();
        }
        /// <summary>
        /// 方法 - 更新打印清单
        /// </summary>
        /// <param name="iPrints">打印清单数据集</param>
        /// <returns>空字符串表示成功，否则失败并显示失败原因</returns>
        public string UpdatePrints(DataSet iPrints)
        {
            // The DataSet reaches PrintsDb unchanged; failure text, if any, comes back from
            // PrintsDb.
            PrintsDb printsDb = new PrintsDb(ModuleConfig.GetSettings().ConnectionString);
            return printsDb.UpdatePrints(iPrints);
        }
    }
}

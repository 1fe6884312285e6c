/*
 * Thin facade over ColorsDb: each call builds a new ColorsDb from
 * ModuleConfig.GetSettings().ConnectionString and returns its result, keeping no state between
 * calls.
 */
using System.Data;
using Bralatia.Elririo.ElririoConfiguration;
using Bralatia.Elririo.ElleTro;
namespace Bralatia.Elririo.ElririoBusiness
{
    public class Colors
    {
        /// <summary>
        /// 构造器
        /// </summary>
        public Colors()
        {
        }
        /// <summary>
        /// 方法 - 获得颜色清单
        /// </summary>
        /// <returns>返回颜色清单数据集</returns>
        public DataSet GetColors()
        {
            ColorsDb colorsDb = new ColorsDb(ModuleConfig.GetSettings().ConnectionString);
            return colorsDb.GetColors();
        }
        /// <summary>
        /// 方法 - 更新颜色清单
        /// </summary>
        /// <param name="iColors">颜色清单数据集</param>
        /// <returns>空字符串表示成功，否则失败并显示失败原因</returns>
        public string UpdateColors(DataSet iColors)
        {
            // The caller's DataSet is passed on untouched; this layer adds no validation.
            ColorsDb colorsDb = new ColorsDb(ModuleConfig.GetSettings().ConnectionString);
            return colorsDb.UpdateColors(iColors);
        }
    }
}

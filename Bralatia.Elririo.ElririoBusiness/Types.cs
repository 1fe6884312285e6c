/*
 * Facade over TypesDb: each call builds a new TypesDb from
 * ModuleConfig.GetSettings().ConnectionString and returns its result as is, with no state kept
 * between calls.
 */
using System.Data;
using Bralatia.Elririo.ElririoConfiguration;
using Bralatia.Elririo.ElleTro;
namespace Bralatia.Elririo.ElririoBusiness
{
    public class Types
    {
        /// <summary>
        /// 构造器
        /// </summary>
        public Types()
        {
        }
        /// <summary>
        /// 方法 - 获得类别清单
        /// </summary>
        /// <returns>返回类别清单数据集</returns>
        public DataSet GetTypes()
        {
            TypesDb typesDb = new TypesDb(ModuleConfig.GetSettings().ConnectionString);
            return typesDb.GetTypes();
        }
        /// <summary>
        /// 方法 - 更新类别清单
        /// </summary>
        /// <param name="iTypes">类别清单数据集</param>
        /// <returns>空字符串表示成功，否则失败并显示失败原因</returns>
        public string UpdateTypes(DataSet iTypes)
        {
            // The caller's DataSet goes to TypesDb untouched; no validation happens in this layer.
            TypesDb typesDb = new TypesDb(ModuleConfig.GetSettings().ConnectionString);
            return typesDb.UpdateTypes(iTypes);
        }
    }
}

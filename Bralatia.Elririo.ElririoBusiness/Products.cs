/*
 * Facade over ProductsDb: each call builds a fresh ProductsDb from
 * ModuleConfig.GetSettings().ConnectionString and returns its result unchanged, so nothing is kept
 * between calls.
 */
using System.Data;
using Bralatia.Elririo.ElririoConfiguration;
using Bralatia.Elririo.ElleTro;
namespace Bralatia.Elririo.ElririoBusiness
{
    public class Products
    {
        /// <summary>
        /// 构造器
        /// </summary>
        public Products()
        {
        }
        /// <summary>
        /// 方法 - 获得产品清单
        /// </summary>
        /// <returns>返回产品清单数据集</returns>
        public DataSet GetProducts()
        {
            ProductsDb productsDb = new ProductsDb(ModuleConfig.GetSettings().ConnectionString);
            return productsDb.GetProducts();
        }
        /// <summary>
        /// 方法 - 更新产品清单
        /// </summary>
        /// <param name="iProducts">产品清单数据集</param>
        /// <returns>空字符串表示成功，否则失败并显示失败原因</returns>
        public string UpdateProducts(DataSet iProducts)
        {
            // The DataSet is passed on as given; this layer adds no validation.
            ProductsDb productsDb = new ProductsDb(ModuleConfig.GetSettings().ConnectionString);
            return productsDb.UpdateProducts(iProducts);
        }
    }
}

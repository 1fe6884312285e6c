/*
 * Business-layer facade over CardsDb. Each method reads the connection string from
 * ModuleConfig.GetSettings(), builds a fresh CardsDb and returns its result unchanged, so no state
 * is kept between calls.
 */
using System;
using System.Data;
using Bralatia.Elririo.ElririoConfiguration;
using Bralatia.Elririo.ElleTro;
namespace Bralatia.Elririo.ElririoBusiness
{
    public class Cards
    {
        /// <summary>
        /// 构造器
        /// </summary>
        public Cards()
        {
        }
        /// <summary>
        /// 方法 - 获得保修卡清单
        /// </summary>
        /// <returns>返回保修卡清单数据集</returns>
        public DataSet GetCards()
        {
            CardsDb cardsDb = new CardsDb(ModuleConfig.GetSettings().ConnectionString);
            return cardsDb.GetCards();
        }
        /// <summary>
        /// 方法 - 按保修卡号/产品名称/颜色名称/类别名称/车架号/电机号/开始日期获得保修卡清单
        /// </summary>
        public DataSet GetCards(string iCardId, string iProductName, string iColorName, string iTypeName, string iFrameId, string iEnginId, DateTime iStartDate1, DateTime iStartDate2, bool iIgnoreDate)
        {
            // All nine arguments pass straight through; how blank filters, the two start-date
            // bounds and the iIgnoreDate flag narrow the list is decided by CardsDb, not here.
            CardsDb cardsDb = new CardsDb(ModuleConfig.GetSettings().ConnectionString);
            return cardsDb.GetCards(iCardId, iProductName, iColorName, iTypeName, iFrameId, iEnginId, iStartDate1, iStartDate2, iIgnoreDate);
        }
        /// <summary>
        /// 方法 - 更新保修卡清单
        /// </summary>
        /// <param name="iCards">保修卡清单数据集</param>
        /// <returns>空字符串表示成功，否则失败并显示失败原因</returns>
        public string UpdateCards(DataSet iCards)
        {
            // The DataSet goes to CardsDb as given, with no checks in this layer; any failure text
            // comes back from CardsDb.
            CardsDb cardsDb = new CardsDb(ModuleConfig.GetSettings().ConnectionString);
            return cardsDb.UpdateCards(iCards);
        }
    }
}

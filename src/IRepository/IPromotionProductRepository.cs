using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    /// <summary>
    /// Contract for promotional products and their prices.
    /// </summary>
    public interface IPromotionProductRepository
    {
        /// <summary>
        /// 删除不知名厂家的推广产品
        /// </summary>
        Task<int> DelUnPopularBrandProduct();

        /// <summary>
        /// 删除所有推广产品型号
        /// </summary>
        /// <returns></returns>
        Task<int> DelAllPromotionProductPrice();

        /// <summary>
        /// 按分页获取推广产品列表
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        Task<List<TProduct>> GetListPage(int pageIndex, int pageSize);

        /// <summary>
        /// 获取随机推广产品列表
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        Task<List<TProduct_V1>> GetRandomList(int num = 6);

        /// <summary>
        /// 根据分类id集合和数量获取随机推广产品列表
        /// </summary>
        /// <param name="mainCategoryId"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        Task<List<TProduct_V1>> GetRandomListByMainCategoryIds(List<int> mainCategoryId, int num = 4);

        /// <summary>
        /// 添加产品型号
        /// </summary>
        /// <param name="prices"></param>
        /// <returns></returns>
        Task<int> AddPromotionProductPriceList(List<TPrice> prices);
        
        /// <summary>
        /// 获取元器件交易数据
        /// </summary>
        /// <param name="ownSite"></param>
        /// <returns></returns>
        Task<System.Data.DataTable> GetOctopartPromotionData(string ownSite);

        /// <summary>
        /// 获取oemstrade交易数据
        /// </summary>
        /// <param name="ownSite"></param>
        /// <returns></returns>
        Task<System.Data.DataTable> GetOemstradePromotionData(string ownSite);

        /// <summary>
        /// 获取digipart交易数据
        /// </summary>
        /// <param name="ownSite"></param>
        /// <returns></returns>
        Task<System.Data.DataTable> GetDigipartPromotionData(string ownSite);
    }
}

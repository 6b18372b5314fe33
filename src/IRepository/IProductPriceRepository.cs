/*
 * Declares looking up price filter records for a list of product ids in one call, so prices for
 * many products are fetched together.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    public interface IProductPriceRepository
    {
        /// <summary>
        /// 根据产品id列表获取价格过滤列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        Task<List<PriceFilter>> GetPriceFilterListByProductIds(List<int> ids);
    }
}

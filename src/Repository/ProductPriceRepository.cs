/*
 * Fetches the PriceFilter usage-range rows for a set of product IDs in one query.
 */
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class ProductPriceRepository : BaseRepository, IProductPriceRepository
    {
        public ProductPriceRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }
        /// <summary>
        /// 通过产品编号获取产品用量范围表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public async Task<List<PriceFilter>> GetPriceFilterListByProductIds(List<int> ids)
        {
            // Translates ids.Contains into a set-membership test on ProductID. One product can
            // match several rows, and the rows come back ungrouped.
            return await _valrelioMsNewDbClient.Queryable<PriceFilter>().Where(p => ids.Contains(p.ProductID)).ToListAsync();
        }
    }
}

/*
 * Loads every ProductDescriptionKeyword row in one query, with no filtering or paging.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Extension;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class ProductDescriptionKeywordRepository : BaseRepository, IProductDescriptionKeywordRepository
    {
        public ProductDescriptionKeywordRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        public async Task<List<ProductDescriptionKeyword>> GetAll()
        {
            // Returns the full table as a list, empty when the table has no rows.
            return await _valrelioMsNewDbClient.Queryable<ProductDescriptionKeyword>().ToListAsync();
        }
    }
}

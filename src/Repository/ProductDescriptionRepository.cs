/*
 * Pages through ProductDescription rows created before a cut-off time and writes edited rows back
 * in bulk.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Extension;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class ProductDescriptionRepository : BaseRepository, IProductDescriptionRepository
    {
        public ProductDescriptionRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        public async Task<List<ProductDescription>> BeforeDateTimePage(DateTime dateTime, int pageIndex = 1, int pageCount = 100)
        {
            // Keeps rows created strictly before dateTime, newest first. pageIndex is 1-based
            // here, so pageIndex 2 with pageCount 100 returns the 101st to 200th newest rows.
            return await _valrelioMsNewDbClient.Queryable<ProductDescription>()
                        .Where(p => p.CreateTime < dateTime).OrderByDescending(p => p.CreateTime)
                        .ToPageListAsync(pageIndex,pageCount);
        }

        public async Task<int> UpdateList(List<ProductDescription> productDescriptionList)
        {
            // Passes no column list, so every mapped column of each row is written and rows are
            // matched by their primary key.
            return await _valrelioMsNewDbClient.Updateable(productDescriptionList).ExecuteCommandAsync();
        }
    }
}

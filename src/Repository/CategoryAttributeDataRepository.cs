/*
 * Finds category attribute rows in JAKMS_New that have gone stale for a month and writes changed
 * rows back.
 */
using SqlSugar;
using System.Threading.Tasks;
using System.Collections.Generic;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using System;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class CategoryAttributeDataRepository : BaseRepository, ICategoryAttributeDataRepository
    {
        public CategoryAttributeDataRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        /// <summary>
        /// 查询超过一个月没有更新的数据
        /// </summary>
        /// <returns></returns>
        public async Task<List<CategoryAttributeData>> GetOverMonthNotUpdatedList()
        {
            // A row qualifies when its UpdateTime lies before the moment one month back from now,
            // so a row updated exactly on that cutoff is not returned.
            return await _valrelioMsNewDbClient.Queryable<CategoryAttributeData>().Where(c => DateTime.Now.AddMonths(-1) > c.UpdateTime).ToListAsync();
        }

        /// <summary>
        /// 按列表更新
        /// </summary>
        /// <param name="categoryAttributeDataList"></param>
        /// <returns></returns>
        public async Task<int> UpdateByList(List<CategoryAttributeData> categoryAttributeDataList)
        {
            // Whole-row update: every mapped column of each item is written, matched by primary
            // key, and the affected row count is returned.
            return await _valrelioMsNewDbClient.Updateable(categoryAttributeDataList).ExecuteCommandAsync();
        }
    }
}

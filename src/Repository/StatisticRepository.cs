/*
 * Reads the statistic settings and stores and queries RfqStatistic rows. All date-range queries
 * here use the same half-open window [startTime, endTime).
 */
using Valrelio.ScheduledTaskSystem.Model.Dto;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class StatisticRepository : BaseRepository, IStatisticRepository
    {
        public StatisticRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        public async Task<List<StatisticSetting>> GetStatisticSetting()
        {
            // Loads every StatisticSetting row unfiltered.
            return await _valrelioMsNewDbClient.Queryable<StatisticSetting>().ToListAsync();
        }

        public async Task<int> AddRfqStatistic(RfqStatistic rfqStatistic)
        {
            // Inserts one row and returns the affected-row count.
            return await _valrelioMsNewDbClient.Insertable(rfqStatistic).ExecuteCommandAsync();
        }

        public async Task<RfqStatistic> GetRfqStatistic(Expression<Func<RfqStatistic, bool>> expression = null)
        {
            // With a null expression, this returns the first RfqStatistic row of the table.
            return await _valrelioMsNewDbClient.Queryable<RfqStatistic>().WhereIF(expression != null, expression).FirstAsync();
        }

        public async Task<List<RfqStatistic>> GetRfqStatisticListInRangeOfDate(DateTime startTime, DateTime endTime)
        {
            // Rows exactly at endTime are excluded, so adjacent windows do not overlap.
            return await _valrelioMsNewDbClient.Queryable<RfqStatistic>().Where(b => b.CreateTime >= startTime && b.CreateTime < endTime).ToListAsync();
        }

        public async Task<RfqStatisticSummaryDto> GetRfqStatisticSummary(DateTime startTime, DateTime endTime)
        {
            // Sums both counts in one aggregate query over the same window as
            // GetRfqStatisticListInRangeOfDate, so its totals equal those of that list's rows
            // added up.
            return await _valrelioMsNewDbClient.Queryable<RfqStatistic>().Where(b => b.CreateTime >= startTime && b.CreateTime < endTime).Select(r =>
                       new RfqStatisticSummaryDto
                       {
                           RfqOrderCount = SqlFunc.AggregateSum(r.RfqOrderCount),
                           RfqDetailCount = SqlFunc.AggregateSum(r.RfqDetailCount)
                       }).FirstAsync();
        }
    }
}

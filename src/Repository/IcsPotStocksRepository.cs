/*
 * Pages, counts and bulk-inserts IcsPotStock rows. Callers can use the count to drive repeated
 * paged reads.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Extension;
using Valrelio.ScheduledTaskSystem.Model.Entity;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class IcsPotStocksRepository : BaseRepository, IIcsPotStocksRepository
    {
        public IcsPotStocksRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        public async Task<List<IcsPotStock>> GetIcsPotStocks(int index, int size)
        {
            // index is a number of rows to skip, not a page number: index 200 with size 100
            // returns the next 100 rows after the first 200, in whatever order the query yields
            // them.
            return await _valrelioMsNewDbClient.Queryable<IcsPotStock>().Skip(index).Take(size).ToListAsync();
        }

        public async Task<int> GetIcsPotStockCount()
        {
            // Gets the total by loading every row and taking the list's Count.
            return (await _valrelioMsNewDbClient.Queryable<IcsPotStock>().ToListAsync()).Count;
        }

        public async Task ImportIcsPotStock(List<IcsPotStock> ics)
        {
            // Sends the whole list as one insert command.
            await _valrelioMsNewDbClient.Insertable(ics).ExecuteCommandAsync();
        }
    }
}

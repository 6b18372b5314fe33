/*
 * Declares paged reads, a total count and bulk import of IcsPotStock records.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    public interface IIcsPotStocksRepository
    {
        Task<List<IcsPotStock>> GetIcsPotStocks(int index,int size);
        /// <summary>
        /// The total lets a caller work out how many pages of a given size to request.
        /// </summary>
        Task<int> GetIcsPotStockCount();
        Task  ImportIcsPotStock(List<IcsPotStock> ics);
    }
}

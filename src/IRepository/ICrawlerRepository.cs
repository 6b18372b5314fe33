/*
 * Declares async access to crawler list records: fetching one or many by a caller-built filter,
 * and adding a record.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    public interface ICrawlerRepository
    {
        /// <summary>
        /// The filter is an expression tree, so an implementation can translate it into a database
        /// query.
        /// </summary>
        Task<CrawlerList> GetFirstCrawler(Expression<System.Func<CrawlerList, bool>> expression);
        Task<List<CrawlerList>> GetCrawlerList(Expression<System.Func<CrawlerList, bool>> expression);
        Task<int> Add(CrawlerList crawler);
    }
}

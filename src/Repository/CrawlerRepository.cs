/*
 * Reads and inserts crawler records in JAKMS_New, filtering with caller-supplied predicate
 * expressions that SqlSugar turns into SQL.
 */
using SqlSugar;
using System;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using System.Collections.Generic;
using System.Linq;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository;

/// <summary>
/// 爬虫记录数据库访问
/// </summary>
public class CrawlerRepository : BaseRepository, ICrawlerRepository
{
    public CrawlerRepository(ISqlSugarClient sqlSugarClient) : base(sqlSugarClient)
    {
    }

    /// <summary>
    /// 获取爬虫对象
    /// </summary>
    /// <returns></returns>
    public async Task<CrawlerList> GetFirstCrawler(Expression<Func<CrawlerList, bool>> expression)
    {
        // Returns the first row matching the expression, with no ordering, so any matching row may
        // come back.
        return await _valrelioMsNewDbClient.Queryable<CrawlerList>().FirstAsync(expression);
    }

    /// <summary>
    /// 获取爬虫对象列表
    /// </summary>
    /// <returns></returns>
    public async Task<List<CrawlerList>> GetCrawlerList(Expression<Func<CrawlerList, bool>> expression)
    {
        // A null expression skips the filter through WhereIF and returns every crawler row.
        return await _valrelioMsNewDbClient.Queryable<CrawlerList>().WhereIF(expression != null, expression).ToListAsync();
    }


    /// <summary>
    /// 添加爬虫记录
    /// </summary>
    /// <returns></returns>
    public async Task<int> Add(CrawlerList crawler)
    {
        // Returns the number of inserted rows, 1 for a single successful insert.
        return await _valrelioMsNewDbClient.Insertable<CrawlerList>(crawler).ExecuteCommandAsync();
    }
}

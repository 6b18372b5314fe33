/*
 * Manages sitemap records in PublicLib_New and reads product descriptions from JAKMS_New, listing
 * sitemaps by type, fetching the newest of one type, and updating or adding sitemap rows. Product
 * descriptions created after a given time feed new sitemap entries, so the two connections are
 * used together by callers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using SqlSugar;
using System;
using Valrelio.ScheduledTaskSystem.Model.Entity.PublicLib_New;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class GenerateSiteMapRepository : BaseRepository, IGenerateSiteMapRepository
    {
        public GenerateSiteMapRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {

        }

        /// <summary>
        /// 通过SiteMap类型获取相应的SiteMap列表
        /// </summary>
        /// <param name="siteMapTypes">SiteMap类型集合</param>
        /// <returns></returns>
        public async Task<List<SiteMap>> GetSiteMapListByType(List<int> siteMapTypes)
        {
            // Chained OrderBy calls in SqlSugar add sort columns, so results sort by SiteMapType
            // first and FileNo within each type; types {1, 2} give all type 1 files in FileNo
            // order, then type 2.
            return await _publicLibNewDbClient.Queryable<SiteMap>().Where(s => siteMapTypes.Contains(s.SiteMapType)).OrderBy(s => s.SiteMapType).OrderBy(s => s.FileNo).ToListAsync();
        }

        /// <summary>
        /// 通过SiteMap类型获取最新的SiteMap
        /// </summary>
        /// <param name="siteMapType"></param>
        /// <returns></returns>
        public async Task<SiteMap> GetLatestSiteMapByType(int siteMapType)
        {
            // Sorting by CreateTime descending before FirstAsync picks the most recently created
            // sitemap of that type.
            return await _publicLibNewDbClient.Queryable<SiteMap>().OrderByDescending(s => s.CreateTime).FirstAsync(s => s.SiteMapType == siteMapType);
        }
        /// <summary>
        /// 修改Sitemap
        /// </summary>
        /// <param name="siteMap"></param>
        /// <returns></returns>
        public async Task<int> UpdateSiteMap(SiteMap siteMap)
        {
            // Only UrlCount and CreateTime are written, matched on SiteMapID; other changed fields
            // are not saved.
            return await _publicLibNewDbClient.Updateable(siteMap).UpdateColumns(s => new { s.UrlCount, s.CreateTime }).WhereColumns(s=> new { s.SiteMapID }).ExecuteCommandAsync();
        }

        /// <summary>
        /// 新增Sitemap
        /// </summary>
        /// <param name="siteMap"></param>
        /// <returns></returns>
        public async Task<int> AddSiteMap(SiteMap siteMap)
        {
            // Returns the inserted row count.
            return await _publicLibNewDbClient.Insertable(siteMap).ExecuteCommandAsync();
        }

        /// <summary>
        /// 获取指定时间之后的产品介绍资料集合
        /// </summary>
        /// <param name="afterTime">之后时间</param>
        /// <returns></returns> 
        public async Task<List<ProductDescription>> GetProductDescriptionListInTimeRange(DateTime afterTime)
        {
            // The range is open at afterTime and closed at now, ascending, so a row stamped
            // exactly at afterTime is not returned again when the last processed CreateTime is
            // passed in.
            return await _valrelioMsNewDbClient.Queryable<ProductDescription>().Where(p => p.CreateTime > afterTime && p.CreateTime <= DateTime.Now).OrderBy(p => p.CreateTime).ToListAsync();
        }
    }
}

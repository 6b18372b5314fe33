using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Model.Entity.PublicLib_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    /// <summary>
    /// Site map contract, reading product descriptions from a second database namespace.
    /// </summary>
    public interface IGenerateSiteMapRepository
    {
        /// <summary>
        /// 根据类型获取站点地图
        /// </summary>
        /// <param name="siteMapTypes"></param>
        /// <returns></returns>
        Task<List<SiteMap>> GetSiteMapListByType(List<int> siteMapTypes);

        /// <summary>
        /// 根据类型获取最新一次的站点地图
        /// </summary>
        /// <param name="siteMapType"></param>
        /// <returns></returns>
        Task<SiteMap> GetLatestSiteMapByType(int siteMapType);

        /// <summary>
        /// 更新站点地图
        /// </summary>
        /// <param name="siteMap"></param>
        /// <returns></returns>
        Task<int> UpdateSiteMap(SiteMap siteMap);


        /// <summary>
        /// 新增站点地图
        /// </summary>
        /// <param name="siteMap"></param>
        /// <returns></returns>
        Task<int> AddSiteMap(SiteMap siteMap);

        /// <summary>
        /// 获取指定时间之后更新的产品说明列表
        /// </summary>
        /// <param name="afterTime"></param>
        /// <returns></returns>
        Task<List<ProductDescription>> GetProductDescriptionListInTimeRange(DateTime afterTime);
    }
}

/*
 * Lists the JAKMS_New custom categories flagged as popular.
 */
using SqlSugar;
using System.Threading.Tasks;
using System.Collections.Generic;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class CustomCategoryRepository : BaseRepository, ICustomCategoryRepository
    {
        public CustomCategoryRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }


        /// <summary>
        /// 获取大类类列表
        /// </summary>
        /// <returns></returns>
        public async Task<List<CustomCategory>> GetPopularList()
        {
            // Only rows with InPopular true match; rows where it is false or NULL are left out.
            return await _valrelioMsNewDbClient.Queryable<CustomCategory>().Where(c => c.InPopular == true).ToListAsync();
        }
    }
}

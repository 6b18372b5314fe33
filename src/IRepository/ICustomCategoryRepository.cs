/*
 * Declares a read of the popular custom category list, added on top of the shared base repository
 * members.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    public interface ICustomCategoryRepository : IBaseRepository
    {
        /// <summary>
        /// 获取热门品牌列表
        /// </summary>
        /// <returns></returns>
        Task<List<CustomCategory>> GetPopularList();
    }
}

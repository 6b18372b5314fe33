/*
 * Declares loading every product description keyword at once, alongside the shared base repository
 * members, with no filtering or paging.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    public interface IProductDescriptionKeywordRepository:IBaseRepository
    {
        /// <summary>
        /// 获取所有产品说明的关键词
        /// </summary>
        /// <returns></returns>
        Task<List<ProductDescriptionKeyword>> GetAll();
    }
}

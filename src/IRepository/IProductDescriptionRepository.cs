using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    /// <summary>
    /// Contract for paging and bulk-updating product descriptions.
    /// </summary>
    public interface IProductDescriptionRepository
    {
        /// <summary>
        /// 指定时间分页获取之前的产品说明
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageCount"></param>
        /// <returns></returns>
        Task<List<ProductDescription>> BeforeDateTimePage(DateTime dateTime, int pageIndex = 1, int pageCount = 100);

        /// <summary>
        /// 批量更新产品说明
        /// </summary>
        /// <param name="productDescriptionList"></param>
        /// <returns></returns>
        Task<int> UpdateList(List<ProductDescription> productDescriptionList);
    }
}

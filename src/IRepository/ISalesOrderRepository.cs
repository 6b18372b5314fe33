/*
 * Declares reading sales orders that match a caller-built expression and saving status changes for
 * a list of them.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;

namespace Valrelio.ScheduledTaskSystem.Repository.IRepository
{
    public interface ISalesOrderRepository
    {
        /// <summary>
        /// 根据条件表达式获取销售单列表
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<List<SalesOrder>> GetSalesOrderList(Expression<System.Func<SalesOrder, bool>> expression);

        /// <summary>
        /// 更新销售单状态
        /// </summary>
        /// <param name="salesOrders"></param>
        /// <returns></returns>
        Task<int> UpdateSalesOrdersStatus(List<SalesOrder> salesOrders);
    }
}

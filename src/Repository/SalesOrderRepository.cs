/*
 * Reads sales orders with an optional filter expression and bulk-updates their status.
 */
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class SalesOrderRepository : BaseRepository, ISalesOrderRepository
    {
        public SalesOrderRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        public async Task<List<SalesOrder>> GetSalesOrderList(Expression<Func<SalesOrder, bool>> expression)
        {
            // A null expression skips the Where, so every SalesOrder is returned.
            return await _valrelioMsNewDbClient.Queryable<SalesOrder>().WhereIF(expression != null, expression).ToListAsync();
        }

        public async Task<int> UpdateSalesOrdersStatus(List<SalesOrder> salesOrders)
        {
            // Writes only OrderStatus and matches rows on OrderID, so any other edited fields in
            // the list are not saved.
            return await _valrelioMsNewDbClient.Updateable(salesOrders).UpdateColumns(s => new { OrderStatus = s.OrderStatus }).WhereColumns(s => new { OrderID = s.OrderID }).ExecuteCommandAsync();
        }
    }
}

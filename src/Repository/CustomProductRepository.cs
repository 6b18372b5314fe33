/*
 * Reads and writes JAKMS_New custom products for the featured and hot shelves, using
 * column-limited updates matched on ProductID, bulk flag resets, and insert-or-update batches.
 */
using Valrelio.ScheduledTaskSystem.Model.Entity.JAKMS_New;
using Valrelio.ScheduledTaskSystem.Repository.IRepository;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Valrelio.ScheduledTaskSystem.Repository.Repository
{
    public class CustomProductRepository : BaseRepository, ICustomProductRepository
    {
        public CustomProductRepository(ISqlSugarClient mainDbClient) : base(mainDbClient)
        {
        }

        /// <summary>
        /// 获取定制商品列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public async Task<List<CustomProduct>> GetListByIdsAndFeature(List<int?> ids, bool isFeatured = true)
        {
            // The filter is an OR, not an AND: with ids {1, 2} and isFeatured true it returns
            // products 1 and 2 plus every product whose IsFeatured is true, whatever its id.
            return await _valrelioMsNewDbClient.Queryable<CustomProduct>().Where(c => ids.Contains(c.ProductID) || c.IsFeatured == isFeatured).ToListAsync();
        }

        #region 特卖架
        /// <summary>
        /// 修改IsFeatured
        /// </summary>
        /// <returns></returns>
        public async Task<int> UpdateIsFeatured(List<CustomProduct> customProducts)
        {
            // Writes only UpdateTime and IsFeatured, matching each item by ProductID rather than
            // the primary key.
            return await _valrelioMsNewDbClient.Updateable(customProducts)
               .UpdateColumns(c => new { c.UpdateTime, c.IsFeatured })
               .WhereColumns(c => new { c.ProductID })
               .ExecuteCommandAsync();
        }
        #endregion

        #region 热卖货架
        /// <summary>
        /// 修改不是一个热门的数据
        /// </summary>
        /// <returns></returns>
        public async Task<int> UpdateIsNotHot()
        {
            try
            {
                // One UPDATE clears IsHot on every currently hot product and stamps UpdateTime,
                // returning how many rows were reset.
                return await _valrelioMsNewDbClient.Updateable<CustomProduct>()
                    .SetColumns(x => new CustomProduct()
                    {
                        IsHot = false,
                        UpdateTime = DateTime.Now
                    })
                    .Where(x => x.IsHot == true)
                    .ExecuteCommandAsync();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion



        /// <summary>
        /// 添加定制商品集合
        /// </summary>
        /// <param name="customProducts"></param>
        /// <returns></returns>
        public async Task<int> AddList(List<CustomProduct> customProducts)
        {
            // Inserts every item and returns the inserted row count.
            return await _valrelioMsNewDbClient.Insertable(customProducts).ExecuteCommandAsync();
        }
        /// <summary>
        /// 添加或更新集合
        /// </summary>
        /// <param name="customProducts"></param>
        /// <returns></returns>
        public async Task<int> AddOrUpdateList(List<CustomProduct> customProducts)
        {
            // Storageable sorts each item into insert or update by whether its key already exists,
            // and the returned count covers both parts.
            return await _valrelioMsNewDbClient.Storageable(customProducts).ExecuteCommandAsync();
        }

        /// <summary>
        /// 获取定制商品
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public async Task<List<CustomProduct>> GetList(System.Linq.Expressions.Expression<Func<CustomProduct, bool>> expression = null, int? count = null)
        {
            // A null expression means no filter; count, when given, limits the result with Take,
            // and since no order is set the rows kept are up to the database.
            var customProducts = _valrelioMsNewDbClient.Queryable<CustomProduct>().WhereIF(expression != null, expression);
            if (count != null)
            {
                customProducts = customProducts.Take(count.Value);
            }
            return await customProducts.ToListAsync();
        }
    }
}

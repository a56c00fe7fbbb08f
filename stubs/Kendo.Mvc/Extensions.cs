// Stand-in for Kendo.Mvc (see DataSourceRequest.cs): sorts, counts and pages a query as the request asks.
namespace Kendo.Mvc.Extensions
{
    using System.Collections;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web.Mvc;
    using Kendo.Mvc.UI;

    public static class QueryableExtensions
    {
        /// <summary>
        /// Applies only sorting and paging; the real Kendo.Mvc ToDataSourceResult also applies the
        /// request's filters, groups and aggregates.
        /// </summary>
        public static DataSourceResult ToDataSourceResult(this IQueryable queryable, DataSourceRequest request)
        {
            var sorts = request.Sorts.ToList();
            if (sorts.Count == 0 && request.PageSize > 0)
            {
                // Paging needs an order: the first property.
                sorts.Add(new SortDescriptor { Member = queryable.ElementType.GetProperties()[0].Name });
            }
            for (int i = 0; i < sorts.Count; i++)
            {
                var item = Expression.Parameter(queryable.ElementType, "x");
                var key = Expression.Lambda(Expression.Property(item, sorts[i].Member), item);
                var method = (i == 0 ? "OrderBy" : "ThenBy") + (sorts[i].Descending ? "Descending" : string.Empty);
                queryable = queryable.Provider.CreateQuery(Expression.Call(typeof(Queryable), method,
                    new[] { queryable.ElementType, key.Body.Type }, queryable.Expression, Expression.Quote(key)));
            }
            var total = queryable.Provider.Execute<int>(Expression.Call(typeof(Queryable), "Count",
                new[] { queryable.ElementType }, queryable.Expression));
            if (request.PageSize > 0)
            {
                queryable = Call(queryable, "Skip", (request.Page - 1) * request.PageSize);
                queryable = Call(queryable, "Take", request.PageSize);
            }
            return new DataSourceResult { Data = ((IEnumerable)queryable).Cast<object>().ToList(), Total = total };
        }

        public static DataSourceResult ToDataSourceResult(this ModelStateDictionary modelState)
        {
            return new DataSourceResult
            {
                Errors = modelState.Where(x => x.Value.Errors.Count > 0).ToDictionary(x => x.Key,
                    x => (object)new { errors = x.Value.Errors.Select(e => e.ErrorMessage).ToArray() })
            };
        }

        private static IQueryable Call(IQueryable queryable, string method, int count)
        {
            return queryable.Provider.CreateQuery(Expression.Call(typeof(Queryable), method,
                new[] { queryable.ElementType }, queryable.Expression, Expression.Constant(count)));
        }
    }
}

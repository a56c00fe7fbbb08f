// Stand-in for Kendo.Mvc, the server side of Kendo UI for ASP.NET MVC, which no registry serves:
// only what KendoDateSample calls. Binds what a Kendo data source of type aspnetmvc-ajax posts.
namespace Kendo.Mvc.UI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;

    public class DataSourceRequest
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public IList<SortDescriptor> Sorts { get; set; }
    }

    public class SortDescriptor
    {
        public string Member { get; set; }
        public bool Descending { get; set; }
    }

    // Reads sort=LastName-asc~FirstName-desc&page=1&pageSize=10.
    public class DataSourceRequestAttribute : CustomModelBinderAttribute, IModelBinder
    {
        public override IModelBinder GetBinder()
        {
            return this;
        }

        /// <summary>
        /// Reads only page, pageSize and sort; the real Kendo.Mvc binder also binds filter, group
        /// and aggregate, which this stub ignores.
        /// </summary>
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            Func<string, string> value = key =>
            {
                var result = bindingContext.ValueProvider.GetValue(key);
                return result != null ? result.AttemptedValue : null;
            };
            int page, pageSize;
            int.TryParse(value("page"), out page);
            int.TryParse(value("pageSize"), out pageSize);
            return new DataSourceRequest
            {
                Page = page,
                PageSize = pageSize,
                Sorts = (value("sort") ?? string.Empty)
                    .Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => x.Split('-'))
                    .Select(x => new SortDescriptor { Member = x[0], Descending = x.Length > 1 && x[1] == "desc" })
                    .ToList()
            };
        }
    }

    public class DataSourceResult
    {
        public IEnumerable Data { get; set; }
        public int Total { get; set; }
        public object Errors { get; set; }
    }
}

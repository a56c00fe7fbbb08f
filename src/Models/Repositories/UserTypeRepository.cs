/*
 * Builds drop-down options, one SelectListItem per UserType, with the name as text and the id as
 * value, sorted by name.
 */
using System.Linq;
using System.Collections.Generic;
using System.Web.Mvc;
using KendoDateSample.Models;

namespace KendoDateSample.Models.Repositories
{
    public static class UserTypeRepository
    {
        public static List<SelectListItem> All()
        {
            List<SelectListItem> types = null;
            using (VELDATIXTestEntities db = new VELDATIXTestEntities())
            {
                // AsEnumerable moves the rest into memory, so Id.ToString() and the sort run
                // there.
                types = db.UserTypes.AsEnumerable().Select(x => new SelectListItem
                {
                    Text = x.Name,
                    Value = x.Id.ToString()
                }).OrderBy(x => x.Text).ToList();
            }
            return types;
        }
    }
}

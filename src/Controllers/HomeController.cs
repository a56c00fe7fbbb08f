/*
 * Serves an MVC page and JSON endpoints for Kendo UI widgets. A grid reads, updates and deletes
 * users through UserRepository, a profile form posts updates, and lookup actions return sorted
 * SelectListItem lists for drop-downs. Both update paths call ValidateUser first, which writes its
 * errors into ModelState, so the later ModelState.IsValid check decides whether the repository is
 * called. Each lookup action opens its own VELDATIXTestEntities context, filters in the query, and
 * projects and sorts in memory before the context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using KendoDateSample.Models;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Data;
using System.Data.Entity;
using KendoDateSample.Models.Repositories;

namespace KendoDateSample.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            // Hands the user type list to the view through ViewData under the key "usertypes", so
            // the view has to read that exact key.
            ViewData["usertypes"] = UserTypeRepository.All();
            return View();
        }

        public ActionResult UsersRead([DataSourceRequest] DataSourceRequest request)
        {
            // ToDataSourceResult applies the paging, sorting, filtering and grouping carried in
            // the Kendo request to the user list. AllowGet is needed because MVC refuses by
            // default to return JSON to a GET request.
            return Json(UserRepository.All().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult UsersUpdate([DataSourceRequest] DataSourceRequest request, UserModel model)
        {
            // Must run before the IsValid check, because it adds any email or password errors to
            // ModelState, which already holds model binding errors.
            ValidateUser(model);

            if (ModelState.IsValid)
            {
                UserRepository.Update(model);
            }

            // An empty object tells the grid the update succeeded; otherwise the ModelState errors
            // are wrapped in a DataSourceResult for the grid. The object cast gives both branches
            // of the conditional one type.
            return Json(ModelState.IsValid ? (object) new { } : ModelState.ToDataSourceResult());
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult UsersDestroy([DataSourceRequest] DataSourceRequest request, UserModel model)
        {
            // Deletes by Id alone with no validation step, so ModelState at the return reflects
            // only model binding.
            UserRepository.Delete(model.Id);

            return Json(ModelState.IsValid ? (object)new { } : ModelState.ToDataSourceResult());
        }

        public ActionResult About(int id)
        {
            var model = UserRepository.One(id);
            return View(model);
        }

        [HttpPost]
        public ActionResult UpdateProfile(UserModel model)
        {
            bool result = false;
            bool emailConfirm = false;
            bool pw = false;
            bool pwConfirm = false;

            ValidateUser(model);

            // The three checks run again here, apart from ModelState, so the client gets each
            // outcome even when the update is skipped. result stays false unless the update runs
            // and returns true.
            emailConfirm = model.ValidateEmail();
            pw = model.ValidatePassword();
            pwConfirm = model.ValidatePasswordConfirm();

            if (ModelState.IsValid)
            {
                result = UserRepository.Update(model);
            }

            var obj = new
            {
                Result = result,
                EmailConfirm = emailConfirm,
                PW = pw, 
                PWConfirm = pwConfirm
            };

            // For example, when only ValidatePassword returns false, ModelState is invalid and the
            // response is Result false, EmailConfirm true, PW false, PWConfirm true.
            return Json(obj, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Runs the model's three checks in order. For each check that returns false, it records
        /// the same message twice: in the returned list (Value is the field key, Text the message)
        /// and in ModelState under that key, so the error attaches to the matching form field.
        /// </summary>
        public List<SelectListItem> ValidateUser(UserModel model)
        {
            // A null model adds nothing to ModelState and returns null.
            if (model == null) return null;

            List<SelectListItem> list = new List<SelectListItem>();

            bool isValid = model.ValidateEmail();
            string key = string.Empty;
            string errorMessage = string.Empty;

            if (isValid == false)
            {
                key = "Email";
                errorMessage = "Email is already in use!";
                list.Add(new SelectListItem { Text = errorMessage, Value = key });

                ModelState.AddModelError(key, errorMessage);
            }

            isValid = model.ValidatePassword();
            if (isValid == false)
            {
                key = "PasswordUnEncrypted";
                errorMessage = "Passwords must be at least 8 characters & 1 digit.";
                list.Add(new SelectListItem { Text = errorMessage, Value = key });

                ModelState.AddModelError(key, errorMessage);
            }

            isValid = model.ValidatePasswordConfirm();
            if (isValid == false)
            {
                key = "PasswordConfirm";
                errorMessage = "Password and Confirm PW do not match.";
                list.Add(new SelectListItem { Text = errorMessage, Value = key });

                ModelState.AddModelError(key, errorMessage);
            }

            // Returns null rather than an empty list when every check passes. For example, a
            // failed password confirmation alone yields one item with Value "PasswordConfirm".
            return list.Count > 0 ? list : null;
        }

        public ActionResult GetUserTypes()
        {
            var userTypes = UserTypeRepository.All();
            return Json(userTypes, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetStates()
        {
            List<SelectListItem> list = null;
            using (var db = new VELDATIXTestEntities())
            {
                // AsEnumerable ends the database query, so the projection to SelectListItem and
                // the sort by display text run in memory. ToList must run inside the using block,
                // because the query is lazy and the context is disposed right after.
                list = db.States
                    .AsEnumerable()
                    .Select(x => new SelectListItem
                    {
                        Text = x.Name,
                        Value = x.Id
                    })
                    .OrderBy(x => x.Text)
                    .ToList();
            }

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetRegionalServiceConsultants()
        {
            List<SelectListItem> list = null;
            using (var db = new VELDATIXTestEntities())
            {
                // The user type filter runs in the database because it comes before AsEnumerable;
                // string.Format and ToString run in memory afterwards. A LastName of X and a
                // FirstName of Y give the text "X, Y", so sorting on that text orders by last name
                // first.
                list = db.Users.Where(x => x.UserTypeId == ((int)KendoDateSample.Utilities.UserType.RegionalServiceConsultant))
                    .AsEnumerable()
                    .Select(x => new SelectListItem
                    {
                        Text = string.Format("{0}, {1}", x.LastName, x.FirstName),
                        Value = x.Id.ToString()
                    })
                    .OrderBy(x => x.Text)
                    .ToList();
                    
            }

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetServiceConsultants()
        {
            List<SelectListItem> list = null;
            using (var db = new VELDATIXTestEntities())
            {
                // Same shape as GetRegionalServiceConsultants, filtered to the ServiceConsultant
                // user type.
                list = db.Users.Where(x => x.UserTypeId == ((int)KendoDateSample.Utilities.UserType.ServiceConsultant))
                    .AsEnumerable()
                    .Select(x => new SelectListItem
                    {
                        Text = string.Format("{0}, {1}", x.LastName, x.FirstName),
                        Value = x.Id.ToString()
                    })
                    .OrderBy(x => x.Text)
                    .ToList();
                
            }

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetProviders()
        {
            List<SelectListItem> list = null;

            using (var db = new VELDATIXTestEntities())
            {
                // Same query shape, filtered to the Provider user type.
                list = db.Users.Where(x => x.UserTypeId == ((int)KendoDateSample.Utilities.UserType.Provider))
                    .AsEnumerable()
                    .Select(x => new SelectListItem
                    {
                        Text = string.Format("{0}, {1}", x.LastName, x.FirstName),
                        Value = x.Id.ToString()
                    })
                    .OrderBy(x => x.Text)
                    .ToList();
                // Inserted after the sort, so the "None" entry with Value "0" stays first whatever
                // the provider names are.
                list.Insert(0, new SelectListItem { Text = "None", Value = "0" });
            }

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetMobileCarriers()
        {
            List<SelectListItem> list = null;
            using (var db = new VELDATIXTestEntities())
            {
                // Carriers are projected with Id converted to a string for the item value, then
                // sorted by name in memory.
                list = db.MobileCarriers
                        .AsEnumerable()
                        .Select(x => new SelectListItem
                        {
                            Text = x.Name,
                            Value = x.Id.ToString()
                        })
                        .OrderBy(x => x.Text)
                        .ToList();
            }

            return Json(list, JsonRequestBehavior.AllowGet);
        }
    }
}

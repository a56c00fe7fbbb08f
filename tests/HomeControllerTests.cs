/*
 * Integration tests that call HomeController actions and UserRepository against the seeded
 * database and inspect the JSON data, ViewData or view model returned. The static constructor pins
 * the configuration before the first test instance reaches Entity Framework. Tests update rows 4
 * and 6 and delete row 7, and one expects row 6's seeded city, so a freshly seeded database is
 * needed.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Kendo.Mvc.UI;
using KendoDateSample.Controllers;
using KendoDateSample.Models;
using KendoDateSample.Models.Repositories;
using Xunit;

namespace KendoDateSample.Tests
{
    // Runs against the database that db.sh starts and seeds.
    public class HomeControllerTests
    {
        // EF asks System.Web whether it is hosted; outside a host, Mono's System.Web then swaps
        // the test's config (src/Web.config) for machine.config. Keep the test's config.
        static HomeControllerTests()
        {
            // Holds ConfigurationManager's active configuration; saved here while it is still the
            // test's own.
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            var appConfig = configSystem.GetValue(null);
            // Reading it makes System.Web run its hosting check now, so the next line can undo any
            // swap.
            var hosted = HostingEnvironment.IsHosted;
            configSystem.SetValue(null, appConfig);
        }

        private static object Data(ActionResult result)
        {
            return ((JsonResult)result).Data;
        }

        [Fact]
        public void Index_lists_the_user_types()
        {
            var controller = new HomeController();
            controller.Index();

            // Expected in text order, not Id order: Provider, Id 5, comes before Regional Service
            // Consultant, Id 3.
            var types = (List<SelectListItem>)controller.ViewData["usertypes"];
            Assert.Equal(new[] { "Administrator", "Pharmacy", "Provider", "Regional Service Consultant", "Service Consultant" }, types.Select(x => x.Text));
        }

        [Fact]
        public void UsersRead_gives_one_sorted_page_and_the_total()
        {
            // The same request the stub binder builds from sort=LastName-desc&page=1&pageSize=2.
            var request = new DataSourceRequest { Page = 1, PageSize = 2, Sorts = new[] { new SortDescriptor { Member = "LastName", Descending = true } } };

            var result = (DataSourceResult)Data(new HomeController().UsersRead(request));

            var users = result.Data.Cast<UserModel>().ToList();
            Assert.Equal(new[] { "Service", "Regional" }, users.Select(x => x.LastName));
            Assert.Equal(new[] { "Service Consultant", "Regional Service Consultant" }, users.Select(x => x.UserTypeName));
            // A substring check on the whole serialized result, so PasswordUnEncrypted and
            // PasswordConfirm must stay out of the JSON as well as Password.
            Assert.DoesNotContain("Password", new JavaScriptSerializer().Serialize(result));
            using (var db = new VELDATIXTestEntities())
            {
                // Total counts every user before paging, not the two rows on the page.
                Assert.Equal(db.Users.Count(), result.Total);
            }
        }

        [Fact]
        public void UsersUpdate_saves_the_row_with_its_password_encrypted()
        {
            var model = UserRepository.One(4);
            model.City = "Orlando";
            model.PasswordUnEncrypted = model.PasswordConfirm = "secret123";

            var result = Data(new HomeController().UsersUpdate(new DataSourceRequest(), model));

            // Success is any payload but a DataSourceResult; failures carry Errors, as the theory
            // below checks.
            Assert.IsNotType<DataSourceResult>(result);
            var saved = UserRepository.One(4);
            Assert.Equal("Orlando", saved.City);
            // The stored Password is the encrypted text, while PasswordUnEncrypted decrypts back
            // to what was sent.
            Assert.NotEqual("secret123", saved.Password);
            Assert.Equal("secret123", saved.PasswordUnEncrypted);

            // The grid's row carries no password: the stored one stays.
            var row = UserRepository.One(4);
            row.Password = null;
            new HomeController().UsersUpdate(new DataSourceRequest(), row);
            Assert.Equal("secret123", UserRepository.One(4).PasswordUnEncrypted);
        }

        [Theory]
        [InlineData("rita@example.com", "secret123", "secret123", "Email")]
        [InlineData("sue@example.com", "short1", "short1", "PasswordUnEncrypted")]
        [InlineData("sue@example.com", "secret123", "secret124", "PasswordConfirm")]
        public void UsersUpdate_answers_errors_and_saves_nothing(string email, string password, string confirm, string field)
        {
            var model = UserRepository.One(5);
            model.City = "Nowhere";
            model.Email = email;
            model.PasswordUnEncrypted = password;
            model.PasswordConfirm = confirm;

            var result = (DataSourceResult)Data(new HomeController().UsersUpdate(new DataSourceRequest(), model));

            // Errors must be a dictionary whose only key is the failing field.
            Assert.Equal(new[] { field }, ((IDictionary<string, object>)result.Errors).Keys);
            Assert.NotEqual("Nowhere", UserRepository.One(5).City);
        }

        [Fact]
        public void UsersDestroy_deletes_the_user()
        {
            new HomeController().UsersDestroy(new DataSourceRequest(), UserRepository.One(7));

            Assert.Null(UserRepository.One(7));
        }

        [Fact]
        public void About_shows_the_user()
        {
            var model = (UserModel)((ViewResult)new HomeController().About(6)).Model;

            Assert.Equal("Dora", model.FirstName);
            Assert.Equal("Provider", model.UserTypeName);
        }

        [Fact]
        public void UpdateProfile_saves_only_when_all_checks_pass()
        {
            var model = UserRepository.One(6);
            model.City = "Sacramento";
            model.PasswordUnEncrypted = model.PasswordConfirm = "abc";

            // Anonymous objects compare through ToString, which lists property names and values in
            // order, so the action's data must have exactly these four properties in this order;
            // 'abc' is too short and has no digit, so only PW is false.
            Assert.Equal(new { Result = false, EmailConfirm = true, PW = false, PWConfirm = true }.ToString(), Data(new HomeController().UpdateProfile(model)).ToString());
            Assert.Equal("Fresno", UserRepository.One(6).City);

            model.PasswordUnEncrypted = model.PasswordConfirm = "secret123";
            Assert.Equal(new { Result = true, EmailConfirm = true, PW = true, PWConfirm = true }.ToString(), Data(new HomeController().UpdateProfile(model)).ToString());
            Assert.Equal("Sacramento", UserRepository.One(6).City);
        }

        [Fact]
        public void Look_up_lists_are_sorted_by_text()
        {
            var controller = new HomeController();
            var lists = new[] { controller.GetUserTypes(), controller.GetStates(), controller.GetMobileCarriers(), controller.GetServiceConsultants(), controller.GetRegionalServiceConsultants(), controller.GetProviders() }
                .Select(x => (List<SelectListItem>)Data(x)).ToList();
            var texts = lists.Select(x => x.Select(i => i.Text).ToList()).ToList();

            // Only the first five must be sorted; the providers list, sixth, opens with a fixed
            // entry.
            Assert.All(texts.Take(5), x => Assert.Equal(x.OrderBy(t => t), x));
            Assert.Equal(new[] { "Consult, Sue", "Service, Sam" }, texts[3]);
            // 'None', with Value "0", precedes the providers, whose names read last name, comma,
            // first name.
            Assert.Equal(new[] { "None", "Bones, Bob", "Doctor, Dora" }, texts[5]);
            Assert.Equal("0", lists[5][0].Value);
        }

        [Fact]
        public void GetTextMessageEmailAddress_joins_phone_and_carrier_suffix()
        {
            // User 1's unformatted phone digits joined to the suffix of its carrier.
            Assert.Equal("5125550101@vtext.com", UserRepository.One(1).GetTextMessageEmailAddress());
        }
    }
}

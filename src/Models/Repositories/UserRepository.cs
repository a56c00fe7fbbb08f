/*
 * Reads, checks, updates and deletes users in the database, mapping each User row joined with its
 * UserType into a UserModel that also carries the type's name. Every method except All opens its
 * own context and disposes it before returning, while All hands back an unexecuted query that
 * still depends on its context. Update and Delete report a missing row by returning false rather
 * than throwing.
 */
using System;
using System.Linq;
using System.Web;
using KendoDateSample.Models;

namespace KendoDateSample.Models.Repositories
{
    public static class UserRepository
    {
        public static IQueryable<UserModel> All()
        {
            // The context is not disposed here because the returned query is deferred: it runs
            // against this context only when the caller enumerates it.
            var db = new VELDATIXTestEntities();

            // This is an inner join, so a user whose UserTypeId matches no UserType row is left
            // out of the results.
            return db.Users.Join(db.UserTypes,
                                    entity => entity.UserTypeId,
                                    type => type.Id,
                                    (entity, type) => new UserModel {
                                        Id = entity.Id,
                                        Created = entity.Created,
                                        UserTypeId = entity.UserTypeId,
                                        FirstName = entity.FirstName,
                                        LastName = entity.LastName,
                                        Email = entity.Email,
                                        Password = entity.Password,
                                        AddressLine1 = entity.AddressLine1,
                                        AddressLine2 = entity.AddressLine2,
                                        City = entity.City,
                                        StateId = entity.StateId,
                                        Zipcode = entity.Zipcode,
                                        Phone1 = entity.Phone1,
                                        SalesManagerId = entity.SalesManagerId,
                                        SalesRepId = entity.SalesRepId,
                                        DoctorId = entity.DoctorId,
                                        IsActive = entity.IsActive,
                                        DOB = entity.DOB,
                                        CarrierId = entity.CarrierId,
                                        UserTypeName = type.Name
                                     })
                                     .AsQueryable();
        }

        public static UserModel One(int id)
        {
            using (var db = new VELDATIXTestEntities())
            {
                // FirstOrDefault runs the query while the context is still open; the result is
                // null when the id is absent or when the user's type row is missing, because of
                // the inner join.
                return db.Users.Join(db.UserTypes,
                                        entity => entity.UserTypeId,
                                        type => type.Id,
                                        (entity, type) => new { entity, type })
                                        .Where(x => x.entity.Id == id)
                                        .Select(x => new UserModel {
                                            Id = x.entity.Id,
                                            Created = x.entity.Created,
                                            UserTypeId = x.entity.UserTypeId,
                                            FirstName = x.entity.FirstName,
                                            LastName = x.entity.LastName,
                                            Email = x.entity.Email,
                                            Password = x.entity.Password,
                                            AddressLine1 = x.entity.AddressLine1,
                                            AddressLine2 = x.entity.AddressLine2,
                                            City = x.entity.City,
                                            StateId = x.entity.StateId,
                                            Zipcode = x.entity.Zipcode,
                                            Phone1 = x.entity.Phone1,
                                            SalesManagerId = x.entity.SalesManagerId,
                                            SalesRepId = x.entity.SalesRepId,
                                            DoctorId = x.entity.DoctorId,
                                            IsActive = x.entity.IsActive,
                                            DOB = x.entity.DOB,
                                            CarrierId = x.entity.CarrierId,
                                            UserTypeName = x.type.Name
                                         })
                                         .FirstOrDefault();
            }
        }

        public static bool Any(Func<User, bool> predicate)
        {
            bool result = false;
            using (VELDATIXTestEntities db = new VELDATIXTestEntities())
            {
                // Because the predicate is a Func rather than an Expression, this resolves to
                // Enumerable.Any: rows are read from Users and tested in memory until one matches,
                // not filtered in SQL.
                result = db.Users.Any(predicate);
            }
            return result;
        }

        public static bool Update(UserModel model)
        {
            if (model == null)
                return false;
            
            bool result = false;
            // Password is overwritten from PasswordUnEncrypted before the lookup, so the caller's
            // model changes even when no matching user exists.
            model.Password = model.PasswordUnEncrypted.EncryptPassword();
            using (VELDATIXTestEntities db = new VELDATIXTestEntities())
            {
                // A missing id leaves result false and saves nothing; more than one matching row
                // makes SingleOrDefault throw.
                var o = db.Users.SingleOrDefault(u => u.Id == model.Id);
                if (o != null)
                {
                    o.Id = model.Id;
                    o.Created = model.Created;
                    o.UserTypeId = model.UserTypeId;
                    o.FirstName = model.FirstName;
                    o.LastName = model.LastName;
                    o.Email = model.Email;
                    // A null or empty Password keeps the stored value, so a blank password on the
                    // model never clears the existing one.
                    o.Password = string.IsNullOrEmpty(model.Password) ? o.Password : model.Password;
                    o.AddressLine1 = model.AddressLine1;
                    o.AddressLine2 = model.AddressLine2;
                    o.City = model.City;
                    o.StateId = model.StateId;
                    o.Zipcode = model.Zipcode;
                    o.Phone1 = model.Phone1;
                    o.SalesManagerId = model.SalesManagerId;
                    o.SalesRepId = model.SalesRepId;
                    o.DoctorId = model.DoctorId;
                    o.IsActive = model.IsActive;
                    o.DOB = model.DOB;
                    o.CarrierId = model.CarrierId;
                    // Every field except UserTypeName is copied from the model, Created included,
                    // so the model must carry the current values of anything meant to stay
                    // unchanged.
                    db.SaveChanges();
                    // UserTypeName is refreshed on the caller's model after saving, and falls back
                    // to an empty string when the UserType navigation is null.
                    model.UserTypeName = o.UserType != null ? o.UserType.Name : string.Empty;
                    result = true;
                }
            }
            return result;
        }

        public static bool Delete(int id)
        {
            // Ids below 1 are rejected without opening a context; for example, Delete(0) returns
            // false.
            if (id < 1)
                return false;
            
            bool result = false;
            using (VELDATIXTestEntities db = new VELDATIXTestEntities())
            {
                var o = db.Users.SingleOrDefault(u => u.Id == id);
                if (o != null)
                {        
                    db.Users.DeleteObject(o);
                    // SaveChanges returns the number of affected entries, so result is true only
                    // when the delete was written.
                    result = db.SaveChanges() > 0;
                }
            }
            return result;
        }
    }
}

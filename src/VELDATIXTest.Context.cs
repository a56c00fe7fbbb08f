/*
 * Entity Framework ObjectContext over the VELDATIXTestEntities container. It exposes four entity
 * sets as lazily created ObjectSet properties, plus AddTo methods that queue new entities for
 * insertion. HomeController's lookup actions create one per call inside a using block and query
 * its sets.
 */
namespace KendoDateSample
{
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.EntityClient;
    
    public class VELDATIXTestEntities : ObjectContext
    {
        /// <summary>
        /// Reads the connection string named VELDATIXTestEntities from the application
        /// configuration. All three constructors use the same default container name and turn on
        /// lazy loading, so related entities load on first access while the context is open.
        /// </summary>
        public VELDATIXTestEntities()
            : base("name=VELDATIXTestEntities", "VELDATIXTestEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public VELDATIXTestEntities(string connectionString)
            : base(connectionString, "VELDATIXTestEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public VELDATIXTestEntities(EntityConnection connection)
            : base(connection, "VELDATIXTestEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public ObjectSet<MobileCarrier> MobileCarriers
        {
            get
            {
                // Each set is created on first access and cached in its backing field, so repeated
                // reads within one context return the same ObjectSet. The string must match the
                // entity set name in the model.
                if ((_MobileCarriers == null))
                {
                    _MobileCarriers = base.CreateObjectSet<MobileCarrier>("MobileCarriers");
                }
                return _MobileCarriers;
            }
        }
        private ObjectSet<MobileCarrier> _MobileCarriers;
    
        public ObjectSet<State> States
        {
            get
            {
                if ((_States == null))
                {
                    _States = base.CreateObjectSet<State>("States");
                }
                return _States;
            }
        }
        private ObjectSet<State> _States;
    
        public ObjectSet<User> Users
        {
            get
            {
                if ((_Users == null))
                {
                    _Users = base.CreateObjectSet<User>("Users");
                }
                return _Users;
            }
        }
        private ObjectSet<User> _Users;
    
        public ObjectSet<UserType> UserTypes
        {
            get
            {
                if ((_UserTypes == null))
                {
                    _UserTypes = base.CreateObjectSet<UserType>("UserTypes");
                }
                return _UserTypes;
            }
        }
        private ObjectSet<UserType> _UserTypes;

        /// <summary>
        /// AddObject marks the entity as Added under the named set; nothing is written until
        /// SaveChanges is called on this context.
        /// </summary>
        public void AddToMobileCarriers(MobileCarrier mobileCarrier)
        {
            base.AddObject("MobileCarriers", mobileCarrier);
        }

        public void AddToStates(State state)
        {
            base.AddObject("States", state);
        }

        public void AddToUsers(User user)
        {
            base.AddObject("Users", user);
        }

        public void AddToUserTypes(UserType userType)
        {
            base.AddObject("UserTypes", userType);
        }
    }
}

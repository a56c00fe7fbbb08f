/*
 * Looks up one mobile carrier by its byte id in its own short-lived database context, returning
 * null when no row matches.
 */
using System.Linq;
using KendoDateSample.Models;

namespace KendoDateSample.Models.Repositories
{
    public static class MobileCarrierRepository
    {
        public static MobileCarrier One(byte id)
        {
            MobileCarrier model = null;
            using (VELDATIXTestEntities db = new VELDATIXTestEntities())
            {
                model = db.MobileCarriers.SingleOrDefault(x => x.Id == id);
            }
            return model;
        }
    }
}

namespace SD.Entity
{
    // Ids of the UserTypes table.
    public enum UserTypes : byte
    {
        Administrator = 1,
        Pharmacy = 2,
        RegionalServiceConsultant = 3,
        ServiceConsultant = 4,
        Provider = 5
    }
}

namespace KendoDateSample.Utilities
{
    // Ids of the UserTypes table, as SD.Entity.UserTypes.
    public enum UserType : byte
    {
        Administrator = 1,
        Pharmacy = 2,
        RegionalServiceConsultant = 3,
        ServiceConsultant = 4,
        Provider = 5
    }
}

namespace SD.Entity
{
    // Ids of the UserTypes table.
    public enum UserTypes : byte
    {
        Administrator = 1,
        Pharmacy = 2
    }
}

namespace KendoDateSample.Utilities
{
    // Ids of the UserTypes table.
    public enum UserType : byte
    {
        RegionalServiceConsultant = 3,
        ServiceConsultant = 4,
        Provider = 5
    }
}

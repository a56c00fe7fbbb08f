/*
 * Look-up row naming a user type; the enums list its Ids.
 */
namespace KendoDateSample
{
    public partial class UserType
    {
        public byte Id { get; set; }
        public string Name { get; set; }
    }
}

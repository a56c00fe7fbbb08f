/*
 * Carrier look-up row; its Suffix completes a user's text-message address.
 */
namespace KendoDateSample
{
    public partial class MobileCarrier
    {
        public byte Id { get; set; }
        public string Name { get; set; }
        public string Suffix { get; set; }
    }
}

/*
 * Look-up row pairing a state's text Id with its name.
 */
namespace KendoDateSample
{
    public partial class State
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}

/*
 * A numeric option id paired with its display name.
 */
namespace GalmeRex
{
    class OptionItem
    {
        public uint Id { get; set; }
        public string Name { get; set; }
    }
}

// Missing own type: one recognised character of an S2D full-text record as CS2DSearch
// reads it: 16 bytes per character (code, confidence, font, size, zone, second code, then the
// left/right/top/bottom edges as 16-bit values).
namespace UACommon
{
    public struct struct2G2
    {
        public char Code1;
        public byte Confidence;
        public byte Font;
        public byte Size;
        public byte Zone;
        public char Code2;
        public ushort Left;
        public ushort Right;
        public ushort Top;
        public ushort Bottom;
    }
}

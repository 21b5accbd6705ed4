/*
 * Pairs a tag type from the imaging library with its value text.
 */
namespace common_cs
{
    public class TagTypeInfo
    {
        public GdPicture.TagType TagTyp;
        public string TagValue;
    }
}

// The program's texts are hidden behind StringTable and are not in this repository. Get returns a
// marker that names the offset ("#" + offset) in place of each text: every comparison with such a
// text meets the marker, and every message or label shows it.
namespace MSGtoPSTConverter
{
    public static class StringTable
    {
        public static string Get(int offset)
        {
            return "#" + offset;
        }
    }
}

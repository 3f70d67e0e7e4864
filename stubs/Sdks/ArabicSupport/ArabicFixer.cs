// Stand-in for the ArabicSupport library's ArabicFixer (not the library): text is returned as given, unshaped.
namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string text)
        {
            return text;
        }

        public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
        {
            return text;
        }
    }
}

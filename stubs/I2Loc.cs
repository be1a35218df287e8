// Stand-in for I2 Localization, which can't be had here: only the current language, which the
// scripts set and read. No texts are translated.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage = "English";
    }
}

/*
 * Color theme choices: a light or dark background, plus one hybrid scheme.
 */
namespace Intel.SBA.Common.Configuration
{
    public enum BackgroundColorTheme
    {
        Light,
        Dark
    }

    public enum HybridBackgroundColorTheme
    {
        BlackAndRed
    }
}

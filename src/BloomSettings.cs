namespace XNAseries2
{
    /// <summary>
    /// One look of the bloom post-process. Game1 starts at PresetSettings[3] and F2 steps through
    /// the table.
    /// </summary>
    public class BloomSettings
    {
        public readonly string Name;

        // Brightness (0-1) a pixel must pass to bloom; 0 blooms the whole frame.
        public readonly float BloomThreshold;

        // Standard deviation of the Gaussian blur, in half-resolution pixels.
        public readonly float BlurAmount;

        // How much of the bloom and of the original frame goes into the result.
        public readonly float BloomIntensity;
        public readonly float BaseIntensity;

        // Saturation of each: 0 grey, 1 unchanged, above 1 stronger colours.
        public readonly float BloomSaturation;
        public readonly float BaseSaturation;

        public BloomSettings(string name, float bloomThreshold, float blurAmount,
                             float bloomIntensity, float baseIntensity,
                             float bloomSaturation, float baseSaturation)
        {
            Name = name;
            BloomThreshold = bloomThreshold;
            BlurAmount = blurAmount;
            BloomIntensity = bloomIntensity;
            BaseIntensity = baseIntensity;
            BloomSaturation = bloomSaturation;
            BaseSaturation = baseSaturation;
        }

        public static BloomSettings[] PresetSettings =
        {
            //                Name           Thresh  Blur  Bloom  Base  BloomSat BaseSat
            new BloomSettings("Default",     0.25f,  4,    1.25f, 1,    1,       1),
            new BloomSettings("Soft",        0,      3,    1,     1,    1,       1),
            new BloomSettings("Desaturated", 0.5f,   8,    2,     1,    0,       1),
            new BloomSettings("Saturated",   0.25f,  4,    2,     1,    2,       0),
            new BloomSettings("Blurry",      0,      2,    1,     0.1f, 1,       1),
            new BloomSettings("Subtle",      0.5f,   2,    1,     1,    1,       1),
        };
    }
}

using System;
using System.Drawing;

/// <summary>
/// The workbook's 56 colours, numbered 1 to 56 as colour indexes are (the palette entries 8 to 63
/// of the file), with the default colours of the BIFF8 palette.
/// </summary>
internal sealed class ColorPalette
{
    private static readonly int[] Defaults =
    {
        0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF,
        0x800000, 0x008000, 0x000080, 0x808000, 0x800080, 0x008080, 0xC0C0C0, 0x808080,
        0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080, 0x0066CC, 0xCCCCFF,
        0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF,
        0x00CCFF, 0xCCFFFF, 0xCCFFCC, 0xFFFF99, 0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99,
        0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00, 0xFF9900, 0xFF6600, 0x666699, 0x969696,
        0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399, 0x333333,
    };

    private readonly int[] colors = (int[])Defaults.Clone();

    /// <summary>The colour of colour index (1 to 56); black for any other index.</summary>
    public Color adav(int index)
    {
        int rgb = index >= 1 && index <= colors.Length ? colors[index - 1] : 0;
        return Color.FromArgb(255, rgb >> 16 & 0xFF, rgb >> 8 & 0xFF, rgb & 0xFF);
    }

    /// <summary>The colour index (1 to 56) whose colour is nearest color.</summary>
    public int adav(Color color)
    {
        int best = 1;
        int bestDistance = int.MaxValue;
        for (int i = 0; i < colors.Length; i++)
        {
            int dr = (colors[i] >> 16 & 0xFF) - color.R;
            int dg = (colors[i] >> 8 & 0xFF) - color.G;
            int db = (colors[i] & 0xFF) - color.B;
            int distance = dr * dr + dg * dg + db * db;
            if (distance < bestDistance)
            {
                bestDistance = distance;
                best = i + 1;
            }
        }
        return best;
    }
}

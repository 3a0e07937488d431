/*
 * Holds a floating-point rectangle together with a text label.
 */
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Media.Effects;

internal sealed class Cell4
{
    public RectangleF bounds;
    public string label;
}

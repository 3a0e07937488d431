/// <summary>
/// Where the text of a shape sits between the shape's top and bottom.
/// </summary>
internal enum LabelSide
{
    Top = 0,
    Center = 1,
    Bottom = 2,
}

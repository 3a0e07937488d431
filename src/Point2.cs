/// <summary>
/// Mutable pair of public integer coordinates; the parameterless constructor leaves both at zero.
/// </summary>
sealed class Point2
{
public int X;
public int Y;
public Point2()
{
}
public Point2(int x, int y)
{
X = x;
Y = y;
}
/// <summary>
/// Copies both values, so later changes to other leave this point unchanged; a null other throws.
/// </summary>
public Point2(Point2 other)
{
X = other.X;
Y = other.Y;
}
public override string ToString()
{
string text = StringTable.GetString2(1267861842) + X.ToString() + StringTable.GetString2(1267872378) + Y.ToString() + StringTable.GetString2(1267861834);
return text;
}
}

/*
 * An ElementBase3 whose colour can be set from a System.Drawing Color.
 */
using System.Drawing;

internal interface IShape : ElementBase3
{
	void SetColor(Color p0);
}

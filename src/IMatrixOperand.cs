/// <summary>
/// A rectangular block of image samples of one component: its upper-left corner (ykn, yko), its
/// width and height (ykp, ykq), where its first sample sits in the data array (ykr) and the
/// array's row stride (yks); ykt marks data that a progressive source may still refine. Kind
/// tells the array type (3: int, 4: float) and Payload holds the array.
/// </summary>
internal abstract class IMatrixOperand
{
    public int ykn;
    public int yko;
    public int ykp;
    public int ykq;
    public int ykr;
    public int yks;
    public bool ykt;

    public abstract int Kind { get; }

    public abstract object Payload { get; set; }

    public override string ToString()
    {
        return GetType().Name + ": " + ykp + "x" + ykq + " at (" + ykn + "," + yko + "), offset " + ykr + ", stride " + yks + (ykt ? ", progressive" : string.Empty);
    }
}

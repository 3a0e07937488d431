/// <summary>
/// Cloneable object that can also compare itself with another object for sameness.
/// </summary>
internal interface ICopyable : System.ICloneable {
    bool IsSameAs(object other);
}

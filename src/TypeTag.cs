/// <summary>
/// Delegate that maps an integer and a caller-supplied state object to an integer.
/// </summary>
internal delegate int TypeTag(int value, object state);

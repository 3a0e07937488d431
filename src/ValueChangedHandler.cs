/// <summary>
/// Callback that receives an index and an integer value.
/// </summary>
internal delegate void ValueChangedHandler(int index, int value);

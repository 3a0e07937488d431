/// <summary>
/// Exposes a held value as an untyped object.
/// </summary>
internal interface IValueHolder {
    object GetRawValue();
}

/// <summary>
/// What a function wants an argument as: as it is (Any, ranges kept), a reference, one value, or a
/// value converted to a number, text or a logical.
/// </summary>
internal enum ArgumentKind
{
    Any,
    Reference,
    Value,
    Number,
    Text,
    Logical,
}

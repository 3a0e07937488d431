/// <summary>
/// Marks an ASN.1 CHOICE: a value of one of several types, which a tag must wrap explicitly.
/// </summary>
internal interface IDescribable
{
}

/// <summary>
/// Base of the OpenPGP objects that PacketReader returns: key rings, signature lists, compressed,
/// literal and encrypted data, markers.
/// </summary>
internal abstract class ItemListBase
{
}

/// <summary>
/// Protects TLS records (RFC 2246, 6.2.3): Apply turns a record of one content type into its
/// protected form, ApplyInverse checks and removes the protection.
/// </summary>
internal interface IImageTransform
{
    byte[] Apply(ImageBuffer image, byte[] data, int offset, int count);
    byte[] ApplyInverse(ImageBuffer image, byte[] data, int offset, int count);
}

/// <summary>
/// Contract with one Serialize call taking a PictureImportContext.
/// </summary>
internal interface IBinarySerializable
{
    void Serialize(PictureImportContext context);
}

/// <summary>
/// The tags of the fax codec's fields: FAXMODE is a pseudo-tag (a codec setting stored in no
/// file), GROUP4OPTIONS the TIFF tag 293.
/// </summary>
public enum FaxConstants
{
    GROUP4OPTIONS = 293,
    FAXMODE = 65536
}

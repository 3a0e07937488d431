/// <summary>
/// The signature's creation time, stored as seconds since 1970-01-01 UTC.
/// </summary>
internal sealed class DateProperty : Property
{
    public DateProperty(bool isCritical, byte[] data)
        : base(PropertyKey.Date, isCritical, data)
    {
    }

    public System.DateTime GetValue()
    {
        return new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(ReadBigEndian());
    }
}

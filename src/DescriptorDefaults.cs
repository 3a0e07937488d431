/// <summary>
/// The DER NULL, written as 05 00. Empty2 is the one shared instance.
/// </summary>
internal sealed class DescriptorDefaults : NullValue
{
	public static readonly DescriptorDefaults Empty2 = new DescriptorDefaults();

	private DescriptorDefaults()
	{
	}

	internal override void EncodeTo(CipherState output)
	{
		output.WriteBlob(5, new byte[0]);
	}
}

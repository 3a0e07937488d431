/*
 * Holds a picture property's Blob: WriteCore stores it, ReadBlobCore returns it, and AppendValue
 * writes it as a picture group, or nothing while it is null.
 */
using System.Text;

/// <summary>
/// A shape property holding a picture.
/// </summary>
internal sealed class BlobSetting : FieldIndex
{
	private Blob value;

	public BlobSetting(string name)
		: base(name)
	{
		this.valueKind = PropertyType.Picture;
	}

	protected override Blob ReadBlobCore()
	{
		return this.value;
	}

	protected override void WriteCore(Blob value)
	{
		this.value = value;
	}

	protected internal override void AppendValue(StringBuilder builder)
	{
		if (this.value != null)
		{
			this.value.WriteTo(null, builder);
		}
	}
}

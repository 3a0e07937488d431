/*
 * Represents a picture shape that owns its `PictureData`. Every constructor ends in the one that
 * takes a document, an anchor and picture data. The others load that data from a stream, a file,
 * or a stream with an explicit format. They size an `ImageSource` from the data's image size when
 * no anchor is given, or use an empty picture of unknown format. The two clone paths build a new
 * shape from the layout and a `Clone()` of the picture data, copy properties, and optionally clone
 * the geometry children.
 */
using System.IO;
using System.Runtime.CompilerServices;

internal sealed partial class PictureShape : Shape2
{
	private PictureData imageData;

	/// <summary>
	/// Calls `hje()` on both `aigk()` and the outline's owner once the base shape exists.
	/// </summary>
	internal PictureShape(DocumentModel docFile, Anchor imgRun, PictureData fileFormat) : base(docFile, imgRun)
	{
		this.imageData = fileFormat;
		this.aigk().hje();
		this.GetOutline().GetOwner().hje();
	}

	internal PictureShape(DocumentModel docFile, PictureData format) : this(docFile, new ImageSource(format.GetImageSize()), format)
	{
	}

	/// <summary>
	/// Supplies an empty byte array with an unknown format, so the shape starts with no picture
	/// content.
	/// </summary>
	internal PictureShape(DocumentModel docFile, Anchor imgData) : this(docFile, imgData, new PictureData(new byte[0], SautinSoft.Document.Drawing.PictureFormat.Unknown))
	{
	}

	public PictureShape(DocumentModel docFile, Anchor imgData, Stream stream, SautinSoft.Document.Drawing.PictureFormat format) : this(docFile, imgData, PictureData.ParseFromMemory(stream, format))
	{
	}

	public PictureShape(DocumentModel docFile, Anchor imgData, Stream stream) : this(docFile, imgData, PictureData.LoadFromStream(stream))
	{
	}

	public PictureShape(DocumentModel docFile, Anchor imgData, string file) : this(docFile, imgData, PictureData.LoadFromFile(file, false))
	{
	}

	public PictureShape(DocumentModel docFile, Stream stream) : this(docFile, PictureData.LoadFromStream(stream))
	{
	}

	public PictureShape(DocumentModel docFile, Stream stream, SautinSoft.Document.Drawing.PictureFormat format) : this(docFile, PictureData.ParseFromMemory(stream, format))
	{
	}

	public PictureShape(DocumentModel docFile, string file) : this(docFile, PictureData.LoadFromFile(file, false))
	{
	}

	[SpecialName]
	public override ElementKind2 GetKind()
	{
		return ElementKind2.Picture;
	}

	public PictureData GetImageData()
	{
		return this.imageData;
	}

	internal void SetImageData(PictureData value)
	{
		this.imageData = value;
	}

	protected override TreeNode CloneCore(bool cloneChildren)
	{
		// Builds the copy in `squ()`, passing the cloned picture data rather than the same object,
		// and copies the remaining properties with `CopyFrom`.
		PictureShape picture = new PictureShape(this.squ(), this.GetLayout().__n663f3f928fc334fc64570fc8(), this.GetImageData().Clone());
		picture.CopyFrom(this);
		if (cloneChildren)
		{
			// Each geometry child is cloned with its own children and appended in the original
			// order.
			foreach (ChainNode figure in this.GetGeometry().alkf())
			{
				picture.GetGeometry().alkf().Add(figure.ToNode(true));
			}
		}
		return picture;
	}

	public PictureShape CopyShape(bool cloneChildren)
	{
		PictureShape result = (PictureShape)this.CloneCore(cloneChildren);
		return result;
	}

	internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext ownerDoc, bool cloneChildren)
	{
		// Uses the document from `ownerDoc.jyn()` and `CopyFromShifted`, so the copy targets the
		// context's document. Children are cloned through the same context.
		PictureShape picture = new PictureShape(ownerDoc.jyn(), this.GetLayout().__n663f3f928fc334fc64570fc8(), this.GetImageData().Clone());
		picture.CopyFromShifted(this, ownerDoc);
		if (cloneChildren)
		{
			foreach (ChainNode figure in this.GetGeometry().alkf())
			{
				picture.GetGeometry().alkf().Add((ChainNode)figure.__ne5aa651c5b7af1a1f44d3cd4(ownerDoc, true));
			}
		}
		return picture;
	}

}

using System.IO;
using System.Runtime.CompilerServices;

internal sealed class PictureShape : Shape2
{
	private PictureData imageData;

	internal PictureShape(DocumentModel docFile, Anchor imgRun, PictureData fileFormat) : base(docFile, imgRun)
	{
		this.imageData = fileFormat;
		this.aigk().hje();
		this.GetOutline().afbd().hje();
	}

	internal PictureShape(DocumentModel docFile, PictureData format) : this(docFile, new ImageSource(format.GetImageSize()), format)
	{
	}

	internal PictureShape(DocumentModel docFile, Anchor imgData) : this(docFile, imgData, new PictureData(new byte[0], SautinSoft.Document.Drawing.PictureFormat.Unknown))
	{
	}

	public PictureShape(DocumentModel docFile, Anchor imgData, Stream stream, SautinSoft.Document.Drawing.PictureFormat format) : this(docFile, imgData, PictureData.wsg(stream, format))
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

	public PictureShape(DocumentModel docFile, Stream stream, SautinSoft.Document.Drawing.PictureFormat format) : this(docFile, PictureData.wsg(stream, format))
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

	protected override TreeNode CloneShape(bool cloneChildren)
	{
		PictureShape picture = new PictureShape(this.squ(), this.aigh().__n663f3f928fc334fc64570fc8(), this.GetImageData().Clone());
		picture.CopyFrom(this);
		if (cloneChildren)
		{
			foreach (ChainNode figure in this.GetGeometry().alkf())
			{
				picture.GetGeometry().alkf().Add(figure.ToNode(true));
			}
		}
		return picture;
	}

	public PictureShape CopyShape(bool cloneChildren)
	{
		PictureShape result = (PictureShape)this.CloneShape(cloneChildren);
		return result;
	}

	internal override TreeNode CloneTransformed(CloneContext ownerDoc, bool cloneChildren)
	{
		PictureShape picture = new PictureShape(ownerDoc.jyn(), this.aigh().__n663f3f928fc334fc64570fc8(), this.GetImageData().Clone());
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

	internal override void Render(Canvas canvas, PaintArgs args, Size2 size, Matrix2D transform)
	{
		transform = transform.Clone();
		if (!this.aigg())
		{
			Size2 extent;
			if (this.aigf().use().Width == 0d && this.aigf().use().Height == 0d)
			{
				extent = this.aigf().usf();
			}
			else
			{
				extent = this.aigf().use();
			}
			DocumentContext context = (DocumentContext)this.aigh();
			double offsetX = extent.Width == 0d ? 0d : size.Width * context.kuc().afri() / extent.Width;
			double offsetY = extent.Height == 0d ? 0d : size.Height * context.kuc().afrj() / extent.Height;
			transform.Translate(offsetX, offsetY);
			double width = extent.Width == 0d ? 0d : size.Width * context.aibt().Width / extent.Width;
			double height = extent.Height == 0d ? 0d : size.Height * context.aibt().Height / extent.Height;
			size = new Size2(width, height);
		}
		else
		{
			canvas.__nb8ac1c62b3ae7fb265fe1909(this);
		}
		Group group = null;
		if (this.GetGeometry().alkf().Count > 0)
		{
			group = this.GetGeometry().abib(args, ref size);
		}
		Matrix2D outerTransform = transform.Clone();
		this.lta(transform, size, true, true);
		Matrix2D fillTransform = transform.Clone();
		fillTransform.Scale(size.Width, size.Height);
		this.GetFill().__n1760f8063459d8e830fcff7d(canvas, fillTransform, true);
		canvas.__nb8ac1c62b3ae7fb265fe1909(this.GetImageData(), new LayoutRect(0d, 0d, size.Width, size.Height), transform);
		canvas.__nb8ac1c62b3ae7fb265fe1909();
		if (!this.aigk().__n0d6518fb510ff3b012c20d58())
		{
			BrushInfo savedBrush = this.aigk();
			this.aigk().hje();
			this.GetFill().__n1760f8063459d8e830fcff7d(canvas, fillTransform, false);
			this.lta(savedBrush);
		}
		else
		{
			this.GetFill().__n1760f8063459d8e830fcff7d(canvas, fillTransform, false);
		}
		if (group != null)
		{
			if (this.GetGeometry().abic())
			{
				this.lta(outerTransform, size, true, false);
			}
			this.GetGeometry().abib(canvas, args, group, size, outerTransform);
		}
		if (this.aigg())
		{
			canvas.__nb8ac1c62b3ae7fb265fe1909(new LayoutRect(0d, 0d, size.Width, size.Height), transform);
		}
	}
}

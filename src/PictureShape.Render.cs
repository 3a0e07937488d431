/// <summary>
/// Drawing of the picture on a canvas (for the PDF and picture writers).
/// </summary>
internal sealed partial class PictureShape
{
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

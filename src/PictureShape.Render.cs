/// <summary>
/// Drawing of the picture on a canvas (for the PDF and picture writers).
/// </summary>
internal sealed partial class PictureShape
{
	internal override void Render(Canvas canvas, PaintArgs args, Size2 size, Matrix2D transform)
	{
		// The copy keeps the caller's matrix unchanged by the translations and scalings below.
		transform = transform.Clone();
		if (!this.aigg())
		{
			Size2 extent;
			// A zero child size falls back to the layout's size as the reference extent.
			if (this.aigf().GetChildSize().Width == 0d && this.aigf().GetChildSize().Height == 0d)
			{
				extent = this.aigf().GetLayout().GetSize();
			}
			else
			{
				extent = this.aigf().GetChildSize();
			}
			DocumentContext context = (DocumentContext)this.GetLayout();
			// The context's position and size are mapped from the extent into the drawn size: with
			// size 200, extent 1000 and X 250, the offset is 50. A zero extent gives 0 and avoids
			// dividing by zero.
			double offsetX = extent.Width == 0d ? 0d : size.Width * context.kuc().GetX() / extent.Width;
			double offsetY = extent.Height == 0d ? 0d : size.Height * context.kuc().GetY() / extent.Height;
			transform.Translate(offsetX, offsetY);
			double width = extent.Width == 0d ? 0d : size.Width * context.GetSize().Width / extent.Width;
			double height = extent.Height == 0d ? 0d : size.Height * context.GetSize().Height / extent.Height;
			size = new Size2(width, height);
		}
		else
		{
			canvas.Emit(this);
		}
		Group group = null;
		if (this.GetGeometry().alkf().Count > 0)
		{
			// This call may change size through ref.
			group = this.GetGeometry().abib(args, ref size);
		}
		// The transform from before lta is kept for drawing the group.
		Matrix2D outerTransform = transform.Clone();
		this.lta(transform, size, true, true);
		Matrix2D fillTransform = transform.Clone();
		// Scaling by the size lets the fill draw in the unit square.
		fillTransform.Scale(size.Width, size.Height);
		this.GetFill().Render(canvas, fillTransform, true);
		canvas.Emit(this.GetImageData(), new LayoutRect(0d, 0d, size.Width, size.Height), transform);
		canvas.Emit();
		if (!this.aigk().IsNone())
		{
			// The second fill pass runs after hje is applied to aigk; the value taken beforehand
			// is then handed back to lta.
			BrushInfo savedBrush = this.aigk();
			this.aigk().hje();
			this.GetFill().Render(canvas, fillTransform, false);
			this.lta(savedBrush);
		}
		else
		{
			this.GetFill().Render(canvas, fillTransform, false);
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
			canvas.Emit(new LayoutRect(0d, 0d, size.Width, size.Height), transform);
		}
	}
}

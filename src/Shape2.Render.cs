/// <summary>
/// Drawing of the shape on a canvas (for the PDF and picture writers).
/// </summary>
internal partial class Shape2
{
	internal override void Render(Canvas canvas, PaintArgs args, Size2 size, Matrix2D matrix)
	{
		// Drawing changes the matrix, so a copy is used to keep the caller's matrix unchanged.
		matrix = matrix.Clone();
		Size2 baseSize;
		if(!this.aigg())
		{
			// An explicit size of zero by zero falls back to the second size. A zero base
			// dimension gives 0 scale instead of dividing by zero.
			if(this.aigf().GetChildSize().Width == 0 && this.aigf().GetChildSize().Height == 0)
				baseSize = this.aigf().GetLayout().GetSize();
			else
				baseSize = this.aigf().GetChildSize();

			DocumentContext context = (DocumentContext)this.GetLayout();
			Matrix2D transform = matrix;
			double dx = baseSize.Width == 0 ? 0 : size.Width * context.kuc().GetX() / baseSize.Width;
			double dy = baseSize.Height == 0 ? 0 : size.Height * context.kuc().GetY() / baseSize.Height;

			transform.Translate(dx, dy);
			double width = baseSize.Width == 0 ? 0 : size.Width * context.GetSize().Width / baseSize.Width;
			double height = baseSize.Height == 0 ? 0 : size.Height * context.GetSize().Height / baseSize.Height;
			size = new Size2(width, height);
		}
		else
			canvas.Emit(this);

		Group group = null;
		if(this.GetGeometry().alkf().Count > 0)
			group = this.GetGeometry().abib(args, ref size);

		// Children are drawn with the matrix from before the shape's own transform.
		Matrix2D saved = matrix.Clone();
		this.lta(matrix, size, true, true);

		Matrix2D scaled = matrix.Clone();

		// The fill is drawn in unit space scaled up to the final size. A 40x20 size scales it by
		// 40 and 20.
		scaled.Scale(size.Width, size.Height);
		this.GetFill().Render(canvas, scaled, false);

		if(group != null)
		{
			if(this.GetGeometry().abic())
				this.lta(saved, size, true, false);
			this.GetGeometry().abib(canvas, args, group, size, saved);
		}

		if(this.aigg())
			canvas.Emit(new LayoutRect(0, 0, size.Width, size.Height), matrix);
	}
}

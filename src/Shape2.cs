class Shape2 : ShapeBase2, IChildContainer
{
	private ElementBase fill;
	private BorderStyle outline;
	private ContentStream2 geometry;

	public Shape2(DocumentModel document, Anchor anchor) : base(document, anchor)
	{
		this.fill = new SolidFill(this, FillOrigin.Default);
		this.outline = new BorderStyle();
		// A new shape starts with a solid fill and a 1-unit outline in a fixed colour.
		this.outline.GetOwner().hje(Color2.lqu);

		this.outline.Width = 1;
		this.geometry = new ContentStream2(this);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ElementKind2 GetKind()
	{
		return ElementKind2.CustomShape;
	}

	public ElementBase GetFill()
	{
		ElementBase result = this.fill;
		return result;
	}
	internal void SetFill(ElementBase value)
	{
		this.fill = value;
	}


	public BorderStyle GetOutline()
	{
		BorderStyle result = this.outline;
		return result;
	}
	internal void SetOutline(BorderStyle value)
	{
		this.outline = value;
	}


	public ContentStream2 GetGeometry()
	{
		ContentStream2 result = this.geometry;
		return result;
	}

	protected override void CopyFrom(ShapeBase2 source)
	{
		base.CopyFrom(source);

		Shape2 shape = (Shape2)source;

		this.SetOutline(shape.GetOutline().Clone());
		// A solid source fill copies only its colour value. Otherwise the target's segments are
		// rebuilt as clones of the source's segments, so the two shapes share no path lists.
		if(shape.GetFill().aiba())
			this.GetFill().kon(((SolidFill)shape.GetFill()).ize());

		else
		{
			this.GetFill().aibb();
			GeometryCollection sourceSegments = (GeometryCollection)shape.GetFill();
			GeometryCollection targetSegments = (GeometryCollection)this.GetFill();
			foreach(PathSegmentList segments in sourceSegments)
				targetSegments.AddElement(segments.Clone());
			targetSegments.SetLevel(sourceSegments.GetLevel());
		}
		// Named numeric values are merged into the target, overwriting matching keys and keeping
		// any others.
		foreach(System.Collections.Generic.KeyValuePair<string, double> pair in shape.GetFill().aiaz())
		{
			this.GetFill().aiaz()[pair.Key] = pair.Value;
		}
		this.GetGeometry().abib(shape.GetGeometry().abib());
		this.GetGeometry().abib(shape.GetGeometry().aljz());
		this.GetGeometry().abib(shape.GetGeometry().alka());
		this.GetGeometry().abib(shape.GetGeometry().alkb());
		this.GetGeometry().abib(shape.GetGeometry().alkc());
		this.GetGeometry().abib(shape.GetGeometry().alkd());
		this.GetGeometry().abib(shape.GetGeometry().alke());
		this.GetGeometry().abic(shape.GetGeometry().abic());
	}

	protected override void CopyFromShifted(ShapeBase2 source, CloneContext context)
	{
		base.CopyFromShifted(source, context);

		Shape2 shape = (Shape2)source;

		this.SetOutline(shape.GetOutline().Clone());
		if(shape.GetFill().aiba())
			this.GetFill().kon(((SolidFill)shape.GetFill()).ize());
		else
		{
			this.GetFill().aibb();
			GeometryCollection sourceSegments = (GeometryCollection)shape.GetFill();
			GeometryCollection targetSegments = (GeometryCollection)this.GetFill();
			foreach(PathSegmentList segments in sourceSegments)
				targetSegments.AddElement(segments.Clone());
			targetSegments.SetLevel(sourceSegments.GetLevel());
		}
		foreach(System.Collections.Generic.KeyValuePair<string, double> pair in shape.GetFill().aiaz())
		{
			this.GetFill().aiaz()[pair.Key] = pair.Value;
		}
		this.GetGeometry().abib(shape.GetGeometry().abib());
		this.GetGeometry().abib(shape.GetGeometry().aljz());
		this.GetGeometry().abib(shape.GetGeometry().alka());
		this.GetGeometry().abib(shape.GetGeometry().alkb());
		this.GetGeometry().abib(shape.GetGeometry().alkc());
		this.GetGeometry().abib(shape.GetGeometry().alkd());
		this.GetGeometry().abib(shape.GetGeometry().alke());
		this.GetGeometry().abic(shape.GetGeometry().abic());
	}

	protected override TreeNode CloneShape(bool deep)
	{
		//create default instance
		Shape2 clone = new Shape2(this.squ(), this.aigh().__n663f3f928fc334fc64570fc8());
		//clone the source object properties
		clone.CopyFrom(this);
		//clone the member blocks
		bool copyChildren = deep;
		if(copyChildren)
		{
			foreach(ChainNode child in this.GetGeometry().alkf())
				clone.GetGeometry().alkf().Add(child.ToNode(true));
		}
		return clone;
	}
	public Shape2 Clone(bool deep)
	{
		Shape2 clone = (Shape2)this.CloneShape(deep);
		return clone;
	}

	System.Collections.Generic.IEnumerable<NodeCollection> IChildContainer.__n265d8b2c03dc1e3d292f9ce9()
	{
		System.Collections.Generic.IEnumerable<NodeCollection> groups = new NodeCollection[] {this.geometry.alkf()};
		return groups;
	}

	internal override TreeNode CloneTransformed(CloneContext context, bool deep)
	{
		//create default instance
		Shape2 clone = new Shape2(context.jyn(), this.aigh().__n663f3f928fc334fc64570fc8());
		//clone the source object properties
		clone.CopyFromShifted(this, context);
		//clone the member blocks
		bool copyChildren = deep;
		if(copyChildren)
		{
			foreach(ChainNode child in this.GetGeometry().alkf())
				clone.GetGeometry().alkf().Add((ChainNode)child.CloneTransformed(context, true));
		}
		return clone;
	}

	internal override void Render(Canvas canvas, PaintArgs args, Size2 size, Matrix2D matrix)
	{
		// Drawing changes the matrix, so a copy is used to keep the caller's matrix unchanged.
		matrix = matrix.Clone();
		Size2 baseSize;
		if(!this.aigg())
		{
			// An explicit size of zero by zero falls back to the second size. A zero base
			// dimension gives 0 scale instead of dividing by zero.
			if(this.aigf().use().Width == 0 && this.aigf().use().Height == 0)
				baseSize = this.aigf().usf();
			else
				baseSize = this.aigf().use();

			DocumentContext context = (DocumentContext)this.aigh();
			Matrix2D transform = matrix;
			double dx = baseSize.Width == 0 ? 0 : size.Width * context.kuc().afri() / baseSize.Width;
			double dy = baseSize.Height == 0 ? 0 : size.Height * context.kuc().afrj() / baseSize.Height;

			transform.Translate(dx, dy);
			double width = baseSize.Width == 0 ? 0 : size.Width * context.aibt().Width / baseSize.Width;
			double height = baseSize.Height == 0 ? 0 : size.Height * context.aibt().Height / baseSize.Height;
			size = new Size2(width, height);
		}
		else
			canvas.__nb8ac1c62b3ae7fb265fe1909(this);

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
			canvas.__nb8ac1c62b3ae7fb265fe1909(new LayoutRect(0, 0, size.Width, size.Height), matrix);
	}
}

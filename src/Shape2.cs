partial class Shape2 : ShapeBase2, IChildContainer
{
	/// <summary>
	/// CopyFrom treats this as either a SolidFill or a GeometryCollection, depending on aiba().
	/// </summary>
	private ElementBase fill;
	private BorderStyle outline;
	private ContentStream2 geometry;

	/// <summary>
	/// Starts with a solid fill, a black outline of width 1 and a geometry owned by this shape;
	/// CopyFrom may overwrite them afterwards.
	/// </summary>
	public Shape2(DocumentModel document, Anchor anchor) : base(document, anchor)
	{
		this.fill = new SolidFill(this, FillOrigin.Default);
		this.outline = new BorderStyle();
		this.outline.GetOwner().hje(Color2.Black);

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

		// The outline comes from the source's Clone, not the source object itself.
		this.SetOutline(shape.GetOutline().Clone());
		// When aiba() is true the source must be a SolidFill and only its filter is copied;
		// otherwise aibb() runs on this fill, both fills are cast to GeometryCollection, each
		// source segment list is cloned and appended, and the level is copied.
		if(shape.GetFill().aiba())
			this.GetFill().kon(((SolidFill)shape.GetFill()).GetFilter());

		else
		{
			this.GetFill().aibb();
			GeometryCollection sourceSegments = (GeometryCollection)shape.GetFill();
			GeometryCollection targetSegments = (GeometryCollection)this.GetFill();
			foreach(PathSegmentList segments in sourceSegments)
				targetSegments.AddElement(segments.Clone());
			targetSegments.SetLevel(sourceSegments.GetLevel());
		}
		// Entries are written by key, overwriting matching keys and keeping keys only this shape
		// has.
		foreach(System.Collections.Generic.KeyValuePair<string, double> pair in shape.GetFill().aiaz())
		{
			this.GetFill().aiaz()[pair.Key] = pair.Value;
		}
		// The source geometry's values are carried over one getter at a time.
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
		// Same steps as CopyFrom, except the base copy also receives the clone context.
		base.CopyFromShifted(source, context);

		Shape2 shape = (Shape2)source;

		this.SetOutline(shape.GetOutline().Clone());
		if(shape.GetFill().aiba())
			this.GetFill().kon(((SolidFill)shape.GetFill()).GetFilter());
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

	protected override TreeNode CloneCore(bool deep)
	{
		//create default instance
		Shape2 clone = new Shape2(this.squ(), this.GetLayout().__n663f3f928fc334fc64570fc8());
		//clone the source object properties
		clone.CopyFrom(this);
		//clone the member blocks
		bool copyChildren = deep;
		// Only a deep clone copies child nodes, each through ToNode(true); a shallow clone gets
		// the properties but no children.
		if(copyChildren)
		{
			foreach(ChainNode child in this.GetGeometry().alkf())
				clone.GetGeometry().alkf().Add(child.ToNode(true));
		}
		return clone;
	}
	public Shape2 Clone(bool deep)
	{
		Shape2 clone = (Shape2)this.CloneCore(deep);
		return clone;
	}

	System.Collections.Generic.IEnumerable<NodeCollection> IChildContainer.GetChildCollections()
	{
		// The geometry's child collection is the only one exposed.
		System.Collections.Generic.IEnumerable<NodeCollection> groups = new NodeCollection[] {this.geometry.alkf()};
		return groups;
	}

	/// <summary>
	/// Like CloneCore, but the clone belongs to the context's target document and children are
	/// cloned through the same context.
	/// </summary>
	internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
	{
		//create default instance
		Shape2 clone = new Shape2(context.jyn(), this.GetLayout().__n663f3f928fc334fc64570fc8());
		//clone the source object properties
		clone.CopyFromShifted(this, context);
		//clone the member blocks
		bool copyChildren = deep;
		if(copyChildren)
		{
			foreach(ChainNode child in this.GetGeometry().alkf())
				clone.GetGeometry().alkf().Add((ChainNode)child.__ne5aa651c5b7af1a1f44d3cd4(context, true));
		}
		return clone;
	}

}

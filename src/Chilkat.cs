using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class VisualHost : System.Windows.FrameworkElement
{
	private System.Windows.Media.DrawingVisual visual;

	public VisualHost(System.Windows.Media.DrawingVisual A_0)
	{
		visual = A_0;
		// The child must be registered for WPF to render it, and VisualChildrenCount and
		// GetVisualChild must report exactly this one child at index 0.
		AddVisualChild(visual);
	}

	protected override System.Windows.Media.Visual GetVisualChild(int A_0)
	{
		if (A_0 == 0)
		{
			return visual;
		}
		throw new IndexOutOfRangeException();
	}

	protected override int VisualChildrenCount
	{
		get
		{
			return 1;
		}
	}
}
internal sealed class SegmentBuilder
{
	private int size;

	private int certainty;

	private EncryptionContext context;

	public SegmentBuilder()
	{
	}

	public void Initialize(int A_0, int A_1, EncryptionContext A_2)
	{
		size = A_0;
		certainty = A_1;
		context = A_2;
	}

	public ConfigSource Build()
	{
		BigNumber[] array = dox.adsa(size, certainty, context);
		BigNumber first = array[0];
		BigNumber second = array[1];
		BigNumber third = dox.adsa(first, second, context);
		return new ConfigSource(first, third, second, BigNumber.Two, null);
	}
}

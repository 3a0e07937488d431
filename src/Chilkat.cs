/*
 * Wraps one DrawingVisual in a WPF element, exposing it as the sole visual child so it renders
 * inside the element tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class VisualHost : System.Windows.FrameworkElement
{
	private System.Windows.Media.DrawingVisual visual;

	public VisualHost(System.Windows.Media.DrawingVisual A_0)
	{
		visual = A_0;
		// Links the visual as a child, which must match the count of 1 and index 0 reported below.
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

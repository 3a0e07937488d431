/*
 * Tracks nested formatting state as a stack of frames. Each frame holds a character format, a
 * depth state, an element state, a table row and a shader binding. Apply sends each option, by its
 * category, to the matching object of the top frame or to the document. PushFrame and BindShader
 * copy state from the current top into a new frame; PopFrame undoes either one but never removes
 * the bottom frame. The stack starts empty and every accessor returns null until then, so a frame
 * must be pushed before Apply is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class CommandSink
{
	private Document2 document;

	/// <summary>
	/// Non-generic stack of StateFrame; the top frame is the current state.
	/// </summary>
	private Stack frames;

	/// <summary>
	/// Chooses where qyv options go: false sends them to the depth state, true to the element
	/// state. qyr and qyx options clear it, and qys and qyy options set it.
	/// </summary>
	private bool useElementState;

	public CommandSink(Document2 A_0)
	{
		document = A_0;
		useElementState = false;
		frames = new Stack();
	}

	private StateFrame CurrentFrame()
	{
		return (!(frames.Count != 0)) ? null : ((StateFrame)frames.Peek());
	}

	public CharacterFormat CurrentColor()
	{
		return (CurrentFrame() != null) ? CurrentFrame().Color : null;
	}

	public DepthState CurrentDepth()
	{
		return (CurrentFrame() != null) ? CurrentFrame().Depth : null;
	}

	public ElementState CurrentBlend()
	{
		return (CurrentFrame() != null) ? CurrentFrame().Blend : null;
	}

	public TableRow CurrentRaster()
	{
		return (CurrentFrame() != null) ? CurrentFrame().Raster : null;
	}

	public ShaderBinding CurrentShader()
	{
		return (CurrentFrame() != null) ? CurrentFrame().Shader : null;
	}

	public Document2 Renderer()
	{
		return document;
	}

	public void PushFrame()
	{
		StateFrame frame = new StateFrame();
		// Copies the current values into the frame's fresh objects, so changes made inside the
		// frame don't reach the outer one. The shader binding is shared by reference instead.
		frame.Color.CopyFrom(CurrentColor());
		frame.Depth.rqp(CurrentDepth());
		frame.Blend.CopyFrom(CurrentBlend());
		frame.Raster.CopyFrom(CurrentRaster());
		frame.Shader = CurrentShader();
		frames.Push(frame);
	}

	public void PopFrame()
	{
		// The bottom frame stays, so an extra pop leaves the accessors returning non-null values.
		if (frames.Count > 1)
		{
			frames.Pop();
		}
	}

	public void BindShader(ConfigOption A_0)
	{
		StateFrame frame = new StateFrame();
		// Only the character format and the depth state carry over. The element state and the
		// table row start fresh, and the shader is the new binding.
		frame.Color.CopyFrom(CurrentColor());
		frame.Depth.rqp(CurrentDepth());
		frames.Push(frame);
		CurrentFrame().Shader = new ShaderBinding(A_0);
	}

	private void ApplyDocumentOption(ConfigOption A_0, int A_1)
	{
		// Only qan and qao set document values; any other option is ignored.
		if (A_0 == ConfigOption.qan)
		{
			document.ucg = A_1;
		}
		else if (A_0 == ConfigOption.qao)
		{
			document.uch = A_1;
		}
	}

	public void Apply(ConfigOption A_0, int A_1)
	{
		switch (A_0.GetCategory())
		{
		case DataType.qyq:
			CurrentColor().ApplyToken(this, A_0, A_1);
			break;
		case DataType.qyv:
			// Example: after a qys option, every qyv option goes to CurrentBlend until a qyr or
			// qyx option arrives.
			if (useElementState)
			{
				CurrentBlend().ApplyCommand(this, A_0, A_1);
			}
			else
			{
				CurrentDepth().rqp(this, A_0, A_1);
			}
			break;
		case DataType.qyk:
			CurrentDepth().ajgv().ype(this, A_0, A_1);
			break;
		case DataType.qyr:
		case DataType.qyx:
			useElementState = false;
			CurrentDepth().rqp(this, A_0, A_1);
			break;
		case DataType.qys:
		case DataType.qyy:
			useElementState = true;
			CurrentBlend().ApplyCommand(this, A_0, A_1);
			break;
		case DataType.qyn:
		case DataType.qyo:
			CurrentRaster().ApplyProperty(this, A_0, A_1);
			break;
		case DataType.qyp:
			document.uct(this, A_0, A_1);
			break;
		case DataType.qzh:
			ApplyDocumentOption(A_0, A_1);
			break;
		// These categories are ignored, as is any category that has no case here.
		case DataType.qyt:
		case DataType.qyu:
		case DataType.qyw:
		case DataType.qyz:
		case DataType.qza:
		case DataType.qzb:
		case DataType.qzc:
		case DataType.qzd:
		case DataType.qze:
		case DataType.qzf:
			break;
		}
	}

	// The accessors under the names the model's classes call them by.
	public CharacterFormat akve()
	{
		return CurrentColor();
	}

	public DepthState akvf()
	{
		return CurrentDepth();
	}

	public ElementState akvg()
	{
		return CurrentBlend();
	}

	public TableRow akvh()
	{
		return CurrentRaster();
	}

	public TableRow CurrentRow()
	{
		return CurrentRaster();
	}

	/// <summary>
	/// The character format, which a nested block resets before it writes its content.
	/// </summary>
	public CharacterFormat GetState()
	{
		return CurrentColor();
	}

	public Document2 akvj()
	{
		return document;
	}

	public Document2 Document()
	{
		return document;
	}

	public Document2 GetDocument()
	{
		return document;
	}

	/// <summary>
	/// The page margins sections start from: the document's.
	/// </summary>
	public TableRow Defaults()
	{
		return document.Defaults();
	}

	/// <summary>
	/// Opens a frame for a destination group; zdi closes it.
	/// </summary>
	public void zdh(ConfigOption A_0)
	{
		BindShader(A_0);
	}

	public void zdi()
	{
		PopFrame();
	}

	/// <summary>
	/// Opens a frame for content written inside another object (a text box, a group's children);
	/// EndNested closes it, so the outer state is unchanged afterwards.
	/// </summary>
	public void BeginNested()
	{
		PushFrame();
	}

	public void EndNested()
	{
		PopFrame();
	}

	/// <summary>
	/// Each frame owns separate state objects, created in its constructor.
	/// </summary>
	private sealed class StateFrame
	{
		internal CharacterFormat Color;

		internal DepthState Depth;

		internal ElementState Blend;

		internal TableRow Raster;

		internal ShaderBinding Shader;

		internal StateFrame()
		{
			Color = new CharacterFormat();
			Depth = new DepthState();
			Blend = new ElementState();
			Raster = new TableRow();
			Shader = null;
		}
	}
}

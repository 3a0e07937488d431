using System;
using System.Text;

/// <summary>
/// Upsamples each component by its own step so every output component has a step of one; only steps
/// of one and two per direction are accepted.
/// </summary>
internal sealed class ReducedMatrix : MatrixBase {
	/// <summary> Minimum horizontal step over all components
	/// </summary>
	private int minStepX;
	
	/// <summary> Minimum vertical step over all components
	/// </summary>
	private int minStepY;
	
	/// <summary> Maximum horizontal step over all components
	/// </summary>
	private int maxStepX;
	
	/// <summary> Maximum vertical step over all components
	/// </summary>
	private int maxStepY;
	
	internal int PaddingX = 0;
	internal int PaddingY = 0;
	
	/// <summary> Instantiates a new sampler for the given source.
	/// 
	/// </summary>
	/// <param name="src">The source of data for this.
	/// </param>
	protected internal ReducedMatrix(IExtendedMetricSet src, Jp2Header decSpec):base(src, decSpec)
	{
		int i;
		int hsteps;
		int vsteps;
		int minsx;
		int minsy;
		// ShiftLeft and SetWidth are read as the horizontal and vertical step of a component, as
		// the minimum and maximum tracking below uses them.
		minsx = src.ShiftLeft(0);
		minsy = src.SetWidth(0);
		hsteps = minsx;
		vsteps = minsy;
		// Determine the union over all components
		for (i = 1; i < componentCount; i++)
		{
			minsx = Math.Min(minsx, src.ShiftLeft(i));
			minsy = Math.Min(minsy, src.SetWidth(i));
			hsteps = Math.Max(hsteps, src.ShiftLeft(i));
			vsteps = Math.Max(vsteps, src.SetWidth(i));
		}
		
		// Only steps of one or two are supported
		if ((hsteps != 1 && hsteps != 2) || (vsteps != 1 && vsteps != 2))
		{
			throw new MatrixException(StringTable.GetString2(1267861024));
		}
		
		minStepX = minsx;
		minStepY = minsy;
		maxStepX = hsteps;
		maxStepY = vsteps;
	}
	
	/// <summary> Creates a new sampler for the given source.
	/// </summary>
	public static IExtendedMetricSet Create(IExtendedMetricSet src, Jp2Header decSpec)
	{
		IExtendedMetricSet sampler = new ReducedMatrix(src, decSpec);
		return sampler;
	}
	
	/// <summary> Gets a block from the source and returns it with the samples
	/// expanded by the component's steps.
	/// </summary>
	public override IMatrixOperand ScanValue(IMatrixOperand blk, int c)
	{
		int i, k;
		int[] intData;
		float[] floatData;

		// A component already at step one is passed through without copying, so the source's own
		// block is returned.
		if (source.ShiftLeft(c) == 1 && source.SetWidth(c) == 1)
		{
			blk = source.ScanValue(blk, c);
		}
		else
		{
			int hsteps = source.ShiftLeft(c);
			int vsteps = source.SetWidth(c);

			if ((hsteps != 2 && hsteps != 1) || (vsteps != 2 && vsteps != 1))
			{
				throw new System.ArgumentException(StringTable.GetString2(1267861024));
			}
			
			int x0rsc, srcstart;
			int src_pos, dst_pos, maxdst;
			
			// Get desired region in source image component
			int blk_ulx = blk.ykn;
			int blk_uly = blk.yko;
			int bx = blk_ulx + blk.ykp - 1;
			int by = blk_uly + blk.ykq - 1;
			
			// Calculate region inside source image that
			// covers desired region to be generated in 'this'
			int rsa_ulx = blk_ulx / hsteps;
			int rsa_uly = blk_uly / vsteps;
			int rsa_lrx = bx / hsteps;
			int rsa_lry = by / vsteps;

			// The source region is inclusive at both ends, so width and height add one back after
			// subtracting corners.
			int rsa_w = (rsa_lrx - rsa_ulx) + 1;
			int rsa_h = (rsa_lry - rsa_uly) + 1;

			SubMatrixView header_src = null;
			SubMatrixViewFloat header_src2 = null;

			int srcstype = blk.Kind;


			if (srcstype == 3)
			{
				header_src = new SubMatrixView(rsa_ulx, rsa_uly, rsa_w, rsa_h);
				header_src = (SubMatrixView)source.ScanValue(header_src, c);

				// Keep a reference to the integer data
				IntBuffers[c] = header_src.Values();

				// Get data array from 'blk'
				intData = (int[]) blk.Payload;
				// The block's array is reused only when its length matches W times H exactly;
				// otherwise a new one is allocated and attached to the block.
				if (intData == null || intData.Length != (blk.ykq * blk.ykp))
				{
					intData = new int[blk.ykp * blk.ykq];
					blk.Payload = intData;
				}

				// The outer loop walks the rows and advances the destination by the block's stride,
				// while the inner pass fills the W consecutive samples of a row.
				for (i = blk_uly; i <= by; i++)
				{
					// Position in original source component
					k = i / vsteps;
					// Position in source data
					src_pos = header_src.ykr + (k - rsa_uly) * header_src.yks;

					// Starting position in 'this'
					x0rsc = blk.ykr + (i - blk_uly) * blk.yks;
					// Maximum position in 'this'
					maxdst = x0rsc + blk.ykp;

					// Starting position in source data
					srcstart = src_pos;
					// Starting position in 'this'
					dst_pos = x0rsc;
				
					// Deal with odd first sample
					if ((blk_ulx & 0x1) == 1)
					{
						// An odd start coordinate means the first output sample is the second copy
						// of its source sample (at a step of one its only copy), so it is written
						// once and the source advances.
						intData[dst_pos++] = IntBuffers[c][srcstart++];
					}
					// Deal with odd last sample
					if ((bx & 0x01) == 0)
					{
						// An even last coordinate means the final source sample appears only once;
						// the loop stops one short and the single copy is written after it.
						maxdst--;
					}
				
					// Loop on data
					while (dst_pos < maxdst)
					{
						// At a horizontal step of two each source sample is written twice in a row
						// and only the second write advances the source, which doubles the samples
						// along this run; at a step of one each is written once.
						if (hsteps == 2)
						{
							intData[dst_pos++] = IntBuffers[c][srcstart];
						}
						intData[dst_pos++] = IntBuffers[c][srcstart++];
					}
				
					// Deal with odd last sample
					if ((bx & 0x01) == 0)
					{
						intData[dst_pos++] = IntBuffers[c][srcstart];
					}
				}
				// The progressive flag is taken from the source view so callers see whether the
				// source data is still incomplete.
				blk.ykt = header_src.ykt;
			}
			else if (srcstype == 4)
			{
				// Same expansion as the integer branch, applied to float samples.
				header_src2 = new SubMatrixViewFloat(rsa_ulx, rsa_uly, rsa_w, rsa_h);
				header_src2 = (SubMatrixViewFloat) source.ScanValue(header_src2, c);

				// Keep a reference to the float data
				FloatBuffers[c] = header_src2.Values();

				// Get data array from 'blk'
				floatData = (float[]) blk.Payload;
				if (floatData == null || floatData.Length != (blk.ykq * blk.ykp))
				{
					floatData = new float[blk.ykp * blk.ykq];
					blk.Payload = floatData;
				}
			
				for (i = blk_uly; i <= by; i++)
				{
					k = i / vsteps;
					src_pos = header_src2.ykr + (k - rsa_uly) * header_src2.yks;
				
					x0rsc = blk.ykr + (i - blk_uly) * blk.yks;
					maxdst = x0rsc + blk.ykp;
				
					srcstart = src_pos;
					dst_pos = x0rsc;
				
					// Deal with odd first sample
					if ((blk_ulx & 0x01) == 1)
					{
						floatData[dst_pos++] = FloatBuffers[c][srcstart++];
					}
					// Deal with odd last sample
					if ((bx & 0x01) == 0)
					{
						maxdst--;
					}
				
					// Loop on data
					while (dst_pos < maxdst)
					{
						if (hsteps == 2)
						{
							floatData[dst_pos++] = FloatBuffers[c][srcstart];
						}
						floatData[dst_pos++] = FloatBuffers[c][srcstart++];
					}
				
					// Deal with odd last sample
					if ((bx & 0x01) == 0)
					{
						floatData[dst_pos++] = FloatBuffers[c][srcstart];
					}
				}
				blk.ykt = header_src2.ykt;
			}
			else
			{
				// Only data type codes 3 and 4 are handled; any other type of the requested block
				// throws.
				throw new System.ArgumentException(StringTable.GetString2(1267861229));
			}
		}
		return blk;
	}

	/// <summary>Returns a string describing this sampler.
	/// 
	/// </summary>
	/// <returns> The String of parameters that respresent this.
	/// </returns>
	public override System.String ToString()
	{
		System.Text.StringBuilder strb = new System.Text.StringBuilder(StringTable.GetString2(1267861495) + componentCount.ToString());
		System.Text.StringBuilder strbtmp = new System.Text.StringBuilder(StringTable.GetString2(1267864029));
		int i;
		
		for (i = 0; i < componentCount; i++)
		{
			strbtmp.Append(MatrixBase.Separator);
			strbtmp.Append(StringTable.GetString2(1267861468));
			strbtmp.Append(i);
			strbtmp.Append(StringTable.GetString2(1267861448));
			strbtmp.Append(source.ShiftLeft(i));
			strbtmp.Append(StringTable.GetString2(1267861439));
			strbtmp.Append(source.SetWidth(i));
		}
		
		strb.Append(Jp2Header.Indent(StringTable.GetString2(1267864029), strbtmp));
		System.String str = strb.Append(']').ToString();
		
		return str;
	}
	
	/// <summary>Returns the transformed block for the given component.
	/// </summary>
	public override IMatrixOperand ScanValueAlt(IMatrixOperand blk, int c)
	{
		IMatrixOperand block = ScanValue(blk, c);
		return block;
	}
	
	/// <summary>Returns the scaled width for a specific component.
	/// 
	/// </summary>
	/// <param name="c">The component index.
	/// </param>
	public override int SetDepth(int c)
	{
		int cbulx = source.SetDepth(c) * source.SetWidth(c);
		return cbulx;
	}
	
	/// <summary> Returns the scaled height for a specific component.
	/// 
	/// </summary>
	/// <param name="c">The component index.
	/// </param>
	public override int SetHeight(int c)
	{
		int cbuly = source.SetHeight(c) * source.ShiftLeft(c);
		return cbuly;
	}
	
	/// <summary> Returns the horizontal step for a specific component.
	/// 
	/// </summary>
	/// <param name="c">The component index.
	/// </param>
	public override int ShiftLeft(int c)
	{
		// After expansion every component is at full resolution, so the step reported to consumers
		// is always one.
		return 1; // Always one pixel for every transformed sample
	}
	
	/// <summary> Returns the vertical step for a specific component.
	/// 
	/// </summary>
	/// <param name="c">The component index.
	/// </param>
	public override int SetWidth(int c)
	{
		return 1; // Always one pixel for every transformed sample
	}
	
	/// <summary> Returns the vertical step for the given level and component.
	/// 
	/// </summary>
	/// <param name="t">The level.
	/// </param>
	/// <param name="c">The component index.
	/// </param>
	public override int SetSize(int t, int c)
	{
		// Level dimensions are scaled up by the component step, mirroring the expansion done on
		// the sample data.
		int yres = source.SetSize(t, c) * source.SetWidth(c);
		return yres;
	}
	
	/// <summary> Returns the horizontal step for the given level and component.
	/// 
	/// </summary>
	/// <param name="t">The level.
	/// </param>
	/// <param name="c">The component index.
	/// </param>
	public override int ShiftLeft(int t, int c)
	{
		int xres = source.ShiftLeft(t, c) * source.ShiftLeft(c);
		return xres;
	}
}

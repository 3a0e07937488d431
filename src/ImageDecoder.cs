/*
 * Turns the raw samples of an image, described by a Host dictionary, into a System.Drawing.Image.
 * The constructor reads size, depth, color space, decode ranges, matte and interpolation from the
 * host, converts the raw bytes through PageSource.uvl and zero-pads them to a full image. Render
 * then picks one path: a soft mask gives per-pixel alpha from a second decoder, a mask gives
 * color-key or stencil transparency, and an image mask paints the target's fill color. Otherwise
 * indexed data goes out with its palette, suitable data goes out unchanged, and everything else is
 * converted pixel by pixel. Every path ends in CreateBitmap.
 */
using System;

internal sealed class ImageDecoder
{
	private Host host;

	private int width;

	private int height;

	private int bitsPerComponent;

	private int componentCount;

	/// <summary>
	/// Highest raw sample value GetComponentValue can return. It is the input range handed to
	/// MappingBase.fcs and the divisor used when scaling soft-mask samples to alpha.
	/// </summary>
	private int maxComponentValue;

	/// <summary>
	/// Row stride in bytes, with each row starting on a byte boundary: a 10-pixel row with 1 bit
	/// and 1 component takes (10 + 7) / 8 = 2 bytes.
	/// </summary>
	private int bytesPerRow;

	private ColorSpace2 colorSpace;

	private byte[] data;

	/// <summary>
	/// Per-component [min, max] pairs, indexed as decode[component, 0] and decode[component, 1].
	/// </summary>
	private float[,] decode;

	/// <summary>
	/// True unless the host supplies its own decode array. On masks, Render treats any explicit
	/// pair other than [0, 1] as an inversion.
	/// </summary>
	private bool defaultDecode;

	private bool isImageMask;

	private float[] matte;

	private bool interpolate;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool isJpeg;

	protected internal ImageDecoder(Host source, byte[] rawData)
	{
		defaultDecode = true;
		isImageMask = false;
		matte = null;
		interpolate = false;
		isJpeg = false;
		host = source;
		width = source.GetNumber(ColorTables.gjq).IntValue();
		height = source.GetNumber(ColorTables.fuo).IntValue();
		int i;
		int j;
		ArrayObject decodeArray;
		ArrayObject matteArray;
		BooleanObject interpolateFlag = source.aihu(ColorTables.fvx);
		BooleanObject imageMaskFlag;
		int requiredLength;
		if (interpolateFlag != null)
		{
			interpolate = interpolateFlag.jbx();
		}
		imageMaskFlag = source.aihu(ColorTables.fvn);
		if (imageMaskFlag != null && imageMaskFlag.jbx())
		{
			// An image mask has one 1-bit component and no color space, so colorSpace stays null.
			bitsPerComponent = (componentCount = 1);
			isImageMask = true;
		}
		else
		{
			bitsPerComponent = source.GetNumber(ColorTables.fly).IntValue();
			colorSpace = ColorSpace2.zuf(source.aihm(ColorTables.fnu));
			componentCount = colorSpace.zuf();
		}
		// An explicit decode array is read as componentCount consecutive pairs.
		decodeArray = source.GetArray(ColorTables.fph);
		if (decodeArray != null)
		{
			defaultDecode = false;
			decode = new float[componentCount, 2];
			for (i = 0; i < componentCount; i++)
			{
				decode[i, 0] = decodeArray.GetNumber(i * 2).FloatValue();
				decode[i, 1] = decodeArray.GetNumber(i * 2 + 1).FloatValue();
			}
		}
		else if (colorSpace != null)
		{
			decode = colorSpace.akxy();
		}
		else if (isImageMask)
		{
			decode = new float[1, 2]
			{
				{
					0f,
					1f
				}
			};
		}
		// Indexed spaces take the limit from aifq(). Other spaces use 2^bits - 1 with bits capped
		// at 8, so 8 and 16 bits both give 255, which matches the single byte GetComponentValue
		// reads for 16-bit samples.
		if (colorSpace is IndexedColorSpace)
		{
			maxComponentValue = (colorSpace as IndexedColorSpace).aifq();
		}
		else
		{
			maxComponentValue = (1 << Math.Min(bitsPerComponent, 8)) - 1;
		}
		// checked makes an oversized width throw OverflowException instead of wrapping.
		bytesPerRow = checked((width * bitsPerComponent * componentCount + 7) / 8);
		matteArray = source.GetArray(ColorTables.fxm);
		if (matteArray != null)
		{
			matte = new float[matteArray.Count()];
			for (j = 0; j < matte.Length; j++)
			{
				matte[j] = matteArray.GetNumber(j).FloatValue();
			}
		}
		data = PageSource.uvl(rawData, source);
		// The check looks at rawData, not at the converted data. 0xFF 0xD8 is the JPEG
		// start-of-image marker.
		if (rawData != null && rawData.Length > 2 && rawData[0] == byte.MaxValue && rawData[1] == 216)
		{
			SetIsJpeg(true);
		}
		// Short data is zero-padded to height * bytesPerRow so that sample reads inside the image
		// bounds stay in range.
		requiredLength = checked(bytesPerRow * height);
		if (data.Length < requiredLength)
		{
			Array.Resize(ref data, requiredLength);
		}
	}

	public ImageDecoder(ContentStream stream)
		: this(stream, PageSource.uvm(stream))
	{
	}

	public int Width
	{
		get
		{
			int result = width;
			return result;
		}
	}

	public int Height
	{
		get
		{
			int result = height;
			return result;
		}
	}

	public int GetComponentCount()
	{
		int result = componentCount;
		return result;
	}

	public float[] GetMatteRange()
	{
		float[] result = matte;
		return result;
	}

	public bool IsJpeg()
	{
		return isJpeg;
	}

	public void SetIsJpeg(bool value)
	{
		isJpeg = value;
	}

	/// <summary>
	/// Writes the header, the optional profile and palette, then the pixel rows through BitWriter
	/// into a memory stream, and loads the result with Image.FromStream.
	/// </summary>
	private System.Drawing.Image CreateBitmap(int imageWidth, int imageHeight, int bitsPerSample, int samplesPerPixel, int colorType, byte[] profile, byte[] palette, byte[] pixels)
	{
		System.IO.MemoryStream stream = new System.IO.MemoryStream();
		BitWriter writer = new BitWriter(stream);
		writer.gue(imageWidth, imageHeight, bitsPerSample, colorType);
		if (profile != null && profile.Length != 0)
		{
			writer.guf(profile);
		}
		if (palette != null && palette.Length != 0)
		{
			writer.gue(palette);
		}
		// The bit count is rounded up to a multiple of 8 before dividing: 3 pixels of 1-bit,
		// 1-sample data give (3 + 7) & -8 = 8 bits, which is 1 byte.
		int rowLength = checked((imageWidth * bitsPerSample * samplesPerPixel + 7 & -8) / 8);
		writer.gue(pixels, rowLength);
		writer.gue();
		System.Drawing.Image image = System.Drawing.Image.FromStream(stream);
		return image;
	}

	/// <summary>
	/// Returns the raw sample of one component. x and y are clamped to the last column and row, so
	/// scaled coordinates that reach the edge still land on valid data.
	/// </summary>
	private byte GetComponentValue(int component, int x, int y)
	{
		x = Math.Min(x, width - 1);
		y = Math.Min(y, height - 1);
		x *= componentCount;
		y *= bytesPerRow;
		int bitOffset;
		byte value = 0;
		int bits;
		switch (bits = bitsPerComponent)
		{
		case 8:
			value = data[y + x + component];
			break;
		// For 16-bit samples only the first byte of each two-byte sample is returned.
		case 16:
			value = data[y + (x + component) * 2];
			break;
		// Sub-byte samples are packed from the most significant bit. With 2 bits, x = 1 and one
		// component, bitOffset is 2, so byte 0 is shifted right by 4 and masked with 3.
		case 2:
			bitOffset = (x + component) * 2;
			value = (byte)((data[y + bitOffset / 8] >> 6 - bitOffset % 8) & 3);
			break;
		case 1:
			bitOffset = x + component;
			value = (byte)((data[y + bitOffset / 8] >> 7 - bitOffset % 8) & 1);
			break;
		case 4:
			bitOffset = (x + component) * 4;
			value = (byte)((data[y + bitOffset / 8] >> 4 - bitOffset % 8) & 0xF);
			break;
		// Depth 3, and any depth not listed, leaves the value at 0.
		case 3:
			break;
		}
		byte result = value;
		return result;
	}

	/// <summary>
	/// Each component's raw sample goes to MappingBase.fcs with the input range
	/// 0..maxComponentValue and that component's decode pair, and the color space turns the results
	/// into a Color. colorSpace must be non-null here.
	/// </summary>
	private System.Drawing.Color GetPixelColor(int x, int y)
	{
		float[] components = new float[componentCount];
		for (int i = 0; i < componentCount; i++)
		{
			components[i] = MappingBase.fcs(GetComponentValue(i, x, y), 0f, maxComponentValue, decode[i, 0], decode[i, 1]);
		}
		System.Drawing.Color color = colorSpace.__n74b89686aa75220d497e28b3(components);
		return color;
	}

	/// <summary>
	/// Reverses a matte blend: each value becomes matte + (value - matte) / (alpha / 255). A zero
	/// alpha is raised to 1, so the division never uses zero.
	/// </summary>
	private System.Drawing.Color GetMattedColor(int x, int y, float[] matteColor, byte alpha)
	{
		float[] components = new float[componentCount];
		if (alpha == 0)
		{
			alpha = 1;
		}
		System.Drawing.Color result;
		// Indexed images are blended in 0..255 RGB after the palette lookup and then clamped. For
		// example, matte red 0, palette red 64 and alpha 128 give 64 / (128 / 255) = 127.5,
		// truncated to 127. Other spaces blend in component space before conversion and are not
		// clamped.
		if (colorSpace is IndexedColorSpace)
		{
			components[0] = MappingBase.fcs(GetComponentValue(0, x, y), 0f, maxComponentValue, decode[0, 0], decode[0, 1]);
			System.Drawing.Color baseColor = colorSpace.__n74b89686aa75220d497e28b3(components);
			int matteRed = (int)(matteColor[0] * 255f);
			int matteGreen = (int)(matteColor[1] * 255f);
			int matteBlue = (int)(matteColor[2] * 255f);
			int red = Math.Max(0, Math.Min(255, matteRed + (int)((baseColor.R - matteRed) / (alpha / 255f))));
			int green = Math.Max(0, Math.Min(255, matteGreen + (int)((baseColor.G - matteGreen) / (alpha / 255f))));
			int blue = Math.Max(0, Math.Min(255, matteBlue + (int)((baseColor.B - matteBlue) / (alpha / 255f))));
			result = System.Drawing.Color.FromArgb(red, green, blue);
		}
		else
		{
			float alphaFactor = alpha / 255f;
			for (int i = 0; i < componentCount; i++)
			{
				components[i] = MappingBase.fcs(GetComponentValue(i, x, y), 0f, maxComponentValue, decode[i, 0], decode[i, 1]);
				components[i] = matteColor[i] + (components[i] - matteColor[i]) / alphaFactor;
			}
			result = colorSpace.__n74b89686aa75220d497e28b3(components);
		}
		return result;
	}

	/// <summary>
	/// Returns null when there is no sample data. The branches are tried in this order: soft mask,
	/// mask, image mask, indexed palette output, unchanged raw output, then per-pixel conversion.
	/// </summary>
	public System.Drawing.Image Render(ExportTarget target)
	{
		if (data == null)
		{
			return null;
		}
		ColorImage softMask = host.aihm(ColorTables.gey);
		ColorImage mask = host.aihm(ColorTables.fxr);
		System.Drawing.Image image;
		if (softMask != null)
		{
			// The soft mask is decoded as its own image. The output takes the larger width and the
			// larger height of the two, and mask or image coordinates pass through MappingBase.fcs
			// whenever their size differs from the output.
			ImageDecoder maskDecoder = new ImageDecoder(PageSource.ResolveStream(softMask));
			int outWidth = Math.Max(width, maskDecoder.Width);
			int outHeight = Math.Max(height, maskDecoder.Height);
			byte[] pixels = new byte[checked(outHeight * outWidth * 4)];
			// Any explicit decode pair other than [0, 1] inverts the alpha.
			bool maskDecodeDefault = true;
			if (!maskDecoder.defaultDecode)
			{
				maskDecodeDefault = maskDecoder.decode[0, 0] == 0f && maskDecoder.decode[0, 1] == 1f;
			}
			for (int y = 0; y < outHeight; y++)
			{
				for (int x = 0; x < outWidth; x++)
				{
					byte maskValue;
					if (outWidth == maskDecoder.Width && outHeight == maskDecoder.Height)
					{
						maskValue = maskDecoder.GetComponentValue(0, x, y);
					}
					else
					{
						int maskX = (int)MappingBase.fcs(x, 0f, outWidth, 0f, maskDecoder.Width);
						int maskY = (int)MappingBase.fcs(y, 0f, outHeight, 0f, maskDecoder.Height);
						maskValue = maskDecoder.GetComponentValue(0, maskX, maskY);
					}
					byte alpha;
					// Mask samples below 8 bits are stretched to 0..255, so a 4-bit value of 8
					// becomes 8 * 255 / 15 = 136. 8-bit and 16-bit samples are used as read.
					if (maskDecoder.bitsPerComponent < 8)
					{
						byte scaled = (byte)(maskValue * 255 / maskDecoder.maxComponentValue);
						alpha = scaled;
					}
					else
					{
						alpha = maskValue;
					}
					if (!maskDecodeDefault)
					{
						alpha = (byte)(255 - alpha);
					}
					int sourceX;
					int sourceY;
					if (outWidth == width && outHeight == height)
					{
						sourceX = x;
						sourceY = y;
					}
					else
					{
						sourceX = (int)MappingBase.fcs(x, 0f, outWidth, 0f, width);
						sourceY = (int)MappingBase.fcs(y, 0f, outHeight, 0f, height);
					}
					// The matte values come from the soft mask, not from this image.
					System.Drawing.Color color = ((maskDecoder.GetMatteRange() == null) ? GetPixelColor(sourceX, sourceY) : GetMattedColor(sourceX, sourceY, maskDecoder.GetMatteRange(), alpha));
					// Output is row-major RGBA, four bytes per pixel, handed to CreateBitmap as 8
					// bits and 4 samples.
					int offset = (y * outWidth + x) * 4;
					pixels[offset] = color.R;
					pixels[offset + 1] = color.G;
					pixels[offset + 2] = color.B;
					pixels[offset + 3] = alpha;
				}
			}
			image = CreateBitmap(outWidth, outHeight, 8, 4, 6, null, null, pixels);
		}
		else
		{
			if (mask != null)
			{
				byte[] pixels;
				// When abem() is true, the mask is an array of per-component [min, max] key
				// ranges.
				if (mask.abem())
				{
					ArrayObject keyArray = (ArrayObject)mask;
					int[,] ranges = new int[colorSpace.zuf(), 2];
					for (int c = 0; c < colorSpace.zuf(); c++)
					{
						// For 16-bit images the key bounds are shifted right by 8 to match the
						// single byte GetComponentValue returns, so 0x1234 becomes 0x12.
						ranges[c, 0] = keyArray.GetNumber(c * 2).IntValue() >> (bitsPerComponent == 16 ? 8 : 0);
						ranges[c, 1] = keyArray.GetNumber(c * 2 + 1).IntValue() >> (bitsPerComponent == 16 ? 8 : 0);
					}
					pixels = new byte[checked(height * width * 4)];
					for (int y = 0; y < height; y++)
					{
						for (int x = 0; x < width; x++)
						{
							int offset = (y * width + x) * 4;
							bool inRange = true;
							for (int c = 0; c < componentCount; c++)
							{
								byte value = GetComponentValue(c, x, y);
								inRange = value >= ranges[c, 0] && value <= ranges[c, 1];
								if (!inRange)
								{
									break;
								}
							}
							// A pixel whose every component lies within its range becomes fully
							// transparent, and its color bytes stay 0. If any component falls
							// outside its range, the pixel stays opaque.
							if (inRange)
							{
								pixels[offset + 3] = 0;
								continue;
							}
							System.Drawing.Color color = GetPixelColor(x, y);
							pixels[offset] = color.R;
							pixels[offset + 1] = color.G;
							pixels[offset + 2] = color.B;
							pixels[offset + 3] = byte.MaxValue;
						}
					}
				}
				else
				{
					// Otherwise the mask is a separate stencil image, resampled to this image's
					// size. A nonzero mask sample gives alpha 0, a zero sample gives alpha 255,
					// and a non-default decode swaps the two.
					ImageDecoder maskDecoder = new ImageDecoder(PageSource.ResolveStream(mask));
					bool maskDecodeDefault = true;
					if (!maskDecoder.defaultDecode)
					{
						maskDecodeDefault = maskDecoder.decode[0, 0] == 0f && maskDecoder.decode[0, 1] == 1f;
					}
					pixels = new byte[checked(height * width * 4)];
					for (int y = 0; y < height; y++)
					{
						for (int x = 0; x < width; x++)
						{
							int maskX;
							int maskY;
							if (width != maskDecoder.Width || height != maskDecoder.Height)
							{
								maskX = (int)MappingBase.fcs(x, 0f, width, 0f, maskDecoder.Width);
								maskY = (int)MappingBase.fcs(y, 0f, height, 0f, maskDecoder.Height);
							}
							else
							{
								maskX = x;
								maskY = y;
							}
							byte alpha = ((maskDecoder.GetComponentValue(0, maskX, maskY) != 0) ? ((byte)0) : byte.MaxValue);
							if (!maskDecodeDefault)
							{
								alpha = (byte)(255 - alpha);
							}
							int offset = (y * width + x) * 4;
							// Color is computed only for visible pixels; hidden ones keep RGB 0.
							if (alpha != 0)
							{
								System.Drawing.Color color = GetPixelColor(x, y);
								pixels[offset] = color.R;
								pixels[offset + 1] = color.G;
								pixels[offset + 2] = color.B;
							}
							pixels[offset + 3] = alpha;
						}
					}
				}
				image = CreateBitmap(width, height, 8, 4, 6, null, null, pixels);
			}
			else if (isImageMask)
			{
				// An image mask has no colors of its own. Samples equal to 0 are painted with the
				// target's fill color at full alpha and the rest stay transparent, unless the
				// decode array inverts that.
				System.Drawing.Color fillColor = target.GetFillColor();
				byte[] pixels = new byte[checked(height * width * 4)];
				bool maskDecodeDefault = true;
				if (!defaultDecode)
				{
					maskDecodeDefault = decode[0, 0] == 0f && decode[0, 1] == 1f;
				}
				for (int y = 0; y < height; y++)
				{
					for (int x = 0; x < width; x++)
					{
						byte alpha = (byte)((GetComponentValue(0, x, y) == 0) ? byte.MaxValue : 0);
						if (!maskDecodeDefault)
						{
							alpha = (byte)(255 - alpha);
						}
						int offset = (y * width + x) * 4;
						if (alpha != 0)
						{
							pixels[offset] = fillColor.R;
							pixels[offset + 1] = fillColor.G;
							pixels[offset + 2] = fillColor.B;
						}
						pixels[offset + 3] = alpha;
					}
				}
				image = CreateBitmap(width, height, 8, 4, 6, null, null, pixels);
			}
			else if (colorSpace is IndexedColorSpace && (colorSpace as IndexedColorSpace).loy().akxx())
			{
				// When loy().akxx() holds, the raw indexed samples and the palette from aifr() go
				// straight to CreateBitmap as one sample per pixel, with no per-pixel conversion.
				image = CreateBitmap(width, height, bitsPerComponent, 1, 3, null, (colorSpace as IndexedColorSpace).aifr(), data);
			}
			else
			{
				// Raw data passes through unchanged only for depths 1, 8 and 16 with no explicit
				// decode array. The color type is componentCount - 1, so three RGB components give
				// 2, the same value the per-pixel path uses.
				if ((bitsPerComponent == 1 || bitsPerComponent == 8 || bitsPerComponent == 16) && defaultDecode)
				{
					if (colorSpace is RgbColorSpace)
					{
						return CreateBitmap(width, height, bitsPerComponent, componentCount, componentCount - 1, null, null, data);
					}
					// Lookup spaces with fewer than 4 components also pass through, carrying the
					// profile bytes from oyw().xia() when oyw() is not null.
					if (colorSpace is ColorLookupSpace && componentCount < 4)
					{
						ImageMask lookupProfile = (colorSpace as ColorLookupSpace).oyw();
						return CreateBitmap(width, height, bitsPerComponent, componentCount, componentCount - 1, (lookupProfile != null) ? lookupProfile.xia() : null, null, data);
					}
				}
				// All remaining images are converted pixel by pixel into packed RGB, three bytes
				// per pixel.
				byte[] pixels = new byte[checked(height * width * 3)];
				for (int y = 0; y < height; y++)
				{
					for (int x = 0; x < width; x++)
					{
						System.Drawing.Color color = GetPixelColor(x, y);
						int offset = (y * width + x) * 3;
						pixels[offset] = color.R;
						pixels[offset + 1] = color.G;
						pixels[offset + 2] = color.B;
					}
				}
				image = CreateBitmap(width, height, 8, 3, 2, null, null, pixels);
			}
		}
		return image;
	}
}

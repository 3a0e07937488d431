/*
 * Reads single-component 8-bit samples from a file stream. The constructor parses a text header of
 * two expected bytes, two numbers stored in adeo and adep, and a third number that is discarded.
 * While it does so, position counts the bytes consumed, so afterwards it marks where the raw pixel
 * bytes begin. Region reads seek to each requested row using that offset and adeo, and return
 * samples shifted down by ZeroLevel. Every per-component method accepts only component 0.
 */
using System;
using System.Drawing.Printing;
using System.CodeDom.Compiler;
using System.IO;

internal sealed class PgmReader : ImageReaderBase {

	private FileStream stream;

	private int position;

	private int bitDepth;

	private byte[] rowBuffer;

	private SubMatrixView regionView;

	/// <summary>
	/// Shared by every reader, and subtracted from each byte, so with the default 128 the range
	/// 0..255 becomes -128..127.
	/// </summary>
	public static int ZeroLevel = 128;

	public PgmReader(FileInfo fileInfo) : this(ByteConverter.FileOpener.rdq(fileInfo, StringTable.GetString2(1267894870))) {
	}

	public PgmReader(string path) : this(ByteConverter.FileOpener.rdq(path, StringTable.GetString2(1267894870))) {
	}

	public PgmReader(FileStream fileStream) : base() {
		this.stream = fileStream;
		ReadMagic();
		SkipWhitespace();
		this.adeo = ReadNumber();
		SkipWhitespace();
		this.adep = ReadNumber();
		SkipWhitespace();
		// The third number is read only to move past it, and its terminating whitespace byte is
		// consumed too, leaving position at the first pixel byte.
		ReadNumber();
		this.adeq = 1;
		this.bitDepth = 8;
	}

	public override void Dispose() {
		this.stream.Dispose();
		this.stream = null;
	}

	public override int GetBitDepth(int component) {
		if (component != 0) {
			throw new ArgumentException();
		}
		int result = this.bitDepth;
		return result;
	}

	public override int __nf4a0a3fc6fdef42392d9fee5(int component) {
		if (component != 0) {
			throw new ArgumentException();
		}
		return 0;
	}

	public override IMatrixOperand __nf4a0a3fc6fdef42392d9fee5(IMatrixOperand region, int component) {
		if (component != 0) {
			throw new ArgumentException();
		}
		// A region of any Kind other than 3 is copied into the reused regionView. The object
		// returned is then that shared view, and the next such call overwrites it.
		if (region.Kind != 3) {
			if (this.regionView == null) {
				this.regionView = new SubMatrixView(region.ykn, region.yko, region.ykp, region.ykq);
			} else {
				this.regionView.ykn = region.ykn;
				this.regionView.yko = region.yko;
				this.regionView.ykp = region.ykp;
				this.regionView.ykq = region.ykq;
			}
			region = this.regionView;
		}
		int[] array = (int[])region.Payload;
		if (array == null || array.Length < region.ykp * region.ykq) {
			array = new int[region.ykp * region.ykq];
			region.Payload = array;
		}
		if (this.rowBuffer == null || this.rowBuffer.Length < region.ykp) {
			this.rowBuffer = new byte[region.ykp];
		}
		try {
			int num = region.yko + region.ykq;
			int i;
			for (i = region.yko; i < num; i++) {
				// Row i starts at position + i * adeo, and ykn is added as a byte offset within
				// that row.
				this.stream.Seek((long)(this.position + i * this.adeo + region.ykn), SeekOrigin.Begin);
				this.stream.Read(this.rowBuffer, 0, region.ykp);
				int num2 = (i - region.yko) * region.ykp + region.ykp - 1;
				int num3 = region.ykp - 1;
				while (num3 >= 0) {
					// Fills the row back to front into the packed array, so a byte of 200 becomes
					// 72.
					array[num2] = ((int)(this.rowBuffer[num3] & 255) - PgmReader.ZeroLevel);
					num3--;
					num2--;
				}
			}
		} catch (IOException ex) {
			Logger.vww(ex);
		}
		IMatrixOperand result = region;
		result.ykt = false;
		result.ykr = 0;
		result.yks = region.ykp;
		return result;
	}

	public override IMatrixOperand ReadRegion(IMatrixOperand region, int component) {
		return this.__nf4a0a3fc6fdef42392d9fee5(region, component);
	}

	private byte ReadByte() {
		this.position++;
		int value = this.stream.ReadByte();
		if (value < 0) {
			throw new EndOfStreamException();
		}
		byte result = (byte)value;
		return result;
	}

	private void ReadMagic() {
		byte[] array = new byte[]{80, 53};
		int num = 0;
		while (num < 2) {
			byte b = this.ReadByte();
			if (b != array[num]) {
				if (num == 1 && b == 50) {
					throw new ArgumentException(StringTable.GetString2(1267894862));
				}
				throw new ArgumentException(StringTable.GetString2(1267895291));
			} else {
				num++;
			}
		}
	}

	private void SkipWhitespace() {
		bool flag = false;
		while (!flag) {
			byte b = this.ReadByte();
			// A byte of 35 starts a comment that is skipped up to the next byte of 10 or 13.
			if (b == 35) {
				while (!(b == 10 || b == 13)) {
					b = this.ReadByte();
				}
			} else {
				if (b != 9 && b != 10 && b != 13 && b != 32) {
					flag = true;
				}
			}
		}
		// The loop consumed the first non-whitespace byte, so position steps back one and the
		// stream seeks there so that ReadNumber reads it again.
		this.position--;
		this.stream.Seek((long)this.position, SeekOrigin.Begin);
	}

	private int ReadNumber() {
		int num = 0;
		byte b = 0;
		b = this.ReadByte();
		while (!(b == 32 || b == 10 || b == 9 || b == 13)) {
			if (b < 48 || b > 57) {
				throw new ArgumentException();
			}
			int digit = (int)b - 48;
			// Rejects a digit that would push num past int.MaxValue, checking before the multiply
			// so the value cannot wrap.
			if (num > (int.MaxValue - digit) / 10) {
				throw new ArgumentException();
			}
			num = num * 10 + digit;
			b = this.ReadByte();
		}
		int result = num;
		return result;
	}

	public override bool HasFlag(int component) {
		if (component != 0) {
			throw new ArgumentException();
		}
		return false;
	}

	public override string ToString() {
		string text = StringTable.GetString2(1267895266) + this.adeo.ToString() + StringTable.GetString2(1267913200) + this.adep.ToString() + StringTable.GetString2(1267895247) + this.stream.ToString();
		return text;
	}
}

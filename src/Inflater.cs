/*
 * Decodes DEFLATE-compressed blocks into a circular window and copies the decoded bytes to the
 * stream's output buffer. Decompress is a resumable state machine: it loads the stream position
 * and bit buffer into locals and runs until input or output space runs out. Exit then stores the
 * locals back, so the next call continues in the same state. Stored blocks are copied directly,
 * while fixed and dynamic blocks get tables that HuffmanTree decodes with. FlushWindow drains the
 * window and, when a checksum object was given, keeps the running checksum current.
 */
using System;

internal sealed class Inflater
{
	internal Inflater(StreamBuffer stream, object checksum, int windowSize)
	{
		// 4320 ints hold 1440 entries of three ints each; a lookup reads entry*3+1 for a bit count
		// and entry*3+2 for a symbol.
		this.codeTable = new int[4320];
		this.window = new byte[windowSize];
		this.windowSize = windowSize;
		this.checksum = checksum;
		this.state = 0;
		this.Reset(stream, null);
	}

	/// <summary>
	/// When checkValue is given, element 0 receives the checksum so far before the state is
	/// cleared; tables from an unfinished dynamic header are dropped.
	/// </summary>
	internal void Reset(StreamBuffer stream, long[] checkValue)
	{
		bool flag = checkValue != null;
		if (flag)
		{
			checkValue[0] = this.checksumValue;
		}
		bool flag2 = this.state == 4 || this.state == 5;
		if (flag2)
		{
			this.codeLengths = null;
		}
		bool flag3 = this.state == 6;
		if (flag3)
		{
			this.huffmanTree.mzm(stream);
		}
		this.state = 0;
		this.bitCount = 0;
		this.bitBuffer = 0;
		this.windowStart = (this.windowWrite = 0);
		bool flag4 = this.checksum != null;
		if (flag4)
		{
			// Restarts the checksum from the value computed over empty input, storing it both here
			// and on the stream.
			stream.vxl = (this.checksumValue = stream.vxm.adfh(0L, null, 0, 0));
		}
	}

	/// <summary>
	/// Returns how many bytes can be written at q without overtaking unflushed data. For example,
	/// with size 32768 and windowStart 100, q = 50 gives 49 and q = 200 gives 32568.
	/// </summary>
	private int FreeSpace(int q)
	{
		return (q < this.windowStart) ? (this.windowStart - q - 1) : (this.windowSize - q);
	}

	/// <summary>
	/// Writes p and n back as the input position and remaining count, and adds the bytes consumed
	/// since the last save to the stream's running input total.
	/// </summary>
	private void SaveState(StreamBuffer stream, int p, int n, int b, int k, int q)
	{
		this.bitBuffer = b;
		this.bitCount = k;
		stream.vxb = n;
		stream.vxc += p - stream.vxa;
		stream.vxa = p;
		this.windowWrite = q;
	}

	private int Exit(StreamBuffer stream, int p, int n, int b, int k, int q, int result)
	{
		this.SaveState(stream, p, n, b, k, q);
		return this.FlushWindow(stream, result);
	}

	/// <summary>
	/// Whenever input runs out it returns through Exit and keeps any partial bits, so a later call
	/// with more input continues mid-block. result becomes 0 as soon as any byte is consumed.
	/// </summary>
	internal int Decompress(StreamBuffer stream, int result)
	{
		int p = stream.vxa;
		int n = stream.vxb;
		int b = this.bitBuffer;
		int k = this.bitCount;
		int q = this.windowWrite;
		int m = this.FreeSpace(q);
		int t;
		for (;;)
		{
			switch (this.state)
			{
			// The block header is 3 bits: the lowest marks the last block, and the other two
			// choose stored, fixed, dynamic or reserved.
			case 0:
			{
				while (k < 3)
				{
					if (n == 0)
					{
						return this.Exit(stream, p, n, b, k, q, result);
					}
					result = 0;
					n--;
					b |= (stream.vwz[p++] & 255) << k;
					k += 8;
				}
				t = b & 7;
				this.lastBlock = t & 1;
				switch (BitOps.admk(t, 1))
				{
				// For a stored block, the rest of the partial byte is discarded so the length
				// fields start on a byte boundary. For example, k = 10 drops to 7 after the
				// header, and all 7 bits are then dropped.
				case 0:
					b = BitOps.admk(b, 3);
					k -= 3;
					t = k & 7;
					b = BitOps.admk(b, t);
					k -= t;
					this.state = 1;
					break;
				case 1:
				{
					int[] literalBits = new int[1];
					int[] distanceBits = new int[1];
					int[][] literalTable = new int[1][];
					int[][] distanceTable = new int[1][];
					TreeBuilder.vpr(literalBits, distanceBits, literalTable, distanceTable, stream);
					this.huffmanTree = new HuffmanTree(literalBits[0], distanceBits[0], literalTable[0], distanceTable[0], stream);
					b = BitOps.admk(b, 3);
					k -= 3;
					this.state = 6;
					break;
				}
				case 2:
					b = BitOps.admk(b, 3);
					k -= 3;
					this.state = 3;
					break;
				// Type 3 is reserved and moves to the sticky error state.
				case 3:
					b = BitOps.admk(b, 3);
					k -= 3;
					this.state = 9;
					stream.vxh = StringTable.GetString2(1267947114);
					result = -3;
					return this.Exit(stream, p, n, b, k, q, result);
				}
				break;
			}
			// LEN sits in the low 16 bits and its ones' complement in the high 16, so LEN 5 must
			// pair with 0xFFFA. Because k started on a byte boundary, the buffer holds exactly
			// these 32 bits and is then emptied.
			case 1:
			{
				while (k < 32)
				{
					if (n == 0)
					{
						return this.Exit(stream, p, n, b, k, q, result);
					}
					result = 0;
					n--;
					b |= (stream.vwz[p++] & 255) << k;
					k += 8;
				}
				if ((BitOps.admk(~b, 16) & 65535) != (b & 65535))
				{
					this.state = 9;
					stream.vxh = StringTable.GetString2(1267947089);
					result = -3;
					return this.Exit(stream, p, n, b, k, q, result);
				}
				this.storedLength = b & 65535;
				b = (k = 0);
				// A zero-length block goes straight to the next header, or to the final flush if
				// it is the last block.
				this.state = (this.storedLength != 0) ? 2 : ((this.lastBlock != 0) ? 7 : 0);
				break;
			}
			// Each pass copies the smallest of the remaining length, the available input and the
			// free window space. When the window is full, q first wraps to 0 if space has opened
			// at the start; otherwise the window is flushed, and the method exits if there is
			// still no room.
			case 2:
			{
				if (n == 0)
				{
					return this.Exit(stream, p, n, b, k, q, result);
				}
				if (m == 0)
				{
					if (q == this.windowSize && this.windowStart != 0)
					{
						q = 0;
						m = this.FreeSpace(q);
					}
					if (m == 0)
					{
						this.windowWrite = q;
						result = this.FlushWindow(stream, result);
						q = this.windowWrite;
						m = this.FreeSpace(q);
						if (q == this.windowSize && this.windowStart != 0)
						{
							q = 0;
							m = this.FreeSpace(q);
						}
						if (m == 0)
						{
							return this.Exit(stream, p, n, b, k, q, result);
						}
					}
				}
				result = 0;
				t = this.storedLength;
				if (t > n)
				{
					t = n;
				}
				if (t > m)
				{
					t = m;
				}
				Buffer.BlockCopy(stream.vwz, p, this.window, q, t);
				p += t;
				n -= t;
				q += t;
				m -= t;
				this.storedLength -= t;
				if (this.storedLength != 0)
				{
					break;
				}
				this.state = (this.lastBlock != 0) ? 7 : 0;
				break;
			}
			// The 14-bit dynamic header holds HLIT (5 bits), HDIST (5 bits) and HCLEN (4 bits).
			// Counts above 29 are rejected, capping literal/length codes at 286 and distance codes
			// at 30. One array holds both sets of lengths; for example, 29 and 29 give 316
			// entries.
			case 3:
			{
				while (k < 14)
				{
					if (n == 0)
					{
						return this.Exit(stream, p, n, b, k, q, result);
					}
					result = 0;
					n--;
					b |= (stream.vwz[p++] & 255) << k;
					k += 8;
				}
				this.codeCounts = (t = b & 16383);
				if ((t & 31) > 29 || (t >> 5 & 31) > 29)
				{
					this.state = 9;
					stream.vxh = StringTable.GetString2(1267947062);
					result = -3;
					return this.Exit(stream, p, n, b, k, q, result);
				}
				t = 258 + (t & 31) + (t >> 5 & 31);
				this.codeLengths = new int[t];
				b = BitOps.admk(b, 14);
				k -= 14;
				this.codeIndex = 0;
				this.state = 4;
				break;
			}
			// Reads 4 + HCLEN lengths of 3 bits each in CodeLengthOrder, and the rest of the 19
			// are set to zero; HCLEN 0 reads only symbols 16, 17, 18 and 0. A nonzero TreeBuilder
			// result exits, and only -3 makes the error sticky.
			case 4:
			{
				while (this.codeIndex < 4 + BitOps.admk(this.codeCounts, 10))
				{
					while (k < 3)
					{
						if (n == 0)
						{
							return this.Exit(stream, p, n, b, k, q, result);
						}
						result = 0;
						n--;
						b |= (stream.vwz[p++] & 255) << k;
						k += 8;
					}
					this.codeLengths[Inflater.CodeLengthOrder[this.codeIndex++]] = b & 7;
					b = BitOps.admk(b, 3);
					k -= 3;
				}
				while (this.codeIndex < 19)
				{
					this.codeLengths[Inflater.CodeLengthOrder[this.codeIndex++]] = 0;
				}
				this.codeLengthBits[0] = 7;
				t = TreeBuilder.vpr(this.codeLengths, this.codeLengthBits, this.tableBits, this.codeTable, stream);
				if (t != 0)
				{
					result = t;
					if (result == -3)
					{
						this.codeLengths = null;
						this.state = 9;
					}
					return this.Exit(stream, p, n, b, k, q, result);
				}
				this.codeIndex = 0;
				this.state = 5;
				break;
			}
			// Symbols 0–15 are code lengths. Symbol 16 repeats the previous length 3–6 times (2
			// extra bits), 17 writes 3–10 zeros (3 bits), and 18 writes 11–138 zeros (7 bits); for
			// example, 17 with an extra value of 5 writes 8 zeros. A run past the end, or a 16 at
			// index 0, is an error.
			case 5:
			{
				for (;;)
				{
					t = this.codeCounts;
					if (this.codeIndex >= 258 + (t & 31) + (t >> 5 & 31))
					{
						break;
					}
					t = this.codeLengthBits[0];
					while (k < t)
					{
						if (n == 0)
						{
							return this.Exit(stream, p, n, b, k, q, result);
						}
						result = 0;
						n--;
						b |= (stream.vwz[p++] & 255) << k;
						k += 8;
					}
					t = this.codeTable[(this.tableBits[0] + (b & Inflater.BitMasks[t])) * 3 + 1];
					int code = this.codeTable[(this.tableBits[0] + (b & Inflater.BitMasks[t])) * 3 + 2];
					if (code < 16)
					{
						b = BitOps.admk(b, t);
						k -= t;
						this.codeLengths[this.codeIndex++] = code;
					}
					else
					{
						int extraBits = (code == 18) ? 7 : (code - 14);
						int repeat = (code == 18) ? 11 : 3;
						while (k < t + extraBits)
						{
							if (n == 0)
							{
								return this.Exit(stream, p, n, b, k, q, result);
							}
							result = 0;
							n--;
							b |= (stream.vwz[p++] & 255) << k;
							k += 8;
						}
						b = BitOps.admk(b, t);
						k -= t;
						repeat += b & Inflater.BitMasks[extraBits];
						b = BitOps.admk(b, extraBits);
						k -= extraBits;
						int index = this.codeIndex;
						t = this.codeCounts;
						if (index + repeat > 258 + (t & 31) + (t >> 5 & 31) || (code == 16 && index < 1))
						{
							this.codeLengths = null;
							this.state = 9;
							stream.vxh = StringTable.GetString2(1267947020);
							result = -3;
							return this.Exit(stream, p, n, b, k, q, result);
						}
						code = (code == 16) ? this.codeLengths[index - 1] : 0;
						do
						{
							this.codeLengths[index++] = code;
						}
						while (--repeat != 0);
						this.codeIndex = index;
					}
				}
				this.tableBits[0] = -1;
				int[] literalBits = new int[1];
				int[] distanceBits = new int[1];
				int[] literalStart = new int[1];
				int[] distanceStart = new int[1];
				literalBits[0] = 9;
				distanceBits[0] = 6;
				t = this.codeCounts;
				// Builds the literal/length and distance tables into codeTable with initial lookup
				// widths of 9 and 6 bits; the start offsets tell HuffmanTree where each table
				// begins.
				t = TreeBuilder.vpr(257 + (t & 31), 1 + (t >> 5 & 31), this.codeLengths, literalBits, distanceBits, literalStart, distanceStart, this.codeTable, stream);
				if (t != 0)
				{
					if (t == -3)
					{
						this.codeLengths = null;
						this.state = 9;
					}
					result = t;
					return this.Exit(stream, p, n, b, k, q, result);
				}
				this.huffmanTree = new HuffmanTree(literalBits[0], distanceBits[0], this.codeTable, literalStart[0], this.codeTable, distanceStart[0], stream);
				this.codeLengths = null;
				this.state = 6;
				break;
			}
			// Locals are stored before the HuffmanTree call and reloaded from the stream and
			// fields afterwards. A result of 1 moves on to the next block or to the final flush;
			// any other result flushes and returns.
			case 6:
			{
				this.SaveState(stream, p, n, b, k, q);
				result = this.huffmanTree.mzm(this, stream, result);
				if (result != 1)
				{
					return this.FlushWindow(stream, result);
				}
				result = 0;
				this.huffmanTree.mzm(stream);
				p = stream.vxa;
				n = stream.vxb;
				b = this.bitBuffer;
				k = this.bitCount;
				q = this.windowWrite;
				m = this.FreeSpace(q);
				if (this.lastBlock == 0)
				{
					this.state = 0;
					break;
				}
				this.state = 7;
				break;
			}
			// After the last block the whole window must be flushed; while data remains, the
			// method returns so the caller can free output space.
			case 7:
			{
				this.windowWrite = q;
				result = this.FlushWindow(stream, result);
				q = this.windowWrite;
				m = this.FreeSpace(q);
				if (this.windowStart != this.windowWrite)
				{
					return this.Exit(stream, p, n, b, k, q, result);
				}
				this.state = 8;
				break;
			}
			case 8:
				result = 1;
				return this.Exit(stream, p, n, b, k, q, result);
			// Sticky error: every call returns -3 until Reset.
			case 9:
				result = -3;
				return this.Exit(stream, p, n, b, k, q, result);
			default:
				result = -2;
				return this.Exit(stream, p, n, b, k, q, result);
			}
		}
	}

	/// <summary>
	/// Also drops window and codeTable, so Decompress and SetInput fail on the null buffers if
	/// called afterwards.
	/// </summary>
	internal void ResetStream(StreamBuffer stream)
	{
		this.Reset(stream, null);
		this.window = null;
		this.codeTable = null;
	}

	/// <summary>
	/// Seeds the window with length bytes (at most windowSize) and moves both pointers past them,
	/// so FlushWindow never emits those bytes.
	/// </summary>
	internal void SetInput(byte[] data, int offset, int length)
	{
		Buffer.BlockCopy(data, offset, this.window, 0, length);
		this.windowStart = (this.windowWrite = length);
	}

	internal int IsFinished()
	{
		return (this.state == 1) ? 1 : 0;
	}

	/// <summary>
	/// Copies from windowStart up to windowWrite, or to the window end if the data wraps, then
	/// makes a second pass from 0. For example, with size 100, start 90, write 10 and 50 free
	/// output bytes, 10 and then 10 are copied. A -5 result becomes 0 once anything is copied, and
	/// the checksum covers exactly the copied bytes.
	/// </summary>
	internal int FlushWindow(StreamBuffer stream, int result)
	{
		int outIndex = stream.vxe;
		int start = this.windowStart;
		int count = ((start <= this.windowWrite) ? this.windowWrite : this.windowSize) - start;
		bool flag = count > stream.vxf;
		if (flag)
		{
			count = stream.vxf;
		}
		bool flag2 = count != 0 && result == -5;
		if (flag2)
		{
			result = 0;
		}
		stream.vxf -= count;
		stream.vxg += count;
		bool flag3 = this.checksum != null;
		if (flag3)
		{
			stream.vxl = (this.checksumValue = stream.vxm.adfh(this.checksumValue, this.window, start, count));
		}
		Buffer.BlockCopy(this.window, start, stream.vxd, outIndex, count);
		outIndex += count;
		start += count;
		bool flag4 = start == this.windowSize;
		if (flag4)
		{
			start = 0;
			bool flag5 = this.windowWrite == this.windowSize;
			if (flag5)
			{
				this.windowWrite = 0;
			}
			count = this.windowWrite - start;
			bool flag6 = count > stream.vxf;
			if (flag6)
			{
				count = stream.vxf;
			}
			bool flag7 = count != 0 && result == -5;
			if (flag7)
			{
				result = 0;
			}
			stream.vxf -= count;
			stream.vxg += count;
			bool flag8 = this.checksum != null;
			if (flag8)
			{
				stream.vxl = (this.checksumValue = stream.vxm.adfh(this.checksumValue, this.window, start, count));
			}
			Buffer.BlockCopy(this.window, start, stream.vxd, outIndex, count);
			outIndex += count;
			start += count;
		}
		stream.vxe = outIndex;
		this.windowStart = start;
		return result;
	}

	/// <summary>
	/// Entry i is 2^i - 1, which keeps the low i bits; BitMasks[7] is 127.
	/// </summary>
	private static readonly int[] BitMasks = new int[]
	{
		0,
		1,
		3,
		7,
		15,
		31,
		63,
		127,
		255,
		511,
		1023,
		2047,
		4095,
		8191,
		16383,
		32767,
		65535
	};

	/// <summary>
	/// The order in which DEFLATE sends the 19 code-length-code lengths.
	/// </summary>
	internal static readonly int[] CodeLengthOrder = new int[]
	{
		16,
		17,
		18,
		0,
		8,
		7,
		9,
		6,
		10,
		5,
		11,
		4,
		12,
		3,
		13,
		2,
		14,
		1,
		15
	};

	/// <summary>
	/// 0 is the header, 1 the stored lengths, 2 the stored copy, 3–5 the dynamic header, 6 Huffman
	/// decoding, 7 the final flush, 8 done and 9 error.
	/// </summary>
	internal int state;

	internal int storedLength;

	/// <summary>
	/// The raw 14-bit dynamic header: HLIT in bits 0–4, HDIST in bits 5–9 and HCLEN in bits 10–13.
	/// </summary>
	internal int codeCounts;

	internal int codeIndex;

	internal int[] codeLengths;

	/// <summary>
	/// These one-element arrays act as out-parameters for TreeBuilder.vpr.
	/// </summary>
	internal int[] codeLengthBits = new int[1];

	internal int[] tableBits = new int[1];

	internal HuffmanTree huffmanTree;

	internal int lastBlock;

	internal int bitCount;

	/// <summary>
	/// Unread bits persist between calls and are consumed from the low end.
	/// </summary>
	internal int bitBuffer;

	internal int[] codeTable;

	internal byte[] window;

	internal int windowSize;

	/// <summary>
	/// windowStart is the next byte to flush and windowWrite the next byte to fill; when they are
	/// equal, everything has been flushed.
	/// </summary>
	internal int windowStart;

	internal int windowWrite;

	internal object checksum;

	internal long checksumValue;
}

internal sealed partial class DeflateEncoder
{
	/// <summary>
	/// Reverses 4 bits, so index 1 (0001) maps to 8 (1000).
	/// </summary>
	private static byte[] bitReverseTable;

	private static int bitLengthCodeCount;

	/// <summary>
	/// The order in which code-length code lengths are sent in a dynamic Deflate header, as given
	/// by RFC 1951.
	/// </summary>
	private static int[] bitLengthOrder;

	private HuffmanTree bitLengthTree;

	private static int bufferSize;

	private short[] distanceBuffer;

	private static int distanceCodeCount;

	private HuffmanTree distanceTree;

	private static int endOfBlockSymbol;

	/// <summary>
	/// The running count of length and distance extra bits in the pending block, used only for the
	/// size estimate in WriteBlock.
	/// </summary>
	private int extraBits;

	private byte[] literalBuffer;

	private int bufferPosition;

	private static int literalCodeCount;

	private HuffmanTree literalTree;

	public SizedBuffer Writer;

	private static int repeat11To138;

	private static int repeat3To10;

	private static int repeat3To6;

	private static short[] staticDistanceCodes;

	private static byte[] staticDistanceLengths;

	private static short[] staticLiteralCodes;

	private static byte[] staticLiteralLengths;

	static DeflateEncoder()
	{
		bitReverseTable = new byte[16]
		{
			0, 8, 4, 12, 2, 10, 6, 14, 1, 9,
			5, 13, 3, 11, 7, 15
		};
		bitLengthCodeCount = 19;
		bitLengthOrder = new int[19]
		{
			16, 17, 18, 0, 8, 7, 9, 6, 10, 5,
			11, 4, 12, 3, 13, 2, 14, 1, 15
		};
		bufferSize = 16384;
		distanceCodeCount = 30;
		endOfBlockSymbol = 256;
		literalCodeCount = 286;
		repeat11To138 = 18;
		repeat3To10 = 17;
		repeat3To6 = 16;
		staticLiteralCodes = new short[literalCodeCount];
		staticLiteralLengths = new byte[literalCodeCount];
		// Builds the fixed RFC 1951 literal codes. Each code is left-aligned in 16 bits and then
		// bit-reversed, because Huffman codes are sent most significant bit first while the writer
		// packs bits from the low end. For example, symbol 144 gives 400 (0x190), shifted left 7
		// for its 9-bit length.
		var code = 0;
		while (code < 144)
		{
			staticLiteralCodes[code] = BitReverse16(48 + code << 8);
			staticLiteralLengths[code++] = 8;
		}
		while (code < 256)
		{
			staticLiteralCodes[code] = BitReverse16(256 + code << 7);
			staticLiteralLengths[code++] = 9;
		}
		while (code < 280)
		{
			staticLiteralCodes[code] = BitReverse16(-256 + code << 9);
			staticLiteralLengths[code++] = 7;
		}
		while (code < literalCodeCount)
		{
			staticLiteralCodes[code] = BitReverse16(-88 + code << 8);
			staticLiteralLengths[code++] = 8;
		}
		staticDistanceCodes = new short[distanceCodeCount];
		staticDistanceLengths = new byte[distanceCodeCount];
		for (code = 0; code < distanceCodeCount; code++)
		{
			staticDistanceCodes[code] = BitReverse16(code << 11);
			staticDistanceLengths[code] = 5;
		}
	}

	public DeflateEncoder(SizedBuffer writer)
	{
		Writer = writer;
		// The last two numbers equal the offsets that WriteTreeHeader subtracts from the used
		// counts (257, 1 and 4); 15 and 7 are the maximum code lengths.
		literalTree = new HuffmanTree(this, literalCodeCount, 257, 15);
		distanceTree = new HuffmanTree(this, distanceCodeCount, 1, 15);
		bitLengthTree = new HuffmanTree(this, bitLengthCodeCount, 4, 7);
		distanceBuffer = new short[bufferSize];
		literalBuffer = new byte[bufferSize];
	}

	public static short BitReverse16(int value)
	{
		// Example: 0x0001 becomes 0x8000.
		return (short)(bitReverseTable[value & 0xF] << 12 | (bitReverseTable[(value >> 4) & 0xF] << 8) | (bitReverseTable[(value >> 8) & 0xF] << 4) | bitReverseTable[value >> 12]);
	}

	public void WriteTokens()
	{
		for (var i = 0; i < bufferPosition; i++)
		{
			int literal = literalBuffer[i] & 0xFF;
			int distance = distanceBuffer[i];
			// A stored distance of 0 marks a literal. Matches store the real distance and are
			// decremented here before coding.
			if (distance-- != 0)
			{
				int lengthCode = GetLengthCode(literal);
				literalTree.lmm(lengthCode);
				// Example: a match of length 20 is stored as 17. That maps to code 269, which has
				// (269 - 261) / 4 = 2 extra bits, so 17 & 3 = 1 is written.
				int bits = (lengthCode - 261) / 4;
				if (bits > 0 && bits <= 5)
				{
					Writer.xno(literal & ((1 << bits) - 1), bits);
				}
				var distanceCode = GetDistanceCode(distance);
				distanceTree.lmm(distanceCode);
				// Example: distance 5 becomes 4, which maps to code 4; that code has 1 extra bit
				// carrying 4 & 1 = 0.
				bits = distanceCode / 2 - 1;
				if (bits > 0)
				{
					Writer.xno(distance & ((1 << bits) - 1), bits);
				}
			}
			else
			{
				literalTree.lmm(literal);
			}
		}
		literalTree.lmm(endOfBlockSymbol);
	}

	private int GetDistanceCode(int distance)
	{
		int code = 0;
		// Each halving moves up two codes; distances 0–3 map straight to codes 0–3.
		while (distance >= 4)
		{
			code += 2;
			distance >>= 1;
		}
		return code + distance;
	}

	public void WriteBlock(byte[] data, int offset, int length, bool lastBlock)
	{
		literalTree.frequencies[endOfBlockSymbol]++;
		literalTree.lmn();
		distanceTree.lmn();
		literalTree.lmm(bitLengthTree);
		distanceTree.lmm(bitLengthTree);
		bitLengthTree.lmn();
		// The count starts at 4, the minimum, and stops after the highest nonzero entry in
		// bitLengthOrder, so trailing zero lengths are not sent.
		int codeCount = 4;
		for (var i = bitLengthCodeCount - 1; i > codeCount; i--)
		{
			if (bitLengthTree.codeLengths[bitLengthOrder[i]] > 0)
			{
				codeCount = i + 1;
			}
		}

		// 14 header bits (5 + 5 + 4) plus 3 bits per code-length code, the three tree costs and
		// the extra bits.
		var dynamicLength = 14 + codeCount * 3 + bitLengthTree.aifl() + literalTree.aifl() + distanceTree.aifl() + extraBits;
		var staticLength = extraBits;
		for (var i = 0; i < literalCodeCount; i++)
		{
			staticLength += literalTree.frequencies[i] * staticLiteralLengths[i];
		}

		for (var i = 0; i < distanceCodeCount; i++)
		{
			staticLength += distanceTree.frequencies[i] * staticDistanceLengths[i];
		}

		if (dynamicLength >= staticLength)
		{
			dynamicLength = staticLength;
		}

		// A stored block is used only when raw data is available (offset >= 0) and its bytes plus
		// the 4 length bytes beat the cheaper coded size.
		if (offset >= 0 && length + 4 < (dynamicLength >> 3))
		{
			WriteStoredBlock(data, offset, length, lastBlock);
		}
		else if (dynamicLength == staticLength)
		{
			// 3-bit header: the final-block flag in bit 0, with 2 selecting fixed codes and 4
			// selecting dynamic codes.
			Writer.xno(2 + (lastBlock ? 1 : 0), 3);
			literalTree.lmm(staticLiteralCodes, staticLiteralLengths);
			distanceTree.lmm(staticDistanceCodes, staticDistanceLengths);
			WriteTokens();
			ResetBlock();
		}
		else
		{
			Writer.xno(4 + (lastBlock ? 1 : 0), 3);
			WriteTreeHeader(codeCount);
			WriteTokens();
			ResetBlock();
		}
	}

	public void WriteStoredBlock(byte[] data, int offset, int length, bool lastBlock)
	{
		Writer.xno(lastBlock ? 1 : 0, 3);
		Writer.xno();
		Writer.xnq(length);
		// Length and its ones' complement, as a stored block requires.
		Writer.xnq(~length);
		Writer.akoo(data, offset, length);
		ResetBlock();
	}

	public bool IsBlockFull()
	{
		// Leaves 16 slots of slack, so callers should flush once this returns true.
		return bufferPosition + 16 >= bufferSize;
	}

	private int GetLengthCode(int length)
	{
		if (length == 255)
		{
			// Stored value 255 is the maximum match length 258, which has its own code without
			// extra bits.
			return 285;
		}
		var code = 257;
		while (length >= 8)
		{
			code += 4;
			length >>= 1;
		}

		return code + length;
	}

	public void ResetBlock()
	{
		bufferPosition = 0;
		extraBits = 0;
		literalTree.lmp();
		distanceTree.lmp();
		bitLengthTree.lmp();
	}

	public void WriteTreeHeader(int codeCount)
	{
		bitLengthTree.lmm();
		literalTree.lmm();
		distanceTree.lmm();
		Writer.xno(literalTree.usedCount - 257, 5);
		Writer.xno(distanceTree.usedCount - 1, 5);
		Writer.xno(codeCount - 4, 4);
		for (var i = 0; i < codeCount; i++)
		{
			Writer.xno(bitLengthTree.codeLengths[bitLengthOrder[i]], 3);
		}

		literalTree.lmn(bitLengthTree);
		distanceTree.lmn(bitLengthTree);
	}

	public bool AddMatch(int distance, int length)
	{
		// Stores the length minus 3 so that lengths 3–258 fit a byte. The frequencies and
		// extraBits feed WriteBlock's size estimate.
		distanceBuffer[bufferPosition] = (short)distance;
		literalBuffer[bufferPosition++] = (byte)(length - 3);
		int lengthCode = GetLengthCode(length - 3);
		literalTree.frequencies[lengthCode]++;
		// Only length codes 265–284 carry extra bits.
		if (lengthCode >= 265 && lengthCode < 285)
		{
			extraBits += (lengthCode - 261) / 4;
		}

		var distanceCode = GetDistanceCode(distance - 1);
		distanceTree.frequencies[distanceCode]++;
		if (distanceCode >= 4)
		{
			extraBits += distanceCode / 2 - 1;
		}

		return IsBlockFull();
	}

	public bool AddLiteral(int literal)
	{
		distanceBuffer[bufferPosition] = 0;
		literalBuffer[bufferPosition++] = (byte)literal;
		literalTree.frequencies[literal]++;
		return IsBlockFull();
	}

	internal sealed partial class HuffmanTree
	{
		public int[] heap;

		public short[] parentLinks;

		private DeflateEncoder encoder;

		public short[] frequencies;

		public byte[] codeLengths;

		public int maxBits;

		public int baseSymbol;

		public int usedCount;

		public HuffmanTree(DeflateEncoder encoder, int symbolCount, int baseSymbol, int maxBits)
		{
			this.encoder = encoder;
			this.baseSymbol = baseSymbol;
			this.maxBits = maxBits;
			frequencies = new short[symbolCount];
			heap = new int[maxBits];
		}
	}
}

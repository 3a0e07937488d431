/// <summary>
/// Detects one multi-byte charset by feeding each byte to a coding state machine and passing every
/// completed character to a context analyser and a distribution analyser. HandleData stops at once
/// if the state machine rejects or confirms the input. Otherwise it reports a match after the
/// context analyser has enough data and the better of the two confidences exceeds 0.95. The last
/// byte of each buffer is kept so that a character split across two calls can still be analysed.
/// </summary>
internal sealed class CharsetProbe
	: CharsetProber
{
	private CodingStateMachine codingSM;
	private ContextAnalyser contextAnalyser;
	private DistributionAnalyser distributionAnalyser;
	/// <summary>
	/// Slot 0 holds the final byte of the previous buffer and slot 1 the first byte of the current
	/// one, so a two-byte character that straddles calls can be passed as one unit.
	/// </summary>
	private byte[] lastChar = new byte[2];

	public CharsetProbe()
	{
		codingSM = new CodingStateMachine(new CharsetStateModel());
		distributionAnalyser = new DistributionAnalyser();
		contextAnalyser = new ContextAnalyser();

		Reset();
	}

	public override string GetCharsetName()
	{
		return StringTable.GetString2(1267837951);
	}

	public override ProbeState HandleData(byte[] buf, int offset, int len)
	{
		int max = offset + len;
		for (int i = offset; i < max; ++i)
		{
			// State 1 means the bytes are invalid for this charset and state 2 means they identify
			// it, so either ends the scan; state 0 marks the end of a complete character.
			int codingState = codingSM.NextState(buf[i]);

			if (codingState == 1)
			{
				state = ProbeState.NotMe;
				break;
			}
			if (codingState == 2)
			{
				state = ProbeState.FoundIt;
				break;
			}
			if (codingState == 0)
			{
				int charLen = codingSM.GetCurrentCharLength();
				// When the character ends on the first byte of this buffer, its lead byte may sit
				// in lastChar[0]. For charLen 2 the context analyser reads from index 0 (both
				// bytes), and for charLen 1 it reads from index 1 (the current byte only).
				if (i == offset)
				{
					lastChar[1] = buf[offset];
					contextAnalyser.HandleOneChar(lastChar, 2 - charLen, charLen);
					distributionAnalyser.HandleOneChar(lastChar, 0, charLen);
				}
				else
				{
					contextAnalyser.HandleOneChar(buf, i + 1 - charLen, charLen);
					distributionAnalyser.HandleOneChar(buf, i - 1, charLen);
				}
			}
		}

		// Saved for the next call, where it becomes the lead byte of a character that ends at that
		// call's first byte.
		lastChar[0] = buf[max - 1];
		if (state == ProbeState.Detecting)
		{
			if (contextAnalyser.GotEnoughData() && GetConfidence() > 0.95f)
			{
				state = ProbeState.FoundIt;
			}
		}
		return state;
	}

	public override void Reset()
	{
		codingSM.Reset();
		state = ProbeState.Detecting;
		contextAnalyser.Reset();
		distributionAnalyser.Reset();
	}

	public override float GetConfidence()
	{
		float contextConfidence = contextAnalyser.GetConfidence();
		float distributionConfidence = distributionAnalyser.GetConfidence();
		// The stronger of the two signals wins. For example, 0.4 from context and 0.97 from
		// distribution gives 0.97.
		float confidence = contextConfidence > distributionConfidence ? contextConfidence : distributionConfidence;
		return confidence;
	}
}

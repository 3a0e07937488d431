/// <summary>
/// Decides whether a byte stream fits one multi-byte encoding. Each byte goes through a coding
/// state machine, which can reject or confirm the encoding outright, and each completed character
/// goes to a frequency analyser. Without an outright answer, the encoding is confirmed once the
/// analyser has enough data and its confidence exceeds 0.95. Reset must run before the detector is
/// reused.
/// </summary>
internal sealed class CharsetDetector : CharsetProber
{
	private CodingStateMachine stateMachine;

	private CharFrequency frequency;

	private byte[] lastChar = new byte[2];

	public CharsetDetector()
	{
		stateMachine = new CodingStateMachine(new CodingModel());
		frequency = new CharFrequency();
		Reset();
	}

	public override ProbeState HandleData(byte[] buffer, int offset, int length)
	{
		int num = 0;
		int num2 = offset + length;
		for (int num3 = offset; num3 < num2; num3++)
		{
			num = stateMachine.NextState(buffer[num3]);
			bool flag = num == 1;
			if (flag)
			{
				state = ProbeState.NotMe;
				break;
			}
			bool flag5 = num == 2;
			if (flag5)
			{
				state = ProbeState.FoundIt;
				break;
			}
			bool flag6 = num == 0;
			if (flag6)
			{
				int num4 = stateMachine.GetCurrentCharLength();
				// A completed character starts one byte before the current byte. When the current
				// byte is the first of this buffer, that earlier byte is the one kept in
				// lastChar[0] by the previous call, so a character split across calls is still
				// analysed.
				bool flag7 = num3 == offset;
				if (flag7)
				{
					lastChar[1] = buffer[offset];
					frequency.HandleData(lastChar, 0, num4);
				}
				else
				{
					frequency.HandleData(buffer, num3 - 1, num4);
				}
			}
		}
		lastChar[0] = buffer[num2 - 1];
		bool flag2 = state == ProbeState.Detecting;
		if (flag2)
		{
			bool flag3 = frequency.GotEnoughData() && GetConfidence() > 0.95f;
			if (flag3)
			{
				state = ProbeState.FoundIt;
			}
		}
		return state;
	}

	public override void Reset()
	{
		stateMachine.Reset();
		state = ProbeState.Detecting;
		frequency.Reset();
	}

	public override string GetCharsetName()
	{
		return StringTable.GetString2(1267805736);
	}

	public override float GetConfidence()
	{
		float result = frequency.GetConfidence();
		return result;
	}
}

/// <summary>
/// Runs the state machine of a ValueMap over input bytes: each byte's class and the current state
/// give the next state (0 start, 1 error, 2 a sure match).
/// </summary>
internal sealed class CodingStateMachine
{
    private readonly ValueMap model;
    private int currentState;
    private int currentCharLength;
    private int currentBytePosition;

    internal CodingStateMachine(ValueMap model)
    {
        this.model = model;
        currentState = 0;
    }

    internal int NextState(byte value)
    {
        int byteClass = model.MapIndex(value);
        // The length of a character is read from its first byte.
        if (currentState == 0)
        {
            currentBytePosition = 0;
            currentCharLength = model.Indices[byteClass];
        }
        currentState = model.Target.Map(currentState * model.GetKind() + byteClass);
        currentBytePosition++;
        return currentState;
    }

    internal void Reset()
    {
        currentState = 0;
    }

    /// <summary>The byte length of the character that the last start state began.</summary>
    internal int GetCurrentCharLength()
    {
        return currentCharLength;
    }
}

/// <summary>
/// Pairs an object with a counter and a flags word. The count starts at zero and changes only
/// through the increment, decrement and set calls, with no bounds checked.
/// </summary>
internal sealed class RefCountedHandle
{
	private object target;
	private int count;
	private int flags;
	public RefCountedHandle(object o)
	{
		target = o;
	}
	public int GetFlags()
	{
		return flags;
	}
	public void SetFlags(int value)
	{
		this.flags = value;
	}
	public object GetTarget()
	{
		return target;
	}
	public void DecrementCount()
	{
		count--;
	}
	public void IncrementCount()
	{
		count++;
	}
	public int GetCount()
	{
		return count;
	}
	public void SetCount(int value)
	{
		this.count = value;
	}
}

/// <summary>
/// Appends qvk, qtr and a space, then the base output, then qvl, with sink calls zdh(qtr) before
/// and zdi() after to bracket it.
/// </summary>
internal sealed class DescriptionNode : ElementBase2
{
	internal DescriptionNode()
	{
		this.wtx = StateFlag.wvk;
	}

	internal override void WriteTo(CommandSink sink, System.Text.StringBuilder builder)
	{
		sink.zdh(ConfigOption.qtr);

		ConfigOption.qvk.AppendTo(builder);
		ConfigOption.qtr.AppendTo(builder);
		builder.Append(' ');
		base.WriteTo(sink, builder);
		ConfigOption.qvl.AppendTo(builder);
		sink.zdi();
	}
}

/*
 * Presents another metric set under a remapped component order: each call is forwarded to the
 * wrapped source with its component index replaced by header.GetChannelMapping(component). The
 * filter adds no state of its own and keeps only the source and header passed to the base
 * constructor. The mapping is looked up again on every call.
 */
using System.Text;

internal sealed class ChannelMappingFilter : MatrixBase
{
    protected internal ChannelMappingFilter(IExtendedMetricSet source, Jp2Header header) : base(source, header)
    {

    }
    /// <summary>
    /// Builds the filter and hands it back typed as IExtendedMetricSet, so the caller sees only the
    /// interface.
    /// </summary>
    public static IExtendedMetricSet Create(IExtendedMetricSet source, Jp2Header header)
    {
        IExtendedMetricSet result = new ChannelMappingFilter(source, header);
        return result;
    }
    public override IMatrixOperand ScanValueAlt(IMatrixOperand operand, int component)
    {
        // Callers pass their own component index, and the source sees the mapped one. For example,
        // if the header maps 0 to 2, ScanValueAlt(op, 0) reads component 2 of the source.
        IMatrixOperand result = this.source.ScanValueAlt(operand, header.GetChannelMapping(component));
        return result;
    }
    public override IMatrixOperand ScanValue(IMatrixOperand operand, int component)
    {
        IMatrixOperand result = this.source.ScanValue(operand, header.GetChannelMapping(component));
        return result;
    }
    public override int ScanValue(int component)
    {
        int result = this.source.ScanValue(header.GetChannelMapping(component));
        return result;
    }
    public override int SetStride(int component)
    {
        // The cast makes the call go through the IMetricSet member on the source. The same pattern
        // repeats in the setters below.
        int result = ((IMetricSet)this.source).SetStride(header.GetChannelMapping(component));
        return result;
    }
    public override int SetDepth(int component)
    {
        int result = ((IMetricSet)this.source).SetDepth(header.GetChannelMapping(component));
        return result;
    }
    public override int SetHeight(int component)
    {
        int result = ((IMetricSet)this.source).SetHeight(header.GetChannelMapping(component));
        return result;
    }
    public override int ShiftLeft(int component)
    {
        int result = ((IMetricSet)this.source).ShiftLeft(header.GetChannelMapping(component));
        return result;
    }
    public override int SetWidth(int component)
    {
        int result = ((IMetricSet)this.source).SetWidth(header.GetChannelMapping(component));
        return result;
    }
    public override int SetOffset(int component)
    {
        int result = ((IMetricSet)this.source).SetOffset(header.GetChannelMapping(component));
        return result;
    }
    public override int SetLength(int component)
    {
        int result = ((IMetricSet)this.source).SetLength(header.GetChannelMapping(component));
        return result;
    }
    public override int SetSize(int value, int component)
    {
        // Only the component index is remapped; value reaches the source unchanged.
        int result = ((IMetricSet)this.source).SetSize(value, header.GetChannelMapping(component));
        return result;
    }
    public override int ShiftLeft(int value, int component)
    {
        int result = ((IMetricSet)this.source).ShiftLeft(value, header.GetChannelMapping(component));
        return result;
    }
    public override string ToString()
    {
        // The text starts with a prefix and componentCount. The loop then adds one entry per index
        // i, holding i and its mapped channel.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable.GetString2(1267865893)).Append(componentCount);
        for (int i = 0; i < componentCount; i += 1)
        {
            builder.Append(MatrixBase.Separator).Append(StringTable.GetString2(1267866354)).Append(i).Append(StringTable.GetString2(1267866343))
                   .Append(header.GetChannelMapping(i)).Append(']');
        }

        // This final bracket closes the whole list, while each entry's own ']' is added inside the
        // loop.
        string text = builder.Append(']').ToString();
        return text;
    }
}

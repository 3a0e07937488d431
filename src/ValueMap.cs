/// <summary>
/// Base for maps that pair a source and a target transform with an index array, a kind code and a
/// label; MapIndex converts a byte through the source transform only.
/// </summary>
internal abstract class ValueMap {
    public BlockTransform Source;
    public BlockTransform Target;
    public int[] Indices;
    private string label;
    private int kind;
    public ValueMap(BlockTransform source, int kind, BlockTransform target, int[] indices, string label) {
        Source = source;
        this.kind = kind;
        Target = target;
        Indices = indices;
        this.label = label;
    }
    public string GetLabel() {
        return label;
    }
    public int GetKind() {
        return kind;
    }
    public int MapIndex(byte value) {
        int mapped = Source.Map(value);
        return mapped;
    }
}

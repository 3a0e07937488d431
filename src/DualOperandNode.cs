/// <summary>
/// Holds a left data source and an optional right rule. It is built either from a parsed argument
/// list or directly from the two parts, and it writes them back out as a syntax group that starts
/// with the count 3.
/// </summary>
internal sealed class DualOperandNode : Expression {
    private DataSource leftOperand;
    private Rule rightOperand;
    public DualOperandNode(ArgumentList arguments) {
        BigNumber count = ((CountValue)arguments[0]).GetValue();
        // Rejects the list unless its leading count value gives 3 through xkv; the exception text
        // comes from the string table.
        bool invalid = !(count.xkv() == 3);
        if (invalid) {
            throw new System.ArgumentException(StringTable.GetString2(1267987531));
        }
        leftOperand = DataSource.GetInstance(arguments[1]);
        // The right operand is parsed only when the list has exactly three entries; otherwise it
        // stays null, and ToAsn1Object then leaves it out.
        bool hasRight = arguments.GetCount() == 3;
        if (hasRight) {
            rightOperand = Rule.Parse(arguments[2]);
        }
    }
    public DualOperandNode(DataSource left, Rule right) {
        leftOperand = left;
        rightOperand = right;
    }
    public DataSource GetLeftOperand() {
        return leftOperand;
    }
    public Rule GetRightOperand() {
        return rightOperand;
    }
    public override Node2 ToAsn1Object() {
        // Output starts with the count 3 and the left operand, the same order the list constructor
        // reads them in.
        NodeCollection2 nodes = new NodeCollection2(new Expression[]{new CountValue(3), leftOperand});
        bool hasRight = rightOperand != null;
        if (hasRight) {
            nodes.Add(new Expression[]{rightOperand});
        }
        Node2 group = new SyntaxGroup(nodes);
        return group;
    }
}

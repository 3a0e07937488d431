/*
 * Builds a tree of formula nodes, each with a kind, text, weight, number, an optional ValueBuilder
 * payload, a parent link and a growable child array. CloneWith and CloneWithSix make deep copies,
 * passing their arguments to the payload's Transform at every level. Children are added at the end
 * or the front, removed by 0-based position and read by a 1-based indexer.
 */
using System;

internal sealed class FormulaNode {
    private ElementType kind;
    private string text;
    private double weight;
    private int number;
    private ValueBuilder data;
    private FormulaNode parent;
    private FormulaNode[] children;
    private int childCount;

    public FormulaNode() {
        kind = default(ElementType);
        childCount = 0;
        // Starts with room for three children; Grow adds three slots at a time, so capacity goes
        // 3, 6, 9.
        children = new FormulaNode[3];
    }

    public FormulaNode(ElementType kind, string text) : this() {
        this.kind = kind;
        this.text = text;
    }

    /// <summary>
    /// A plain deep copy: CloneWith with both arguments 0.
    /// </summary>
    public FormulaNode vka() {
        return CloneWith(0, 0);
    }

    public FormulaNode CloneWith(int first, int second) {
        FormulaNode copy = new FormulaNode();
        if (data != null) {
            copy.data = data.Transform(first, second);
        }
        copy.kind = kind;
        copy.text = text;
        copy.weight = weight;
        copy.number = number;
        // Children are cloned recursively and attached with vkb, which sets each copy's parent;
        // the returned root copy itself has no parent.
        for (int i = 1; i <= ajzf(); i++) {
            copy.vkb(this[i].CloneWith(first, second));
        }
        return copy;
    }

    public FormulaNode CloneWithSix(int a, int b, int c, int d, int e, int f) {
        FormulaNode copy = new FormulaNode();
        if (data != null) {
            copy.data = data.Transform(a, b, c, d, e, f);
        }
        copy.kind = kind;
        copy.text = text;
        copy.weight = weight;
        copy.number = number;
        for (int i = 1; i <= ajzf(); i++) {
            copy.vkb(this[i].CloneWithSix(a, b, c, d, e, f));
        }
        return copy;
    }

    private void Grow() {
        FormulaNode[] larger = new FormulaNode[children.Length + 3];
        Array.Copy(children, larger, children.Length);
        children = larger;
    }

    public FormulaNode GetParent() {
        return parent;
    }

    public void SetParent(FormulaNode value) {
        parent = value;
    }

    public void vkb(FormulaNode child) {
        if (children.Length <= childCount) {
            Grow();
        }
        children[childCount] = child;
        // The child is not removed from any earlier parent's array; only its parent link moves
        // here.
        child.SetParent(this);
        childCount++;
    }

    /// <summary>
    /// Takes a 0-based index, unlike the 1-based indexer, and ignores out-of-range values. Removing
    /// index 1 from A,B,C leaves A,C and clears the old last slot. The removed child's parent link
    /// is left as it was.
    /// </summary>
    public void ajzl(int index) {
        if (index >= 0 && index < childCount) {
            for (int i = index + 1; i < childCount; i++) {
                children[i - 1] = children[i];
            }
            children[childCount - 1] = null;
            childCount--;
        }
    }

    /// <summary>
    /// Inserts at the front, shifting existing children one place right. vkb(child) appends at the
    /// end instead.
    /// </summary>
    public void vkc(FormulaNode child) {
        if (children.Length <= childCount) {
            Grow();
        }
        // Shifts from the end backwards so no child is overwritten before it has been moved.
        for (int i = childCount; i > 0; i--) {
            children[i] = children[i - 1];
        }
        children[0] = child;
        child.SetParent(this);
        childCount++;
    }

    public int ajzf() {
        return childCount;
    }

    public string GetText() {
        return text;
    }

    public void vka(string value) {
        text = value;
    }

    public int ajzk() {
        return number;
    }

    public void vkb(int value) {
        number = value;
    }

    public ValueBuilder ajzh() {
        return data;
    }

    public void vka(ValueBuilder value) {
        data = value;
    }

    public ElementType ajzi() {
        return kind;
    }

    public void vka(ElementType value) {
        kind = value;
    }

    public double GetWeight() {
        return weight;
    }

    public void vka(double value) {
        weight = value;
    }

    /// <summary>
    /// Valid indexes are 1 to ajzf(); 0, negatives or anything larger throw.
    /// </summary>
    public FormulaNode this[int index] {
        get {
            if (index > 0 && !(index > ajzf())) {
                return children[index - 1];
            }
            throw new Exception(StringTable.GetString2(1268162726));
        }
    }
}

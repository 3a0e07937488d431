/// <summary>
/// Holds a checkbox's state: a plain default flag, an optional number and a nullable checked value.
/// The three vjr overloads are setters picked by argument type, and CopyFrom copies all three
/// fields after the base copy.
/// </summary>
internal sealed class CheckBoxProperties : PropertyHolderBase {
    private bool flag;
    private double? number;
    private bool? nullableFlag;

    internal CheckBoxProperties(ElementWrapper owner) : base(owner) {
    }

    protected override object GetDisplayValueCore() {
        // An unset checked value falls back to the default flag, so the display value is never
        // null, while the raw value below can be.
        return nullableFlag.HasValue ? nullableFlag : new bool?(flag);
    }

    public bool GetDefault() {
        return flag;
    }

    public void vjr(bool value) {
        flag = value;
    }

    public double? GetNumber() {
        return number;
    }

    public void vjr(double? value) {
        number = value;
    }

    protected override object GetRawValueCore() {
        return nullableFlag;
    }

    public bool? GetChecked() {
        return nullableFlag;
    }

    public void vjr(bool? value) {
        nullableFlag = value;
    }

    public override void Initialize() {
        nullableFlag = null;
    }

    internal override void CopyFrom(PropertyHolderBase source) {
        base.CopyFrom(source);
        CheckBoxProperties other = (CheckBoxProperties)source;
        flag = other.flag;
        number = other.number;
        nullableFlag = other.nullableFlag;
    }
}

/// <summary>
/// The kind of a formula tree node: an operator (in the order of their token codes 0x03 to 0x15),
/// an operand, a function call or a reference.
/// </summary>
internal enum ElementType
{
    Add,
    Subtract,
    Multiply,
    Divide,
    Power,
    Concat,
    LessThan,
    LessOrEqual,
    Equal,
    GreaterOrEqual,
    GreaterThan,
    NotEqual,
    Intersection,
    Union,
    UnaryPlus,
    UnaryMinus,
    Percent,
    Parentheses,
    MissingArgument,
    String,
    Boolean,
    Number,
    Function,
    MemFunction,
    Name,
    Reference,
}

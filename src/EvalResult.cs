/// <summary>
/// The outcome of evaluating a formula or a worksheet function. The errors carry the BIFF error
/// codes (#NULL! 0x00, #DIV/0! 0x07, #VALUE! 0x0F, #REF! 0x17, #NAME? 0x1D, #NUM! 0x24, #N/A 0x2A),
/// since a formula record stores its error result as that byte; a failed conversion is a #VALUE!.
/// </summary>
internal enum EvalResult
{
    Success = -1,
    NullError = 0x00,
    DivisionByZero = 0x07,
    ValueError = 0x0F,
    ConversionFailed = ValueError,
    RefError = 0x17,
    NameError = 0x1D,
    NumError = 0x24,
    NotAvailable = 0x2A,
    /// <summary>A function this evaluator does not compute; no error value is stored for it.</summary>
    UnknownFunction = 0x100,
}

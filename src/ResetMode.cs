/// <summary>
/// How a JPEG compression pass uses the coefficient buffer: straight through to the entropy
/// encoder, saving the whole image while passing it on (a first pass), or writing out what an
/// earlier pass saved (the later passes).
/// </summary>
internal enum ResetMode
{
    PassThrough = 0,
    SaveAndPass,
    CrankDestination
}

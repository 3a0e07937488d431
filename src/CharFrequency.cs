/// <summary>
/// Character-frequency analysis of EUC-KR text (the analyser of the Ude package): how many of the
/// two-byte characters seen are among the common ones.
/// </summary>
internal sealed class CharFrequency : Ude.Core.EUCKRDistributionAnalyser
{
    /// <summary>Feeds one complete character of length bytes at offset.</summary>
    internal void HandleData(byte[] buffer, int offset, int length)
    {
        HandleOneChar(buffer, offset, length);
    }
}

/// <summary>
/// Hiragana-context analysis of Shift_JIS text (the analyser of the Ude package).
/// </summary>
internal sealed class ContextAnalyser : Ude.Core.SJISContextAnalyser
{
}

/// <summary>
/// Character-frequency analysis of Shift_JIS text (the analyser of the Ude package).
/// </summary>
internal sealed class DistributionAnalyser : Ude.Core.SJISDistributionAnalyser
{
}

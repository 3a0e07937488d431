internal sealed class ArchiveEntry: FontMetrics
{
}

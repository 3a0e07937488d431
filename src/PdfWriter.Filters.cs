/// <summary>
/// The tests and keys the writer picks its objects with.
/// </summary>
internal sealed partial class PdfWriter
{
    private sealed partial class DelegateCache
    {
        /// <summary>A signature field among the form fields (then no other is added).</summary>
        public bool MatchResource(PdfObjectBase resource)
        {
            return resource is SignatureField;
        }

        /// <summary>The signature field to sign.</summary>
        public bool MatchAnnotation(PdfObjectBase resource)
        {
            return resource is SignatureField;
        }

        /// <summary>Cross-reference entries go in object number order.</summary>
        public int SelectKey(XrefEntry entry)
        {
            return entry.EntryNumber;
        }
    }
}

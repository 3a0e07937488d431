using System.IO;

/// <summary>
/// Parses a signed package header and resolves its document through the cipher registry.
/// </summary>
internal sealed class DocumentLoader
{
    public DocumentLoader(byte[] data) : this(DataAdapter.tvm(data))
    {
    }
    public DocumentLoader(Stream stream) : this(DataAdapter.tvm(stream))
    {
    }
    public DocumentLoader(DataSource source)
    {
        this.Source = source;
        PackageHeader header = PackageHeader.skk(source.akxf());
        this.signature = header.ajmb();
        Annotation annotation = header.ajmc();
        ComponentSpec componentSpec = header.ajmd();
        this.parameters = componentSpec.aiau();
        // The context gives the registry a way back to this loader while the document is built.
        DocumentSourceBase context = new DocumentLoader.LoaderContext(this);
        this.Document = CipherRegistry.kpx(annotation, context);
        this.contentAnnotation = header.skl();
        this.signatureBytes = header.ajme().__ne7e203003facc5fece71e611();
        this.trailerAnnotation = header.skm();
    }
    internal ResultDocument Document;
    internal DataSource Source;
    private HeaderSignature signature;
    private AlgorithmParameters parameters;
    private Annotation contentAnnotation;
    private byte[] signatureBytes;
    private Annotation trailerAnnotation;
    private sealed class LoaderContext : DocumentSourceBase
    {
        internal LoaderContext(DocumentLoader owner)
        {
            this.owner = owner;
        }
        private readonly DocumentLoader owner;
    }
}

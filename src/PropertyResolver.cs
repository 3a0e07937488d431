/// <summary>
/// A try-style callback that reports success and yields the value through out.
/// </summary>
internal delegate bool PropertyResolver<T>(FormatBase format, out T value, object[] args);

/// <summary>
/// A Windows language identifier (LCID); other values are used through casts.
/// </summary>
internal enum LanguageId
{
	/// <summary>No particular language.</summary>
	Default = 1024,
}

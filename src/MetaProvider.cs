/*
 * Reads the generator's name, version and company from the attributes of the assembly holding
 * MetaProvider, putting in the assembly's simple name or an empty string where an attribute or
 * version is missing.
 */
using System.Reflection;

/// <summary>What a written file names as its generator: the program's name and version, and its maker.</summary>
internal static class MetaProvider
{
    public static void sqa(out string name, out string version, out string company)
    {
        Assembly assembly = typeof(MetaProvider).Assembly;
        AssemblyName assemblyName = assembly.GetName();
        AssemblyProductAttribute product = (AssemblyProductAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
        AssemblyCompanyAttribute maker = (AssemblyCompanyAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute));
        // An empty product name also falls back to the assembly name.
        name = product != null && !string.IsNullOrEmpty(product.Product) ? product.Product : assemblyName.Name;
        version = assemblyName.Version == null ? string.Empty : assemblyName.Version.ToString();
        company = maker == null ? string.Empty : maker.Company;
    }
}

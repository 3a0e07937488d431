/*
 * Holds a fixed set of XML namespaces, each converted implicitly from a string-table entry in the
 * static constructor, plus a lookup from prefix strings to five of them. It also has helpers that
 * create empty XElements in the default namespace, in a given namespace or in no namespace. The
 * static constructor runs before any member is first used, so the helpers always see
 * DefaultNamespace already set. All fields are public, mutable statics, so any reassignment is
 * visible to every caller.
 */
using System.Collections.Generic;
using System.Xml.Linq;

internal static class NamespaceRegistry
{
    /// <summary>
    /// Read by the one-argument CreateElement overload.
    /// </summary>
    public static XNamespace DefaultNamespace;
    public static XNamespace Namespace2;
    public static XNamespace Namespace3;

    public static XNamespace Namespace4;

    public static XNamespace Namespace5;

    public static XNamespace Namespace6;

    public static XNamespace Namespace7;

    public static XNamespace Namespace8;

    public static XNamespace Namespace9;

    public static XNamespace Namespace10;

    public static XNamespace Namespace11;
    public static XNamespace Namespace12;
    public static XNamespace Namespace13;
    public static XNamespace Namespace14;
    public static XNamespace Namespace15;
    public static XNamespace Namespace16;
    public static XNamespace Namespace17;
    public static XNamespace Namespace18;
    public static XNamespace Namespace19;
    public static XNamespace Namespace20;
    public static XNamespace Namespace21;

    public static XNamespace Namespace22;

    public static XNamespace Namespace23;
    public static XNamespace Namespace24;
    public static XNamespace Namespace25;
    public static XNamespace EmptyNamespace;

    /// <summary>
    /// Only DefaultNamespace, Namespace7, Namespace8, Namespace9 and Namespace11 are registered by
    /// prefix; every other namespace is reachable only through its field.
    /// </summary>
    public static Dictionary<string, XNamespace> NamespaceByPrefix;
    static NamespaceRegistry()
    {
        DefaultNamespace = StringTable.GetString2(1267809846);
        Namespace2 = StringTable.GetString2(1267810283);
        Namespace3 = StringTable.GetString2(1267810216);
        Namespace4 = StringTable.GetString2(1267810150);
        Namespace5 = StringTable.GetString2(1267820405);
        Namespace6 = StringTable.GetString2(1267810085);
        Namespace7 = StringTable.GetString2(1267808466);
        Namespace8 = StringTable.GetString2(1267808397);
        Namespace9 = StringTable.GetString2(1267808325);
        Namespace10 = StringTable.GetString2(1267808765);
        Namespace11 = StringTable.GetString2(1267808702);
        Namespace12 = StringTable.GetString2(1267808634);
        Namespace13 = StringTable.GetString2(1267808581);
        Namespace14 = StringTable.GetString2(1267808535);
        Namespace15 = StringTable.GetString2(1267809003);
        Namespace16 = StringTable.GetString2(1267808967);
        Namespace17 = StringTable.GetString2(1267808908);
        Namespace18 = StringTable.GetString2(1267808841);
        Namespace19 = StringTable.GetString2(1267822294);
        Namespace20 = StringTable.GetString2(1267808783);
        Namespace21 = StringTable.GetString2(1267809252);
        Namespace22 = StringTable.GetString2(1267809174);
        Namespace23 = StringTable.GetString2(1267809135);
        Namespace24 = StringTable.GetString2(1267809103);
        Namespace25 = StringTable.GetString2(1267810085);
        EmptyNamespace = string.Empty;
        NamespaceByPrefix = new Dictionary<string, XNamespace>();
        // Dictionary.Add throws on a duplicate key, so these prefix strings must be distinct;
        // otherwise type initialisation fails and every later access to the class throws
        // TypeInitializationException.
        NamespaceByPrefix.Add(StringTable.GetString2(1267767509), DefaultNamespace);
        NamespaceByPrefix.Add(StringTable.GetString2(1267809055), Namespace7);
        NamespaceByPrefix.Add(StringTable.GetString2(1267816295), Namespace8);
        NamespaceByPrefix.Add(StringTable.GetString2(1267816285), Namespace9);
        NamespaceByPrefix.Add(StringTable.GetString2(1267809046), Namespace11);
    }
    public static XElement CreateElement(string localName)
    {
        // XName.Get combines the local name with the namespace URI; the new element has no
        // attributes or children.
        return new XElement(XName.Get(localName, DefaultNamespace.NamespaceName));
    }
    public static XElement CreateElement(string localName, XNamespace ns)
    {
        // ns must not be null, because its NamespaceName is read.
        return new XElement(XName.Get(localName, ns.NamespaceName));
    }
    public static XElement CreateElementWithoutNamespace(string localName)
    {
        // The name carries no namespace, unlike the names from the other two overloads.
        return new XElement(XName.Get(localName));
    }
}

internal static partial class ChartFactory
{
    /// <summary>
    /// Maps each style kind to the delegate that builds it. The static constructor fills it with
    /// 124 entries, and CreateStyle reads it with TryGetValue, so a kind with no entry yields null
    /// instead of an exception. Dictionary.Add throws ArgumentException on a repeated key. Listing
    /// one kind twice would therefore make the static constructor fail, and the runtime would then
    /// report a TypeInitializationException on the first use of ChartFactory.
    /// </summary>
    private static System.Collections.Generic.Dictionary<ChartElementKind, ChartFactory.StyleFactory> styleFactories;

    /// <summary>
    /// Display names for the style kinds, kept apart from the factories. The constructor gives it
    /// every kind of styleFactories and the Extended kinds, which have no factory, so a kind added
    /// to styleFactories should be added here too.
    /// </summary>
    public static System.Collections.Generic.Dictionary<ChartElementKind, string> layerNames;

    /// <summary>
    /// Builds one built-in style for the given document.
    /// </summary>
    internal delegate IChart StyleFactory(DocumentModel document);

    /// <summary>
    /// Builds the built-in style of the given kind for the document and gives it the kind's display
    /// name. A kind with no factory gives null.
    /// </summary>
    internal static IChart CreateStyle(ChartElementKind kind, DocumentModel document)
    {
        // The factory lookup comes first. A kind missing from styleFactories returns null at once,
        // so layerNames is never read for it.
        ChartFactory.StyleFactory factory;
        if (!ChartFactory.styleFactories.TryGetValue(kind, out factory))
            return null;
        // The document is passed in so that derived styles can fetch their base style through
        // document.alqm().adlo. Each factory shown here ends by returning an object it has just
        // built with new, so two calls for the same kind give two separate instances.
        IChart style = factory(document);
        // The name is read with the indexer, not TryGetValue. A kind that has a factory but no
        // layerNames entry would throw KeyNotFoundException here, after the style has already been
        // built. Example: CreateStyle(PolygonDashed, doc) runs CreatePolygonDashed, which builds
        // an OwnerBinding based on EmptyPolygon. It then passes layerNames[PolygonDashed] to
        // SetName. Every factory here builds its object from the same string-table id, and this
        // call follows that construction.
        style.SetName(ChartFactory.layerNames[kind]);
        return style;
    }

    /// <summary>
    /// The runtime runs this once, before the first access to any static member of ChartFactory, so
    /// both dictionaries are complete before CreateStyle can read them. styleFactories is filled
    /// first and layerNames second. The two blocks list the same kinds in the same order, which
    /// keeps the two maps in step: a kind added to one block needs a matching line in the other.
    /// </summary>
    static ChartFactory()
    {
        // Each entry wraps a static method with the DocumentModel-to-IChart shape of StyleFactory.
        // A method with any other signature would fail to compile at its Add line, so the delegate
        // type is what holds the family of factories together.
        ChartFactory.styleFactories = new System.Collections.Generic.Dictionary<ChartElementKind, ChartFactory.StyleFactory>();
        // The first twenty-eight kinds, from EmptyPolygon to RouteCompositeAlt, are served by the
        // Create methods defined below. They fall into three groups by the object they build:
        // OwnerBinding for the polygon kinds, ListLevelDefinition for the point and marker kinds,
        // and TableElement for the route kinds.
        ChartFactory.styleFactories.Add(ChartElementKind.EmptyPolygon, new ChartFactory.StyleFactory(ChartFactory.CreateEmptyPolygon));
        ChartFactory.styleFactories.Add(ChartElementKind.PolygonSolid, new ChartFactory.StyleFactory(ChartFactory.CreatePolygonSolid));
        ChartFactory.styleFactories.Add(ChartElementKind.PolygonFilled, new ChartFactory.StyleFactory(ChartFactory.CreatePolygonFilled));
        ChartFactory.styleFactories.Add(ChartElementKind.PolygonOutlined, new ChartFactory.StyleFactory(ChartFactory.CreatePolygonOutlined));
        ChartFactory.styleFactories.Add(ChartElementKind.PolygonBorderedAlt, new ChartFactory.StyleFactory(ChartFactory.CreatePolygonBorderedAlt));
        ChartFactory.styleFactories.Add(ChartElementKind.PolygonDashed, new ChartFactory.StyleFactory(ChartFactory.CreatePolygonDashed));
        ChartFactory.styleFactories.Add(ChartElementKind.PolygonDashedThick, new ChartFactory.StyleFactory(ChartFactory.CreatePolygonDashedThick));
        ChartFactory.styleFactories.Add(ChartElementKind.PolygonTranslucent, new ChartFactory.StyleFactory(ChartFactory.CreatePolygonTranslucent));
        // From PointEmpty to MarkerPlain, every factory builds a ListLevelDefinition. PointEmpty
        // is the base that most of the others pass to adxh.
        ChartFactory.styleFactories.Add(ChartElementKind.PointEmpty, new ChartFactory.StyleFactory(ChartFactory.CreatePointEmpty));
        ChartFactory.styleFactories.Add(ChartElementKind.PointLabeled, new ChartFactory.StyleFactory(ChartFactory.CreatePointLabeled));
        ChartFactory.styleFactories.Add(ChartElementKind.PointLabeledSmall, new ChartFactory.StyleFactory(ChartFactory.CreatePointLabeledSmall));
        ChartFactory.styleFactories.Add(ChartElementKind.PointLabeledMedium, new ChartFactory.StyleFactory(ChartFactory.CreatePointLabeledMedium));
        ChartFactory.styleFactories.Add(ChartElementKind.PointLabeledBold, new ChartFactory.StyleFactory(ChartFactory.CreatePointLabeledBold));
        ChartFactory.styleFactories.Add(ChartElementKind.PointPlain, new ChartFactory.StyleFactory(ChartFactory.CreatePointPlain));
        ChartFactory.styleFactories.Add(ChartElementKind.PointPlainBold, new ChartFactory.StyleFactory(ChartFactory.CreatePointPlainBold));
        ChartFactory.styleFactories.Add(ChartElementKind.PointAccent, new ChartFactory.StyleFactory(ChartFactory.CreatePointAccent));
        ChartFactory.styleFactories.Add(ChartElementKind.PointAccentLarge, new ChartFactory.StyleFactory(ChartFactory.CreatePointAccentLarge));
        ChartFactory.styleFactories.Add(ChartElementKind.PointAccentBold, new ChartFactory.StyleFactory(ChartFactory.CreatePointAccentBold));
        ChartFactory.styleFactories.Add(ChartElementKind.PointCallout, new ChartFactory.StyleFactory(ChartFactory.CreatePointCallout));
        ChartFactory.styleFactories.Add(ChartElementKind.PointHalo, new ChartFactory.StyleFactory(ChartFactory.CreatePointHalo));
        ChartFactory.styleFactories.Add(ChartElementKind.TextMarker, new ChartFactory.StyleFactory(ChartFactory.CreateTextMarker));
        ChartFactory.styleFactories.Add(ChartElementKind.IconMarker, new ChartFactory.StyleFactory(ChartFactory.CreateIconMarker));
        ChartFactory.styleFactories.Add(ChartElementKind.LabeledMarker, new ChartFactory.StyleFactory(ChartFactory.CreateLabeledMarker));
        ChartFactory.styleFactories.Add(ChartElementKind.MarkerPlain, new ChartFactory.StyleFactory(ChartFactory.CreateMarkerPlain));
        // The four route kinds build TableElement objects. RouteEmpty is the base that the other
        // three pass to AddChild.
        ChartFactory.styleFactories.Add(ChartElementKind.RouteEmpty, new ChartFactory.StyleFactory(ChartFactory.CreateRouteEmpty));
        ChartFactory.styleFactories.Add(ChartElementKind.RouteStyled, new ChartFactory.StyleFactory(ChartFactory.CreateRouteStyled));
        ChartFactory.styleFactories.Add(ChartElementKind.RouteComposite, new ChartFactory.StyleFactory(ChartFactory.CreateRouteComposite));
        ChartFactory.styleFactories.Add(ChartElementKind.RouteCompositeAlt, new ChartFactory.StyleFactory(ChartFactory.CreateRouteCompositeAlt));
        // From TerrainStyle through MarkerStyle the factories are Build methods rather than Create
        // methods. The delegate type treats both kinds of name the same.
        ChartFactory.styleFactories.Add(ChartElementKind.TerrainStyle, new ChartFactory.StyleFactory(ChartFactory.BuildTerrainStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.WaterStyle, new ChartFactory.StyleFactory(ChartFactory.BuildWaterStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.ForestStyle, new ChartFactory.StyleFactory(ChartFactory.BuildForestStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.DesertStyle, new ChartFactory.StyleFactory(ChartFactory.BuildDesertStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.UrbanStyle, new ChartFactory.StyleFactory(ChartFactory.BuildUrbanStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.RoadLabelStyle, new ChartFactory.StyleFactory(ChartFactory.BuildRoadLabelStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.RoadHighlightStyle, new ChartFactory.StyleFactory(ChartFactory.BuildRoadHighlightStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.RailStyle, new ChartFactory.StyleFactory(ChartFactory.BuildRailStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.HighwayStyle, new ChartFactory.StyleFactory(ChartFactory.BuildHighwayStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.TrailStyle, new ChartFactory.StyleFactory(ChartFactory.BuildTrailStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.BoundaryStyle, new ChartFactory.StyleFactory(ChartFactory.BuildBoundaryStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.ParkStyle, new ChartFactory.StyleFactory(ChartFactory.BuildParkStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.MarkerStyle, new ChartFactory.StyleFactory(ChartFactory.BuildMarkerStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.StyledChart01, new ChartFactory.StyleFactory(ChartFactory.CreateStyledChart01));
        ChartFactory.styleFactories.Add(ChartElementKind.StyledChart02, new ChartFactory.StyleFactory(ChartFactory.CreateStyledChart02));
        ChartFactory.styleFactories.Add(ChartElementKind.StyledChart03, new ChartFactory.StyleFactory(ChartFactory.CreateStyledChart03));
        ChartFactory.styleFactories.Add(ChartElementKind.StyledChart04, new ChartFactory.StyleFactory(ChartFactory.CreateStyledChart04));
        ChartFactory.styleFactories.Add(ChartElementKind.StyledChart05, new ChartFactory.StyleFactory(ChartFactory.CreateStyledChart05));
        ChartFactory.styleFactories.Add(ChartElementKind.StyledChart06, new ChartFactory.StyleFactory(ChartFactory.CreateStyledChart06));
        ChartFactory.styleFactories.Add(ChartElementKind.StyledChart07, new ChartFactory.StyleFactory(ChartFactory.CreateStyledChart07));
        ChartFactory.styleFactories.Add(ChartElementKind.StyledChart08, new ChartFactory.StyleFactory(ChartFactory.CreateStyledChart08));
        ChartFactory.styleFactories.Add(ChartElementKind.StyledChart09, new ChartFactory.StyleFactory(ChartFactory.CreateStyledChart09));
        ChartFactory.styleFactories.Add(ChartElementKind.StyledChart10, new ChartFactory.StyleFactory(ChartFactory.CreateStyledChart10));
        ChartFactory.styleFactories.Add(ChartElementKind.StyledChart11, new ChartFactory.StyleFactory(ChartFactory.CreateStyledChart11));
        // HighlightChart is served by BuildHighlightChart. DefaultHighlightChart, further down, is
        // served by CreateHighlightChart. The names are close, but these are two separate methods.
        ChartFactory.styleFactories.Add(ChartElementKind.PrimaryChart, new ChartFactory.StyleFactory(ChartFactory.BuildPrimaryChart));
        ChartFactory.styleFactories.Add(ChartElementKind.SecondaryChart, new ChartFactory.StyleFactory(ChartFactory.BuildSecondaryChart));
        ChartFactory.styleFactories.Add(ChartElementKind.TertiaryChart, new ChartFactory.StyleFactory(ChartFactory.BuildTertiaryChart));
        ChartFactory.styleFactories.Add(ChartElementKind.OutlinedChart, new ChartFactory.StyleFactory(ChartFactory.BuildOutlinedChart));
        ChartFactory.styleFactories.Add(ChartElementKind.GradientChart, new ChartFactory.StyleFactory(ChartFactory.BuildGradientChart));
        ChartFactory.styleFactories.Add(ChartElementKind.BorderedChart, new ChartFactory.StyleFactory(ChartFactory.BuildBorderedChart));
        ChartFactory.styleFactories.Add(ChartElementKind.MutedChart, new ChartFactory.StyleFactory(ChartFactory.BuildMutedChart));
        ChartFactory.styleFactories.Add(ChartElementKind.AccentChart, new ChartFactory.StyleFactory(ChartFactory.BuildAccentChart));
        ChartFactory.styleFactories.Add(ChartElementKind.HighlightChart, new ChartFactory.StyleFactory(ChartFactory.BuildHighlightChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteOneChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteOneChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteTwoChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteTwoChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteThreeChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteThreeChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteFourChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteFourChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteFiveChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteFiveChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteSixChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteSixChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteSevenChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteSevenChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteOneLayeredChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteOneLayeredChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteTwoLayeredChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteTwoLayeredChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteThreeLayeredChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteThreeLayeredChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteFourLayeredChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteFourLayeredChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteFiveLayeredChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteFiveLayeredChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PaletteSixLayeredChart, new ChartFactory.StyleFactory(ChartFactory.CreatePaletteSixLayeredChart));
        ChartFactory.styleFactories.Add(ChartElementKind.BaseChart, new ChartFactory.StyleFactory(ChartFactory.CreateBaseChart));
        ChartFactory.styleFactories.Add(ChartElementKind.SlateChart, new ChartFactory.StyleFactory(ChartFactory.CreateSlateChart));
        ChartFactory.styleFactories.Add(ChartElementKind.SageChart, new ChartFactory.StyleFactory(ChartFactory.CreateSageChart));
        ChartFactory.styleFactories.Add(ChartElementKind.OliveChart, new ChartFactory.StyleFactory(ChartFactory.CreateOliveChart));
        ChartFactory.styleFactories.Add(ChartElementKind.SandChart, new ChartFactory.StyleFactory(ChartFactory.CreateSandChart));
        ChartFactory.styleFactories.Add(ChartElementKind.MistChart, new ChartFactory.StyleFactory(ChartFactory.CreateMistChart));
        ChartFactory.styleFactories.Add(ChartElementKind.StoneChart, new ChartFactory.StyleFactory(ChartFactory.CreateStoneChart));
        ChartFactory.styleFactories.Add(ChartElementKind.AmberChart, new ChartFactory.StyleFactory(ChartFactory.CreateAmberChart));
        // This kind's name does not match its method name: DefaultHighlightChart maps to
        // CreateHighlightChart, not to a method named after the kind. Keep this pairing in mind
        // when renaming either one.
        ChartFactory.styleFactories.Add(ChartElementKind.DefaultHighlightChart, new ChartFactory.StyleFactory(ChartFactory.CreateHighlightChart));
        ChartFactory.styleFactories.Add(ChartElementKind.TealHighlightChart, new ChartFactory.StyleFactory(ChartFactory.CreateTealHighlightChart));
        ChartFactory.styleFactories.Add(ChartElementKind.OchreHighlightChart, new ChartFactory.StyleFactory(ChartFactory.CreateOchreHighlightChart));
        ChartFactory.styleFactories.Add(ChartElementKind.RoseHighlightChart, new ChartFactory.StyleFactory(ChartFactory.CreateRoseHighlightChart));
        ChartFactory.styleFactories.Add(ChartElementKind.SlateHighlightChart, new ChartFactory.StyleFactory(ChartFactory.CreateSlateHighlightChart));
        ChartFactory.styleFactories.Add(ChartElementKind.PlumHighlightChart, new ChartFactory.StyleFactory(ChartFactory.CreatePlumHighlightChart));
        ChartFactory.styleFactories.Add(ChartElementKind.AccentChartStyle, new ChartFactory.StyleFactory(ChartFactory.CreateAccentChartStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.MutedGrayChartStyle, new ChartFactory.StyleFactory(ChartFactory.CreateMutedGrayChartStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.SlateChartStyle, new ChartFactory.StyleFactory(ChartFactory.CreateSlateChartStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.SageChartStyle, new ChartFactory.StyleFactory(ChartFactory.CreateSageChartStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.AmberChartStyle, new ChartFactory.StyleFactory(ChartFactory.CreateAmberChartStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.PlumChartStyle, new ChartFactory.StyleFactory(ChartFactory.CreatePlumChartStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.TealChartStyle, new ChartFactory.StyleFactory(ChartFactory.CreateTealChartStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.WarmAccentChartStyle, new ChartFactory.StyleFactory(ChartFactory.CreateWarmAccentChartStyle));
        ChartFactory.styleFactories.Add(ChartElementKind.PlainChartStyle, new ChartFactory.StyleFactory(ChartFactory.CreatePlainChartStyle));
        // Extended01 to Extended27 map, one to one and in order, to the members nrt through nst.
        ChartFactory.styleFactories.Add(ChartElementKind.Extended01, new ChartFactory.StyleFactory(ChartFactory.nrt));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended02, new ChartFactory.StyleFactory(ChartFactory.nru));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended03, new ChartFactory.StyleFactory(ChartFactory.nrv));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended04, new ChartFactory.StyleFactory(ChartFactory.nrw));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended05, new ChartFactory.StyleFactory(ChartFactory.nrx));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended06, new ChartFactory.StyleFactory(ChartFactory.nry));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended07, new ChartFactory.StyleFactory(ChartFactory.nrz));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended08, new ChartFactory.StyleFactory(ChartFactory.nsa));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended09, new ChartFactory.StyleFactory(ChartFactory.nsb));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended10, new ChartFactory.StyleFactory(ChartFactory.nsc));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended11, new ChartFactory.StyleFactory(ChartFactory.nsd));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended12, new ChartFactory.StyleFactory(ChartFactory.nse));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended13, new ChartFactory.StyleFactory(ChartFactory.nsf));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended14, new ChartFactory.StyleFactory(ChartFactory.nsg));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended15, new ChartFactory.StyleFactory(ChartFactory.nsh));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended16, new ChartFactory.StyleFactory(ChartFactory.nsi));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended17, new ChartFactory.StyleFactory(ChartFactory.nsj));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended18, new ChartFactory.StyleFactory(ChartFactory.nsk));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended19, new ChartFactory.StyleFactory(ChartFactory.nsl));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended20, new ChartFactory.StyleFactory(ChartFactory.nsm));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended21, new ChartFactory.StyleFactory(ChartFactory.nsn));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended22, new ChartFactory.StyleFactory(ChartFactory.nso));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended23, new ChartFactory.StyleFactory(ChartFactory.nsp));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended24, new ChartFactory.StyleFactory(ChartFactory.nsq));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended25, new ChartFactory.StyleFactory(ChartFactory.nsr));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended26, new ChartFactory.StyleFactory(ChartFactory.nss));
        ChartFactory.styleFactories.Add(ChartElementKind.Extended27, new ChartFactory.StyleFactory(ChartFactory.nst));
        // Each display name comes from StringTable.GetString2 with a numeric id. The lookup runs
        // once per kind here, and CreateStyle reuses the stored string on every call. The field is
        // public and not readonly, so other code can still replace or edit the dictionary after
        // this point.
        ChartFactory.layerNames = new System.Collections.Generic.Dictionary<ChartElementKind, string>();
        ChartFactory.layerNames.Add(ChartElementKind.EmptyPolygon, StringTable.GetString2(1268124047));
        ChartFactory.layerNames.Add(ChartElementKind.PolygonSolid, StringTable.GetString2(1268124010));
        ChartFactory.layerNames.Add(ChartElementKind.PolygonFilled, StringTable.GetString2(1268124005));
        ChartFactory.layerNames.Add(ChartElementKind.PolygonOutlined, StringTable.GetString2(1268123990));
        ChartFactory.layerNames.Add(ChartElementKind.PolygonBorderedAlt, StringTable.GetString2(1268123960));
        ChartFactory.layerNames.Add(ChartElementKind.PolygonDashed, StringTable.GetString2(1268123937));
        ChartFactory.layerNames.Add(ChartElementKind.PolygonDashedThick, StringTable.GetString2(1268123914));
        ChartFactory.layerNames.Add(ChartElementKind.PolygonTranslucent, StringTable.GetString2(1268124402));
        ChartFactory.layerNames.Add(ChartElementKind.PointEmpty, StringTable.GetString2(1268140693));
        ChartFactory.layerNames.Add(ChartElementKind.PointLabeled, StringTable.GetString2(1268152038));
        ChartFactory.layerNames.Add(ChartElementKind.PointLabeledSmall, StringTable.GetString2(1268152022));
        ChartFactory.layerNames.Add(ChartElementKind.PointLabeledMedium, StringTable.GetString2(1268152006));
        ChartFactory.layerNames.Add(ChartElementKind.PointLabeledBold, StringTable.GetString2(1268151990));
        ChartFactory.layerNames.Add(ChartElementKind.PointPlain, StringTable.GetString2(1268151974));
        ChartFactory.layerNames.Add(ChartElementKind.PointPlainBold, StringTable.GetString2(1268151958));
        ChartFactory.layerNames.Add(ChartElementKind.PointAccent, StringTable.GetString2(1268151942));
        ChartFactory.layerNames.Add(ChartElementKind.PointAccentLarge, StringTable.GetString2(1268151926));
        ChartFactory.layerNames.Add(ChartElementKind.PointAccentBold, StringTable.GetString2(1268151910));
        ChartFactory.layerNames.Add(ChartElementKind.PointCallout, StringTable.GetString2(1268137458));
        ChartFactory.layerNames.Add(ChartElementKind.PointHalo, StringTable.GetString2(1268124385));
        ChartFactory.layerNames.Add(ChartElementKind.TextMarker, StringTable.GetString2(1268124370));
        ChartFactory.layerNames.Add(ChartElementKind.IconMarker, StringTable.GetString2(1268135896));
        ChartFactory.layerNames.Add(ChartElementKind.LabeledMarker, StringTable.GetString2(1268124353));
        ChartFactory.layerNames.Add(ChartElementKind.MarkerPlain, StringTable.GetString2(1268124341));
        ChartFactory.layerNames.Add(ChartElementKind.RouteEmpty, StringTable.GetString2(1268124312));
        ChartFactory.layerNames.Add(ChartElementKind.RouteStyled, StringTable.GetString2(1268124301));
        ChartFactory.layerNames.Add(ChartElementKind.RouteComposite, StringTable.GetString2(1268124284));
        ChartFactory.layerNames.Add(ChartElementKind.RouteCompositeAlt, StringTable.GetString2(1268124256));
        ChartFactory.layerNames.Add(ChartElementKind.TerrainStyle, StringTable.GetString2(1268124227));
        ChartFactory.layerNames.Add(ChartElementKind.WaterStyle, StringTable.GetString2(1268124206));
        ChartFactory.layerNames.Add(ChartElementKind.ForestStyle, StringTable.GetString2(1268124169));
        ChartFactory.layerNames.Add(ChartElementKind.DesertStyle, StringTable.GetString2(1268124660));
        ChartFactory.layerNames.Add(ChartElementKind.UrbanStyle, StringTable.GetString2(1268124631));
        ChartFactory.layerNames.Add(ChartElementKind.RoadLabelStyle, StringTable.GetString2(1268124594));
        ChartFactory.layerNames.Add(ChartElementKind.RoadHighlightStyle, StringTable.GetString2(1268124577));
        ChartFactory.layerNames.Add(ChartElementKind.RailStyle, StringTable.GetString2(1268124559));
        ChartFactory.layerNames.Add(ChartElementKind.HighwayStyle, StringTable.GetString2(1268124533));
        ChartFactory.layerNames.Add(ChartElementKind.TrailStyle, StringTable.GetString2(1268124499));
        ChartFactory.layerNames.Add(ChartElementKind.BoundaryStyle, StringTable.GetString2(1268124473));
        ChartFactory.layerNames.Add(ChartElementKind.ParkStyle, StringTable.GetString2(1268124455));
        ChartFactory.layerNames.Add(ChartElementKind.MarkerStyle, StringTable.GetString2(1268124429));
        ChartFactory.layerNames.Add(ChartElementKind.StyledChart01, StringTable.GetString2(1268184316));
        ChartFactory.layerNames.Add(ChartElementKind.StyledChart02, StringTable.GetString2(1268184282));
        ChartFactory.layerNames.Add(ChartElementKind.StyledChart03, StringTable.GetString2(1268184256));
        ChartFactory.layerNames.Add(ChartElementKind.StyledChart04, StringTable.GetString2(1268184238));
        ChartFactory.layerNames.Add(ChartElementKind.StyledChart05, StringTable.GetString2(1268184212));
        ChartFactory.layerNames.Add(ChartElementKind.StyledChart06, StringTable.GetString2(1268184178));
        ChartFactory.layerNames.Add(ChartElementKind.StyledChart07, StringTable.GetString2(1268184152));
        ChartFactory.layerNames.Add(ChartElementKind.StyledChart08, StringTable.GetString2(1268184129));
        ChartFactory.layerNames.Add(ChartElementKind.StyledChart09, StringTable.GetString2(1268184097));
        ChartFactory.layerNames.Add(ChartElementKind.StyledChart10, StringTable.GetString2(1268184065));
        ChartFactory.layerNames.Add(ChartElementKind.StyledChart11, StringTable.GetString2(1268184545));
        ChartFactory.layerNames.Add(ChartElementKind.PrimaryChart, StringTable.GetString2(1268184513));
        ChartFactory.layerNames.Add(ChartElementKind.SecondaryChart, StringTable.GetString2(1268184481));
        ChartFactory.layerNames.Add(ChartElementKind.TertiaryChart, StringTable.GetString2(1268184449));
        ChartFactory.layerNames.Add(ChartElementKind.OutlinedChart, StringTable.GetString2(1268184426));
        ChartFactory.layerNames.Add(ChartElementKind.GradientChart, StringTable.GetString2(1268184394));
        ChartFactory.layerNames.Add(ChartElementKind.BorderedChart, StringTable.GetString2(1268184362));
        ChartFactory.layerNames.Add(ChartElementKind.MutedChart, StringTable.GetString2(1268184330));
        ChartFactory.layerNames.Add(ChartElementKind.AccentChart, StringTable.GetString2(1268184810));
        ChartFactory.layerNames.Add(ChartElementKind.HighlightChart, StringTable.GetString2(1268184778));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteOneChart, StringTable.GetString2(1268184746));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteTwoChart, StringTable.GetString2(1268184734));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteThreeChart, StringTable.GetString2(1268184697));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteFourChart, StringTable.GetString2(1268184676));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteFiveChart, StringTable.GetString2(1268184647));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteSixChart, StringTable.GetString2(1268184610));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteSevenChart, StringTable.GetString2(1268184589));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteOneLayeredChart, StringTable.GetString2(1268185064));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteTwoLayeredChart, StringTable.GetString2(1268185052));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteThreeLayeredChart, StringTable.GetString2(1268185023));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteFourLayeredChart, StringTable.GetString2(1268184986));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteFiveLayeredChart, StringTable.GetString2(1268184965));
        ChartFactory.layerNames.Add(ChartElementKind.PaletteSixLayeredChart, StringTable.GetString2(1268184928));
        ChartFactory.layerNames.Add(ChartElementKind.BaseChart, StringTable.GetString2(1268184899));
        ChartFactory.layerNames.Add(ChartElementKind.SlateChart, StringTable.GetString2(1268184878));
        ChartFactory.layerNames.Add(ChartElementKind.SageChart, StringTable.GetString2(1268184850));
        ChartFactory.layerNames.Add(ChartElementKind.OliveChart, StringTable.GetString2(1268183293));
        ChartFactory.layerNames.Add(ChartElementKind.SandChart, StringTable.GetString2(1268183256));
        ChartFactory.layerNames.Add(ChartElementKind.MistChart, StringTable.GetString2(1268183227));
        ChartFactory.layerNames.Add(ChartElementKind.StoneChart, StringTable.GetString2(1268183206));
        ChartFactory.layerNames.Add(ChartElementKind.AmberChart, StringTable.GetString2(1268183169));
        ChartFactory.layerNames.Add(ChartElementKind.DefaultHighlightChart, StringTable.GetString2(1268183148));
        ChartFactory.layerNames.Add(ChartElementKind.TealHighlightChart, StringTable.GetString2(1268183120));
        ChartFactory.layerNames.Add(ChartElementKind.OchreHighlightChart, StringTable.GetString2(1268183091));
        ChartFactory.layerNames.Add(ChartElementKind.RoseHighlightChart, StringTable.GetString2(1268183070));
        ChartFactory.layerNames.Add(ChartElementKind.SlateHighlightChart, StringTable.GetString2(1268183545));
        ChartFactory.layerNames.Add(ChartElementKind.PlumHighlightChart, StringTable.GetString2(1268183524));
        ChartFactory.layerNames.Add(ChartElementKind.AccentChartStyle, StringTable.GetString2(1268183495));
        ChartFactory.layerNames.Add(ChartElementKind.MutedGrayChartStyle, StringTable.GetString2(1268183458));
        ChartFactory.layerNames.Add(ChartElementKind.SlateChartStyle, StringTable.GetString2(1268183446));
        ChartFactory.layerNames.Add(ChartElementKind.SageChartStyle, StringTable.GetString2(1268183409));
        ChartFactory.layerNames.Add(ChartElementKind.AmberChartStyle, StringTable.GetString2(1268183388));
        ChartFactory.layerNames.Add(ChartElementKind.PlumChartStyle, StringTable.GetString2(1268183359));
        ChartFactory.layerNames.Add(ChartElementKind.TealChartStyle, StringTable.GetString2(1268183322));
        ChartFactory.layerNames.Add(ChartElementKind.WarmAccentChartStyle, StringTable.GetString2(1268183301));
        ChartFactory.layerNames.Add(ChartElementKind.PlainChartStyle, StringTable.GetString2(1268183776));
        // The Extended kinds receive names here just as the earlier kinds do, one each from
        // Extended01 to Extended27, which matches the 27 factory entries above.
        ChartFactory.layerNames.Add(ChartElementKind.Extended01, StringTable.GetString2(1268183760));
        ChartFactory.layerNames.Add(ChartElementKind.Extended02, StringTable.GetString2(1268183743));
        ChartFactory.layerNames.Add(ChartElementKind.Extended03, StringTable.GetString2(1268183718));
        ChartFactory.layerNames.Add(ChartElementKind.Extended04, StringTable.GetString2(1268183693));
        ChartFactory.layerNames.Add(ChartElementKind.Extended05, StringTable.GetString2(1268183668));
        ChartFactory.layerNames.Add(ChartElementKind.Extended06, StringTable.GetString2(1268183635));
        ChartFactory.layerNames.Add(ChartElementKind.Extended07, StringTable.GetString2(1268183610));
        ChartFactory.layerNames.Add(ChartElementKind.Extended08, StringTable.GetString2(1268183587));
        ChartFactory.layerNames.Add(ChartElementKind.Extended09, StringTable.GetString2(1268183555));
        ChartFactory.layerNames.Add(ChartElementKind.Extended10, StringTable.GetString2(1268184035));
        ChartFactory.layerNames.Add(ChartElementKind.Extended11, StringTable.GetString2(1268184003));
        ChartFactory.layerNames.Add(ChartElementKind.Extended12, StringTable.GetString2(1268183971));
        ChartFactory.layerNames.Add(ChartElementKind.Extended13, StringTable.GetString2(1268183939));
        ChartFactory.layerNames.Add(ChartElementKind.Extended14, StringTable.GetString2(1268183907));
        ChartFactory.layerNames.Add(ChartElementKind.Extended15, StringTable.GetString2(1268183895));
        ChartFactory.layerNames.Add(ChartElementKind.Extended16, StringTable.GetString2(1268183858));
        ChartFactory.layerNames.Add(ChartElementKind.Extended17, StringTable.GetString2(1268183837));
        ChartFactory.layerNames.Add(ChartElementKind.Extended18, StringTable.GetString2(1268186360));
        ChartFactory.layerNames.Add(ChartElementKind.Extended19, StringTable.GetString2(1268186331));
        ChartFactory.layerNames.Add(ChartElementKind.Extended20, StringTable.GetString2(1268186310));
        ChartFactory.layerNames.Add(ChartElementKind.Extended21, StringTable.GetString2(1268186273));
        ChartFactory.layerNames.Add(ChartElementKind.Extended22, StringTable.GetString2(1268186261));
        ChartFactory.layerNames.Add(ChartElementKind.Extended23, StringTable.GetString2(1268186224));
        ChartFactory.layerNames.Add(ChartElementKind.Extended24, StringTable.GetString2(1268186195));
        ChartFactory.layerNames.Add(ChartElementKind.Extended25, StringTable.GetString2(1268186174));
        ChartFactory.layerNames.Add(ChartElementKind.Extended26, StringTable.GetString2(1268186137));
        ChartFactory.layerNames.Add(ChartElementKind.Extended27, StringTable.GetString2(1268186116));
    }

    /// <summary>
    /// The root of the polygon family. It has no base link and no formatting. Each of the other
    /// seven polygon factories fetches this kind from the document and passes it to xnc, then adds
    /// its own settings on top.
    /// </summary>
    private static IChart CreateEmptyPolygon(DocumentModel document)
    {
        // Every factory in this file passes the same string-table id, 1268186599, to its
        // constructor, whatever type it builds. Only the later SetName in CreateStyle gives each
        // style its own name.
        OwnerBinding binding = new OwnerBinding(StringTable.GetString2(1268186599));
        IChart chart = binding;
        return chart;
    }

    /// <summary>
    /// Derived from EmptyPolygon through xnc. It sets italic and a fixed font
    /// colour.
    /// </summary>
    private static IChart CreatePolygonOutlined(DocumentModel document)
    {
        OwnerBinding binding = new OwnerBinding(StringTable.GetString2(1268186599));
        // The result of adlo is cast to OwnerBinding. If the document returns an object of another
        // type for EmptyPolygon, this cast throws InvalidCastException, while a null result passes
        // the cast as null. The cast is the only type check on the base.
        binding.xnc((OwnerBinding)document.alqm().adlo(ChartElementKind.EmptyPolygon));
        binding.akoj().SetItalic(true);
        // The colour -8355712 appears nowhere else in this file. The later polygon factories use
        // -11566659 or -4173747 instead.
        binding.akoj().SetForeColor(new Color2(-8355712));
        IChart chart = binding;
        return chart;
    }

    /// <summary>
    /// Sets only italic on top of EmptyPolygon. PolygonOutlined makes the same two calls and adds a
    /// foreground colour, so the two styles differ only in colour.
    /// </summary>
    private static IChart CreatePolygonFilled(DocumentModel document)
    {
        OwnerBinding binding = new OwnerBinding(StringTable.GetString2(1268186599));
        // The base comes from the document's EmptyPolygon entry, not from a call to
        // CreateEmptyPolygon. Whatever the document holds for that kind is what this style links
        // to.
        binding.xnc((OwnerBinding)document.alqm().adlo(ChartElementKind.EmptyPolygon));
        binding.akoj().SetItalic(true);
        IChart chart = binding;
        return chart;
    }

    /// <summary>
    /// SetBold and SetForeColor are both called, on the same character format. These are two different
    /// overloads, so the order between them does not matter to the compiler.
    /// </summary>
    private static IChart CreatePolygonBorderedAlt(DocumentModel document)
    {
        OwnerBinding binding = new OwnerBinding(StringTable.GetString2(1268186599));
        binding.xnc((OwnerBinding)document.alqm().adlo(ChartElementKind.EmptyPolygon));
        binding.akoj().SetBold(true);
        binding.akoj().SetItalic(true);
        // -11566659 is the colour shared most widely in this file. It also appears in several
        // point styles, in the borders of PointCallout and LabeledMarker, and in all the borders
        // of RouteCompositeAlt.
        binding.akoj().SetForeColor(new Color2(-11566659));
        IChart chart = binding;
        return chart;
    }

    /// <summary>
    /// Sets only bold on EmptyPolygon. PolygonTranslucent and PolygonDashedThick both start from
    /// the same bold setting and add small caps and spacing. They derive from EmptyPolygon
    /// directly, not from this style.
    /// </summary>
    private static IChart CreatePolygonSolid(DocumentModel document)
    {
        OwnerBinding binding = new OwnerBinding(StringTable.GetString2(1268186599));
        binding.xnc((OwnerBinding)document.alqm().adlo(ChartElementKind.EmptyPolygon));
        binding.akoj().SetBold(true);
        IChart chart = binding;
        return chart;
    }

    /// <summary>
    /// Dashed variant. It sets small caps, a fixed colour and a single underline (FontHint.Single) on top of the
    /// EmptyPolygon base.
    /// </summary>
    private static IChart CreatePolygonDashed(DocumentModel document)
    {
        OwnerBinding binding = new OwnerBinding(StringTable.GetString2(1268186599));
        // PolygonDashed links to EmptyPolygon and not to another polygon style. Its colour and
        // small caps are therefore set again in PolygonDashedThick instead of being inherited from
        // here.
        binding.xnc((OwnerBinding)document.alqm().adlo(ChartElementKind.EmptyPolygon));
        binding.akoj().SetSmallCaps(true);
        // The same -4173747 colour is set in CreatePolygonDashedThick. Changing the dashed colour
        // means editing both factories.
        binding.akoj().SetForeColor(new Color2(-4173747));
        binding.akoj().SetFontHint(FontHint.Single);
        IChart chart = binding;
        return chart;
    }

    /// <summary>
    /// Same as PolygonDashed, plus SetBold(true) and SetSpacing(0.25).
    /// </summary>
    private static IChart CreatePolygonDashedThick(DocumentModel document)
    {
        OwnerBinding binding = new OwnerBinding(StringTable.GetString2(1268186599));
        // This style also takes EmptyPolygon as its base, not PolygonDashed. Edits to
        // CreatePolygonDashed do not reach this style.
        binding.xnc((OwnerBinding)document.alqm().adlo(ChartElementKind.EmptyPolygon));
        binding.akoj().SetBold(true);
        binding.akoj().SetSmallCaps(true);
        binding.akoj().SetForeColor(new Color2(-4173747));
        // A spacing of 0.25 is also used by PolygonTranslucent and by PointCallout.
        binding.akoj().SetSpacing(0.25);
        binding.akoj().SetFontHint(FontHint.Single);
        IChart chart = binding;
        return chart;
    }

    /// <summary>
    /// Bold, small caps and a spacing of 0.25 over EmptyPolygon. These are the PolygonDashedThick
    /// settings without the foreground colour and the FontHint call.
    /// </summary>
    private static IChart CreatePolygonTranslucent(DocumentModel document)
    {
        OwnerBinding binding = new OwnerBinding(StringTable.GetString2(1268186599));
        binding.xnc((OwnerBinding)document.alqm().adlo(ChartElementKind.EmptyPolygon));
        binding.akoj().SetBold(true);
        binding.akoj().SetSmallCaps(true);
        binding.akoj().SetSpacing(0.25);
        IChart chart = binding;
        return chart;
    }

    /// <summary>
    /// The root of the point family: a ListLevelDefinition with no base and no settings. Most point
    /// and marker factories pass it to adxh. TextMarker and MarkerPlain do not, so they have no
    /// base.
    /// </summary>
    private static IChart CreatePointEmpty(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        IChart chart = level;
        return chart;

    }

    /// <summary>
    /// The PointLabeled... factories share one shape. Each derives from PointEmpty, sets keep-with-next
    /// and keep-lines-together, space before and after, and then a distinct MarkerShape from Level1 to Level9. Each
    /// MarkerShape level is used by exactly one factory.
    /// </summary>
    private static IChart CreatePointLabeled(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        // adxh links this level to the document's PointEmpty entry. The explicit cast to
        // ListLevelDefinition throws InvalidCastException if that entry has another type, and lets
        // a null result through as null.
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        // The calls made through altf() in this family are bold, italic, colour, size, spacing and
        // kerning. The calls made through altg() are keep, space, indent, border, line-spacing and
        // outline settings.
        level.altf().SetBold(true);
        // -13213807 is also the table foreground colour of RouteCompositeAlt.
        level.altf().SetForeColor(new Color2(-13213807));
        level.altf().SetFontSize(14.0);
        level.altg().SetKeepWithNext(true);
        level.altg().SetKeepLinesTogether(true);
        // Space before is 24.0 here and 10.0 in the sibling factories that follow, so this level alone
        // gets the larger value.
        level.altg().SetSpaceBefore(24.0);
        // Space after is 0.0 in each of the nine styles that set a MarkerShape, from PointLabeled
        // through PointAccentBold.
        level.altg().SetSpaceAfter(0.0);
        // The MarkerShape levels go in order of the factories: Level1 here, Level2 in
        // PointLabeledSmall, and so on up to Level9 in PointAccentBold.
        level.altg().SetOutlineLevel(MarkerShape.Level1);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// The second levelled point style. From here on the colour changes to -11566659, which
    /// PointLabeledMedium and PointLabeledBold reuse, and the space before falls to 10.0.
    /// </summary>
    private static IChart CreatePointLabeledSmall(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        level.altf().SetBold(true);
        level.altf().SetForeColor(new Color2(-11566659));
        // The font size is 13.0 here, to 14.0 for PointLabeled, and is left as inherited in
        // PointLabeledMedium.
        level.altf().SetFontSize(13.0);
        level.altg().SetKeepWithNext(true);
        level.altg().SetKeepLinesTogether(true);
        // 10.0 is the space before for every levelled point style from here through
        // PointAccentBold.
        level.altg().SetSpaceBefore(10.0);
        level.altg().SetSpaceAfter(0.0);
        level.altg().SetOutlineLevel(MarkerShape.Level2);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Differs from PointLabeledSmall only by leaving the font size unset and by using MarkerShape.Level3.
    /// </summary>
    private static IChart CreatePointLabeledMedium(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        // It has the same base link as its siblings. This factory makes no SetFontSize call, which
        // is its only font difference from PointLabeledSmall.
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        level.altf().SetBold(true);
        level.altf().SetForeColor(new Color2(-11566659));
        level.altg().SetKeepWithNext(true);
        level.altg().SetKeepLinesTogether(true);
        level.altg().SetSpaceBefore(10.0);
        level.altg().SetSpaceAfter(0.0);
        level.altg().SetOutlineLevel(MarkerShape.Level3);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Bold and italic together, with the shared -11566659 colour and MarkerShape.Level4. It is the
    /// only levelled point style that sets both bold and italic.
    /// </summary>
    private static IChart CreatePointLabeledBold(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        level.altf().SetBold(true);
        level.altf().SetItalic(true);
        level.altf().SetForeColor(new Color2(-11566659));
        level.altg().SetKeepWithNext(true);
        level.altg().SetKeepLinesTogether(true);
        level.altg().SetSpaceBefore(10.0);
        level.altg().SetSpaceAfter(0.0);
        level.altg().SetOutlineLevel(MarkerShape.Level4);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Sets only a colour, -14401696, on the font side, with no bold or italic, and uses
    /// MarkerShape.Level5. PointPlainBold uses the same colour.
    /// </summary>
    private static IChart CreatePointPlain(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        level.altf().SetForeColor(new Color2(-14401696));
        level.altg().SetKeepWithNext(true);
        level.altg().SetKeepLinesTogether(true);
        level.altg().SetSpaceBefore(10.0);
        level.altg().SetSpaceAfter(0.0);
        level.altg().SetOutlineLevel(MarkerShape.Level5);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Sets italic, not bold, together with the -14401696 colour of PointPlain, and uses
    /// MarkerShape.Level6. Neither of the two Plain styles calls SetBold.
    /// </summary>
    private static IChart CreatePointPlainBold(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        level.altf().SetItalic(true);
        level.altf().SetForeColor(new Color2(-14401696));
        level.altg().SetKeepWithNext(true);
        level.altg().SetKeepLinesTogether(true);
        level.altg().SetSpaceBefore(10.0);
        level.altg().SetSpaceAfter(0.0);
        level.altg().SetOutlineLevel(MarkerShape.Level6);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Italic with colour -12566464 and MarkerShape.Level7. The same colour is used by
    /// PointAccentLarge and PointAccentBold, and so is shared by levels 7 to 9.
    /// </summary>
    private static IChart CreatePointAccent(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        level.altf().SetItalic(true);
        level.altf().SetForeColor(new Color2(-12566464));
        level.altg().SetKeepWithNext(true);
        level.altg().SetKeepLinesTogether(true);
        level.altg().SetSpaceBefore(10.0);
        level.altg().SetSpaceAfter(0.0);
        level.altg().SetOutlineLevel(MarkerShape.Level7);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Despite the name, this factory has no SetItalic(true), while PointAccentBold adds it. The two
    /// share the same colour and font size of 10.0.
    /// </summary>
    private static IChart CreatePointAccentLarge(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        // The colour matches PointAccent. Unlike PointAccent, this style sets no italic but adds a
        // font size.
        level.altf().SetForeColor(new Color2(-12566464));
        // A font size of 10.0 is the smallest explicit size among the point styles: the others use
        // 14.0, 13.0, 12.0 and 26.0.
        level.altf().SetFontSize(10.0);
        level.altg().SetKeepWithNext(true);
        level.altg().SetKeepLinesTogether(true);
        level.altg().SetSpaceBefore(10.0);
        level.altg().SetSpaceAfter(0.0);
        level.altg().SetOutlineLevel(MarkerShape.Level8);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Italic, colour -12566464 and font size 10.0, with MarkerShape.Level9. Apart from the level,
    /// the italic call is its only difference from PointAccentLarge.
    /// </summary>
    private static IChart CreatePointAccentBold(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        level.altf().SetItalic(true);
        level.altf().SetForeColor(new Color2(-12566464));
        level.altf().SetFontSize(10.0);
        level.altg().SetKeepWithNext(true);
        level.altg().SetKeepLinesTogether(true);
        level.altg().SetSpaceBefore(10.0);
        level.altg().SetSpaceAfter(0.0);
        level.altg().SetOutlineLevel(MarkerShape.Level9);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// The only point style that does not set a MarkerShape. Instead it sets the space after and contextual spacing, once
    /// with 15.0 and once with true. These are separate overloads.
    /// </summary>
    private static IChart CreatePointCallout(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        // Like most point styles, it takes PointEmpty as its base. It makes no keep-with-next,
        // keep-lines-together or space-before call.
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        level.altf().SetForeColor(new Color2(-15255971));
        // A spacing of 0.25, kerning of 14.0 and a font size of 26.0 are all set here. 26.0 is the
        // largest font size in the point family.
        level.altf().SetSpacing(0.25);
        level.altf().SetKerning(14.0);
        level.altf().SetFontSize(26.0);
        // The last two arguments to SetBorder are 1.0 and 4.0 here, while CreateLabeledMarker passes 0.5
        // and 4.0 with the same kind, dash style and colour.
        level.altg().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, new Color2(-11566659), 1.0, 4.0);
        // 15.0 is the only space after in the point family that is not 0.0 or 14.0.
        level.altg().SetSpaceAfter(15.0);
        // Alignment.Auto combined with SetLineSpacing(1.0) also appears in CreateTextMarker and in the row
        // format of the route factories.
        level.altg().SetLineSpacingRule(Alignment.Auto);
        level.altg().SetLineSpacing(1.0);
        // Contextual spacing is also turned on by MarkerPlain. No other factory shown calls
        // SetContextualSpacing.
        level.altg().SetContextualSpacing(true);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Takes PointEmpty as its base and sets only font values: italic, the shared -11566659 colour,
    /// a spacing of 0.75 and a font size of 12.0. It makes no altg() call, so it has no keep, space
    /// or MarkerShape setting.
    /// </summary>
    private static IChart CreatePointHalo(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        level.altf().SetItalic(true);
        level.altf().SetForeColor(new Color2(-11566659));
        level.altf().SetSpacing(0.75);
        level.altf().SetFontSize(12.0);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Does not call adxh, so this style does not derive from PointEmpty. It only sets a space after of
    /// 0.0, the Auto spacing rule and a line spacing of 1.0.
    /// </summary>
    private static IChart CreateTextMarker(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        // These three calls, space after 0.0, Alignment.Auto and line spacing 1.0, are the same
        // three that the route factories make on their row format.
        level.altg().SetSpaceAfter(0.0);
        level.altg().SetLineSpacingRule(Alignment.Auto);
        level.altg().SetLineSpacing(1.0);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Takes PointEmpty as its base and sets only italic and a foreground colour.
    /// </summary>
    private static IChart CreateIconMarker(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        level.altf().SetItalic(true);
        // Uses the predefined value Color2.Black rather than a numeric Color2.
        level.altf().SetForeColor(Color2.Black);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Both indents, left and right, are given 46.8, so the two stay equal. Changing one alone breaks that
    /// symmetry.
    /// </summary>
    private static IChart CreateLabeledMarker(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        // Takes PointEmpty as its base. Unlike the levelled point styles, it makes no keep calls
        // and sets no MarkerShape.
        level.adxh((ListLevelDefinition)document.alqm().adlo(ChartElementKind.PointEmpty));
        level.altf().SetBold(true);
        level.altf().SetItalic(true);
        level.altf().SetForeColor(new Color2(-11566659));
        // The border colour -11566659 matches the font colour set just above. Changing one without
        // the other makes the border and the text colours differ.
        level.altg().GetBorders().SetBorder(ElementKind3.Bottom, DashStyle3.Single, new Color2(-11566659), 0.5, 4.0);
        // A space before of 20.0 and a space after of 14.0 are both larger than the 10.0 and 0.0
        // used by the levelled point styles.
        level.altg().SetSpaceBefore(20.0);
        level.altg().SetSpaceAfter(14.0);
        level.altg().SetLeftIndent(46.8);
        level.altg().SetRightIndent(46.8);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// Like CreateTextMarker, this style has no base. It sets only a left indent of 36.0 and contextual spacing.
    /// </summary>
    private static IChart CreateMarkerPlain(DocumentModel document)
    {
        ListLevelDefinition level = new ListLevelDefinition(StringTable.GetString2(1268186599));
        // A left indent of 36.0 is the only indent set in the file apart from the 46.8 of
        // LabeledMarker.
        level.altg().SetLeftIndent(36.0);
        level.altg().SetContextualSpacing(true);
        IChart chart = level;
        return chart;
    }

    /// <summary>
    /// The root of the table family: a TableElement with no base. Through GetShadingFormat it gets
    /// a left indent of 0.0 and a padding. RouteStyled, RouteComposite and RouteCompositeAlt each
    /// pass the document's RouteEmpty entry to AddChild.
    /// </summary>
    private static IChart CreateRouteEmpty(DocumentModel document)
    {
        TableElement table = new TableElement(StringTable.GetString2(1268186599));
        table.GetShadingFormat().SetLeftIndent(0.0);
        // The Padding is built from four nullable doubles, with 5.4 in the first and third
        // positions and 0.0 in the second and fourth. Each route factory passes these same four
        // values.
        table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
        IChart chart = table;
        return chart;
    }

    private static IChart CreateRouteStyled(DocumentModel document)
    {
        TableElement table = new TableElement(StringTable.GetString2(1268186599));
        // AddChild receives the document's RouteEmpty entry, cast to TableElement. As with the
        // other casts here, an object of another type throws InvalidCastException, and null passes
        // through as null.
        table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
        // The row format gets space after 0.0, Alignment.Auto and line spacing 1.0, the same three
        // settings as TextMarker.
        table.GetRowFormat().SetSpaceAfter(0.0);
        table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
        table.GetRowFormat().SetLineSpacing(1.0);
        // The left indent and padding repeat the values RouteEmpty sets. Keeping them equal means
        // changing both this factory and CreateRouteEmpty.
        table.GetShadingFormat().SetLeftIndent(0.0);
        // A border on ElementKind3.All in black, with 0.5 and 0.0 as the last two arguments. The
        // composite styles use ElementKind3.TopAndBottom with 1.0 instead.
        table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.All, DashStyle3.Single, Color2.Black, 0.5, 0.0);
        table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
        IChart chart = table;
        return chart;
    }

    /// <summary>
    /// The first composite table style. It sets table-wide formats first, then adds one ChartSeries
    /// per SeriesKind: FirstRow, LastRow, FirstColumn, LastColumn, OddRowBand and OddColumnBand.
    /// Each kind is added once.
    /// </summary>
    private static IChart CreateRouteComposite(DocumentModel document)
    {
        TableElement table = new TableElement(StringTable.GetString2(1268186599));
        // The base link to RouteEmpty is the same as in RouteStyled, with the same cast rule.
        table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
        // The table format gets a black foreground here. RouteCompositeAlt sets -13213807 at the
        // same step, and that is one of its colour differences.
        table.GetTableFormat().SetForeColor(Color2.Black);
        table.GetRowFormat().SetSpaceAfter(0.0);
        table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
        table.GetRowFormat().SetLineSpacing(1.0);
        // The band sizes are set to 1, then the left indent to 0.0 and the padding. These
        // calls resolve to different overloads, and the later calls here run after the earlier
        // ones.
        table.GetShadingFormat().SetRowBandSize(1);
        table.GetShadingFormat().SetColumnBandSize(1);
        table.GetShadingFormat().SetLeftIndent(0.0);
        // The table-wide border covers only ElementKind3.TopAndBottom with a 1.0 line, the same
        // group and width that the first and last rows set on their own cells.
        table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 1.0, 0.0);
        table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
        // Each ChartSeries is built from one SeriesKind and holds its own font, paragraph and cell
        // formats. The GetFont, GetParagraphFormat and GetCellFormat calls below are made on the
        // series, not on the table.
        ChartSeries firstRow = new ChartSeries(SeriesKind.FirstRow);
        // The series is passed to Add before its values are set. Every later setting therefore
        // goes to the same object that is already held by GetCells().
        table.GetCells().Add(firstRow);
        firstRow.GetFont().SetBold(true);
        firstRow.GetParagraphFormat().SetSpaceBefore(0.0);
        firstRow.GetParagraphFormat().SetSpaceAfter(0.0);
        firstRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
        firstRow.GetParagraphFormat().SetLineSpacing(1.0);
        // TopAndBottom is set first with a 1.0 line, and then InsideAndSides is set to
        // DashStyle3.Nil with Color2.Empty. The two calls name different edge groups, so together
        // they leave only the top and bottom edges drawn for this row.
        firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 1.0, 0.0);
        firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
        // The last row repeats the first row's calls one for one: bold, four paragraph settings
        // and the two border calls. Only the SeriesKind differs.
        ChartSeries lastRow = new ChartSeries(SeriesKind.LastRow);
        table.GetCells().Add(lastRow);
        lastRow.GetFont().SetBold(true);
        lastRow.GetParagraphFormat().SetSpaceBefore(0.0);
        lastRow.GetParagraphFormat().SetSpaceAfter(0.0);
        lastRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
        lastRow.GetParagraphFormat().SetLineSpacing(1.0);
        lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, Color2.Black, 1.0, 0.0);
        lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
        // bandedRows is declared here but only assigned further down, after both column series.
        // Nothing reads it before that assignment.
        ChartSeries bandedRows;
        // The first and last columns only get bold. They have no paragraph, border or shading
        // calls, unlike the two row series.
        ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
        table.GetCells().Add(firstColumn);
        firstColumn.GetFont().SetBold(true);
        ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
        table.GetCells().Add(lastColumn);
        lastColumn.GetFont().SetBold(true);
        // The odd-row band series is created after the column series, so the six series go into
        // GetCells() in the order FirstRow, LastRow, FirstColumn, LastColumn, OddRowBand,
        // OddColumnBand.
        bandedRows = new ChartSeries(SeriesKind.OddRowBand);
        table.GetCells().Add(bandedRows);
        // Banded rows and columns both clear the InsideAndSides edges and then pass the same fixed
        // colour to SetShading. The two bands keep one shade only while both values match.
        bandedRows.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
        bandedRows.GetCellFormat().SetShading(new Color2(-4144960));
        ChartSeries bandedColumns;
        // bandedColumns is declared and assigned on separate lines, but nothing happens between
        // them.
        bandedColumns = new ChartSeries(SeriesKind.OddColumnBand);
        table.GetCells().Add(bandedColumns);
        // This repeats the InsideAndSides clearing call used for the rows, with the same
        // DashStyle3.Nil, Color2.Empty and zero widths.
        bandedColumns.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
        bandedColumns.GetCellFormat().SetShading(new Color2(-4144960));
        IChart chart = table;
        return chart;
    }

    /// <summary>
    /// A copy of CreateRouteComposite with different colours: fixed Color2 values replace
    /// Color2.Black for the table format and the borders, and the band shade also differs. A
    /// structural change to one of these two factories usually needs the same change in the other.
    /// </summary>
    private static IChart CreateRouteCompositeAlt(DocumentModel document)
    {
        TableElement table = new TableElement(StringTable.GetString2(1268186599));
        // Takes RouteEmpty as its base through AddChild, exactly as RouteComposite does, with the
        // same cast.
        table.AddChild((TableElement)document.alqm().adlo(ChartElementKind.RouteEmpty));
        // -13213807 is the same colour PointLabeled uses for its font.
        table.GetTableFormat().SetForeColor(new Color2(-13213807));
        table.GetRowFormat().SetSpaceAfter(0.0);
        table.GetRowFormat().SetLineSpacingRule(Alignment.Auto);
        table.GetRowFormat().SetLineSpacing(1.0);
        table.GetShadingFormat().SetRowBandSize(1);
        table.GetShadingFormat().SetColumnBandSize(1);
        table.GetShadingFormat().SetLeftIndent(0.0);
        // -11566659 replaces Color2.Black for every Single border in this factory: the table-wide
        // border here and the top and bottom edges of the first and last rows.
        table.GetShadingFormat().BorderSet().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, new Color2(-11566659), 1.0, 0.0);
        table.GetShadingFormat().SetPadding(new Padding(new double?(5.4), new double?(0.0), new double?(5.4), new double?(0.0)));
        ChartSeries firstRow = new ChartSeries(SeriesKind.FirstRow);
        // The series are added and then set in the same order and with the same calls as in
        // RouteComposite. A series added to one factory and not the other makes the two table
        // styles differ in structure.
        table.GetCells().Add(firstRow);
        firstRow.GetFont().SetBold(true);
        firstRow.GetParagraphFormat().SetSpaceBefore(0.0);
        firstRow.GetParagraphFormat().SetSpaceAfter(0.0);
        firstRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
        firstRow.GetParagraphFormat().SetLineSpacing(1.0);
        firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, new Color2(-11566659), 1.0, 0.0);
        firstRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
        ChartSeries lastRow = new ChartSeries(SeriesKind.LastRow);
        table.GetCells().Add(lastRow);
        lastRow.GetFont().SetBold(true);
        lastRow.GetParagraphFormat().SetSpaceBefore(0.0);
        lastRow.GetParagraphFormat().SetSpaceAfter(0.0);
        lastRow.GetParagraphFormat().SetLineSpacingRule(Alignment.Auto);
        lastRow.GetParagraphFormat().SetLineSpacing(1.0);
        lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.TopAndBottom, DashStyle3.Single, new Color2(-11566659), 1.0, 0.0);
        lastRow.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
        ChartSeries bandedRows;
        ChartSeries firstColumn = new ChartSeries(SeriesKind.FirstColumn);
        table.GetCells().Add(firstColumn);
        firstColumn.GetFont().SetBold(true);
        ChartSeries lastColumn = new ChartSeries(SeriesKind.LastColumn);
        table.GetCells().Add(lastColumn);
        lastColumn.GetFont().SetBold(true);
        bandedRows = new ChartSeries(SeriesKind.OddRowBand);
        table.GetCells().Add(bandedRows);
        bandedRows.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
        // The band shade here is -2891794, where RouteComposite uses -4144960. Both band series in
        // this factory get the same -2891794 value.
        bandedRows.GetCellFormat().SetShading(new Color2(-2891794));
        ChartSeries bandedColumns;
        bandedColumns = new ChartSeries(SeriesKind.OddColumnBand);
        table.GetCells().Add(bandedColumns);
        bandedColumns.GetCellFormat().GetBorders().SetBorder(ElementKind3.InsideAndSides, DashStyle3.Nil, Color2.Empty, 0.0, 0.0);
        // The column band repeats the row band's shade. Changing the band colour means editing
        // both SetShading calls.
        bandedColumns.GetCellFormat().SetShading(new Color2(-2891794));
        IChart chart = table;
        return chart;

    }
}

/*
 * Lays out the document in three matching passes over the main area, column group and bottom area,
 * each arranged, built into columns, merged, normalized and placed. The results then go onto the
 * output page and are sorted, and the shapes collected from it are put in a new element group.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class LayoutInitializer : LayoutBuilder
{
    public LayoutInitializer(DocumentModel document, RenderOptions options) : base(document, options)
    {
    }

    public override void Build()
    {
        base.Build();

        AssignLines(Blocks, false);
        AssignImageSources();
        MainArea = ArrangeGroup(MainArea, 0f, 6f, false);
        Container btn1 = BuildColumns(MainArea, true, 0);
        MergeNestedBlocks(btn1);
        btn1.Normalize();
        // Only the main-area pass is clamped to the page before placement; the other two passes
        // place their boxes unclamped.
        ClampToPage(btn1);
        PlaceBoxes(btn1, 0, float.MinValue);
        ColumnGroup = ArrangeGroup(ColumnGroup, 0f, 6f, false);
        Container btn2 = BuildColumns(ColumnGroup, false, 90);
        MergeNestedBlocks(btn2);
        btn2.Normalize();
        PlaceBoxes(btn2, 90, float.MinValue);
        BottomArea = ArrangeGroup(BottomArea, 0f, 6f, false);
        Container btn3 = BuildColumns(BottomArea, false, 270);
        MergeNestedBlocks(btn3);
        btn3.Normalize();
        PlaceBoxes(btn3, 270, float.MinValue);
        // The middle container, blocks and bottom container are added in this order, but the sort
        // below reorders them.
        OutputPage.AddAll(MiddleContainer);
        OutputPage.AddAll(Blocks);
        OutputPage.AddAll(BottomContainer);
        // Shapes follow the order the page painted them in (its reading order, as a rule), not
        // the order of the layout's passes.
        OutputPage.Sort();
        ReplaceRootBlock();

        ElementGroup group;
        List<ContainerNode2> shapes;
        NodeGroup lastGroup = Document.alqi().LastOrDefault<NodeGroup>();
        group = new ElementGroup(Document);
        // The new group is attached under the document's last node group before any shapes are
        // added to it.
        lastGroup.GetChildren().Add(group);
        shapes = CollectShapes(OutputPage, Options.GetGroupShapes());
        var hasShapes = shapes.Count > 0;
        if (hasShapes)
        {
            foreach (ContainerNode2 shape in shapes)
            {
                group.GetInlines().Add(shape);
            }
        }
    }
}

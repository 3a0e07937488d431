/*
 * Turns the laid-out blocks of a page into document sections and paragraphs. Build runs the base
 * layout and moves the middle and bottom containers and the blocks onto OutputPage. When overlap
 * detection is on, it sorts overlapping clips between OutputPage and MainArea. It then arranges
 * the column group, the bottom area and the main area, and passes the main body to EmitRows.
 * EmitRows walks the body top to bottom, giving each column set its own continuous section and
 * turning other blocks into paragraphs or table rows with spacing taken from vertical gaps.
 * Afterwards Build adjusts the section cursors, attaches leftover OutputPage shapes to a
 * paragraph, and appends an empty paragraph to every new section but the last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;

internal sealed class RowLayout : LayoutBuilder
{
    public RowLayout ( DocumentModel document , RenderOptions options ) : base ( document , options ) { }

    /// <summary>
    /// Pulls out of group the clips that FindIntersecting matches against OutputPage by bounds.
    /// Every item must be a ClipGroup, because foreach casts each one.
    /// </summary>
    private LayoutBuilder.BlockGroup ExtractIntersecting ( LayoutBuilder.BlockGroup group )
    {
        LayoutBuilder.BlockGroup result = new LayoutBuilder.BlockGroup ( ) ;
        foreach ( LayoutBuilder.ClipGroup clip in group.Items )
        {
            bool intersects = OutputPage.FindIntersecting ( clip.ClipPath , uint.MaxValue , clip.GetBounds ( ) , true ) != null ;
            if ( intersects )
            {
                result.Add ( clip as LayoutBuilder.Block ) ;
            }
        }

        // Removal waits until the loop has finished so that the enumerated list isn't changed
        // during iteration.
        group.RemoveItems ( result.Items ) ;
        return result ;
    }

    /// <summary>
    /// Removes from group, and returns, each item whose bounds lie inside an earlier item, with
    /// zero tolerance. Only later items are tested against earlier ones. For example, with A, B, C
    /// where A holds both B and C: at outer 0, B is removed, C slides into slot 1 and is removed
    /// too, and A remains.
    /// </summary>
    private LayoutBuilder.BlockGroup ExtractContained ( LayoutBuilder.BlockGroup group )
    {
        LayoutBuilder.BlockGroup result = new LayoutBuilder.BlockGroup ( ) ;
        for ( int outer = 0 ; outer < group.Count() ; outer ++ )
        {
            for ( int inner = outer + 1 ; inner < group.Count() ; )
            {
                bool contains = group.GetItem( outer ).Contains ( group.GetItem( inner ).GetBounds ( ) , 0f ) ;
                if ( contains )
                {
                    result.Add ( group.GetItem( inner ) ) ;
                    group.RemoveAt ( inner ) ;
                }
                else
                {
                    // The index moves on only when nothing was removed, because RemoveAt shifts
                    // the next item into the current slot.
                    inner ++ ;
                }
            }
        }

        return result ;
    }

    /// <summary>
    /// Emits root's items in order into the document's sections, starting with the last existing
    /// section. The gap is the previous item's Bottom minus this item's Top, or root.Top minus Top
    /// for the first item. A gap under 0.05 is treated as no gap.
    /// </summary>
    private void EmitRows ( LayoutBuilder.Container root )
    {
        List<LayoutBuilder.Block> pending = new List<LayoutBuilder.Block> ( ) ;
        NodeGroup section = Document.alqi ( ).LastOrDefault ( ) ;
        for ( int index = 0 ; index < root.Count() ; index ++ )
        {
            LayoutBuilder.Block block = root.GetItem( index ) ;
            double gap = index > 0 ? root.GetItem( index - 1 ).Bottom - block.Top : root.Top - block.Top ;
            bool isColumns = block is LayoutBuilder.Container && ( block as LayoutBuilder.Container ).Kind == LayoutBuilder.NodeKind.ColumnSet ;
            if ( isColumns )
            {
                LayoutBuilder.Container columns = block as LayoutBuilder.Container ;
                double offset = 0d ;
                bool hasGap = gap >= 0.05 ;
                // A real gap before a column set becomes spacing segments in a one-column section.
                // If that section already holds several columns, a new continuous one-column
                // section is opened for the spacing first.
                if ( hasGap )
                {
                    bool isMultiColumn = section.GetStyleSheet ( ).GetColumns ( ).Count > 1 ;
                    if ( isMultiColumn )
                    {
                        section = new NodeGroup ( Document ) ;
                        Document.alqi ( ).Add ( section ) ;
                        section.SetStyleSheet ( PageStyleSettings.amcf ( ) ) ;
                        section.GetStyleSheet ( ).Apply ( new TableGrid ( 1 ) ) ;
                        section.GetStyleSheet ( ).SetSectionStart ( SectionBreak.Continuous ) ;
                        this.AppendSegments ( section.GetChildren ( ) , ref gap , 12 , 6 , true ) ;
                    }
                    else
                    {
                        ElementGroup lastGroup = section.GetChildren ( ).LastOrDefault ( ) as ElementGroup ;
                        int appended = this.AppendSegments ( section.GetChildren ( ) , ref gap , 12 , 6 , lastGroup == null ) ;
                        // When no segment was appended but the section ends in a paragraph, the
                        // gap goes through MathHelper.tvo(20, ...) and is added to that
                        // paragraph's SpaceAfter. The remainder returned through ref is kept as
                        // the new gap.
                        bool extend = appended == 0 && lastGroup != null ;
                        if ( extend )
                        {
                            double remainder = 0d ;
                            lastGroup.GetParagraphFormat ( ).SetSpaceAfter ( lastGroup.GetParagraphFormat ( ).GetSpaceAfter ( ) + MathHelper.tvo ( 20 , gap , ref remainder ) ) ;
                            gap = remainder ;
                        }
                    }

                    // Whatever gap is left moves the column set down. The set always gets a fresh
                    // continuous section here.
                    offset = gap ;
                    section = new NodeGroup ( Document ) ;
                    Document.alqi ( ).Add ( section ) ;
                    section.SetStyleSheet ( PageStyleSettings.amcf ( ) ) ;
                    section.GetStyleSheet ( ).SetSectionStart ( SectionBreak.Continuous ) ;
                }
                else
                {
                    offset = gap ;
                    // Without a gap, the first block reuses the current section, and any later
                    // column set opens a new continuous section.
                    bool notFirst = index > 0 ;
                    if ( notFirst )
                    {
                        section = new NodeGroup ( Document ) ;
                        Document.alqi ( ).Add ( section ) ;
                        section.SetStyleSheet ( PageStyleSettings.amcf ( ) ) ;
                        section.GetStyleSheet ( ).SetSectionStart ( SectionBreak.Continuous ) ;
                    }
                }

                // The gap has been absorbed into offset, which now shifts the column set, so it is
                // cleared.
                gap = 0d ;
                columns.Top += ( float ) offset ;
                columns.Bottom += ( float ) offset ;
                // The grid gets one column per item, with automatic widths switched off so the
                // explicit widths below hold.
                section.GetStyleSheet ( ).Apply ( new TableGrid ( columns.Items.Count ) ) ;
                section.GetStyleSheet ( ).GetColumns ( ).SetAutoWidth ( false ) ;
                List<GridColumn> gridColumns = section.GetStyleSheet ( ).GetColumns ( ) ;
                for ( int col = 0 ; col < columns.Items.Count ; col ++ )
                {
                    LayoutBuilder.Container column = columns.Items [ col ] as LayoutBuilder.Container ;
                    // Each column is aligned to the set's Top and Bottom before being laid out.
                    column.Top = columns.Top ;
                    column.Bottom = columns.Bottom ;
                    gridColumns [ col ].Width = MathHelper.tvo ( 20 , column.Width ) ;
                    bool hasNext = col < columns.Items.Count - 1 ;
                    if ( hasNext )
                    {
                        // Spacing is the distance from this column's Right to the next column's
                        // Left, passed through tvo. The last column gets zero.
                        gridColumns [ col ].SetSpacing ( MathHelper.tvo ( 20 , columns.Items [ col + 1 ].Left - column.Right ) ) ;
                    }
                    else
                    {
                        gridColumns [ col ].SetSpacing ( 0d ) ;
                    }

                    this.LayoutBlocks ( section.GetChildren ( ) , column , ( col > 0 ) ) ;
                    bool hasItems = column.Count() > 0 ;
                    if ( hasItems )
                    {
                        // columns.Bottom is lowered to the smallest Bottom among the columns' last
                        // items.
                        columns.Bottom = Math.Min ( columns.Bottom , column.GetItem( column.Count() - 1 ).Bottom ) ;
                    }
                }
            }
            else
            {
                // A non-column block can't go into a multi-column section, so a continuous
                // one-column section is opened first.
                bool isMultiColumn = section.GetStyleSheet ( ).GetColumns ( ).Count > 1 ;
                if ( isMultiColumn )
                {
                    section = new NodeGroup ( Document ) ;
                    Document.alqi ( ).Add ( section ) ;
                    section.SetStyleSheet ( PageStyleSettings.amcf ( ) ) ;
                    section.GetStyleSheet ( ).Apply ( new TableGrid ( 1 ) ) ;
                    section.GetStyleSheet ( ).SetSectionStart ( SectionBreak.Continuous ) ;
                }

                bool needsSpacing = gap >= 0.05 ;
                if ( needsSpacing )
                {
                    // The final flag is true unless the block is a BoxSegment.
                    this.AppendSegments ( section.GetChildren ( ) , ref gap , 12 , 6 , !( block is LayoutBuilder.BoxSegment ) ) ;
                }

                double shift = 0d ;
                bool smallGap = gap < 0.05 ;
                // A gap under 0.05 only shifts the block. Otherwise tvo converts the gap, and its
                // remainder in shift moves the block, so the converted value and the shift
                // together cover the original gap.
                if ( smallGap )
                {
                    shift = gap ;
                    gap = 0d ;
                }
                else
                {
                    gap = ( float ) MathHelper.tvo ( 20 , gap , ref shift ) ;
                }

                block.Top += ( float ) shift ;
                block.Bottom += ( float ) shift ;
                bool isSegment = block is LayoutBuilder.BoxSegment ;
                if ( isSegment )
                {
                    // A BoxSegment becomes a new paragraph whose SpaceBefore is the converted gap.
                    ElementGroup line = new ElementGroup ( Document ) ;
                    line.GetParagraphFormat ( ).SetSpaceBefore ( gap ) ;
                    line.GetParagraphFormat ( ).SetSpaceAfter ( 0d ) ;
                    section.GetChildren ( ).Add ( line ) ;
                    bool embedShapes = Options.EmbedShapes ( ) ;
                    if ( embedShapes )
                    {
                        LayoutBuilder.BoxSegment segment = block as LayoutBuilder.BoxSegment ;
                        float below = 0f ;
                        // below stretches the search region down to root's Bottom for the last
                        // item, or to the next item's Top when that item is not a segment. When
                        // the next item is a segment, below stays 0.
                        bool isLast = index == root.Count() - 1 ;
                        if ( isLast )
                        {
                            below = segment.Bottom - root.Bottom ;
                        }
                        else
                        {
                            bool nextIsNotSegment = ! ( root.GetItem( index + 1 ) is LayoutBuilder.BoxSegment ) ;
                            if ( nextIsNotSegment )
                            {
                                below = segment.Bottom - root.GetItem( index + 1 ).Top ;
                            }
                        }

                        // The region spans root's full width, starting at the segment's Top plus
                        // gap. Its height is negative, as in the other regions built in this
                        // class.
                        RectangleF region = new RectangleF ( root.Left , segment.Top + ( float ) gap , root.Width , - segment.Height - ( float ) gap - below ) ;
                        bool found = OutputPage.CollectIn( pending , region , true ) > 0 ;
                        if ( found )
                        {
                            // Items found in the region are taken off OutputPage and become inline
                            // shapes of this paragraph. pending is cleared because the list is
                            // reused for later segments.
                            OutputPage.RemoveItems ( pending ) ;
                            List<ContainerNode2> shapes = this.CollectShapesInRegion ( pending , region , Options.UseVectorShapes ( ) ) ;
                            foreach ( ContainerNode2 shape in shapes )
                            {
                                line.GetInlines ( ).Add ( shape ) ;
                            }

                            pending.Clear ( ) ;
                        }
                    }

                    this.EmitLine ( line , root , block as LayoutBuilder.BoxSegment , true ) ;
                }
                else
                {
                    bool isClip = block is LayoutBuilder.ClipGroup ;
                    if ( isClip )
                    {
                        // A ClipGroup is shifted by the remaining gap and emitted as table rows.
                        // Any other kind of block emits nothing here.
                        block.Top += ( float ) gap ;
                        block.Bottom += ( float ) gap ;
                        this.LayoutTableRows ( section.GetChildren ( ) , root , block as LayoutBuilder.ClipGroup ) ;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the label's items into a temporary container and empties the label, then reflows them
    /// back into the label using its column count. Bounds are recomputed before PositionLines so
    /// that the lines are positioned against the new layout.
    /// </summary>
    protected override void OnBeforeLayout ( LayoutBuilder.LabelBlock label )
    {
        LayoutBuilder.Container source = new LayoutBuilder.Container ( ) ;
        source.Items = label.Content.Items ;
        label.Content.Items = new List<LayoutBuilder.Block> ( ) ;
        base.ReflowColumns ( label.Content , source , label.GetColumnCount ( ) ) ;
        label.Content.UpdateBounds ( false ) ;
        PositionLines ( label.Content ) ;
    }

    /// <summary>
    /// Takes clip groups out of source before the base reflow. Afterwards, each clip is put back
    /// into target only if no target block falls in its horizontal band; otherwise it goes to
    /// OutputPage.
    /// </summary>
    protected override void ReflowColumns ( LayoutBuilder.Container target , LayoutBuilder.Container source , int columnCount )
    {
        List<LayoutBuilder.Block> clips = new List<LayoutBuilder.Block> ( ) ;
        for ( int index = 0 ; index < source.Count() ; )
        {
            LayoutBuilder.Block block = source.GetItem( index ) ;
            bool isClip = block is LayoutBuilder.ClipGroup ;
            if ( isClip )
            {
                clips.Add ( block ) ;
                source.RemoveAt ( index ) ;
            }
            else
            {
                // The index moves on only for kept items, because RemoveAt shifts the next item
                // into the current slot.
                index ++ ;
            }
        }

        // The bounds are taken after the clips are removed and before the base reflow, so each
        // band spans the width of the non-clip content.
        RectangleF bounds = source.GetBounds ( ) ;
        base.ReflowColumns ( target , source , columnCount ) ;
        foreach ( LayoutBuilder.Block clip in clips )
        {
            RectangleF band = new RectangleF ( bounds.Left , clip.Top , bounds.Width , - clip.Height ) ;
            // No list is passed, and only the returned count decides whether the band is free.
            bool isFree = ( ( LayoutBuilder.BlockGroup ) target ).CollectIn( default ( List<LayoutBuilder.Block> ) , band , true ) == 0 ;
            if ( isFree )
            {
                target.Items.Add ( clip ) ;
            }
            else
            {
                bool isClipGroup = clip is LayoutBuilder.ClipGroup ;
                if ( isClipGroup )
                {
                    OutputPage.Add ( clip ) ;
                }
            }
        }

        clips.Clear ( ) ;
    }

    public override void Build ( )
    {
        // The order matters. The middle and bottom containers and all Blocks reach OutputPage
        // before anything is emitted, and EmitRows and the shape pass later draw from OutputPage.
        base.Build ( ) ;
        OutputPage.AddAll ( MiddleContainer ) ;
        OutputPage.AddAll ( BottomContainer ) ;
        this.AssignLines ( Blocks , false ) ;
        bool detectOverlaps = Options.DetectOverlaps ( ) ;
        if ( detectOverlaps )
        {
            // ResolveOverlaps returns null when nothing overlaps.
            LayoutBuilder.BlockGroup overlapping = this.ResolveOverlaps ( Blocks ) ;
            bool hasOverlaps = overlapping != default ( LayoutBuilder.BlockGroup ) ;
            if ( hasOverlaps )
            {
                // Contained items are taken first, and they are added to OutputPage only after the
                // intersection test, so that test does not see them. The clips that are left go to
                // MainArea.
                LayoutBuilder.BlockGroup contained = ExtractContained ( overlapping ) ;
                LayoutBuilder.BlockGroup intersecting = ExtractIntersecting ( overlapping ) ;
                OutputPage.AddAll ( contained ) ;
                OutputPage.AddAll ( intersecting ) ;
                foreach ( LayoutBuilder.ClipGroup clip in overlapping.Items )
                {
                    MainArea.Add ( clip as LayoutBuilder.Block ) ;
                }
            }
        }

        OutputPage.AddAll ( Blocks ) ;
        AssignImageSources ( ) ;
        // The column group and the bottom area each go through arrange, build, merge, normalize
        // and place, with their own angle-like arguments. The main area is arranged with different
        // margins and becomes the body.
        ColumnGroup = this.ArrangeGroup ( ColumnGroup , 0f , 6f , false ) ;
        LayoutBuilder.Container columnResult = this.BuildColumns ( ColumnGroup , false , 90 ) ;
        MergeNestedBlocks ( columnResult ) ;
        columnResult.Normalize ( ) ;
        this.PlaceBoxes ( columnResult , 90 , float.MinValue ) ;
        BottomArea = this.ArrangeGroup ( BottomArea , 0f , 6f , false ) ;
        LayoutBuilder.Container bottomResult = this.BuildColumns ( BottomArea , false , 270 ) ;
        MergeNestedBlocks ( bottomResult ) ;
        bottomResult.Normalize ( ) ;
        this.PlaceBoxes ( bottomResult , 270 , float.MinValue ) ;
        LayoutBuilder.Container arranged = this.ArrangeGroup ( MainArea , 1f , 7f , true ) ;
        LayoutBuilder.Container body = this.BuildColumns ( arranged , true , 0 ) ;
        PositionLines ( body ) ;
        body.Normalize ( ) ;
        ClampToPage ( body ) ;
        this.SyncSegmentBounds ( body ) ;
        this.ReplaceRootBlock ( ) ;
        // The section that is last before emission is remembered, so that the later passes touch
        // only that section and the sections EmitRows adds after it.
        NodeGroup firstSection = Document.alqi ( ).LastOrDefault ( ) ;
        EmitRows ( body ) ;
        bool hasItems = body.Count() > 0 ;
        if ( hasItems )
        {
            // If the body's Bottom lies more than 0.05 past its last item's Bottom, that amount is
            // subtracted from each affected section's cursor offset, passed through tvo.
            float shift = body.Bottom - body.GetItem( body.Count() - 1 ).Bottom ;
            bool hasShift = shift > 0.05 ;
            if ( hasShift )
            {
                int groupIndex = Document.alqi ( ).IndexOf ( firstSection ) ;
                for ( ; groupIndex < Document.alqi ( ).Count ; groupIndex ++ )
                {
                    Cursor cursor = Document.alqi ( ) [ groupIndex ].GetStyleSheet ( ).GetCursor ( ) ;
                    cursor.Offset ( MathHelper.tvo ( 20 , cursor.Offset ( ) - shift ) ) ;
                }
            }
        }

        // Shapes still on OutputPage are attached inline to the first paragraph found in the
        // affected sections. If there is none, a new paragraph is created in firstSection.
        List<ContainerNode2> shapes = CollectShapes ( OutputPage , Options.UseVectorShapes ( ) ) ;
        bool hasShapes = shapes.Count > 0 ;
        if ( hasShapes )
        {
            ElementGroup target = default ( ElementGroup ) ;
            int searchIndex = Document.alqi ( ).IndexOf ( firstSection ) ;
            while ( searchIndex < Document.alqi ( ).Count && target == null )
            {
                target = Document.alqi ( ) [ searchIndex ].GetChildren ( ).GetFilteredDescendants ( true , new ElementKind2 [ ] { ElementKind2.Paragraph } ).FirstOrDefault ( ) as ElementGroup ;
                searchIndex ++ ;
            }

            bool noTarget = target == null ;
            if ( noTarget )
            {
                target = new ElementGroup ( Document ) ;
                firstSection.GetChildren ( ).Add ( target ) ;
            }

            foreach ( ContainerNode2 shape in shapes )
            {
                target.GetInlines ( ).Add ( shape ) ;
            }
        }

        // Every affected section except the last gets an empty trailing paragraph appended.
        int sectionIndex = Document.alqi ( ).IndexOf ( firstSection ) ;
        while ( sectionIndex < Document.alqi ( ).Count - 1 )
        {
            NodeGroup current = Document.alqi ( ) [ sectionIndex ] ;
            current.GetChildren ( ).Add ( new ElementGroup ( Document ) ) ;
            sectionIndex ++ ;
        }
    }
}

/*
 * Lays out one line of a paragraph. It walks the paragraph's inline nodes from the position held
 * in an ArrangeContext, creates a child layout node for each character or object, and stops at
 * line, column or page breaks or when content no longer fits. ArrangeContent returns at each point
 * where the line may be cut, ArrangeUntilTab and ArrangeLine turn those points into a finished
 * line, and ArrangeTab with its left, center, right and decimal variants sizes tab gaps. Fields
 * are refreshed as they are met, and lines holding page-count placeholders are laid out again at
 * paint time by Relayout. MeasureContentHeight stores the baseline in lineHeight, which Paint
 * reads to place borders, underlines, strikethrough and comment areas, so it has to run after
 * arranging and before painting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FieldType = SautinSoft.Document.FieldType;

internal sealed partial class FieldLayoutPass : ContainerNodeBase
{
    /// <summary>
    /// Set once by the static constructor from the current UI culture. An empty separator string
    /// falls back to a comma.
    /// </summary>
    private static readonly char DecimalSeparator;

    /// <summary>
    /// Distance from the top of the line to its baseline. Only MeasureContentHeight sets it: to the
    /// ascent, or to 0.8 of the spacing when line spacing is exact. Paint measures every item's
    /// baseline from this value.
    /// </summary>
    private double lineHeight;
    /// <summary>
    /// Set by UpdateField when it meets a NUMPAGES, PAGEREF or SECTIONPAGES field. It is never
    /// cleared afterwards, and Paint only considers a relayout when it is true.
    /// </summary>
    private bool hasPageDependentFields;

    public FieldLayoutPass(ContainerNodeBase parent) : base(parent)
    {
        hasPageDependentFields = false;
    }

    static FieldLayoutPass()
    {
        // For example, a culture that writes "3,5" yields ','. The first character is taken, so a
        // longer separator string is cut to its first character.
        string separator = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
        DecimalSeparator = separator.Length > 0 ? separator[0] : ',';
    }

    public double GetLineHeight()
    {
        return lineHeight;
    }

    /// <summary>
    /// The line has no source of its own and reports its container's source. Other methods cast
    /// this result to ElementGroup to read paragraph format, inlines and list label.
    /// </summary>
    public override TreeNode Source()
    {
        return GetContainer().Source();
    }

    public override bool IsContinued
    {
        get
        {
        // The line counts as continued unless its last child is a PageFieldNode. That node is
        // appended only where the paragraph ends or where nothing visible follows a page break, so
        // a line ending anywhere else makes Arrange report Continue.
        return !(LastChild() is PageFieldNode);
        }
    }

    /// <summary>
    /// Walks backward from the last child with GetPrecedingNodes(true) and returns the first node
    /// that passes IsVisibleItem. It returns null when the line has no children or no visible item.
    /// The alignment, tab and justify code all measure against this item's right edge.
    /// </summary>
    private IListItem FindLastVisibleItem()
    {
        if (!HasChildren())
        {
            return null;
        }
        return LastChild().GetPrecedingNodes(true).FirstOrDefault(IsVisibleItem) as IListItem;
    }

    private ArrangeResult ArrangeNextChild(ArrangeContext context)
    {
        // The current node builds its own view. The view is appended before it is arranged, so it
        // stays in the line even when Arrange reports Overflow. Callers remove or truncate such
        // views afterwards.
        ChainNode2 view = context.Node.CreateView(this, context);
        Append(view);
        return view.Arrange(context);
    }

    /// <summary>
    /// Refreshes the displayed result of a field node. Page and section numbers are known at this
    /// point and are written directly. Page counts are not yet known, so those fields get a
    /// placeholder run and are registered in the field cache for later filling.
    /// </summary>
    private void UpdateField(ArrangeContext context)
    {
        ElementWrapper field = (ElementWrapper)context.Node;
        switch (field.GetFieldType())
        {
            case FieldType.Page:
                // With no page in the context, the field shows 1 in decimal style. Otherwise it
                // shows the page's number in the number style from that page's setup.
                FieldFormatter.Format(field, context.Page == null ? 1 : context.Page.GetNumber(), context.Page == null ? BulletKind.Decimal : context.Page.GetPageSetup().GetNumberStyle());
                break;
            case FieldType.NumPages:
            case FieldType.PageRef:
                // Both the instance flag and the context flag are set, so Paint later knows to
                // re-lay this line and the caller knows the line depends on page counts.
                hasPageDependentFields = true;
                context.Flags |= LayoutFlags2.PageDependent;
                // The ContainsKey check registers each field once and inserts its placeholder
                // once. Later passes over the same field leave its result as it is. The null value
                // means the field is not tied to a section.
                if (context.FieldCache != null && !context.FieldCache.GetPendingFields().ContainsKey(field))
                {
                    context.FieldCache.GetPendingFields().Add(field, null);
                    ViewSettings pageSettings = field.GetFormatting();
                    // The old result is cleared before the placeholder is added, so the field
                    // shows exactly one run. That run takes the field's formatting through alcc().
                    field.GetResult().Clear();
                    Area pagePlaceholder = new Area(context.Document, StringTable.GetString2(1267860148));
                    pagePlaceholder.SetSettings(pageSettings.alcc());
                    field.GetResult().Add(pagePlaceholder);
                }
                break;
            case FieldType.Section:
                int sectionNumber = 1;
                if (context.Section != null)
                {
                    // The section's zero-based position in its collection plus one. The first
                    // section therefore gets 1.
                    sectionNumber = context.Section.AsViewSource().IndexOf(context.Section) + 1;
                }
                FieldFormatter.Format(field, sectionNumber, BulletKind.Decimal);
                break;
            case FieldType.SectionPages:
                hasPageDependentFields = true;
                context.Flags |= LayoutFlags2.PageDependent;
                // Unlike NUMPAGES, this case also needs a current section, because the section is
                // stored as the cache value so that its own page count can be filled in later.
                // Without a section nothing is registered and the old result stays.
                if (context.FieldCache != null && context.Section != null && !context.FieldCache.GetPendingFields().ContainsKey(field))
                {
                    context.FieldCache.GetPendingFields().Add(field, context.Section);
                    ViewSettings sectionSettings = field.GetFormatting();
                    field.GetResult().Clear();
                    Area sectionPlaceholder = new Area(context.Document, StringTable.GetString2(1267860148));
                    sectionPlaceholder.SetSettings(sectionSettings.alcc());
                    field.GetResult().Add(sectionPlaceholder);
                }
                break;
            case FieldType.FormCheckBox:
                ViewSettings checkBoxSettings = field.GetFormatting();
                field.GetResult().Clear();
                CheckBoxProperties checkBox = (CheckBoxProperties)field.akrp();
                // An unset checked state falls back to the box's default. True shows '☒' and false
                // shows '☐', in a font name taken from the string table.
                char symbol = checkBox.GetChecked().GetValueOrDefault(checkBox.GetDefault()) ? '☒' : '☐';
                Area box = new Area(context.Document, symbol);
                box.SetSettings(checkBoxSettings.alcc());
                box.GetFormatting().SetFontName(StringTable.GetString2(1268152054));
                field.GetResult().Add(box);
                break;
            case FieldType.FormDropDown:
                ViewSettings dropDownSettings = field.GetFormatting();
                field.GetResult().Clear();
                // The dropdown's result becomes a single run holding the selected text, with the
                // field's formatting.
                Area selection = new Area(context.Document, (field.akrp() as ComboBoxProperties).GetSelectedText());
                selection.SetSettings(dropDownSettings.alcc());
                field.GetResult().Add(selection);
                break;
            case FieldType.Date:
                // Date and Time both pass the current local time. Any difference in output comes
                // from the field's own format inside FieldFormatter.
                FieldFormatter.Format(field, DateTime.Now);
                break;
            case FieldType.Time:
                FieldFormatter.Format(field, DateTime.Now);
                break;
            case FieldType.Symbol:
                FieldFormatter.Format(field);
                break;
        }
    }

    /// <summary>
    /// Numbers a sequence field whose note kind is Header. Every numbered field gets a
    /// SequenceFieldNode in the page body's last child. The previous such node decides whether
    /// numbering continues or restarts, following the target set's restart mode.
    /// </summary>
    private void UpdateSequenceField(ArrangeContext context)
    {
        AttributeNode field = (AttributeNode)context.Node;
        NodeGroup section = context.Section;
        ParagraphElement body = context.Page.GetBody();
        // The field is already counted when the body holds a sequence node for it. This is what a
        // second layout pass over the same page would find.
        bool alreadyCounted = body.GetSequenceNodes(false).Any(node => MatchesField(node, field));
        // When a link refers to this field or it is already counted, its value is left alone. An
        // uncounted field only gets a node appended, so later fields still see it as previous.
        if (context.Links.Any(link => MatchesField(link, field)) | alreadyCounted)
        {
            if (!alreadyCounted)
            {
                (body.LastChild() as ElementNode).Append(new SequenceFieldNode((ElementNode)body.LastChild(), new SequenceEntry { Field = field, Page = context.Page, Section = section }));
            }
            return;
        }

        // Only the node last appended to the body's last child is consulted. If that is not a
        // SequenceFieldNode, numbering starts over from the start number.
        SequenceFieldNode previous = (body.LastChild() as ElementNode).LastAppended() as SequenceFieldNode;
        // Fixed text on either this field or the previous one repeats the previous value instead
        // of adding one. For example, a previous value of 3 gives 4, but 3 when either field has
        // fixed text.
        bool hasFixedText = !string.IsNullOrEmpty(field.GetFixedText());
        int number;
        if (previous == null)
        {
            number = section.GetTargetSet().GetStartNumber();
        }
        else
        {
            switch (section.GetTargetSet().GetRestartMode())
            {
                case SequenceKind.PerPage:
                    // Per-page numbering restarts when the previous node sits under a different
                    // body or was recorded for a different page.
                    if (!ReferenceEquals(previous.GetContainer().GetContainer(), body) || !ReferenceEquals(previous.GetEntry().Page, context.Page))
                    {
                        number = section.GetTargetSet().GetStartNumber();
                    }
                    else
                    {
                        number = hasFixedText || !string.IsNullOrEmpty(previous.GetEntry().Field.GetFixedText()) ? previous.GetEntry().Field.GetValue() : previous.GetEntry().Field.GetValue() + 1;
                    }
                    break;
                case SequenceKind.PerSection:
                    // Per-section numbering continues only while the previous field belongs to
                    // this same section object. Any other section restarts at the start number.
                    if (ReferenceEquals(previous.GetEntry().Section, section))
                    {
                        number = hasFixedText || !string.IsNullOrEmpty(previous.GetEntry().Field.GetFixedText()) ? previous.GetEntry().Field.GetValue() : previous.GetEntry().Field.GetValue() + 1;
                    }
                    else
                    {
                        number = section.GetTargetSet().GetStartNumber();
                    }
                    break;
                default:
                    // Continuous numbering carries over across sections, shifted by the new
                    // section's start number minus one. For example, a previous value of 4 gives 5
                    // with start 1, but 14 with start 10.
                    number = hasFixedText || !string.IsNullOrEmpty(previous.GetEntry().Field.GetFixedText()) ? previous.GetEntry().Field.GetValue() : previous.GetEntry().Field.GetValue() + 1;
                    if (!ReferenceEquals(previous.GetEntry().Section, section))
                    {
                        number += section.GetTargetSet().GetStartNumber() - 1;
                    }
                    break;
            }
        }

        (body.LastChild() as ElementNode).Append(new SequenceFieldNode((ElementNode)body.LastChild(), new SequenceEntry { Field = field, Page = context.Page, Section = section }));
        // The value is stored on the field before the text is built, because the next field reads
        // it back as its previous value.
        field.SetValue(number);
        // Fixed text replaces the formatted number entirely. Otherwise the number is formatted
        // with the target set's number format.
        string text = hasFixedText ? field.GetFixedText() : FieldFormatter.Format(number, section.GetTargetSet().GetNumberFormat());
        field.GetResult().Clear();
        ChildElementCollection result = field.GetResult();
        Area run = new Area(context.Document, text);
        run.SetSettings(field.GetFormatting().alcc());
        result.Add(run);
    }

    /// <summary>
    /// Numbers the other sequence fields through the shared context.Sequences list, in the order
    /// they are laid out. A field that already has an entry keeps its number and only records the
    /// page, so a repeated layout does not count it twice.
    /// </summary>
    private void UpdateNumberedField(ArrangeContext context)
    {
        NodeGroup section = context.Section;
        AttributeNode field = (AttributeNode)context.Node;
        List<SequenceEntry> sequences = context.Sequences;
        SequenceEntry entry = sequences.FirstOrDefault(item => MatchesEntry(item, field, section));
        if (entry != null)
        {
            entry.Page = context.Page;
            return;
        }

        // The entry is built now but added only after numbering, so the search below cannot find
        // the field itself.
        entry = new SequenceEntry { Page = context.Page, Section = section, Field = field };
        bool hasFixedText = !string.IsNullOrEmpty(field.GetFixedText());
        int number;
        if (section.GetSourceSet().GetRestartMode() == SequenceKind.PerSection)
        {
            // In per-section mode, the last entry accepted by MatchesPreviousEntry supplies the
            // previous value. With no such entry the source set's start number is used.
            SequenceEntry previous = sequences.LastOrDefault(item => MatchesPreviousEntry(item, field, section));
            if (previous == null)
            {
                number = section.GetSourceSet().GetStartNumber();
            }
            else
            {
                number = hasFixedText || !string.IsNullOrEmpty(previous.Field.GetFixedText()) ? previous.Field.GetValue() : previous.Field.GetValue() + 1;
            }
        }
        else if (sequences.Count == 0)
        {
            // The first field of the whole list starts at the source set's start number.
            number = section.GetSourceSet().GetStartNumber();
        }
        else
        {
            SequenceEntry last = sequences[sequences.Count - 1];
            // Continuous mode follows the last entry of any section. The value repeats when fixed
            // text is involved and otherwise goes up by one. A section change adds start minus
            // one, as in UpdateSequenceField.
            number = hasFixedText || !string.IsNullOrEmpty(last.Field.GetFixedText()) ? last.Field.GetValue() : last.Field.GetValue() + 1;
            if (!ReferenceEquals(last.Section, section))
            {
                number += section.GetSourceSet().GetStartNumber() - 1;
            }
        }

        field.SetValue(number);
        string text = hasFixedText ? field.GetFixedText() : FieldFormatter.Format(number, section.GetSourceSet().GetNumberFormat());
        field.GetResult().Clear();
        ChildElementCollection result = field.GetResult();
        Area run = new Area(context.Document, text);
        run.SetSettings(field.GetFormatting().alcc());
        result.Add(run);
        // Appending last keeps the list in layout order, which the count and last-entry checks
        // above rely on.
        sequences.Add(entry);
    }

    /// <summary>
    /// Lays out nodes from context.Node and context.CharIndex until a point where the line may be
    /// cut, then returns. Continue means the caller may keep going. Overflow means the last view
    /// did not fit. The other results are line, column or page ends. Field results, comments and
    /// sequence results are entered by swapping context.Nodes and context.Node. The null-node case
    /// climbs back out to the owner's collection.
    /// </summary>
    private ArrangeResult ArrangeContent(ArrangeContext context)
    {
        // Both flags describe where the current position lies, so they are cleared and then set
        // again from the node that ajnl() returns. A call that resumes inside a field result keeps
        // the right flags this way.
        context.Flags &= ~(LayoutFlags2.HasSequenceFields | LayoutFlags2.PageDependent);
        if (context.Node != null)
        {
            if (context.Node.ajnl() is ElementWrapper)
            {
                ElementWrapper parentField = (ElementWrapper)context.Node.ajnl();
                if (parentField.GetFieldType() == FieldType.PageRef || parentField.GetFieldType() == FieldType.NumPages || parentField.GetFieldType() == FieldType.SectionPages)
                {
                    context.Flags |= LayoutFlags2.PageDependent;
                }
            }
            if (context.Node.ajnl() is AttributeNode)
            {
                context.Flags |= LayoutFlags2.HasSequenceFields;
            }
        }

        // wordPending and afterSpace together mark cut points. A return happens before an item
        // when the previous item set wordPending and no space came after it. hasContent records
        // whether anything has been placed in this call.
        bool wordPending = false;
        bool afterSpace = false;
        bool hasContent = false;
        // Becomes LineEnd once a break-after character has overflowed. The next cut point then
        // ends the line instead of letting the caller continue.
        ArrangeResult pending = ArrangeResult.Continue;

        while (true)
        {
            if (context.Node is Area)
            {
                Area run = (Area)context.Node;
                CharacterFormatting format = run.GetFormatting().Resolve(true, true);
                // Hidden text is skipped unless the options show it. Revision-tracked text is
                // shown when revisions are shown, when it is inserted or moved here, or when it is
                // neither deleted nor moved away. A skipped run falls through to CharIndex = 0 and
                // the move to the next node.
                if ((context.Options.ShowHidden() || !format.ima.Value) && (context.Options.ShowRevisions() || run.IsInserted() || run.IsMovedTo() || !run.IsDeleted() && !run.IsMovedFrom()))
                {
                    format.ima = false;
                    int length = run.GetText().Length;
                    char[] chars = run.GetText().ToCharArray();
                    for (; context.CharIndex < length; context.CharIndex++)
                    {
                        // StopAt marks where the following line starts, as Relayout sets it.
                        // Reaching that character in the same run ends this line without placing
                        // it.
                        if (context.StopAt != null && context.StopAt.Node == run && !(context.StopAt.CharIndex > context.CharIndex))
                        {
                            return ArrangeResult.LineEnd;
                        }

                        int codePoint = chars[context.CharIndex];
                        // A high surrogate followed by a low surrogate is joined into one code
                        // point. CharIndex is left on the low surrogate, so the loop's increment
                        // steps past both.
                        if (char.IsHighSurrogate(chars[context.CharIndex]) && context.CharIndex < length - 1 && char.IsLowSurrogate(chars[context.CharIndex + 1]))
                        {
                            context.CharIndex++;
                            codePoint = CodePointConverter.ToCodePoint(chars[context.CharIndex - 1], chars[context.CharIndex]);
                        }

                        // A mandatory break is placed as a child, and the position then moves past
                        // it: to the next character, or to the next node at index 0 when it was
                        // the run's last character. The next call therefore resumes after the
                        // break.
                        if (CodePointConverter.IsMandatoryBreak(codePoint))
                        {
                            if (pending == ArrangeResult.LineEnd)
                            {
                                return ArrangeResult.LineEnd;
                            }
                            ArrangeNextChild(context);
                            if (context.CharIndex + 1 < length)
                            {
                                context.CharIndex++;
                            }
                            else
                            {
                                context.CharIndex = 0;
                                context.Node = context.Node.sqv();
                            }
                            return pending;
                        }

                        // Spaces, zero-width spaces and tab characters are placed without a cut
                        // check and clear wordPending. An overflow here is passed straight up for
                        // the caller to resolve.
                        if (CodePointConverter.IsSpace(codePoint) || CodePointConverter.IsZeroWidthSpace(codePoint) || CodePointConverter.IsTab(codePoint))
                        {
                            if (ArrangeNextChild(context) == ArrangeResult.Overflow)
                            {
                                return ArrangeResult.Overflow;
                            }
                            afterSpace = true;
                            wordPending = false;
                            hasContent = true;
                        }
                        else if (CodePointConverter.IsHyphen(codePoint) && context.Node.squ(false).Any(IsHyphenationAncestor))
                        {
                            if (wordPending && !afterSpace)
                            {
                                return pending;
                            }
                            if (ArrangeNextChild(context) == ArrangeResult.Overflow)
                            {
                                return ArrangeResult.Overflow;
                            }
                            afterSpace = wordPending = false;
                            hasContent = true;
                        }
                        else if (CodePointConverter.IsBreakAfter(codePoint))
                        {
                            // An overflowing break-after character is kept rather than reported.
                            // pending switches to LineEnd so the line closes at the next cut
                            // point.
                            if (ArrangeNextChild(context) == ArrangeResult.Overflow)
                            {
                                pending = ArrangeResult.LineEnd;
                            }
                            wordPending = true;
                            hasContent = true;
                        }
                        else if (CodePointConverter.IsCjkOpening(codePoint) || CodePointConverter.IsCjkClosing(codePoint))
                        {
                            if (wordPending && !afterSpace)
                            {
                                return pending;
                            }
                            if (ArrangeNextChild(context) == ArrangeResult.Overflow)
                            {
                                return ArrangeResult.Overflow;
                            }
                            afterSpace = false;
                            wordPending = true;
                            hasContent = true;
                        }
                        else if (CodePointConverter.IsIdeographic(codePoint))
                        {
                            if (wordPending && !afterSpace)
                            {
                                return pending;
                            }
                            if (ArrangeNextChild(context) == ArrangeResult.Overflow)
                            {
                                return ArrangeResult.Overflow;
                            }
                            afterSpace = false;
                            wordPending = true;
                            hasContent = true;
                        }
                        else
                        {
                            // An ordinary character can be preceded by a cut when a break-after
                            // item, CJK item or inline object came before it. It clears
                            // wordPending, so the characters of a word run together.
                            if (wordPending && !afterSpace)
                            {
                                return pending;
                            }
                            if (ArrangeNextChild(context) == ArrangeResult.Overflow)
                            {
                                return ArrangeResult.Overflow;
                            }
                            afterSpace = wordPending = false;
                            hasContent = true;
                        }
                    }
                }
                // Reset before the move to the next node, whether the run was laid out fully or
                // skipped as hidden or deleted.
                context.CharIndex = 0;
            }
            else if (context.Node is ShapeBase2)
            {
                ShapeBase2 shape = (ShapeBase2)context.Node;
                CharacterFormatting shapeFormat = shape.GetFormatting().Resolve(true, true);
                if ((context.Options.ShowHidden() || !shapeFormat.ima.Value) && (context.Options.ShowRevisions() || shape.IsInserted() || shape.IsMovedTo() || !shape.IsDeleted() && !shape.IsMovedFrom()))
                {
                    if (context.StopAt != null && context.StopAt.Node == context.Node)
                    {
                        return ArrangeResult.LineEnd;
                    }
                    // Image-layout shapes are appended without being arranged and without changing
                    // the word state.
                    if (shape.GetLayout() is ImageLayout)
                    {
                        Append(shape.CreateView(this, context));
                    }
                    else
                    {
                        // '|' binds tighter than '&&' here, so any other inline shape starts a new
                        // cut unit whenever something precedes it in this call, unless a space
                        // came right before it.
                        if (!afterSpace && wordPending | hasContent)
                        {
                            return pending;
                        }
                        if (ArrangeNextChild(context) == ArrangeResult.Overflow)
                        {
                            return ArrangeResult.Overflow;
                        }
                        afterSpace = false;
                        wordPending = true;
                        hasContent = true;
                    }
                }
            }
            else if (context.Node is FrameElement)
            {
                FrameElement frame = (FrameElement)context.Node;
                CharacterFormatting frameFormat = frame.GetFormatting().Resolve(true, true);
                if ((context.Options.ShowHidden() || !frameFormat.ima.Value) && (context.Options.ShowRevisions() || frame.IsInserted() || frame.IsMovedTo() || !frame.IsDeleted() && !frame.IsMovedFrom()))
                {
                    if (context.StopAt != null && context.StopAt.Node == context.Node)
                    {
                        return ArrangeResult.LineEnd;
                    }
                    switch (frame.GetBreakKind())
                    {
                        case BreakKind2.PageBreak:
                            // With page breaks disabled, as in list labels, a page or column break
                            // frame is passed over like an ordinary node.
                            if (!context.AllowPageBreaks)
                            {
                                break;
                            }
                            ArrangeNextChild(context);
                            // When no visible inline follows the break, the paragraph's end marker
                            // is placed on this line. The exception is a last paragraph followed
                            // by a section that starts continuous, on an even page or on an odd
                            // page.
                            if (!frame.GetNextSiblings(false).Any(IsVisibleInline))
                            {
                                ElementGroup paragraph = (ElementGroup)frame.squ(false).First(IsParagraph);
                                NodeGroup nextSection = context.Section.sqv() as NodeGroup;
                                if (paragraph.sqv() == null && nextSection != null && (nextSection.GetStyleSheet().GetSectionStart() == SectionBreak.Continuous || nextSection.GetStyleSheet().GetSectionStart() == SectionBreak.EvenPage || nextSection.GetStyleSheet().GetSectionStart() == SectionBreak.OddPage))
                                {
                                    break;
                                }
                                PageFieldNode pageNode = new PageFieldNode(this, paragraph);
                                Append(pageNode);
                                pageNode.Arrange(context);
                            }
                            return ArrangeResult.PageBreak;
                        case BreakKind2.Column:
                            if (!context.AllowPageBreaks)
                            {
                                break;
                            }
                            ArrangeNextChild(context);
                            return ArrangeResult.ColumnBreak;
                        case BreakKind2.LineBreak:
                            ArrangeNextChild(context);
                            return ArrangeResult.LineEnd;
                        // The node is left on the tab frame. ArrangeUntilTab sees it there and
                        // stops, and ArrangeTab then places it and sizes its gap.
                        case BreakKind2.Tab:
                            // A tab ends the part of the line before it.
                            return pending;
                        case BreakKind2.NonBreakingHyphen:
                        case BreakKind2.OptionalHyphen:
                            // Non-breaking and optional hyphen frames follow the same cut rule as
                            // ordinary characters.
                            if (wordPending && !afterSpace)
                            {
                                return pending;
                            }
                            if (ArrangeNextChild(context) == ArrangeResult.Overflow)
                            {
                                return ArrangeResult.Overflow;
                            }
                            afterSpace = wordPending = false;
                            hasContent = true;
                            break;
                        case BreakKind2.Custom:
                            // A custom frame inside a SequenceFieldNode shows a copy of that
                            // sequence field's result runs, restyled with the frame's formatting,
                            // and layout moves into the copies. Each result item is cast to Area,
                            // so the sequence result has to hold runs.
                            SequenceFieldNode sequenceNode = GetAncestors(false).FirstOrDefault(IsSequenceFieldNode) as SequenceFieldNode;
                            if (sequenceNode != null)
                            {
                                frame.GetResult().Clear();
                                foreach (ContainerNode2 inline in sequenceNode.GetEntry().Field.GetResult())
                                {
                                    Area copy = (Area)inline.Clone(true);
                                    copy.SetSettings(frame.GetFormatting().alcc());
                                    frame.GetResult().Add(copy);
                                }
                                NodeCollection frameResult = frame.GetResult();
                                context.Nodes = frameResult;
                                context.Node = frameResult.GetFirst();
                                continue;
                            }
                            break;
                    }
                }
            }
            else if (context.Node is Comment)
            {
                Comment comment = (Comment)context.Node;
                if (context.Options.ShowRevisions() || comment.IsInserted() || comment.IsMovedTo() || !comment.IsDeleted() && !comment.IsMovedFrom())
                {
                    if (context.FieldCache != null)
                    {
                        // The cache is keyed by the comment, so meeting the same comment again
                        // does not add a second entry. Layout then descends into the comment's
                        // content.
                        context.FieldCache.GetComments()[comment] = null;
                    }
                    NodeCollection content = comment.aiot();
                    context.Nodes = content;
                    context.Node = content.GetFirst();
                    continue;
                }
            }
            else if (context.Node is ElementWrapper)
            {
                ElementWrapper field = (ElementWrapper)context.Node;
                if (context.Options.ShowRevisions() || field.IsInserted() || field.IsMovedTo() || !field.IsDeleted() && !field.IsMovedFrom())
                {
                    // The field result is refreshed first, even for form fields that are then
                    // drawn as objects.
                    if (context.Options.UpdateFields())
                    {
                        UpdateField(context);
                    }
                    if (context.Options.RenderFormFields() && (field.GetFieldType() == FieldType.FormCheckBox || field.GetFieldType() == FieldType.FormDropDown || field.GetFieldType() == FieldType.FormText))
                    {
                        // A rendered form field is treated like an inline object. A pending word
                        // may be cut before it, and wordPending is set after it.
                        if (wordPending && !afterSpace)
                        {
                            return pending;
                        }
                        ChainNode2 formField = new FormFieldNode(this, field.akrp());
                        Append(formField);
                        if (formField.Arrange(context) == ArrangeResult.Overflow)
                        {
                            return ArrangeResult.Overflow;
                        }
                        afterSpace = false;
                        wordPending = true;
                        hasContent = true;
                    }
                    else
                    {
                        // Any other field is laid out through its result nodes, which UpdateField
                        // may just have replaced.
                        NodeCollection fieldResult = (context.Node as ElementWrapper).GetResult();
                        context.Nodes = fieldResult;
                        context.Node = fieldResult.GetFirst();
                        continue;
                    }
                }
            }
            else if (context.Node is BookmarkElement)
            {
                BookmarkElement bookmark = (BookmarkElement)context.Node;
                if (context.Options.ShowRevisions() || bookmark.IsInserted() || bookmark.IsMovedTo() || !bookmark.IsDeleted() && !bookmark.IsMovedFrom())
                {
                    if (context.FieldCache != null)
                    {
                        // Records the page the bookmark landed on. A later pass overwrites the
                        // earlier number under the same name.
                        context.FieldCache.GetBookmarkPages()[bookmark.GetName()] = context.Page.GetNumber();
                    }
                }
            }
            else if (context.Node is AttributeNode && context.UpdateSequences)
            {
                AttributeNode sequenceField = (AttributeNode)context.Node;
                if (context.Options.ShowRevisions() || sequenceField.IsInserted() || sequenceField.IsMovedTo() || !sequenceField.IsDeleted() && !sequenceField.IsMovedFrom())
                {
                    if (context.StopAt != null && context.StopAt.Node == context.Node)
                    {
                        return ArrangeResult.LineEnd;
                    }
                    context.Flags |= LayoutFlags2.HasSequenceFields;
                    // Header-kind fields are numbered against the page body, and all others
                    // against the shared sequence list. Each kind is numbered only when its
                    // collection is present, but the result is laid out in both cases.
                    if (sequenceField.GetNoteKind() == HyperlinkTarget.Header)
                    {
                        if (context.Links != null)
                        {
                            UpdateSequenceField(context);
                        }
                    }
                    else
                    {
                        if (context.Sequences != null)
                        {
                            UpdateNumberedField(context);
                        }
                    }
                    NodeCollection sequenceResult = sequenceField.GetResult();
                    context.Nodes = sequenceResult;
                    context.Node = sequenceResult.GetFirst();
                    continue;
                }
            }
            else if (context.Node == null)
            {
                // A null node means the current collection has ended. The line ends when there is
                // no owner, when a list label is being laid out, or when the owner has no
                // enclosing collection.
                TreeNode owner = context.Nodes.GetOwner();
                if (owner == null || (context.Flags & LayoutFlags2.InListLabel) == LayoutFlags2.InListLabel || owner.ajnm() == null)
                {
                    return ArrangeResult.LineEnd;
                }
                // Reaching the end of the paragraph's own inlines appends the end-of-paragraph
                // marker. That is what makes IsContinued false.
                if (owner is ElementGroup)
                {
                    PageFieldNode endNode = new PageFieldNode(this, (ElementGroup)owner);
                    Append(endNode);
                    endNode.Arrange(context);
                    return ArrangeResult.LineEnd;
                }
                // Leaving a field or comment result, all flags are reset and layout resumes with
                // the node after the owner, in the owner's collection.
                context.Flags = LayoutFlags2.None;
                context.Nodes = owner.ajnm();
                context.Node = owner.sqv();
                continue;
            }

            context.Node = context.Node.sqv();
        }
    }

    /// <summary>
    /// Calls ArrangeContent once per cut unit until a tab, a line, column or page end, or an
    /// overflow. lastArranged is the last child after the previous complete unit. On overflow the
    /// line is cut back to it and LineEnd is reported. Overflow is passed up only when no unit has
    /// completed yet.
    /// </summary>
    private ArrangeResult ArrangeUntilTab(ArrangeContext context)
    {
        ChainNode2 lastArranged = null;
        while (true)
        {
            ArrangeResult result = ArrangeContent(context);
            if (result == ArrangeResult.Overflow)
            {
                if (lastArranged == null)
                {
                    return ArrangeResult.Overflow;
                }
                lastArranged.TruncateAfter();
                return ArrangeResult.LineEnd;
            }
            if (result == ArrangeResult.LineEnd || result == ArrangeResult.ColumnBreak || result == ArrangeResult.PageBreak)
            {
                return result;
            }
            // A tab frame left as the current node means the text before the tab is done. Continue
            // tells ArrangeLine to go on with ArrangeTab.
            if (context.Node is FrameElement)
            {
                BreakKind2 kind = (context.Node as FrameElement).GetBreakKind();
                if (kind == BreakKind2.Tab)
                {
                    break;
                }
            }
            // With StopAtFirstBreak set, the line ends after the first cut unit.
            if (context.StopAtFirstBreak)
            {
                return ArrangeResult.LineEnd;
            }
            lastArranged = LastChild();
        }
        return ArrangeResult.Continue;
    }

    /// <summary>
    /// Lays out the text before the first tab, then one tab segment at a time. lineStart holds the
    /// last safe cut point. An overflowing tab segment is cut back to lineStart and reported as
    /// Continue when one exists, and as Overflow when it does not.
    /// </summary>
    private ArrangeResult ArrangeLine(ArrangeContext context)
    {
        ChainNode2 lineStart = LastChild();
        ArrangeResult result = ArrangeUntilTab(context);
        if (result == ArrangeResult.Continue)
        {
            if (LastChild() != null)
            {
                // IsAfterLineStart decides whether the text before the first tab added anything
                // after the old lineStart. If it did, the current last child becomes the fallback
                // cut point. If not, lineStart is cleared.
                ChainNode2 first = LastChild().GetPrecedingNodes(true).FirstOrDefault(node => IsAfterLineStart(node, lineStart));
                if (first != lineStart)
                {
                    if (context.StopAtFirstBreak)
                    {
                        return ArrangeResult.LineEnd;
                    }
                    lineStart = LastChild();
                }
                else
                {
                    lineStart = null;
                }
            }

            while (true)
            {
                // Each tab segment that completes with Continue moves the cut point to the end of
                // that segment. Any other result ends the loop.
                result = ArrangeTab(context);
                if (result == ArrangeResult.Continue)
                {
                    lineStart = LastChild();
                }
                else
                {
                    break;
                }
            }

            if (result == ArrangeResult.Overflow && lineStart != null)
            {
                lineStart.TruncateAfter();
                result = ArrangeResult.Continue;
            }
        }
        return result;
    }

    /// <summary>
    /// The tab item is the tab view that ArrangeTab has just appended. Its width is set so that
    /// following content starts at the stop. For example, a stop 72 from the reference left with
    /// the tab starting at 30 gives a width of 42. A stop beyond the line width stretches the tab
    /// to the right edge and reports Overflow.
    /// </summary>
    private ArrangeResult ArrangeLeftTab(ArrangeContext context, Breakpoint tab)
    {
        IListItem tabItem = (IListItem)LastChild();
        LayoutRect reference = GetBounds(IsLeftTabReference);
        double offset = tab.GetPosition() - reference.Left;
        LayoutRect bounds = tabItem.GetBounds();
        if (!context.UnlimitedWidth && offset > GetBounds().Width)
        {
            tabItem.SetBounds(new LayoutRect(bounds.Left, bounds.Top, GetBounds().Width - bounds.Left, bounds.Height));
            return ArrangeResult.Overflow;
        }
        tabItem.SetBounds(new LayoutRect(bounds.Left, bounds.Top, offset - bounds.Left, bounds.Height));
        return ArrangeUntilTab(context);
    }

    /// <summary>
    /// The text after a center tab is laid out first, so its extent is known. The text is then
    /// moved so that its middle falls on the stop. The stop position is capped at the line width
    /// unless the width is unlimited.
    /// </summary>
    private ArrangeResult ArrangeCenterTab(ArrangeContext context, Breakpoint tab)
    {
        IListItem tabItem = (IListItem)LastChild();
        ArrangeResult result = ArrangeUntilTab(context);
        if (result == ArrangeResult.Overflow)
        {
            return ArrangeResult.Overflow;
        }

        LayoutRect reference = GetBounds(IsCenterTabReference);
        double position = context.UnlimitedWidth
            ? tab.GetPosition() - reference.Left
            : Math.Min(tab.GetPosition() - reference.Left, GetBounds().Width);
        double width = 0;
        IListItem lastVisible = FindLastVisibleItem();
        if (lastVisible != tabItem)
        {
            // The text spans from the tab item's right edge to the last visible item's right edge,
            // and center is its midpoint. For example, edges at 100 and 160 give a center of 130.
            // A stop at 200 then shifts the text by 70, to 170–230, if the line is at least 230
            // wide. The shift is never negative and never pushes the text past the line width.
            double center = (tabItem.GetBounds().GetRight() + lastVisible.GetBounds().GetRight()) / 2;
            if (context.UnlimitedWidth)
            {
                width = Math.Max(0, position - center);
            }
            else
            {
                width = Math.Min(Math.Max(0, position - center), GetBounds().Width - lastVisible.GetBounds().GetRight());
            }
        }
        else
        {
            // Without text after the tab, the gap simply reaches from the tab's right edge to the
            // stop.
            width = position - tabItem.GetBounds().GetRight();
        }

        LayoutRect bounds = tabItem.GetBounds();
        tabItem.SetBounds(new LayoutRect(bounds.Left, bounds.Top, width, bounds.Height));
        // The width computed above is added to every following node's left edge.
        foreach (ChainNode2 node in tabItem.GetFollowingNodes(false))
        {
            LayoutRect nodeBounds = node.GetBounds();
            node.SetBounds(new LayoutRect(nodeBounds.Left + width, nodeBounds.Top, nodeBounds.Width, nodeBounds.Height));
        }
        return result;
    }

    private ArrangeResult ArrangeRightTab(ArrangeContext context, Breakpoint tab)
    {
        IListItem tabItem = (IListItem)LastChild();
        ArrangeResult result = ArrangeUntilTab(context);
        if (result == ArrangeResult.Overflow)
        {
            return ArrangeResult.Overflow;
        }

        LayoutRect reference = GetBounds(IsRightTabReference);
        double position = context.UnlimitedWidth
            ? tab.GetPosition() - reference.Left
            : Math.Min(tab.GetPosition() - reference.Left, GetBounds().Width);
        double width = 0;
        IListItem lastVisible = FindLastVisibleItem();
        if (lastVisible != tabItem)
        {
            // The text ends at the stop. For example, a stop at 300 with text ending at 240 shifts
            // the text by 60. A stop already behind the text gives no shift.
            width = Math.Max(0, position - lastVisible.GetBounds().GetRight());
        }
        else
        {
            width = position - tabItem.GetBounds().GetRight();
        }

        LayoutRect bounds = tabItem.GetBounds();
        tabItem.SetBounds(new LayoutRect(bounds.Left, bounds.Top, width, bounds.Height));
        foreach (ChainNode2 node in tabItem.GetFollowingNodes(false))
        {
            LayoutRect nodeBounds = node.GetBounds();
            node.SetBounds(new LayoutRect(nodeBounds.Left + width, nodeBounds.Top, nodeBounds.Width, nodeBounds.Height));
        }
        return result;
    }

    private ArrangeResult ArrangeDecimalTab(ArrangeContext context, Breakpoint tab)
    {
        IListItem tabItem = (IListItem)LastChild();
        ArrangeResult result = ArrangeUntilTab(context);
        if (result == ArrangeResult.Overflow)
        {
            return ArrangeResult.Overflow;
        }

        LayoutRect reference = GetBounds(IsDecimalTabReference);
        double position = context.UnlimitedWidth
            ? tab.GetPosition() - reference.Left
            : Math.Min(tab.GetPosition() - reference.Left, GetBounds().Width);
        double width = 0;
        bool separatorFound = false;
        // IsDecimalAnchor picks the node to line up with the stop, carrying separatorFound between
        // calls. The anchor's left edge is moved onto the stop position.
        ChainNode2 anchor = tabItem.GetFollowingNodes(false).FirstOrDefault(node => IsDecimalAnchor(node, ref separatorFound));
        if (anchor != null)
        {
            if (context.UnlimitedWidth)
            {
                width = Math.Max(0, position - anchor.GetBounds().Left);
            }
            else
            {
                IListItem lastVisible = FindLastVisibleItem();
                // The shift is also capped by the room left after the last visible item, so the
                // text stays within the line width.
                width = Math.Min(Math.Max(0, position - anchor.GetBounds().Left), GetBounds().Width - (lastVisible == null ? 0 : lastVisible.GetBounds().GetRight()));
            }
        }
        else if (!ReferenceEquals(tabItem, LastChild()))
        {
            width = Math.Max(0, position - (LastChild() as IListItem).GetBounds().GetRight());
        }
        else
        {
            width = position - tabItem.GetBounds().GetRight();
        }

        LayoutRect bounds = tabItem.GetBounds();
        tabItem.SetBounds(new LayoutRect(bounds.Left, bounds.Top, width, bounds.Height));
        foreach (ChainNode2 node in tabItem.GetFollowingNodes(false))
        {
            LayoutRect nodeBounds = node.GetBounds();
            node.SetBounds(new LayoutRect(nodeBounds.Left + width, nodeBounds.Top, nodeBounds.Width, nodeBounds.Height));
        }
        return result;
    }

    /// <summary>
    /// Places the tab character, moves past it, chooses the stop it jumps to, and hands off to the
    /// arranger for that stop's kind. The choice is the nearer of a hanging-indent stop and the
    /// next defined stop. Only when neither exists is the next default stop computed.
    /// </summary>
    private ArrangeResult ArrangeTab(ArrangeContext context)
    {
        ArrangeResult result = ArrangeNextChild(context);
        if (result == ArrangeResult.Overflow)
        {
            return result;
        }

        IListItem tabItem = (IListItem)LastChild();
        context.Node = context.Node.sqv();
        ConnectorLayoutNode line = (ConnectorLayoutNode)GetContainer().GetContainer();
        Source();
        LayoutRect reference = GetBounds(IsTabReference);

        Breakpoint? indentStop = null;
        bool useHangingIndent = false;
        // A hanging indent acts as a stop only on the paragraph's first line: the first fragment,
        // or a line with no content line before it. In a list label it applies only in
        // compatibility mode or from compatibility version 15.
        if (line.LayoutState().FirstLineIndent.Value < 0 && (GetContainer().IsFirstFragment() || !GetContainer().GetPreviousSiblings(false).Any(IsContentLine)))
        {
            useHangingIndent = context.Document.alqp().IsCompatibilityMode() || context.Document.alqp().GetCompatibilityVersion() >= 15 || (context.Flags & LayoutFlags2.InListLabel) != LayoutFlags2.InListLabel;
        }
        if (useHangingIndent)
        {
            // For example, a first-line indent of -18 on a line whose left is 0 gives a stop 18
            // from the reference. It is used only when that lies past the tab's own left edge.
            double indent = -line.LayoutState().FirstLineIndent.Value - GetBounds().Left;
            if (indent > tabItem.GetBounds().Left)
            {
                indentStop = new Breakpoint(reference.Left + indent, BreakKind.Left);
            }
        }

        Breakpoint? stop;
        // Tabs whose source is an Anchor2 ignore the paragraph's stops. They align within the
        // containing cell's area, or within the group's width, at its left, center or right, with
        // the anchor's leader.
        if (tabItem.Source() is Anchor2)
        {
            Anchor2 anchor = (Anchor2)tabItem.Source();
            LayoutRect area;
            if (anchor.GetRelativeTo() == AnchorKind.Container)
            {
                ContainerNode3 container = (ContainerNode3)GetAncestors(false).First(IsContainerCell);
                area = container.GetBounds(IsCellReference);
            }
            else
            {
                Group group = (Group)GetAncestors(false).First(IsGroupNode);
                area = new LayoutRect(0, 0, group.GetBounds().Width, 0);
            }
            switch (anchor.GetAlignment())
            {
                case Alignment3.Center:
                    stop = new Breakpoint(area.Left + area.Width / 2, BreakKind.Center, anchor.GetLeader());
                    break;
                case Alignment3.Right:
                    stop = new Breakpoint(area.GetRight(), BreakKind.Right, anchor.GetLeader());
                    break;
                default:
                    stop = new Breakpoint(area.Left, BreakKind.Left, anchor.GetLeader());
                    break;
            }
        }
        else
        {
            // Otherwise the paragraph's own stops are searched from the tab's absolute starting
            // position.
            stop = line.FindItemBeyond(reference.Left + tabItem.GetBounds().Left);
        }

        Breakpoint tab;
        if (!indentStop.HasValue && !stop.HasValue)
        {
            double defaultStop = context.Document.alqp().GetDefaultTabStop();
            double start = reference.Left + tabItem.GetBounds().Left;
            // The next multiple of the default stop after the start. The cast truncates toward
            // zero, which for a negative start gives the multiple nearer zero. For example,
            // default 36 and start 50 give 72, and start -10 gives 0.
            double next = start >= 0
                ? (int)(start / defaultStop) * defaultStop + defaultStop
                : (int)(start / defaultStop) * defaultStop;
            // A stop closer than 0.05 is skipped to the following one. For example, start 71.98
            // gives 72, which is too close, so 108 is used.
            tab = new Breakpoint(Math.Abs(next - start) >= 0.05 ? next : next + defaultStop, BreakKind.Left);
        }
        else if (indentStop.HasValue && stop.HasValue)
        {
            // When both stops exist, the one with the smaller position wins.
            tab = indentStop.Value.GetPosition() < stop.Value.GetPosition() ? indentStop.Value : stop.Value;
        }
        else
        {
            tab = indentStop.HasValue ? indentStop.Value : stop.Value;
        }

        (tabItem as TrackLayout).SetSelection(tab);
        switch (tab.GetKind())
        {
            case BreakKind.Center:
                result = ArrangeCenterTab(context, tab);
                break;
            case BreakKind.Right:
                result = ArrangeRightTab(context, tab);
                break;
            case BreakKind.Decimal:
                result = ArrangeDecimalTab(context, tab);
                break;
            // Bar stops are laid out exactly like left stops.
            case BreakKind.Bar:
                result = ArrangeLeftTab(context, tab);
                break;
            default:
                result = ArrangeLeftTab(context, tab);
                break;
        }

        // In unlimited-width layout that stops at the first break, the line ends after one tab
        // segment.
        if (context.UnlimitedWidth && context.StopAtFirstBreak)
        {
            return ArrangeResult.LineEnd;
        }
        return result;
    }

    /// <summary>
    /// Shifts every direct child right by the free space, so the visible content ends at the line's
    /// right edge. For example, width 400 with content from 10 to 250 gives an offset of 160. With
    /// no visible item the offset is the full width.
    /// </summary>
    private void AlignRight(ArrangeContext context)
    {
        double offset = 0;
        IListItem lastVisible = FindLastVisibleItem();
        if (lastVisible != null)
        {
            offset = GetBounds().Width - (lastVisible.GetContentBounds().GetRight() - (FirstChild() as IListItem).GetContentBounds().Left);
        }
        else
        {
            offset = GetBounds().Width;
        }
        foreach (ChainNode2 node in GetDirectChildren())
        {
            LayoutRect bounds = node.GetBounds();
            node.SetBounds(new LayoutRect(bounds.Left + offset, bounds.Top, bounds.Width, bounds.Height));
        }
    }

    /// <summary>
    /// Same span as AlignRight, but the children move by half the free space. For example, width
    /// 400 and content from 10 to 250 give 80.
    /// </summary>
    private void AlignCenter(ArrangeContext context)
    {
        double offset = 0;
        IListItem lastVisible = FindLastVisibleItem();
        if (lastVisible != null)
        {
            offset = (GetBounds().Width - (lastVisible.GetContentBounds().GetRight() - (FirstChild() as IListItem).GetContentBounds().Left)) / 2;
        }
        else
        {
            offset = GetBounds().Width / 2;
        }
        foreach (ChainNode2 node in GetDirectChildren())
        {
            LayoutRect bounds = node.GetBounds();
            node.SetBounds(new LayoutRect(bounds.Left + offset, bounds.Top, bounds.Width, bounds.Height));
        }
    }

    /// <summary>
    /// Widens the spaces between the first word and the last visible item so that item ends at the
    /// line width. Lines ending in a break mark, and lines with no visible item or no first word,
    /// are left as they are.
    /// </summary>
    private void JustifyLine(ArrangeContext context)
    {
        IListItem lastVisible = FindLastVisibleItem();
        if (lastVisible == null || lastVisible.IsBreakMark())
        {
            return;
        }
        ChainNode2 firstWord = GetDirectChildren().FirstOrDefault(IsFirstWord);
        if (firstWord == null)
        {
            return;
        }

        ChainNode2 lastSpace = null;
        int spaceCount = 0;
        // Walks backward from the last visible item and stops at a line start or at the first
        // word. Spaces before the first word are therefore not stretched. lastSpace ends up as the
        // earliest counted space, where the widening starts.
        foreach (IListItem item in lastVisible.GetPrecedingNodes(true))
        {
            if (item.IsLineStart() || ReferenceEquals(item, firstWord))
            {
                break;
            }
            if (item.IsSpace())
            {
                lastSpace = item;
                spaceCount++;
            }
        }
        if (lastSpace == null)
        {
            return;
        }

        // The free space is shared equally among the counted spaces, and never goes negative. For
        // example, width 300, content ending at 270 and 3 spaces give 10 each. Items after the
        // first space move 10, after the second 20, after the third 30, so the content ends at
        // 300.
        double extra = Math.Max(0, (GetBounds().Width - lastVisible.GetContentBounds().GetRight()) / spaceCount);
        double shift = 0;
        bool withinText = true;
        foreach (IListItem item in lastSpace.GetFollowingNodes(true))
        {
            LayoutRect bounds = item.GetBounds();
            // Only spaces up to the last visible item are widened. Trailing items after it are
            // shifted by the full amount but keep their width.
            if (item.IsSpace() & withinText)
            {
                item.SetBounds(new LayoutRect(bounds.Left + shift, bounds.Top, bounds.Width + extra, bounds.Height));
                shift += extra;
            }
            else
            {
                item.SetBounds(new LayoutRect(bounds.Left + shift, bounds.Top, bounds.Width, bounds.Height));
            }
            if (item == lastVisible)
            {
                withinText = false;
            }
        }
    }

    /// <summary>
    /// Reworks a line that ended up too wide. It cuts back to a fitting item or break mark, resumes
    /// layout just after it, and lays out one more cut unit. A unit that overflows, or ends
    /// breakable after visible content, is removed again. The finished line is then aligned as in
    /// Arrange.
    /// </summary>
    public ArrangeResult FinishParagraph(ArrangeContext context)
    {
        IListItem restart = null;
        ArrangeResult result;
        // This walks back from the end to the last item that still fits within the width, stopping
        // at a break mark, which stays on the line, and re-layout resumes from there. Without a
        // break mark, the earliest item reached is the restart point.
        foreach (IListItem item in LastChild().GetPrecedingNodes(true).Where(IsLayoutItem))
        {
            restart = item;
            if (item.IsBreakMark())
            {
                break;
            }
            if (item.GetContentBounds().GetRight() <= GetBounds().Width)
            {
                restart = item;
                break;
            }
        }
        restart.TruncateAfter();
        // Layout resumes just after the kept item, inside the same run when it was a character
        // view.
        ResetPosition(context, restart);

        while (true)
        {
            result = ArrangeContent(context);
            IListItem last = (IListItem)LastChild();
            if (result == ArrangeResult.LineEnd)
            {
                // A line that reached the paragraph's end keeps LineEnd. Any other line end
                // becomes Continue, so the caller starts another line.
                if (last is PageFieldNode)
                {
                    break;
                }
                result = ArrangeResult.Continue;
                break;
            }
            if (last.IsBreakable())
            {
                // If nothing visible precedes the breakable item, removing it would empty the
                // line. The position is moved on by one character, or to the next node, and the
                // unit is laid out again.
                if (!last.GetPrecedingNodes(false).Any(IsVisibleContent))
                {
                    if (last is IndexedRun)
                    {
                        Area run = (Area)last.Source();
                        if (context.CharIndex + 1 < run.GetText().Length)
                        {
                            context.CharIndex++;
                            continue;
                        }
                    }
                    context.CharIndex = 0;
                    context.Node = context.Node.sqv();
                    continue;
                }
                // A breakable item after visible content is dropped, and the line continues on the
                // next one.
                last.Remove();
                result = ArrangeResult.Continue;
            }
            else if (result == ArrangeResult.Overflow)
            {
                last.Remove();
                result = ArrangeResult.Continue;
            }
            break;
        }

        if (LastChild() is AnchoredPopup)
        {
            // A trailing AnchoredPopup has the node picked by Last(IsPopupEnd) removed before
            // alignment.
            LastChild().GetPrecedingNodes(true).Last(IsPopupEnd).Remove();
        }
        switch ((Source() as ElementGroup).GetParagraphFormat().GetAlignment())
        {
            case Alignment3.Center:
                AlignCenter(context);
                break;
            case Alignment3.Right:
                AlignRight(context);
                break;
            case Alignment3.Justify:
                // Justification is skipped on a paragraph's last line. It still applies when the
                // line ends with a TrackLayout in line-break mode.
                if (!(LastChild() as IListItem).IsParagraphMark() || LastChild() is TrackLayout && (LastChild() as TrackLayout).CurrentMode() == BreakKind2.LineBreak)
                {
                    JustifyLine(context);
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Computes this line's ascent and descent from its measurable items, stores the baseline in
    /// lineHeight, sets the line's bounds, and returns the largest extra gap for the caller to add.
    /// Descents are negative here, so they combine with Math.Min and the height is ascent minus
    /// descent.
    /// </summary>
    public double MeasureContentHeight()
    {
        BorderInfo line = (GetContainer().GetContainer() as ConnectorLayoutNode).LayoutState();
        // Only the Auto rule scales font metrics. Other rules use a factor of 1, and the factor is
        // never below 0.06.
        double scale = line.LineSpacingRule != Alignment.Auto ? 1 : Math.Max(0.06, line.LineSpacing.Value);
        double extraScale = 0;
        // A multiple above 1 leaves the metrics at full size and puts the excess into the returned
        // gap. For example, 1.5 gives a scale of 1 and an extra of 0.5 times each line gap. A
        // multiple of 0.8 shrinks ascent and descent instead.
        if (scale > 1)
        {
            extraScale = scale - 1;
            scale = 1;
        }

        double ascent = 0;
        double descent = 0;
        double gap = 0;
        double markAscent = 0;
        double markDescent = 0;
        double markGap = 0;
        bool hasText = false;
        foreach (IListItem item in GetDirectChildren().Where(IsMeasurableItem))
        {
            CharacterFormatting format = item.GetFormatting();
            BindingHelper metrics = item.GetMetrics();
            double itemGap = extraScale * metrics.LineGap;
            double itemAscent = scale * metrics.Ascent;
            double itemDescent = scale * metrics.Descent;
            if (item.IsBreakMark())
            {
                // Break marks count at 90% of their font height.
                itemDescent *= 0.9;
                itemAscent *= 0.9;
            }
            // Marks, line starts, empty items and breakable items are measured separately. Their
            // values are used only when the line has no other item, so an empty line still gets a
            // height.
            if (item.IsParagraphMark() || item.IsLineStart() || item.IsEmpty() || item.IsBreakable())
            {
                markGap = Math.Max(markGap, itemGap);
                markAscent = Math.Max(markAscent, itemAscent);
                markDescent = Math.Min(markDescent, itemDescent);
            }
            else
            {
                hasText = true;
                // Text items grow by the ils border width on both sides, and their extra gap grows
                // by twice that width.
                itemGap = itemGap + extraScale * format.ils.Value.GetWidth() * 2;
                itemAscent = itemAscent + scale * format.ils.Value.GetWidth();
                itemDescent = itemDescent - scale * format.ils.Value.GetWidth();
                if (item is InlineObjectNode)
                {
                    // An inline object's height plus its border sets the ascent when it is taller
                    // than the font ascent. Otherwise the ascent grows by the descent, which is
                    // negative. The object itself sits on the baseline, so its descent is just the
                    // border.
                    double objectHeight = item.GetBounds().Height + format.ils.Value.GetWidth() * scale;
                    itemAscent = objectHeight > itemAscent ? objectHeight : itemAscent - scale * metrics.Descent;
                    itemDescent = -format.ils.Value.GetWidth() * scale;
                }
                gap = Math.Max(gap, itemGap);
                // Ascent and descent are both offset by half of imi, matching the baseline offset
                // that Paint applies.
                ascent = Math.Max(ascent, itemAscent + (format.imi.Value / 2d));
                descent = Math.Min(descent, itemDescent + (format.imi.Value / 2d));
            }
        }

        if (!hasText)
        {
            ascent = markAscent;
            descent = markDescent;
            gap = markGap;
        }

        // Exact spacing fixes the height at the spacing value, with the baseline at 0.8 of it,
        // whatever the content. Otherwise the top is at minus the ascent, so the baseline sits at
        // y = 0 within the bounds.
        if (line.LineSpacingRule.Value == Alignment.Exact)
        {
            lineHeight = line.LineSpacing.Value * 0.8;
            SetBounds(new LayoutRect(GetBounds().Left, 0, GetBounds().Width, line.LineSpacing.Value));
        }
        else
        {
            lineHeight = ascent;
            SetBounds(new LayoutRect(GetBounds().Left, -ascent, GetBounds().Width, ascent - descent));
        }
        return gap;
    }

    /// <summary>
    /// Lays out the list number or bullet at the start of the line, using the label's formatters as
    /// the node collection. The label gets unlimited width, no page breaks and the InListLabel
    /// flag, which ends layout at the end of the label's collection.
    /// </summary>
    private void ArrangeListLabel(ArrangeContext context)
    {
        ElementGroup paragraph = Source() as ElementGroup;
        if (paragraph.GetListLabel() == null || paragraph.GetListLabel().GetFormatters().Count == 0)
        {
            return;
        }

        context.UnlimitedWidth = true;
        context.AllowPageBreaks = false;
        context.StopAtFirstBreak = false;
        context.Nodes = paragraph.GetListLabel().GetFormatters();
        context.Flags |= LayoutFlags2.InListLabel;
        // The level's style snapshot supplies the label's alignment through kqf, and through kqn
        // whether a trailing suffix node is held back.
        StyleValues level = paragraph.GetListFormat().GetLevel().SnapshotStyles(true);
        Alignment3 alignment = level.kqf.Value;
        if (alignment == Alignment3.Left)
        {
            context.Node = paragraph.GetListLabel().GetFormatters().FirstOrDefault<ContainerNode2>();
            ArrangeLine(context);
        }
        else
        {
            ColumnFormatter label = paragraph.GetListLabel();
            ContainerNode2 suffix = null;
            // Unless kqn is Nothing, the label's last node is taken out for now. The label is then
            // aligned without it, and the node is put back and laid out after the shift.
            if (!(level.kqn.Value == TabLeader.Nothing))
            {
                suffix = label.GetFormatters().LastOrDefault<ContainerNode2>();
                if (suffix != null)
                {
                    label.GetFormatters().Remove(suffix);
                }
            }
            context.Node = label.GetFormatters().FirstOrDefault<ContainerNode2>();
            ArrangeLine(context);
            if (LastChild() != null)
            {
                double offset = 0;
                switch (alignment)
                {
                    case Alignment3.Center:
                        // A center label moves left by half its width and a right label by its
                        // whole width. Its middle or right edge then sits where it started.
                        offset = -LastChild().GetBounds().GetRight() / 2;
                        break;
                    case Alignment3.Right:
                        offset = -LastChild().GetBounds().GetRight();
                        break;
                }
                foreach (ChainNode2 node in GetDirectChildren())
                {
                    LayoutRect bounds = node.GetBounds();
                    node.SetBounds(new LayoutRect(bounds.Left + offset, bounds.Top, bounds.Width, bounds.Height));
                }
            }
            if (suffix != null)
            {
                // Add appends at the end, which puts the suffix back in the last position it was
                // taken from.
                label.GetFormatters().Add(suffix);
                context.Node = suffix;
                ArrangeLine(context);
            }
        }
        context.Flags &= ~LayoutFlags2.InListLabel;
    }

    /// <summary>
    /// Sets context.Nodes, context.Node and context.CharIndex to resume just after resumeAfter.
    /// With null, layout starts at the paragraph's first inline. A character view that is not the
    /// last in its run resumes at the next character of the same run.
    /// </summary>
    private void ResetPosition(ArrangeContext context, ChainNode2 resumeAfter)
    {
        context.CharIndex = 0;
        if (resumeAfter != null)
        {
            context.Nodes = resumeAfter.Source().ajnm();
            if (resumeAfter is IndexedRun)
            {
                IndexedRun indexed = (IndexedRun)resumeAfter;
                if (indexed.GetIndex() + 1 < (indexed.Source() as Area).GetText().Length)
                {
                    context.Node = indexed.Source();
                    context.CharIndex = indexed.GetIndex() + 1;
                }
                else
                {
                    context.Node = resumeAfter.Source().sqv();
                }
            }
            else
            {
                context.Node = resumeAfter.Source().sqv();
            }
        }
        else
        {
            context.Nodes = (Source() as ElementGroup).GetInlines();
            context.Node = context.Nodes.GetFirst();
        }
    }

    public override ArrangeResult Arrange(ArrangeContext context)
    {
        ArrangeResult result;
        // Whatever LastAppended returns is the resume point. With nothing appended yet,
        // ResetPosition starts at the paragraph's beginning.
        ChainNode2 resumeAfter = LastAppended();
        ResetPosition(context, resumeAfter);

        bool arrangeLabel = false;
        // A numbered paragraph gets its label on the line that starts it: the first fragment, or
        // one with no earlier non-empty line. No label is placed when that line starts with a
        // column or page break frame.
        if ((IsFirstFragment() || !GetContainer().GetPreviousSiblings(true).Any(IsNonEmptyLine)) && (Source() as ElementGroup).GetListFormat().HasNumbering())
        {
            arrangeLabel = !(context.Node is FrameElement) || (context.Node as FrameElement).GetBreakKind() != BreakKind2.Column && !((context.Node as FrameElement).GetBreakKind() == BreakKind2.PageBreak);
        }
        if (arrangeLabel)
        {
            // The label is laid out with the context's Clone(), and the main line is laid out with
            // the original context afterwards.
            ArrangeListLabel(context.Clone());
        }

        result = ArrangeLine(context);
        // A line end before the paragraph's end is reported as Continue, so the caller creates
        // another line.
        if (result == ArrangeResult.LineEnd && IsContinued)
        {
            result = ArrangeResult.Continue;
        }

        // In unlimited-width layout the line is widened to fit its last visible item, and never
        // narrowed.
        if (context.UnlimitedWidth)
        {
            IListItem lastVisible = FindLastVisibleItem();
            if (lastVisible != null)
            {
                LayoutRect bounds = GetBounds();
                SetBounds(new LayoutRect(bounds.Left, bounds.Top, Math.Max(bounds.Width, lastVisible.GetContentBounds().GetRight()), bounds.Height));
            }
        }

        // Overflowing lines are not aligned. The caller is expected to redo them, for instance
        // through FinishParagraph.
        if (result != ArrangeResult.Overflow)
        {
            if (LastChild() is AnchoredPopup)
            {
                LastChild().GetPrecedingNodes(true).Last(IsPopupTail).Remove();
            }
            switch ((Source() as ElementGroup).GetParagraphFormat().GetAlignment())
            {
                case Alignment3.Center:
                    AlignCenter(context);
                    break;
                case Alignment3.Right:
                    AlignRight(context);
                    break;
                case Alignment3.Justify:
                    if (!(LastChild() as IListItem).IsParagraphMark() || LastChild() is TrackLayout && (LastChild() as TrackLayout).CurrentMode() == BreakKind2.LineBreak)
                    {
                        JustifyLine(context);
                    }
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Strokes a closed rectangle, where the fifth point repeats the first. The sides sit half a
    /// border width outside the area horizontally, and the top and bottom sit half a width inside
    /// it. Empty or auto colors fall back to black.
    /// </summary>
    private void DrawBorder(Canvas canvas, LayoutRect area, CharacterFormatting format, Matrix2D transform)
    {
        double half = format.ils.Value.GetWidth() / 2;
        Point3[] points = new Point3[]
        {
            new Point3(area.Left - half, area.Top + half),
            new Point3(area.GetRight() + half, area.Top + half),
            new Point3(area.GetRight() + half, area.GetBottom() - half),
            new Point3(area.Left - half, area.GetBottom() - half),
            new Point3(area.Left - half, area.Top + half)
        };
        Color2 color = format.ils.Value.GetColor();
        BorderStyle pen = new BorderStyle(color.IsEmpty() || color.IsAuto() ? Color2.Black : color);
        pen.Width = format.ils.Value.GetWidth();
        pen.SetFill(ArrowStyle.None);
        canvas.Emit(points, pen, null, transform);
    }

    /// <summary>
    /// The stroke is centered half a thickness below area.Top, so its upper edge lies on the
    /// computed underline position. The color comes from imp when set, then from ilq, then black.
    /// </summary>
    private void DrawUnderline(Canvas canvas, LayoutRect area, double thickness, CharacterFormatting format, Matrix2D transform)
    {
        Point3[] points = new Point3[]
        {
            new Point3(area.Left, area.Top + thickness / 2),
            new Point3(area.GetRight(), area.Top + thickness / 2)
        };
        Color2 textColor = !format.ilq.Value.IsEmpty() && !format.ilq.Value.IsAuto() ? format.ilq.Value : Color2.Black;
        Color2 lineColor = !format.imp.Value.IsEmpty() && !format.imp.Value.IsAuto() ? format.imp.Value : textColor;
        BorderStyle pen = new BorderStyle(lineColor) { Width = thickness };
        pen.SetFill(ArrowStyle.None);
        canvas.Emit(points, pen, null, transform);
    }

    private void DrawStrikethrough(Canvas canvas, LayoutRect area, double thickness, CharacterFormatting format, Matrix2D transform)
    {
        Color2 color = !format.ilq.Value.IsEmpty() && !format.ilq.Value.IsAuto() ? format.ilq.Value : Color2.Black;
        BorderStyle pen = new BorderStyle(color) { Width = thickness };
        pen.SetFill(ArrowStyle.None);
        // When imm is set, two lines are drawn, centered half a thickness above and one and a half
        // thicknesses below area.Top. Otherwise one line is centered half a thickness below it.
        if (format.imm.Value)
        {
            Point3[] upper = new Point3[]
            {
                new Point3(area.Left, area.Top - thickness / 2),
                new Point3(area.GetRight(), area.Top - thickness / 2)
            };
            Point3[] lower = new Point3[]
            {
                new Point3(area.Left, area.Top + thickness * 1.5),
                new Point3(area.GetRight(), area.Top + thickness * 1.5)
            };
            canvas.Emit(upper, pen, null, transform);
            canvas.Emit(lower, pen, null, transform);
        }
        else
        {
            Point3[] points = new Point3[]
            {
                new Point3(area.Left, area.Top + thickness / 2),
                new Point3(area.GetRight(), area.Top + thickness / 2)
            };
            canvas.Emit(points, pen, null, transform);
        }
    }

    /// <summary>
    /// Lays out this line again at paint time with fields updated. The content stays the same, but
    /// page-dependent fields now show real values. Unlimited width means the new text cannot
    /// overflow the old line.
    /// </summary>
    private void Relayout(PaintArgs args)
    {
        ArrangeContext context = new ArrangeContext();
        BuildOptions options = new BuildOptions();
        options.UpdateFields(true);
        context.Options = options;
        context.Document = args.Document;
        context.Page = args.Page;
        context.Section = args.Section;
        context.UnlimitedWidth = true;
        context.StopAt = new StopPosition();

        // The next line's first node and character index become the stop point, so only this
        // line's own content is laid out again. When the next line starts with a PageFieldNode, no
        // stop node is set.
        FieldLayoutPass next = GetFollowingSiblings(false).FirstOrDefault(IsFieldLayoutPass) as FieldLayoutPass;
        ChainNode2 nextStart = null;
        if (next != null)
        {
            nextStart = next.FirstChild();
            if (!(nextStart is PageFieldNode))
            {
                context.StopAt.Node = nextStart.Source();
                if (nextStart is IndexedRun)
                {
                    context.StopAt.CharIndex = (nextStart as IndexedRun).GetIndex();
                }
            }
        }

        // The old children are dropped and Arrange resumes from the paragraph start, because
        // LastAppended then has nothing to return.
        ClearChildren();
        Arrange(context);
        if (nextStart != null)
        {
            ChainNode2 last = LastAppended();
            if (last != null)
            {
                // The last new view is attached to the next line's first node, which rejoins the
                // chain that was cut when the children were cleared.
                last.AttachTo(nextStart);
            }
        }
    }

    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        if (!HasChildren())
        {
            return;
        }

        transform = transform.Clone();
        // Item bounds are relative to the line, so the line's left and top are added to the
        // transform.
        transform.Translate(GetBounds().Left, GetBounds().Top);
        // Relayout happens only when a page-dependent field was met during layout and a child
        // still passes IsPageDependentNode.
        if (hasPageDependentFields && GetDirectChildren().Any(IsPageDependentNode))
        {
            Relayout(args);
        }

        LayoutRect? borderArea = null;
        LayoutRect? underlineArea = null;
        LayoutRect? strikeArea = null;
        CharacterFormatting previousFormat = null;
        double previousBaseline = lineHeight;
        double underlineThickness = 0;
        double strikeThickness = 0;
        Comment comment = null;
        LayoutRect? commentArea = null;
        // The earliest node in the run at the line's end that IsTrailingNode accepts. Painting
        // stops there, so those trailing items are not drawn in the loop.
        IListItem trailing = LastChild().GetPrecedingNodes(true).TakeWhile(IsTrailingNode).LastOrDefault() as IListItem;

        foreach (IListItem item in GetDirectChildren().Where(IsPaintableItem))
        {
            if (item == trailing)
            {
                break;
            }

            CharacterFormatting format = item.GetFormatting();
            BindingHelper metrics = item.GetMetrics();
            // Each item's baseline starts at the line's baseline, offset by half of imi, as in
            // MeasureContentHeight.
            double baseline = lineHeight - (format.imi.Value / 2d);
            FontHint underline = format.imq.Value;

            // Consecutive items of the same comment share one area that grows to the right. The
            // area's top is kept no lower than the baseline and its bottom no higher than it. The
            // area is emitted when the comment changes or ends.
            if (item.Source().ajnl() is Comment)
            {
                Comment itemComment = (Comment)item.Source().ajnl();
                if (itemComment != comment)
                {
                    if (comment != null)
                    {
                        canvas.Emit(commentArea.Value, transform);
                    }
                    commentArea = null;
                    canvas.Emit(itemComment);
                }
                comment = itemComment;
                double commentTop = Math.Min(Math.Max(0, baseline - metrics.Ascent - format.ils.Value.GetWidth()), lineHeight);
                double commentBottom = Math.Max(Math.Min(GetBounds().Height, baseline - metrics.Descent + format.ils.Value.GetWidth()), lineHeight);
                if (commentArea.HasValue)
                {
                    LayoutRect area = commentArea.Value;
                    commentTop = Math.Min(commentTop, area.Top);
                    commentBottom = Math.Max(commentBottom, area.GetBottom());
                    commentArea = new LayoutRect(area.Left, commentTop, item.GetBounds().GetRight() - area.Left, commentBottom - commentTop);
                }
                else
                {
                    commentArea = new LayoutRect(item.GetBounds().Left, commentTop, item.GetBounds().GetRight() - item.GetBounds().Left, commentBottom - commentTop);
                }
            }
            else if (comment != null)
            {
                canvas.Emit(commentArea.Value, transform);
                comment = null;
            }

            // A run of items with equal ils values shares one border. It is drawn with the
            // previous item's formatting as soon as the value changes, even when the new item has
            // no border.
            bool borderChanged = borderArea.HasValue && format.ils != previousFormat.ils;
            if (borderChanged)
            {
                DrawBorder(canvas, borderArea.Value, previousFormat, transform);
                borderArea = null;
            }

            // Styles None and Nil mean no border. Any other style extends the open border area, or
            // starts one, with the same clamping used for comment areas.
            bool hasBorder = format.ils.Value.GetStyle() != DashStyle3.None && format.ils.Value.GetStyle() != DashStyle3.Nil;
            if (hasBorder)
            {
                double borderTop = Math.Min(Math.Max(0, baseline - metrics.Ascent - format.ils.Value.GetWidth()), lineHeight);
                double borderBottom = Math.Max(Math.Min(GetBounds().Height, baseline - metrics.Descent + format.ils.Value.GetWidth()), lineHeight);
                if (borderArea.HasValue)
                {
                    LayoutRect area = borderArea.Value;
                    borderTop = Math.Min(borderTop, area.Top);
                    borderBottom = Math.Max(borderBottom, area.GetBottom());
                    borderArea = new LayoutRect(area.Left, borderTop, item.GetBounds().GetRight() - area.Left, borderBottom - borderTop);
                }
                else
                {
                    borderArea = new LayoutRect(item.GetBounds().Left, borderTop, item.GetBounds().GetRight() - item.GetBounds().Left, borderBottom - borderTop);
                }
            }

            // The baseline shift is applied after the border and before underline and
            // strikethrough, so only the lines follow raised or lowered text.
            baseline -= metrics.BaselineShift;

            // In Words mode a space closes the current underline, so gaps between words are not
            // underlined.
            bool underlineChanged = underlineArea.HasValue
                && (format.imq != previousFormat.imq || format.imp != previousFormat.imp || underline == FontHint.Words && item.IsSpace());
            if (underlineChanged)
            {
                DrawUnderline(canvas, underlineArea.Value, underlineThickness, previousFormat, transform);
                underlineArea = null;
                underlineThickness = 0;
            }

            if (underline != FontHint.None && (underline != FontHint.Words || !item.IsSpace()))
            {
                // Positions come from the font's underline metrics scaled by font size, measured
                // from the shifted baseline.
                double underlineTop = baseline - metrics.Font.GetUnderlinePosition() * metrics.FontSize;
                double thickness = metrics.Font.GetUnderlineThickness() * metrics.FontSize;
                if (!underlineArea.HasValue)
                {
                    underlineArea = new LayoutRect(item.GetBounds().Left, underlineTop, item.GetBounds().Width, 0);
                    underlineThickness = thickness;
                }
                else
                {
                    LayoutRect area = underlineArea.Value;
                    // Segments join when both baselines are not lowered below the line's baseline,
                    // or when the positions match. The joined line takes the lower position and
                    // the thicker stroke. For example, raised text next to normal text shares one
                    // underline, while lowered text starts a separate one.
                    if (baseline <= lineHeight && previousBaseline <= lineHeight || area.Top == underlineTop)
                    {
                        underlineArea = new LayoutRect(area.Left, Math.Max(area.Top, underlineTop), item.GetBounds().GetRight() - area.Left, 0);
                        underlineThickness = Math.Max(underlineThickness, thickness);
                    }
                    else
                    {
                        DrawUnderline(canvas, underlineArea.Value, underlineThickness, previousFormat, transform);
                        underlineArea = new LayoutRect(item.GetBounds().Left, underlineTop, item.GetBounds().Width, 0);
                        underlineThickness = thickness;
                    }
                }
            }

            // A change in ilt, imm or ilq closes the current strikethrough and draws it with the
            // previous formatting.
            bool strikeChanged = strikeArea.HasValue
                && (format.ilt != previousFormat.ilt || format.imm != previousFormat.imm || format.ilq != previousFormat.ilq);
            if (strikeChanged)
            {
                DrawStrikethrough(canvas, strikeArea.Value, strikeThickness, previousFormat, transform);
                strikeArea = null;
                strikeThickness = 0;
            }

            if (format.ilt.Value || format.imm.Value)
            {
                double strikeTop = baseline - metrics.Font.GetStrikeoutPosition() * metrics.FontSize;
                double thickness = metrics.Font.GetStrikeoutThickness() * metrics.FontSize;
                if (!strikeArea.HasValue)
                {
                    strikeArea = new LayoutRect(item.GetBounds().Left, strikeTop, item.GetBounds().Width, 0);
                    strikeThickness = thickness;
                }
                else
                {
                    LayoutRect area = strikeArea.Value;
                    // Strikethrough segments join only at identical position and thickness. Any
                    // difference draws the old segment and starts a new one.
                    if (area.Top != strikeTop || !(thickness == strikeThickness))
                    {
                        DrawStrikethrough(canvas, strikeArea.Value, strikeThickness, previousFormat, transform);
                        strikeArea = new LayoutRect(item.GetBounds().Left, strikeTop, item.GetBounds().Width, 0);
                        strikeThickness = thickness;
                    }
                    else
                    {
                        strikeArea = new LayoutRect(area.Left, strikeTop, item.GetBounds().GetRight() - area.Left, 0);
                    }
                }
            }

            // The decoration areas are updated before the item paints, and previousFormat and
            // previousBaseline are then taken from this item for the next comparison.
            item.Paint(canvas, args, transform);
            previousFormat = format;
            previousBaseline = baseline;
        }

        // Areas still open after the loop are drawn with the last painted item's formatting.
        if (borderArea.HasValue)
        {
            DrawBorder(canvas, borderArea.Value, previousFormat, transform);
        }
        if (underlineArea.HasValue)
        {
            DrawUnderline(canvas, underlineArea.Value, underlineThickness, previousFormat, transform);
        }
        if (strikeArea.HasValue)
        {
            DrawStrikethrough(canvas, strikeArea.Value, strikeThickness, previousFormat, transform);
        }
        if (comment != null)
        {
            canvas.Emit(commentArea.Value, transform);
        }
        // A final paragraph mark is painted after all decorations, including when it was cut off
        // as trailing.
        if ((LastChild() as IListItem).IsParagraphMark())
        {
            LastChild().Paint(canvas, args, transform);
        }
    }
}

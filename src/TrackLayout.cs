/*
 * Lays out and paints a break or tab element inside a line, choosing its behaviour from the break
 * kind of the wrapped frame element. Arrange places the element just after the nearest matching
 * preceding node and reports overflow against the container width. Paint then draws the
 * background, plus a leader for tabs or an underline for column and page breaks. The leader style
 * comes from the Breakpoint set through SetSelection, so that should be set before a tab is
 * painted.
 */
using System;
using System.Linq;

internal sealed partial class TrackLayout : IListItem{
	/// <summary>
	/// Wrapped element; its break kind decides arrangement and painting.
	/// </summary>
	private readonly FrameElement _file;
	/// <summary>
	/// Supplies the leader kind that Paint reads for tabs.
	/// </summary>
	private Breakpoint _overlay;
	public TrackLayout(ContainerNodeBase asset,FrameElement fs,ArrangeContext temp) : base(asset,fs.GetFormatting(), temp.Position){
		_file = fs;
		// Dynamic handlers are attached only when the context options enable them.
		var flag = temp.Options.IsEnabled();
		if (flag){
			AttachDynamicHandlers();
		}
		Metrics = GetMetrics(0);
	}
	public override TreeNode Source(){
		{
			TreeNode node = _file;
			return node;
		}
	}
	public BreakKind2 CurrentMode(){
		var value = _file.GetBreakKind();
		return value;
	}
	public override bool IsExpanded{
		get{
			var flag = (_file.GetBreakKind() == BreakKind2.Tab);
			return flag;
		}
	}
	public override bool IsCollapsed{
		get{
			var flag = (_file.GetBreakKind() == BreakKind2.LineLeft) || (_file.GetBreakKind() == BreakKind2.LineRight) || (_file.GetBreakKind() == BreakKind2.LineBreak);
			return flag;
		}
	}
	public Breakpoint GetSelection(){
		var temp = _overlay;
		return temp;
	}
	public void SetSelection(Breakpoint value){
		_overlay = value;
	}
	public override ArrangeResult Arrange(ArrangeContext table){
		// The predicate delegate is created once and cached in a static field, then reused on
		// later arrange passes.
		var value = GetPrecedingNodes(false).FirstOrDefault(DelegateCache.PrimaryPredicate ?? (DelegateCache.PrimaryPredicate = DelegateCache.Instance.IsPrimaryMatch));
		double typeWidth = 0;
		double overlayWidth = 0;
		// For tabs, the left edge starts after the previous node, plus both spacings when the two
		// differ. For example, a right edge of 50 with spacings 3 and 4 gives a left edge of 57.
		if (IsExpanded){
			if (value != null){
				typeWidth = value.GetBounds().GetRight();
				var own = GetFormatting().imf;
				var previous = ((object)value as IListItem).GetFormatting().imf;
				if (own != previous){
					typeWidth += ((object)value as IListItem).GetFormatting().imf.Value + GetFormatting().imf.Value;
				}
			}else{
				typeWidth = GetFormatting().imf.Value;
			}
		}else{
			if (value != null){
				typeWidth = value.GetBounds().GetRight() + ((object)value as IListItem).GetFormatting().imf.Value;
			}
			// Column and page breaks get a fixed width of 140. Other non-tab kinds keep a width of
			// 0.
			if ((CurrentMode() == BreakKind2.Column) || (CurrentMode() == BreakKind2.PageBreak)){
				overlayWidth = 140;
			}
		}
		SetBounds(new LayoutRect(typeWidth, -GetMetrics().Ascent, overlayWidth, GetMetrics().LineHeight));
		// Collapsed kinds and final passes never report overflow.
		var overlayHeight = IsCollapsed || table.IsFinal;
		if (overlayHeight){
			// A line break hides the marker on the first ancestor that matches the secondary
			// predicate.
			if (_file.GetBreakKind() == BreakKind2.LineBreak){
				((ConnectorLayoutNode)GetAncestors(false).FirstOrDefault(DelegateCache.SecondaryPredicate ?? (DelegateCache.SecondaryPredicate = DelegateCache.Instance.IsSecondaryMatch))).LayoutState().ShowMarker = false;
			}
			return ArrangeResult.Continue;
		}else{
			// The 0.05 margin adds slack to the fit test. For example, a right edge of 100 with
			// spacing 5 in a 105-wide container gives 105.05, so the result is Overflow.
			var source = GetBounds().GetRight() + GetFormatting().imf.Value + 0.05;
			return source > GetContainer().GetBounds().Width ? ArrangeResult.Overflow : ArrangeResult.Continue;
		}
	}
	public override void Paint(Canvas panel, PaintArgs dialog, Matrix2D page){
		// Only tabs, column breaks and page breaks draw anything.
		var overlayHorizontalLine = !IsExpanded && (CurrentMode() != BreakKind2.Column) && (CurrentMode() != BreakKind2.PageBreak);
		if (overlayHorizontalLine){
			return;
		}
		var fieldsSetting = GetFormatting().ilu.Value;
		// An empty or transparent background colour falls back to the alternate formatting colour.
		var fieldsBrief = fieldsSetting.IsEmpty() || fieldsSetting.IsTransparent();
		if (fieldsBrief){
			fieldsSetting = GetFormatting().imb.Value;
		}
		if (!fieldsSetting.IsEmpty() && !fieldsSetting.IsTransparent()){
			var fieldsLimit = new Point3[]{new Point3(GetBounds().Left, 0), new Point3(GetBounds().GetRight(), 0), new Point3(GetBounds().GetRight(), GetContainer().GetBounds().Height), new Point3(GetBounds().Left, GetContainer().GetBounds().Height)};
			panel.Emit(fieldsLimit, null, (BrushInfo)new BrushInfo().WithColor(fieldsSetting), page);
		}
		var configurePolicyTable = GetMetrics();
		// This baseline y is shifted by the hyphen, underscore and non-tab branches below.
		var lack = (GetContainer() as FieldLayoutPass).GetLineHeight() - GetMetrics().BaselineShift - configurePolicyTable.Descent;
		var modification = GetFormatting().ilq.Value;
		if (IsExpanded){
			var legacy = new BorderStyle(modification.IsTransparent() || modification.IsEmpty() ? Color2.Black : modification);
			legacy.Width = (double)configurePolicyTable.Font.GetUnderlineThickness() * configurePolicyTable.FontSize;
			var marginRule = _overlay.GetLeader() != LeaderKind.None;
			if (marginRule){
				switch (_overlay.GetLeader()){
				case LeaderKind.Dot:
					legacy.SetFill(ArrowStyle.Dotted);
					break;
				case LeaderKind.Hyphen:
					lack -= (double)configurePolicyTable.Font.GetUnderlinePosition() * configurePolicyTable.FontSize;
					legacy.SetFill(ArrowStyle.Dashed);
					break;
				case LeaderKind.Underscore:
					lack -= (double)configurePolicyTable.Font.GetStrikeoutPosition() * configurePolicyTable.FontSize;
					legacy.SetFill(ArrowStyle.Solid);
					break;
				}
				var table = new Point3[]{new Point3(GetBounds().Left, lack), new Point3(GetBounds().GetRight(), lack)};
				var monthSetting = legacy.GetFill() == ArrowStyle.Dotted;
				if (monthSetting){
					var dotMetrics = GetMetrics(46);
					var dotWidth = dotMetrics.Font.GetBounds().Width;
					// Dots are spaced 1.5 dot widths apart. For example, a width of 30 with a dot
					// width of 4 gives 5 glyphs, at offsets 0, 6, 12, 18 and 24.
					var handleRange = (int)Math.Round(GetBounds().Width / dotWidth / 1.5, 1);
					for(var i = 0; i < handleRange; i++){
						panel.Emit(46, GetFormatting(), configurePolicyTable, new LayoutRect(GetBounds().Left + i * dotWidth * 1.5, lack, GetBounds().Width, (double)GetFormatting().imj.Value), page);
					}
				}else{
					panel.Emit(table, legacy, null, page);
				}
			}
		}else{
			// Column and page breaks are underlined across their width at the font's underline
			// position.
			lack -= (double)configurePolicyTable.Font.GetUnderlinePosition() * configurePolicyTable.FontSize;
			var removalDecision = new Point3[]{new Point3(GetBounds().Left, lack), new Point3(GetBounds().GetRight(), lack)};
			var line = new BorderStyle(modification.IsTransparent() || modification.IsEmpty() ? Color2.Black : modification);
			line.Width = (double)configurePolicyTable.Font.GetUnderlineThickness() * configurePolicyTable.FontSize;
			panel.Emit(removalDecision, line, null, page);
		}
	}
	[Serializable]
	private sealed partial class DelegateCache{
		public static Func<ChainNode2, bool> PrimaryPredicate;
		public static Func<ChainNode2, bool> SecondaryPredicate;
		public static readonly DelegateCache Instance = new DelegateCache();
	}
}

/*
 * Converts one named rule and its value into HtmlToken entries on an ElementList2, choosing the
 * handling by comparing the rule name against a long chain of string-table keys. MatchRule picks a
 * builder. AddNode, AddTypedNode, AddValueNode and AddTaggedNode classify the name with
 * ClassifyToken and append the token to jxt in Style mode or to jxs otherwise; AddTerminal and
 * AddBoundNode pass the work to HtmlToken.mps. Shorthand rules are split into parts by
 * SplitFourParts, ExpandCompoundRule and ExpandPrefixedRule. These read further tokens from
 * cgiMacro by advancing the shared iMacroPointer, and ReadTokenKind or GetTokenKind classes each
 * token so the expander knows which part it fills.
 */
using System;
using System.Collections;

/// <summary>
/// Holds only static methods and keeps no fields, so all shared state travels through parameters.
/// cgiMacro together with the ref iMacroPointer is the token stream that rule values are read from,
/// and clsPDF is the ElementList2 whose jxs and jxt lists collect the built tokens. Most builders
/// take the same parameter list, which lets MatchRule route a rule to any of them by key alone and
/// keep the stream position consistent across calls.
/// </summary>
internal sealed class RuleParser
{
	/// <summary>
	/// With no fields in the class an instance carries no state; every method here is static and is
	/// called without one.
	/// </summary>
	public RuleParser()
	{
	}

	/// <summary>
	/// Compares argString against string-table keys in a fixed order and runs the first matching
	/// builder with cgiIn as the value. The attribute block runs for Attribute and All and returns
	/// from each matched branch; the style block runs for Style and All and stores its result in
	/// method_result. A false result comes only from a called builder, a SplitFourParts list
	/// without four parts, or the jxt count check in the border-copy branch; a rule that matches no
	/// key yields true.
	/// </summary>
	public static bool MatchRule(TextBuffer2 argString, TextBuffer2 cgiIn, TextBuffer2 cgiMacro, ref int iMacroPointer, ref ElementList2 clsPDF, MatchMode eTargetDataType, ref ColorTable clsFont)
	{
		// Assigned only in the style block or its else branch; the attribute block returns
		// directly, so every path that reaches the final return has set it.
		bool method_result;
		
		bool blnCommand;
		
		// No builder in this block is asked to advance, so cgiIn is used exactly as the caller
		// passed it and iMacroPointer is not moved by any call made here. In All mode a name
		// matching none of these keys falls through to the style block below.
		if (eTargetDataType == MatchMode.Attribute || eTargetDataType == MatchMode.All)
		{
			// Tested before every exact key. The later tests need wsz to return 0, while this one
			// only needs akla to return a non-negative value, so it can accept names the exact
			// keys would also accept and takes precedence over all of them.
			bool blnTrue = argString.akla(StringTable.GetString2(1267823784)) >= 0;
			if (blnTrue)
			{
				// The raw name and value are put on a new token appended to jxs before the static
				// HtmlToken.mps is called, so the list already holds that entry during the call;
				// whatever mps returns becomes MatchRule's result.
				HtmlToken clPDFElementNew = new HtmlToken();
				clPDFElementNew.mpm.wsw(argString);
				clPDFElementNew.mpn.wsw(cgiIn);
				clsPDF.jxs.Add(clPDFElementNew);
				return HtmlToken.mps(cgiIn, ref clsPDF, ref clsFont);
			}
			// This key and the next one get identical handling: the raw pair is recorded in jxs
			// and the result of HtmlToken.mpt is returned.
			blnCommand = (argString.wsz(StringTable.GetString2(1267804409)) == 0);
			if (blnCommand)
			{
				HtmlToken clPDFElementNew_1 = new HtmlToken();
				clPDFElementNew_1.mpm.wsw(argString);
				clPDFElementNew_1.mpn.wsw(cgiIn);
				clsPDF.jxs.Add(clPDFElementNew_1);
				// Same pattern as the akla branch above, but the final call is mpt rather than
				// mps; clsFont goes by ref to both.
				return HtmlToken.mpt(cgiIn, ref clsPDF, ref clsFont);
			}
			bool blnCommand_1 = argString.wsz(StringTable.GetString2(1267763237)) == 0;
			if (blnCommand_1)
			{
				HtmlToken clPDFElementNew_2 = new HtmlToken();
				clPDFElementNew_2.mpm.wsw(argString);
				clPDFElementNew_2.mpn.wsw(cgiIn);
				clsPDF.jxs.Add(clPDFElementNew_2);
				return HtmlToken.mpt(cgiIn, ref clsPDF, ref clsFont);
			}
			bool blnCommand_2 = argString.wsz(StringTable.GetString2(1267824606)) == 0;
			if (blnCommand_2)
			{
				// AddValueNode is told not to advance, so it reads nothing from cgiMacro and fails
				// only when cgiIn has wsu 0.
				return RuleParser.AddValueNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
			}
			bool blnCommand_3 = argString.wsz(StringTable.GetString2(1267765153)) == 0;
			if (blnCommand_3)
			{
				// AddBoundNode gets clsFont.vlf as its context. The same key appears again in the
				// style block, but in All mode this branch returns first, so the style copy serves
				// Style mode.
				return RuleParser.AddBoundNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType, clsFont.vlf);
			}
			bool blnCommand_4 = argString.wsz(StringTable.GetString2(1267805995)) == 0;
			if (blnCommand_4)
			{
				// After a successful AddTerminal the last jxs entry is inspected. When its mpn has
				// wsu 3 and compares equal to one fixed key, mpo is forced to 1 and mpq to Number.
				// The method returns true whether or not that adjustment applied.
				bool blnTrue_1 = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
				if (blnTrue_1)
				{
					// Guards the Count - 1 index used below, which would be -1 on an empty list.
					bool blnTrue_2 = clsPDF.jxs.Count > 0;
					if (blnTrue_2)
					{
						bool blnTrue_3 = clsPDF.jxs[clsPDF.jxs.Count - 1].mpn.wsu == 3;
						if (blnTrue_3)
						{
							// Despite its name, blnIsNotEqual is true when wsz reports equality by
							// returning 0.
							bool blnIsNotEqual = clsPDF.jxs[clsPDF.jxs.Count - 1].mpn.wsz(StringTable.GetString2(1267804405)) == 0;
							if (blnIsNotEqual)
							{
								clsPDF.jxs[clsPDF.jxs.Count - 1].mpo = 1f;
								clsPDF.jxs[clsPDF.jxs.Count - 1].mpq = NodeFlags.Number;
							}
						}
					}
					// Reached whenever AddTerminal succeeded, whether or not the last entry was
					// changed.
					return true;
				}
				// AddTerminal fails when the value has wsu 0 or equals its rejected key; that
				// failure is returned as is.
				return false;
			}
			else
			{
				bool blnCommand_5 = argString.wsz(StringTable.GetString2(1267820780)) == 0;
				if (blnCommand_5)
				{
					// Key that ClassifyToken maps to Width with Number; handled as a plain
					// terminal with no post-processing.
					return RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
				}
				bool blnCommand_6 = argString.wsz(StringTable.GetString2(1267825118)) == 0;
				if (blnCommand_6)
				{
					// After a successful AddTerminal the last jxs entry's mpo is used as an index
					// into fSizeArray when it lies strictly between -1 and 8; otherwise it is
					// replaced by clsFont.vkl.oxc. The key matched here is the one ClassifyToken
					// maps to Size.
					bool blnTrue_4 = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
					if (blnTrue_4)
					{
						// Eight entries, so the usable indexes are 0 through 7, which is what the
						// open range tested below allows after truncation.
						float[] fSizeArray = new float[]
						{
							5f,
							7f,
							9f,
							10f,
							12f,
							15f,
							20f,
							30f
						};
						bool blnTrue_5 = clsPDF.jxs.Count > 0;
						if (blnTrue_5)
						{
							// Both bounds are exclusive, so -1 and 8 take the fallback, while any
							// value above -1 and below 8 truncates to an index from 0 to 7.
							bool blnTrue_6 = clsPDF.jxs[clsPDF.jxs.Count - 1].mpo > -1f && clsPDF.jxs[clsPDF.jxs.Count - 1].mpo < 8f;
							if (blnTrue_6)
							{
								// The cast truncates toward zero: mpo 3 gives fSizeArray[3], which
								// is 10; mpo 7.9 gives index 7 and 30; mpo -0.5 gives index 0 and
								// 5.
								int iiLoop = (int)clsPDF.jxs[clsPDF.jxs.Count - 1].mpo;
								clsPDF.jxs[clsPDF.jxs.Count - 1].mpo = fSizeArray[iiLoop];
							}
							else
							{
								// Values outside the table range, such as 8 or 12, take
								// clsFont.vkl.oxc instead of a table entry.
								clsPDF.jxs[clsPDF.jxs.Count - 1].mpo = clsFont.vkl.oxc;
							}
						}
						return true;
					}
					// AddTerminal's failure is passed on and the size table is not consulted.
					return false;
				}
				else
				{
					// The remaining attribute keys each map straight to one builder with advance
					// false. This key and the next share AddBoundNode with clsFont.vlf, and
					// several keys below share AddTerminal, differing only in the name akkw
					// produces from argString.
					bool blnCommand_7 = argString.wsz(StringTable.GetString2(1267804387)) == 0;
					if (blnCommand_7)
					{
						return RuleParser.AddBoundNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType, clsFont.vlf);
					}
					bool blnCommand_8 = argString.wsz(StringTable.GetString2(1267804381)) == 0;
					if (blnCommand_8)
					{
						return RuleParser.AddBoundNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType, clsFont.vlf);
					}
					bool blnCommand_9 = argString.wsz(StringTable.GetString2(1267804355)) == 0;
					if (blnCommand_9)
					{
						// Plain terminal: the result is AddTerminal's, true for any non-empty
						// value other than its rejected key.
						return RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
					}
					bool blnCommand_10 = argString.wsz(StringTable.GetString2(1267804337)) == 0;
					if (blnCommand_10)
					{
						return RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
					}
					bool blnCommand_11 = argString.wsz(StringTable.GetString2(1267804327)) == 0;
					if (blnCommand_11)
					{
						return RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
					}
					bool blnCommand_12 = argString.wsz(StringTable.GetString2(1267804305)) == 0;
					if (blnCommand_12)
					{
						// AddTaggedNode stores a value derived from the text by Checksums.ajxf in
						// mpr, which the plain AddNode path does not.
						return RuleParser.AddTaggedNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
					}
					bool blnCommand_13 = argString.wsz(StringTable.GetString2(1267804303)) == 0;
					if (blnCommand_13)
					{
						// AddTypedNode gets clsFont.vlg. This key is the one ClassifyToken maps to
						// Face with FontName, which is what makes AddTypedNode run its extra
						// letter check and lookup.
						return RuleParser.AddTypedNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType, clsFont.vlg);
					}
					bool blnCommand_14 = argString.wsz(StringTable.GetString2(1267804292)) == 0;
					if (blnCommand_14)
					{
						return RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
					}
					bool blnCommand_15 = argString.wsz(StringTable.GetString2(1267804278)) == 0;
					if (blnCommand_15)
					{
						// AddNode classifies the name with ClassifyToken; since the mode here is
						// Attribute or All, the token goes to jxs.
						return RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
					}
					bool blnCommand_16 = argString.wsz(StringTable.GetString2(1267762613)) == 0;
					if (blnCommand_16)
					{
						return RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
					}
					bool blnCommand_17 = argString.wsz(StringTable.GetString2(1267804258)) == 0;
					if (blnCommand_17)
					{
						// Last attribute key. When none matched, control leaves the block and, in
						// All mode only, tries the style keys.
						return RuleParser.AddValueNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, false, eTargetDataType);
					}
				}
			}
		}
		// Reached for Style, or for All when the attribute block matched nothing. Most builders
		// here pass true for advancing, so the value they test is cgiIn after Checksums.uyo or uyp
		// has been called on it with cgiMacro and iMacroPointer, not cgiIn as the caller passed
		// it.
		if (eTargetDataType == MatchMode.Style || eTargetDataType == MatchMode.All)
		{
			bool blnCommand_18 = argString.wsz(StringTable.GetString2(1267806158)) == 0;
			if (blnCommand_18)
			{
				// Key that ClassifyToken maps to BackgroundColor with Fill; handled by
				// AddBoundNode with clsFont.vlf.
				method_result = RuleParser.AddBoundNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlf);
			}
			else
			{
				bool blnCommand_19 = argString.wsz(StringTable.GetString2(1267820213)) == 0;
				if (blnCommand_19)
				{
					// ReadSegment takes further tokens from cgiMacro until one yields data, then
					// records that data under the BackgroundColor key whatever name akkw returns.
					method_result = RuleParser.ReadSegment(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, eTargetDataType, clsFont.vlf);
				}
				else
				{
					bool blnCommand_20 = argString.wsz(StringTable.GetString2(1267804253)) == 0;
					if (blnCommand_20)
					{
						// Key that ClassifyToken maps to BorderCollapse with Keyword.
						method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
					}
					else
					{
						// Same key as blnCommand_4 in the attribute block. In All mode that branch
						// has already returned, so this expansion runs in Style mode, where
						// AddNode sends its entries to jxt.
						bool blnCommand_21 = argString.wsz(StringTable.GetString2(1267805995)) == 0;
						if (blnCommand_21)
						{
							// The expansion runs under a fixed name, the key that blnCommand_22
							// matches below, rather than under the name derived from argString.
							bool blnTrue_7 = RuleParser.ExpandCompoundRule(StringTable.GetString2(1267804231), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlf);
							if (blnTrue_7)
							{
								// The copy step works on the last three jxt entries; with fewer
								// than three the method fails even though the expansion succeeded.
								// Example: with Count 8 the pointer is 5 and entries 5, 6 and 7
								// are the sources.
								int iiPrintItemPointer = clsPDF.jxt.Count - 3;
								if (iiPrintItemPointer < 0)
								{
									return false;
								}
								// Three passes, one per remaining side: pass 0 produces Right
								// variants, pass 1 Bottom and pass 2 Left, each adding its own
								// strEncode text to the name.
								for (int iiPrintIterInc = 0; iiPrintIterInc < 3; iiPrintIterInc++)
								{
									string strEncode = string.Empty;
									// The switch covers each value the loop produces, so strEncode
									// never stays empty.
									switch (iiPrintIterInc)
									{
									case 0:
										strEncode = StringTable.GetString2(1267804214);
										break;
									case 1:
										strEncode = StringTable.GetString2(1267804192);
										break;
									case 2:
										strEncode = StringTable.GetString2(1267804177);
										break;
									}
									// The source range is fixed from iiPrintItemPointer, so copies
									// appended in earlier passes never become sources. With
									// pointer 5 each pass copies 5, 6 and 7, and the three passes
									// append nine entries at indexes 8 through 16.
									int iiAddPointer = iiPrintItemPointer;
									while (iiAddPointer < iiPrintItemPointer + 3)
									{
										HtmlToken clPDFElement = new HtmlToken();
										// The new entry is filled from the source entry through
										// mps; its mpm then gets a fixed key together with
										// strEncode, and its mpl is chosen below.
										clPDFElement.mps(clsPDF.jxt[iiAddPointer]);
										clPDFElement.mpm.wsw(StringTable.GetString2(1267804172), strEncode);
										// The source's mpl chooses the family: BorderTopStyle
										// leads to the pass's Style type, BorderTopColor to its
										// Color type, and anything else to the Width branch.
										bool blnTrue_8 = clsPDF.jxt[iiAddPointer].mpl == HtmlToken.NodeType.BorderTopStyle;
										if (blnTrue_8)
										{
											switch (iiPrintIterInc)
											{
											case 0:
												clPDFElement.mpl = HtmlToken.NodeType.BorderRightStyle;
												break;
											case 1:
												clPDFElement.mpl = HtmlToken.NodeType.BorderBottomStyle;
												break;
											case 2:
												clPDFElement.mpl = HtmlToken.NodeType.BorderLeftStyle;
												break;
											}
										}
										else
										{
											bool blnTrue_9 = clsPDF.jxt[iiAddPointer].mpl == HtmlToken.NodeType.BorderTopColor;
											if (blnTrue_9)
											{
												switch (iiPrintIterInc)
												{
												case 0:
													clPDFElement.mpl = HtmlToken.NodeType.BorderRightColor;
													break;
												case 1:
													clPDFElement.mpl = HtmlToken.NodeType.BorderBottomColor;
													break;
												case 2:
													clPDFElement.mpl = HtmlToken.NodeType.BorderLeftColor;
													break;
												}
											}
											else
											{
												// Any source mpl that is neither BorderTopStyle nor
												// BorderTopColor is treated as a width, so whatever
												// sits among the last three entries still yields a
												// Width entry.
												switch (iiPrintIterInc)
												{
												case 0:
													clPDFElement.mpl = HtmlToken.NodeType.BorderRightWidth;
													break;
												case 1:
													clPDFElement.mpl = HtmlToken.NodeType.BorderBottomWidth;
													break;
												case 2:
													clPDFElement.mpl = HtmlToken.NodeType.BorderLeftWidth;
													break;
												}
											}
										}
										// akku is called on the name after mpl has been set, as
										// the last change before the entry is appended.
										clPDFElement.mpm.akku();
										// Appending grows jxt but leaves indexes
										// iiPrintItemPointer to iiPrintItemPointer + 2 in place,
										// so the next source lookups are unaffected.
										clsPDF.jxt.Add(clPDFElement);
										iiAddPointer++;
									}
								}
							}
							// The expansion's own result; a failed count check has already
							// returned false above.
							method_result = blnTrue_7;
						}
						else
						{
							bool blnCommand_22 = argString.wsz(StringTable.GetString2(1267804231)) == 0;
							if (blnCommand_22)
							{
								// This key and the next three all go to ExpandCompoundRule under
								// the name akkw returns, with advance true so the first part is
								// read from cgiMacro.
								method_result = RuleParser.ExpandCompoundRule(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlf);
							}
							else
							{
								bool blnCommand_23 = argString.wsz(StringTable.GetString2(1267804664)) == 0;
								if (blnCommand_23)
								{
									method_result = RuleParser.ExpandCompoundRule(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlf);
								}
								else
								{
									bool blnCommand_24 = argString.wsz(StringTable.GetString2(1267804653)) == 0;
									if (blnCommand_24)
									{
										method_result = RuleParser.ExpandCompoundRule(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlf);
									}
									else
									{
										bool blnCommand_25 = argString.wsz(StringTable.GetString2(1267804625)) == 0;
										if (blnCommand_25)
										{
											method_result = RuleParser.ExpandCompoundRule(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlf);
										}
										else
										{
											bool blnCommand_26 = argString.wsz(StringTable.GetString2(1267804615)) == 0;
											if (blnCommand_26)
											{
												// Reads up to four further tokens from cgiMacro and
												// spreads them over four sides; cgiIn is not
												// consulted here. The key matched is the one
												// ClassifyToken maps to BorderStyle.
												System.Collections.ArrayList colStrings = RuleParser.SplitFourParts(cgiMacro, ref iMacroPointer);
												// SplitFourParts returns an empty list when it
												// cannot read a first token, and four entries on
												// each other path, so this check fails only in the
												// empty case.
												bool blnFalse = colStrings.Count != 4;
												if (blnFalse)
												{
													method_result = false;
												}
												else
												{
													// The four names are the keys ClassifyToken maps to
													// BorderTopStyle, BorderRightStyle,
													// BorderBottomStyle and BorderLeftStyle, fed parts 0
													// to 3 in that order. Advance is false because the
													// parts are already read, and the AddNode results
													// are not checked, so this branch reports true once
													// four parts exist.
													RuleParser.AddNode(StringTable.GetString2(1267804596), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings[0], ref clsPDF, false, eTargetDataType);
													RuleParser.AddNode(StringTable.GetString2(1267804573), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings[1], ref clsPDF, false, eTargetDataType);
													RuleParser.AddNode(StringTable.GetString2(1267804548), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings[2], ref clsPDF, false, eTargetDataType);
													RuleParser.AddNode(StringTable.GetString2(1267804514), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings[3], ref clsPDF, false, eTargetDataType);
													method_result = true;
												}
											}
											else
											{
												// Single-side style keys take one value each through
												// AddNode with advance true.
												bool blnCommand_27 = argString.wsz(StringTable.GetString2(1267804596)) == 0;
												if (blnCommand_27)
												{
													method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
												}
												else
												{
													bool blnCommand_28 = argString.wsz(StringTable.GetString2(1267804573)) == 0;
													if (blnCommand_28)
													{
														method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
													}
													else
													{
														bool blnCommand_29 = argString.wsz(StringTable.GetString2(1267804548)) == 0;
														if (blnCommand_29)
														{
															method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
														}
														else
														{
															bool blnCommand_30 = argString.wsz(StringTable.GetString2(1267804514)) == 0;
															if (blnCommand_30)
															{
																method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
															}
															else
															{
																bool blnCommand_31 = argString.wsz(StringTable.GetString2(1267804490)) == 0;
																if (blnCommand_31)
																{
																	// Same four-part pattern for the keys ClassifyToken
																	// maps to the four side widths, each built with
																	// AddTerminal. A part equal to AddTerminal's
																	// rejected key adds nothing, but that result is not
																	// checked.
																	System.Collections.ArrayList colStrings_1 = RuleParser.SplitFourParts(cgiMacro, ref iMacroPointer);
																	bool blnFalse_1 = colStrings_1.Count != 4;
																	if (blnFalse_1)
																	{
																		method_result = false;
																	}
																	else
																	{
																		// Parts 0 to 3 go to top, right, bottom and left
																		// widths in that order.
																		RuleParser.AddTerminal(StringTable.GetString2(1267804479), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_1[0], ref clsPDF, false, eTargetDataType);
																		RuleParser.AddTerminal(StringTable.GetString2(1267804448), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_1[1], ref clsPDF, false, eTargetDataType);
																		RuleParser.AddTerminal(StringTable.GetString2(1267804431), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_1[2], ref clsPDF, false, eTargetDataType);
																		RuleParser.AddTerminal(StringTable.GetString2(1267804917), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_1[3], ref clsPDF, false, eTargetDataType);
																		method_result = true;
																	}
																}
																else
																{
																	// Single-side width keys go through AddTerminal with
																	// advance true.
																	bool blnCommand_32 = argString.wsz(StringTable.GetString2(1267804479)) == 0;
																	if (blnCommand_32)
																	{
																		method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																	}
																	else
																	{
																		bool blnCommand_33 = argString.wsz(StringTable.GetString2(1267804448)) == 0;
																		if (blnCommand_33)
																		{
																			method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																		}
																		else
																		{
																			bool blnCommand_34 = argString.wsz(StringTable.GetString2(1267804431)) == 0;
																			if (blnCommand_34)
																			{
																				method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																			}
																			else
																			{
																				bool blnCommand_35 = argString.wsz(StringTable.GetString2(1267804917)) == 0;
																				if (blnCommand_35)
																				{
																					method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																				}
																				else
																				{
																					bool blnCommand_36 = argString.wsz(StringTable.GetString2(1267804893)) == 0;
																					if (blnCommand_36)
																					{
																						// Four-part pattern for the side colors, built with
																						// AddBoundNode and clsFont.vlf; the names are the
																						// keys ClassifyToken maps to BorderTopColor through
																						// BorderLeftColor.
																						System.Collections.ArrayList colStrings_2 = RuleParser.SplitFourParts(cgiMacro, ref iMacroPointer);
																						bool blnFalse_2 = colStrings_2.Count != 4;
																						if (blnFalse_2)
																						{
																							method_result = false;
																						}
																						else
																						{
																							RuleParser.AddBoundNode(StringTable.GetString2(1267804866), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_2[0], ref clsPDF, false, eTargetDataType, clsFont.vlf);
																							RuleParser.AddBoundNode(StringTable.GetString2(1267804843), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_2[1], ref clsPDF, false, eTargetDataType, clsFont.vlf);
																							RuleParser.AddBoundNode(StringTable.GetString2(1267804818), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_2[2], ref clsPDF, false, eTargetDataType, clsFont.vlf);
																							RuleParser.AddBoundNode(StringTable.GetString2(1267804792), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_2[3], ref clsPDF, false, eTargetDataType, clsFont.vlf);
																							method_result = true;
																						}
																					}
																					else
																					{
																						// Single-side color keys go through AddBoundNode
																						// with advance true.
																						bool blnCommand_37 = argString.wsz(StringTable.GetString2(1267804866)) == 0;
																						if (blnCommand_37)
																						{
																							method_result = RuleParser.AddBoundNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlf);
																						}
																						else
																						{
																							bool blnCommand_38 = argString.wsz(StringTable.GetString2(1267804843)) == 0;
																							if (blnCommand_38)
																							{
																								method_result = RuleParser.AddBoundNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlf);
																							}
																							else
																							{
																								bool blnCommand_39 = argString.wsz(StringTable.GetString2(1267804818)) == 0;
																								if (blnCommand_39)
																								{
																									method_result = RuleParser.AddBoundNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlf);
																								}
																								else
																								{
																									bool blnCommand_40 = argString.wsz(StringTable.GetString2(1267804792)) == 0;
																									if (blnCommand_40)
																									{
																										method_result = RuleParser.AddBoundNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlf);
																									}
																									else
																									{
																										// Same key as blnCommand_3 in the attribute block,
																										// mapped to Color by ClassifyToken; in All mode the
																										// attribute branch returns first, so this copy
																										// serves Style mode.
																										bool blnCommand_41 = argString.wsz(StringTable.GetString2(1267765153)) == 0;
																										if (blnCommand_41)
																										{
																											method_result = RuleParser.AddBoundNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlf);
																										}
																										else
																										{
																											bool blnCommand_42 = argString.wsz(StringTable.GetString2(1267804768)) == 0;
																											if (blnCommand_42)
																											{
																												// Key mapped to Clear with Keyword.
																												method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																											}
																											else
																											{
																												bool blnCommand_43 = argString.wsz(StringTable.GetString2(1267804754)) == 0;
																												if (blnCommand_43)
																												{
																													// Key mapped to Display with Keyword. When AddNode
																													// succeeded and cgiIn compares equal through akld to
																													// one fixed text, clsPDF.jxx is set to
																													// ResultFlag.Hidden; that text is also the default
																													// ExpandCompoundRule gives its second part.
																													bool blnTrue_10 = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																													bool blnTrue_11 = blnTrue_10;
																													if (blnTrue_11)
																													{
																														// Tested on cgiIn after AddNode returned, so it sees
																														// the buffer as it stands after AddNode's uyo call.
																														bool blnTrue_12 = cgiIn.akld(StringTable.GetString2(1267907856)) == 0;
																														if (blnTrue_12)
																														{
																															clsPDF.jxx = ResultFlag.Hidden;
																														}
																													}
																													// The hide flag does not affect the result, which is
																													// AddNode's alone.
																													method_result = blnTrue_10;
																												}
																												else
																												{
																													bool blnCommand_44 = argString.wsz(StringTable.GetString2(1267804748)) == 0;
																													if (blnCommand_44)
																													{
																														// Key mapped to Direction with Keyword;
																														// AddTaggedNode fills mpr through Checksums.ajxf.
																														method_result = RuleParser.AddTaggedNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																													}
																													else
																													{
																														bool blnCommand_45 = argString.wsz(StringTable.GetString2(1267804732)) == 0;
																														if (blnCommand_45)
																														{
																															// Key mapped to Float with Alignment; AddValueNode
																															// fills mpr through Checksums.ajxe.
																															method_result = RuleParser.AddValueNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																														}
																														else
																														{
																															bool blnCommand_46 = argString.wsz(StringTable.GetString2(1267819558)) == 0;
																															if (blnCommand_46)
																															{
																																// ExpandPrefixedRule reads tokens until GetTokenKind
																																// reports Empty, sending sizes, font names and
																																// weights to separate names built from akkw's
																																// result, with clsFont.vlg as the lookup context.
																																method_result = RuleParser.ExpandPrefixedRule(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlg);
																															}
																															else
																															{
																																bool blnCommand_47 = argString.wsz(StringTable.GetString2(1267806200)) == 0;
																																if (blnCommand_47)
																																{
																																	// Key mapped to FontSize with Number.
																																	method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																}
																																else
																																{
																																	bool blnCommand_48 = argString.wsz(StringTable.GetString2(1267805732)) == 0;
																																	if (blnCommand_48)
																																	{
																																		// Key mapped to FontFamily with FontName, so
																																		// AddTypedNode runs its letter check and reference
																																		// lookup with clsFont.vlg.
																																		method_result = RuleParser.AddTypedNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType, clsFont.vlg);
																																	}
																																	else
																																	{
																																		bool blnCommand_49 = argString.wsz(StringTable.GetString2(1267805706)) == 0;
																																		if (blnCommand_49)
																																		{
																																			// This key and the next two map to FontWeight,
																																			// FontStyle and FontVariant, all Keyword, and go
																																			// through AddNode.
																																			method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																		}
																																		else
																																		{
																																			bool blnCommand_50 = argString.wsz(StringTable.GetString2(1267806175)) == 0;
																																			if (blnCommand_50)
																																			{
																																				method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																			}
																																			else
																																			{
																																				bool blnCommand_51 = argString.wsz(StringTable.GetString2(1267804712)) == 0;
																																				if (blnCommand_51)
																																				{
																																					method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																				}
																																				else
																																				{
																																					bool blnCommand_52 = argString.wsz(StringTable.GetString2(1267820760)) == 0;
																																					if (blnCommand_52)
																																					{
																																						// This key and the next map to Height and LineHeight
																																						// with Number.
																																						method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																					}
																																					else
																																					{
																																						bool blnCommand_53 = argString.wsz(StringTable.GetString2(1267804701)) == 0;
																																						if (blnCommand_53)
																																						{
																																							method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																						}
																																						else
																																						{
																																							bool blnCommand_54 = argString.wsz(StringTable.GetString2(1267806045)) == 0;
																																							if (blnCommand_54)
																																							{
																																								method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																							}
																																							else
																																							{
																																								bool blnCommand_55 = argString.wsz(StringTable.GetString2(1267762931)) == 0;
																																								if (blnCommand_55)
																																								{
																																									// Four-part pattern for the margin keys, which
																																									// ClassifyToken maps to MarginTop, MarginRight,
																																									// MarginBottom and MarginLeft, built with
																																									// AddTerminal.
																																									System.Collections.ArrayList colStrings_3 = RuleParser.SplitFourParts(cgiMacro, ref iMacroPointer);
																																									bool blnFalse_3 = colStrings_3.Count != 4;
																																									if (blnFalse_3)
																																									{
																																										method_result = false;
																																									}
																																									else
																																									{
																																										RuleParser.AddTerminal(StringTable.GetString2(1267820797), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_3[0], ref clsPDF, false, eTargetDataType);
																																										RuleParser.AddTerminal(StringTable.GetString2(1267805990), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_3[1], ref clsPDF, false, eTargetDataType);
																																										RuleParser.AddTerminal(StringTable.GetString2(1267806023), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_3[2], ref clsPDF, false, eTargetDataType);
																																										RuleParser.AddTerminal(StringTable.GetString2(1267822351), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_3[3], ref clsPDF, false, eTargetDataType);
																																										method_result = true;
																																									}
																																								}
																																								else
																																								{
																																									// Single-side margin keys go through AddTerminal
																																									// with advance true.
																																									bool blnCommand_56 = argString.wsz(StringTable.GetString2(1267820797)) == 0;
																																									if (blnCommand_56)
																																									{
																																										method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																									}
																																									else
																																									{
																																										bool blnCommand_57 = argString.wsz(StringTable.GetString2(1267805990)) == 0;
																																										if (blnCommand_57)
																																										{
																																											method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																										}
																																										else
																																										{
																																											bool blnCommand_58 = argString.wsz(StringTable.GetString2(1267806023)) == 0;
																																											if (blnCommand_58)
																																											{
																																												method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																											}
																																											else
																																											{
																																												bool blnCommand_59 = argString.wsz(StringTable.GetString2(1267822351)) == 0;
																																												if (blnCommand_59)
																																												{
																																													method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																												}
																																												else
																																												{
																																													bool blnCommand_60 = argString.wsz(StringTable.GetString2(1267804675)) == 0;
																																													if (blnCommand_60)
																																													{
																																														// Four-part pattern for padding; this key maps to
																																														// Padding in ClassifyToken and the four names to
																																														// PaddingTop through PaddingLeft.
																																														System.Collections.ArrayList colStrings_4 = RuleParser.SplitFourParts(cgiMacro, ref iMacroPointer);
																																														bool blnFalse_4 = colStrings_4.Count != 4;
																																														if (blnFalse_4)
																																														{
																																															method_result = false;
																																														}
																																														else
																																														{
																																															RuleParser.AddTerminal(StringTable.GetString2(1267805181), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_4[0], ref clsPDF, false, eTargetDataType);
																																															RuleParser.AddTerminal(StringTable.GetString2(1267805155), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_4[1], ref clsPDF, false, eTargetDataType);
																																															RuleParser.AddTerminal(StringTable.GetString2(1267805143), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_4[2], ref clsPDF, false, eTargetDataType);
																																															RuleParser.AddTerminal(StringTable.GetString2(1267805114), cgiMacro, ref iMacroPointer, (TextBuffer2)colStrings_4[3], ref clsPDF, false, eTargetDataType);
																																															method_result = true;
																																														}
																																													}
																																													else
																																													{
																																														// Single-side padding keys go through AddTerminal
																																														// with advance true.
																																														bool blnCommand_61 = argString.wsz(StringTable.GetString2(1267805181)) == 0;
																																														if (blnCommand_61)
																																														{
																																															method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																														}
																																														else
																																														{
																																															bool blnCommand_62 = argString.wsz(StringTable.GetString2(1267805155)) == 0;
																																															if (blnCommand_62)
																																															{
																																																method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																															}
																																															else
																																															{
																																																bool blnCommand_63 = argString.wsz(StringTable.GetString2(1267805143)) == 0;
																																																if (blnCommand_63)
																																																{
																																																	method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																}
																																																else
																																																{
																																																	bool blnCommand_64 = argString.wsz(StringTable.GetString2(1267805114)) == 0;
																																																	if (blnCommand_64)
																																																	{
																																																		method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																	}
																																																	else
																																																	{
																																																		bool blnCommand_65 = argString.wsz(StringTable.GetString2(1267806068)) == 0;
																																																		if (blnCommand_65)
																																																		{
																																																			// This key and the next two map to PageBreakAfter,
																																																			// PageBreakBefore and PageBreakInside, all Keyword.
																																																			method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																		}
																																																		else
																																																		{
																																																			bool blnCommand_66 = argString.wsz(StringTable.GetString2(1267806092)) == 0;
																																																			if (blnCommand_66)
																																																			{
																																																				method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																			}
																																																			else
																																																			{
																																																				bool blnCommand_67 = argString.wsz(StringTable.GetString2(1267805103)) == 0;
																																																				if (blnCommand_67)
																																																				{
																																																					method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																				}
																																																				else
																																																				{
																																																					bool blnCommand_68 = argString.wsz(StringTable.GetString2(1267806184)) == 0;
																																																					if (blnCommand_68)
																																																					{
																																																						// Key mapped to TextAlign with Alignment, built by
																																																						// AddValueNode.
																																																						method_result = RuleParser.AddValueNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																					}
																																																					else
																																																					{
																																																						bool blnCommand_69 = argString.wsz(StringTable.GetString2(1267806135)) == 0;
																																																						if (blnCommand_69)
																																																						{
																																																							method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																						}
																																																						else
																																																						{
																																																							bool blnCommand_70 = argString.wsz(StringTable.GetString2(1267805963)) == 0;
																																																							if (blnCommand_70)
																																																							{
																																																								method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																							}
																																																							else
																																																							{
																																																								bool blnCommand_71 = argString.wsz(StringTable.GetString2(1267805079)) == 0;
																																																								if (blnCommand_71)
																																																								{
																																																									method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																								}
																																																								else
																																																								{
																																																									bool blnCommand_72 = argString.wsz(StringTable.GetString2(1267805050)) == 0;
																																																									if (blnCommand_72)
																																																									{
																																																										// Same hide pattern as the Display branch but with a
																																																										// different comparison text. This key has no entry
																																																										// in ClassifyToken, so the AddNode token keeps
																																																										// whatever mpl and mpq the new HtmlToken already
																																																										// holds.
																																																										bool blnTrue_13 = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																										bool blnTrue_14 = blnTrue_13;
																																																										if (blnTrue_14)
																																																										{
																																																											bool blnTrue_15 = cgiIn.akld(StringTable.GetString2(1267823540)) == 0;
																																																											if (blnTrue_15)
																																																											{
																																																												clsPDF.jxx = ResultFlag.Hidden;
																																																											}
																																																										}
																																																										method_result = blnTrue_13;
																																																									}
																																																									else
																																																									{
																																																										bool blnCommand_73 = argString.wsz(StringTable.GetString2(1267806105)) == 0;
																																																										if (blnCommand_73)
																																																										{
																																																											// Key mapped to VerticalAlign with Alignment, built
																																																											// by AddValueNode.
																																																											method_result = RuleParser.AddValueNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																										}
																																																										else
																																																										{
																																																											bool blnCommand_74 = argString.wsz(StringTable.GetString2(1267805033)) == 0;
																																																											if (blnCommand_74)
																																																											{
																																																												// This key, the Width key and the next one map to
																																																												// MinHeight, Width and MaxHeight, all Number.
																																																												method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																											}
																																																											else
																																																											{
																																																												// Same key as blnCommand_5 in the attribute block,
																																																												// so in All mode this copy is never reached.
																																																												bool blnCommand_75 = argString.wsz(StringTable.GetString2(1267820780)) == 0;
																																																												if (blnCommand_75)
																																																												{
																																																													method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																												}
																																																												else
																																																												{
																																																													bool blnCommand_76 = argString.wsz(StringTable.GetString2(1267805017)) == 0;
																																																													if (blnCommand_76)
																																																													{
																																																														method_result = RuleParser.AddTerminal(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																													}
																																																													else
																																																													{
																																																														bool blnCommand_77 = argString.wsz(StringTable.GetString2(1267805001)) == 0;
																																																														if (blnCommand_77)
																																																														{
																																																															// Key mapped to WhiteSpace with Keyword; the last
																																																															// style key tried.
																																																															method_result = RuleParser.AddNode(argString.akkw(), cgiMacro, ref iMacroPointer, cgiIn, ref clsPDF, true, eTargetDataType);
																																																														}
																																																														else
																																																														{
																																																															// A name matching no style key still counts as
																																																															// success, so unknown rules are skipped without
																																																															// failing the caller.
																																																															method_result = true;
																																																														}
																																																													}
																																																												}
																																																											}
																																																										}
																																																									}
																																																								}
																																																							}
																																																						}
																																																					}
																																																				}
																																																			}
																																																		}
																																																	}
																																																}
																																															}
																																														}
																																													}
																																												}
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		else
		{
			// Reached when the mode is neither Style nor All, after the attribute block found no
			// key, and treated as success.
			method_result = true;
		}
		return method_result;
	}

	/// <summary>
	/// Looks eType up in a fixed list of keys and, on the first match, sets aAttribute to a
	/// NodeType and uAlign to the NodeFlags class of value that type takes. On no match it returns
	/// false and leaves both ref arguments as they were, which is what the builders then keep,
	/// since they ignore the return value.
	/// </summary>
	public static bool ClassifyToken(TextBuffer2 eType, ref HtmlToken.NodeType aAttribute, ref NodeFlags uAlign)
	{
		bool blnFound = eType.wsz(StringTable.GetString2(1267806158)) == 0;
		bool method_result;
		if (blnFound)
		{
			// The two background keys are the only ones classed Fill.
			aAttribute = HtmlToken.NodeType.BackgroundColor;
			uAlign = NodeFlags.Fill;
			method_result = true;
		}
		else
		{
			bool blnFound_1 = eType.wsz(StringTable.GetString2(1267820213)) == 0;
			if (blnFound_1)
			{
				aAttribute = HtmlToken.NodeType.Background;
				uAlign = NodeFlags.Fill;
				method_result = true;
			}
			else
			{
				// BorderStyle and, further down, the four side styles are classed Style.
				bool blnFound_2 = eType.wsz(StringTable.GetString2(1267804615)) == 0;
				if (blnFound_2)
				{
					aAttribute = HtmlToken.NodeType.BorderStyle;
					uAlign = NodeFlags.Style;
					method_result = true;
				}
				else
				{
					bool blnFound_3 = eType.wsz(StringTable.GetString2(1267804253)) == 0;
					if (blnFound_3)
					{
						aAttribute = HtmlToken.NodeType.BorderCollapse;
						uAlign = NodeFlags.Keyword;
						method_result = true;
					}
					else
					{
						// The four side colors, like Color itself, are classed Color.
						bool blnFound_4 = eType.wsz(StringTable.GetString2(1267804866)) == 0;
						if (blnFound_4)
						{
							aAttribute = HtmlToken.NodeType.BorderTopColor;
							uAlign = NodeFlags.Color;
							method_result = true;
						}
						else
						{
							bool blnFound_5 = eType.wsz(StringTable.GetString2(1267804843)) == 0;
							if (blnFound_5)
							{
								aAttribute = HtmlToken.NodeType.BorderRightColor;
								uAlign = NodeFlags.Color;
								method_result = true;
							}
							else
							{
								bool blnFound_6 = eType.wsz(StringTable.GetString2(1267804818)) == 0;
								if (blnFound_6)
								{
									aAttribute = HtmlToken.NodeType.BorderBottomColor;
									uAlign = NodeFlags.Color;
									method_result = true;
								}
								else
								{
									bool blnFound_7 = eType.wsz(StringTable.GetString2(1267804792)) == 0;
									if (blnFound_7)
									{
										aAttribute = HtmlToken.NodeType.BorderLeftColor;
										uAlign = NodeFlags.Color;
										method_result = true;
									}
									else
									{
										bool blnFound_8 = eType.wsz(StringTable.GetString2(1267804596)) == 0;
										if (blnFound_8)
										{
											aAttribute = HtmlToken.NodeType.BorderTopStyle;
											uAlign = NodeFlags.Style;
											method_result = true;
										}
										else
										{
											bool blnFound_9 = eType.wsz(StringTable.GetString2(1267804573)) == 0;
											if (blnFound_9)
											{
												aAttribute = HtmlToken.NodeType.BorderRightStyle;
												uAlign = NodeFlags.Style;
												method_result = true;
											}
											else
											{
												bool blnFound_10 = eType.wsz(StringTable.GetString2(1267804548)) == 0;
												if (blnFound_10)
												{
													aAttribute = HtmlToken.NodeType.BorderBottomStyle;
													uAlign = NodeFlags.Style;
													method_result = true;
												}
												else
												{
													bool blnFound_11 = eType.wsz(StringTable.GetString2(1267804514)) == 0;
													if (blnFound_11)
													{
														aAttribute = HtmlToken.NodeType.BorderLeftStyle;
														uAlign = NodeFlags.Style;
														method_result = true;
													}
													else
													{
														// Side widths are classed Number, as are the margin,
														// padding, size, height, line height, indent and
														// width keys further down.
														bool blnFound_12 = eType.wsz(StringTable.GetString2(1267804479)) == 0;
														if (blnFound_12)
														{
															aAttribute = HtmlToken.NodeType.BorderTopWidth;
															uAlign = NodeFlags.Number;
															method_result = true;
														}
														else
														{
															bool blnFound_13 = eType.wsz(StringTable.GetString2(1267804448)) == 0;
															if (blnFound_13)
															{
																aAttribute = HtmlToken.NodeType.BorderRightWidth;
																uAlign = NodeFlags.Number;
																method_result = true;
															}
															else
															{
																bool blnFound_14 = eType.wsz(StringTable.GetString2(1267804431)) == 0;
																if (blnFound_14)
																{
																	aAttribute = HtmlToken.NodeType.BorderBottomWidth;
																	uAlign = NodeFlags.Number;
																	method_result = true;
																}
																else
																{
																	bool blnFound_15 = eType.wsz(StringTable.GetString2(1267804917)) == 0;
																	if (blnFound_15)
																	{
																		aAttribute = HtmlToken.NodeType.BorderLeftWidth;
																		uAlign = NodeFlags.Number;
																		method_result = true;
																	}
																	else
																	{
																		bool blnFound_16 = eType.wsz(StringTable.GetString2(1267765153)) == 0;
																		if (blnFound_16)
																		{
																			aAttribute = HtmlToken.NodeType.Color;
																			uAlign = NodeFlags.Color;
																			method_result = true;
																		}
																		else
																		{
																			bool blnFound_17 = eType.wsz(StringTable.GetString2(1267804768)) == 0;
																			if (blnFound_17)
																			{
																				aAttribute = HtmlToken.NodeType.Clear;
																				uAlign = NodeFlags.Keyword;
																				method_result = true;
																			}
																			else
																			{
																				bool blnFound_18 = eType.wsz(StringTable.GetString2(1267804754)) == 0;
																				if (blnFound_18)
																				{
																					aAttribute = HtmlToken.NodeType.Display;
																					uAlign = NodeFlags.Keyword;
																					method_result = true;
																				}
																				else
																				{
																					bool blnFound_19 = eType.wsz(StringTable.GetString2(1267804748)) == 0;
																					if (blnFound_19)
																					{
																						aAttribute = HtmlToken.NodeType.Direction;
																						uAlign = NodeFlags.Keyword;
																						method_result = true;
																					}
																					else
																					{
																						// Face and FontFamily are the only FontName entries;
																						// AddTypedNode's font checks run only for names
																						// classed this way.
																						bool blnFound_20 = eType.wsz(StringTable.GetString2(1267804303)) == 0;
																						if (blnFound_20)
																						{
																							aAttribute = HtmlToken.NodeType.Face;
																							uAlign = NodeFlags.FontName;
																							method_result = true;
																						}
																						else
																						{
																							// Float, TextAlign and VerticalAlign are the entries
																							// classed Alignment.
																							bool blnFound_21 = eType.wsz(StringTable.GetString2(1267804732)) == 0;
																							if (blnFound_21)
																							{
																								aAttribute = HtmlToken.NodeType.Float;
																								uAlign = NodeFlags.Alignment;
																								method_result = true;
																							}
																							else
																							{
																								bool blnFound_22 = eType.wsz(StringTable.GetString2(1267806200)) == 0;
																								if (blnFound_22)
																								{
																									aAttribute = HtmlToken.NodeType.FontSize;
																									uAlign = NodeFlags.Number;
																									method_result = true;
																								}
																								else
																								{
																									bool blnFound_23 = eType.wsz(StringTable.GetString2(1267805732)) == 0;
																									if (blnFound_23)
																									{
																										aAttribute = HtmlToken.NodeType.FontFamily;
																										uAlign = NodeFlags.FontName;
																										method_result = true;
																									}
																									else
																									{
																										bool blnFound_24 = eType.wsz(StringTable.GetString2(1267805706)) == 0;
																										if (blnFound_24)
																										{
																											aAttribute = HtmlToken.NodeType.FontWeight;
																											uAlign = NodeFlags.Keyword;
																											method_result = true;
																										}
																										else
																										{
																											bool blnFound_25 = eType.wsz(StringTable.GetString2(1267806175)) == 0;
																											if (blnFound_25)
																											{
																												aAttribute = HtmlToken.NodeType.FontStyle;
																												uAlign = NodeFlags.Keyword;
																												method_result = true;
																											}
																											else
																											{
																												bool blnFound_26 = eType.wsz(StringTable.GetString2(1267804712)) == 0;
																												if (blnFound_26)
																												{
																													aAttribute = HtmlToken.NodeType.FontVariant;
																													uAlign = NodeFlags.Keyword;
																													method_result = true;
																												}
																												else
																												{
																													bool blnFound_27 = eType.wsz(StringTable.GetString2(1267820760)) == 0;
																													if (blnFound_27)
																													{
																														aAttribute = HtmlToken.NodeType.Height;
																														uAlign = NodeFlags.Number;
																														method_result = true;
																													}
																													else
																													{
																														bool blnFound_28 = eType.wsz(StringTable.GetString2(1267804701)) == 0;
																														if (blnFound_28)
																														{
																															aAttribute = HtmlToken.NodeType.LineHeight;
																															uAlign = NodeFlags.Number;
																															method_result = true;
																														}
																														else
																														{
																															bool blnFound_29 = eType.wsz(StringTable.GetString2(1267806045)) == 0;
																															if (blnFound_29)
																															{
																																aAttribute = HtmlToken.NodeType.ListStyleType;
																																uAlign = NodeFlags.Keyword;
																																method_result = true;
																															}
																															else
																															{
																																bool blnFound_30 = eType.wsz(StringTable.GetString2(1267820797)) == 0;
																																if (blnFound_30)
																																{
																																	aAttribute = HtmlToken.NodeType.MarginTop;
																																	uAlign = NodeFlags.Number;
																																	method_result = true;
																																}
																																else
																																{
																																	bool blnFound_31 = eType.wsz(StringTable.GetString2(1267805990)) == 0;
																																	if (blnFound_31)
																																	{
																																		aAttribute = HtmlToken.NodeType.MarginRight;
																																		uAlign = NodeFlags.Number;
																																		method_result = true;
																																	}
																																	else
																																	{
																																		bool blnFound_32 = eType.wsz(StringTable.GetString2(1267806023)) == 0;
																																		if (blnFound_32)
																																		{
																																			aAttribute = HtmlToken.NodeType.MarginBottom;
																																			uAlign = NodeFlags.Number;
																																			method_result = true;
																																		}
																																		else
																																		{
																																			bool blnFound_33 = eType.wsz(StringTable.GetString2(1267822351)) == 0;
																																			if (blnFound_33)
																																			{
																																				aAttribute = HtmlToken.NodeType.MarginLeft;
																																				uAlign = NodeFlags.Number;
																																				method_result = true;
																																			}
																																			else
																																			{
																																				bool blnFound_34 = eType.wsz(StringTable.GetString2(1267804675)) == 0;
																																				if (blnFound_34)
																																				{
																																					aAttribute = HtmlToken.NodeType.Padding;
																																					uAlign = NodeFlags.Number;
																																					method_result = true;
																																				}
																																				else
																																				{
																																					bool blnFound_35 = eType.wsz(StringTable.GetString2(1267805181)) == 0;
																																					if (blnFound_35)
																																					{
																																						aAttribute = HtmlToken.NodeType.PaddingTop;
																																						uAlign = NodeFlags.Number;
																																						method_result = true;
																																					}
																																					else
																																					{
																																						bool blnFound_36 = eType.wsz(StringTable.GetString2(1267805155)) == 0;
																																						if (blnFound_36)
																																						{
																																							aAttribute = HtmlToken.NodeType.PaddingRight;
																																							uAlign = NodeFlags.Number;
																																							method_result = true;
																																						}
																																						else
																																						{
																																							bool blnFound_37 = eType.wsz(StringTable.GetString2(1267805143)) == 0;
																																							if (blnFound_37)
																																							{
																																								aAttribute = HtmlToken.NodeType.PaddingBottom;
																																								uAlign = NodeFlags.Number;
																																								method_result = true;
																																							}
																																							else
																																							{
																																								bool blnFound_38 = eType.wsz(StringTable.GetString2(1267805114)) == 0;
																																								if (blnFound_38)
																																								{
																																									aAttribute = HtmlToken.NodeType.PaddingLeft;
																																									uAlign = NodeFlags.Number;
																																									method_result = true;
																																								}
																																								else
																																								{
																																									bool blnFound_39 = eType.wsz(StringTable.GetString2(1267806068)) == 0;
																																									if (blnFound_39)
																																									{
																																										aAttribute = HtmlToken.NodeType.PageBreakAfter;
																																										uAlign = NodeFlags.Keyword;
																																										method_result = true;
																																									}
																																									else
																																									{
																																										bool blnFound_40 = eType.wsz(StringTable.GetString2(1267806092)) == 0;
																																										if (blnFound_40)
																																										{
																																											aAttribute = HtmlToken.NodeType.PageBreakBefore;
																																											uAlign = NodeFlags.Keyword;
																																											method_result = true;
																																										}
																																										else
																																										{
																																											bool blnFound_41 = eType.wsz(StringTable.GetString2(1267805103)) == 0;
																																											if (blnFound_41)
																																											{
																																												aAttribute = HtmlToken.NodeType.PageBreakInside;
																																												uAlign = NodeFlags.Keyword;
																																												method_result = true;
																																											}
																																											else
																																											{
																																												// The key MatchRule uses for its fSizeArray branch
																																												// maps to Size with Number.
																																												bool blnFound_42 = eType.wsz(StringTable.GetString2(1267825118)) == 0;
																																												if (blnFound_42)
																																												{
																																													aAttribute = HtmlToken.NodeType.Size;
																																													uAlign = NodeFlags.Number;
																																													method_result = true;
																																												}
																																												else
																																												{
																																													bool blnFound_43 = eType.wsz(StringTable.GetString2(1267806184)) == 0;
																																													if (blnFound_43)
																																													{
																																														aAttribute = HtmlToken.NodeType.TextAlign;
																																														uAlign = NodeFlags.Alignment;
																																														method_result = true;
																																													}
																																													else
																																													{
																																														bool blnFound_44 = eType.wsz(StringTable.GetString2(1267806135)) == 0;
																																														if (blnFound_44)
																																														{
																																															aAttribute = HtmlToken.NodeType.TextDecoration;
																																															uAlign = NodeFlags.Keyword;
																																															method_result = true;
																																														}
																																														else
																																														{
																																															bool blnFound_45 = eType.wsz(StringTable.GetString2(1267805963)) == 0;
																																															if (blnFound_45)
																																															{
																																																aAttribute = HtmlToken.NodeType.TextIndent;
																																																uAlign = NodeFlags.Number;
																																																method_result = true;
																																															}
																																															else
																																															{
																																																bool blnFound_46 = eType.wsz(StringTable.GetString2(1267805079)) == 0;
																																																if (blnFound_46)
																																																{
																																																	aAttribute = HtmlToken.NodeType.TextTransform;
																																																	uAlign = NodeFlags.Keyword;
																																																	method_result = true;
																																																}
																																																else
																																																{
																																																	bool blnFound_47 = eType.wsz(StringTable.GetString2(1267806105)) == 0;
																																																	if (blnFound_47)
																																																	{
																																																		aAttribute = HtmlToken.NodeType.VerticalAlign;
																																																		uAlign = NodeFlags.Alignment;
																																																		method_result = true;
																																																	}
																																																	else
																																																	{
																																																		bool blnFound_48 = eType.wsz(StringTable.GetString2(1267805033)) == 0;
																																																		if (blnFound_48)
																																																		{
																																																			aAttribute = HtmlToken.NodeType.MinHeight;
																																																			uAlign = NodeFlags.Number;
																																																			method_result = true;
																																																		}
																																																		else
																																																		{
																																																			bool blnFound_49 = eType.wsz(StringTable.GetString2(1267820780)) == 0;
																																																			if (blnFound_49)
																																																			{
																																																				aAttribute = HtmlToken.NodeType.Width;
																																																				uAlign = NodeFlags.Number;
																																																				method_result = true;
																																																			}
																																																			else
																																																			{
																																																				bool blnFound_50 = eType.wsz(StringTable.GetString2(1267805017)) == 0;
																																																				if (blnFound_50)
																																																				{
																																																					aAttribute = HtmlToken.NodeType.MaxHeight;
																																																					uAlign = NodeFlags.Number;
																																																					method_result = true;
																																																				}
																																																				else
																																																				{
																																																					bool blnFound_51 = eType.wsz(StringTable.GetString2(1267805001)) == 0;
																																																					if (blnFound_51)
																																																					{
																																																						aAttribute = HtmlToken.NodeType.WhiteSpace;
																																																						uAlign = NodeFlags.Keyword;
																																																						method_result = true;
																																																					}
																																																					else
																																																					{
																																																						// No key matched: both outputs are left as the
																																																						// caller passed them.
																																																						method_result = false;
																																																					}
																																																				}
																																																			}
																																																		}
																																																	}
																																																}
																																															}
																																														}
																																													}
																																												}
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return method_result;
	}

	/// <summary>
	/// Hands a non-empty value to a new HtmlToken through mps together with the name, the list and
	/// the mode. The method reports true once mps has been called, without checking any outcome of
	/// mps.
	/// </summary>
	public static bool AddTerminal(string argAttributeName, TextBuffer2 cgiMacro, ref int iMacroPointer, TextBuffer2 cgiText2Add, ref ElementList2 clsPDF, bool blnAdvanceMacroPointer, MatchMode eTargetDataType)
	{
		// With blnAdvanceMacroPointer true, Checksums.uyo is called with cgiMacro, iMacroPointer
		// and cgiText2Add before the checks, so the tests below apply to cgiText2Add as that call
		// leaves it; the other builders start with the same step.
		if (blnAdvanceMacroPointer)
		{
			Checksums.uyo(cgiMacro, ref iMacroPointer, cgiMacro.wsu, cgiText2Add, -1111);
		}
		bool method_result;
		// A value with wsu 0 adds nothing and fails, which the expanders see through their Empty
		// token kind as well.
		if (cgiText2Add.wsu == 0)
		{
			method_result = false;
		}
		else
		{
			// A value equal to this one key is refused even though it is not empty.
			bool blnCommand = cgiText2Add.wsz(StringTable.GetString2(1267762184)) == 0;
			if (blnCommand)
			{
				method_result = false;
			}
			else
			{
				HtmlToken clPDFElementNew = new HtmlToken();
				clPDFElementNew.mps(argAttributeName, ref clsPDF, cgiText2Add, eTargetDataType);
				method_result = true;
			}
		}
		return method_result;
	}

	/// <summary>
	/// Adds a token whose name is argAttributeName, whose NodeType and NodeFlags come from
	/// ClassifyToken and whose value is cgiText2Add; true for any value with wsu other than 0.
	/// </summary>
	public static bool AddNode(string argAttributeName, TextBuffer2 cgiMacro, ref int iMacroPointer, TextBuffer2 cgiText2Add, ref ElementList2 clsPDF, bool blnAdvanceMacroPointer, MatchMode eTargetDataType)
	{
		if (blnAdvanceMacroPointer)
		{
			Checksums.uyo(cgiMacro, ref iMacroPointer, cgiMacro.wsu, cgiText2Add, -1111);
		}
		bool method_result;
		if (cgiText2Add.wsu == 0)
		{
			method_result = false;
		}
		else
		{
			HtmlToken clPDFElementNew = new HtmlToken();
			clPDFElementNew.mpm.wsw(argAttributeName);
			// ClassifyToken reads mpm, so mpm must be set first. Its return is ignored, so a name
			// it does not know still produces an entry.
			RuleParser.ClassifyToken(clPDFElementNew.mpm, ref clPDFElementNew.mpl, ref clPDFElementNew.mpq);
			clPDFElementNew.mpn.wsw(cgiText2Add);
			// Only Style goes to jxt; Attribute and All both go to jxs.
			bool blnTrue = eTargetDataType == MatchMode.Style;
			if (blnTrue)
			{
				clsPDF.jxt.Add(clPDFElementNew);
			}
			else
			{
				clsPDF.jxs.Add(clPDFElementNew);
			}
			method_result = true;
		}
		return method_result;
	}

	/// <summary>
	/// Works like AddNode, but when the name classes as FontName the value must begin with a letter
	/// if it is longer than one unit and must not equal one key, and mpo gets the result of
	/// Checksums.uyo on the value's akkw text with argReferenceCollection.
	/// </summary>
	public static bool AddTypedNode(string argAttributeName, TextBuffer2 cgiMacro, ref int iMacroPointer, TextBuffer2 cgiText2Add, ref ElementList2 clsPDF, bool blnAdvanceMacroPointer, MatchMode eTargetDataType, DocumentContext2 argReferenceCollection)
	{
		if (blnAdvanceMacroPointer)
		{
			// This read passes an extra true argument to uyo, unlike the reads in the other
			// builders.
			Checksums.uyo(cgiMacro, ref iMacroPointer, cgiMacro.wsu, cgiText2Add, -1111, true);
		}
		bool method_result;
		if (cgiText2Add.wsu == 0)
		{
			method_result = false;
		}
		else
		{
			HtmlToken clPDFElementNew = new HtmlToken();
			clPDFElementNew.mpm.wsw(argAttributeName);
			RuleParser.ClassifyToken(clPDFElementNew.mpm, ref clPDFElementNew.mpl, ref clPDFElementNew.mpq);
			// Names of any other class skip the checks below and are stored like AddNode's.
			bool blnTrue = clPDFElementNew.mpq == NodeFlags.FontName;
			if (blnTrue)
			{
				// Checked only when wsu exceeds 1, so a single-unit value passes whatever it is; a
				// longer value whose first unit is not a letter fails before anything is added.
				bool blnTrue_1 = cgiText2Add.wsu > 1 && !char.IsLetter((char)cgiText2Add.wst[0]);
				if (blnTrue_1)
				{
					return false;
				}
				// This key is the same text GetTokenKind classes as Normal, so ExpandPrefixedRule
				// never sends it here, while MatchRule's font keys can.
				bool blnTrue_2 = cgiText2Add.wsz(StringTable.GetString2(1267804991)) == 0;
				if (blnTrue_2)
				{
					return false;
				}
				// ajxg runs before mpo is computed and before mpn is set, so both use the value as
				// ajxg leaves it.
				Checksums.ajxg(cgiText2Add);
				clPDFElementNew.mpo = Checksums.uyo(cgiText2Add.akkw(), argReferenceCollection);
			}
			clPDFElementNew.mpn.wsw(cgiText2Add);
			bool blnTrue_3 = eTargetDataType == MatchMode.Style;
			if (blnTrue_3)
			{
				clsPDF.jxt.Add(clPDFElementNew);
			}
			else
			{
				clsPDF.jxs.Add(clPDFElementNew);
			}
			method_result = true;
		}
		return method_result;
	}

	/// <summary>
	/// AddNode plus mpr, which Checksums.ajxe computes from mpn.
	/// </summary>
	public static bool AddValueNode(string argAttributeName, TextBuffer2 cgiMacro, ref int iMacroPointer, TextBuffer2 cgiText2Add, ref ElementList2 clsPDF, bool blnAdvanceMacroPointer, MatchMode eTargetDataType)
	{
		if (blnAdvanceMacroPointer)
		{
			Checksums.uyo(cgiMacro, ref iMacroPointer, cgiMacro.wsu, cgiText2Add, -1111);
		}
		bool method_result;
		if (cgiText2Add.wsu == 0)
		{
			method_result = false;
		}
		else
		{
			HtmlToken clPDFElementNew = new HtmlToken();
			clPDFElementNew.mpm.wsw(argAttributeName);
			RuleParser.ClassifyToken(clPDFElementNew.mpm, ref clPDFElementNew.mpl, ref clPDFElementNew.mpq);
			clPDFElementNew.mpn.wsw(cgiText2Add);
			// mpn must already hold the value, since ajxe reads mpn rather than cgiText2Add.
			clPDFElementNew.mpr = Checksums.ajxe(clPDFElementNew.mpn);
			bool blnTrue = eTargetDataType == MatchMode.Style;
			if (blnTrue)
			{
				clsPDF.jxt.Add(clPDFElementNew);
			}
			else
			{
				clsPDF.jxs.Add(clPDFElementNew);
			}
			method_result = true;
		}
		return method_result;
	}

	/// <summary>
	/// AddNode plus mpr, which Checksums.ajxf computes from mpn after mpn is set.
	/// </summary>
	public static bool AddTaggedNode(string argAttributeName, TextBuffer2 cgiMacro, ref int iMacroPointer, TextBuffer2 cgiText2Add, ref ElementList2 clsPDF, bool blnAdvanceMacroPointer, MatchMode eTargetDataType)
	{
		if (blnAdvanceMacroPointer)
		{
			Checksums.uyo(cgiMacro, ref iMacroPointer, cgiMacro.wsu, cgiText2Add, -1111);
		}
		bool method_result;
		if (cgiText2Add.wsu == 0)
		{
			method_result = false;
		}
		else
		{
			HtmlToken clPDFElementNew = new HtmlToken();
			clPDFElementNew.mpm.wsw(argAttributeName);
			RuleParser.ClassifyToken(clPDFElementNew.mpm, ref clPDFElementNew.mpl, ref clPDFElementNew.mpq);
			clPDFElementNew.mpn.wsw(cgiText2Add);
			clPDFElementNew.mpr = Checksums.ajxf(clPDFElementNew.mpn);
			bool blnTrue = eTargetDataType == MatchMode.Style;
			if (blnTrue)
			{
				clsPDF.jxt.Add(clPDFElementNew);
			}
			else
			{
				clsPDF.jxs.Add(clPDFElementNew);
			}
			method_result = true;
		}
		return method_result;
	}

	/// <summary>
	/// Advances with uyp rather than uyo, then passes name, list, value, mode and
	/// argReferenceCollection to HtmlToken.mps; true for any value whose wsu is not 0.
	/// </summary>
	public static bool AddBoundNode(string argAttributeName, TextBuffer2 cgiMacro, ref int iMacroPointer, TextBuffer2 cgiText2Add, ref ElementList2 clsPDF, bool blnAdvanceMacroPointer, MatchMode eTargetDataType, ConversionContext argReferenceCollection)
	{
		if (blnAdvanceMacroPointer)
		{
			Checksums.uyp(cgiMacro, ref iMacroPointer, cgiMacro.wsu, cgiText2Add, -1111);
		}
		bool method_result;
		if (cgiText2Add.wsu == 0)
		{
			method_result = false;
		}
		else
		{
			HtmlToken clPDFElementNew = new HtmlToken();
			clPDFElementNew.mps(argAttributeName, ref clsPDF, cgiText2Add, eTargetDataType, argReferenceCollection);
			method_result = true;
		}
		return method_result;
	}

	/// <summary>
	/// Expands a rule of up to three parts. Defaults for all three are added first under
	/// argAttributeName plus three suffixes; then the kind of each read token decides which suffix
	/// it fills. A Number or Style first token fixes one part and the next token's kind chooses
	/// between the other two, the last part being read by a builder's own advance step. An Empty
	/// first token fails; past that the result is true.
	/// </summary>
	public static bool ExpandCompoundRule(string argAttributeName, TextBuffer2 cgiMacro, ref int iMacroPointer, TextBuffer2 cgiText2Add, ref ElementList2 clsPDF, bool blnAdvanceMacroPointer, MatchMode eTargetDataType, ConversionContext argReferenceCollection)
	{
		if (blnAdvanceMacroPointer)
		{
			Checksums.uyo(cgiMacro, ref iMacroPointer, cgiMacro.wsu, cgiText2Add, -1111);
		}
		// ReadTokenKind calls akku and wsw on cgiText2Add for three keys, so what is stored below
		// is the buffer after that change.
		NodeFlags typeOfElement = RuleParser.ReadTokenKind(cgiText2Add);
		bool method_result;
		if (typeOfElement == NodeFlags.Empty)
		{
			method_result = false;
		}
		else
		{
			// Defaults in fixed order: the first suffix through AddTerminal, the second through
			// AddNode, the third through AddBoundNode. Each name is argAttributeName plus a
			// suffix, lowered with ToLower, and these defaults go in before any parsed part.
			RuleParser.AddTerminal((argAttributeName + StringTable.GetString2(1267804969)).ToLower(), cgiMacro, ref iMacroPointer, new TextBuffer2(StringTable.GetString2(1267804964)), ref clsPDF, false, eTargetDataType);
			RuleParser.AddNode((argAttributeName + StringTable.GetString2(1267804946)).ToLower(), cgiMacro, ref iMacroPointer, new TextBuffer2(StringTable.GetString2(1267907856)), ref clsPDF, false, eTargetDataType);
			RuleParser.AddBoundNode((argAttributeName + StringTable.GetString2(1267804941)).ToLower(), cgiMacro, ref iMacroPointer, new TextBuffer2(StringTable.GetString2(1267768611)), ref clsPDF, false, eTargetDataType, argReferenceCollection);
			// Number first: the token fills the first suffix, one more token is read and classed,
			// and an Empty one there ends with true.
			bool blnTrue = typeOfElement == NodeFlags.Number;
			if (blnTrue)
			{
				RuleParser.AddTerminal((argAttributeName + StringTable.GetString2(1267804969)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType);
				Checksums.uyo(cgiMacro, ref iMacroPointer, cgiMacro.wsu, cgiText2Add, -1111);
				typeOfElement = RuleParser.ReadTokenKind(cgiText2Add);
				bool blnTrue_1 = typeOfElement == NodeFlags.Empty;
				if (blnTrue_1)
				{
					method_result = true;
				}
				else
				{
					bool blnTrue_2 = typeOfElement == NodeFlags.Style;
					if (blnTrue_2)
					{
						// Second token Style: it fills the second suffix, and the third suffix
						// takes a further token read by AddBoundNode's own uyp step.
						RuleParser.AddNode((argAttributeName + StringTable.GetString2(1267804946)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType);
						RuleParser.AddBoundNode((argAttributeName + StringTable.GetString2(1267804941)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, true, eTargetDataType, argReferenceCollection);
					}
					else
					{
						// Second token of any other kind fills the third suffix, and AddNode reads
						// one more token for the second suffix.
						RuleParser.AddBoundNode((argAttributeName + StringTable.GetString2(1267804941)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType, argReferenceCollection);
						RuleParser.AddNode((argAttributeName + StringTable.GetString2(1267804946)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, true, eTargetDataType);
					}
				}
			}
			else
			{
				// Style first: the token fills the second suffix, and the next token's kind
				// chooses between the first and third.
				bool blnTrue_3 = typeOfElement == NodeFlags.Style;
				if (blnTrue_3)
				{
					RuleParser.AddNode((argAttributeName + StringTable.GetString2(1267804946)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType);
					Checksums.uyo(cgiMacro, ref iMacroPointer, cgiMacro.wsu, cgiText2Add, -1111);
					typeOfElement = RuleParser.ReadTokenKind(cgiText2Add);
					bool blnTrue_4 = typeOfElement == NodeFlags.Empty;
					if (blnTrue_4)
					{
						method_result = true;
					}
					else
					{
						bool blnTrue_5 = typeOfElement == NodeFlags.Number;
						if (blnTrue_5)
						{
							// Number second fills the first suffix and AddBoundNode reads the
							// third part; any other kind second fills the third suffix and
							// AddTerminal reads the first part.
							RuleParser.AddTerminal((argAttributeName + StringTable.GetString2(1267804969)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType);
							RuleParser.AddBoundNode((argAttributeName + StringTable.GetString2(1267804941)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, true, eTargetDataType, argReferenceCollection);
						}
						else
						{
							RuleParser.AddBoundNode((argAttributeName + StringTable.GetString2(1267804941)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType, argReferenceCollection);
							RuleParser.AddTerminal((argAttributeName + StringTable.GetString2(1267804969)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, true, eTargetDataType);
						}
					}
				}
				else
				{
					// Any other kind first: if iMacroPointer minus the token's wsu stays above 0,
					// the pointer is moved back by wsu and AddBoundNode reads again through uyp;
					// otherwise it uses the token already held. Example: pointer 12 with wsu 5
					// moves back to 7 before the new read, while pointer 5 with wsu 5 gives 0,
					// which is not above 0, so no read happens.
					bool blnTrue_6 = iMacroPointer - cgiText2Add.wsu > 0;
					if (blnTrue_6)
					{
						iMacroPointer = iMacroPointer - cgiText2Add.wsu;
						RuleParser.AddBoundNode((argAttributeName + StringTable.GetString2(1267804941)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, true, eTargetDataType, argReferenceCollection);
					}
					else
					{
						RuleParser.AddBoundNode((argAttributeName + StringTable.GetString2(1267804941)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType, argReferenceCollection);
					}
					// The next token then chooses between the first and second suffixes, a Number
					// filling the first and any other kind the second.
					Checksums.uyo(cgiMacro, ref iMacroPointer, cgiMacro.wsu, cgiText2Add, -1111);
					typeOfElement = RuleParser.ReadTokenKind(cgiText2Add);
					bool blnTrue_7 = typeOfElement == NodeFlags.Empty;
					if (blnTrue_7)
					{
						method_result = true;
					}
					else
					{
						bool blnTrue_8 = typeOfElement == NodeFlags.Number;
						if (blnTrue_8)
						{
							RuleParser.AddTerminal((argAttributeName + StringTable.GetString2(1267804969)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType);
							RuleParser.AddNode((argAttributeName + StringTable.GetString2(1267804946)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, true, eTargetDataType);
						}
						else
						{
							RuleParser.AddNode((argAttributeName + StringTable.GetString2(1267804946)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType);
							RuleParser.AddTerminal((argAttributeName + StringTable.GetString2(1267804969)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, true, eTargetDataType);
						}
					}
				}
			}
			// Set on every path past the first Empty check; failures inside the builder calls
			// above do not change it.
			method_result = true;
		}
		return method_result;
	}

	/// <summary>
	/// Takes tokens from cgiMacro through uyp until uyo over one of them reports success, then
	/// records the data produced under the BackgroundColor key; argAttributeName is not used. An
	/// empty token ends the loop with false and adds nothing.
	/// </summary>
	public static bool ReadSegment(string argAttributeName, TextBuffer2 cgiMacro, ref int iMacroPointer, TextBuffer2 cgiText2Add, ref ElementList2 clsPDF, MatchMode eTargetDataType, ConversionContext argReferenceCollection)
	{
		// Receives the data from uyo and is the value finally passed to mps.
		TextBuffer2 cgiData2Add = new TextBuffer2();
		
		bool blnDone = false;
		
		// iRead is not reset between tokens: uyo moves it only when a test passes, and the loop
		// then ends, so each test starts from the start of its token.
		int iRead = 0;
		while (true)
		{
			// This method has no flag to skip the read, so each pass moves iMacroPointer on.
			Checksums.uyp(cgiMacro, ref iMacroPointer, cgiMacro.wsu, cgiText2Add, -1111);
			bool blnLoop1 = cgiText2Add.wsu == 0;
			if (blnLoop1)
			{
				return false;
			}
			// uyo works on the token just read, starting at iRead and writing into cgiData2Add; a
			// true result ends the loop.
			blnDone = Checksums.uyo(cgiText2Add, ref iRead, cgiText2Add.wsu, cgiData2Add);
			if (blnDone)
			{
				break;
			}
		}
		
		HtmlToken clsAttributeSet = new HtmlToken();
		// The name is the key ClassifyToken maps to BackgroundColor.
		clsAttributeSet.mps(StringTable.GetString2(1267806158), ref clsPDF, cgiData2Add, eTargetDataType, argReferenceCollection);
		return true;
	}

	/// <summary>
	/// Reads tokens with uyq and classes each with GetTokenKind until one is Empty, adding a size,
	/// font name or weight entry per token and adding nothing for Normal, Slant, Variant or Keyword
	/// tokens. Fails only when the first token is Empty.
	/// </summary>
	public static bool ExpandPrefixedRule(string argAttributeName, TextBuffer2 cgiMacro, ref int iMacroPointer, TextBuffer2 cgiText2Add, ref ElementList2 clsPDF, bool blnAdvanceMacroPointer, MatchMode eTargetDataType, DocumentContext2 argReferenceCollection)
	{
		if (blnAdvanceMacroPointer)
		{
			// The reads in this method use a three-argument Checksums.uyq instead of uyo or uyp.
			Checksums.uyq(cgiMacro, ref iMacroPointer, cgiText2Add);
		}
		NodeFlags typeOfElement = RuleParser.GetTokenKind(cgiText2Add);
		bool method_result;
		if (typeOfElement == NodeFlags.Empty)
		{
			method_result = false;
		}
		else
		{
			// Each pass handles the current token, adds at most one entry for it and reads the
			// next; the loop stops only at an Empty token, so tokens of unhandled kinds are
			// consumed without error.
			while (typeOfElement != NodeFlags.Empty)
			{
				bool blnTrue = typeOfElement == NodeFlags.Size;
				if (blnTrue)
				{
					// Each kind goes to its own name, argAttributeName plus a suffix, lowered; the
					// three builders get advance false because the token is already read.
					RuleParser.AddTerminal((argAttributeName + StringTable.GetString2(1267799288)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType);
				}
				else
				{
					bool blnTrue_1 = typeOfElement == NodeFlags.FontName;
					if (blnTrue_1)
					{
						// AddTypedNode classifies the suffixed name itself; its font checks run
						// only if ClassifyToken classes that name as FontName.
						RuleParser.AddTypedNode((argAttributeName + StringTable.GetString2(1267799284)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType, argReferenceCollection);
					}
					else
					{
						bool blnTrue_2 = typeOfElement == NodeFlags.Weight;
						if (blnTrue_2)
						{
							RuleParser.AddNode((argAttributeName + StringTable.GetString2(1267799270)).ToLower(), cgiMacro, ref iMacroPointer, cgiText2Add, ref clsPDF, false, eTargetDataType);
						}
					}
				}
				// The read comes after the handling, so the token handled in a pass is the one
				// read before the loop or at the end of the previous pass.
				Checksums.uyq(cgiMacro, ref iMacroPointer, cgiText2Add);
				typeOfElement = RuleParser.GetTokenKind(cgiText2Add);
			}
			method_result = true;
		}
		return method_result;
	}

	/// <summary>
	/// Reads up to four tokens from cgiCommand and returns four side values, reusing earlier ones
	/// when fewer were read: one value a gives a, a, a, a; two values a, b give a, b, a, b; three
	/// values a, b, c give a, b, c, b; four are returned as read. No first token gives an empty
	/// list.
	/// </summary>
	public static System.Collections.ArrayList SplitFourParts(TextBuffer2 cgiCommand, ref int iPointer)
	{
		System.Collections.ArrayList colStrings = new System.Collections.ArrayList();
		TextBuffer2 cgiTempString = new TextBuffer2();
		TextBuffer2 cgiTempString2 = new TextBuffer2();
		TextBuffer2 cgiTempString3 = new TextBuffer2();
		TextBuffer2 cgiTempString4 = new TextBuffer2();
		TextBuffer2 cgiTempString5 = new TextBuffer2();
		
		// Each read goes into cgiTempString and is passed to wsw on its own buffer before the next
		// read is made.
		Checksums.uyo(cgiCommand, ref iPointer, cgiCommand.wsu, cgiTempString, -1111);
		bool blnFound = cgiTempString.wsu != 0;
		System.Collections.ArrayList method_result;
		if (blnFound)
		{
			cgiTempString2.wsw(cgiTempString);
		}
		else
		{
			// No first token: an empty list, which each caller treats as failure through its Count
			// check.
			method_result = colStrings;
			return method_result;
		}
		Checksums.uyo(cgiCommand, ref iPointer, cgiCommand.wsu, cgiTempString, -1111);
		bool blnFound_1 = cgiTempString.wsu != 0;
		if (blnFound_1)
		{
			cgiTempString3.wsw(cgiTempString);
		}
		else
		{
			// One token: the same buffer fills all four positions.
			colStrings.Add(cgiTempString2);
			colStrings.Add(cgiTempString2);
			colStrings.Add(cgiTempString2);
			colStrings.Add(cgiTempString2);
			method_result = colStrings;
			return method_result;
		}
		Checksums.uyo(cgiCommand, ref iPointer, cgiCommand.wsu, cgiTempString, -1111);
		bool blnFound_2 = cgiTempString.wsu != 0;
		if (blnFound_2)
		{
			cgiTempString4.wsw(cgiTempString);
		}
		else
		{
			// Two tokens: the first serves positions 0 and 2, the second positions 1 and 3.
			colStrings.Add(cgiTempString2);
			colStrings.Add(cgiTempString3);
			colStrings.Add(cgiTempString2);
			colStrings.Add(cgiTempString3);
			method_result = colStrings;
			return method_result;
		}
		Checksums.uyo(cgiCommand, ref iPointer, cgiCommand.wsu, cgiTempString, -1111);
		bool blnFound_3 = cgiTempString.wsu != 0;
		if (blnFound_3)
		{
			cgiTempString5.wsw(cgiTempString);
		}
		else
		{
			// Three tokens: the second is reused for position 3.
			colStrings.Add(cgiTempString2);
			colStrings.Add(cgiTempString3);
			colStrings.Add(cgiTempString4);
			colStrings.Add(cgiTempString3);
			method_result = colStrings;
			return method_result;
		}
		// Four tokens, stored in read order; no fifth read is made, so iPointer stops after the
		// fourth.
		colStrings.Add(cgiTempString2);
		colStrings.Add(cgiTempString3);
		colStrings.Add(cgiTempString4);
		colStrings.Add(cgiTempString5);
		method_result = colStrings;
		
		return method_result;
	}

	/// <summary>
	/// Classes a token for ExpandCompoundRule as Number, Style, Keyword or Empty. A first unit from
	/// 48 to 57, the codes of '0' to '9', gives Number; three keys are replaced in the buffer and
	/// also give Number; CellStyle.ParseDisplay decides Style; anything else non-empty is Keyword.
	/// The replacement changes the caller's buffer, which the expander then stores.
	/// </summary>
	public static NodeFlags ReadTokenKind(TextBuffer2 cgiCommand)
	{
		bool blnFound = cgiCommand.wsu > 0;
		NodeFlags method_result;
		bool blnFound_2;
		
		if (blnFound)
		{
			// wst[0] is read only when wsu is above 0.
			bool blnFound_1 = cgiCommand.wst[0] >= 48 && cgiCommand.wst[0] <= 57;
			if (blnFound_1)
			{
				method_result = NodeFlags.Number;
				return method_result;
			}
			bool blnCommand = cgiCommand.wsz(StringTable.GetString2(1267799248)) == 0;
			if (blnCommand)
			{
				// akku runs before wsw puts the replacement text in; the replacement here is the
				// same text ExpandCompoundRule uses as its first default.
				cgiCommand.akku();
				cgiCommand.wsw(StringTable.GetString2(1267804964));
				method_result = NodeFlags.Number;
			}
			else
			{
				// This key is one GetTokenKind classes as Size without changing the buffer.
				bool blnCommand_1 = cgiCommand.wsz(StringTable.GetString2(1267799245)) == 0;
				if (blnCommand_1)
				{
					cgiCommand.akku();
					cgiCommand.wsw(StringTable.GetString2(1267799224));
					method_result = NodeFlags.Number;
				}
				else
				{
					bool blnCommand_2 = cgiCommand.wsz(StringTable.GetString2(1267768168)) == 0;
					if (blnCommand_2)
					{
						cgiCommand.akku();
						cgiCommand.wsw(StringTable.GetString2(1267799222));
						method_result = NodeFlags.Number;
					}
					else
					{
						// Any ParseDisplay result other than BorderKind2.Unknown counts as Style.
						blnFound_2 = (CellStyle.ParseDisplay(cgiCommand) != BorderKind2.Unknown);
						if (blnFound_2)
						{
							method_result = NodeFlags.Style;
						}
						else
						{
							method_result = NodeFlags.Keyword;
						}
					}
				}
			}
		}
		else
		{
			// wsu 0 gives Empty, which ends the expander's reads; a negative wsu gives Keyword.
			bool blnFound_3 = cgiCommand.wsu == 0;
			if (blnFound_3)
			{
				method_result = NodeFlags.Empty;
			}
			else
			{
				method_result = NodeFlags.Keyword;
			}
		}
		return method_result;
	}

	/// <summary>
	/// Classes a token for ExpandPrefixedRule. Digit-led tokens are Weight or Size by whether
	/// Checksums.uyq of the token exceeds 99; a set of keys gives Normal, Slant, Variant, Weight or
	/// Size; a non-negative wsy with one more key gives Size; any other non-empty token is
	/// FontName; wsu 0 gives Empty.
	/// </summary>
	public static NodeFlags GetTokenKind(TextBuffer2 cgiCommand)
	{
		bool blnFound_9 = cgiCommand.wsu > 0;
		NodeFlags method_result;
		bool blnFound_2;
		if (blnFound_9)
		{
			bool blnFound = cgiCommand.wst[0] >= 48 && cgiCommand.wst[0] <= 57;
			if (blnFound)
			{
				// The bound is strict: a uyq result of 100 gives Weight, while 99 gives Size.
				blnFound_2 = (Checksums.uyq(cgiCommand) > 99f);
				if (blnFound_2)
				{
					method_result = NodeFlags.Weight;
				}
				else
				{
					method_result = NodeFlags.Size;
				}
			}
			else
			{
				// Two keys give Normal; the second is the text AddTypedNode refuses as a font
				// name, and classing it here keeps it from reaching that builder.
				bool blnCommand = cgiCommand.wsz(StringTable.GetString2(1267799212)) == 0;
				if (blnCommand)
				{
					method_result = NodeFlags.Normal;
				}
				else
				{
					bool blnCommand_1 = cgiCommand.wsz(StringTable.GetString2(1267804991)) == 0;
					if (blnCommand_1)
					{
						method_result = NodeFlags.Normal;
					}
					else
					{
						bool blnCommand_2 = cgiCommand.wsz(StringTable.GetString2(1267799199)) == 0;
						if (blnCommand_2)
						{
							method_result = NodeFlags.Slant;
						}
						else
						{
							bool blnCommand_3 = cgiCommand.wsz(StringTable.GetString2(1267799178)) == 0;
							if (blnCommand_3)
							{
								method_result = NodeFlags.Slant;
							}
							else
							{
								bool blnCommand_4 = cgiCommand.wsz(StringTable.GetString2(1267799172)) == 0;
								if (blnCommand_4)
								{
									method_result = NodeFlags.Variant;
								}
								else
								{
									// Three keys are classed Weight alongside digit-led tokens
									// whose uyq result exceeds 99.
									bool blnCommand_5 = cgiCommand.wsz(StringTable.GetString2(1267799147)) == 0;
									if (blnCommand_5)
									{
										method_result = NodeFlags.Weight;
									}
									else
									{
										bool blnCommand_6 = cgiCommand.wsz(StringTable.GetString2(1267799136)) == 0;
										if (blnCommand_6)
										{
											method_result = NodeFlags.Weight;
										}
										else
										{
											bool blnCommand_7 = cgiCommand.wsz(StringTable.GetString2(1267799123)) == 0;
											if (blnCommand_7)
											{
												method_result = NodeFlags.Weight;
											}
											else
											{
												// From here to the wsy test every matched key gives
												// Size, including one of the keys ReadTokenKind
												// rewrites.
												bool blnCommand_8 = cgiCommand.wsz(StringTable.GetString2(1267799117)) == 0;
												if (blnCommand_8)
												{
													method_result = NodeFlags.Size;
												}
												else
												{
													bool blnCommand_9 = cgiCommand.wsz(StringTable.GetString2(1267799102)) == 0;
													if (blnCommand_9)
													{
														method_result = NodeFlags.Size;
													}
													else
													{
														bool blnCommand_10 = cgiCommand.wsz(StringTable.GetString2(1267799080)) == 0;
														if (blnCommand_10)
														{
															method_result = NodeFlags.Size;
														}
														else
														{
															bool blnCommand_11 = cgiCommand.wsz(StringTable.GetString2(1267799245)) == 0;
															if (blnCommand_11)
															{
																method_result = NodeFlags.Size;
															}
															else
															{
																bool blnCommand_12 = cgiCommand.wsz(StringTable.GetString2(1267799076)) == 0;
																if (blnCommand_12)
																{
																	method_result = NodeFlags.Size;
																}
																else
																{
																	bool blnCommand_13 = cgiCommand.wsz(StringTable.GetString2(1267799056)) == 0;
																	if (blnCommand_13)
																	{
																		method_result = NodeFlags.Size;
																	}
																	else
																	{
																		bool blnCommand_14 = cgiCommand.wsz(StringTable.GetString2(1267799042)) == 0;
																		if (blnCommand_14)
																		{
																			method_result = NodeFlags.Size;
																		}
																		else
																		{
																			bool blnCommand_15 = cgiCommand.wsz(StringTable.GetString2(1267799539)) == 0;
																			if (blnCommand_15)
																			{
																				method_result = NodeFlags.Size;
																			}
																			else
																			{
																				bool blnCommand_16 = cgiCommand.wsz(StringTable.GetString2(1267799533)) == 0;
																				if (blnCommand_16)
																				{
																					method_result = NodeFlags.Size;
																				}
																				else
																				{
																					// Unlike the exact comparisons above, this test uses
																					// wsy and a non-negative result, making it the last
																					// way to reach Size before the FontName default.
																					bool blnCommand_17 = cgiCommand.wsy(StringTable.GetString2(1267765126)) >= 0;
																					if (blnCommand_17)
																					{
																						method_result = NodeFlags.Size;
																					}
																					else
																					{
																						// Any other non-empty token is taken as a font name,
																						// so ExpandPrefixedRule passes it to AddTypedNode.
																						method_result = NodeFlags.FontName;
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		else
		{
			// Same empty rule as ReadTokenKind: wsu 0 gives Empty and ends the ExpandPrefixedRule
			// loop.
			bool blnFound_10 = cgiCommand.wsu == 0;
			if (blnFound_10)
			{
				method_result = NodeFlags.Empty;
			}
			else
			{
				method_result = NodeFlags.Keyword;
			}
		}
		return method_result;
	}
}

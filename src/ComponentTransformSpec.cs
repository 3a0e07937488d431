/*
 * Chooses, for the default and for each tile, one of three strings from StringTable (entries
 * 1267907856, 1267894453 and 1267894435), either from the filters or from an option string read
 * from parameters, and checks the choice against the filters. A component's filter type here is
 * slots[0][0].__n55bea3635e960c5feabe4a83(). Without an option the choice follows the filter types
 * directly. With an option, 't' tokens select tiles and the next keyword applies to those tiles
 * or, with no selection, to the default. A final pass then reconciles every tile with
 * GetFilterType, rewriting tiles for which IsTileSpecified is false and throwing for specified
 * tiles that conflict.
 */
using System;

internal sealed class ComponentTransformSpec : ShapeBase3, IShapeRules
{
    public ComponentTransformSpec(int tileCount,
    int componentCount,
    byte specType,
    GridPattern filters,
    ParameterList parameters)
        : base(tileCount, componentCount, specType)
    {
        // Declared outside the branches because the option loops and the final validation loop all
        // reuse it as a tile counter.
        int index;
        // A null option takes the filter-driven path below, which ends in return; a non-null
        // option goes through the token loop and the final validation pass instead.
        string option = parameters.Get(StringTable.GetString2(1267895675));
        if (option == null)
        {
            // With fewer than three components only the default is set, to the 1267907856 string.
            // No tile gets its own value, and the early return skips the final pass.
            if (componentCount < 3)
            {
                __nbd73bbb574f5140f0b3a4c28(StringTable.GetString2(1267907856));
                return;
            }

            // When this flag is true, the default becomes the 1267894453 string whatever the
            // filters hold, and tiles are again left unset.
            if (parameters.GetBoolean(StringTable.GetString2(1267920581)))
            {
                __nbd73bbb574f5140f0b3a4c28(StringTable.GetString2(1267894453));
                return;
            }

            // Reads the default (tile-less) filter type of components 0, 1 and 2.
            int[] defaultTypes = new int[jzy];
            for (int component = 0; component < 3; component++)
            {
                Slot[][] slots = (Slot[][])((SlotSource)filters).__nbd73bbb574f5140f0b3a4c28(component);
                defaultTypes[component] = slots[0][0].__n55bea3635e960c5feabe4a83();
            }

            // Mixed means component 1 or 2 differs from component 0. For example, types 1, 1, 0
            // are mixed and select the 1267907856 string.
            bool defaultMixed = false;
            for (int component = 1; component < 3; component++)
            {
                if (defaultTypes[component] != defaultTypes[0])
                {
                    defaultMixed = true;
                }
            }

            if (defaultMixed)
            {
                __nbd73bbb574f5140f0b3a4c28(StringTable.GetString2(1267907856));
            }
            else
            {
                Slot[][] slots = (Slot[][])((SlotSource)filters).__nbd73bbb574f5140f0b3a4c28(0);
                // All three types agree here, so component 0 decides: type 0 selects the
                // 1267894435 string and any other type selects the 1267894453 string.
                if (slots[0][0].__n55bea3635e960c5feabe4a83() == 0)
                {
                    __nbd73bbb574f5140f0b3a4c28(StringTable.GetString2(1267894435));
                }
                else
                {
                    __nbd73bbb574f5140f0b3a4c28(StringTable.GetString2(1267894453));
                }
            }

            // Repeats the same three-component decision for each tile using that tile's own
            // filters, and stores the result per tile.
            for (int tile = 0; tile < tileCount; tile++)
            {
                int[] tileTypes = new int[jzy];
                for (int component = 0; component < 3; component++)
                {
                    Slot[][] slots = (Slot[][])((SlotSource)filters).__nbd73bbb574f5140f0b3a4c28(tile, component);
                    tileTypes[component] = slots[0][0].__n55bea3635e960c5feabe4a83();
                }

                bool tileMixed = false;
                // This compares only the three components that were filled, matching the default
                // decision.
                for (int component = 1; component < 3; component++)
                {
                    if (tileTypes[component] != tileTypes[0])
                    {
                        tileMixed = true;
                    }
                }

                if (tileMixed)
                {
                    __n53d36e870937ed7c116eaf18(tile, StringTable.GetString2(1267907856));
                }
                else
                {
                    Slot[][] slots = (Slot[][])((SlotSource)filters).__nbd73bbb574f5140f0b3a4c28(tile, 0);
                    if (slots[0][0].__n55bea3635e960c5feabe4a83() == 0)
                    {
                        __n53d36e870937ed7c116eaf18(tile, StringTable.GetString2(1267894435));
                    }
                    else
                    {
                        __n53d36e870937ed7c116eaf18(tile, StringTable.GetString2(1267894453));
                    }
                }
            }

            // Returning here means the final validation pass below never runs for the
            // filter-driven choices.
            return;
        }

        ByteConverter.TextReader tokens = new ByteConverter.TextReader(option);
        // currentType 0 means no tile selection is pending and 2 means a 't' token has filled
        // selectedTiles. A selection applies only to the next keyword token.
        byte currentType = 0;
        bool[] selectedTiles = null;
        while (tokens.ajff())
        {
            string word = tokens.rdb();
            char first = word[0];
            switch (first)
            {
                case 't':
                {
                    // Parses the token into one flag per tile over jzx tiles; a second 't' token
                    // before a keyword replaces the earlier selection.
                    selectedTiles = SlotSource.kae(word, jzx);
                    if (currentType == 1)
                    {
                        currentType = 3;
                    }
                    else
                    {
                        currentType = 2;
                    }

                    break;
                }

                case 'c':
                {
                    // Any token starting with 'c' aborts construction.
                    throw new ArgumentException(StringTable.GetString2(1267894379));
                }

                default:
                {
                    if (word.Equals(StringTable.GetString2(1267866415)))
                    {
                        // Without a pending selection this keyword sets the default to the
                        // 1267907856 string; with one, it sets each selected tile, walking from
                        // the highest index down.
                        if (currentType == 0)
                        {
                            __nbd73bbb574f5140f0b3a4c28(StringTable.GetString2(1267907856));
                        }
                        else if (currentType == 2)
                        {
                            for (index = selectedTiles.Length - 1; index >= 0; index--)
                            {
                                if (selectedTiles[index])
                                {
                                    __n53d36e870937ed7c116eaf18(index, StringTable.GetString2(1267907856));
                                }
                            }
                        }
                    }
                    else if (word.Equals(StringTable.GetString2(1267866497)))
                    {
                        // This keyword needs at least three components and throws otherwise,
                        // before any selection is looked at.
                        if (componentCount < 3)
                        {
                            throw new ArgumentException(StringTable.GetString2(1267894319));
                        }
                        else if (currentType == 0)
                        {
                            // With no selection the default becomes the 1267894453 string without
                            // consulting the filters; the final pass checks tiles only.
                            __nbd73bbb574f5140f0b3a4c28(StringTable.GetString2(1267894453));
                        }
                        else if (currentType == 2)
                        {
                            for (index = selectedTiles.Length - 1; index >= 0; index--)
                            {
                                if (selectedTiles[index])
                                {
                                    // For each selected tile the filter type picks the value: type
                                    // 1 gives 1267894453 and anything else gives 1267894435.
                                    // GetFilterType throws if the tile's components are mixed.
                                    if (GetFilterType(index, filters) == 1)
                                    {
                                        __n53d36e870937ed7c116eaf18(index, StringTable.GetString2(1267894453));
                                    }
                                    else
                                    {
                                        __n53d36e870937ed7c116eaf18(index, StringTable.GetString2(1267894435));
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any other token aborts construction, with the whole option string
                        // appended to the message.
                        throw new ArgumentException(StringTable.GetString2(1267894738) + option);
                    }

                    // Reset after each keyword, so a selection is consumed by exactly one keyword.
                    currentType = 0;
                    selectedTiles = null;
                    break;
                }
            }
        }

        // If no keyword set the default, it falls back to the 1267907856 string. Each tile for
        // which IsTileSpecified is false is then derived from its filters.
        if (((SlotSource)this).__nbd73bbb574f5140f0b3a4c28() == null)
        {
            __nbd73bbb574f5140f0b3a4c28(StringTable.GetString2(1267907856));
            for (int tile = 0; tile < tileCount; tile++)
            {
                if (((SlotSource)this).IsTileSpecified(tile))
                {
                    continue;
                }

                int[] tileTypes = new int[jzy];
                // Unlike the option-less path, this compares all jzy components, not only the
                // first three.
                for (int component = 0; component < jzy; component++)
                {
                    Slot[][] slots = (Slot[][])((SlotSource)filters).__nbd73bbb574f5140f0b3a4c28(tile, component);
                    tileTypes[component] = slots[0][0].__n55bea3635e960c5feabe4a83();
                }

                bool tileMixed = false;
                for (int component = 1; component < jzy; component++)
                {
                    if (tileTypes[component] != tileTypes[0])
                    {
                        tileMixed = true;
                    }
                }

                if (tileMixed)
                {
                    __n53d36e870937ed7c116eaf18(tile, StringTable.GetString2(1267907856));
                }
                else
                {
                    Slot[][] slots = (Slot[][])((SlotSource)filters).__nbd73bbb574f5140f0b3a4c28(tile, 0);
                    if (slots[0][0].__n55bea3635e960c5feabe4a83() == 0)
                    {
                        __n53d36e870937ed7c116eaf18(tile, StringTable.GetString2(1267894435));
                    }
                    else
                    {
                        __n53d36e870937ed7c116eaf18(tile, StringTable.GetString2(1267894453));
                    }
                }
            }
        }

        // Final pass from the last tile to the first. Tiles holding the 1267907856 string are
        // kept. The other two values are checked against GetFilterType, which throws on mixed
        // types; the switches throw for any type other than 0 or 1.
        index = tileCount - 1;
        while (index >= 0)
        {
            if (((string)((SlotSource)this).__n53d36e870937ed7c116eaf18(index)).Equals(StringTable.GetString2(1267907856)))
            {
            }
            else if (((string)((SlotSource)this).__n53d36e870937ed7c116eaf18(index)).Equals(StringTable.GetString2(1267894453)))
            {
                int filterType = GetFilterType(index, filters);
                switch (filterType)
                {
                    case 1:
                    {
                        break;
                    }

                    case 0:
                    {
                        // The 1267894453 string on type-0 filters is an error only for a specified
                        // tile. Any other tile is silently switched: an unspecified tile 2 whose
                        // filters are all type 0 becomes the 1267894435 string.
                        if (((SlotSource)this).IsTileSpecified(index))
                        {
                            throw new ArgumentException(StringTable.GetString2(1267894683) + index.ToString());
                        }

                        __n53d36e870937ed7c116eaf18(index, StringTable.GetString2(1267894435));
                        break;
                    }

                    default:
                    {
                        throw new ArgumentException(StringTable.GetString2(1267894645));
                    }
                }
            }
            else
            {
                // Any value other than the two compared above is treated as the 1267894435 string.
                // Type-1 filters turn it into 1267894453, unless the tile is specified, in which
                // case construction throws with the tile index.
                int filterType = GetFilterType(index, filters);
                switch (filterType)
                {
                    case 1:
                    {
                        if (((SlotSource)this).IsTileSpecified(index))
                        {
                            throw new ArgumentException(StringTable.GetString2(1267894590) + index.ToString());
                        }

                        __n53d36e870937ed7c116eaf18(index, StringTable.GetString2(1267894453));
                        break;
                    }

                    case 0:
                    {
                        break;
                    }

                    default:
                    {
                        throw new ArgumentException(StringTable.GetString2(1267894645));
                    }
                }
            }

            index--;
        }
    }

    /// <summary>
    /// Returns the type shared by all jzy components of a tile, reading only slots[0][0] of each,
    /// with tile -1 reading the default filters. For example, types 0, 0, 0 give 0, while 0, 1, 0
    /// throw an ArgumentException.
    /// </summary>
    private int GetFilterType(int tile, GridPattern filters)
    {
        int[] types = new int[jzy];
        for (int component = 0; component < jzy; component++)
        {
            Slot[][] slots;
            if (tile == -1)
            {
                slots = (Slot[][])((SlotSource)filters).__nbd73bbb574f5140f0b3a4c28(component);
            }
            else
            {
                slots = (Slot[][])((SlotSource)filters).__nbd73bbb574f5140f0b3a4c28(tile, component);
            }

            types[component] = slots[0][0].__n55bea3635e960c5feabe4a83();
        }

        bool mixed = false;
        for (int component = 1; component < jzy; component++)
        {
            if (types[component] != types[0])
            {
                mixed = true;
            }
        }

        if (mixed)
        {
            throw new ArgumentException(StringTable.GetString2(1267894536));
        }

        int result = types[0];
        return result;
    }
}

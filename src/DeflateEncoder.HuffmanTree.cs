/*
 * Builds one Huffman code from symbol frequencies and writes symbols and code lengths with it.
 * lmn() sorts the used symbols into a min-heap, joins nodes into a tree, and passes it to
 * BuildLengths, which turns node depths into code lengths and fills heap with the count of each
 * length. lmm() then turns those counts and lengths into canonical codes in parentLinks, which
 * lmm(code) writes; a fixed table can replace both arrays instead. When the code lengths
 * themselves are sent, lmm(blTree) counts the symbols into the code-length tree, that tree is
 * built, and only then does lmn(blTree) write them, so the two walks must stay identical. lmp()
 * clears the frequencies and drops both arrays between blocks.
 */
using System;

internal sealed partial class DeflateEncoder
{
    /// <summary>
    /// One Huffman code of the encoder: symbol frequencies in, code lengths (at most maxBits) and
    /// codes out. heap counts the codes of each length, parentLinks holds the codes (bit-reversed,
    /// as the bit writer sends low bits first).
    /// </summary>
    internal sealed partial class HuffmanTree
    {
        /// <summary>Clears the frequencies and the codes for the next block.</summary>
        public void lmp()
        {
            for (int i = 0; i < frequencies.Length; i++)
            {
                frequencies[i] = 0;
            }
            // After this, writing a symbol or calling aifl throws until lengths are built again or
            // a fixed table is set.
            parentLinks = null;
            codeLengths = null;
        }

        /// <summary>Writes the code of a symbol.</summary>
        public void lmm(int code)
        {
            // Codes are stored as short, so a code with bit 15 set comes back negative; the mask
            // drops the sign extension.
            encoder.Writer.xno(parentLinks[code] & 0xFFFF, codeLengths[code]);
        }

        /// <summary>Uses the given fixed codes instead of built ones.</summary>
        public void lmm(short[] staticCodes, byte[] staticLengths)
        {
            parentLinks = staticCodes;
            codeLengths = staticLengths;
        }

        /// <summary>Assigns the canonical codes to the built lengths.</summary>
        public void lmm()
        {
            // nextCode[b] holds the first code of length b+1, aligned to the top of 16 bits.
            int[] nextCode = new int[maxBits];
            int code = 0;
            parentLinks = new short[frequencies.Length];
            for (int bits = 0; bits < maxBits; bits++)
            {
                nextCode[bits] = code;
                // Each code of length bits+1 takes 2^(15-bits) of the 16-bit space. For one code
                // of length 2 and two of length 3, length 3 starts at 0x4000, which is 010.
                code += heap[bits] << (15 - bits);
            }
            for (int i = 0; i < usedCount; i++)
            {
                int bits = codeLengths[i];
                if (bits > 0)
                {
                    // Reversing the top-aligned code puts its first bit lowest, ready for the
                    // low-bits-first writer; symbols with length 0 get no code.
                    parentLinks[i] = BitReverse16(nextCode[bits - 1]);
                    // Adding 1 << (16-bits) steps to the next code of the same length.
                    nextCode[bits - 1] += 1 << (16 - bits);
                }
            }
        }

        /// <summary>
        /// Builds the code lengths from the frequencies: a Huffman tree made with a heap, its
        /// depths cut to maxBits where they run deeper.
        /// </summary>
        public void lmn()
        {
            int numSymbols = frequencies.Length;
            int[] order = new int[numSymbols];
            int heapLength = 0;
            int maxCode = 0;
            // Each used symbol is sifted up into order by frequency; maxCode ends as the highest
            // used symbol.
            for (int n = 0; n < numSymbols; n++)
            {
                int freq = frequencies[n];
                if (freq != 0)
                {
                    int pos = heapLength++;
                    int ppos;
                    while (pos > 0 && frequencies[order[ppos = (pos - 1) / 2]] > freq)
                    {
                        order[pos] = order[ppos];
                        pos = ppos;
                    }
                    order[pos] = n;
                    maxCode = n;
                }
            }
            // A code needs at least two symbols.
            while (heapLength < 2)
            {
                // Pads with a frequency-zero symbol: with only symbol 5 used, symbol 0 is added;
                // with no symbol used, symbols 1 and 2 are added.
                order[heapLength++] = maxCode < 2 ? ++maxCode : 0;
            }
            // The count of lengths that get codes and get sent is never below baseSymbol, even
            // when the tail symbols are unused.
            usedCount = Math.Max(maxCode + 1, baseSymbol);
            int numLeafs = heapLength;
            // Each node has two child slots: a leaf holds (symbol, -1), an inner node its two
            // child nodes. n leaves give 2n-1 nodes.
            int[] childs = new int[4 * heapLength - 2];
            int[] values = new int[2 * heapLength - 1];
            int numNodes = numLeafs;
            for (int i = 0; i < heapLength; i++)
            {
                int node = order[i];
                childs[2 * i] = node;
                childs[2 * i + 1] = -1;
                values[i] = frequencies[node] << 8;
                // Leaf i sits at heap position i, so replacing the symbol by i keeps the heap
                // order.
                order[i] = i;
            }
            // Join the two lightest nodes until one is left; the low byte of a value is the
            // subtree depth, which breaks ties toward shallow trees.
            do
            {
                // Pops the minimum by moving the hole to a leaf of the heap and sifting the last
                // element up into it.
                int first = order[0];
                int last = order[--heapLength];
                int ppos = 0;
                int path = 1;
                while (path < heapLength)
                {
                    if (path + 1 < heapLength && values[order[path]] > values[order[path + 1]])
                    {
                        path++;
                    }
                    order[ppos] = order[path];
                    ppos = path;
                    path = path * 2 + 1;
                }
                int lastValue = values[last];
                while ((path = ppos) > 0 && values[order[ppos = (path - 1) / 2]] > lastValue)
                {
                    order[path] = order[ppos];
                }
                order[path] = last;
                // The second minimum stays at the root, where the new parent overwrites it and
                // sifts down, so each pass shrinks the heap by one.
                int second = order[0];
                last = numNodes++;
                childs[2 * last] = first;
                childs[2 * last + 1] = second;
                int minDepth = Math.Min(values[first] & 0xFF, values[second] & 0xFF);
                // The weights add and the low byte becomes the larger depth plus one. Leaves of
                // weight 3 and 5 give 0x300 + 0x500 - 0 + 1 = 0x801.
                values[last] = lastValue = values[first] + values[second] - minDepth + 1;
                ppos = 0;
                path = 1;
                while (path < heapLength)
                {
                    if (path + 1 < heapLength && values[order[path]] > values[order[path + 1]])
                    {
                        path++;
                    }
                    order[ppos] = order[path];
                    ppos = path;
                    path = ppos * 2 + 1;
                }
                while ((path = ppos) > 0 && values[order[ppos = (path - 1) / 2]] > lastValue)
                {
                    order[path] = order[ppos];
                }
                order[path] = last;
            }
            while (heapLength > 1);
            // The last node made, index 2n-2, is the root.
            BuildLengths(childs);
        }

        private void BuildLengths(int[] childs)
        {
            codeLengths = new byte[frequencies.Length];
            int numNodes = childs.Length / 2;
            int numLeafs = (numNodes + 1) / 2;
            int overflow = 0;
            for (int i = 0; i < maxBits; i++)
            {
                heap[i] = 0;
            }
            int[] lengths = new int[numNodes];
            lengths[numNodes - 1] = 0;
            // Parents have higher indices than their children, so this top-down walk always knows
            // a parent's depth before its children's.
            for (int i = numNodes - 1; i >= 0; i--)
            {
                if (childs[2 * i + 1] != -1)
                {
                    int bitLength = lengths[i] + 1;
                    if (bitLength > maxBits)
                    {
                        bitLength = maxBits;
                        // Each clamped child adds to overflow, counting the depth the code is over
                        // its budget.
                        overflow++;
                    }
                    lengths[childs[2 * i]] = lengths[childs[2 * i + 1]] = bitLength;
                }
                else
                {
                    // Leaves are at least one deep, since the root always has two children.
                    heap[lengths[i] - 1]++;
                    codeLengths[childs[2 * i]] = (byte)lengths[i];
                }
            }
            if (overflow == 0)
            {
                return;
            }
            // Too deep: move leaves up from the longest lengths until the counts form a code
            // again, then hand the lengths out anew, longest first.
            int increase = maxBits - 1;
            // Each step moves one leaf from a length below maxBits to the next longer length,
            // taking 2^(maxBits-1-increase) off overflow, until overflow is no longer positive.
            do
            {
                while (heap[--increase] == 0)
                {
                }
                do
                {
                    heap[increase]--;
                    heap[++increase]++;
                    overflow -= 1 << (maxBits - 1 - increase);
                }
                while (overflow > 0 && increase < maxBits - 1);
            }
            while (overflow > 0);
            // Overflow is now zero or negative, and these two lines apply it to the two longest
            // lengths.
            heap[maxBits - 1] += overflow;
            heap[maxBits - 2] -= overflow;
            // From 2n on, childs lists the children of inner nodes in the order they were joined,
            // so the leaves joined first, the lightest, take the longest lengths.
            int nodePtr = 2 * numLeafs;
            for (int bits = maxBits; bits != 0; bits--)
            {
                int n = heap[bits - 1];
                while (n > 0)
                {
                    int childPtr = 2 * childs[nodePtr++];
                    if (childs[childPtr + 1] == -1)
                    {
                        codeLengths[childs[childPtr]] = (byte)bits;
                        n--;
                    }
                }
            }
        }

        /// <summary>The bits the symbols counted so far take with the built lengths.</summary>
        public int aifl()
        {
            int length = 0;
            for (int i = 0; i < frequencies.Length; i++)
            {
                // Counts only the code bits, without the extra bits of any symbol.
                length += frequencies[i] * codeLengths[i];
            }
            return length;
        }

        /// <summary>
        /// Counts, into the code-length code's frequencies, the symbols that WriteTree (lmn) will
        /// send for these code lengths.
        /// </summary>
        public void lmm(HuffmanTree blTree)
        {
            int current = -1;
            int i = 0;
            while (i < usedCount)
            {
                int count = 1;
                int next = codeLengths[i];
                int maxCount;
                if (next == 0)
                {
                    maxCount = 138;
                }
                else
                {
                    maxCount = 6;
                    if (current != next)
                    {
                        blTree.frequencies[next]++;
                        // A new nonzero length is sent once on its own; the repeat then counts
                        // only further copies, at most 6.
                        count = 0;
                    }
                }
                current = next;
                i++;
                while (i < usedCount && current == codeLengths[i])
                {
                    i++;
                    if (++count >= maxCount)
                    {
                        break;
                    }
                }
                // A run of 10 eights after another length counts 8 once, then 16 for six copies,
                // then a run of three that stays below 3 and adds 8 twice more.
                if (count < 3)
                {
                    // count can be 0 here when the single literal already covered the run.
                    blTree.frequencies[current] += (short)count;
                }
                else if (current != 0)
                {
                    blTree.frequencies[repeat3To6]++;
                }
                else if (count <= 10)
                {
                    blTree.frequencies[repeat3To10]++;
                }
                else
                {
                    blTree.frequencies[repeat11To138]++;
                }
            }
        }

        /// <summary>
        /// Sends these code lengths with the code-length code: runs of one length as 16 (3-6
        /// repeats), runs of zeros as 17 (3-10) or 18 (11-138).
        /// </summary>
        public void lmn(HuffmanTree blTree)
        {
            int current = -1;
            int i = 0;
            while (i < usedCount)
            {
                int count = 1;
                int next = codeLengths[i];
                int maxCount;
                if (next == 0)
                {
                    maxCount = 138;
                }
                else
                {
                    maxCount = 6;
                    if (current != next)
                    {
                        blTree.lmm(next);
                        count = 0;
                    }
                }
                current = next;
                i++;
                while (i < usedCount && current == codeLengths[i])
                {
                    i++;
                    if (++count >= maxCount)
                    {
                        break;
                    }
                }
                if (count < 3)
                {
                    while (count-- > 0)
                    {
                        blTree.lmm(current);
                    }
                }
                else if (current != 0)
                {
                    blTree.lmm(repeat3To6);
                    // Two extra bits give 3 to 6 repeats; a run of five eights after another
                    // length sends 8, then 16 with extra bits 1.
                    encoder.Writer.xno(count - 3, 2);
                }
                else if (count <= 10)
                {
                    blTree.lmm(repeat3To10);
                    encoder.Writer.xno(count - 3, 3);
                }
                else
                {
                    blTree.lmm(repeat11To138);
                    // A run of 20 zeros sends 18 with extra bits 20 - 11 = 9 in seven bits.
                    encoder.Writer.xno(count - 11, 7);
                }
            }
        }
    }
}

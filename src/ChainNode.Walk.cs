/*
 * Walks a chain of nodes by repeatedly applying FindFirst (forward) or FindLast (backward) with
 * the same option, lazily yielding each node until the step returns null. A ContentRunBuilder
 * never yields itself, even when includeSelf is set.
 */
using System.Collections.Generic;

internal abstract partial class ChainNode : TreeNode
{
    internal IEnumerable<ChainNode> EnumerateForward(bool includeSelf, bool option)
    {
        ChainNode node;
        // For a ContentRunBuilder the walk starts from its first step, so the sequence can be
        // empty even with includeSelf true.
        bool startWithSelf = includeSelf && !(this is ContentRunBuilder);
        if (startWithSelf)
        {
            node = this;
        }
        else
        {
            node = this.FindFirst(option);
        }
        while (node != null)
        {
            yield return node;
            node = node.FindFirst(option);
        }
    }

    internal IEnumerable<ChainNode> EnumerateBackward(bool includeSelf, bool option)
    {
        ChainNode node;
        bool startWithSelf = includeSelf && !(this is ContentRunBuilder);
        if (startWithSelf)
        {
            node = this;
        }
        else
        {
            node = this.FindLast(option);
        }
        while (node != null)
        {
            yield return node;
            node = node.FindLast(option);
        }
    }
}

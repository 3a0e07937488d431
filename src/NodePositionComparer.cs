/*
 * Compares the tree positions of two nodes by walking each up to the top, then comparing
 * collection and index level by level from the top down.
 */
using System.Collections;
using System.Collections.Generic;

internal static partial class NodePositionComparer
{
    private sealed partial class PathStep
    {
        public NodeCollection Collection;
        public int Index;
    }

    public static bool IsSamePosition(TreeNode s1, TreeNode s2)
    {
        if ((object)s1 == s2)
        {
            return true;
        }
        var stack = new Stack<NodePositionComparer.PathStep>();
        // Records the collection and index at each level while moving up through parents, so the
        // top level ends on top of the stack.
        while (s1 != null && s1.ajnm() != null)
        {
            var collection = s1.ajnm();
            stack.Push(new NodePositionComparer.PathStep
            {
                Collection = collection,
                Index = ((IList)collection).IndexOf(s1)
            });
            s1 = s1.ajnl();
        }
        var stack2 = new Stack<NodePositionComparer.PathStep>();
        while (s2 != null && s2.ajnm() != null)
        {
            var collection2 = s2.ajnm();
            stack2.Push(new NodePositionComparer.PathStep
            {
                Collection = collection2,
                Index = ((IList)collection2).IndexOf(s2)
            });
            s2 = s2.ajnl();
        }
        // A node with no containing collection gives false, unless both arguments are the same
        // object.
        if (stack.Count == 0 || stack2.Count == 0)
        {
            return false;
        }
        // Paths [0,2] and [0,3] give true and the reverse gives false. If one path runs out while
        // all steps are equal, one node contains the other, and the result is true.
        do
        {
            var step = stack.Pop();
            var step2 = stack2.Pop();
            if ((object)step.Collection != (object)step2.Collection || step.Index > step2.Index)
            {
                return false;
            }
            if (step.Index < step2.Index)
            {
                return true;
            }
        }
        while (stack.Count > 0 && stack2.Count > 0);
        return true;
    }
}

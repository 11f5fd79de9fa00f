/*
 * Provides recursive counting and trace helpers for DataNode trees. They walk either the data
 * children in Nodes or the visual children in ActualVisualNodes.
 */
using System.Diagnostics;

namespace CSM.Common
{
    public static class DataNodeExtensions
    {
        /// <summary>
        /// Counts descendants but not the node itself: a node with two children, one of which has
        /// three, gives 2 + 3 = 5.
        /// </summary>
        public static int CountAllNodes(this DataNode node)
        {
            int total = node.Nodes.Count;
            foreach (DataNode d in node.Nodes)
            {
                total += d.CountAllNodes();
            }

            return total;
        }

        public static int CountDirectChildren(this DataNode node)
        {
            return node.Nodes.Count;
        }

        /// <summary>
        /// Does the same recursion over ActualVisualNodes, which for a non-visual node is the
        /// collection of its nearest visual ancestor.
        /// </summary>
        public static int CountAllVisualNodes(this DataNode node)
        {
            int total = node.ActualVisualNodes.Count;
            foreach (DataNode d in node.ActualVisualNodes)
            {
                total += d.CountAllVisualNodes();
            }

            return total;
        }

        public static int CountDirectChildrenVisual(this DataNode node)
        {
            return node.ActualVisualNodes.Count;
        }

        /// <summary>
        /// Writes one line per node with its direct and total child counts, adding one dash to the
        /// prefix for each level. TraceVisual does the same over the visual tree.
        /// </summary>
        public static void Trace(this DataNode node, string prefix = "")
        {
            System.Diagnostics.Trace.WriteLine(
                $"{prefix} Data:{node.Data} Def:{node.NodeDefinition} Count:{node.CountDirectChildren()}/{node.CountAllNodes()}");
            foreach (DataNode x in node.Nodes)
            {
                x.Trace(prefix + "-");
            }
        }

        public static void TraceVisual(this DataNode node, string prefix = "")
        {
            System.Diagnostics.Trace.WriteLine(
                $"{prefix} Data:{node.Data} Def:{node.NodeDefinition} Count:{node.CountDirectChildrenVisual()}/{node.CountAllVisualNodes()}");
            foreach (DataNode x in node.ActualVisualNodes)
            {
                x.TraceVisual(prefix + "-");
            }
        }
    }
}

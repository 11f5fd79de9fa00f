/*
 * Describes one level of a node tree: how to get child source items from a parent object, which
 * definitions apply below it, and whether the level nests inside itself. A recursive definition
 * lists itself among its own children. Ranking stops at such a definition, so it does not loop
 * forever.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CSM.Common
{
    public abstract class NodeDefinition
    {
        private readonly List<NodeDefinition> _nodes = new List<NodeDefinition>();

        public NodeDefinition(Func<object, IEnumerable> sourceCollectionGetter, bool recursive)
        {
            SourceCollectionGetter  = sourceCollectionGetter;
            IsShownInSearchMode     = true;
            IsRecursive             = recursive;
            if (IsRecursive)
            {
                Nodes.Add(this);
            }
        }
        
        public bool IsRecursive { get; private set; }
        
        public Func<object, IEnumerable> SourceCollectionGetter { get; private set; }
        
        public IList<NodeDefinition> Nodes => _nodes;

        public bool IsShownInSearchMode { get; set; }

        public int Rank { get; set; }

        protected void RankChildren(ref int rank)
        {
            foreach (var configuration in Nodes)
            {
                // Ranks are handed out in preorder, starting from rank. Example: children A (with
                // child A1) and recursive B, starting at 0, give A=0, A1=1 and B=2, and AutoRank
                // returns 3, the next free rank.
                configuration.Rank = rank++;
                if (!configuration.IsRecursive)
                {
                    configuration.RankChildren(ref rank);
                }
            }
        }

        public int AutoRank(int rank = 0)
        {
            RankChildren(ref rank);
            return rank;
        }

        public abstract DataNode CreateDataNode(object data, DataNode parent);
    }
}

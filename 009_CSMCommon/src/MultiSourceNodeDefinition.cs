/*
 * Describes one level of a node tree. T is the type of the items at this level, and TData is the
 * type of the parent's data, used only in ToString. A definition holds the getter that yields its
 * items from the parent's data and a factory that turns each item into a DataNode. AddCollection
 * creates a child definition whose getter casts the parent data to T, adds it to Nodes and returns
 * it, so calls can be chained level by level.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CSM.Common
{
    public class
        MultiSourceNodeDefinition<TData, T> : NodeDefinition
    {
        private readonly Func<NodeDefinition, T, DataNode, DataNode> _nodeFactoryMethod;

        public MultiSourceNodeDefinition(Func<object, IEnumerable> sourceCollectionGetter,
                                         Func<NodeDefinition, T, DataNode, DataNode> nodeFactoryMethod,
                                         bool recursive = false)
            : base(sourceCollectionGetter, recursive)
        {
            _nodeFactoryMethod = nodeFactoryMethod;
        }

        /// <summary>
        /// In this untyped variant, children are MultiSourceDataNodes with CanChange visibility,
        /// and each item is cast to IDataNodeItem when its node is built.
        /// </summary>
        public MultiSourceNodeDefinition<T, object>
            AddCollection(Func<T, IEnumerable> sourceCollectionGetter, bool recursive = false)
        {
            return AddCollection(sourceCollectionGetter,
                                 (nodeDefinition, data, parent)
                                     => new MultiSourceDataNode(parent.Host, nodeDefinition, (IDataNodeItem) data, parent,
                                                                DataNode.VisibilityType.CanChange), recursive);
        }

        public MultiSourceNodeDefinition<T, TChildren>
            AddCollection<TChildren>(Func<T, IEnumerable<TChildren>> sourceCollectionGetter, bool recursive = false,
                                     DataNode.VisibilityType visibilityType = DataNode.VisibilityType.CanChange)
        {
            // The cast goes through object because TChildren has no constraint that allows a
            // direct cast to IDataNodeItem. An item that does not implement it fails with
            // InvalidCastException.
            return AddCollection<TChildren>(sourceCollectionGetter,
                                 (nodeDefinition, data, parent)
                                     => new MultiSourceDataNode(parent.Host, nodeDefinition, (IDataNodeItem) (object) data, parent,
                                                                visibilityType), recursive);
        }

        /// <summary>
        /// The item is cast to T, so a collection yielding items of another type fails here.
        /// </summary>
        public override DataNode CreateDataNode(object source, DataNode parent)
        {
            return _nodeFactoryMethod(this, (T) source, parent);
        }

        public override string ToString()
        {
            return $"MultiSourceNodeDefinition<{typeof(TData).Name},{typeof(T).Name}>";
        }

        protected MultiSourceNodeDefinition<T, TChildren>
            AddCollection<TChildren>(Func<T, IEnumerable<TChildren>> collectionGetter,
                                     Func<NodeDefinition, TChildren, DataNode, DataNode> nodeFactoryMethod,
                                     bool recursive = false)
        {
            var nodeDefinition = new MultiSourceNodeDefinition<T, TChildren>(x => collectionGetter((T) x),
                                                                             nodeFactoryMethod, recursive);
            Nodes.Add(nodeDefinition);

            return nodeDefinition;
        }

        protected MultiSourceNodeDefinition<T, object>
            AddCollection(Func<T, IEnumerable> collectionGetter,
                          Func<NodeDefinition, object, DataNode, DataNode> nodeFactoryMethod, bool recursive)
        {
            var nodeDefinition = new MultiSourceNodeDefinition<T, object>(x => collectionGetter((T) x),
                                                                          nodeFactoryMethod, recursive);
            Nodes.Add(nodeDefinition);

            return nodeDefinition;
        }
    }
}

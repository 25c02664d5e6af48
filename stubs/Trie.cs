// Stands in for the maker's library Ixronex.Common, which cannot be had: a trie for prefix lookup.
using System.Collections.Generic;

namespace Ixronex.Common {
    /// <summary>
    /// A trie over the items' text (ToString()). If sorted, Find gives items in the order of their
    /// text; an empty prefix finds all items if emptyPrefixFindsAll, else none.
    /// </summary>
    public class Trie<T> {
        public Trie(bool caseSensitive, bool sorted, bool emptyPrefixFindsAll) {
            _caseSensitive = caseSensitive;
            _sorted = sorted;
            _emptyPrefixFindsAll = emptyPrefixFindsAll;
            _root = new Node(sorted);
        }

        public void AddItem(T item) {
            Node node = _root;
            foreach (char c in Key(item?.ToString())) {
                Node child;
                if (!node.Children.TryGetValue(c, out child)) {
                    node.Children.Add(c, child = new Node(_sorted));
                }
                node = child;
            }
            node.Items.Add(item);
        }

        /// <summary>Returns the items whose text starts with prefix.</summary>
        public List<T> Find(string prefix) {
            List<T> found = new List<T>();
            Node node = _root;
            foreach (char c in Key(prefix)) {
                if (!node.Children.TryGetValue(c, out node)) {
                    return found;
                }
            }
            if (prefix?.Length > 0 || _emptyPrefixFindsAll) {
                node.Collect(found);
            }
            return found;
        }

        private string Key(string text) => _caseSensitive ? text ?? "" : (text ?? "").ToLowerInvariant();

        private class Node {
            public Node(bool sorted) {
                Children = sorted ? new SortedDictionary<char, Node>() : (IDictionary<char, Node>)new Dictionary<char, Node>();
            }

            // A node's items come before its children's, so sorted nodes give text order.
            public void Collect(List<T> found) {
                found.AddRange(Items);
                foreach (Node child in Children.Values) {
                    child.Collect(found);
                }
            }

            public readonly IDictionary<char, Node> Children;
            public readonly List<T> Items = new List<T>();
        }

        private readonly bool _caseSensitive;
        private readonly bool _sorted;
        private readonly bool _emptyPrefixFindsAll;
        private readonly Node _root;
    }
}

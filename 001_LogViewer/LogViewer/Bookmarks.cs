/*
 * Keeps bookmarked line numbers in an ascending linked list with no duplicates, and finds the
 * nearest bookmark on either side of a line. Set inserts each new number in order, and Toggle uses
 * Set and Remove. Previous and Next both use FindClosestNodes and return -1 when there is no
 * bookmark on that side. Each lookup walks the list.
 */
using System.Collections.Generic;

namespace TelsaRio.LogViewer
{
    public class Bookmarks
    {
        /// <summary>
        /// Set keeps this sorted ascending, and FindClosestNodes depends on that order.
        /// </summary>
        LinkedList<int> _bookmarks = new LinkedList<int>();

        public Bookmarks()
        {

        }

        /// <summary>
        /// The line must already be bookmarked: otherwise Find returns null, and LinkedList.Remove
        /// throws ArgumentNullException for a null node.
        /// </summary>
        public void Remove(int lineNumber)
        {
            _bookmarks.Remove(_bookmarks.Find(lineNumber));
        }

        public void Set(int lineNumber)
        {
            // A line that is already bookmarked is ignored, so each line appears at most once.
            if (_bookmarks.Find(lineNumber) == null)
            {
                bool added = false;
                // Inserts before the first larger value; with 3, 8 and 15 stored, setting 10 goes
                // between 8 and 15.
                for (LinkedListNode<int> node = _bookmarks.First; node != null; node = node.Next)
                {
                    if (node.Value > lineNumber)
                    {
                        added = true;
                        _bookmarks.AddBefore(node, lineNumber);
                        break;
                    }
                }
                // No larger value exists, so the number goes at the tail; this also covers an
                // empty list.
                if (!added)
                {
                    _bookmarks.AddLast(lineNumber);
                }
            }
        }

        public void Clear()
        {
            _bookmarks.Clear();
        }

        /// <summary>
        /// Returns true when the line ends up bookmarked and false when it was removed.
        /// </summary>
        public bool Toggle(int lineNumber)
        {
            bool bookmarked = false;
            if (_bookmarks.Find(lineNumber) == null)
            {
                this.Set(lineNumber);
                bookmarked = true;
            }
            else
            {
                this.Remove(lineNumber);
            }
            return bookmarked;
        }

        public bool Bookmarked(int lineNumber)
        {
            if (_bookmarks.Find(lineNumber) != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int Count
        {
            get { return _bookmarks.Count; }
        }

        public int Previous(int lineNumber)
        {
            LinkedListNode<int> nodeNext = null;
            LinkedListNode<int> nodePrev = null;
            this.FindClosestNodes(lineNumber, out nodePrev, out nodeNext);

            if (nodePrev == null)
            {
                return -1;
            }
            return nodePrev.Value;
        }

        public int Next(int lineNumber)
        {
            LinkedListNode<int> nodeNext = null;
            LinkedListNode<int> nodePrev = null;
            this.FindClosestNodes(lineNumber, out nodePrev, out nodeNext);

            if (nodeNext == null)
            {
                return -1;
            }
            return nodeNext.Value;
        }

        private void FindClosestNodes(int lineNumber, out LinkedListNode<int> nodePrev, out LinkedListNode<int> nodeNext)
        {
            nodePrev = nodeNext = null;

            LinkedListNode<int> tmpNode = null;
            // When the line is itself bookmarked, its own node is skipped, so navigation moves
            // strictly past it.
            if ((tmpNode = _bookmarks.Find(lineNumber)) != null)
            {
                nodePrev = tmpNode.Previous;
                nodeNext = tmpNode.Next;
                return;
            }

            tmpNode = _bookmarks.First;
            while (tmpNode != null)
            {
                if (lineNumber > tmpNode.Value)
                    nodePrev = tmpNode;
                else if (lineNumber < tmpNode.Value)
                {
                    nodePrev = tmpNode.Previous;
                    nodeNext = tmpNode;
                    return;
                }
                tmpNode = tmpNode.Next;
            }
        }

    }
}

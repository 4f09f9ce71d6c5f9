/*
 * Holds the game's live objects bucketed by their type string, with staged changes: Add and Remove
 * only queue objects, and RefreshState applies queued removals and then queued additions.
 * RunUpdates and RunFixedUpdates call each live object's Update or FixedUpdate group by group.
 * Objects added or removed during those passes therefore take effect only at the next
 * RefreshState. Lookup by type, flat index, Count and Contains all read the live set only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    public class ObjectList : IEnumerable
    {
        private Dictionary<string, List<Thing>> _objects = new Dictionary<string, List<Thing>>();
        private Dictionary<string, List<Thing>> _addThings = new Dictionary<string, List<Thing>>();
        private Dictionary<string, List<Thing>> _removeThings = new Dictionary<string, List<Thing>>();
        private Dictionary<int, List<Thing>> _blocks = new Dictionary<int, List<Thing>>();

        public ObjectList()
        {

        }

        /// <summary>
        /// Returns the stored list for a column, or a new empty list that is not stored, so adding
        /// to it for an unknown column leaves the map unchanged.
        /// </summary>
        public List<Thing> GetBlocks(int column)
        {
            if (_blocks.ContainsKey(column))
            {
                return _blocks[column];
            }

            return new List<Thing>();
        }

        /// <summary>
        /// Returns an empty sequence for an unknown type, so callers need no key check.
        /// </summary>
        public IEnumerable<Thing> this[string key]
        {
            get
            {
                if (_objects.ContainsKey(key))
                {
                    return _objects[key].AsEnumerable();
                }

                return Enumerable.Empty<Thing>();
            }
        }

        /// <summary>
        /// Linear walk across the type groups in dictionary order to the flat index; returns null
        /// past the end.
        /// </summary>
        public Thing this[int key]
        {
            get
            {
                int position = -1;
                foreach (KeyValuePair<string, List<Thing>> list in _objects)
                {
                    foreach (Thing obj in list.Value)
                    {
                        position++;
                        if (position == key)
                            return obj;
                    }
                }
                return null;
            }
        }

        public int Count
        {
            get 
            {
                int count = 0;
                foreach(KeyValuePair<string, List<Thing>> item in _objects)
                {
                    count += item.Value.Count;
                }
                return count; 
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new ObjectListEnumarator(this);
        }

        /// <summary>
        /// Runs over the live set only; Add or Remove called inside Update only stages a change and
        /// so does not disturb this iteration.
        /// </summary>
        public void RunUpdates(GameTime time)
        {
            foreach (KeyValuePair<string, List<Thing>> list in _objects)
            {
                foreach (Thing obj in list.Value)
                {
                    obj.Update(time);
                }
            }
        }

        public void RunFixedUpdates(GameTime time)
        {
            foreach (KeyValuePair<string, List<Thing>> list in _objects)
            {
                foreach (Thing obj in list.Value)
                {
                    obj.FixedUpdate(time);
                }
            }
        }

        /// <summary>
        /// Creates the type list on first use and ignores an object already in it.
        /// </summary>
        private void addItem(Dictionary<string, List<Thing>> list, Thing obj)
        {
            if (!list.ContainsKey(obj.type))
            {
                list[obj.type] = new List<Thing>();
            }
            if (list[obj.type].Contains(obj))
            {
                return;
            }
            list[obj.type].Add(obj);
        }

        /// <summary>
        /// Delegates straight to addItem; RefreshState calls the Sort variants.
        /// </summary>
        private void addItemSort(Dictionary<string, List<Thing>> list, Thing obj)
        {
            addItem(list, obj);
        }

        /// <summary>
        /// Scans every group rather than only obj.type, so an object is found even if its type
        /// changed after it was added. The inner loop breaks right after List.Remove because
        /// continuing to enumerate the modified list would throw. The recursive call restarts the
        /// scan to catch further copies, and the outer break ends this pass once the recursion has
        /// run.
        /// </summary>
        private void removeItem(Dictionary<string, List<Thing>> list, Thing obj)
        {
            bool found = false;
            foreach (KeyValuePair<string,List<Thing>> kv in list)
            {
                found = false;
                foreach (Thing check in kv.Value)
                {
                    if (check == obj)
                    {
                        list[kv.Key].Remove(obj);
                        found = true;
                        //needs to remove multiple instances
                        removeItem(list, obj);
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
        }

        private void removeItemSort(Dictionary<string, List<Thing>> list, Thing obj)
        {
            removeItem(list, obj);
        }

        public void Add(Thing obj)
        {
            addItem(_addThings, obj);
        }

        /// <summary>
        /// Unlike DrawList.Remove, this does not cancel a pending Add; if both are queued,
        /// RefreshState removes first and then adds, so the object ends up live.
        /// </summary>
        public void Remove(Thing obj)
        {
            addItem(_removeThings, obj);
        }

        /// <summary>
        /// Queues every live object for removal; Count does not shrink until RefreshState, so each
        /// index is visited once.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < Count; ++i)
            {
                Remove(this[i]);
            }
        }

        /// <summary>
        /// Reads the live set only; the break leaves just the inner loop, so the remaining groups
        /// are still scanned after a match.
        /// </summary>
        public bool Contains(Thing obj)
        {
            bool found = false;
            foreach (KeyValuePair<string, List<Thing>> list in _objects)
            {
                foreach (Thing item in list.Value)
                {
                    if (item == obj)
                    {
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Removals go first, so a fresh Add of a removed object survives the refresh; both queues
        /// are emptied afterwards.
        /// </summary>
        public void RefreshState()
        {
            foreach(KeyValuePair<string, List<Thing>> list in _removeThings)
            {
                foreach (Thing obj in list.Value)
                {
                    removeItemSort(_objects, obj);
                }
            }

            _removeThings.Clear();

            foreach (KeyValuePair<string, List<Thing>> list in _addThings)
            {
                foreach (Thing obj in list.Value)
                {
                    addItemSort(_objects, obj);
                }
            }

            _addThings.Clear();
        }

        /// <summary>
        /// Steps through the owning list by flat index, costing one linear lookup per item.
        /// </summary>
        private class ObjectListEnumarator : IEnumerator
        {
            ObjectList list;
            int position = -1;
            public ObjectListEnumarator(ObjectList l)
            {
                list = l;
            }

            public IEnumerator getEnumerator()
            {
                return (IEnumerator)this;
            }

            public bool MoveNext()
            {
                position++;
                return (position < list.Count);
            }

            public void Reset()
            {
                position = -1;
            }

            public object Current
            {
                get
                {
                    return list[position];
                }
            }
        }
    }
}

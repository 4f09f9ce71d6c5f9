/*
 * Holds drawable objects bucketed by their drawGroup string, with changes staged: Add and Remove
 * only queue into pending dictionaries, and the live set changes only when RefreshState applies
 * removals and then additions. Layer extends this container with its own SpriteBatch. It opens the
 * batch with an optional camera transform and scissor test, draws every live object group by
 * group, and closes it. Between Begin and End the batch and the layer are published through
 * Main.screen and SPPGraphics.currentLayer, which End clears again; WedgeIn and WedgeOut close and
 * reopen the batch in the middle of a draw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe;

namespace MonoTime
{
    public class DrawList : IEnumerable
    {
        /// <summary>
        /// Live objects keyed by drawGroup; only RefreshState changes it, so Add or Remove during a
        /// frame does not disturb iteration.
        /// </summary>
        protected Dictionary<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>> _objects = new Dictionary<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>>();
        /// <summary>
        /// Pending additions and removals; an object sits in at most one of these queues, because
        /// Add and Remove each take it out of the other.
        /// </summary>
        protected Dictionary<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>> _addThings = new Dictionary<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>>();
        protected Dictionary<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>> _removeThings = new Dictionary<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>>();

        public DrawList()
        {

        }

        /// <summary>
        /// Returns the live objects of one group, or an empty sequence for an unknown group, so
        /// callers need no key check.
        /// </summary>
        public IEnumerable<SuperPuzzlePlatformerDeluxe.zaltazo.Thing> this[string key]
        {
            get
            {
                if (_objects.ContainsKey(key))
                {
                    return _objects[key].AsEnumerable();
                }

                return Enumerable.Empty<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>();
            }
        }

        /// <summary>
        /// Walks the groups in dictionary order, counting objects until the flat index is reached,
        /// so each lookup is linear; returns null past the end. E.g. with groups A=[a1,a2] and
        /// B=[b1], index 2 yields b1.
        /// </summary>
        public SuperPuzzlePlatformerDeluxe.zaltazo.Thing this[int key]
        {
            get
            {
                int position = -1;
                foreach (KeyValuePair<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>> list in _objects)
                {
                    foreach (SuperPuzzlePlatformerDeluxe.zaltazo.Thing obj in list.Value)
                    {
                        position++;
                        if (position == key)
                            return obj;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Sums the live group sizes on every call; pending queues are not counted.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;
                foreach (KeyValuePair<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>> item in _objects)
                {
                    count += item.Value.Count;
                }
                return count;
            }
        }

        /// <summary>
        /// Cancels any pending removal of the object and queues it for the next RefreshState; a
        /// later Remove reverses this, so the last call before the refresh wins.
        /// </summary>
        public void Add(SuperPuzzlePlatformerDeluxe.zaltazo.Thing obj)
        {
            removeItem(_removeThings, obj);
            addItem(_addThings, obj);
        }

        public void Remove(SuperPuzzlePlatformerDeluxe.zaltazo.Thing obj)
        {
            addItem(_removeThings, obj);
            removeItem(_addThings, obj);
        }

        /// <summary>
        /// Queues removal of every live object; Count and the indexer stay unchanged until
        /// RefreshState because Remove only stages, so the loop visits each item once.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < Count; ++i)
            {
                Remove(this[i]);
            }
        }

        /// <summary>
        /// Checks only the live set, so an object added since the last RefreshState is not yet
        /// found.
        /// </summary>
        public bool Contains(SuperPuzzlePlatformerDeluxe.zaltazo.Thing obj)
        {
            bool found = false;
            foreach (KeyValuePair<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>> list in _objects)
            {
                foreach (SuperPuzzlePlatformerDeluxe.zaltazo.Thing item in list.Value)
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
        /// Removals are applied before additions, then both queues are emptied; objects in neither
        /// queue are untouched.
        /// </summary>
        public void RefreshState()
        {
            foreach (KeyValuePair<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>> list in _removeThings)
            {
                foreach (SuperPuzzlePlatformerDeluxe.zaltazo.Thing obj in list.Value)
                {
                    removeItem(_objects, obj);
                }
            }

            _removeThings.Clear();

            foreach (KeyValuePair<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>> list in _addThings)
            {
                foreach (SuperPuzzlePlatformerDeluxe.zaltazo.Thing obj in list.Value)
                {
                    addItem(_objects, obj);
                }
            }

            _addThings.Clear();
        }

        /// <summary>
        /// Creates the group list on first use and skips an object already in that group, so it
        /// appears at most once per group.
        /// </summary>
        private void addItem(Dictionary<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>> list, SuperPuzzlePlatformerDeluxe.zaltazo.Thing obj)
        {
            if (!list.ContainsKey(obj.drawGroup))
            {
                list[obj.drawGroup] = new List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>();
            }
            if (list[obj.drawGroup].Contains(obj))
            {
                return;
            }
            list[obj.drawGroup].Add(obj);
        }

        /// <summary>
        /// Looks only in the object's current drawGroup, so an object whose drawGroup changed after
        /// it was added is not found here.
        /// </summary>
        private void removeItem(Dictionary<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>> list, SuperPuzzlePlatformerDeluxe.zaltazo.Thing obj)
        {
            if (!list.ContainsKey(obj.drawGroup))
            {
                return;
            }

            list[obj.drawGroup].Remove(obj);
        }

        public IEnumerator GetEnumerator()
        {
            return new ObjectListEnumarator(this);
        }

        /// <summary>
        /// Yields items by flat index through the owner's indexer and Count, so a full pass costs
        /// quadratic time and sees the live set at each step.
        /// </summary>
        private class ObjectListEnumarator : IEnumerator
        {
            DrawList list;
            int position = -1;
            public ObjectListEnumarator(DrawList l)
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

    public class Layer : DrawList
    {
        /// <summary>
        /// Each layer owns its own SpriteBatch, created on construction from Main.graphicsDevice.
        /// </summary>
        private RenderTarget2D _buffer;
        private SpriteBatch _batch;
        private string _name;
        private int _depth;
        private Microsoft.Xna.Framework.Vector2 _depthSpan;
        private SuperPuzzlePlatformerDeluxe.zaltazo.Camera2D _camera;
        private SuperPuzzlePlatformerDeluxe.zaltazo.Level _parent;
        /// <summary>
        /// Scissor flag from the last Draw, reused by WedgeOut when it reopens the batch.
        /// </summary>
        private bool lastScissor = false;

        public SpriteBatch batch
        {
            get { return _batch; }
        }

        public string name
        {
            get { return _name; }
        }

        public int depth
        {
            get { return _depth; }
            set { _depth = value; }
        }

        public Microsoft.Xna.Framework.Vector2 depthSpan
        {
            get { return _depthSpan; }
            set { _depthSpan = value; }
        }

        public SuperPuzzlePlatformerDeluxe.zaltazo.Camera2D camera
        {
            get { return _camera; }
            set { _camera = value; }
        }

        public Layer(string nameval, SuperPuzzlePlatformerDeluxe.zaltazo.Level parentval, int depthval = 0)
        {
            _name = nameval;
            _depth = depthval;
            _batch = new SpriteBatch(Main.graphicsDevice);
            _parent = parentval;
        }

        public void Update()
        {

        }

        /// <summary>
        /// Skips Begin and End when no group exists; a group whose list has emptied still counts,
        /// so the batch then opens and closes with nothing drawn.
        /// </summary>
        public void Draw(bool scissor = false)
        {
            if (_objects.Keys.Count == 0)
            {
                return;
            }

            lastScissor = scissor;
            Begin(false, scissor);

            foreach (KeyValuePair<string, List<SuperPuzzlePlatformerDeluxe.zaltazo.Thing>> list in _objects)
            {
                foreach (SuperPuzzlePlatformerDeluxe.zaltazo.Thing obj in list.Value)
                {
                    obj.Draw();
                }
            }

            End();
        }

        /// <summary>
        /// With empty set, the batch opens with default settings and no camera. Otherwise it sorts
        /// back to front, alpha-blends, samples with point clamping, and applies the camera
        /// transform, or the identity when no camera is set. Scissor testing gets a new
        /// RasterizerState on each call.
        /// </summary>
        public void Begin(bool empty = false, bool scissor = false)
        {
            Main.screen = _batch;
            SuperPuzzlePlatformerDeluxe.zaltazo.SPPGraphics.currentLayer = this;
            if (!empty)
            {
                _batch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.DepthRead,
                    scissor == false ? RasterizerState.CullNone : new RasterizerState() { ScissorTestEnable = true }, null,
                    _camera == null ? Microsoft.Xna.Framework.Matrix.Identity : _camera.getTransformation(Main.graphicsDevice));
            }
            else
            {
                _batch.Begin();
            }
        }

        /// <summary>
        /// WedgeIn ends the batch so other drawing can run in the middle of a layer. WedgeOut must
        /// follow; it restarts resolution drawing and reopens the batch with the earlier scissor
        /// setting.
        /// </summary>
        public void WedgeIn()
        {
            End();
        }

        public void WedgeOut()
        {
            SuperPuzzlePlatformerDeluxe.Resolution.BeginDraw();
            Begin(false, lastScissor);
        }

        /// <summary>
        /// Nulls the published batch and layer, so code reading Main.screen or
        /// SPPGraphics.currentLayer after End sees null.
        /// </summary>
        public void End()
        {
            _batch.End();
            Main.screen = null;
            SuperPuzzlePlatformerDeluxe.zaltazo.SPPGraphics.currentLayer = null;
        }
    }
}

/*
 * Holds a level's Things and its drawing layers, and drives their per-frame update and draw. The
 * first Update builds seven named layers and sorts them by descending depth; later Updates run
 * Thing updates, the level Heartbeat and a state refresh. Draw re-sorts the layers, gives each an
 * equal slice of the depth range, and in split screen draws the background and game layers twice,
 * once per half of the viewport with each player's camera. Update also smooths big frame-time
 * spikes against a rolling average before passing time on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MonoTime;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SuperPuzzlePlatformerDeluxe.zaltazo {
    public class Level {
        public ObjectList Things = new ObjectList();

        private List<Layer> _layers = new List<Layer>();

        /// <summary>
        /// Static, so these player references are shared across levels rather than held by each
        /// instance.
        /// </summary>
        public static Player player;
        public static Player playerOne;
        public static Player playerTwo;

        /// <summary>
        /// Searches `Main.level`, the current level, not a given instance, and returns null if no
        /// layer has that name.
        /// </summary>
        public static Layer Layer(string layer) {
            var layers = Main.level._layers.Where(l => l.name == layer);
            if (layers.Count() > 0) {
                return layers.First();
            }

            return null;
        }

        public List<long> times = new List<long>();

        private bool inDraw;

        public bool createdGoldBlock;
        public bool noCoins;

        private bool initialized;

        /// <summary>
        /// These lookups use First, so they throw if the named layer has not been created yet
        /// (before Init).
        /// </summary>
        public Layer layerBackground {
            get { return _layers.First(o => o.name == LayerBackground); }
        }

        public Layer layerGame {
            get { return _layers.First(o => o.name == LayerGame); }
        }

        public Layer layerForeground {
            get { return _layers.First(o => o.name == LayerForeground); }
        }

        public Layer layerHud {
            get { return _layers.First(o => o.name == LayerHUD); }
        }

        public const string LayerBackground = "BACKGROUND";
        public const string LayerGame = "GAME";
        public const string LayerForeground = "FOREGROUND";
        public const string LayerHUD = "HUD";

        /// <summary>
        /// Like the static `Layer`, this searches `Main.level`'s layers rather than this
        /// instance's.
        /// </summary>
        public Layer GetLayer(string layer) {
            var layers = Main.level._layers.Where(l => l.name == layer);
            if (layers.Count() > 0) {
                return layers.First();
            }

            return null;
        }

        public void AddLayer(Layer l) {
            _layers.Add(l);
        }

        public void RemoveLayer(Layer l) {
            _layers.Remove(l);
        }

        /// <summary>
        /// Depths: BACKGROUND 99999, GAME1 and GAME2 100, GAME 0, FOREGROUND -99999, HUD -9999999,
        /// MENU -99999999; FOREGROUND gets no camera here.
        /// </summary>
        public virtual void Init() {
            Layer l;

            l = new Layer(LayerBackground, this, 99999);
            l.camera = Main.cameraBackground;
            _layers.Add(l);

            l = new Layer(LayerGame, this, 0);
            l.camera = Main.cameraGame;
            _layers.Add(l);

            l = new Layer("GAME1", this, 100);
            l.camera = Main.cameraPlayer1;
            _layers.Add(l);

            l = new Layer("GAME2", this, 100);
            l.camera = Main.cameraPlayer2;
            _layers.Add(l);

            _layers.Add(new Layer(LayerForeground, this, -99999));

            l = new Layer(LayerHUD, this, -9999999);
            l.camera = Main.cameraHud;
            _layers.Add(l);

            l = new Layer("MENU", this, -99999999);
            l.camera = Main.cameraMenu;
            _layers.Add(l);

            // Descending depth puts BACKGROUND first and MENU last; the stable sort keeps GAME1
            // before GAME2.
            _layers = _layers.OrderBy(o => -o.depth).ToList();
        }

        public virtual void EndLevel() {
        }

        public int frame;

        /// <summary>
        /// The Thing is initialised and told its level before it joins the list.
        /// </summary>
        public Thing addThing(Thing newThing) {
            newThing.Init();
            newThing.Added(this);
            Things.Add(newThing);
            return newThing;
        }

        /// <summary>
        /// It is taken out of the list before its Removed callback runs.
        /// </summary>
        public void removeThing(Thing oldThing) {
            Things.Remove(oldThing);
            oldThing.Removed();
        }

        public void removeAllThings()
        {
            foreach (Thing thing in Things)
            {
                thing.Removed();
            }

            Things.Clear();
        }

        /// <summary>
        /// Returns the first Thing whose tag matches, or null when none does.
        /// </summary>
        public Thing findThing(string tag) {

            foreach (Thing t in this.Things) {
                if (t.tag == tag) {
                    return t;
                }
            }
            return null;
        }

        public virtual void PreFrame() {
        }

        public virtual void FixedUpdate(GameTime gameTime) {
            // Fixed updates wait until Update has run Init once.
            if (initialized) {
                Things.RunFixedUpdates(gameTime);
            }
        }

        public void Update(GameTime gameTime) {
            // The first 30 frames only fill the buffer; after that `frame` is a ring index that is
            // advanced before writing.
            if (times.Count < 30) {
                times.Add(gameTime.ElapsedGameTime.Ticks);
            } else {
                frame++;
                if (frame >= 30) {
                    frame = 0;
                }
                times[frame] = gameTime.ElapsedGameTime.Ticks;
                double time = 0;
                for (int i = 0; i < times.Count; i++) {
                    time += times[i];
                }
                time /= times.Count;

                // A frame longer than 12× the 30-frame average is replaced by the average: with a
                // 16.7 ms average, a 250 ms hitch exceeds 200 ms and is passed on as 16.7 ms,
                // while total game time stays unchanged.
                if (gameTime.ElapsedGameTime.Ticks > time * 12) {
                    gameTime = new GameTime(gameTime.TotalGameTime, new TimeSpan((long)time));
                }
            }

            // The first call only builds layers, so Things get no update on that frame.
            if (!initialized) {
                Init();
                initialized = true;
            } else {
                Things.RunUpdates(gameTime);
                Heartbeat(gameTime);
                Things.RefreshState();
            }
        }
        /// <summary>
        /// Removes "Block" Things whose bottom edge (y + height) lies more than 24 px above
        /// `Global.PLAY_AREA_OFFSET_Y`.
        /// </summary>
        protected void killExcessBlocks() {
            foreach (Thing thing in this.Things["Block"]) {
                if (thing.position.Y + thing.height < Global.PLAY_AREA_OFFSET_Y - 24) {
                    this.removeThing(thing);
                }
            }
        }

        public virtual void PostFrame() {
        }

        public virtual void Heartbeat(GameTime gameTime) {
            
        }

        public void PreDraw() {
        }

        public void Draw() {
            Mode7Tech.didRender = false;
            Main.graphicsDevice.ScissorRectangle = new Rectangle(0, 0, Main.graphicsDevice.Viewport.Width, Main.graphicsDevice.Viewport.Height);
            inDraw = true;

            // Re-sorted every draw so layers added later or whose depth changed take their place.
            _layers = _layers.OrderBy(l => -l.depth).ToList();

            if (!Main.splitScreen) {
                for (int i = 0; i < _layers.Count; i++) {
                    Layer layer = _layers[i];

                    // Each of n layers gets the slice i/n to (i+1)/n of 0–1; with seven layers,
                    // the first gets 0–0.143.
                    float depthStart = ((2f / _layers.Count) * i) / 2;
                    float depthEnd = ((2f / _layers.Count) * (i + 1)) / 2;

                    layer.depthSpan = new Vector2(depthStart, depthEnd);

                    layer.Draw();
                    layer.RefreshState();
                }
            } else {
                for (int i = 0; i < _layers.Count; i++) {
                    Layer layer = _layers[i];

                    float depthStart = ((2f / _layers.Count) * i) / 2;
                    float depthEnd = ((2f / _layers.Count) * (i + 1)) / 2;

                    layer.depthSpan = new Vector2(depthStart, depthEnd);
                    // In split screen, the background is drawn once per half of the viewport, each
                    // clipped by a scissor rectangle and using that player's HUD camera, then its
                    // camera is restored.
                    if (_layers[i].name == LayerBackground) {
                        var oldCam = layer.camera;
                        Main.graphicsDevice.ScissorRectangle = new Rectangle(Main.graphicsDevice.Viewport.X, 0, Main.graphicsDevice.Viewport.Width / 2, Main.graphicsDevice.Viewport.Height);
                        layer.camera = Main.cameraPlayer1Hud;
                        layer.Draw(true);
                        Main.graphicsDevice.ScissorRectangle = new Rectangle(Main.graphicsDevice.Viewport.Width / 2 + Main.graphicsDevice.Viewport.X, 0, Main.graphicsDevice.Viewport.Width / 2, Main.graphicsDevice.Viewport.Height);
                        layer.camera = Main.cameraPlayer2Hud;
                        layer.Draw(true);
                        layer.camera = oldCam;
                    } else if (_layers[i].name == LayerGame) {
                        Layer playerOneLayer = GetLayer("GAME1");
                        Layer playerTwoLayer = GetLayer("GAME2");

                        var oldCam = layer.camera;
                        Main.graphicsDevice.ScissorRectangle = new Rectangle(Main.graphicsDevice.Viewport.X, 0, Main.graphicsDevice.Viewport.Width / 2, Main.graphicsDevice.Viewport.Height);
                        layer.camera = Main.cameraPlayer1;
                        layer.Draw(true);
                        playerOneLayer.Draw(true);

                        Main.graphicsDevice.ScissorRectangle = new Rectangle(Main.graphicsDevice.Viewport.Width / 2 + Main.graphicsDevice.Viewport.X, 0, Main.graphicsDevice.Viewport.Width / 2, Main.graphicsDevice.Viewport.Height);
                        layer.camera = Main.cameraPlayer2;
                        layer.Draw(true);
                        playerTwoLayer.Draw(true);

                        layer.camera = oldCam;
                    } else {
                        // GAME1 and GAME2 were already drawn with GAME, so they are skipped at
                        // their own place in the order.
                        if (!(layer.name == "GAME1") && !(layer.name == "GAME2")) {
                            layer.Draw();
                        }
                    }

                    // Every layer is refreshed in its own iteration, including GAME1 and GAME2.
                    layer.RefreshState();
                }
            }

            inDraw = false;
            // The full-viewport scissor is restored so that drawing after the level is not clipped
            // to a half.
            Main.graphicsDevice.ScissorRectangle = new Rectangle(0, 0, Main.graphicsDevice.Viewport.Width, Main.graphicsDevice.Viewport.Height);
            
        }
    }
}

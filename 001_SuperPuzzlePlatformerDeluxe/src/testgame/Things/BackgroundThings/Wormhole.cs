/*
 * Draws a tunnel-like background from many copies of one texture, each held in a wormholePiece
 * scaled around a shared centre. Init creates maxPieces pieces with increasing scale. FixedUpdate
 * sways the centre sideways, spins the set, grows each piece slightly, and recycles any piece
 * whose scale passes maxRadius to the front of the list, then recomputes each piece's layer and
 * tint from its size. Draw renders every visible piece with the Wormhole's rotation and alpha
 * added, then a black square.
 */
using System;
using System.Collections.Generic;
using zaltazo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.BackgroundThings
{
    internal class Wormhole : Thing
    {
        private readonly Texture2D blackBack = Main.content.Load<Texture2D>("Menus/BlackSquare");
        private Texture2D backgroundTexture;
        private float angle;
        private float expansionRate = 0.2f;
        private int maxPieces;
        /// <summary>
        /// FixedUpdate resets any piece whose x-scale exceeds maxRadius down to minRadius.
        /// </summary>
        private float maxRadius = 3f;
        private float minRadius = 0.1f;
        private float moveSpeed;
        private int pieceThickness;
        private List<wormholePiece> pieceList = new List<wormholePiece>();
        private Vector2 startPos;
        private int wave;
        public int waveAmplitude = 24;
        public int waveRate = 1;
        public float rotationSpeed = 0.02f;
        private Texture2D wormholeTexture;

        /// <summary>
        /// The centre starts at (162 + xOff, 88) on the background camera. startPos keeps that
        /// point as the anchor for the sway in FixedUpdate.
        /// </summary>
        public Wormhole(int xOff = 0, float _moveSpeed = 0.01f, int _maxPieces = 48*2, int _pieceThickness = 32,
            float _layer = 0.00000001f)
            : base(0, 0)
        {
            wormholeTexture = Main.content.Load<Texture2D>("Env/bg/Wormhole");
            backgroundTexture = Main.content.Load<Texture2D>("Env/bg/Wormhole");
            sprite = wormholeTexture;
            position.X = 162+xOff;
            position.Y = 88;
            startPos = position;
            moveSpeed = _moveSpeed;
            maxPieces = _maxPieces;
            pieceThickness = _pieceThickness;
            layer = _layer;
            camera = Global.CAMERABACKGROUND;
        }

        public override void Init()
        {
            // Piece i starts at scale maxRadius + i*pieceThickness*expansionRate, which with the
            // defaults is 3 + 6.4i: piece 0 is 3 and piece 1 is 9.4. All pieces share the
            // wormhole's centre, texture and layer, and base.Init runs after the list is filled.
            for (float i = 0; i < maxPieces; i++)
            {
                var newPiece = new wormholePiece();
                newPiece.id = (int) i;
                newPiece.sprite = sprite;
                newPiece.position.Y = position.Y;
                newPiece.position.X = position.X;
                newPiece.tag = "piece" + i;
                newPiece.layer = layer;
                newPiece.width = sprite.Width;
                newPiece.height = sprite.Height;
                newPiece.rotation = angle;
                newPiece.scaleXY = new Vector2(maxRadius + i*pieceThickness*expansionRate,
                    maxRadius + i*pieceThickness*expansionRate);
                pieceList.Add(newPiece);
            }
            base.Init();
        }

        public override void FixedUpdate(GameTime gameTime)
        {
            // wave counts degrees, advancing by waveRate per fixed update. The centre therefore
            // swings ±waveAmplitude (24 pixels by default) around startPos once every 360/waveRate
            // updates.
            wave += waveRate;
            position.X = startPos.X + (float) (Math.Sin(wave*Math.PI/180)*waveAmplitude);
            spriteRotation += rotationSpeed;
            // Growth per update is i*pieceThickness*minRadius*moveSpeed*0.0167, so it scales with
            // the index. With the defaults piece 10 grows by about 0.0053 per update, and piece 0
            // never grows.
            for (var i = 0; i < maxPieces; i++)
            {
                var current = pieceList[i];
                current.scaleXY.X += i*pieceThickness*minRadius*moveSpeed*0.0167f;
                current.scaleXY.Y += i*pieceThickness*minRadius*moveSpeed*0.0167f;
                // Offset and origin are computed from the Wormhole's own scaleXY, not the piece's,
                // so they are the same for every piece apart from the -i factor on the offset.
                current.spriteOffset.X = -i*(scaleXY.X - 1);
                current.spriteOrigin.X = (scaleXY.X*sprite.Width)/2;
                current.spriteOffset.Y = -i*(scaleXY.Y - 1);
                current.spriteOrigin.Y = (scaleXY.Y*sprite.Height)/2;
                // A piece past maxRadius shrinks to minRadius, snaps to the current centre, and
                // moves to index 0 of the list.
                if (current.scaleXY.X > maxRadius)
                {
                    current.scaleXY.X = minRadius;
                    current.scaleXY.Y = minRadius;
                    current.position.X = position.X;
                    current.position.Y = position.Y;
                    pieceList.Remove(current);
                    pieceList.Insert(0, current);
                }

                // radius mirrors the x-scale and drives both depth and tint. layer falls from 0.02
                // by 0.00002 per unit of radius, and each colour channel is 0.85*radius, so a
                // piece at radius 1 gets 0.85.
                current.radius = current.scaleXY.X;
                current.layer = 0.02f - 0.00002f*current.radius;
                current.r = 0.85f*current.radius;
                current.g = 0.85f*current.radius;
                current.b = 0.85f*current.radius;
            }
        }

        public override void Draw()
        {
            foreach (var _piece in pieceList)
            {
                if (_piece.visible)
                {
                    // Each piece's width equals the texture width, so there is one frame per row
                    // and spriteIndex picks the row; at index 0 the box covers the whole texture.
                    var num_of_sprites_per_row = _piece.sprite.Width/_piece.width;
                    var curr_row = _piece.spriteIndex/num_of_sprites_per_row;
                    var curr_col = _piece.spriteIndex - (curr_row*num_of_sprites_per_row);
                    _piece.spriteBox = new Rectangle(curr_col*_piece.width, curr_row*_piece.height, _piece.width,
                        _piece.height);
                    // Positions are truncated to whole pixels before the offset is added. The
                    // piece's alpha (0.25 by default) is multiplied by the Wormhole's alpha, and
                    // the piece's layer is added to the Wormhole's layer.
                    SPPGraphics.Draw(_piece.sprite,
                        new Vector2((int) _piece.position.X + (int) _piece.spriteOffset.X,
                            (int) _piece.position.Y + (int) _piece.spriteOffset.Y), _piece.spriteBox,
                        new Color(_piece.r, _piece.g, _piece.b)*_piece.spriteAlpha*spriteAlpha,
                        _piece.rotation + spriteRotation, _piece.spriteOrigin,
                        new Vector2(_piece.scaleXY.X, _piece.scaleXY.Y), spriteEffect, _piece.layer + layer);
                }
            }

            // The black square is 300 by 300 pixels, starts 100 pixels up and left of startPos,
            // ignores the sway, and sits at the wormhole layer plus 0.05.
            DrawSprite((int) startPos.X - 100, (int) startPos.Y - 100, blackBack, 1f, 0, 300, 300, layer + 0.05f, 1, 1,
                1);
        }
    }

    /// <summary>
    /// Plain data holder with no behaviour; Wormhole reads and writes its fields directly.
    /// </summary>
    internal class wormholePiece
    {
        internal int height;
        internal int id;
        internal float layer;
        internal Vector2 position = new Vector2(0, 0);
        internal Vector2 positionOffset = new Vector2(0, 0);
        internal float radius = 1f;
        internal float rotation;
        internal Vector2 scaleXY = new Vector2(1, 1);
        internal Texture2D sprite;
        internal float spriteAlpha = 0.25f;
        internal Rectangle spriteBox;
        internal int spriteIndex;
        internal Vector2 spriteOffset;
        internal Vector2 spriteOrigin;
        internal string tag = "";
        internal bool visible = true;
        internal int width;
        internal float r = 255;
        internal float g = 255;
        internal float b = 255;
    }
}

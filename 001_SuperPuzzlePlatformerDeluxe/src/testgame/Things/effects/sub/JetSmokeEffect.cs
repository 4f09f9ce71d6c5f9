/*
 * A single smoke puff that grows while a short lifetime counts down, then shrinks and is removed,
 * drifting up and sideways the whole time. FixedUpdate advances lifetime, size and motion by a
 * fixed 1/60 s per call, whatever time has actually elapsed. Draw layers several offset copies of
 * a back texture around the front sprite to make the puff look thick. The frame, drift sign,
 * speeds and starting scale are set once in the constructor from AC.ChooseInt lists.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using zaltazo;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub
{
    public class JetSmokeEffect : SPPSpriteEffect
    {
        /// <summary>
        /// Remaining growth time in seconds. It starts at .18 and falls by 1/60 per FixedUpdate, so
        /// it first drops to zero or below on the 11th call.
        /// </summary>
        public float killTime;
        /// <summary>
        /// Sign of the sideways drift; FixedUpdate multiplies horSpeed by it.
        /// </summary>
        int dir;
        float horSpeed;
        float verSpeed;
        Texture2D backSprite;

        public JetSmokeEffect(float _x, float _y, int _direction = 0, Animation _animation = Animation.oneshot, AnimationCurve _animationCurve = AnimationCurve.none, AnimationEffect _animationEffect = AnimationEffect.none, Effects _effect = Effects.none)
            : base(_x, _y, _direction, _animation, _animationCurve, _animationEffect, _effect)
        {
            type = "effect";
            sprite = Main.content.Load<Texture2D>("Effects/JetSmokeFront"); // Jetsmoke
            backSprite = Main.content.Load<Texture2D>("Effects/JetSmokeBack");
            
            // Sprite dimensions
            spriteWidth = 16;
            spriteHeight = 16;

            // Origin
            spriteOrigin.X = 8;
            spriteOrigin.Y = 8;

            // Property animation!
            isAnimated = true;
            layer = .1f;
            // The animation has a single frame, so the puff keeps the frame picked here for its
            // whole life.
            AddAnimation("animation", 0, new int[] { AC.ChooseInt(new int[] { 0, 1, 2, 3 }) });
            currentAnim = "animation";

            killTime = .18f;

            dir = AC.ChooseInt(new int[] { -1, 1 });
            // Both speeds are a ChooseInt result times .1. With the listed values that gives .1,
            // .2 or .3 px per step.
            horSpeed = AC.ChooseInt(new int[] { 2, 3, 1 }) * .1f;
            verSpeed = AC.ChooseInt(new int[] { 2, 3, 1 }) * .1f;


            scale = AC.ChooseInt(new int[] { 0, 1, 1 }) * .1f;
        }

        /// <summary>
        /// Worked example from scale 0: calls 1 to 10 keep killTime positive and add .075 each,
        /// reaching .75. From call 11 the scale drops by .02 per call and falls under .1 after
        /// about 33 more calls, near call 43, when the puff is removed.
        /// </summary>
        public override void FixedUpdate(GameTime gameTime)
        {
            killTime -= 1f / 60f;

            if (killTime > 0)
            {
                scale += .075f;
                this.position.Y -= verSpeed;
                this.position.X += horSpeed * dir;
                // Above .1 the sideways speed eases by .01 per step here and by .03 in the
                // shrinking branch; otherwise it is set to .1. For example, a start of .3 is .2
                // when growth ends and reaches .1 a few shrink steps later.
                if (horSpeed > .1f)
                {
                    horSpeed -= .01f;
                }
                else
                {
                    horSpeed = .1f;
                }
            }
            else
            {
                scale -= .02f;
                this.position.Y -= verSpeed;
                this.position.X += horSpeed * dir;
                if (horSpeed > .1f)
                {
                    horSpeed -= .03f;
                }
                else
                {
                    horSpeed = .1f;
                }
            }

            // A puff that starts at scale 0 is still below 0.1 after its first step; removal happens
            // only once shrinking brings it back below 0.1.
            if (killTime <= 0 && scale < .1)
            {
                Main.level.removeThing(this);
            }

            base.Heartbeat(gameTime);
        }

        public override void Draw()
        {
            base.Draw();

            // SpriteBox according to animMod and index
            int itemcount = this.sprite.Width / this.spriteWidth;
            int row = this.spriteIndex / itemcount;
            int col = this.spriteIndex - (row * itemcount);
            this.spriteBox = new Rectangle(col * this.spriteWidth, row * this.spriteHeight, this.spriteWidth, this.spriteHeight);

            // Draw a bunch of back sprites offset + a regular front sprite for a thick smoke effect
            SPPGraphics.Draw(backSprite, new Vector2((int)position.X - 1 * scale + (int)spriteOffset.X, (int)position.Y - 1 * scale + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + .0002f);
            SPPGraphics.Draw(backSprite, new Vector2((int)position.X + 1 * scale + (int)spriteOffset.X, (int)position.Y - 1 * scale + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + .0002f);
            SPPGraphics.Draw(backSprite, new Vector2((int)position.X - 1 * scale + (int)spriteOffset.X, (int)position.Y + 1 * scale + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + .0002f);

            // This pair sits further down-right, at (+2,+1) and (+1,+2) times scale, with depth
            // layer + .1002, so the cluster spreads as scale grows.
            SPPGraphics.Draw(backSprite, new Vector2((int)position.X + 2 * scale + (int)spriteOffset.X, (int)position.Y + 1 * scale + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + .1002f);
            SPPGraphics.Draw(backSprite, new Vector2((int)position.X + 1 * scale + (int)spriteOffset.X, (int)position.Y + 2 * scale + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + .1002f);

            // The outermost pair, at (+3,+2) and (+2,+3) times scale, uses depth layer + .1001.
            SPPGraphics.Draw(backSprite, new Vector2((int)position.X + 3 * scale + (int)spriteOffset.X, (int)position.Y + 2 * scale + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + .1001f);
            SPPGraphics.Draw(backSprite, new Vector2((int)position.X + 2 * scale + (int)spriteOffset.X, (int)position.Y + 3 * scale + (int)spriteOffset.Y), spriteBox, new Color(r, g, b) * spriteAlpha, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X * scale, scaleXY.Y * scale), spriteEffect, layer + .1001f);
        }
    }
}

/*
 * Slides a hidden graphic to its destination, reveals it with a blink effect on arrival, holds it
 * for holdTime seconds, then slides it to exitPos and removes it. Heartbeat drives all of this
 * through the inherited destination, counter and holdTime fields. Replacing destination with
 * exitPos is what turns the arrival phase into the exit phase.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.PreLevelScreen
{
    class TitleCard : SlidingGraphic
    {
        public TitleCard(string _graphic, Vector2 _startPos, Vector2 _destination, Vector2 _exitPos, int _speed, float _layer = 0.5f, float _holdTime = 0.85f) : base(_graphic, _startPos, _destination, _exitPos, _speed, _layer, _holdTime)
        {
            visible = false;
        }

        public override void Heartbeat(GameTime gameTime)
        {
            // Each update covers speed × elapsed seconds of the remaining gap, which gives an
            // ease-out. At speed 9 and 1/60 s per update, that is 15% of the remaining distance
            // per step.
            x = MathHelper.Lerp(x, destination.X, (float)(speed * gameTime.ElapsedGameTime.TotalSeconds));
            y = MathHelper.Lerp(y, destination.Y, (float)(speed * gameTime.ElapsedGameTime.TotalSeconds));

            // Both positions are rounded before comparing, because the easing only approaches the
            // target and exact equality might never hold.
            if (Math.Round(x) == Math.Round(destination.X) &&
                Math.Round(y) == Math.Round(destination.Y))
            {
                // The visible flag also marks the first arrival, so the blink effect is spawned
                // only once.
                if (visible == false)
                {
                    visible = true;
                    Main.level.addThing(new BlinkEffect02(0, Main.gameHeight / 6, 0, SPPSpriteEffect.Animation.oneshot,
                    SPPSpriteEffect.AnimationCurve.none, SPPSpriteEffect.AnimationEffect.none, SPPSpriteEffect.Effects.none));
                }

                // Once counter reaches holdTime, later updates ease toward exitPos. Counter is
                // never reset, so the swap stays in place even when this block runs again at the
                // exit.
                if (counter >= holdTime)
                {
                    destination = exitPos;
                }
                else
                    counter += (float)gameTime.ElapsedGameTime.TotalSeconds;
            }

            // Rounded like the arrival check, because the easing only approaches exitPos.
            if (Math.Round(x) == Math.Round(exitPos.X) && Math.Round(y) == Math.Round(exitPos.Y))
            {
                Kill();
            }

        }
    }
}

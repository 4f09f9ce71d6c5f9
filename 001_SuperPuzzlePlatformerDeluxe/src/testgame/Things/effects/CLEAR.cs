/*
 * A HUD clear banner that plays a win sound and stops the music, then runs a timed sequence off
 * one timer counting down from 1.5 s, which freezes while the game is paused. After 0.3 s it
 * becomes visible and sets the game state to OVER, while its scale eases from a flat, wide strip
 * to normal size. At 2.6 s it switches to its disappearing animation with a one-time squash. At
 * 3.2 s it records the current challenge as cleared, saves, starts a transition to the main menu
 * (or, for a boss, the end screen), and removes itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects.sub;
using SuperPuzzlePlatformerDeluxe.testgame.Menus.EndScreen;
using SuperPuzzlePlatformerDeluxe.testgame.Levels.ChallengeLevels;

namespace SuperPuzzlePlatformerDeluxe.testgame.Things.effects {
    class CLEAR : Thing {

        float timer = 1.5f;
        float amplitude = 4;
        float shake = 50;
        bool once = false;
        /// <summary>
        /// Chooses the destination after the banner: the end screen when true, otherwise the main
        /// menu.
        /// </summary>
        bool boss = false;
        SoundEffect sfx;

        public CLEAR(bool _boss = false) : base() {
            sprite = Main.content.Load<Texture2D>("Effects/WIN");
            camera = Global.CAMERAHUD;
            spriteWidth = 86;
            spriteHeight = 48;
            width = 86;
            height = 48;

            boss = _boss;

            AddAnimation("READY", 45, new int[] { 0, 1, 2, 1, 2, 3, 2, 3 });
            AddAnimation("DISSAPEAR", 30, new int[] { 3, 1, 0, 1, 0 });

            position.X = Main.gameWidth / 4;
            position.Y = Main.gameHeight / 4;
            origin.X = sprite.Width / 2;
            origin.Y = spriteHeight / 2 + 10;

            currentAnim = "READY";
            // Starts 100 times wider and 0.01 as tall; Heartbeat eases both back to 1.
            scaleXY.Y = 0.01f;
            scaleXY.X = 100;
            isAnimated = false;
            sfx = Main.content.Load<SoundEffect>("audio/win");
        }

        public override void Init() {
            base.Init();
            sfx.Play(Global.sfxVolume, 0, 0);
            Main.musicManager.stopMusic();
        }
        protected override void animationComplete() {
            base.animationComplete();
            isAnimated = false;
            // Stops animating and parks on frame index 7, the last of READY's eight frames.
            animIndex = 7;
        }

        public override void Heartbeat(GameTime gameTime) {
            base.Heartbeat(gameTime);
            if (Global.GAMESTATE != "PAUSED") {
                timer -= 1 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Width eases four times faster than height. At 60 fps the X factor is about 0.27
                // per step, taking 100 to about 73.6 in one step, while the Y factor of about
                // 0.067 takes 0.01 to about 0.076.
                scaleXY.Y = MathHelper.Lerp(scaleXY.Y, 1, 16 * 0.25f * (float)gameTime.ElapsedGameTime.TotalSeconds);
                scaleXY.X = MathHelper.Lerp(scaleXY.X, 1, 16 * 1 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                if (timer <= 1.2) {
                    if (Global.GAMESTATE != "OVER") {
                        Global.GAMESTATE = "OVER";
                    }
                    position.Y = MathHelper.Lerp(position.Y, Main.gameHeight / 4, 12 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                    visible = true;
                    isAnimated = true;
                }
                else {
                    visible = false;
                    isAnimated = false;
                }
                if (timer <= -1.7) {
                    // Page 1 picks the special-challenge tables, otherwise the regular ones. The
                    // cleared flag guards the message and the save, so each runs once per
                    // challenge.
                    if (MainMenuScreen.challengesMenu.page == 1) {
                        if (SpecialChallenges.challengesCleared[SpecialChallenges.currentChallenge] == false) {
                            SpecialChallenges.challengesCleared[SpecialChallenges.currentChallenge] = true;
                            MainMenuScreen.message.newMessage("congratulations", SpecialChallenges.challenges[SpecialChallenges.currentChallenge], "Special Complete".ToUpperInvariant());
                            Main.SaveGame();
                        }
                    }
                    else {
                        if (Challenges.challengesCleared[Challenges.currentChallenge] == false) {
                            Challenges.challengesCleared[Challenges.currentChallenge] = true;
                            MainMenuScreen.message.newMessage("congratulations", Challenges.challenges[Challenges.currentChallenge], "Challenge Complete".ToUpperInvariant());
                            Main.SaveGame();
                        }
                    }
                    if (!boss) {
                        Main.level.addThing(new Transition((Level)Global.loadLevel<MainMenuScreen>(), Transition.TransitionType.boxesFromTop));
                    } else {
                        Main.level.addThing(new Transition((Level)Global.loadLevel<EndScreen>(), Transition.TransitionType.boxesFromTop));
                    }
                    // Removing itself ends the sequence, while the transition added above carries
                    // on.
                    Main.level.removeThing(this);
                }
                if (timer <= -1.1f) {
                    if (once == false) {
                        // The once flag makes this a single call, so the scale is kicked for one
                        // update and the lerps above pull it back to 1 afterwards.
                        squashAndStretch(gameTime);
                        once = true;
                        isAnimated = true;
                    }
                    currentAnim = "DISSAPEAR";
                }
            }
        }

        public void squashAndStretch(GameTime gameTime) {
            if (Global.SHAKEAMPLITUDE > 0) {
                // Treats shake as an angle in degrees, starting at 50. It then advances 50 degrees
                // per 1/60 s, and the global shake drains at 18 per second before the scale is
                // computed.
                float sin = (float)Math.Sin((shake * (Math.PI / 180)));
                shake += 50 * (float)gameTime.ElapsedGameTime.TotalSeconds * 60;
                Global.SHAKEAMPLITUDE -= 18 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Scale is 1 minus 91.4 times the sine times the already-reduced amplitude. For
                // example, sin 50° ≈ 0.766 with an amplitude of 0.01 gives about 0.30.
                scaleXY.Y = 1 + (sin * Global.SHAKEAMPLITUDE) * -91.4f;
                scaleXY.X = 1 + (sin * Global.SHAKEAMPLITUDE) * -91.4f;
            }
        }
    }
}

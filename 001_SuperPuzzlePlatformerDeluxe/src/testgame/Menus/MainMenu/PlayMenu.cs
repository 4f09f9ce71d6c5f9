using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using zaltazo;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using Microsoft.Xna.Framework.Input;
using Nuclex.Input;
using Nuclex.Input.Devices;

#if XBOX360 || PS3
using System.Xml.Serialization;
#endif

namespace SuperPuzzlePlatformerDeluxe.testgame.Menus.MainMenu
{
    class PlayMenu : SuperPuzzlePlatformerDeluxe.zaltazo.Thing
    {
        float outOffset = 120;
        int moveSpeed = 6;
        int[] menuSelections = new int[] { 0, 1, 2};
        public string state = "OUT";
        int currentSelection = 0;
        Texture2D handSprite = Main.content.Load<Texture2D>("Menus/LevelSelect/Hand");
        Point destination;
        Vector2 startPos;
        float selectionOfffest = 0;
        SoundEffect blip;

        float wave = 90;
        
        public PlayMenu() : base(0,0,null,0,0)
        {
            sprite = Main.content.Load<Texture2D>("Menus/Main Menu/PlayMenu");
            blip = Main.content.Load<SoundEffect>("audio/menu_move");

            spriteWidth = 128;
            spriteHeight = 16;
            width = 128;
            height = 22;

            spriteOrigin.Y = spriteHeight/ 2;
            spriteOrigin.X = spriteWidth / 2;

            
            position.X = Main.gameWidth / 4;
            position.Y = (Main.gameHeight / 4 - sprite.Height/2 - 28) + outOffset;

            destination = new Point((int)x, (int)y);

            layer = 0.2f;

            camera = Global.CAMERAMENU;

            startPos = new Vector2((int)x, (int)y+(int)outOffset);

            position = startPos;
        }

        public override void Init()
        {
            base.Init();
        }

        private void makeSelections()
        {            
            if (zaltazo.SPPInput.CheckPressed(SPPKeys.Cancel, SPPInputProfiles.SinglePlayer) && Math.Abs(y - destination.Y) < 8)
            {
                blip.Play(Global.sfxVolume, -0.5f, 0);
                state = "OUT";
                MainMenuScreen.mainMenu.state = "IN";
            }

            if (zaltazo.SPPInput.CheckPressed(SPPKeys.Up, SPPInputProfiles.SinglePlayer))
            {
                currentSelection -= 1;
                blip.Play(Global.sfxVolume, -0.25f, 0);
            }
            else if (zaltazo.SPPInput.CheckPressed(SPPKeys.Down, SPPInputProfiles.SinglePlayer))
            {
                currentSelection += 1;
                blip.Play(Global.sfxVolume, -0.25f, 0);
            }

            if (currentSelection < 0)
            {
                currentSelection = menuSelections.Length - 1;
            }
            if (currentSelection > menuSelections.Length - 1)
            {
                currentSelection = 0;
            }

            if (state == "IN" && Math.Abs(y - destination.Y) < 12 && zaltazo.SPPInput.CheckPressed(SPPKeys.Confirm, SPPInputProfiles.SinglePlayer))
            {
                blip.Play(Global.sfxVolume, 0.25f, 0);
                if (currentSelection == 0)
                {
                    state = "OUT";
                    MainMenuScreen.title.state = "OUT";
                    MainMenuScreen.characterSelect.state = "IN";
                    MainMenuScreen.characterSelect.isMultiplayer = false;
                }
                if (currentSelection == 1)
                {
                    state = "OUT";
                    MainMenuScreen.title.state = "OUT";
                    MainMenuScreen.characterSelect.state = "IN";
                    MainMenuScreen.characterSelect.isMultiplayer = true;
                    if (!GamePad.GetState(PlayerIndex.One).IsConnected)
                    {
                        MainMenuScreen.message.newMessage("gamepad recommended", "for your own safty:","use gamepads for multiplayer");
                    }
                }
                if (currentSelection == 2)
                {
                    state = "OUT";
                    MainMenuScreen.title.state = "OUT";
                    MainMenuScreen.challengesMenu.state = "IN";
                }
            }            
        }

        public override void Heartbeat(GameTime gameTime)
        {
            base.Heartbeat(gameTime);
            if (state == "IN")
            {                                                
                visible = true;
                position.X = MathHelper.Lerp(position.X, destination.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, destination.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                selectionOfffest = MathHelper.Lerp(selectionOfffest, 0, 6 * (float)gameTime.ElapsedGameTime.TotalSeconds);
                spriteAlpha = MathHelper.Lerp(spriteAlpha, 1, 3 * (float)gameTime.ElapsedGameTime.TotalSeconds);

                makeSelections();
            }
            else if (state == "OUT")
            {
                position.X = MathHelper.Lerp(position.X, (int)startPos.X, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                position.Y = MathHelper.Lerp(position.Y, (int)startPos.Y, moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds);
                spriteAlpha = MathHelper.Lerp(spriteAlpha, 0, 3 * (float)gameTime.ElapsedGameTime.TotalSeconds);

                if (Math.Abs(position.Y - startPos.Y) < 0.1f)
                {
                    visible = false;
                }
            }

            wave += 8f * (float)gameTime.ElapsedGameTime.TotalSeconds * 60f;            
        }

        Color color = Color.White;
        public override void FixedUpdate(GameTime gameTime)
        {
            base.FixedUpdate(gameTime);

            int c = AC.ChooseInt(3,1,2);
            if (c == 1)
                color = Color.HotPink;
            if (c == 2)
                color = Color.LightBlue;
            if (c == 3)
                color = Color.GreenYellow;
        }

        public override void Draw()
        {
            for (int i = 0; i <= 2; i++)
            {
                float wobblyOffsetX = 0;

                Color color = Color.White;
                if (i == currentSelection)
                {
                    wobblyOffsetX = (float)Math.Sin((wave + (i + 1) * 90) * 0.017453292519943295) + 3;
                    color = this.color;
                }

                int horizontalCount = sprite.Width / spriteWidth;
                int row = i / horizontalCount;
                int column = i - row * horizontalCount;
                spriteBox = new Rectangle(column * spriteWidth, row * spriteHeight, spriteWidth, spriteHeight);
                
                zaltazo.SPPGraphics.Draw(sprite, new Vector2((int)position.X + selectionOfffest/2+wobblyOffsetX*3, (int)position.Y + height * i + (int)spriteOffset.Y), spriteBox, color, spriteRotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y),
                    new Vector2(scaleXY.X * (scale-0.1f), scaleXY.Y * (scale-0.1f)), spriteEffect, layer);                
            }

            if (Math.Abs(y - destination.Y) < 8)
            {
                DrawSprite(handSprite, (int)(position.X + selectionOfffest/2 + 20), (int)position.Y + (int)spriteOffset.Y + currentSelection * height + 2, 1, 0, 1.0f, 0.2f, 1f, 1, 1);
            }
        }
    }
}

using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SuperPuzzlePlatformerDeluxe.testgame.Things;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
	/// <summary>
	/// Base object for everything placed in a level. Position is the draw anchor; the visible and
	/// collision rectangles start at position minus spriteOrigin and span width by height.
	/// </summary>
	public class Thing
	{
		private string _type = "";
		public string type
		{
		
			get 
			{ 
				return _type;
			}

			set
			{
				// Do nothing if they're the same.
				if(_type == value)
					return;

				if (_type != "" && Main.level.Things.Contains(this))
				{
					Main.level.Things.Remove(this);
					_type = value;
					Main.level.Things.Add(this);
				}
				_type = value;

			}
		}

		public Texture2D sprite;
		public bool flipped;
		public int spriteWidth;
		public int spriteHeight;
		public int spriteIndex;
		public float spriteRotation;
		public SpriteEffects spriteEffect;
		public Rectangle spriteBox;

		public int width;
		public int height;
		public Rectangle collisionBox;
		public Vector2 position = new Vector2(0,0);
		public float layer;
		private string _drawGroup = "";
		public string drawGroup
		{ 
			get
			{
				return _drawGroup;
			}
		}
		
		private string _camera = "GAME";
		public string camera
		{ 
			get
			{
				return _camera;
			}
		
			set 
			{
				// Do nothing if they're the same.
				if(_camera == value)
					return;

				SetLayer(value);
				_camera = value;
			}
		}
		
		/// <summary>
		/// Sets the layer for the thing. The layer is set with a string. Valid options are <code>"GAME"</code> and <code>"HUD"</code>.
		/// </summary>
		protected virtual void SetLayer(string layer)
		{
			if(_parentLevel != null)
			{
				MonoTime.Layer previous = _parentLevel.GetLayer(_camera);
				if(previous != null)
				{
					previous.Remove(this);
				}

				MonoTime.Layer current = _parentLevel.GetLayer(layer);
				if(current != null)
				{
					current.Add(this);
				}
			}
		}
		
		/// <summary>
		/// Removes the instance from its Level.
		/// </summary>
		public virtual void Removed()
		{
			// "NULL" is passed so the thing leaves its current layer; it is then added only if the
			// level returns a layer for that name.
			SetLayer("NULL");
			_parentLevel = null;
		}
		
		/// <summary>
		/// Registers the instance with its Level.
		/// </summary>
		public virtual void Added(Level lev)
		{
			this._parentLevel = lev;
			// The camera value chosen before the thing was added takes effect only here, because
			// SetLayer needs the parent level.
			SetLayer(_camera); // adds the instance to the level.
		}

		private Level _parentLevel;

		public bool updated = false;
		public bool visible = true;
		public int r = 255;
		public int g = 255;
		public int b = 255;
		public float spriteAlpha = 1f;
		public Color spriteTint = Color.White;
		public Vector2 origin = new Vector2(0, 0);
		public Vector2 spriteOrigin = new Vector2(0, 0);
		public Vector2 spriteOffset = new Vector2(0, 0);
		public Vector2 scaleXY = new Vector2(1, 1);
		public float scale = 1f;
		public Vector2 SpriteBoxOffset = new Vector2(0, 0);
		/// <summary>
		/// Each thing takes the running count at creation as its ID; the constructor then
		/// increments the count, so IDs are handed out in creation order.
		/// </summary>
		public int ID = Global.thingCount;
		public bool solid = true;
		public bool isAnimated = false;
		protected string _currentAnim = "";   // name of the current sprite animation.
		public double animSpeed = 0f;   // animation speed.
		protected double frameDelay = 0f; // internal time measurement.
		protected int animIndex = 0;    // number of times the animation has gone.
		public string currentAnim
		{
			get
			{
				return _currentAnim;
			}
			set 
			{
				// Reset animation frame if animations are different.
				if(value != _currentAnim)
					animIndex = 0;
			
				_currentAnim = value;
				// Throws KeyNotFoundException if the name was never passed to AddAnimation.
				// Setting the same name again keeps the current frame but still reloads the speed.
				animSpeed = AnimationSpeeds[_currentAnim];
			}
		}
		protected Dictionary<string, List<int>> Animations = new Dictionary<string, List<int>>(); // stores the sprite animations in a Dictionary.
		protected Dictionary<string, int> AnimationSpeeds = new Dictionary<string, int>(); // stores the animation speeds.
		public string tag = "";
		public bool debug = false;
		/// <summary>
		/// Frames per second of the fixed step: seconds times this gives frames.
		/// </summary>
		public float fpsToFrame = 60f;

		private Texture2D debugSquare = Main.content.Load<Texture2D>("DebugSquare");

		public Thing(int x = 0, int y = 0, Texture2D _sprite = null, int _spriteWidth = 0, int _spriteHeight = 0)
		{
			position = new Vector2(x, y);
			sprite = _sprite;
			
			spriteWidth  = _spriteWidth;
			spriteHeight = _spriteHeight;

			width  = spriteWidth;
			height = spriteHeight;

			spriteBox = new Rectangle(0, 0, spriteWidth, spriteHeight);

			collisionBox.Width  = spriteWidth;
			collisionBox.Height = spriteHeight;

			Global.thingCount++;
		}

		public virtual void Init()
		{
		}

		//if it is in a "left-origin-based" origin mode, x point is left-most part of sprite, y is top
		public float x
		{
			get
			{
				return position.X;
			}
			set
			{
				position.X = value;
			}
		}

		//if it is in a "left-origin-based" origin mode, x point is left-most part of sprite, y is top
		public float y
		{
			get
			{
				return position.Y;
			}
			set
			{
				position.Y = value;
			}
		}

		/// <summary>
		/// Makes the new animation current and shows its first frame. An empty frame list throws at
		/// ElementAt(0), and reusing a name throws from Dictionary.Add.
		/// </summary>
		public void AddAnimation(string animName, int speed, params int[] _frames) // add sprite animation.
		{
			isAnimated = true;
			Animations.Add(animName, new List<int>());
			AnimationSpeeds.Add(animName, speed);
			foreach (int i in _frames)
			{
				Animations[animName].Add(i);
			}
			_currentAnim = animName;
			animSpeed = AnimationSpeeds[animName];
			spriteIndex = Animations[_currentAnim].ElementAt(0);
		}

		/// <summary>
		/// Leaves _currentAnim and isAnimated as they are, so AddAnimation or currentAnim must be
		/// set again before the next Animate call.
		/// </summary>
		public void ClearAnimations()
		{
			Animations.Clear ();
			AnimationSpeeds.Clear ();
		}

		public void Update(GameTime gameTime)
		{
			if (isAnimated) // is animated check.
			{
				Animate(gameTime); // animate if true.
			}
			Heartbeat(gameTime);
		}

		public virtual void FixedUpdate(GameTime gameTime) {
			
		}

		/// <summary>
		/// Returns the first Block overlapping this thing's box as if it stood at (_x, _y). The
		/// edge tests are strict, so boxes that only touch do not count.
		/// </summary>
		public Block checkBlocks(float _x, float _y)
		{
			Block col = null;
			foreach (Thing c in Main.level.Things["Block"])
			{
				if ((_x - spriteOrigin.X + width > c.position.X - c.spriteOrigin.X) && (_y - spriteOrigin.Y + height > c.position.Y - c.spriteOrigin.Y) && (_x - spriteOrigin.X < c.position.X - c.spriteOrigin.X + c.width) && (_y - spriteOrigin.Y < c.position.Y - c.spriteOrigin.Y + c.height) && (c is Block) == true && c != this) // only if the object is an instance of Block and is not itself!
				{
					col = c as Block;
					return col;
				}
			}
			return col; // return null if collision check failed.
		}

		/// <summary>
		/// Unlike the other checks this does not stop at the first hit, so it returns the last
		/// overlapping player in list order.
		/// </summary>
		public Player checkCollisionPlayer(float _x, float _y)
		{
			Player col = null;
			foreach (Player c in Main.level.Things["Player"])
			{
				if (c != null)
				{
					if ((_x - spriteOrigin.X + width > c.position.X - c.spriteOrigin.X) && (_y - spriteOrigin.Y + height > c.position.Y - c.spriteOrigin.Y) && (_x - spriteOrigin.X < c.position.X - c.spriteOrigin.X + c.width) && (_y - spriteOrigin.Y < c.position.Y - c.spriteOrigin.Y + c.height) && c != this) // only if the object is an instance of Player and is not itself!
					{
						col = c;
					}
				}
			}
			return col; // return null if collision check failed.
		}

		public Thing checkCollision(string type, float _x, float _y)
		{
			Thing col = null;
			foreach (Thing c in Main.level.Things[type])
			{
				if ((_x - spriteOrigin.X + width > c.position.X - c.spriteOrigin.X) && (_y - spriteOrigin.Y + height > c.position.Y - c.spriteOrigin.Y) && (_x - spriteOrigin.X < c.position.X - c.spriteOrigin.X + c.width) && (_y - spriteOrigin.Y < c.position.Y - c.spriteOrigin.Y + c.height) && c != this) // only if the object is not itself!
				{
					col = c;
					return col;
				}
			}
			return col; // return null if collision check failed.
		}
		/// <summary>
		/// Point test against each box, returning the first hit. A point lying exactly on an edge
		/// does not count.
		/// </summary>
		public Thing checkPoint(string type, float _x, float _y)
		{
			Thing col = null;
			foreach (Thing c in Main.level.Things[type])
			{
				if ((_x > c.position.X - c.spriteOrigin.X) && (_y > c.position.Y - c.spriteOrigin.Y) && (_x < c.position.X - c.spriteOrigin.X + c.width) && (_y < c.position.Y - c.spriteOrigin.Y + c.height) && c != this) // only if the object is not itself!
				{
					col = c;
					return col;
				}
			}
			return col; // return null if collision check failed.
		}

		/// <summary>
		/// Normalizing makes _amount the distance moved per call.
		/// </summary>
		public void moveTowards(int _xTarget, int _yTarget, float _amount)
		{
		    Vector2 difference = new Vector2();
		    difference.X = _xTarget - position.X;
		    difference.Y = _yTarget - position.Y;
		    if(difference.X != 0 || difference.Y != 0)
		    {
		        difference.Normalize();
		    }
		    position.X += difference.X * _amount;
		    position.Y += difference.Y * _amount;
		}

		public virtual void Heartbeat(GameTime gameTime)
		{
			
		}

		/// <summary>
		/// A frame advances once frameDelay passes 120. The delay grows by animSpeed/30 per
		/// millisecond, so a speed of 120 gives 4 per ms and a frame about every 31 ms. After the
		/// last frame the index wraps to 0 and animationComplete runs. That call returns before
		/// spriteIndex is updated, so the old frame shows for one more update.
		/// </summary>
		public virtual void Animate(GameTime gameTime)
		{
			if (_currentAnim != "") // only if the current animation is something.
			{
				if (frameDelay > 120) // 120 is hard-set and cannot be changed by the user.
				{
					frameDelay = 0;
					animIndex += 1; // increment the index.
					// Check animation ends
					if (animIndex > Animations[_currentAnim].Count() - 1)
					{
						animIndex = 0;
						animationComplete();
						return;
					}
				}
				if (animIndex < Animations[_currentAnim].Count && animIndex >= 0)
				{
					spriteIndex = Animations[_currentAnim].ElementAt(animIndex);
				}
				frameDelay += ((animSpeed / 30) * (gameTime.ElapsedGameTime.TotalMilliseconds));
			}
		}

		protected virtual void animationComplete()
		{
			
		}

		protected virtual void DrawSprite(Texture2D _sprite, int _x, int _y, float _alpha = 1f, float _rotation = 0f, float _scale = 1f, float _layer = 0f, float _r = 1f, float _g = 1f, float _b = 1f)
		{
			SPPGraphics.Draw(_sprite, new Vector2(_x + (int)spriteOffset.X, _y + (int)spriteOffset.Y), new Rectangle((int)SpriteBoxOffset.X, (int)SpriteBoxOffset.Y, _sprite.Width, _sprite.Height),
			                 new Color(_r,_g,_b)*_alpha, _rotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y), new Vector2(scaleXY.X*_scale, scaleXY.Y*_scale), spriteEffect, _layer);
		}

		// Using scaleX and scaleY separately instead of _scale
		protected virtual void DrawSprite(int _x, int _y, Texture2D _sprite, float _alpha = 1f, float _rotation = 0f, float _scaleX = 0f, float _scaleY= 0f, float _layer = 0f, float _r = 1f, float _g = 1f, float _b = 1f)
		{
			SPPGraphics.Draw(_sprite, new Vector2(_x + (int)spriteOffset.X, _y + (int)spriteOffset.Y), new Rectangle((int)SpriteBoxOffset.X, 
			                (int)SpriteBoxOffset.Y, _sprite.Width, _sprite.Height), new Color(_r,_g,_b)*_alpha, _rotation, new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y),
			                new Vector2(scaleXY.X*_scaleX, scaleXY.Y*_scaleY), spriteEffect, _layer);
		}

		public virtual void Draw()
		{
			if (sprite != null && visible == true)
			{
				spriteBox = new Rectangle((int)SpriteBoxOffset.X, (int)SpriteBoxOffset.Y, spriteWidth, spriteHeight);
				if (spriteBox.Width != 0 && spriteBox.Height != 0) // spriteBox of 0 means the entire sheet is the sprite.
				{
					// Frames are numbered row by row across the sheet. Example: a 64-wide sheet
					// with 16-wide frames has 4 columns, so index 6 is row 1, column 2, at
					// (32,16).
					int columns = sprite.Width / spriteWidth;

					int rows = spriteIndex / columns;
					int column = spriteIndex - (rows*columns);

					spriteBox = new Rectangle(column * spriteWidth, rows * spriteHeight, spriteWidth, spriteHeight);
					
					SPPGraphics.Draw(sprite, new Vector2((int)position.X + (int)spriteOffset.X, (int)position.Y + (int)spriteOffset.Y),
					                 spriteBox,
					                 new Color(r,g,b)*spriteAlpha, spriteRotation,
					                 new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y),
					                 new Vector2(scaleXY.X*scale, scaleXY.Y*scale), spriteEffect, layer);
				}
				else
					SPPGraphics.Draw(sprite, new Vector2((int)position.X + (int)spriteOffset.X, (int)position.Y + (int)spriteOffset.Y),
					                 new Rectangle((int)SpriteBoxOffset.X, (int)SpriteBoxOffset.Y, sprite.Width, sprite.Height),
					                 new Color(r,g,b)*spriteAlpha, spriteRotation,
					                 new Vector2(origin.X + spriteOrigin.X, origin.Y + spriteOrigin.Y),
					                 new Vector2(scaleXY.X*scale, scaleXY.Y*scale), spriteEffect, layer);
			}

			if(debug) {
				// Outline of the collision box: a one-pixel texture scaled to width by height,
				// drawn just behind the sprite.
				SPPGraphics.Draw(debugSquare, new Vector2((int)position.X - spriteOrigin.X, (int)position.Y - spriteOrigin.Y),
				                 new Rectangle(0,0,1,1),
				                 Color.White*0.5f, 0,
				                 new Vector2(0,0),
				                 new Vector2(width, height), SpriteEffects.None, layer-0.0001f);
			}
		}

		/// <summary>
		/// Counts toward both block totals only when type is "Block".
		/// </summary>
		public virtual void Kill()
		{
			Main.level.removeThing(this);
			if(type == "Block") { Global.totalBlocksDestroyed++; Global.blocksThisRun ++; }
		}


	}
}

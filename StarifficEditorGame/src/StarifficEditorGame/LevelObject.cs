using System;
using com.ms.vjsharp.cor;
using System.IO;
using com.ms.vjsharp.lang;


namespace StarifficEditorGame
{
	/// <summary>
	/// Every object in the playing area is a LevelObject.  It contains information
	/// about how the star is compared to the object—that is, under which conditions
	/// is it colliding with the star, what is the position and shape of the collision. 
	/// </summary>
	public abstract class LevelObject
	{
		/// Reference to the level the object is in.
		public StarifficEditorGame.Level level;
		
		/// A bounding box of this object.
		public StarifficEditorGame.BoundingBox bounding_box;
		
		/// The draw index of this level object (for render priorities).
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int draw_index;
		
		/// The collision mode of this object.
		public const int MODE_NORMAL = 0, MODE_NO_COLLISIONS = 1, MODE_BUMPER = 2, MODE_DEATH = 3;
		
		/// <summary>
		/// Stamp written by Level.regionFetch to skip objects already seen in the same fetch. It is
		/// reset to 0 when the counter wraps.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int region_fetch_cache;
		
		/// <summary>
		/// Level.update calls this once per step, in array order, with the fixed-point step length.
		/// </summary>
		public abstract void update(int time_secs);
		
		/// <summary>
		/// top_x and top_y are the view origin in level coordinates, as passed by Level.render.
		/// </summary>
		public abstract void render(javax.microedition.lcdui.Graphics g, int top_x, int top_y, int scale_x, int scale_y);
		
		/// <summary>
		/// Reads this object's data from the level stream.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public abstract void load(java.io.DataInputStream @in);

		public LevelObject()
		{
		}

		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}

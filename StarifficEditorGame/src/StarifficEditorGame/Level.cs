using System;
using com.ms.vjsharp.cor;
using System.Drawing;
using com.ms.vjsharp.lang;

namespace StarifficEditorGame
{
	/// <summary>
	/// All of the mechanics of a playing area.
	/// </summary>
	public partial class Level
	{
		/// Directions this level's goal can point towards (for arrow-of-gravity change)
		public const int DIR_RIGHT = 0, DIR_DOWN = 1, DIR_LEFT = 2, DIR_UP = 3;

		// Size of the display area.
		public int screen_width, screen_height, screen_aspect;
		
		// The bounding area of the level.
		public BoundingBox level_bbox;

		// The list of all behaviors in the level.
		public LevelObject[] objects;

		/// The star for this level.
		public Star star;

		/// The goal for this level.
		public Goal goal;

		/// Particle system for this level.
		public ParticleSystem particles;

		// The number for the object cache in regionFetch(); necessary so objects don't
		// appear in the result twice.
		private int m_fetch_cache_number;

		/// The time in which a player can achieve a bronze trophy.
		public int time_bronze;

		/// The time in which a player can achieve a silver trophy.
		public int time_silver;

		/// The time in which a player can achieve a gold trophy.
		public int time_gold;

		/// The top score for this level if it is available, or a negative value if not.
		public int current_top_score;

		/// Time played in this level.
		public int play_time;
		
		/// The number of non-special collectibles left in this level.
		public int collectibles_left;
		
		/// Creates a level with the specified data.
		public Level(sbyte[] data)
		{
			// A negative value means no top score; render then falls back to a target beyond
			// bronze.
			current_top_score = FP.toFP(-1);
			this.gravity_dir = DIR_DOWN;
			// Uses gravity's value at this point. A later change to gravity reaches gravity_vec
			// only through setGravity.
			this.gravity_vec = Vec2.create(0, this.gravity);
			this.m_screen_box = new BoundingBox();
			this.m_screen_objs = new java.util.Vector();
			try
			{
				java.io.InputStream inp = new java.io.ByteArrayInputStream(data);
				this.loadLevel(new java.io.DataInputStream(inp));
				inp.close();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable e2 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				e2.printStackTrace();
				// Any load failure is printed and rethrown as an Error, so no half-loaded Level is
				// returned.
				throw new java.lang.Error("Error loading the level: " + e2);
			}
		}
		
		/// Creates a level with the specified resource name.
		public Level(System.String res_name, int top_score)
		{
			current_top_score = FP.toFP(-1);
			this.gravity_dir = DIR_DOWN;
			this.gravity_vec = Vec2.create(0, this.gravity);
			this.m_screen_box = new BoundingBox();
			this.m_screen_objs = new java.util.Vector();
			try
			{
				java.io.InputStream inp = StarifficEditorGame.Res.getResourceAsStream(res_name);
				this.loadLevel(new java.io.DataInputStream(inp));
				inp.close();
				// The top score is applied only after a successful load.
				current_top_score = top_score;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable e2 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				e2.printStackTrace();
				throw new java.lang.Error("Error loading the level: " + e2);
			}
		}
		
		/// The gravity at the level.
		public int gravity;
		public int gravity_dir;
		public int[] gravity_vec;
		/// <summary>
		/// gravity_vec is rewritten in place, so holders of the array see the change. An unknown
		/// dir is stored but leaves the vector unchanged.
		/// </summary>
		public virtual void setGravity(int dir)
		{
			this.gravity_dir = dir;
			switch (dir)
			{
				case StarifficEditorGame.Level.DIR_RIGHT:
					this.gravity_vec[0] = this.gravity;
					this.gravity_vec[1] = 0;
					break;
				
				case StarifficEditorGame.Level.DIR_LEFT:
					this.gravity_vec[0] = -this.gravity;
					this.gravity_vec[1] = 0;
					break;
				
				case StarifficEditorGame.Level.DIR_UP:
					this.gravity_vec[0] = 0;
					this.gravity_vec[1] = -this.gravity;
					break;
				
				case StarifficEditorGame.Level.DIR_DOWN:
					this.gravity_vec[0] = 0;
					this.gravity_vec[1] = this.gravity;
					break;
			}
		}
		
		/// Level is divided into a uniform grid for fast bounding box searches.
		/// This determines the top-left corner of the grid.
		private int m_grid_x, m_grid_y;

		/// Size of the slot in the grid.
		private int m_grid_slot_size;

		/// The width of the grid in number of slots.
		private int m_grid_w;

		/// The height of the grid in number of slots.
		private int m_grid_h;

		/// The grid itself; each element contains list of all objects within the
		/// border of the corresponding slot.
		private StarifficEditorGame.LevelObject[][][] m_grid;

		/// The grid area found by the last bounding box search.
		private int m_search_x1, m_search_x2, m_search_y1, m_search_y2;

		/// Calculates the grid area for the particular bounding box and stores the
		/// results into the member variables.
		/// Returns false, if the bounding box does not intersect grid at all.
		private bool getBoundingBoxRegion(StarifficEditorGame.BoundingBox box)
		{
			// Start slots round down and end slots round up, so partly covered slots are included.
			// Example: slot size 64, grid at 0, box x 70..130 gives slots 1 to 3.
			this.m_search_x1 = FP.toInt(FP.div(box.x1 - this.m_grid_x, this.m_grid_slot_size));
			this.m_search_y1 = FP.toInt(FP.div(box.y1 - this.m_grid_y, this.m_grid_slot_size));
			this.m_search_x2 = FP.toCeilInt(FP.div(box.x2 - this.m_grid_x, this.m_grid_slot_size));
			this.m_search_y2 = FP.toCeilInt(FP.div(box.y2 - this.m_grid_y, this.m_grid_slot_size));
			// Rejects a box lying wholly outside the grid before any clamping.
			if (this.m_search_x1 >= this.m_grid_w || this.m_search_y1 >= this.m_grid_h || this.m_search_x2 < 0 || this.m_search_y2 < 0)
			{
				return false;
			}
			else
			{
				// Clamping keeps every index used in regionFetch inside m_grid.
				if (this.m_search_x1 < 0)
				{
					this.m_search_x1 = 0;
				}
				if (this.m_search_y1 < 0)
				{
					this.m_search_y1 = 0;
				}
				if (this.m_search_x2 >= this.m_grid_w)
				{
					this.m_search_x2 = this.m_grid_w - 1;
				}
				if (this.m_search_y2 >= this.m_grid_h)
				{
					this.m_search_y2 = this.m_grid_h - 1;
				}
				return !(this.m_search_x1 > this.m_search_x2 || this.m_search_y1 > this.m_search_y2);
			}
		}
		
		/// Preformes a region fetch for given bounding box, filling the dest_list with all objects that
		/// belong to this region.
		public virtual void regionFetch(StarifficEditorGame.BoundingBox bbox, java.util.Vector dest_list)
		{
			// Emptied first, so dest_list holds only this fetch's results, even when the box
			// misses the grid.
			dest_list.removeAllElements();
			if (!this.getBoundingBoxRegion(bbox))
			{
				return ;
			}
			// Each fetch stamps the objects it visits with a new number, so an object spanning
			// several slots is added only once.
			int cur_cache_number = ++this.m_fetch_cache_number;
			// When the counter overflows to a negative value, it restarts at 1 and all stamps are
			// cleared, so an old stamp cannot match.
			if (cur_cache_number < 0)
			{
				cur_cache_number = this.m_fetch_cache_number = 1;
				for (int i = 0; i < this.objects.Length; ++i)
				{
					this.objects[i].region_fetch_cache = 0;
				}
			}
			for (int y = this.m_search_y1; y <= this.m_search_y2; ++y)
			{
				StarifficEditorGame.LevelObject[][] row = this.m_grid[y];
				for (int x = this.m_search_x1; x <= this.m_search_x2; ++x)
				{
					foreach (StarifficEditorGame.LevelObject o in row[x])
					{
						if (o.region_fetch_cache == cur_cache_number)
						{
							continue;
						}
						o.region_fetch_cache = cur_cache_number;
						// Slots are coarse, so this exact test drops objects that only share a
						// slot with the box.
						if (bbox.intersects(o.bounding_box))
						{
							dest_list.addElement(o);
						}
					}
				}
			}
		}
		
		/// Updates the level for given amount of time.
		public virtual void update(int fp_secs)
		{
			// One step per call, so dt equals fp_secs. Raising iters splits the step into smaller
			// ones.
			int iters = 1;
			int dt = fp_secs / iters;
			if (!this.star.is_at_home)
			{
				// The clock runs only while the star is away from home.
				this.play_time += fp_secs;
			}
			while (iters-- > 0)
			{
				for (int i = 0; i < this.objects.Length; ++i)
				{
					this.objects[i].update(dt);
				}
			}
			
			// Particles get the whole step and the current gravity vector.
			this.particles.update(fp_secs, this.gravity_vec);
			
			// Kill the star if it's outside the playing area of the level.
			if (!this.star.is_at_home && !this.star.is_dead && !this.level_bbox.contains(this.star.getX(), this.star.getY()))
			{
				this.star.kill();
			}
		}
		
		// These are members for render() to prevent reallocation.
		private BoundingBox m_screen_box;
		private java.util.Vector m_screen_objs;
		
		/// Renders the level on given graphics context along with all the objects.
		public virtual void render(javax.microedition.lcdui.Graphics g, int top_x, int top_y, int scale_x, int scale_y, int vis_w, int vis_h, int scr_w, int scr_h)
		{
			this.m_screen_box.x1 = top_x;
			this.m_screen_box.y1 = top_y;
			this.m_screen_box.x2 = top_x + vis_w;
			this.m_screen_box.y2 = top_y + vis_h;
			// m_screen_objs is reused across frames; regionFetch empties it first.
			this.regionFetch(this.m_screen_box, this.m_screen_objs);
			// Added after the fetch, so the star is drawn every frame and sorted with the rest.
			this.m_screen_objs.addElement(this.star);
			Level.sort(this.m_screen_objs);
			int objs_count = this.m_screen_objs.size();
			for (int i = 0; i < objs_count; ++i)
			{
				StarifficEditorGame.LevelObject o = (StarifficEditorGame.LevelObject)this.m_screen_objs.elementAt(i);
				o.render(g, top_x, top_y, scale_x, scale_y);
			}

			// Render particles:
			this.particles.render(g, top_x, top_y, scale_x, scale_y);
			
			// Draw current play time:
			javax.microedition.lcdui.Font font = javax.microedition.lcdui.Font.getFont(javax.microedition.lcdui.Font.FACE_PROPORTIONAL, javax.microedition.lcdui.Font.STYLE_BOLD | javax.microedition.lcdui.Font.STYLE_ITALIC, javax.microedition.lcdui.Font.SIZE_MEDIUM);
			g.setFont(font);
			System.String str = StarifficEditorGame.MiscUtils.timeToString(this.play_time);
			g.setColor(unchecked((int)0xFF111111));
			// The backing box is 2 px larger than the text in each direction.
			g.fillRect(2, 2, 2 + font.stringWidth(str), 2 + font.getHeight());
			g.setColor(unchecked((int)0xFFFFFFFF));
			g.drawString(str, 2 , 2, javax.microedition.lcdui.Graphics.TOP|javax.microedition.lcdui.Graphics.LEFT);
			
			// Shows the next trophy not yet beaten, or the best time once gold is reached.
			// Example: gold 30s, silver 45s, bronze 60s and a best of 40s shows "Gold: 30s".
			int target_time = this.current_top_score;
			if (target_time < 0)
			{
				// With no score, bronze plus 99 seconds is always above bronze, so the bronze
				// target is shown.
				target_time = this.time_bronze + FP.toFP(99);
			}
			if (target_time <= this.time_gold)
			{
				str = "Best: " + StarifficEditorGame.MiscUtils.timeToString(target_time);
			}
			else
			{
				if (target_time <= this.time_silver)
				{
					str = "Gold: " + StarifficEditorGame.MiscUtils.timeToString(this.time_gold);
				}
				else
				{
					if (target_time <= this.time_bronze)
					{
						str = "Silver: " + StarifficEditorGame.MiscUtils.timeToString(this.time_silver);
					}
					else
					{
						str = "Bronze: " + StarifficEditorGame.MiscUtils.timeToString(this.time_bronze);
					}
				}
			}
			if (str != null)
			{
				int str_w = font.stringWidth(str);
				g.setColor(unchecked((int)0xFF111111));
				// Right-aligned: the box starts str_w + 2 px from the right edge.
				g.fillRect(scr_w - str_w - 2, 2, 2 + str_w, 2 + font.getHeight());
				g.setColor(unchecked((int)0xFFFFFFFF));
				g.drawString(str, scr_w - str_w - 2 , 2, javax.microedition.lcdui.Graphics.TOP|javax.microedition.lcdui.Graphics.LEFT);
			}

			// Collectibles left:
			if (this.collectibles_left > 0)
			{
				str = "Stars: " + this.collectibles_left;
				// The stars line sits one font height below the timer.
				int str_h = font.getHeight();
				g.setColor(unchecked((int)0xFF111111));
				g.fillRect(2, str_h + 2, 2 + font.stringWidth(str), 2 + font.getHeight());
				g.setColor(unchecked((int)0xFFFFFFFF));
				g.drawString(str, 2 , str_h + 2, javax.microedition.lcdui.Graphics.TOP|javax.microedition.lcdui.Graphics.LEFT);
			}
		}
		
		/// Sorts the object list to be displayed by object render priorities.
		private static void sort(java.util.Vector objs)
		{
			// Comb sort by draw_index. It is not stable, so objects with equal draw_index may swap
			// order between frames.
			int size = objs.size();
			int interval = size;
			bool is_sorted;
			do 
			{
				// Set when a pass swaps anything; the loop repeats until a gap-1 pass makes no
				// swap.
				is_sorted = false;
				// Gap shrinks by 10/13. Example: 20 objects give gaps 15, 11, 8, 6, 4, 3, 2, 1.
				interval = interval * 10 / 13;
				if (interval == 9 || interval == 10)
				{
					// Gaps 9 and 10 become 11, the usual comb sort tweak.
					interval = 11;
				}
				else 
				{
					if (interval < 1)
					{
						interval = 1;
					}
				}
				for (int i = 0; i < size - interval; ++i)
				{
					StarifficEditorGame.LevelObject a = (StarifficEditorGame.LevelObject)objs.elementAt(i);
					StarifficEditorGame.LevelObject b = (StarifficEditorGame.LevelObject)objs.elementAt(i + interval);
					if (a.draw_index > b.draw_index)
					{
						is_sorted = true;
						objs.setElementAt(a, i + interval);
						objs.setElementAt(b, i);
					}
				}
			}
			while (is_sorted || interval > 1);
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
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

using System;
using System.Collections.Generic;

namespace StarifficEditorGame
{
	public partial class Level
	{
		/// The object type bytes of the level file.
		public const int TYPE_START = 0, TYPE_END = 1, TYPE_RECTANGLE = 2, TYPE_SPHERE = 3, TYPE_MESH = 4, TYPE_ITEM = 5;

		/// The gravity of every level, in units per second squared.
		private static readonly int GRAVITY = FP.toFP(200);

		/// How far the playing area reaches beyond the objects; the star dies outside it.
		private static readonly int LEVEL_MARGIN = FP.toFP(100);

		private static readonly int GRID_SLOT_SIZE = FP.toFP(64);

		private const int MAX_PARTICLES = 128;

		/// Reads the level file: the trophy times, then for each object its type byte, its
		/// bounding box and its own record.
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		private void loadLevel(java.io.DataInputStream @in)
		{
			this.time_bronze = @in.readInt();
			this.time_silver = @in.readInt();
			this.time_gold = @in.readInt();

			this.particles = new ParticleSystem(MAX_PARTICLES);
			this.gravity = GRAVITY;
			this.setGravity(DIR_DOWN);

			int num_objects = @in.readShort();
			this.objects = new LevelObject[num_objects];
			for (int i = 0; i < num_objects; ++i)
			{
				int type = @in.readByte();
				LevelObject o;
				switch (type)
				{
					case TYPE_START: o = this.star = new Star(); break;
					case TYPE_END: o = this.goal = new Goal(); break;
					case TYPE_RECTANGLE: o = new WallRectangle(); break;
					case TYPE_SPHERE: o = new WallSphere(); break;
					case TYPE_MESH: o = new MeshObject(); break;
					case TYPE_ITEM: o = new ItemObject(); break;
					default: throw new java.lang.Error("Unknown object type: " + type);
				}
				int x = @in.readInt();
				int y = @in.readInt();
				int w = @in.readInt();
				int h = @in.readInt();
				o.bounding_box = new BoundingBox(x, y, w, h);
				o.level = this;
				o.draw_index = i;
				o.load(@in);
				if (o is ItemObject && ((ItemObject)o).getType() == ItemObject.ITEM_COLLECTIBLE)
					this.collectibles_left++;
				this.objects[i] = o;
			}
			// The star is drawn last, over everything else.
			this.star.draw_index = num_objects;

			this.level_bbox = new BoundingBox();
			for (int i = 0; i < num_objects; ++i)
			{
				BoundingBox b = this.objects[i].bounding_box;
				if (i == 0 || b.x1 < this.level_bbox.x1) this.level_bbox.x1 = b.x1;
				if (i == 0 || b.y1 < this.level_bbox.y1) this.level_bbox.y1 = b.y1;
				if (i == 0 || b.x2 > this.level_bbox.x2) this.level_bbox.x2 = b.x2;
				if (i == 0 || b.y2 > this.level_bbox.y2) this.level_bbox.y2 = b.y2;
			}
			this.level_bbox.x1 -= LEVEL_MARGIN;
			this.level_bbox.y1 -= LEVEL_MARGIN;
			this.level_bbox.x2 += LEVEL_MARGIN;
			this.level_bbox.y2 += LEVEL_MARGIN;

			this.buildGrid();
		}

		/// Puts every object but the star into the grid slots that its bounding box touches.
		private void buildGrid()
		{
			this.m_grid_x = this.level_bbox.x1;
			this.m_grid_y = this.level_bbox.y1;
			this.m_grid_slot_size = GRID_SLOT_SIZE;
			this.m_grid_w = Math.Max(1, FP.toCeilInt(FP.div(this.level_bbox.x2 - this.level_bbox.x1, GRID_SLOT_SIZE)));
			this.m_grid_h = Math.Max(1, FP.toCeilInt(FP.div(this.level_bbox.y2 - this.level_bbox.y1, GRID_SLOT_SIZE)));

			List<LevelObject>[][] slots = new List<LevelObject>[this.m_grid_h][];
			for (int y = 0; y < this.m_grid_h; ++y)
			{
				slots[y] = new List<LevelObject>[this.m_grid_w];
				for (int x = 0; x < this.m_grid_w; ++x)
					slots[y][x] = new List<LevelObject>();
			}
			foreach (LevelObject o in this.objects)
			{
				if (o == this.star || !this.getBoundingBoxRegion(o.bounding_box))
					continue;
				for (int y = this.m_search_y1; y <= this.m_search_y2; ++y)
					for (int x = this.m_search_x1; x <= this.m_search_x2; ++x)
						slots[y][x].Add(o);
			}

			this.m_grid = new LevelObject[this.m_grid_h][][];
			for (int y = 0; y < this.m_grid_h; ++y)
			{
				this.m_grid[y] = new LevelObject[this.m_grid_w][];
				for (int x = 0; x < this.m_grid_w; ++x)
					this.m_grid[y][x] = slots[y][x].ToArray();
			}
		}
	}
}

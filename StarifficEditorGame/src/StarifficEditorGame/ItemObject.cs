/*
 * Level pickups read from a level stream, either a gravity-direction switch or a collectible.
 * update advances a shared phase that also serves as the collectible mesh's rotation angle, and
 * render dispatches on type. resolveCollision checks a star verlet's distance and either turns the
 * level's gravity to this item's direction or marks the collectible taken and lowers the level's
 * remaining count, playing a sound each time.
 */
using System;
using javax.microedition.lcdui;

namespace StarifficEditorGame
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;StarifficEditorGame/Collidable;")]
    public partial class ItemObject : LevelObject, Collidable
    {
        public const int ITEM_GRAVITY_DIR = 0;
        public const int ITEM_COLLECTIBLE = 1;

        static readonly int RADIUS = FP.toFP(5);
        static readonly int HIT_RADIUS = FP.toFP(10);
        /// <summary>
        /// 5 squared, so the real pickup circle has radius 5 inside the 10-unit square check.
        /// </summary>
        static readonly int HIT_RADIUS2 = FP.mul(FP.toFP(5), FP.toFP(5));  // can't graze the corners, no cheat
        static readonly int ARROW_LEN = FP.toFP(6);
        static readonly int ARROW_SIDE = FP.toFP(9) / 10;
        static readonly int ARROW_MOVE = 0;

        public int pos_x, pos_y;
        public int type;
        int m_gravity_dir;
        
        int m_gravity_bounce;
        
        static readonly int g_collectible_mesh_scale = FP.toFP(4);
        /// <summary>
        /// Shared by every instance: each render passes it into Mesh.render and keeps whatever
        /// comes back, so later items reuse the same buffer.
        /// </summary>
        static int[] g_collectible_mesh_cache = null;

        bool m_collected;
        Mesh m_collectible_mesh;
        int m_collectible_mesh_angle;

        public virtual int getType()
        {
            return type;
        }

        public override void update(int time_secs)
        {
            // The phase advances at three times the elapsed time and wraps below FP.PI2, so it
            // stays inside one turn when used as the mesh angle.
            m_gravity_bounce += time_secs * 3;
            while (m_gravity_bounce >= FP.PI2)
                m_gravity_bounce -= FP.PI2;

            m_collectible_mesh_angle = m_gravity_bounce;
        }

        public override void render(Graphics g, int top_x, int top_y, int scale_x, int scale_y)
        {
            switch (type)
            {
                case ITEM_GRAVITY_DIR:
                    renderGravity(g, top_x, top_y, scale_x, scale_y);
                    break;
                    
                case ITEM_COLLECTIBLE:
                    renderCollectible(g, top_x, top_y, scale_x, scale_y);
                    break;
            }
        }
        
        void renderCollectible(Graphics g, int top_x, int top_y, int scale_x, int scale_y)
        {
            if (m_collected)
                return;

            if (m_collectible_mesh!=null)
				g_collectible_mesh_cache = m_collectible_mesh.render(g, g_collectible_mesh_scale, m_collectible_mesh_angle, pos_x - top_x, pos_y - top_y, scale_x, scale_y, g_collectible_mesh_cache);
        }

        public override void load(java.io.DataInputStream @in)
        {
            pos_x = @in.readInt();
            pos_y = @in.readInt();
            // After the two int coordinates come the type and the gravity direction, one byte
            // each.
            type = @in.readByte();
            m_gravity_dir = @in.readByte();

            // Only collectibles look up the "star" mesh; if that lookup returns null the
            // collectible is simply not drawn.
            if (type==ITEM_COLLECTIBLE)
	            m_collectible_mesh = Res.meshes.find("star");
        }

        public virtual void resolveCollision(Verlet v)
        {
            // A gravity item whose direction is already active does nothing, so standing on it
            // doesn't replay the sound every frame.
            if (type == ITEM_GRAVITY_DIR && level.gravity_dir == m_gravity_dir)
                return;

            // m_collected ensures a collectible lowers collectibles_left only once.
            if (type == ITEM_COLLECTIBLE && m_collected)
                return;

            int diff_x = v.pos[0] - pos_x;
            int diff_y = v.pos[1] - pos_y;

            if (java.lang.Math.abs(diff_x) >= HIT_RADIUS || java.lang.Math.abs(diff_y) >= HIT_RADIUS)
                return;

            int dist2 = FP.mul(diff_x, diff_x) + FP.mul(diff_y, diff_y);

            if (dist2 >= HIT_RADIUS2)
                return;

            if (type == ITEM_GRAVITY_DIR)
            {
                level.setGravity(m_gravity_dir);
                Res.audio.playSound(Res.audio.sound_grav);
            }

            if (type == ITEM_COLLECTIBLE)
            {
                m_collected = true;
                // Goal stays closed until this count reaches zero.
                level.collectibles_left -= 1;

                Res.audio.playSound(Res.audio.sound_item);
            }
        }
    }
}

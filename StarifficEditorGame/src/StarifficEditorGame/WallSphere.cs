/*
 * Handles a circular wall that is loaded from a stream, drawn as a filled circle, and used to push
 * a Verlet point back onto its rim. It uses the same modes, bumper pulse and friction as the
 * rectangular wall.
 */
using System;

namespace StarifficEditorGame
{
    public class WallSphere : LevelObject, Collidable
    {
        public int mode;            // 0 = collision, 1 = no collision, 2 = bouncy, 3 = deadly
        public int bump_power;

        public int pos_x;
        public int pos_y;
        public int radius;
        public int radius2;         // radius squared
        public int color;

        int m_bumper;

        /// <summary>
        /// Scratch vector shared by every instance; it holds the tangent passed to applyFriction.
        /// </summary>
        static int[] g_temp_vec = Vec2.create();

        static readonly int g_friction_amount = 7000;   // out of 65536, like the star's
        static readonly int g_bumper_min = FP.toFP(1);
        static readonly int g_bumper_max = FP.toFP(6);
        static readonly int g_bumper_speed = FP.toFP(20);   // units per second

        public override void update(int time_secs)
        {
            if(mode == MODE_BUMPER)	// bouncy
            {
                m_bumper -= FP.mul(g_bumper_speed, time_secs);
                if(m_bumper < g_bumper_min)
                    m_bumper = g_bumper_min;
            }
        }

        public override void render(javax.microedition.lcdui.Graphics g, int top_x, int top_y, int scale_x, int scale_y)
        {
            // r and rr are the scaled diameters, and pos_x2, pos_y2 are the top-left of the
            // circle's bounding box, as fillArc expects.
            int r = FP.toInt(FP.mul(radius, scale_x) * 2);
            int rr = FP.toInt(FP.mul(radius, scale_y) * 2);
            int pos_x2 = FP.toInt(FP.mul(pos_x - radius - top_x, scale_x));
            int pos_y2 = FP.toInt(FP.mul(pos_y - radius - top_y, scale_y));

            g.setColor(color);
            g.fillArc(pos_x2, pos_y2, r, rr, 0, 360);

            if(mode == MODE_BUMPER)	// "bumper"
            {
                // The bumper ring is widened by the pulse on every side; its offset uses scale_x
                // for both axes.
                int offset = FP.toInt(FP.mul(m_bumper, scale_x));
                g.drawArc(pos_x2 - offset, pos_y2 - offset, r + offset*2, rr + offset*2, 0, 360);
            }
        }

        public override void load(java.io.DataInputStream di)
        {
            pos_x = di.readInt();
            pos_y = di.readInt();
            mode = di.readByte();
            bump_power = di.readInt();
            color = di.readInt();

            radius = di.readInt();
            // Squared once here, so collision tests compare squared distances.
            radius2 = FP.mul(radius, radius);
        }

        public virtual void resolveCollision(Verlet v)
        {
            if (this.mode == MODE_NO_COLLISIONS)
                return;

            int px = v.pos[0] - pos_x;
            int py = v.pos[1] - pos_y;

            // Points outside the bounding square are rejected before any squaring.
            if (Math.Abs(px) >= radius || Math.Abs(py) >= radius)
                return;

            int dist2 = FP.mul(px, px) + FP.mul(py, py);
            if (dist2 >= radius2)
                return;

            int dist = FP.sqrt(dist2);
            // A point exactly at the center has no direction to push along, and this avoids
            // dividing by a zero distance.
            if (dist <= 0)
                return;

            // Turns the offset into the outward normal. For example, offset (3,4) gives distance 5
            // and normal (0.6,0.8). The point is then placed on the rim, and friction acts along
            // the tangent (-py, px), here (-0.8,0.6).
            px = FP.div(px, dist);
            py = FP.div(py, dist);

            if (mode == MODE_BUMPER)
            {
                this.level.star.bump(v, px, py, bump_power);
                m_bumper = g_bumper_max;
            }

            if (mode == MODE_DEATH)
                this.level.star.kill();
            else
            {
                v.pos[0] = pos_x + FP.mul(px, radius);
                v.pos[1] = pos_y + FP.mul(py, radius);

                g_temp_vec[0] = -py;
                g_temp_vec[1] = px;

                v.applyFriction(g_temp_vec, g_friction_amount);
            }
        }
    }
}

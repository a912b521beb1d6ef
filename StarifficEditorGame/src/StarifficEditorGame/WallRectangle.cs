/*
 * Handles a rectangular wall, possibly rotated, that is loaded from a stream, drawn, and used to
 * push a Verlet point back out of itself. load reads the center, unit axes, half sizes and eight
 * corner values. render fills the box from those corners, and resolveCollision works in the box's
 * own axes. In bumper mode a hit sets m_bumper to its maximum and update shrinks it, so the
 * outline render draws outside the box pulses after each bounce.
 */
using System;

namespace StarifficEditorGame
{
    public class WallRectangle : LevelObject, Collidable 
    {
        public int mode;        // 0 = collision, 1 = no collision, 2 = bouncy, 3 = deadly
        public int bump_power;
        public int color;
        public int[] draw_vtx;     // contains 8 coordinates (2 for each corner)
        public bool is_rotated;
        public int[] center;    // xy
        public int[] axis_x;    // normalized xy axis
        public int[] axis_y;
        public int[] axis_size; // xy radius of box
        /// <summary>
        /// How far the bumper outline sits outside the box; raised by resolveCollision and lowered
        /// by update.
        /// </summary>
        int m_bumper;

        static readonly int g_friction_amount = 7000;   // out of 65536, like the star's
        static readonly int g_bumper_min = FP.toFP(1);
        static readonly int g_bumper_max = FP.toFP(6);
        static readonly int g_bumper_speed = FP.toFP(20);   // units per second

        /// <summary>
        /// Scratch vector shared by every instance, so collision calls must not overlap.
        /// </summary>
        static int[] g_temp_vec = Vec2.create();
        static int[] g_temp_vec2 = Vec2.create();

        public override void update(int time_secs)
        {
            // The decay is clamped at the minimum; at the commented 20 units per second, falling
            // from 6 to 1 takes a quarter second.
            if(mode == MODE_BUMPER)	// bouncy
            {
                m_bumper -= FP.mul(g_bumper_speed, time_secs);
                if(m_bumper < g_bumper_min)
                    m_bumper = g_bumper_min;
            }
        }

        public override void render(javax.microedition.lcdui.Graphics g, int top_x, int top_y, int scale_x, int scale_y)
        {
            // Corners (0,1) and (4,5) are opposite; both triangles share that diagonal, so
            // together they cover the box.
            int p1x = FP.toInt(FP.mul(draw_vtx[0] - top_x, scale_x));
            int p1y = FP.toInt(FP.mul(draw_vtx[1] - top_y, scale_y));

            int p2x = FP.toInt(FP.mul(draw_vtx[4] - top_x, scale_x));
            int p2y = FP.toInt(FP.mul(draw_vtx[5] - top_y, scale_y));

            g.setColor(this.color);
            int p3x = FP.toInt(FP.mul(draw_vtx[2] - top_x, scale_x));
            int p3y = FP.toInt(FP.mul(draw_vtx[3] - top_y, scale_y));

            int p4x = FP.toInt(FP.mul(draw_vtx[6] - top_x, scale_x));
            int p4y = FP.toInt(FP.mul(draw_vtx[7] - top_y, scale_y));

            g.fillTriangle(p1x, p1y,
                           p3x, p3y,
                           p2x, p2y);

            g.fillTriangle(p1x, p1y,
                           p2x, p2y,
                           p4x, p4y);

            if (mode == MODE_BUMPER)
            {
                // The outline is rebuilt from center and axes with half sizes grown by m_bumper,
                // not from draw_vtx, and is drawn as a closed loop of four corners.
                int x = axis_size[0] + m_bumper;
                int y = axis_size[1] + m_bumper;

                int cx = center[0];
                int cy = center[1];

                int x_x = FP.mul(axis_x[0], x);
                int x_y = FP.mul(axis_x[1], x);
                int y_x = FP.mul(axis_y[0], y);
                int y_y = FP.mul(axis_y[1], y);

                p1x = FP.toInt(FP.mul(cx + x_x + y_x - top_x, scale_x));
                p1y = FP.toInt(FP.mul(cy + x_y + y_y - top_y, scale_y));

                p3x = FP.toInt(FP.mul(cx - x_x + y_x - top_x, scale_x));
                p3y = FP.toInt(FP.mul(cy - x_y + y_y - top_y, scale_y));
                g.drawLine(p1x, p1y,
                           p3x, p3y);

                p2x = FP.toInt(FP.mul(cx - x_x - y_x - top_x, scale_x));
                p2y= FP.toInt(FP.mul(cy - x_y - y_y - top_y, scale_y));
                g.drawLine(p3x, p3y,
                           p2x, p2y);

                p4x = FP.toInt(FP.mul(cx + x_x - y_x - top_x, scale_x));
                p4y = FP.toInt(FP.mul(cy + x_y - y_y - top_y, scale_y));
                g.drawLine(p2x, p2y,
                           p4x, p4y);
                g.drawLine(p4x, p4y,
                           p1x, p1y);
            }
        }

        /// <summary>
        /// Fields are read in a fixed order that must match the level data: center, mode byte, bump
        /// power, color, rotated flag, eight corner values, then both axes and the half sizes.
        /// </summary>
        public override void load(java.io.DataInputStream di)
        {
            int centerX = di.readInt();
            int centerY = di.readInt();
            center = Vec2.create(centerX, centerY);

            mode = di.readByte();
            bump_power = di.readInt();
            color = di.readInt();
            this.is_rotated = di.readBoolean();

            draw_vtx = new int[8];
            for (int i = 0; i < draw_vtx.Length; ++i)
                draw_vtx[i] = di.readInt();

            int axisX_x = di.readInt();
            int axisX_y = di.readInt();
            axis_x = Vec2.create(axisX_x, axisX_y);

            int axisY_x = di.readInt();
            int axisY_y = di.readInt();
            axis_y = Vec2.create(axisY_x, axisY_y);

            int axisSize_x = di.readInt();
            int axisSize_y = di.readInt();
            axis_size = Vec2.create(axisSize_x, axisSize_y);
        }

        public virtual void resolveCollision(Verlet v)
        {
            if (this.mode == MODE_NO_COLLISIONS)
                return;

            if (!this.bounding_box.contains(v.pos[0], v.pos[1]))
                return;

            // The point's offset from the center is projected on each axis; a projection beyond
            // the half size on either axis means the point is outside, and nothing changes.
            Vec2.sub(g_temp_vec, v.pos, center);

            int disX = 0, disY = 0;
            for(int i = 0; i < 2; ++i)
            {
                int[] axis = (i == 0 ? axis_x : axis_y);

                int dis = Vec2.dot(g_temp_vec, axis);
                int size = axis_size[i];
                if (dis > size || dis < -size)
                    return;

                if (i == 0)
                    disX = dis;
                else
                    disY = dis;
            }

            int[] push_axis;
            bool is_negative;
            int[] other_axis;

            // The face hit is the one with the shallower penetration. For example, half sizes
            // (10,4) and projections (8,1) give depths 2 and 3, so the point is pushed along X to
            // disX = 10. Ties go to the Y face.
            if (axis_size[0] - Math.Abs(disX) < axis_size[1] - Math.Abs(disY))    // colliding wall is rectangle's X
            {
                is_negative = disX < 0;
                disX = (is_negative ? -axis_size[0] : axis_size[0]);
                push_axis = axis_x;
                other_axis = axis_y;
            }
            else
            {
                is_negative = disY < 0;
                disY = (is_negative ? -axis_size[1] : axis_size[1]);
                push_axis = axis_y;
                other_axis = axis_x;
            }

            // A bumper bounces the star along the face normal, with the sign taken from the side
            // hit, and resets the outline; the point is still pushed out below.
            if (mode == MODE_BUMPER)
            {
                int dir = (is_negative ? -1 : 1);
                this.level.star.bump(v, dir * push_axis[0], dir * push_axis[1], bump_power);
                m_bumper = g_bumper_max;
            }

            // A deadly wall kills the star and leaves the point where it is.
            if (mode == MODE_DEATH)
                this.level.star.kill();
            else
            {
                // Rebuilds the position from the center plus both axis offsets, with the pushed
                // one snapped onto the face, then applies friction along the face.
                Vec2.addScaled(g_temp_vec, center, axis_x, disX);
                Vec2.addScaled(v.pos, g_temp_vec, axis_y, disY);

                v.applyFriction(other_axis, g_friction_amount);
            }
        }
    }
}

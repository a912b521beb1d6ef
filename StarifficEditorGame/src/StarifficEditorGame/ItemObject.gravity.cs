using System;
using javax.microedition.lcdui;

namespace StarifficEditorGame
{
    public partial class ItemObject
    {
        /// <summary>
        /// The gravity item: an arrow pointing in m_gravity_dir, ARROW_LEN long and ARROW_SIDE
        /// times as wide, moved along itself by ARROW_MOVE times the sine of the bounce, on a disc
        /// of RADIUS.
        /// </summary>
        void renderGravity(Graphics g, int top_x, int top_y, int scale_x, int scale_y)
        {
            int dx = 0, dy = 0;
            switch (m_gravity_dir)
            {
                case Level.DIR_RIGHT: dx = FP.ONE; break;
                case Level.DIR_DOWN: dy = FP.ONE; break;
                case Level.DIR_LEFT: dx = -FP.ONE; break;
                case Level.DIR_UP: dy = -FP.ONE; break;
            }

            int move = FP.mul(ARROW_MOVE, FP.sin(m_gravity_bounce));
            int cx = pos_x + FP.mul(dx, move);
            int cy = pos_y + FP.mul(dy, move);
            int half_len = ARROW_LEN / 2;
            int half_side = FP.mul(half_len, ARROW_SIDE);

            int sx = FP.toInt(FP.mul(pos_x - RADIUS - top_x, scale_x));
            int sy = FP.toInt(FP.mul(pos_y - RADIUS - top_y, scale_y));
            g.setColor(unchecked((int)0xff203050));
            g.fillArc(sx, sy, FP.toInt(FP.mul(RADIUS * 2, scale_x)), FP.toInt(FP.mul(RADIUS * 2, scale_y)), 0, 360);

            // The tip lies ahead of the centre, the two base corners behind it on either side.
            int tip_x = cx + FP.mul(dx, half_len), tip_y = cy + FP.mul(dy, half_len);
            int base_x = cx - FP.mul(dx, half_len), base_y = cy - FP.mul(dy, half_len);
            int side_x = FP.mul(-dy, half_side), side_y = FP.mul(dx, half_side);

            g.setColor(unchecked((int)0xffadd8e6));
            g.fillTriangle(
                FP.toInt(FP.mul(tip_x - top_x, scale_x)), FP.toInt(FP.mul(tip_y - top_y, scale_y)),
                FP.toInt(FP.mul(base_x + side_x - top_x, scale_x)), FP.toInt(FP.mul(base_y + side_y - top_y, scale_y)),
                FP.toInt(FP.mul(base_x - side_x - top_x, scale_x)), FP.toInt(FP.mul(base_y - side_y - top_y, scale_y)));
        }
    }
}

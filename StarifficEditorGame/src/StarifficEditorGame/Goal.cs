/*
 * The level's exit. It draws a pulsing ring, grey while collectibles remain and green once none
 * are left. When a star verlet comes within its hit circle after every collectible is taken, it
 * calls completed on the star. Drawing and collision both stop once the star is home.
 */
using System;
using javax.microedition.lcdui;

namespace StarifficEditorGame
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;StarifficEditorGame/Collidable;")]
    public class Goal : LevelObject, Collidable
    {
        static readonly int RADIUS = FP.toFP(6);
        static readonly int HIT_RADIUS = FP.toFP(10);
        /// <summary>
        /// 9 squared, so the real trigger is a circle of radius 9 inside the 10-unit square test.
        /// </summary>
        static readonly int HIT_RADIUS2 = FP.mul(FP.toFP(9), FP.toFP(9));  // can't graze the corners, no cheat

        public int pos_x, pos_y;
        int mul;
		
        public override void update(int time_secs)
        {
            // mul grows by twice the elapsed time and is wrapped so it never exceeds FP.ONE,
            // making the drawn radius grow from near zero up to RADIUS over and over.
            mul += (time_secs*4)/2;
            while (mul>FP.ONE)
            	mul -= FP.ONE;
        }

        public override void render(Graphics g, int top_x, int top_y, int scale_x, int scale_y)
        {
            if (level.star.is_at_home)
                return;

			int rad = FP.mul(RADIUS, mul);
			
            int sp_s = FP.toInt(FP.mul(scale_x, rad) * 2);
            int sp_x = FP.toInt(FP.mul((pos_x - rad) - top_x, scale_x));
            int sp_y = FP.toInt(FP.mul((pos_y - rad) - top_y, scale_y));

            if (level.collectibles_left > 0)
                g.setColor(unchecked((int)0xff666655));
            else
                g.setColor(unchecked((int)0xff90ee60));

            g.fillArc(sp_x, sp_y, sp_s, sp_s, 0, 360);
			
            g.setColor(unchecked((int)0xff000000));

			// A black disc at 6/7 of the radius is painted over the coloured one, leaving only a
			// ring.
			int intr_rad = rad*6/7;
            int sp_s2 = FP.toInt(FP.mul(scale_x, intr_rad) * 2);
            int sp_diff = sp_s - sp_s2; 
            g.fillArc(sp_x+sp_diff, sp_y+sp_diff, sp_s-(sp_diff*2), sp_s-(sp_diff*2), 0, 360);
        }

        public override void load(java.io.DataInputStream @in)
        {
            pos_x = @in.readInt();
            pos_y = @in.readInt();
        }

        public virtual void resolveCollision(Verlet v)
        {
            if (level.star.is_at_home)
                return;

            // The exit stays closed until collectibles_left reaches zero.
            if (level.collectibles_left > 0)
                return;

            int diff_x = v.pos[0] - pos_x;
            int diff_y = v.pos[1] - pos_y;

            // A cheap square check rejects far points before the squared distance is computed.
            if (java.lang.Math.abs(diff_x) >= HIT_RADIUS || java.lang.Math.abs(diff_y) >= HIT_RADIUS)
                return;

            int dist2 = FP.mul(diff_x, diff_x) + FP.mul(diff_y, diff_y);

            if (dist2 >= HIT_RADIUS2)
                return;

            level.star.completed();
        }
    }
}

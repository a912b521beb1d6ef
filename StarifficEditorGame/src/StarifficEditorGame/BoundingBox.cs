/*
 * Axis-aligned box stored as two corners, built from an origin plus a signed width and height and
 * normalised so that x1 <= x2 and y1 <= y2; it tests overlap with another box and whether a point
 * lies inside.
 */
using System;

using java.lang;

namespace StarifficEditorGame
{
    public class BoundingBox
    {
        public int x1, y1, x2, y2;

        public BoundingBox()
        {
        }

        public BoundingBox(int _x, int _y, int _w, int _h)
        {
            x1 = _x;
            y1 = _y;
            x2 = _x + _w;
            y2 = _y + _h;
                
            // Negative sizes flip the corners, e.g. x 10 with w -4 gives x1 10, x2 6, swapped to
            // x1 6, x2 10.
            if (_w<0)
            {
            	int t = x1;
            	x1 = x2;
            	x2 = t;
            }
            if (_h<0)
            {
            	int t = y1;
            	y1 = y2;
            	y2 = t;
            }
        }

        public virtual bool intersects(BoundingBox bbox)
        {
            // Touching edges do not count as overlap, while contains below includes points on the
            // edges.
            if (bbox.x2 <= x1)
                return false;
            if (x2 <= bbox.x1)
                return false;
            if (bbox.y2 <= y1)
                return false;
            if (y2 <= bbox.y1)
                return false;
            return true;
        }

        public virtual bool contains(int x, int y)
        {
            if (x < x1 || x > x2 ||
                y < y1 || y > y2)
                return false;
            return true;
        }

        //
        // System.Object overrides
        //

        public override string ToString()
        {
            // Corners are printed through FP.toString, so they are formatted as FP values rather
            // than as plain ints.
            return new StringBuffer().append("(").append(FP.toString(x1)).append(",").append(
              FP.toString(y1)).append("),(").append(FP.toString(x2)).append(",").append(
              FP.toString(y2)).append(")").ToString();
        }
    }
}

namespace StarifficEditorGame
{
	/**
	 * Container for fixed point vectors, and some useful functions that work on them.
	 * Note that because they are arrays, int[] objects can be treated as references.
	 */
	public sealed class Vec2 {

		private Vec2() {
		}

		public static int[] create() {
			return	create(0, 0);
		}

		public static int[] create(int x, int y) {
			int[] ret = new int[2];
			ret[0] = x;
			ret[1] = y;

			return	ret;
		}

		/**
		 * Set the values on the vector.
		 */
		public static void set(int[] vec, int x, int y) {
			vec[0] = x;
			vec[1] = y;
		}

		/**
		 * Set a vec2 by copying values from another one.
		 */
		public static void set(int[] vec, int[] src) {
			vec[0] = src[0];
			vec[1] = src[1];
		}

		/**
		 * Get the integer value of the fixed point vector (ignoring decimal part.)
		 */
		public static void getInt(int[] dest, int[] vec) {
			dest[0] = FP.toInt(vec[0]);
			dest[1] = FP.toInt(vec[1]);
		}

		/**
		 * Returns an integer coordinates of a vector, when translated by a certain amount
		 * and scaled by a certain amount.
		 */
		public static void getScaledInt(int[] dest, int[] vec, int top_x, int top_y, int scale_x, int scale_y) {
			dest[0] = FP.toInt(FP.mul(vec[0] - top_x, scale_x));
			dest[1] = FP.toInt(FP.mul(vec[1] - top_y, scale_y));
		}

		/**
		 * Get the "normal" (top-right CCW normal) of the vector.
		 */
		public static void makeNormal(int[] vec) {
			int tmp = vec[0];
			vec[0] = -vec[1];
			vec[1] = tmp;
		}

		/**
		 * Calcualte: dest = a + (b * b_scale)
		 *
		 * Scale a vector, and use it to move the second vector.
		 */
		public static void addScaled(int[] dest, int[] a, int[] b, int b_scale) {
			dest[0] = a[0] + FP.mul(b[0], b_scale);
			dest[1] = a[1] + FP.mul(b[1], b_scale);
		}

		/**
		 * Add or subtract two vectors.
		 */
		public static void add(int[] dest, int[] src) {
			dest[0] += src[0];
			dest[1] += src[1];
		}
		public static void add(int[] dest, int[] a, int[] b) {
			dest[0] = a[0] + b[0];
			dest[1] = a[1] + b[1];
		}
		public static void sub(int[] dest, int[] src) {
			dest[0] -= src[0];
			dest[1] -= src[1];
		}
		public static void sub(int[] dest, int[] a, int[] b) {
			dest[0] = a[0] - b[0];
			dest[1] = a[1] - b[1];
		}

		/**
		 * Scale a vector.
		 */
		public static void scale(int[] dest, int mul) {
			dest[0] = FP.mul(dest[0], mul);
			dest[1] = FP.mul(dest[1], mul);
		}

		/**
		 * Linear interpolate between two vectors with a 0.0-1.0 value.
		 */
		public static void lerp(int[] dest, int[] vec1, int[] vec2, int t) {
			dest[0] = vec1[0] + FP.mul(t, vec2[0] - vec1[0]);
			dest[1] = vec1[1] + FP.mul(t, vec2[1] - vec1[1]);
		}

		/**
		 * Get the scalar length of the vector.
		 */
		public static int length(int[] vec) {
			return	FP.sqrt(FP.mul(vec[0], vec[0]) + FP.mul(vec[1], vec[1]));
		}

		/**
		 * Scalar dot product of two vectors.
		 */
		public static int dot(int[] v1, int[] v2) {
			return	FP.mul(v1[0], v2[0]) + FP.mul(v1[1], v2[1]);
		}

		/**
		 * Distance between two vectors.
		 */
		public static int dist(int[] v1, int[] v2) {
			int dx = v2[0] - v1[0];
			int dy = v2[1] - v1[1];

			return	FP.sqrt(FP.mul(dx, dx) + FP.mul(dy, dy));
		}

		/**
		 * Scale a vector up/down so that its distance is one.
		 */
		public static int normalize(int[] vec) {
			int len = length(vec);
			// A zero-length vector is left at zero and 0 is returned, so callers get no direction
			// and no divide by zero.
			if (len <= 0) {
				set(vec, 0, 0);

				return	0;
			}

			vec[0] = FP.div(vec[0], len);
			vec[1] = FP.div(vec[1], len);

			return	len;
		}

		/**
		 * Convert vector objects to strings.
		 */
		public static string toString(int[] vec) {
			return	"(" + FP.toString(vec[0]) + ", " + FP.toString(vec[1]) + ")";
		}
	}
}

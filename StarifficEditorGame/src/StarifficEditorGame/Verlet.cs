/*
 * Holds one point mass stepped by position Verlet integration, where velocity is not stored but
 * taken as pos minus old_pos. Every velocity method therefore works by moving old_pos, and
 * resetPos sets both vectors to the same point, leaving zero velocity.
 */
namespace StarifficEditorGame
{
	public class Verlet {

		public int[] pos;
		public int[] old_pos;

		private static readonly int[] g_temp_vec = new int[] { 0, 0 };

		public Verlet() {
			pos = Vec2.create();
			old_pos = Vec2.create();
		}

		/// <summary>
		/// The Verlet step: pos moves by its last displacement plus accel times time_sq, and
		/// old_pos takes the previous pos.
		/// </summary>
		public virtual void integrate(int time_sq, int[] accel) {
			// The pre-step pos is saved first because old_pos must take it. The buffer is static
			// and shared by every Verlet.
			Vec2.set(g_temp_vec, pos);
			pos[0] += (pos[0] - old_pos[0]) + FP.mul(accel[0], time_sq);
			pos[1] += (pos[1] - old_pos[1]) + FP.mul(accel[1], time_sq);
			Vec2.set(old_pos, g_temp_vec);
		}

		public virtual void resetPos(int[] new_pos) {
			Vec2.set(pos, new_pos);
			Vec2.set(old_pos, new_pos);
		}

		public virtual void setVelocity(int[] vel) {
			Vec2.sub(old_pos, pos, vel);
		}

		public virtual void addVelocity(int[] vel) {
			// Lowering old_pos raises the velocity: old (0,0), pos (2,0), vel (1,0) gives old
			// (-1,0), velocity (3,0).
			Vec2.sub(old_pos, vel);
		}

		public virtual void getVelocity(int[] dest_vel) {
			Vec2.sub(dest_vel, pos, old_pos);
		}

		public virtual void movePosRel(int[] delta_vec) {
			Vec2.add(pos, delta_vec);
			Vec2.add(old_pos, delta_vec);
		}

		public virtual void applyFriction(int[] tangent, int amt) {
			getVelocity(g_temp_vec);
			// amt becomes the share of velocity along tangent to remove; with tangent (FP.ONE,0)
			// and amt FP.ONE all x motion goes.
			amt = FP.mul(amt, Vec2.dot(tangent, g_temp_vec));
			Vec2.addScaled(g_temp_vec, g_temp_vec, tangent, -amt);
			setVelocity(g_temp_vec);
		}

		public virtual void bump(int nx, int ny, int amt) {
			getVelocity(g_temp_vec);
			g_temp_vec[0] = g_temp_vec[0] + FP.mul(nx, amt);
			g_temp_vec[1] = g_temp_vec[1] + FP.mul(ny, amt);
			setVelocity(g_temp_vec);
		}
	}
}

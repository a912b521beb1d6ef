using java.util;
using java.io;
using javax.microedition.lcdui;

namespace StarifficEditorGame
{
	/**
	 * Star object, which is made up of six Verlet masses connected with rope constraints.
	 */
	public class Star : LevelObject {

		public bool		is_at_home;
		public bool		is_dead;

		// Tangents of the edges of the star shape.
		private static readonly int[] g_tangent_horiz = new int[] {
			FP.ONE, 0
		};
		private static readonly int[] g_tangent_vert = new int[] {
			0, FP.ONE
		};

		// The friction amount.  (out of 65536)
		private static readonly int g_friction_amount = 7000;

		// The star is made up of these masses.
		private Verlet m_verlet_center = new Verlet();
		private Verlet m_verlet_top = new Verlet();
		private Verlet m_verlet_topleft = new Verlet();
		private Verlet m_verlet_topright = new Verlet();
		private Verlet m_verlet_bottomleft = new Verlet();
		private Verlet m_verlet_bottomright = new Verlet();
		private Verlet[] m_verlets;

		// To keep the star from squashing too much, we make it "stiff" by adding constraints
		// between well-chosen points.  To keep the shape from rotating too much, we also add
		// constraints between the outer points and the center.

		private int			m_dist_to_center;
		private int			m_dist_to_extent;
		private int			m_dist_split;

		// For temporary results.
		private static readonly int[] g_temp_vec = new int[] { 0, 0 };
		private static readonly int[] g_temp_vec2 = new int[] { 0, 0 };

		// The size of the star.
		private static readonly int		g_star_size = 10 * FP.ONE + 16384;
		private static readonly int		g_star_center_ball_size = 3 * FP.ONE;

		// Cached screen coordinates of the points in the star structure.
		private int[] m_intpos_center = Vec2.create();
		private int[] m_intpos_top = Vec2.create();
		private int[] m_intpos_topleft = Vec2.create();
		private int[] m_intpos_topright = Vec2.create();
		private int[] m_intpos_bottomleft = Vec2.create();
		private int[] m_intpos_bottomright = Vec2.create();
		private static readonly int		g_star_mid_scale = 32768 + 16384;
		private int[] m_intpos_middle1 = Vec2.create();
		private int[] m_intpos_middle2 = Vec2.create();
		private int[] m_intpos_middle3 = Vec2.create();
		private int[] m_intpos_middle4 = Vec2.create();
		private int[] m_intpos_middle5 = Vec2.create();
		private static readonly int		g_star_mouth_size = 8192;

		// List of things the star is touching.
		private Vector m_hit_objects = new Vector();

		// For making particles that shoot off one of the star's corners.
		private int m_particle_shine_delay = 0;

		// The force provided by a jump.
		private static readonly int g_impulse_force = 90000;

		// The force provided by a rotation.
		private static readonly int g_rotation_force = 70000;

		// If set larger than 65536, the star is scaled away.  If set to less, it's scaled closed.
		private int m_draw_scale = FP.ONE;

		// The time between maybe sparkle off a corner: 0.15 seconds, in fixed point like the
		// time steps it is counted down by.
		private static readonly int g_particle_add_time = FP.toFP(15) / 100;

		// When we're done with the game, scale the star away.
		private static readonly int g_end_shrink_mul = 64880;

		// The direction of each star corner.
		private static readonly int[][] g_star_dirs = new int[][] {
			Vec2.create(0,			FP.neg(FP.SIN30 * 2)),
			Vec2.create(FP.SIN72,	FP.neg(FP.COS72)),
			Vec2.create(FP.SIN36,	FP.COS36),
			Vec2.create(FP.neg(FP.SIN36), FP.COS36),
			Vec2.create(FP.neg(FP.SIN72), FP.neg(FP.COS72))
		};

		/**
		 * Create a star instance.
		 */
		public Star() {
			// Corner order matters: indices 0-4 go clockwise from the top, matching g_star_dirs,
			// and the center is last so that loops over 0..4 touch only the corners.
			m_verlets = new Verlet[] {
				m_verlet_top,
				m_verlet_topright,
				m_verlet_bottomright,
				m_verlet_bottomleft,
				m_verlet_topleft,
				m_verlet_center
			};
			// The corners start at zero velocity, because resetPos sets old_pos equal to pos.
			reset(Vec2.create());
		}

		/**
		 * The current x position.
		 */
		public virtual int getX() {
			return	m_verlet_center.pos[0];
		}

		/**
		 * The current y position.
		 */
		public virtual int getY() {
			return	m_verlet_center.pos[1];
		}

		/**
		 * Reset the star's shape around a position.
		 */
		public virtual void reset(int[] pos) {
			int[] temp = Vec2.create();
			m_verlet_center.resetPos(pos);
			// With g_star_size about 10.25 in fixed point and each direction of unit length (for
			// example 2*SIN30 = 1.0 for the top), a corner sits about 10.25 units from the center.
			Vec2.addScaled(temp, pos, g_star_dirs[0], g_star_size);
			m_verlet_top.resetPos(temp);
			Vec2.addScaled(temp, pos, g_star_dirs[1], g_star_size);
			m_verlet_topright.resetPos(temp);
			Vec2.addScaled(temp, pos, g_star_dirs[2], g_star_size);
			m_verlet_bottomright.resetPos(temp);
			Vec2.addScaled(temp, pos, g_star_dirs[3], g_star_size);
			m_verlet_bottomleft.resetPos(temp);
			Vec2.addScaled(temp, pos, g_star_dirs[4], g_star_size);
			m_verlet_topleft.resetPos(temp);

			// Rest lengths are measured from the freshly placed shape, so they scale with
			// g_star_size; index 1 is the neighbouring corner and index 2 is the one two steps
			// round.
			m_dist_to_center = Vec2.dist(m_verlets[0].pos, m_verlet_center.pos);
			m_dist_to_extent = Vec2.dist(m_verlets[0].pos, m_verlets[1].pos);
			m_dist_split = Vec2.dist(m_verlets[0].pos, m_verlets[2].pos);
		}

		/**
		 * Star reached goal zone.
		 */
		public virtual void completed() {
			// Winning and dying exclude each other; whichever state comes first sticks, and
			// neither call replays its sound.
			if (is_at_home || is_dead) {
				return;
			}

			is_at_home = true;
			Res.audio.playSound(Res.audio.sound_win);
		}

		/**
		 * Star explodes because it's been spiked, etc.
		 */
		public virtual void kill() {
			// The early return keeps a second hit from spawning another burst of 32 particles.
			if (is_dead || is_at_home) {
				return;
			}

			is_dead = true;

			// Make a bunch of particles.
			for (int i = 0; i < 32; i++) {
				// Only the five corners are picked (0-4), never the center at index 5.
				int idx = Res.random.nextInt(5);
				int dist_scale = Res.random.nextInt(FP.ONE);

				// The particle is spawned at a random fraction (0 to 1) of the way from the center
				// out to the corner.
				Vec2.sub(g_temp_vec, m_verlets[idx].pos, m_verlet_center.pos);
				m_verlet_center.getVelocity(g_temp_vec2);
				// The center's per-step displacement is multiplied by 30 to get the particle
				// velocity, and then a random spread is added: x in [-2, 2) and y in [-3, 1), so
				// the spread leans upward.
				Vec2.scale(g_temp_vec2, FP.toFP(30));
				g_temp_vec2[0] += -FP.ONE*2 + Res.random.nextInt(FP.ONE*4);
				g_temp_vec2[1] += -FP.ONE*3 + Res.random.nextInt(FP.ONE*4);
				// g_temp_vec is both source and destination here; that works because each
				// component is read before it is written.
				Vec2.addScaled(g_temp_vec, m_verlet_center.pos, g_temp_vec, dist_scale);

				level.particles.addParticle(g_temp_vec, g_temp_vec2, unchecked((int)0xffcccc00), FP.ONE*3);
			}

			Res.audio.playSound(Res.audio.sound_die);
		}

		/**
		 * Jump away from one of the star's corners.
		 */
		public virtual void addImpulse(int idx) {
			// idx must be a corner or the center (0-5). If idx is 5 the offset is zero, normalize
			// returns zero, and nothing changes.
			Vec2.sub(g_temp_vec, m_verlets[idx].pos, m_verlet_center.pos);
			Vec2.normalize(g_temp_vec);
			Vec2.scale(g_temp_vec, g_impulse_force);
			// The same push goes to the corner and to the center, so the jump moves the body
			// rather than just stretching one point.
			m_verlets[idx].addVelocity(g_temp_vec);
			// addVelocity subtracts from old_pos, so the push shows up in the next integrate as an
			// extra displacement.
			m_verlet_center.addVelocity(g_temp_vec);
		}

		/**
		 * Rotate.
		 */
		public virtual void addRotation(int dir) {
			// Which key rolls which way depends on gravity, so "left" stays relative to the floor
			// the star rests on. Keys along the gravity axis do nothing.
			bool rotate_left = false;

			switch (level.gravity_dir) {
			case Level.DIR_RIGHT:
				if (dir == Level.DIR_DOWN) {
					rotate_left = true;
				}
				else if (dir == Level.DIR_UP) {
					rotate_left = false;
				}
				else {
					return;
				}
				break;

			case Level.DIR_LEFT:
				if (dir == Level.DIR_DOWN) {
					rotate_left = false;
				}
				else if (dir == Level.DIR_UP) {
					rotate_left = true;
				}
				else {
					return;
				}
				break;

			case Level.DIR_DOWN:
				if (dir == Level.DIR_LEFT) {
					rotate_left = true;
				}
				else if (dir == Level.DIR_RIGHT) {
					rotate_left = false;
				}
				else {
					return;
				}
				break;

			case Level.DIR_UP:
				if (dir == Level.DIR_LEFT) {
					rotate_left = false;
				}
				else if (dir == Level.DIR_RIGHT) {
					rotate_left = true;
				}
				else {
					return;
				}
				break;
			}

			int force = g_rotation_force;
			if (rotate_left) {
				force = -force;
			}

			// Each corner gets a push along the tangent: the normalized radius times force, turned
			// 90 degrees by makeNormal. A negative force reverses the spin, and the center is left
			// alone.
			for (int i = 0; i < 5; i++) {
				Vec2.sub(g_temp_vec, m_verlets[i].pos, m_verlet_center.pos);

				Vec2.normalize(g_temp_vec);
				Vec2.scale(g_temp_vec, force);
				Vec2.makeNormal(g_temp_vec);

				m_verlets[i].addVelocity(g_temp_vec);
			}
		}

		/**
		 * Hit this star with a bubble.
		 * The given mass gets the full power, the other masses a part of it.
		 */
		public virtual void bump(Verlet v, int nx, int ny, int power) {
			// The other masses get 80 percent of the power; for example, power 10 gives 8. v is
			// compared by reference, so if v is not one of this star's masses, all six get 80
			// percent.
			int trickling_power = power * 8 / 10;

			for (int i = 0; i < m_verlets.Length; i++) {
				Verlet off = m_verlets[i];
				off.bump(nx, ny, (off != v) ? trickling_power : power);
			}

			Res.audio.playSound(Res.audio.sound_bump);
		}

		/**
		 * Update physics.
		 */
		public override void update(int time_secs) {
			   if (is_at_home) {
				   // Scale down the star, and sometimes add a particle.
				   m_draw_scale = FP.mul(m_draw_scale, g_end_shrink_mul);
				   // The shrink factor is about 0.99 per update, so the scale decays geometrically
				   // and never reaches zero by itself. It snaps to 0 below about 0.015 so that
				   // render can stop drawing.
				   if (m_draw_scale < 1000) {
					   m_draw_scale = 0;
				   }

				   m_particle_shine_delay -= time_secs;
				   // This is a while loop rather than an if, so a long time step catches up on
				   // every missed burst of three sparkles.
				   while (m_particle_shine_delay < 0) {
					   for (int i = 0; i < 3; i++) {
						g_temp_vec[0] = -FP.ONE*5 + Res.random.nextInt(FP.ONE*10);
						g_temp_vec[1] = -FP.ONE*5 + Res.random.nextInt(FP.ONE*10);
						level.particles.addParticle(m_verlet_center.pos, g_temp_vec, unchecked((int)0xffffff20), FP.ONE);
					   }

					   m_particle_shine_delay += g_particle_add_time;
				   }
			   }
			else {
				// Apply gravity.
				int time_sq = FP.mul(time_secs, time_secs);
				for (int i = 0; i < m_verlets.Length; i++) {
					m_verlets[i].integrate(time_sq, level.gravity_vec);
				}

				// Apply constraints.
				for (int i = 0; i < 5; i++) {
					int idx = (i + 2) % 5;
					lineConstraint(m_verlets[i], m_verlets[idx], m_dist_split);
				}
				for (int i = 0; i < 5; i++) {
					lineConstraint(m_verlets[i], m_verlet_center, m_dist_to_center);
				}
				for (int i = 0; i < 5; i++) {
					int idx = (i + 1) % 5;
					lineConstraint(m_verlets[i], m_verlets[idx], m_dist_to_extent);
				}

				// Make sure that the bounding box fits snugly around the star.
				updateBoundingBox();

				// Figure out what we're touching.
				level.regionFetch(bounding_box, m_hit_objects);

				// Satisfy the collidability.
				for (int i = 0; i < m_verlets.Length; i++) {
					// m_verlets already contains the center, so the center is resolved twice per
					// update.
					borderConstraint(m_verlets[i]);
				}
				borderConstraint(m_verlet_center);

				// Size of the bounding box may change after border constraints.
				updateBoundingBox();

				// Keep the shine timer running.
				if (!is_at_home && !is_dead) {
					m_particle_shine_delay -= time_secs;
					while (m_particle_shine_delay < 0) {
						m_particle_shine_delay += g_particle_add_time;
					}
				}
			}
		}

		/**
		 * Move both masses half of the difference each along their line, toward the rest length.
		 */
		private void lineConstraint(Verlet a, Verlet b, int rest_length) {
			Vec2.sub(g_temp_vec, b.pos, a.pos);
			int len = Vec2.length(g_temp_vec);
			if (len <= 0) {
				return;
			}

			int half_diff = FP.div(len - rest_length, len) / 2;
			Vec2.addScaled(a.pos, a.pos, g_temp_vec, half_diff);
			Vec2.addScaled(b.pos, b.pos, g_temp_vec, -half_diff);
		}

		/**
		 * The inner notch between two corners: their midpoint pulled toward the center by scale,
		 * in screen coordinates.
		 */
		private void getMidPoint(int[] dest, Verlet a, Verlet b, int scale, int top_x, int top_y, int scale_x, int scale_y) {
			Vec2.add(g_temp_vec, a.pos, b.pos);
			g_temp_vec[0] /= 2;
			g_temp_vec[1] /= 2;
			Vec2.lerp(g_temp_vec, m_verlet_center.pos, g_temp_vec, scale);
			Vec2.getScaledInt(dest, g_temp_vec, top_x, top_y, scale_x, scale_y);
		}

		/**
		 * Contact another level object (collidable.)
		 */
		private void borderConstraint(Verlet v) {
			int size = m_hit_objects.size();
			for (int i = 0; i < size; i++) {
				LevelObject o = (LevelObject) m_hit_objects.elementAt(i);

				if (!(o is Collidable)) {
					continue;
				}

				((Collidable) o).resolveCollision(v);
			}
		}


		/**
		 * Size the bounding box for collision.
		 */
		private void updateBoundingBox() {
			bounding_box.x1 = bounding_box.x2 = m_verlet_center.pos[0];
			bounding_box.y1 = bounding_box.y2 = m_verlet_center.pos[1];

			// The margin is one star radius around the center, not a fit to the current corners,
			// so a badly stretched corner can fall outside the box.
			int margin = g_star_size;

			bounding_box.x1 -= margin;
			bounding_box.y1 -= margin;
			bounding_box.x2 += margin;
			bounding_box.y2 += margin;
		}

		/**
		 * Paint.
		 */
		public override void render(Graphics g, int top_x, int top_y, int scale_x, int scale_y) {
			if (is_dead) {
				return;
			}

			Vec2.getScaledInt(m_intpos_center, m_verlet_center.pos, top_x, top_y, scale_x, scale_y);
			Vec2.getScaledInt(m_intpos_top, m_verlet_top.pos, top_x, top_y, scale_x, scale_y);
			Vec2.getScaledInt(m_intpos_topleft, m_verlet_topleft.pos, top_x, top_y, scale_x, scale_y);
			Vec2.getScaledInt(m_intpos_topright, m_verlet_topright.pos, top_x, top_y, scale_x, scale_y);
			Vec2.getScaledInt(m_intpos_bottomleft, m_verlet_bottomleft.pos, top_x, top_y, scale_x, scale_y);
			Vec2.getScaledInt(m_intpos_bottomright, m_verlet_bottomright.pos, top_x, top_y, scale_x, scale_y);
			// The inner notch points sit at 0.75 of the way between adjacent corners, measured as
			// set by g_star_mid_scale.
			getMidPoint(m_intpos_middle1, m_verlet_topleft, m_verlet_top, g_star_mid_scale, top_x, top_y, scale_x, scale_y);
			getMidPoint(m_intpos_middle2, m_verlet_top, m_verlet_topright, g_star_mid_scale, top_x, top_y, scale_x, scale_y);
			getMidPoint(m_intpos_middle3, m_verlet_topright, m_verlet_bottomright, g_star_mid_scale, top_x, top_y, scale_x, scale_y);
			getMidPoint(m_intpos_middle4, m_verlet_bottomright, m_verlet_bottomleft, g_star_mid_scale, top_x, top_y, scale_x, scale_y);
			getMidPoint(m_intpos_middle5, m_verlet_bottomleft, m_verlet_topleft, g_star_mid_scale, top_x, top_y, scale_x, scale_y);

			// Support a scaling variant.
			if (m_draw_scale != FP.ONE) {
				if (m_draw_scale <= 0) {
					return;
				}

				scaleIntPoint(m_intpos_top, m_intpos_center, m_draw_scale);
				scaleIntPoint(m_intpos_topleft, m_intpos_center, m_draw_scale);
				scaleIntPoint(m_intpos_topright, m_intpos_center, m_draw_scale);
				scaleIntPoint(m_intpos_bottomleft, m_intpos_center, m_draw_scale);
				scaleIntPoint(m_intpos_bottomright, m_intpos_center, m_draw_scale);
				scaleIntPoint(m_intpos_middle1, m_intpos_center, m_draw_scale);
				scaleIntPoint(m_intpos_middle2, m_intpos_center, m_draw_scale);
				scaleIntPoint(m_intpos_middle3, m_intpos_center, m_draw_scale);
				scaleIntPoint(m_intpos_middle4, m_intpos_center, m_draw_scale);
				scaleIntPoint(m_intpos_middle5, m_intpos_center, m_draw_scale);
			}

			// Paint back.
			g.setColor(unchecked((int)0xffffff00));

			g.fillTriangle(
				m_intpos_middle5[0], m_intpos_middle5[1],
				m_intpos_middle1[0], m_intpos_middle1[1],
				m_intpos_topleft[0], m_intpos_topleft[1]
			);
			g.fillTriangle(
				m_intpos_middle1[0], m_intpos_middle1[1],
				m_intpos_middle2[0], m_intpos_middle2[1],
				m_intpos_top[0], m_intpos_top[1]
			);
			g.fillTriangle(
				m_intpos_middle2[0], m_intpos_middle2[1],
				m_intpos_middle3[0], m_intpos_middle3[1],
				m_intpos_topright[0], m_intpos_topright[1]
			);
			g.fillTriangle(
				m_intpos_middle3[0], m_intpos_middle3[1],
				m_intpos_middle4[0], m_intpos_middle4[1],
				m_intpos_bottomright[0], m_intpos_bottomright[1]
			);
			g.fillTriangle(
				m_intpos_middle4[0], m_intpos_middle4[1],
				m_intpos_middle5[0], m_intpos_middle5[1],
				m_intpos_bottomleft[0], m_intpos_bottomleft[1]
			);

			// Paint front.
			g.setColor(unchecked((int)0xffffff00));

			g.fillTriangle(
				m_intpos_middle1[0], m_intpos_middle1[1],
				m_intpos_middle2[0], m_intpos_middle2[1],
				m_intpos_middle3[0], m_intpos_middle3[1]
			);
			g.fillTriangle(
				m_intpos_middle1[0], m_intpos_middle1[1],
				m_intpos_middle3[0], m_intpos_middle3[1],
				m_intpos_middle4[0], m_intpos_middle4[1]
			);
			g.fillTriangle(
				m_intpos_middle1[0], m_intpos_middle1[1],
				m_intpos_middle4[0], m_intpos_middle4[1],
				m_intpos_middle5[0], m_intpos_middle5[1]
			);

			g.setColor(unchecked((int)0xff333300));

			g.drawLine(m_intpos_top[0], m_intpos_top[1], m_intpos_middle1[0], m_intpos_middle1[1]);
			g.drawLine(m_intpos_top[0], m_intpos_top[1], m_intpos_middle2[0], m_intpos_middle2[1]);
			g.drawLine(m_intpos_topright[0], m_intpos_topright[1], m_intpos_middle2[0], m_intpos_middle2[1]);
			g.drawLine(m_intpos_topright[0], m_intpos_topright[1], m_intpos_middle3[0], m_intpos_middle3[1]);
			g.drawLine(m_intpos_bottomright[0], m_intpos_bottomright[1], m_intpos_middle3[0], m_intpos_middle3[1]);
			g.drawLine(m_intpos_bottomright[0], m_intpos_bottomright[1], m_intpos_middle4[0], m_intpos_middle4[1]);
			g.drawLine(m_intpos_bottomleft[0], m_intpos_bottomleft[1], m_intpos_middle4[0], m_intpos_middle4[1]);
			g.drawLine(m_intpos_bottomleft[0], m_intpos_bottomleft[1], m_intpos_middle5[0], m_intpos_middle5[1]);
			g.drawLine(m_intpos_topleft[0], m_intpos_topleft[1], m_intpos_middle5[0], m_intpos_middle5[1]);
			g.drawLine(m_intpos_topleft[0], m_intpos_topleft[1], m_intpos_middle1[0], m_intpos_middle1[1]);

			// Paint mouth.
			int mouth_size = FP.mul(g_star_mouth_size, scale_x);
			if (m_draw_scale != FP.ONE) {
				mouth_size = FP.mul(mouth_size, m_draw_scale);
			}
			// The mouth size goes through fixed point with the zoom and the draw scale applied,
			// and is only then converted to pixels. Each size is clamped to at least 1 so that
			// fillArc never gets a zero or negative size.
			mouth_size = FP.toInt(mouth_size);

			int mouth_half_size = mouth_size/2;
			int mouth_pupil_size = mouth_size/4;

			if (mouth_size <= 0) {
				mouth_size = 1;
			}
			if (mouth_half_size <= 0) {
				mouth_half_size = 1;
			}
			if (mouth_pupil_size <= 0) {
				mouth_pupil_size = 1;
			}

			g.setColor(unchecked((int)0xffffffff));
			// The eyes sit two thirds of the way from the center toward notches 1 and 2, and the
			// mouth sits near the center between them (weights 6:1:1 out of 8).
			int x = (m_intpos_center[0] + m_intpos_middle1[0]*2) / 3;
			int y = (m_intpos_center[1] + m_intpos_middle1[1]*2) / 3;
			g.fillArc(x - mouth_half_size, y - mouth_half_size, mouth_size, mouth_size, 0, 360);
			g.setColor(unchecked((int)0xff000000));
			g.fillArc(x - mouth_pupil_size, y - mouth_pupil_size, mouth_half_size, mouth_half_size, 0, 360);

			g.setColor(unchecked((int)0xffffffff));
			x = (m_intpos_center[0] + m_intpos_middle2[0]*2) / 3;
			y = (m_intpos_center[1] + m_intpos_middle2[1]*2) / 3;
			g.fillArc(x - mouth_half_size, y - mouth_half_size, mouth_size, mouth_size, 0, 360);
			g.setColor(unchecked((int)0xff000000));
			g.fillArc(x - mouth_pupil_size, y - mouth_pupil_size, mouth_half_size, mouth_half_size, 0, 360);

			g.setColor(unchecked((int)0xff222200));
			x = (m_intpos_center[0]*6 + m_intpos_middle1[0] + m_intpos_middle2[0]) / 8;
			y = (m_intpos_center[1]*6 + m_intpos_middle1[1] + m_intpos_middle2[1]) / 8;
			g.fillArc(x - mouth_pupil_size, y - mouth_pupil_size, mouth_half_size, mouth_half_size, 0, 360);
		}

		/**
		 * Scale an integer point around a center.
		 */
		private void scaleIntPoint(int[] pt, int[] center, int scale) {
			// Here scale times the pixel offset is a plain int multiply, unlike FP.mul; it can
			// overflow once the offset times the scale exceeds the int range.
			pt[0] = center[0] + FP.toInt(scale * (pt[0] - center[0]));
			pt[1] = center[1] + FP.toInt(scale * (pt[1] - center[1]));
		}

		/**
		 * Render edges and dots for the star shape.
		 */
		private void renderDebug(Graphics g) {
			g.setColor(unchecked((int)0xff20ef70));
			g.drawLine(m_intpos_top[0], m_intpos_top[1], m_intpos_center[0], m_intpos_center[1]);
			g.drawLine(m_intpos_topleft[0], m_intpos_topleft[1], m_intpos_center[0], m_intpos_center[1]);
			g.drawLine(m_intpos_topright[0], m_intpos_topright[1], m_intpos_center[0], m_intpos_center[1]);
			g.drawLine(m_intpos_bottomleft[0], m_intpos_bottomleft[1], m_intpos_center[0], m_intpos_center[1]);
			g.drawLine(m_intpos_bottomright[0], m_intpos_bottomright[1], m_intpos_center[0], m_intpos_center[1]);

			g.setColor(unchecked((int)0xff3080ff));
			g.drawLine(m_intpos_top[0], m_intpos_top[1], m_intpos_topright[0], m_intpos_topright[1]);
			g.drawLine(m_intpos_topright[0], m_intpos_topright[1], m_intpos_bottomright[0], m_intpos_bottomright[1]);
			g.drawLine(m_intpos_bottomright[0], m_intpos_bottomright[1], m_intpos_bottomleft[0], m_intpos_bottomleft[1]);
			g.drawLine(m_intpos_bottomleft[0], m_intpos_bottomleft[1], m_intpos_topleft[0], m_intpos_topleft[1]);
			g.drawLine(m_intpos_topleft[0], m_intpos_topleft[1], m_intpos_top[0], m_intpos_top[1]);

			g.setColor(unchecked((int)0xff3080ff));
			g.drawLine(m_intpos_top[0], m_intpos_top[1], m_intpos_bottomright[0], m_intpos_bottomright[1]);
			g.drawLine(m_intpos_topright[0], m_intpos_topright[1], m_intpos_bottomleft[0], m_intpos_bottomleft[1]);
			g.drawLine(m_intpos_bottomright[0], m_intpos_bottomright[1], m_intpos_topleft[0], m_intpos_topleft[1]);
			g.drawLine(m_intpos_bottomleft[0], m_intpos_bottomleft[1], m_intpos_top[0], m_intpos_top[1]);
			g.drawLine(m_intpos_topleft[0], m_intpos_topleft[1], m_intpos_topright[0], m_intpos_topright[1]);

			g.setColor(unchecked((int)0xffff0000));
			g.fillRect(m_intpos_center[0] - 1, m_intpos_center[1] - 1, 3, 3);
			g.fillRect(m_intpos_top[0] - 1, m_intpos_top[1] - 1, 3, 3);
			g.fillRect(m_intpos_topleft[0] - 1, m_intpos_topleft[1] - 1, 3, 3);
			g.fillRect(m_intpos_topright[0] - 1, m_intpos_topright[1] - 1, 3, 3);
			g.fillRect(m_intpos_bottomleft[0] - 1, m_intpos_bottomleft[1] - 1, 3, 3);
			g.fillRect(m_intpos_bottomright[0] - 1, m_intpos_bottomright[1] - 1, 3, 3);

			g.setColor(unchecked((int)0xff8f0000));
			g.fillRect(m_intpos_middle1[0] - 1, m_intpos_middle1[1] - 1, 3, 3);
			g.fillRect(m_intpos_middle2[0] - 1, m_intpos_middle2[1] - 1, 3, 3);
			g.fillRect(m_intpos_middle3[0] - 1, m_intpos_middle3[1] - 1, 3, 3);
			g.fillRect(m_intpos_middle4[0] - 1, m_intpos_middle4[1] - 1, 3, 3);
			g.fillRect(m_intpos_middle5[0] - 1, m_intpos_middle5[1] - 1, 3, 3);
		}


		/// <summary>
		/// The saved position is two raw ints, x then y, taken as fixed-point world coordinates.
		/// </summary>
		public override void load(DataInputStream @in) {
			int x = @in.readInt();
			int y = @in.readInt();
			reset(Vec2.create(x, y));
		}
	}
}

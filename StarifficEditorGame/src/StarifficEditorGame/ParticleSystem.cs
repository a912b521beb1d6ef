/*
 * A fixed pool of particles kept in two singly linked lists, each with a dummy head: m_active and
 * m_free. The constructor builds every node up front. addParticle moves a node from the free head
 * to the front of the active list. update moves each particle and relinks expired ones onto the
 * free list. render draws each live particle as a square with a one-pixel shadow.
 */
namespace StarifficEditorGame {
    using javax.microedition.lcdui;
    using java.lang;
    
    public class ParticleSystem {
        /// <summary>
        /// Two level units across; render scales this to pixels.
        /// </summary>
        private static readonly int PARTICLE_SIZE = FP.toFP(2);
        private ParticleSystem.Particle m_active;
        private ParticleSystem.Particle m_free;
        
        public ParticleSystem(int max_particles) {
            // Both heads are dummy nodes that never carry a particle, so removal always has a
            // predecessor whose next can be rewritten.
            m_active = new ParticleSystem.Particle();
            m_free = new ParticleSystem.Particle();
            ParticleSystem.Particle cur;
            cur = m_free;
            int i;
            // Builds exactly max_particles free nodes; with 0, every addParticle is skipped.
            for (i = 0; (i < max_particles); i++) {
                ParticleSystem.Particle p;
                p = new ParticleSystem.Particle();
                cur.next = p;
                cur = p;
            }
        }
        
        public virtual void update(int fp_secs, int[] gravity) {
            ParticleSystem.Particle cur;
            cur = m_active;
            ParticleSystem.Particle part;
            part = m_active.next;
            // cur trails part by one node, so an expired particle can be unlinked by rewriting
            // cur.next.
            while ((part != null)) {
                bool free_part;
                free_part = false;
                // Lifetime counts down in the same units as fp_secs. An expiring particle still
                // moves this step before it is freed.
                part.time_left = (part.time_left - fp_secs);
                if ((part.time_left <= 0)) {
                    free_part = true;
                }
                // Position moves with the old velocity before gravity changes it.
                Vec2.addScaled(part.pos, part.pos, part.vel, fp_secs);
                Vec2.addScaled(part.vel, part.vel, gravity, fp_secs);
                if (free_part) {
                    // Unlinked and pushed on the free head. part becomes cur.next and cur stays
                    // put, so the next node is not skipped.
                    cur.next = part.next;
                    part.next = m_free.next;
                    m_free.next = part;
                    part = cur.next;
                    continue;
                }
                cur = part;
                part = part.next;
            }
        }
        
        public virtual void render(Graphics g, int top_x, int top_y, int scale_x, int scale_y) {
            int diam;
            // Example: scale_x of 3 px per unit gives diam 6 and half_size 3. The same size is
            // used vertically.
            diam = FP.toInt(FP.mul(ParticleSystem.PARTICLE_SIZE, scale_x));
            int half_size;
            half_size = (diam 
                        / 2);
            ParticleSystem.Particle part;
            for (part = m_active.next; (part != null); part = part.next) {
                int x;
                x = FP.toInt(FP.mul((part.pos[0] - top_x), scale_x));
                int y;
                y = FP.toInt(FP.mul((part.pos[1] - top_y), scale_y));
                g.setColor(unchecked((int)0xff000000));
                // The black square, drawn first one pixel down and right, shows as a shadow under
                // the coloured one.
                g.fillRect(((x - half_size) 
                                + 1), ((y - half_size) 
                                + 1), diam, diam);
                g.setColor(part.col);
                g.fillRect((x - half_size), (y - half_size), diam, diam);
            }
        }
        
        /// <summary>
        /// Starts a particle at pos moving at vel; it is skipped when the pool is empty.
        /// </summary>
        public virtual void addParticle(int[] pos, int[] vel, int col, int lifetime) {
            ParticleSystem.Particle p;
            p = this.allocate();
            if ((p == null)) {
                return;
            }
            Vec2.set(p.pos, pos);
            Vec2.set(p.vel, vel);
            p.col = col;
            p.time_left = lifetime;
        }
        
        /// <summary>
        /// Returns null when the free list is empty. Otherwise the node goes to the front of the
        /// active list, so the newest particles come first.
        /// </summary>
        private ParticleSystem.Particle allocate() {
            if ((m_free.next == null)) {
                return null;
            }
            ParticleSystem.Particle result;
            result = m_free.next;
            m_free.next = result.next;
            result.next = m_active.next;
            m_active.next = result;
            return result;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
        
        [com.ms.vjsharp.cor.JavaFlags(42)]
        private class Particle {
            public ParticleSystem.Particle next;
            public int time_left;
            public int[] pos;
            public int[] vel;
            public int col;
            
            [com.ms.vjsharp.cor.JavaFlags(2)]
            public Particle() {
                pos = new int[2];
                vel = new int[2];
            }
            
            [com.ms.vjsharp.cor.JavaFlags(4227077)]
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual object MemberwiseClone() {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
            
            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override string ToString() {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }
    }
}

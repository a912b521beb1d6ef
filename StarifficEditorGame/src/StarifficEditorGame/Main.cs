/*
 * Runs the app's life cycle and a fixed-step update thread. startApp sets things up once, stops
 * any earlier thread, then starts a new thread tagged with the current run id. That thread turns
 * elapsed wall time into whole 33 ms steps. It passes each step to the current ScreenCanvas, then
 * repaints once per pass. pauseApp and destroyApp call waitToStop, which changes the run id and
 * spins until the thread has cleared m_running.
 */
namespace StarifficEditorGame {
    using javax.microedition.midlet;
    using javax.microedition.lcdui;
    
    [com.ms.vjsharp.cor.JavaInterfaces("1;java/lang/Runnable;")]
    public class Main : javax.microedition.midlet.MIDlet, java.lang.Runnable {
        private bool m_initialized;
        // Volatile: written by the lifecycle calls and read in the update thread's loop and in
        // waitToStop's.
        private volatile bool m_running;
        /// <summary>
        /// Bumped by every waitToStop; a thread keeps looping only while this still equals the id
        /// it started under, so any thread older than the latest stop exits.
        /// </summary>
        private volatile int m_run_id;
        // The run id the thread started by startApp runs under, taken before it starts.
        private int m_start_id;
        /// <summary>
        /// MS_PER_FRAME is 1000 / 30 truncated, and FIXED_PER_FRAME is one frame's seconds in 16.16
        /// (65536 / 30 = 2184.5, truncated).
        /// </summary>
        public const int FPS = 30;
        public const int MS_PER_FRAME = 33;
        public const int FIXED_PER_FRAME = 2184;
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;javax/microedition/midlet/MIDletStateChangeException;")]
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override void startApp() {
            init();
            // Stops any thread from an earlier start before m_running is set again, so only one
            // loop runs at a time.
            waitToStop();
            m_running = true;
            m_start_id = m_run_id;
            new java.lang.Thread(this).start();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override void pauseApp() {
            waitToStop();
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;javax/microedition/midlet/MIDletStateChangeException;")]
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override void destroyApp(bool unconditional) {
            waitToStop();
        }
        
        public virtual void run() {
            int run_id;
            run_id = m_start_id;
            try {
                long time_start;
                long time_now;
                int ms_diff;
                int num_frames;
                Displayable cur;
                Displayable cur2;
                time_start = java.lang.System.currentTimeMillis();
                while ((m_running && (m_run_id == run_id))) {
                    time_now = java.lang.System.currentTimeMillis();
                    ms_diff = ((int)((time_now - time_start)));
                    // A negative gap (the clock went back) or one over 500 ms (for example after a
                    // stall) resets the base instead of catching up; a 600 ms gap would otherwise
                    // run 18 steps at once.
                    if (((ms_diff < 0) 
                                || (ms_diff > 500))) {
                        time_start = time_now;
                        continue;
                    }
                    // For example, ms_diff 70 gives 2 steps; time_start moves on by 66, so the 4
                    // ms left over counts towards the next pass.
                    num_frames = (ms_diff / MS_PER_FRAME);
                    if ((num_frames <= 0)) {
                        // Less than one frame has passed, so the loop yields and polls again.
                        java.lang.Thread.yield();
                        continue;
                    }
                    time_start = (time_start + (MS_PER_FRAME * num_frames));
                    while ((num_frames > 0)) {
                        cur = Res.display.getCurrent();
                        if (((cur != null) 
                                    && (cur is ScreenCanvas))) {
                            ((ScreenCanvas)(cur)).updateFrame(FIXED_PER_FRAME);
                        }
                        num_frames = (num_frames - 1);
                    }
                    
                    // One repaint after all steps; serviceRepaints makes the paint finish before
                    // the loop measures time again.
                    cur2 = Res.display.getCurrent();
                    if (((cur2 != null) 
                                && (cur2 is Canvas))) {
                        ((Canvas)(cur2)).repaint();
                        ((Canvas)(cur2)).serviceRepaints();
                    }
                }
                
                return;
            }
            catch (System.Exception ex) {
                java.lang.System.err.println("EXCEPTION IN UPDATE THREAD:");
                com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex).printStackTrace();
            }
            finally {
                m_running = false;
            }
        }
        
        /// <summary>
        /// Runs its body only on the first call. Res.midlet and Res.display must be set before
        /// Res.init. The canvas is made last because its first screens read Res.audio and
        /// Res.meshes.
        /// </summary>
        private void init() {
            if (m_initialized) {
                return;
            }
            m_initialized = true;
            Res.midlet = this;
            Res.display = Display.getDisplay(this);
            Res.init();
            Res.display.setCurrent(new ScreenCanvas());
        }
        
        /// <summary>
        /// Passes null to playMusic, then bumps the run id. Before the first start m_running is
        /// false, so the call returns at once.
        /// </summary>
        private void waitToStop() {
            Res.audio.playMusic(null);
            m_run_id++;
            while (m_running) {
                java.lang.Thread.yield();
            }
        }
        
        public Main() : 
                base() {
            m_initialized = false;
        }
    }
}

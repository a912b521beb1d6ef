/*
 * Loads the game's MIDI music players, and in PC mode its sound-effect players, once through init,
 * then plays them. playSound rewinds and restarts a one-shot player, while playMusic keeps a
 * single looping track current in m_cur_music. A repeated playMusic with the same player therefore
 * leaves the track running instead of restarting it. loadSound creates a player either straight
 * from the resource name in PC mode or from a resource stream plus MIME type otherwise, returning
 * null on any failure; both play methods ignore a null player.
 */
using System;

using java.lang;
using javax.microedition.lcdui;
using javax.microedition.media;

namespace StarifficEditorGame
{
public class Audio
{
    public Player music_menu = null;
    public Player music_game = null;
    public Player music_game2 = null;

    public Player sound_die = null;
    public Player sound_win = null;
    public Player sound_bump = null;
    public Player sound_grav = null;
    public Player sound_item = null;

    /**
     * Initialize all the music stuff
     */
    public virtual void init()
    {
        //try to load the menu song
        music_menu = loadSound("/m.mid", "audio/midi");
        music_game = loadSound("/g.mid", "audio/midi");
        music_game2 = loadSound("/g2.mid", "audio/midi");
        
        // Effects are only loaded in PC mode; otherwise they stay null and playSound quietly does
        // nothing for them.
        if (Res.pc_mode)
        {
            sound_die = loadSound("/die.au", "audio/basic");
            sound_win = loadSound("/win.au", "audio/basic");
            sound_bump = loadSound("/bump.au", "audio/basic");
            sound_grav = loadSound("/grav.au", "audio/basic");
            // The collectible sound reuses the win clip file, loaded as a second, independent
            // player.
            sound_item = loadSound("/win.au", "audio/basic");
        }
    }

    public virtual void playSound(Player plr)
    {
        if (plr == null)
        	return;
        try
        {
        	// Stopping and rewinding to zero first makes a clip that is still playing start again
        	// from the beginning; errors are swallowed so a sound can never interrupt the game.
        	plr.stop();
        	plr.setMediaTime(0);
        	plr.start();
        } catch (System.Exception ignored)
        {
		}
    }

    Player m_cur_music = null;

    public virtual void playMusic(Player plr)
    {
        // Asking for the track that is already current, including null when nothing plays, returns
        // at once so the music keeps its position.
        if (m_cur_music == plr)
            return;

        if (m_cur_music != null)
        {
            try
            {
                m_cur_music.stop();
            }
            catch (System.Exception ex)
            {
                java.lang.System.@out.println("Error stopping music:");
                com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex).printStackTrace();
            }
            // Cleared even when stop threw, so the old player is never treated as current again.
            m_cur_music = null;
        }

        m_cur_music = plr;

        if (m_cur_music != null)
        {
            try
            {
                m_cur_music.setMediaTime(0);
                // A loop count of -1 makes the track repeat indefinitely until the next playMusic
                // stops it.
                m_cur_music.setLoopCount(-1);
                m_cur_music.start();
            }
            catch (System.Exception ex)
            {
                java.lang.System.@out.println("Error starting music:");
                com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex).printStackTrace();
            }
        }
    }

    private Player loadSound(string name, string mime_type)
    {
	    try
	    {
	    	Player plr = null;
	    	
	    	if (Res.pc_mode) {
				plr = javax.microedition.media.Manager.createPlayer(name);
				if (plr==null)
					return null;
				// Realizing and prefetching here acquires the player's resources up front, so
				// later start calls don't have to.
				plr.realize();
				plr.prefetch();
			} else {
			    	
				java.io.InputStream @is = Res.getResourceAsStream(name);
				if (@is == null)
					return null;
					 
				plr = javax.microedition.media.Manager.createPlayer(@is, mime_type);
				if (plr==null)
					return null;
				plr.realize();
				plr.prefetch();
				
		
				// The stream is closed only after prefetch; a failure to close is ignored because
				// the player is already usable.
				try
				{
					@is.close();
				} catch (System.Exception e1)
				{
				}
			}
	    	
			return plr;
		} catch (System.Exception e)
		{
		    // Any load error is logged and turned into a null player, which the play methods treat
		    // as silence.
		    java.lang.System.@out.println("Error loading music:");
		    com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e).printStackTrace();
		    return null;
		}
    }
}
}

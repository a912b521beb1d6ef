/*
 * Keeps the best time for each level in memory and in a single record of the "starffic" record
 * store. The constructor loads that record and throws it away when loading fails or the manifest
 * id or level count no longer match, resetting every entry to -1, which means no score yet.
 * updateScore writes the whole table back whenever a level's time improves. The record is an int
 * manifest id, a short level count and then one int per level; load and save must keep this order.
 */
using System;

using java.io;
using java.lang;
using javax.microedition.rms;

namespace StarifficEditorGame
{
    public class Hiscores
    {
        int m_manifest_id;
        int[] /*fp*/ m_scores;

        public bool all_levels_unlocked;

        public Hiscores(int manifest_id, int levels)
        {
            all_levels_unlocked = false;
            // Short-circuiting keeps m_scores.Length from being read when load failed and m_scores
            // may not be set.
            if (!load() || m_manifest_id != manifest_id || m_scores.Length != levels)
            {
                m_manifest_id = manifest_id;
                m_scores = new int[levels];
                for (int index = 0; index < m_scores.Length; index++)
                    m_scores[index] = FP.toFP(- 1);
            }
        }

        public virtual int /*fp*/ getScore(int level)
        {
            // Out-of-range levels report -1, the same as a level that has never been finished.
            if (level < 0 || level >= m_scores.Length)
                return FP.toFP(- 1);

            return m_scores[level];
        }

        public virtual void updateScore(int level, int /*fp*/ score)
        {
            if (level < 0 || level >= m_scores.Length)
                return;

            int /*fp*/ best = m_scores[level];
            // Lower is better, and a negative best means no score yet, e.g. best 12 and new 10
            // saves, new 15 is ignored, and any time replaces -1.
            if (score < best || best < 0)
            {
                m_scores[level] = score;
                save();
            }
        }

        public virtual bool save()
        {
            RecordStore rs = null;

            try
            {
                // true creates the store if it does not exist yet.
                rs = javax.microedition.rms.RecordStore.openRecordStore("starffic", true);

                // clean up old records
                RecordEnumeration renum = rs.enumerateRecords(null, null, false);
                int old_rec = - 1;
                // Only the first record id found is reused and overwritten, so the store keeps a
                // single record instead of growing with each save.
                if (renum.hasNextElement())
                    old_rec = renum.nextRecordId();
                renum.destroy();

                // save new record
                java.io.ByteArrayOutputStream buffer = new java.io.ByteArrayOutputStream();
                java.io.DataOutputStream sout = new java.io.DataOutputStream(buffer);
                sout.writeInt(m_manifest_id);
                // The count is written as a short to match readShort in load.
                sout.writeShort(m_scores.Length);
                for (int index = 0; index < m_scores.Length; index++)
                    sout.writeInt(m_scores[index]);

                sout.close();

                sbyte[] bytes = buffer.toByteArray();

                if (old_rec == - 1)
                    rs.addRecord(bytes, 0, bytes.Length);
                else
                    rs.setRecord(old_rec, bytes, 0, bytes.Length);

            }
            catch (System.Exception e)
            {
                java.lang.System.@out.println("Hiscore save error:");
                com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e).printStackTrace();
                // On any failure false is returned; the finally block still closes the store.
                return false;
            }
            finally
            {
                try
                {
                    if (rs != null)
                        rs.closeRecordStore();
                }
                catch (System.Exception e2)
                {
                }
            }

            return true;
        }

        private bool load()
        {
            RecordStore rs = null;

            try
            {
                // false does not create the store, so a missing store throws and load returns
                // false.
                rs = javax.microedition.rms.RecordStore.openRecordStore("starffic", false);

                // load most recent hi-score record
                RecordEnumeration renum = rs.enumerateRecords(null, null, false);
                if (!renum.hasNextElement())
                {
                    renum.destroy();
                    return false;
                }
                // Only the first record the enumeration yields is read, matching the one save
                // overwrites.
                int last_rec = renum.nextRecordId();
                renum.destroy();

                sbyte[] bytes = rs.getRecord(last_rec);

                DataInputStream sin = new DataInputStream(new ByteArrayInputStream(bytes));

                m_manifest_id = sin.readInt();
                int levels = sin.readShort();
                m_scores = new int[levels];
                for (int index = 0; index < levels; index++)
                    m_scores[index] = sin.readInt();

                sin.close();
            }
            catch (System.Exception e)
            {
                java.lang.System.@out.println("Hiscore load error:");
                com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e).printStackTrace();
                return false;
            }
            finally
            {
                try
                {
                    if (rs != null)
                        rs.closeRecordStore();
                }
                catch (System.Exception e2)
                {
                }
            }

            return true;
        }
    }
}

/*
 * Reads the level list from the "/mft" resource: an int id, a short count, then per entry two UTF
 * strings and three ints. Any failure prints the stack trace and leaves entries empty, with
 * manifest_id kept as far as it was read. Res.init passes the id and entry count on to Hiscores.
 */
namespace StarifficEditorGame {
    using System;
    using java.io;
    
    public class Manifest {
        public int manifest_id;
        public Manifest.Entry[] entries;
        
        public Manifest() {
            int num_entries;
            Manifest.Entry ent;
            InputStream ins = null;
            try {
                DataInputStream input;
                // Res returns null here when editor level data is set; the first read then fails
                // and the catch leaves no entries.
                ins = Res.getResourceAsStream("/mft");
                input = new DataInputStream(ins);
                manifest_id = input.readInt();
                int i;
                // The count is read as a signed short; a negative value makes the array allocation
                // throw, which also ends in the catch.
                num_entries = input.readShort();
                entries = new StarifficEditorGame.Manifest.Entry[num_entries];
                for (i = 0; (i < num_entries); i++) {
                    ent = new StarifficEditorGame.Manifest.Entry();
                    // index always equals the entry's position in entries.
                    ent.index = i;
                    ent.name = input.readUTF();
                    ent.res_name = input.readUTF();
                    ent.time_bronze = input.readInt();
                    ent.time_silver = input.readInt();
                    ent.time_gold = input.readInt();
                    entries[i] = ent;
                }
                
                ins.close();
            }
            catch (Exception ex) {
                com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex).printStackTrace();
                entries = new StarifficEditorGame.Manifest.Entry[0];
                // A stream that failed part way is closed here too.
                if ((ins != null)) {
                    ins.close();
                }
            }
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
        
        [com.ms.vjsharp.cor.JavaFlags(41)]
        public class Entry {
            public int index;
            public string name;
            public string res_name;
            public int time_bronze;
            public int time_silver;
            public int time_gold;
            
            public Entry() {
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

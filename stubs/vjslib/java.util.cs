// Stand-in for the J# runtime (vjslib): the java.util classes that the game calls.
using System.Collections.Generic;

namespace java.util
{
    public class Vector
    {
        private readonly List<object> m_items = new List<object>();

        public void addElement(object o) { m_items.Add(o); }
        public object elementAt(int index) { return m_items[index]; }
        public void setElementAt(object o, int index) { m_items[index] = o; }
        public int size() { return m_items.Count; }
        public void removeAllElements() { m_items.Clear(); }
    }

    public class Random
    {
        private readonly System.Random m_random = new System.Random();

        /// <summary>A number from 0 up to, not including, n.</summary>
        public int nextInt(int n) { return m_random.Next(n); }
    }
}

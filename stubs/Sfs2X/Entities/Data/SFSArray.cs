// Stand-in for the SmartFox client's SFSArray: an ordered list of typed values (the wire form of arrays and ArrayLists).
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Sfs2X.Entities.Data {
    public interface ISFSArray : IEnumerable {
        int Size();
        int[] GetIntArray(int index);
        ISFSObject GetSFSObject(int index);
    }

    public class SFSArray : ISFSArray {
        private readonly List<object> _items = new List<object>();

        public int Size() {
            return _items.Count;
        }

        internal object Get(int index) {
            return _items[index];
        }

        internal void Add(object val) {
            _items.Add(val);
        }

        public int[] GetIntArray(int index) {
            return (int[])_items[index];
        }

        public ISFSObject GetSFSObject(int index) {
            return (ISFSObject)_items[index];
        }

        public void AddIntArray(int[] val) {
            _items.Add(val);
        }

        public void AddSFSObject(ISFSObject val) {
            _items.Add(val);
        }

        public IEnumerator GetEnumerator() {
            return _items.GetEnumerator();
        }

        public string GetDump() {
            StringBuilder sb = new StringBuilder();
            SFSObject.Dump(sb, this);
            return sb.ToString();
        }

        public override string ToString() {
            return GetDump();
        }
    }
}

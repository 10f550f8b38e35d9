// Replacement for UnityScript.Lang.Array, the UnityScript runtime's growable list, written for this project.
using System.Collections;

namespace UnityScript.Lang
{
    public class Array : CollectionBase
    {
        public Array() { }
        public Array(int capacity) { for (int i = 0; i < capacity; i++) InnerList.Add(null); }

        // Negative indices count from the end; setting past the end grows the array with nulls.
        public object this[int index]
        {
            get => InnerList[index < 0 ? index + InnerList.Count : index];
            set
            {
                if (index < 0) index += InnerList.Count;
                while (InnerList.Count <= index) InnerList.Add(null);
                InnerList[index] = value;
            }
        }

        public int length
        {
            get => InnerList.Count;
            set
            {
                if (value < InnerList.Count) InnerList.RemoveRange(value, InnerList.Count - value);
                while (InnerList.Count < value) InnerList.Add(null);
            }
        }

        public void Add(object value) => InnerList.Add(value);

        public override string ToString() => string.Join(",", InnerList.ToArray());
    }
}

/*
 * Pairs a key array with a value array for a print layout. The constructor throws when either
 * array is null or their lengths differ, so Keys[i] matches Values[i].
 */
using System;

namespace account
{
    public class SetDataMap
    {
        public SetDataMap(string[] keys, string[] values)
        {
            if (keys == null) throw new Exception("Keys가 널값입니다.");
            if (values == null) throw new Exception("Values가 널값입니다.");
            if (keys.Length != values.Length) throw new Exception("Keys와 Values의 길이는 같아야 합니다.");

            this.keys = keys;
            this.values = values;
        }

        private string[] keys;
        private string[] values;

        public string[] Keys
        {
            get { return keys; }
        }

        public string[] Values
        {
            get { return values; }
        }

        /// <summary>
        /// Repeats the constructor's checks, which no member can undo after construction.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (this.keys != null && this.values != null && this.keys.Length == this.values.Length) return true;
                else return false;
            }
        }
    }
}

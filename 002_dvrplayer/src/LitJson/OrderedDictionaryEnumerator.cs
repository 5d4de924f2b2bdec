/*
 * Adapts an enumerator over string-to-JsonData pairs to the non-generic IDictionaryEnumerator
 * interface, so an ordered list of JSON object members can be walked like a dictionary. Every
 * property reads the wrapped enumerator's current pair, and MoveNext and Reset pass straight
 * through to it.
 */
using System.Collections;
using System.Collections.Generic;

namespace LitJson
{
    internal class OrderedDictionaryEnumerator : IEnumerator, IDictionaryEnumerator
    {
        public object Current
        {
            get { return Entry; }
        }

        public DictionaryEntry Entry
        {
            get {
                KeyValuePair<string, JsonData> curr = list_enumerator.Current;
                // A new DictionaryEntry is built on every read, from whichever pair is current.
                return new DictionaryEntry (curr.Key, curr.Value);
            }
        }
        public object Key
        {
            get { return list_enumerator.Current.Key; }
        }

        public object Value
        {
            get { return list_enumerator.Current.Value; }
        }

        IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

        public OrderedDictionaryEnumerator(
            IEnumerator<KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }
        public bool MoveNext ()
        {
            return list_enumerator.MoveNext ();
        }

        public void Reset ()
        {
            list_enumerator.Reset ();
        }
    }
}

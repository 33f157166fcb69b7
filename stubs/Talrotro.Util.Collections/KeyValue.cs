// Stand-in for the maker's KeyValue (Talrotro.Util.Collections): a key paired with its display text.
namespace Talrotro.Util.Collections
{
    public class KeyValue
    {
        public KeyValue(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; private set; }

        public string Value { get; private set; }
    }
}

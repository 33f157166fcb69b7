// Stand-in for the maker's UpdatedValue<T>: a value that reports its changes.
using System;
using System.Collections.Generic;

namespace Talrotro.Util
{
    public class UpdatedValue<T>
    {
        private T data;
        private bool isUpdated;

        public UpdatedValue(T data)
        {
            this.data = data;
        }

        /// <summary>Raised with the new value when it changes.</summary>
        public event Action<T> Updated;

        /// <summary>Whether the value changed since this property was last read.</summary>
        public bool IsUpdated
        {
            get
            {
                bool result = isUpdated;
                isUpdated = false;
                return result;
            }
        }

        public T Data
        {
            get { return data; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(data, value))
                    return;
                data = value;
                isUpdated = true;
                if (Updated != null)
                    Updated(value);
            }
        }
    }
}

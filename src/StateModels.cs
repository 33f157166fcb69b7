/*
 * A string-keyed container of models that also acts as their IStateModels. Adding a model
 * registers this container with it, so the model's property updates come back through Update. The
 * container raises them, together with add, remove and clear notices, as a single
 * ModelStateChanged event.
 */
using System;
using System.Collections;

namespace Talrotro.OfficeTools.DataModel
{
    public class AddStateModelEventArgs : EventArgs
    {
        private string _key;

        public AddStateModelEventArgs(
                                      string key)
        {
            _key = key;
        }

        public string Key
        {
            get
            {
                return _key;
            }
        }
    }

    public class RemoveStateModelEventArgs : EventArgs
    {
        private string _key;

        public RemoveStateModelEventArgs(
                                         string key)
        {
            _key = key;
        }

        public string Key
        {
            get
            {
                return _key;
            }
        }
    }
    
    public class StateModels : DictionaryBase, IStateModels
    {
        /// <summary>
        /// Handlers receive model property event args, AddStateModelEventArgs,
        /// RemoveStateModelEventArgs, or null after a Clear, so they must check the argument type
        /// and handle null.
        /// </summary>
        public delegate void ModelStateChangedEventHandler(
                                             object sender,
                                             EventArgs e);
        public event ModelStateChangedEventHandler
                                             ModelStateChanged;

        public StateModels()
        {
        }

        /// <summary>
        /// Called by registered models. It passes their event args on with this container as the
        /// sender.
        /// </summary>
        public void Update(EventArgs eventArgs)
        {
            if (ModelStateChanged != null)
            {
                ModelStateChanged(this, eventArgs);
            }
        }

        public virtual object this[string key]
        {
            get
            {
                return (InnerHashtable[key]);
            }

            // Stores the value directly, with no model registration and no add event, unlike Add.
            set
            {
                InnerHashtable[key] = value;
            }
        }

        public virtual object SyncRoot
        {
            get
            {
                return InnerHashtable.SyncRoot;
            }
        }

        public virtual void Add(string key, IModel value)
        {
            // The model is registered before the hashtable insert. If the key already exists,
            // Hashtable.Add throws, no add event is raised, and the model stays registered with
            // this container.
            value.RegisterStateModels(this);
            InnerHashtable.Add(key, value);

            if (ModelStateChanged != null)
            {
                ModelStateChanged(
                                  this,
                                  new AddStateModelEventArgs(key));
            }
        }

        public virtual void Remove(string key)
        {
            // Removing a missing key does nothing in the hashtable, but the remove event is still
            // raised. The removed model is not unregistered here.
            InnerHashtable.Remove(key);
            if (ModelStateChanged != null)
            {
                ModelStateChanged(
                                  this,
                                  new RemoveStateModelEventArgs(key));
            }
        }

        public virtual bool Contains(string key)
        {
            return (InnerHashtable.Contains(key));
        }

        /// <summary>
        /// Raised with null args, so handlers cannot tell which keys were cleared.
        /// </summary>
        protected override void OnClearComplete()
        {
            if (ModelStateChanged != null)
            {
                ModelStateChanged(
                                  this,
                                  null);
            }
            base.OnClearComplete();
        }

        public virtual void CopyTo(
                                   DictionaryEntry[] array,
                                   int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException();
            }

            if (array.Rank != 1)
            {
                throw new ArgumentException();
            }

            // The entries must fit from index onward. For example, with an upper bound of 4 and
            // index 2, three entries fit (2 + 3 - 1 = 4) but four do not. An empty array always
            // fails here, even when the container is empty.
            if ((index < 0) || (index > array.GetUpperBound(0)) || (array.GetUpperBound(0) < (index + this.InnerHashtable.Count - 1)))
            {
                throw new ArgumentOutOfRangeException();
            }

            try
            {
                foreach (DictionaryEntry de in InnerHashtable)
                {
                    array.SetValue(de, index++);
                }
            }
            catch (Exception ex)
            {
                // Any failure while copying entries is turned into an InvalidCastException that
                // keeps the original message.
                throw new System.InvalidCastException(ex.Message);
            }
        }
    }
}

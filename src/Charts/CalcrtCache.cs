namespace Talrotro.OfficeTools.DataModel.Charts
{
    using System;
    using System.Collections;

    /// <summary>
    /// Chart Cache object
    /// </summary>
    public class CalcrtCache
    {
        private static Hashtable _calcrtCacheMap;

        /// <summary>
        /// Only Instance calls this constructor, under the lock, so the static map is created once.
        /// </summary>
        private CalcrtCache()
        {
            _calcrtCacheMap = new Hashtable();
        }

        private static CalcrtCache _calcrtCache;

        /// <summary>
        /// Gets the singleton calcrt cache instance.
        /// </summary>
        /// <value>The instance.</value>
        public static CalcrtCache Instance
        {
            get
            {
                // The lock makes the lazy creation happen once across threads. It does not cover
                // the Hashtable, so callers sharing Cache must synchronize their own access.
                lock (objLock)
                {
                    if (_calcrtCache == null)
                    {
                        _calcrtCache = new CalcrtCache();
                    }
                    return _calcrtCache;
                }
            }
        }

        /// <summary>
        /// Gets the underlying cache.
        /// </summary>
        /// <value>The cache.</value>
        public Hashtable Cache
        {
            get { return _calcrtCacheMap; }
        }

        /// <summary>
        /// Declared after Instance, but static initializers run before Instance is first read.
        /// </summary>
        private static object objLock = new Object();
    }
}

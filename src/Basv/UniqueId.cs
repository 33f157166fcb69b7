/*
 * Wraps a Guid as a request identifier. ToString gives the Guid's "N" form, which
 * BasvProxyConnector uses as dictionary keys, and Equals accepts another UniqueId, a raw Guid or
 * that string form.
 */
using System;

namespace Talrotro.OfficeTools.DataModel.Basv
{

    public sealed class UniqueId
    {
        #region Members
        private Guid _guid;
        #endregion Members

        /// <summary>
        /// Checks whether a character is a hex char.
        /// </summary>
        /// <param name="c">byte to as if it is a hex char</param>
        /// <returns>a boolean tell us yes it is a Hex char or not</returns>
        private static bool IsHexChar(char c)
        {
            if ((c >= '0' && c <= '9') ||
                (c >= 'a' && c <= 'f') ||
                (c >= 'A' && c <= 'F'))
                return true;

            return false;
        }

        #region Constructors

        public UniqueId()
        {
            _guid = Guid.NewGuid();
        }

        public UniqueId(byte[] ba)
        {
            // The array must hold exactly 16 bytes, as the Guid constructor requires; other
            // lengths throw.
            _guid = new Guid(ba);
        }

        public UniqueId(UniqueId uniqueId)
        {
            // Copies the Guid value, so the new id equals its source.
            _guid = uniqueId._guid;
        }
        #endregion Constructors

        public override string ToString()
        {
            // The "N" format is 32 lowercase hex digits with no hyphens or braces.
            return _guid.ToString("N");
        }

        #region Object overloads

        public static bool operator ==(UniqueId u1, Object u2)
        {
            // The cast to object avoids recursing into this operator; a null left side equals only
            // null.
            if ((object)u1 == null) return u2 == null;
            return u1.Equals(u2);
        }

        public static bool operator !=(UniqueId u1, Object u2)
        {
            if ((object)u1 == null) return u2 != null;
            return (!u1.Equals(u2));
        }

        public override bool Equals(Object obj)
        {
            if (obj is UniqueId)
            {
                return _guid.Equals(((UniqueId)obj)._guid);
            }
            
            else if (obj is Guid)
            {
                return _guid.Equals((Guid)obj);
            }
          
            else if (obj is String)
            {
                // Only an exact match of the "N" text counts, so a hyphenated or braced Guid
                // string is not equal.
                return ToString().CompareTo((string)obj) == 0;
            }
          
            else return false;
        }

        public override int GetHashCode()
        {
            return _guid.GetHashCode();
        }

        #endregion Object overloads
    }
}

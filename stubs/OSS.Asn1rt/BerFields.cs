// Stand-in for the ASN.1 runtime's type mapping: an Asn1Type's public fields, in declaration order, as a BER SEQUENCE.
using System;
using System.Formats.Asn1;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Text;
using OSS.Asn1rt.Type;

namespace OSS.Asn1rt.Util
{
    public static class BerFields
    {
        /// <summary>Writes <paramref name="value"/> as a SEQUENCE of its public fields.</summary>
        public static void Write(AsnWriter writer, Asn1Type value)
        {
            writer.PushSequence();
            foreach (FieldInfo field in Fields(value.GetType()))
            {
                object item = field.GetValue(value);
                System.Type type = field.FieldType;
                if (type == typeof(bool))
                    writer.WriteBoolean((bool)item);
                else if (type == typeof(string))
                    writer.WriteCharacterString(UniversalTagNumber.UTF8String, (string)item);
                else if (type == typeof(byte[]))
                    writer.WriteOctetString((byte[])item);
                else if (typeof(Asn1Type).IsAssignableFrom(type))
                    Write(writer, (Asn1Type)item);
                else if (IsInteger(type))
                    writer.WriteInteger(Convert.ToInt64(item));
                else
                    throw new NotSupportedException("No ASN.1 mapping for field " + field.Name + " of type " + type);
            }
            writer.PopSequence();
        }

        /// <summary>Reads a SEQUENCE into <paramref name="value"/>'s public fields.</summary>
        public static void Read(AsnReader reader, Asn1Type value)
        {
            AsnReader sequence = reader.ReadSequence();
            foreach (FieldInfo field in Fields(value.GetType()))
            {
                System.Type type = field.FieldType;
                if (type == typeof(bool))
                    field.SetValue(value, sequence.ReadBoolean());
                else if (type == typeof(string))
                    field.SetValue(value, sequence.ReadCharacterString(UniversalTagNumber.UTF8String));
                else if (type == typeof(byte[]))
                    field.SetValue(value, sequence.ReadOctetString());
                else if (typeof(Asn1Type).IsAssignableFrom(type))
                {
                    var nested = (Asn1Type)Activator.CreateInstance(type);
                    Read(sequence, nested);
                    field.SetValue(value, nested);
                }
                else if (IsInteger(type))
                    field.SetValue(value, Convert.ChangeType((long)sequence.ReadInteger(), type));
                else
                    throw new NotSupportedException("No ASN.1 mapping for field " + field.Name + " of type " + type);
            }
            sequence.ThrowIfNotEmpty();
        }

        private static FieldInfo[] Fields(System.Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken).ToArray();
        }

        private static bool IsInteger(System.Type type)
        {
            return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte);
        }
    }
}

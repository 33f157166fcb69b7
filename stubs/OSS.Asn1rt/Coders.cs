// Stand-in for the ASN.1 runtime's encoder and decoder interfaces and their BER implementations (System.Formats.Asn1).
using System;
using System.Collections;
using System.Formats.Asn1;
using OSS.Asn1rt.Type;
using OSS.Asn1rt.Util;

namespace OSS.Asn1rt
{
    public interface IEncoder
    {
        void SetProperties(Hashtable properties);

        /// <summary>Encodes <paramref name="value"/>; the encoding is then in <see cref="Data"/>.</summary>
        void Encode(Asn1Type value);

        byte[] Data { get; }
    }

    public interface IDecoder
    {
        void SetProperties(Hashtable properties);

        /// <summary>Fills <paramref name="value"/>'s fields from <paramref name="data"/>.</summary>
        void Decode(byte[] data, Asn1Type value);
    }

    internal sealed class BerEncoder : IEncoder
    {
        public byte[] Data { get; private set; }

        /// <summary>The encoder's one property, validating, asks for the checks the BER writer always makes.</summary>
        public void SetProperties(Hashtable properties)
        {
        }

        public void Encode(Asn1Type value)
        {
            var writer = new AsnWriter(AsnEncodingRules.BER);
            BerFields.Write(writer, value);
            Data = writer.Encode();
        }
    }

    internal sealed class BerDecoder : IDecoder
    {
        private Hashtable properties = new Hashtable();

        public void SetProperties(Hashtable properties)
        {
            this.properties = (Hashtable)properties.Clone();
        }

        /// <summary>A validating decoder refuses data left over after the value.</summary>
        public void Decode(byte[] data, Asn1Type value)
        {
            var reader = new AsnReader(data, AsnEncodingRules.BER);
            BerFields.Read(reader, value);
            if ("true".Equals(properties["validating"] as string, StringComparison.OrdinalIgnoreCase))
                reader.ThrowIfNotEmpty();
        }
    }
}

// Stand-in for the ASN.1 runtime's factory: encoding rules, the properties each accepts, BER encoders and decoders.
using System;
using System.Collections.Generic;

namespace OSS.Asn1rt
{
    public static class Asn1Factory
    {
        public const string BER = "BER";

        private static readonly string[] EncoderProperties = { "validating" };
        private static readonly string[] DecoderProperties = { "validating", "resolvingContent" };
        private static readonly string[] TypeProperties = { "preEncodingForConstructedOf", "postDecodingForConstructedOf" };

        private static readonly HashSet<string> Enabled = new HashSet<string>();

        /// <summary>Makes the rules available to <see cref="createEncoder"/> and <see cref="createDecoder"/>.</summary>
        public static void enableEncodingRules(string encodingRules)
        {
            lock (Enabled)
                Enabled.Add(checkEncodingRules(encodingRules));
        }

        /// <summary>The rules' canonical name; only BER is supported.</summary>
        public static string checkEncodingRules(string encodingRules)
        {
            if (!BER.Equals(encodingRules, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Unsupported encoding rules: " + encodingRules);
            return BER;
        }

        public static void checkEncoderProperty(string property, string encodingRules)
        {
            Check(EncoderProperties, property, encodingRules, "encoder");
        }

        public static void checkDecoderProperty(string property, string encodingRules)
        {
            Check(DecoderProperties, property, encodingRules, "decoder");
        }

        public static void checkTypeProperty(string property, string encodingRules)
        {
            Check(TypeProperties, property, encodingRules, "type");
        }

        public static IEncoder createEncoder(string encodingRules)
        {
            CheckEnabled(encodingRules);
            return new BerEncoder();
        }

        public static IDecoder createDecoder(string encodingRules)
        {
            CheckEnabled(encodingRules);
            return new BerDecoder();
        }

        private static void CheckEnabled(string encodingRules)
        {
            lock (Enabled)
            {
                if (!Enabled.Contains(checkEncodingRules(encodingRules)))
                    throw new InvalidOperationException("Encoding rules not enabled: " + encodingRules);
            }
        }

        private static void Check(string[] known, string property, string encodingRules, string kind)
        {
            checkEncodingRules(encodingRules);
            if (Array.IndexOf(known, property) < 0)
                throw new ArgumentException("Unknown " + kind + " property for " + encodingRules + ": " + property);
        }
    }
}

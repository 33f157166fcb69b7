// Stand-in for the ASN.1 runtime's base of generated types: a type's public fields, in declaration order, are its SEQUENCE.
namespace OSS.Asn1rt.Type
{
    /// <summary>
    /// Base of the ASN.1 types the BER encoder and decoder handle. A derived type's public instance fields, in the order
    /// they are declared, are the components of its SEQUENCE: integers, booleans, strings, byte arrays and nested types.
    /// </summary>
    public abstract class Asn1Type
    {
    }
}

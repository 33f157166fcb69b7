/*
 * Holds process-wide settings for BER encoding and decoding through Asn1Factory and hands out
 * encoders and decoders configured with them. Property setters have Asn1Factory check each name
 * against the current encoding rules before storing it in shared hashtables. Each Create call
 * re-enables BER and applies the current property table. All state is static, so every caller
 * shares one configuration.
 */
using OSS.Asn1rt.Util;
using OSS.Asn1rt;
using System.Collections;
using System;

namespace ber {
    public class XsdFactory {
		private static String   _encodingRules = "BER";
		private static Hashtable _encoderProperties_BER = new Hashtable();
		private static Hashtable _decoderProperties_BER = new Hashtable();
		/// <summary>
		/// The active tables start as the BER tables, and only the EncodingRules setter reassigns
		/// them.
		/// </summary>
		private static Hashtable _encoderProperties = _encoderProperties_BER;
		private static Hashtable _decoderProperties = _decoderProperties_BER;
		private static Hashtable _typeProperties = new Hashtable();
		
		/// <summary>
		/// Cached boolean copies of the two type properties, updated only by SetTypeProperty. Both
		/// start false, matching the strings placed in the table.
		/// </summary>
		private static bool _isPreEncodingForConstructedOf;
		private static bool _isPostDecodingForConstructedOf;
		
		
		/// <summary>
		/// Enables BER only, whatever EncodingRules holds.
		/// </summary>
		public static void Init() {
			Asn1Factory.enableEncodingRules("BER");

		}

		/// <summary>
		/// Sets the defaults before first use: validation on for both directions, content resolving
		/// on for decoding, and both constructed-of properties off.
		/// </summary>
		static XsdFactory() {
			_encoderProperties_BER["validating"] = "true";
			_decoderProperties_BER["resolvingContent"] = "true";
			_decoderProperties_BER["validating"] = "true";
			
			_typeProperties["preEncodingForConstructedOf"] = "false";
			_typeProperties["postDecodingForConstructedOf"] = "false";
		}
		
	    public static String EncodingRules {
		    get	{
				return _encodingRules;
			}
			// The name is checked by Asn1Factory.checkEncodingRules, and the returned form is
			// stored. For BER the BER tables become active; for any other name the previous tables
			// stay in use.
			set {
				Init();
				String encodingRules = Asn1Factory.checkEncodingRules(value);
				_encodingRules = encodingRules;
				if("BER".Equals(encodingRules)	)
				{
					_encoderProperties = _encoderProperties_BER;
			    	_decoderProperties = _decoderProperties_BER;
				}
			}
		}
		
	    public static void SetEncoderProperty(String property, String val) {
			Asn1Factory.checkEncoderProperty(property, _encodingRules);
			// Writes into whichever encoder table is active, which is the shared BER table under
			// BER.
			_encoderProperties[property] = val;
	    }
	    
	    public static String GetEncoderProperty(String property) {
			Asn1Factory.checkEncoderProperty(property, _encodingRules);
			// A property that was never set returns null, since Hashtable yields null for a
			// missing key.
			return (String)_encoderProperties[property];
	    }
	    
	    public static void SetDecoderProperty(String property, String val) {
			Asn1Factory.checkDecoderProperty(property, _encodingRules);
			_decoderProperties[property] = val;
		}
	
	    public static String GetDecoderProperty(String property) {
			Asn1Factory.checkDecoderProperty(property, _encodingRules);
			return (String)_decoderProperties[property];
	    }
	    
	    public static void SetTypeProperty(String property, String val) {
			Asn1Factory.checkTypeProperty(property, _encodingRules);
			_typeProperties[property] = val;
			
			// Mirrors the two known type properties into the cached flags. Boolean.Parse accepts
			// only true or false in any case, and it runs after the string is already stored in
			// the table.
			if("postDecodingForConstructedOf".Equals(property))
				_isPostDecodingForConstructedOf = Boolean.Parse(val);
			else if("preEncodingForConstructedOf".Equals(property))
				_isPreEncodingForConstructedOf = Boolean.Parse(val);
	    }
	    
	    public static String GetTypeProperty(String property) {
			Asn1Factory.checkTypeProperty(property, _encodingRules);
			return (String)_typeProperties[property];
		}
	
	    /// <summary>
	    /// Each call builds a new decoder for the current rules and hands it the shared decoder
	    /// property table.
	    /// </summary>
	    public static IDecoder CreateDecoder() {
			Init();
			IDecoder d = Asn1Factory.createDecoder(_encodingRules);
			d.SetProperties(_decoderProperties);
			return d;
		}
	
	    public static IEncoder CreateEncoder() {
			Init();
			IEncoder e = Asn1Factory.createEncoder(_encodingRules);
			e.SetProperties(_encoderProperties);
			return e;
		}
	
	    /// <summary>
	    /// Reads the cached flag rather than the table, so it reflects only values set through
	    /// SetTypeProperty.
	    /// </summary>
	    public static bool IsPreEncodingForConstructedOf()
	    {
	        return _isPreEncodingForConstructedOf;
	    }

	    public static bool IsPostDecodingForConstructedOf()
	    {
	        return _isPostDecodingForConstructedOf;
	    }
	
	}
}

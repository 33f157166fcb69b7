using System.ComponentModel;
using System;
using Talrotro.Util.Api.DataTypes;
using Talrotro.OfficeTools.DataModel.Charts;

namespace Talrotro.OfficeTools.DataModel.Charts
{
  /// <summary>
  /// Lets an IField property expand in a property editor and show its mnemonic as text.
  /// </summary>
  public class FieldOptionsConverter: ExpandableObjectConverter
  {
    #region Overrides

    /// <summary>
    /// Whether conversion to the destination type (e.g. IField) is supported
    /// </summary>
    /// <param name="context"></param>
    /// <param name="destinationType"></param>
    /// <returns></returns>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(IField))
      {
        return true;
      }
      return base.CanConvertTo(context, destinationType);
    }


    /// <summary>
    /// Convert an IField to a destination type (i.e. a string, its mnemonic)
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value"></param>
    /// <param name="destinationType"></param>
    /// <returns></returns>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) && value is IField)
      {
        return ((IField)value).Mnemonic;
      }
      if (destinationType == typeof(IField) && value is IField)
      {
        // An IField is already the requested type, so it is returned as is.
        return value;
      }
      // Anything else, such as a non-IField value, falls back to the base conversion.
      return base.ConvertTo(context, culture, value, destinationType);
    }
    /// <summary>
    /// Whether conversion from the source type (e.g. string) is supported
    /// </summary>
    /// <param name="context"></param>
    /// <param name="sourceType"></param>
    /// <returns></returns>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
      {
        return true;
      }
      return base.CanConvertFrom(context, sourceType);
    }
    /// <summary>
    /// Convert from a source type object (e.g string) to an IField object.  Note that this Convert method is related to the CanConvertFrom method which determines whether we can convert from one type to another.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      if (value is string)
      {

        try
        {
          // Any failure while building from the text becomes an ArgumentException that names the
          // input.
          return new FakeField((string)value);
        }
        catch
        {
          throw new ArgumentException("Can not convert '" + (string)value + "' to type IField");
        }

      }

      // Non-string values, including null, go to the base converter, which throws
      // NotSupportedException for types it can't handle.
      return base.ConvertFrom(context, culture, value);
    }
    #endregion
  }
}

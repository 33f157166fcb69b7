// Stand-in for the terminal API's ScalingFactor: the positive factor a fundamentals report's values are divided by.
using System.Globalization;

namespace Talrotro.Util.Api.DataTypes
{
    public class ScalingFactor
    {
        public const double DefaultValue = 1.0;

        public ScalingFactor(double value)
        {
            Value = value;
        }

        public double Value { get; private set; }

        public bool IsScalingFactorValid
        {
            get { return Value > 0; }
        }

        /// <summary>Parses a number; zero is taken only when <paramref name="allowZero"/> is set, a negative never.</summary>
        public static bool TryParseStringValue(string text, bool allowZero, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                && (value > 0 || (allowZero && value == 0));
        }
    }
}

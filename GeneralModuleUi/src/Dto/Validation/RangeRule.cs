using System;
using System.Globalization;
using GeneralModuleUi.Resources;

namespace GeneralModuleUi.Dto.Validation
{
    /// <summary>
    /// Keeps the value of one property within a range. Each bound counts as inside unless it is
    /// excluded.
    /// </summary>
    public class RangeRule<T>
    {
        private readonly string _displayName;
        private readonly double _minimum;
        private readonly double _maximum;
        private readonly Func<T, float> _value;
        private readonly bool _includeMinimum;
        private readonly bool _includeMaximum;

        public RangeRule(string propertyName, string displayName, double minimum, double maximum,
            Func<T, float> value, bool includeMinimum, bool includeMaximum)
        {
            PropertyName = propertyName;
            _displayName = displayName;
            _minimum = minimum;
            _maximum = maximum;
            _value = value;
            _includeMinimum = includeMinimum;
            _includeMaximum = includeMaximum;
        }

        public string PropertyName { get; }

        /// <summary>
        /// Null when the value is within the range, otherwise the message to show. NaN, the value
        /// of empty input, is outside every range.
        /// </summary>
        public string Apply(T viewModel)
        {
            double value = _value(viewModel);
            var isAboveMinimum = _includeMinimum ? value >= _minimum : value > _minimum;
            var isBelowMaximum = _includeMaximum ? value <= _maximum : value < _maximum;

            return isAboveMinimum && isBelowMaximum
                ? null
                : string.Format(CultureInfo.CurrentCulture, Localization.RangeRuleError, _displayName, _minimum, _maximum);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GeneralModuleUi.Dto.Validation
{
    /// <summary>
    /// The validation rules of a view model, several per property if need be.
    /// </summary>
    public class RuleCollection<T> : Collection<RangeRule<T>>
    {
        public void AddRange(string propertyName, string displayName, double minimum, double maximum,
            Func<T, float> value, bool includeMinimum = true, bool includeMaximum = true)
        {
            Add(new RangeRule<T>(propertyName, displayName, minimum, maximum, value, includeMinimum, includeMaximum));
        }

        /// <summary>
        /// The messages of the rules of propertyName that the view model breaks; empty when it is
        /// valid.
        /// </summary>
        public IEnumerable<string> Apply(T viewModel, string propertyName)
        {
            return this.Where(rule => rule.PropertyName == propertyName)
                .Select(rule => rule.Apply(viewModel))
                .Where(error => error != null);
        }
    }
}

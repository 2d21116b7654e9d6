/*
 * Validates on every property set: each SetProperty call queues a check of all rules on the thread
 * pool, errors are kept per property under a lock, and ErrorsChanged reports each update. A
 * FloatDataModel overload takes typed text and stores both the parsed number and a display string,
 * so partial input stays visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Dto.Validation;
using Prism.Mvvm;

namespace GeneralModuleUi.Mvvm.Module.ViewModel
{
    public abstract class AbstractNotifyDataErrorInfoViewModel<TViewModel> :
        BindableBase,
        INotifyDataErrorInfo where TViewModel : AbstractNotifyDataErrorInfoViewModel<TViewModel>
    {
        /// <summary>
        /// Errors per property name; also the lock object for the error checks and GetErrors.
        /// </summary>
        private readonly IDictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();
        protected readonly RuleCollection<TViewModel> Rules = new RuleCollection<TViewModel>();

        protected AbstractNotifyDataErrorInfoViewModel()
        {
        }

        /// <summary>
        /// Returns false without touching storage when the text neither parses nor is empty or the
        /// bare negative sign. Examples with . as separator: "1." parses to 1, and Representation
        /// becomes "1" and then "1."; "-" stores NaN and shows "-"; "1.50" stores 1.5 but shows
        /// "1.50".
        /// </summary>
        protected bool SetProperty(ref FloatDataModel storage, string value)
        {
            string negativeSign = CultureInfo.CurrentCulture.NumberFormat.NegativeSign;
            value = LimitDecimalPlaces(value);
            float newValue = float.TryParse(value, out float res) ? res : float.NaN;

            if (newValue.Equals(float.NaN) && !string.IsNullOrEmpty(value) && !value.Equals(negativeSign))
            {
                return false;
            }

            storage.Representation = float.IsNaN(newValue) ? string.Empty : newValue.ToString("G", CultureInfo.CurrentCulture);
            HandleSpecialCharacters(storage, value, newValue, negativeSign);
            float dataStorage = storage.Value;
            // Value is a member of storage, so it goes through a local for the ref call, which
            // also queues the rule checks.
            bool isPropUpdated = SetProperty(ref dataStorage, newValue, null);
            storage.Value = dataStorage;
            return isPropUpdated;
        }

        private void HandleSpecialCharacters(FloatDataModel storage, string value, float newValue, string negativeSign)
        {
            string decimalSeperator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (value.Contains(decimalSeperator) && !float.IsNaN(newValue))
            {
                if (value.EndsWith(decimalSeperator))
                {
                    storage.Representation += decimalSeperator;
                }

                if (Math.Abs(newValue) <= 0f)
                {
                    storage.Representation = value;
                }

                if (value.EndsWith("0"))
                {
                    storage.Representation = value;
                }
            }

            if (value.StartsWith(negativeSign) && !storage.Representation.Contains(negativeSign))
            {
                storage.Representation = storage.Representation.Insert(0, negativeSign);
            }
        }

        /// <summary>
        /// Splits on the first character of the decimal separator. With more than seven digits
        /// after it, the number is parsed and rounded to seven places, so "0.123456789" becomes
        /// "0.1234568".
        /// </summary>
        private string LimitDecimalPlaces(string value)
        {
            string[] values = value.Split(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0]);
            if (values.Length > 1 && values[1].Length > 7)
            {
                if (!float.TryParse(value, out float result) || float.IsNaN(result))
                {
                    return value;
                }

                return Math.Round(result, 7).ToString(CultureInfo.CurrentCulture);
            }

            return value;
        }

        protected override bool SetProperty<T>(ref T storage, T value, string propertyName = null)
        {
            bool isPropUpdated = base.SetProperty(ref storage, value, propertyName);
            // Runs whether or not the value changed; the result returns before the checks finish,
            // so errors appear later, on a thread-pool thread.
            Task.Run(() => ApplyRules());

            return isPropUpdated;
        }

        /// <summary>
        /// A copy, taken under the lock that the rule checks on the thread pool also take.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            lock (_errors)
            {
                return propertyName != null && _errors.ContainsKey(propertyName) ? _errors[propertyName].ToList() : Enumerable.Empty<object>();
            }
        }

        private void ApplyRules()
        {
            // One pass per rule, so a property named by several rules is checked that many times.
            for (int i = 0; i < Rules.Count; ++i)
            {
                ApplyRules(Rules[i].PropertyName);
            }
        }

        protected bool IsValid(params string[] propertyNames)
        {
            // Runs on the caller's thread and stops at the first invalid name, leaving later names
            // unchecked; no names means true.
            return propertyNames.All(ApplyRules);
        }

        private bool ApplyRules(string propertyName)
        {
            // Rules are evaluated outside the lock, so when checks overlap, the one that writes
            // last decides the stored errors.
            var errors = Rules.Apply((TViewModel)this, propertyName).ToList();
            lock (_errors)
            {
                if (errors.Count > 0)
                {
                    // ErrorsChanged is raised while the lock is held, on whatever thread ran the
                    // check.
                    PropagateError(propertyName, errors);
                }
                else if (_errors.ContainsKey(propertyName))
                {
                    // Only a property that had errors is cleared, so passing properties raise no
                    // event.
                    ClearError(propertyName);
                }
            }

            return errors.Count == 0;
        }

        private void ClearError(string propertyName)
        {
            _errors.Remove(propertyName);
            OnErrorsChanged(propertyName);
        }

        private void PropagateError(string propertyName, IList<string> errors)
        {
            // The existing list is refilled rather than replaced; GetErrors hands out copies of it.
            if (_errors.ContainsKey(propertyName))
            {
                _errors[propertyName].Clear();
            }
            else
            {
                _errors.Add(propertyName, new List<string>());
            }

            _errors[propertyName].AddRange(errors);
            OnErrorsChanged(propertyName);
        }

        private void OnErrorsChanged([CallerMemberName] string propertyName = null)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public bool HasErrors
        {
            get { return _errors.Count > 0; }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
    }
}

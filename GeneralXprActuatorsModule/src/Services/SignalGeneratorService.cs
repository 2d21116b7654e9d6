/*
 * Builds drive-current waveforms for an XPR actuator modelled as a damped resonator. A wanted
 * displacement d(t) becomes current (d'' + (ω/Q)·d' + ω²·d) / (SAM·ω²), where ω is 2π times the
 * resonance frequency. A square waveform joins an up transition, a positive hold, a down
 * transition and a negative hold, then rotates by the phase. Its transition follows either a
 * closed-form trajectory or an odd polynomial solved from a small linear system. A circular
 * waveform drives an oversampled sinusoid averaged back down. Time axes are in milliseconds.
 */
namespace GeneralXprActuatorsModule.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using GeneralModuleCore.Resources;
    using log4net;
    using MathNet.Numerics;
    using MathNet.Numerics.LinearAlgebra;
    using MathNet.Numerics.Statistics;

    /// <summary>
    ///     Signal generation service for XPR
    /// </summary>
    public class SignalGeneratorService : ISignalGeneratorService
    {
        /// <summary>
        ///     The logger <see cref="ILog" />
        /// </summary>
        private static readonly ILog Logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <inheritdoc />
        public GeneratedWaveformDto GenerateSquareWaveformWithGainOffset(int frequency, double displacement, double transitionTime, double xprSam, double xprResonanceFrequency, double xprQFactor, double phase, double gain, double offset, int polynomialOrder = 0, float samplingFrequency = 10000)
        {
            var waveform = this.GenerateSquareWaveform(frequency, displacement, transitionTime, xprSam, xprResonanceFrequency, xprQFactor, phase, polynomialOrder, samplingFrequency);
            // Only the current is scaled; the returned up and down transitions are the unscaled
            // ones.
            var axisCurrent = waveform.Waveform.current.Select(currentValue => (currentValue*gain) + offset).ToList();
            return new GeneratedWaveformDto((waveform.Waveform.time, axisCurrent), waveform.UpTransition, waveform.DownTransition);
        }

        /// <inheritdoc />
        public (List<double> time, List<double> current) GenerateCircularWaveformWithGainOffset(int frequency, double radius, double xprSam, double xprResonanceFrequency, double xprQFactor, double phaseDeg, double gain, double offset, int antialiasingFactor = 1, float samplingFrequency = 10000)
        {
            var circularWaveform = this.GenerateCircularWaveform(frequency, radius, xprSam, xprResonanceFrequency, xprQFactor, phaseDeg, antialiasingFactor, samplingFrequency);
            circularWaveform.current = circularWaveform.current.Select(currentValue => currentValue * gain + offset).ToList();
            return circularWaveform;
        }

        /// <inheritdoc />
        public (List<double> time, List<double> current) GenerateCircularWaveform(int frequency, double radius, double xprSam, double xprResonanceFrequency, double xprQFactor, double phaseDeg, int antialiasingFactor = 1, float samplingFrequency = 10000)
        {
            // Samples are first computed at samplingFrequency times antialiasingFactor and
            // averaged back down further on.
            var stepSize = samplingFrequency * antialiasingFactor;
            var periodS = 1 / (double)frequency;
            // One period holds (int)stepSize / frequency samples, ending one step before the
            // period so the next period does not repeat its first point. For 10000 Hz, factor 1
            // and 100 Hz, that gives 100 phases 0.1 ms apart, each shifted by phaseDeg converted
            // to radians.
            var phases = Generate.LinearSpaced((int)stepSize / frequency, 0, periodS - 1d / stepSize).Select(times => (times * 2 * Math.PI) / periodS + (phaseDeg * (Math.PI / 180.0))).ToList();
            // d0, d1 and d2 are the displacement radius·sin and its exact first and second time
            // derivatives at angular rate 2π/period.
            var d0 = phases.Select(ph => Math.Sin(ph) * radius).ToList();
            var d1 = phases.Select(ph => 2 * Math.PI / periodS * radius * Math.Cos(ph)).ToList();
            var d2 = phases.Select(ph => -(Math.Pow((2 * Math.PI) / periodS, 2) * radius * Math.Sin(ph))).ToList();
            var resonanceFrequency = 2 * Math.PI * xprResonanceFrequency;
            // Applies the resonator formula sample by sample, with ω as the angular resonance
            // frequency.
            var circularWaveformWithAntialiasing = d2.Select((d2Element, index) => (d2Element + (resonanceFrequency / xprQFactor) * d1[index] + resonanceFrequency * resonanceFrequency * d0[index]) / (xprSam * resonanceFrequency * resonanceFrequency)).ToList();
            // Drops trailing samples that do not fill a whole group, then replaces each group of
            // antialiasingFactor samples with its mean. For 203 samples and factor 2, 202 are kept
            // and 101 values remain.
            var circularWaveform = SplitList(circularWaveformWithAntialiasing.Take(circularWaveformWithAntialiasing.Count / antialiasingFactor * antialiasingFactor).ToList(), antialiasingFactor).Select(list => list.Mean()).ToList();
            // Unlike the phases, this time axis includes both ends: it runs from 0 to the full
            // period in milliseconds.
            return (time: Generate.LinearSpaced(circularWaveform.Count, 0, periodS * 1000).ToList(), current: circularWaveform);
        }

        /// <summary>
        ///     Sets a list into lists of size nSize.
        /// </summary>
        /// <param name="list">list to split</param>
        /// <param name="nSize">size of each list</param>
        /// <returns>list of lists of size nSize.</returns>
        public static List<List<double>> SplitList(List<double> list, int nSize = 2)
        {
            var splittedList = new List<List<double>>();
            for (var i = 0; i < list.Count; i += nSize)
            {
                // The last group takes whatever is left, so 5 items with nSize 2 give groups of 2,
                // 2 and 1.
                splittedList.Add(list.GetRange(i, Math.Min(nSize, list.Count - i)));
            }

            return splittedList;
        }

        /// <inheritdoc />
        public GeneratedWaveformDto GenerateSquareWaveform(int frequency, double displacement, double transitionTime, double xprSam, double xprResonanceFrequency, double xprQFactor, double phase, int polynomialOrder = 0, float samplingFrequency = 10000)
        {
            // The converted transition time is used only by the polynomial branch; the analytical
            // branch keeps the time as given.
            var t100 = this.TranslateT75ToT100(transitionTime, polynomialOrder);

            if (polynomialOrder <= 0)
            {
                return this.GenerateAnalyticalWaveform(frequency, displacement, transitionTime, xprSam, xprResonanceFrequency, xprQFactor, phase, samplingFrequency);
            }

            // Only odd powers are used, so order 5 gives 3 coefficients (powers 1, 3 and 5) and
            // order 7 gives 4. Integer division makes order 6 behave like order 5.
            var pOrderHalf = (GetValidPolynomialOrder(polynomialOrder) + 1) / 2;

            var coefficients = this.CalculateLinearEquationMatrix(pOrderHalf);
            var rightSide = CreateRightSideRows(pOrderHalf);
            // The solution gives the coefficients of p(x) = Σ a_k·x^(2k+1) with p(1) = 1 and its
            // first n−1 derivatives at 1 equal to zero. For n = 3 this is 15/8·x − 5/4·x³ +
            // 3/8·x⁵.
            var answer = coefficients.Solve(rightSide);

            return this.GenerateAnalyticalWaveformPolyN(frequency, displacement, t100, xprSam, xprResonanceFrequency, xprQFactor, phase, samplingFrequency, answer);
        }

        /// <summary>
        /// Returns the unit vector [1, 0, …, 0]: the polynomial value at the end must be 1, and
        /// each derivative there must be 0.
        /// </summary>
        private static Vector<double> CreateRightSideRows(int n)
        {
            var rowValues = new double[n];
            foreach (var outerIndex in Enumerable.Range(0, n))
            {
                if (outerIndex == 0)
                {
                    rowValues[outerIndex] = 1;
                }
                else
                {
                    rowValues[outerIndex] = 0;
                }
            }

            return Vector<double>.Build.Dense(rowValues);
        }

        /// <summary>
        /// Row r, column c holds the coefficient left after differentiating x^(2c+1) r times and
        /// setting x = 1. That is e·(e−1)·…·(e−r+1) with e = 2c+1, or 0 when r exceeds e. For n = 3
        /// the rows are [1,1,1], [1,3,5] and [0,6,20].
        /// </summary>
        private Matrix<double> CalculateLinearEquationMatrix(int n)
        {
            var coefficients = new double[n, n];
            foreach (var outerIndex in Enumerable.Range(0, n))
            {
                foreach (var innerIndex in Enumerable.Range(0, n))
                {
                    double exponent = 2 * innerIndex + 1;
                    if (outerIndex > exponent)
                    {
                        coefficients[outerIndex, innerIndex] = 0;
                        continue;
                    }

                    double product = 1;
                    foreach (var i in Enumerable.Range(0, outerIndex))
                    {
                        product *= (exponent - i);
                    }

                    coefficients[outerIndex, innerIndex] = product;
                }
            }

            return Matrix<double>.Build.DenseOfArray(coefficients);
        }

        private int GetValidPolynomialOrder(int polynomialOrder)
        {
            if (polynomialOrder < 5)
            {
                Logger.Info("Polynomial order must be 5 or higher. Calculating waveform for polynomial order 5.");
            }

            // Orders below 5 are raised to 5 after an info log entry.
            return Math.Max(polynomialOrder, 5);
        }

        private GeneratedWaveformDto GenerateAnalyticalWaveform(int frequency, double displacement, double transitionTime, double xprSam, double xprResonanceFrequency, double xprQFactor, double phase, float samplingFrequency)
        {
            var period = this.CalculateAnalyticalWaveformParameters(frequency, displacement, transitionTime, xprSam, samplingFrequency, out var numberSamplesHold, out var holdCurrent, out var transitionTimes);
            // The transition time arrives in milliseconds and is passed on in seconds.
            var upTransitions = this.OptimumFormula(transitionTimes, displacement, transitionTime / 1000, xprResonanceFrequency, xprQFactor, xprSam);
            // Negating the transition time flips the sign of every term of the formula, so the
            // down transition is the up transition negated sample by sample.
            var downTransition = this.OptimumFormula(transitionTimes, displacement, -transitionTime / 1000, xprResonanceFrequency, xprQFactor, xprSam);
            return new GeneratedWaveformDto(GenerateBothAxis(phase, upTransitions, holdCurrent, numberSamplesHold, downTransition, period), upTransitions.ToList(), downTransition.ToList());
        }

        private GeneratedWaveformDto GenerateAnalyticalWaveformPolyN(int frequency, double displacement, double transitionTime, double xprSam, double xprResonanceFrequency, double xprQFactor, double phase, float samplingFrequency, Vector<double> polynomial)
        {
            var period = this.CalculateAnalyticalWaveformParameters(frequency, displacement, transitionTime, xprSam, samplingFrequency, out var numberSamplesHold, out var holdCurrent, out var transitionTimes);
            var upTransitions = this.OptimumFormulaPolyN(transitionTimes, displacement, transitionTime / 1000, xprResonanceFrequency, xprQFactor, xprSam, polynomial);
            var downTransition = this.OptimumFormulaPolyN(transitionTimes, displacement, -transitionTime / 1000, xprResonanceFrequency, xprQFactor, xprSam, polynomial);
            return new GeneratedWaveformDto(GenerateBothAxis(phase, upTransitions, holdCurrent, numberSamplesHold, downTransition, period), upTransitions.ToList(), downTransition.ToList());
        }

        private double[] OptimumFormulaPolyN(
            double[] time,
            double displacement,
            double transitionTime,
            double resonanceFrequency,
            double qFactor,
            double samSensitivity,
            Vector<double> polynomial)
        {
            // listA scales each coefficient so that d(t) = displacement·p(t/halfTi). Because t
            // runs over [−halfTi, halfTi), the trajectory goes from −displacement towards
            // +displacement and meets both hold levels with zero slope.
            var halfTi = transitionTime / 2;
            var polyHalf = polynomial.Count;
            var listA = polynomial
                .Select((poly, index) => (poly * displacement) / Math.Pow(halfTi, 2 * index + 1)).ToArray();
            var listD = Enumerable.Repeat(0.0, time.Length).ToArray();
            var listDdot = Enumerable.Repeat(0.0, time.Length).ToArray();
            var listDdoubledot = Enumerable.Repeat(0.0, time.Length).ToArray();
            foreach (var index in Enumerable.Range(0, polyHalf))
            {
                if ((2 * index) + 1 >= 0)
                {
                    listD = time.Select((tim, index2) => listD[index2] + (listA[index] * Math.Pow(tim, (2 * index) + 1))).ToArray();
                }

                if (2 * index >= 0)
                {
                    listDdot = time.Select((tim, index2) => listDdot[index2] + (((2 * index) + 1) * listA[index] * Math.Pow(tim, 2 * index))).ToArray();
                }

                // The linear term has no second derivative, so index 0 adds nothing here.
                if ((2 * index) - 1 >= 0)
                {
                    listDdoubledot = time.Select((tim, index2) => listDdoubledot[index2] + ((2 * index) + 1) * (2 * index) * listA[index] * Math.Pow(tim, (2 * index) - 1)).ToArray();
                }
            }

            resonanceFrequency = 2 * Math.PI * resonanceFrequency;
            // Turns the summed trajectory and its derivatives into current with the same resonator
            // formula as the other generators.
            return listD.Select((d, index) => listDdoubledot[index] + (resonanceFrequency / qFactor) * listDdot[index] + (resonanceFrequency * resonanceFrequency * d)).Select(cur => cur / (samSensitivity * resonanceFrequency * resonanceFrequency)).ToArray();
        }

        private static (List<double> time, List<double> current) GenerateBothAxis(double phase, double[] upTransitions, double holdCurrent, int numberSamplesHold, double[] downTransition, double period)
        {
            // Samples run in this order: up transition, positive hold, down transition, negative
            // hold.
            var axisCurrent = upTransitions.Concat(Enumerable.Repeat(holdCurrent, numberSamplesHold)).Concat(downTransition).Concat(Enumerable.Repeat(-holdCurrent, numberSamplesHold)).ToArray();
            // Phase is in degrees. A negative phase keeps its sign under %, so it is turned into
            // the same phase within one turn: -90 becomes 270.
            phase = phase % 360;
            if (phase < 0)
            {
                phase += 360;
            }
            // The array is rotated left so that the sample at this index comes first. With 166
            // samples and 90°, the index is Math.Round(41.5) = 42. A phase just under 360 can
            // round to the full length, which leaves the array unrotated.
            var phaseIndex = (int)Math.Round(phase / 360 * axisCurrent.Length);
            axisCurrent = GeneralModuleCoreConstants.SubArray(axisCurrent, phaseIndex, axisCurrent.Length - phaseIndex).Concat(GeneralModuleCoreConstants.SubArray(axisCurrent, 0, phaseIndex)).ToArray();
            // The time axis spans 0 to the period in milliseconds, both ends included, whatever
            // the sample count.
            var axisTime = Generate.LinearSpaced(axisCurrent.Length, 0, period * 1000).ToList();
            return (time: axisTime, current: axisCurrent.ToList());
        }

        private double CalculateAnalyticalWaveformParameters(int frequency, double displacement, double transitionTime, double xprSam, float samplingFrequency, out int numberSamplesHold, out double holdCurrent, out double[] transitionTimes)
        {
            var period = 1 / (double)frequency;
            // This is the number of samples in half a period. For 60 Hz at 10000 Hz, it is
            // Math.Round(83.33) = 83, and the trailing *2/2 leaves the value unchanged.
            var numberSamples = (int)(Math.Round(period * samplingFrequency / 2) * 2 / 2);
            // transitionTime is in milliseconds, so 2 ms at 10000 Hz gives 20 samples.
            var numberSamplesTransition = (int)Math.Round(transitionTime / 1000 * samplingFrequency);
            // If the transition is longer than half a period there is nothing left to hold, and
            // the hold segments are empty.
            numberSamplesHold = Math.Max(numberSamples - numberSamplesTransition, 0);
            // The hold level is the steady current for the full displacement, since the derivative
            // terms vanish there.
            holdCurrent = displacement / xprSam;
            transitionTimes = Generate.LinearSpaced(numberSamplesTransition + 1, -transitionTime / 2d, transitionTime / 2d);
            // The last of the numberSamplesTransition + 1 points is dropped, so the transition
            // covers [−T/2, T/2) without sharing its end sample with the hold. The times are
            // converted to seconds.
            transitionTimes = transitionTimes.Take(transitionTimes.Count() - 1).Select(value => value / 1000).ToArray();
            return period;
        }

        private double[] OptimumFormula(double[] time, double displacement, double transitionTime, double resonanceFrequency, double qFactor, double samSensitivity)
        {
            resonanceFrequency = 2 * Math.PI * resonanceFrequency;
            var phase = time.Select(timeVal => Math.PI * timeVal / transitionTime).ToArray();
            // The current follows d(t) = displacement·(2φ + sin 2φ)/π, with φ = π·t/T running over
            // [−π/2, π/2). The three summed terms are ω²·d, (ω/Q)·d' and d'', and the last step
            // divides by SAM·ω².
            return phase.Select(pha => Math.Pow(resonanceFrequency, 2) / Math.PI * (2 * pha + Math.Sin(2 * pha))).Select((current, index) => current + 4 * resonanceFrequency / (qFactor * transitionTime) * Math.Pow(Math.Cos(phase[index]), 2)).Select((current, index) => current - 4 * Math.PI / Math.Pow(transitionTime, 2) * Math.Sin(2 * phase[index])).Select(current => current * (displacement / samSensitivity / Math.Pow(resonanceFrequency, 2))).ToArray();
        }

        private double TranslateT75ToT100(double transitionTime, int polynomialOrder)
        {
            var conversionValues = new[] { 0.43775, 0.46125, 0.46125, 0.46125, 0.46125, 0.46125, 0.46125, 0.40175, 0.40175, 0.36025, 0.36025, 0.32925, 0.32925, 0.30525, 0.30525, 0.28575, 0.28575, 0.26975, 0.26975, 0.25625, 0.25625, 0.24425, 0.24425, 0.23375, 0.23375, 0.22475, 0.22475, 0.21675, 0.21675, 0.20925, 0.20925 };
            if (polynomialOrder > 30)
            {
                polynomialOrder = 30;
            }

            if (polynomialOrder <= 0)
            {
                polynomialOrder = 0;
            }

            // The order is clamped to 0..30 to index the 31-entry table. For order 5 the divisor
            // is 0.46125, so a 1 ms input gives about 2.168 ms.
            return transitionTime / conversionValues[polynomialOrder];
        }
    }
}

/*
 * Builds one period of a drive waveform, returned as a time axis in milliseconds and a matching
 * list of sample values. CalculateAnalyticalWaveformParameters splits the period into transition
 * and hold samples and yields the transition's sample times. The up and down transitions come from
 * the closed-form OptimumFormula or, for a positive polynomial order, from OptimumFormulaPolyN
 * with coefficients solved from a linear system. GenerateBothAxis joins transitions and holds,
 * rotates them by the phase and builds the time axis; GenerateWaveformWithGainOffset can then
 * scale and shift the values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics;
using System.Reflection;
using log4net;

namespace XprDriver.Services
{
    public class SignalGeneratorService : ISignalGeneratorService
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gain and offset act only on the sample values and not on the time axis; with gain 0.93
        /// and offset 0, a sample of 1.0 becomes 0.93.
        /// </summary>
        public (List<double>, List<double>) GenerateWaveformWithGainOffset(int frequency, double displacement, double transitionTime, double xprSam, double xprResonanceFrequency,
            double xprQFactor, double phase, double gain, double offset, int polynomialOrder = 0, int samplingFrequency = 10000)
        {
            (List<double>, List<double>) initialWaveform = GenerateWaveform(frequency, displacement, transitionTime, xprSam, xprResonanceFrequency, xprQFactor, phase, polynomialOrder, samplingFrequency);
            initialWaveform.Item2 = initialWaveform.Item2.Select(currentValue => currentValue * gain + offset).ToList();
            return initialWaveform;
        }

        public (List<double>, List<double>) GenerateWaveform(int frequency, double displacement, double transitionTime, double xprSam, double xprResonanceFrequency,
            double xprQFactor, double phase, int polynomialOrder = 0, int samplingFrequency = 10000)
        {
            // Only the polynomial path uses this converted time; the closed-form path receives the
            // caller's transitionTime as it is.
            double shapeT100 = TranslateT75ToT100(transitionTime, polynomialOrder);
            if (polynomialOrder <= 0)
            {
                return GenerateAnalyticalWaveform(frequency, displacement, transitionTime, xprSam, xprResonanceFrequency,
                    xprQFactor, phase, samplingFrequency);
            }

            // Only odd powers are used, so integer division maps an order to its count of odd
            // terms: order 5 gives 3 (t, t^3, t^5), 6 also gives 3, and 7 gives 4.
            int semiCircularizedPolynomialOrder = (GetValidPolynomialOrder(polynomialOrder) + 1) / 2;

            // Calculate system of linear equations
            Matrix<double> coefficientMatrix =
                CalculateLinearEquationMatrix(semiCircularizedPolynomialOrder);
            Vector<double> rightSideRows = CreateRightSideRows(semiCircularizedPolynomialOrder);

            // For n = 3 the system is c0+c1+c2 = 1, c0+3c1+5c2 = 0, 6c1+20c2 = 0, which solves to
            // 15/8, -5/4 and 3/8.
            Vector<double> polynomial = coefficientMatrix.Solve(rightSideRows);

            return GenerateAnalyticalWaveformPolyN(frequency, displacement, shapeT100, xprSam, xprResonanceFrequency,
                    xprQFactor, phase, samplingFrequency, polynomial);
        }

        /// <summary>
        /// Returns [1, 0, ..., 0]: the first equation fixes the polynomial's value at t = 1 to one,
        /// and the others set its derivatives there to zero.
        /// </summary>
        private static Vector<double> CreateRightSideRows(int n)
        {
            double[] rowValues = new double[n];
            foreach (int i in Enumerable.Range(0, n))
            {
                if (i == 0)
                {
                    rowValues[i] = 1.0;
                }
                else
                {
                    rowValues[i] = 0;
                }
            }

            return Vector<double>.Build.Dense(rowValues);
        }

        /// <summary>
        /// Entry [row, column] is the row-th derivative of t^(2*column+1) at t = 1, the product
        /// exponent*(exponent-1)*..., and is zero once the derivative order exceeds the exponent;
        /// for n = 3 the rows are [1,1,1], [1,3,5] and [0,6,20].
        /// </summary>
        private Matrix<double> CalculateLinearEquationMatrix(int n)
        {
            double[,] valueMatrix = new double[n, n];

            foreach (int row in Enumerable.Range(0, n))
            {
                foreach (int column in Enumerable.Range(0, n))
                {
                    double exponent = 2.0 * column + 1.0;
                    if (row > exponent)
                    {
                        valueMatrix[row, column] = 0.0;
                    }
                    else
                    {
                        double product = 1.0;
                        foreach (int i in Enumerable.Range(0, row))
                        {
                            product *= (exponent - i);
                        }

                        valueMatrix[row, column] = product;
                    }
                }
            }

            return Matrix<double>.Build.DenseOfArray(valueMatrix);
        }

        /// <summary>
        /// Orders below 5 are logged and replaced by 5. Only orders 1 to 4 get here to be raised,
        /// because zero and negative orders take the closed-form path.
        /// </summary>
        private int GetValidPolynomialOrder(int polynomialOrder)
        {
            if (polynomialOrder < 5)
            {
                Logger.Info("Polynomial order must be 5 or higher. Calculating waveform for polynomial order 5.");
            }

            return Math.Max(polynomialOrder, 5);
        }

        private (List<double>, List<double>) GenerateAnalyticalWaveform(int frequency, double displacement,
            double transitionTime, double xprSam, double xprResonanceFrequency, double xprQFactor, double phase,
            int samplingFrequency)
        {
            double period = CalculateAnalyticalWaveformParameters(frequency, displacement, transitionTime, xprSam,
                samplingFrequency, out int numberSamplesHold, out double holdCurrent, out double[] transitionTimes);

            // The down transition reuses the formula with a negated transition time, which mirrors
            // the curve into a move from +displacement to -displacement.
            double[] upTransitions = OptimumFormula(transitionTimes, displacement, transitionTime / 1000.0, xprResonanceFrequency, xprQFactor, xprSam);
            double[] downTransitions = OptimumFormula(transitionTimes, displacement, -transitionTime / 1000.0, xprResonanceFrequency, xprQFactor, xprSam);

            return GenerateBothAxis(phase, upTransitions, holdCurrent, numberSamplesHold, downTransitions, period);
        }

        private (List<double>, List<double>) GenerateAnalyticalWaveformPolyN(int frequency, double displacement,
            double transitionTime, double xprSam, double xprResonanceFrequency, double xprQFactor, double phase,
            int samplingFrequency, Vector<double> polynomial)
        {
            double period = CalculateAnalyticalWaveformParameters(frequency, displacement, transitionTime, xprSam,
                samplingFrequency, out int numberSamplesHold, out double holdCurrent, out double[] transitionTimes);

            double[] upTransitions = OptimumFormulaPolyN(transitionTimes, displacement, transitionTime / 1000.0, xprResonanceFrequency, xprQFactor, xprSam, polynomial);
            double[] downTransitions = OptimumFormulaPolyN(transitionTimes, displacement, -transitionTime / 1000.0, xprResonanceFrequency, xprQFactor, xprSam, polynomial);

            return GenerateBothAxis(phase, upTransitions, holdCurrent, numberSamplesHold, downTransitions, period);
        }

        private double[] OptimumFormulaPolyN(double[] time, double displacement, double transitionTime,
            double resonanceFrequency, double qFactor, double samSensitivity, Vector<double> polynomial)
        {
            // T is half the transition, in the seconds the sample times use, so the times run from
            // -T to just below T.
            double T = transitionTime / 2;
            int polynomialOrder = polynomial.Count;
            // Scaling each coefficient by displacement/T^(2k+1) stretches the normalized
            // polynomial to reach +/-displacement at t = +/-T. A negative T flips the sign of
            // every term, giving the down move.
            double[] listA = polynomial.Select((poly, index) => (poly * displacement) / Math.Pow(T, (2 * index + 1))).ToArray();

            // These arrays accumulate the position, velocity and acceleration term by term; each
            // pass builds a new array from the previous one.
            double[] valueEquation1 = Enumerable.Repeat(0.0, time.Length).ToArray();
            double[] valueEquation2 = Enumerable.Repeat(0.0, time.Length).ToArray();
            double[] valueEquation3 = Enumerable.Repeat(0.0, time.Length).ToArray();
            foreach (int i in Enumerable.Range(0, polynomialOrder))
            {
                if ((2 * i) + 1 >= 0)
                {
                    valueEquation1 = time.Select((tim, index) => valueEquation1[index] + listA[i] * Math.Pow(tim, (2 * i) + 1)).ToArray();
                }
                if ((2 * i) >= 0)
                {
                    valueEquation2 = time.Select((tim, index) => valueEquation2[index] + (2 * i + 1) * listA[i] * Math.Pow(tim, 2 * i)).ToArray();
                }
                if ((2 * i) - 1 >= 0)
                {

                    valueEquation3 = time.Select((tim, index) => valueEquation3[index] + (2 * i + 1) * (2 * i) * listA[i] * Math.Pow(tim, (2 * i) - 1)).ToArray();
                }
            }

            // With w as the angular frequency, the result is (x'' + (w/Q)x' + w^2 x)/(sam*w^2); at
            // rest at +/-displacement this equals the hold current.
            resonanceFrequency = 2 * Math.PI * resonanceFrequency;

            return valueEquation1.Select((d, index) => valueEquation3[index] + resonanceFrequency / qFactor * valueEquation2[index]
                + resonanceFrequency * resonanceFrequency * d).Select(cur => cur / (samSensitivity * resonanceFrequency * resonanceFrequency)).ToArray();
        }

        /// <summary>
        /// One period is built as up transition, hold at +holdCurrent, down transition, then hold
        /// at -holdCurrent. A hold count of zero leaves only the two transitions.
        /// </summary>
        private static (List<double>, List<double>) GenerateBothAxis(double phase, double[] upTransitions,
            double holdCurrent, int numberSamplesHold, double[] downTransition, double period)
        {
            double[] axisData = upTransitions.Concat(Enumerable.Repeat(holdCurrent, numberSamplesHold))
                .Concat(downTransition).Concat(Enumerable.Repeat(-holdCurrent, numberSamplesHold)).ToArray();

            phase = phase % 360.0;
            if (phase < 0)
            {
                phase += 360.0;
            }
            // Phase is first folded into [0, 360), so -90 becomes 270. The samples then rotate
            // left: 200 samples at 270 degrees give 150, so sample 150 comes first, and a shift
            // equal to the length leaves the order unchanged.
            int shifter = (int)Math.Round(phase / 360.0 * axisData.Length);

            axisData = XprDriver.Utils.XprConstants.SubArray(axisData, shifter, axisData.Length - shifter)
                .Concat(XprDriver.Utils.XprConstants.SubArray(axisData, 0, shifter)).ToArray();

            // This is the full period in milliseconds; the time axis spreads all samples evenly
            // from 0 to it, both ends included.
            double dtInMs = 1e3 * period;

            var timeAxis = Generate.LinearSpaced(axisData.Length, 0, dtInMs).ToList();
            var axis = axisData.ToList();

            return (timeAxis, axis);
        }

        private double CalculateAnalyticalWaveformParameters(int frequency, double displacement,
            double transitionTime, double xprSam, int samplingFrequency, out int numberSamplesHold,
            out double holdCurrent, out double[] transitionTimes)
        {
            double period = 1.0 / frequency;
            // This is the rounded sample count of half a period; 60 Hz at 10 kHz gives 83, so a
            // full period holds twice the larger of this and the transition count.
            int numberOfPointsCompleteWaveForm = (int)(Math.Round(period * samplingFrequency / 2.0) * 2.0 / 2.0);

            // A 2 ms transition at 10 kHz gives 20 samples, leaving a hold of 83 - 20 = 63; a
            // transition longer than half a period leaves no hold.
            int numberSamplesTransition = (int)Math.Round(transitionTime / 1000.0 * samplingFrequency);
            numberSamplesHold = Math.Max(numberOfPointsCompleteWaveForm - numberSamplesTransition, 0);

            holdCurrent = displacement / xprSam;

            // n+1 points from -T/2 to T/2 are made and the last is dropped, leaving n times
            // converted to seconds; 2 ms with 20 samples gives -0.001 to 0.0009 s.
            transitionTimes = Generate.LinearSpaced(numberSamplesTransition + 1, -transitionTime / 2.0,
                transitionTime / 2.0);
            transitionTimes = transitionTimes.Take(transitionTimes.Count() - 1).Select(value => value / 1000.0).ToArray();
            return period;
        }

        /// <summary>
        /// Closed-form shape x = (displacement/pi)(2p + sin 2p), with p = pi*t/transitionTime
        /// running from -pi/2 toward pi/2. The three terms are w^2 x, (w/Q)x' and x'' before
        /// scaling by displacement/(sam*w^2).
        /// </summary>
        private double[] OptimumFormula(double[] time, double displacement, double transitionTime,
            double resonanceFrequency, double qFactor, double samSensitivity)
        {
            resonanceFrequency = 2 * Math.PI * resonanceFrequency;
            double[] phase = time.Select(timeVal => Math.PI * timeVal / transitionTime).ToArray();
            return phase.Select(pha => (Math.Pow(resonanceFrequency, 2) / Math.PI) * (2.0 * pha + Math.Sin(2.0 * pha)))
                .Select((current, index) => current + 4.0 * resonanceFrequency / (qFactor * transitionTime) * Math.Pow(Math.Cos(phase[index]), 2.0))
                .Select((current, index) => current - 4.0 * Math.PI / Math.Pow(transitionTime, 2.0) * Math.Sin(2.0 * phase[index]))
                .Select(current => current * (displacement / samSensitivity / Math.Pow(resonanceFrequency, 2.0)))
                .ToArray();
        }

        /// <summary>
        /// Divides the time by a factor from a 31-entry table after clamping the order to 0..30;
        /// order 0 uses 0.43775, turning 2 into about 4.57.
        /// </summary>
        private double TranslateT75ToT100(double transitionTime, int polynomialOrder)
        {
            double[] conversionValues = new double[31]
            {
            0.43775, 0.46125, 0.46125, 0.46125, 0.46125, 0.46125, 0.46125, 0.40175, 0.40175, 0.36025, 0.36025,
            0.32925, 0.32925, 0.30525, 0.30525, 0.28575, 0.28575, 0.26975, 0.26975, 0.25625, 0.25625, 0.24425,
            0.24425, 0.23375, 0.23375, 0.22475, 0.22475, 0.21675, 0.21675, 0.20925, 0.20925
            };

            if (polynomialOrder > 30)
            {
                polynomialOrder = 30;
            }

            if (polynomialOrder <= 0)
            {
                polynomialOrder = 0;
            }

            double conversionValueForPolynomialOrder = conversionValues[polynomialOrder];
            return transitionTime / conversionValueForPolynomialOrder;
        }
    }
}

using System.Collections.Immutable;
using System.Windows;
using OptoProduct.Dto;

namespace OptoProduct.Mvvm.Models
{
    /// <summary>
    /// The systems toolbox as it shows: its lists, and a header that carries the collapse icon and,
    /// while expanded, the close-all button over a rule.
    /// </summary>
    public class SystemsModel
    {
        public SystemsModel(ImmutableList<SystemState> systemsStagesList, ImmutableList<SystemState> otherSystemsList, bool expanded)
        {
            SystemsStagesList = systemsStagesList;
            OtherSystemsList = otherSystemsList;
            Expanded = expanded;
            IconKind = expanded ? "ChevronUp" : "ChevronDown";
            HeaderIconsVisibility = expanded;
            HeaderOrientation = 0;
            HeaderShadow = expanded ? "#FFE0E0E0" : "#FFF0F0F0";
            HeaderBorderThickness = new Thickness(0, 0, 0, expanded ? 1 : 0);
            HeaderPaddingThickness = new Thickness(4);
        }

        public ImmutableList<SystemState> SystemsStagesList { get; }

        public ImmutableList<SystemState> OtherSystemsList { get; }

        public bool Expanded { get; }

        public string IconKind { get; }

        public bool HeaderIconsVisibility { get; }

        /// <summary>
        /// The header's angle, in degrees.
        /// </summary>
        public double HeaderOrientation { get; }

        /// <summary>
        /// The header's shade, a colour as text (#AARRGGBB): darker while expanded.
        /// </summary>
        public string HeaderShadow { get; }

        public Thickness HeaderBorderThickness { get; }

        public Thickness HeaderPaddingThickness { get; }
    }
}

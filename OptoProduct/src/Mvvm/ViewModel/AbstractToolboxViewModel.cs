/*
 * Base classes for toolbox panel view models. AbstractToolboxViewModel holds an immutable item
 * list and the header layout values: expansion, collapse icon kind, icon visibility, orientation,
 * shadow, border and padding. It also declares three command slots that derived classes fill in.
 * Each property writes its backing field through SetProperty with its own name, so bindings are
 * notified through the inherited base. AbstractToolboxWithSelectedViewModel adds a selected item
 * whose writes go to a derived handler instead of being stored directly.
 */
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Redux.State;
using System.Collections.Immutable;
using System.Windows;
using System.Windows.Input;

namespace OptoProduct.Mvvm.ViewModel
{
    /// <summary>
    /// TItem is only the element type of List, while TModel is what the view executor delivers;
    /// derived classes copy model values into these properties, as SystemsViewModel does.
    /// </summary>
    public abstract class AbstractToolboxViewModel<TViewExecutor, TModel, TItem> : AbstractViewModel<TViewExecutor, TModel, ReduxState>
            where TViewExecutor : IViewExecutor<TModel>
    {

        #region Commands

        /// <summary>
        /// No command is created in this class; derived constructors assign these slots, as
        /// SystemsViewModel does for CollapseCommand.
        /// </summary>
        public ICommand CollapseCommand { get; set; }

        public ICommand OpenRenameDialogCommand { get; set; }

        public ICommand ShowPropertiesCommand { get; set; }

        #endregion

        # region Variables

        private ImmutableList<TItem> _itemList;

        #endregion

        #region UI Variables

        private bool _expanded;
        private string _collapsePackIconKind;
        /// <summary>
        /// Starts false, so header icons stay hidden until a model value sets it.
        /// </summary>
        private bool _headerIconsVisibility = false;
        private double _headerOrientation;
        private string _headerShadow;
        private Thickness _headerBorderThickness;
        private Thickness _headerPaddingThickness;


        #endregion

        #region Getters and Setters

        /// <summary>
        /// The list is replaced as a whole because an ImmutableList cannot change in place, so item
        /// updates reach the view only through this setter.
        /// </summary>
        public ImmutableList<TItem> List
        {
            get => _itemList;
            set
            {
                SetProperty(ref _itemList, value, nameof(List));
            }
        }

        public bool Expanded
        {
            get => _expanded;
            set
            {
                SetProperty(ref _expanded, value, nameof(Expanded));
            }
        }

        public string CollapsePackIconKind
        {
            get => _collapsePackIconKind;
            set
            {
                SetProperty(ref _collapsePackIconKind, value, nameof(CollapsePackIconKind));
            }
        }

        public bool HeaderIconsVisibility
        {
            get => _headerIconsVisibility;
            set
            {
                SetProperty(ref _headerIconsVisibility, value, nameof(HeaderIconsVisibility));
            }
        }
        public double HeaderOrientation
        {
            get => _headerOrientation;
            set
            {
                SetProperty(ref _headerOrientation, value, nameof(HeaderOrientation));
            }
        }
        public string HeaderShadow
        {
            get => _headerShadow;
            set
            {
                SetProperty(ref _headerShadow, value, nameof(HeaderShadow));
            }
        }
        public Thickness HeaderBorderThickness
        {
            get => _headerBorderThickness;
            set
            {
                SetProperty(ref _headerBorderThickness, value, nameof(HeaderBorderThickness));
            }
        }
        public Thickness HeaderPaddingThickness
        {
            get => _headerPaddingThickness;
            set
            {
                SetProperty(ref _headerPaddingThickness, value, nameof(HeaderPaddingThickness));
            }
        }

        #endregion
    }

    public abstract class AbstractToolboxWithSelectedViewModel<TViewExecutor, TModel, TItem> : AbstractToolboxViewModel<TViewExecutor, TModel, TItem> where TViewExecutor : IViewExecutor<TModel>
    {
        #region Variables

        /// <summary>
        /// Backing value read by Selected; it is protected so the SelectedItemChanged override can
        /// write it.
        /// </summary>
        protected TItem SelectedItemValue;

        #endregion

        #region Getters and Setters
        /// <summary>
        /// Receives every value assigned to Selected; being internal abstract, it can only be
        /// overridden within the same assembly.
        /// </summary>
        internal abstract void SelectedItemChanged(TItem value);

        public TItem Selected
        {
            get { return SelectedItemValue; }
            // The setter stores nothing itself, so Selected reads back the new value only if
            // SelectedItemChanged assigns SelectedItemValue.
            set
            {
                SelectedItemChanged(value);
            }
        }

        #endregion
    }
}

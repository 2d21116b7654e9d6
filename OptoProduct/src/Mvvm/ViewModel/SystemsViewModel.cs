/*
 * Backs the systems toolbox, listing system stages in the inherited List and other systems
 * separately. User actions are forwarded to the view executor; each command only calls the
 * executor and changes no state here. Model updates come back through OnViewExecutorChange, which
 * copies both lists and every header layout value onto the base properties.
 */
using GeneralModuleUi.Mvvm.Platform;
using GeneralModuleUi.Services;
using OptoProduct.Dto;
using OptoProduct.Mvvm.ViewExecutors;
using EvmeVo.Dtos;
using System.Collections.Immutable;
using System.Windows;
using System.Windows.Input;

namespace OptoProduct.Mvvm.ViewModel
{
    /// <summary>
    /// SystemState is used as TItem, so the inherited List holds the systems shown as stages.
    /// </summary>
    public class SystemsViewModel : AbstractToolboxViewModel<ISystemsViewExecutor, Mvvm.Models.SystemsModel, SystemState>
    {
        #region Commands

        public ICommand AddSystemToDashboardCommand { get; set; }

        public ICommand CloseAllCommand { get; set; }

        #endregion

        # region Variables

        private ImmutableList<SystemState> _otherSystemsList;

        #endregion

        #region Getters and Setters

        public ImmutableList<SystemState> OtherSystemsList
        {
            get => _otherSystemsList;
            set
            {
                SetProperty(ref _otherSystemsList, value, nameof(OtherSystemsList));
            }
        }
        #endregion

        public SystemsViewModel()
        {
            // The command parameter is the SystemState to add, and it is passed to the executor
            // unchanged.
            AddSystemToDashboardCommand = new Prism.Commands.DelegateCommand<SystemState>(system =>
            {
                this.ViewExecutor.AddNotExistingWidget(system);
            });

            // Fills the CollapseCommand slot declared in the base class.
            CollapseCommand = new Prism.Commands.DelegateCommand(() =>
            {
                this.ViewExecutor.ToggleSystemsCollapse();
            });

            CloseAllCommand = new Prism.Commands.DelegateCommand(() =>
            {
                this.ViewExecutor.CloseAll();
            });
        }

        protected override void OnViewExecutorChange(Mvvm.Models.SystemsModel model)
        {
            // Every value is copied on each model change; the collapse icon comes from
            // model.IconKind.
            List = model.SystemsStagesList;

            OtherSystemsList = model.OtherSystemsList;
            Expanded = model.Expanded;
            CollapsePackIconKind = model.IconKind;
            HeaderIconsVisibility = model.HeaderIconsVisibility;
            HeaderOrientation = model.HeaderOrientation;
            HeaderShadow = model.HeaderShadow;
            HeaderBorderThickness = model.HeaderBorderThickness;
            HeaderPaddingThickness = model.HeaderPaddingThickness;
        }
    }
}

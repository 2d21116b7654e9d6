using System.Windows;
using System.Windows.Input;
using GeneralModuleUi.Mvvm;
using GeneralModuleUi.Mvvm.Platform;
using Prism.Mvvm;

namespace OptoProduct.Mvvm.ViewModel
{
    /// <summary>
    /// A dialog that asks for one text, such as a new name. OK hands back the text as it stands;
    /// Cancel, or closing the window, hands back null.
    /// </summary>
    public class DialogInputViewModel : BindableBase, IDialog, IReturnValueDialog<string>
    {
        private string _value;

        public DialogInputViewModel(string value, string title, string label)
        {
            _value = value;
            Title = title;
            Label = label;
            OkCommand = new RelayDialogCommand(parameter =>
            {
                Result = Value;
                ((Window) parameter).Close();
            });
            CancelCommand = new RelayDialogCommand(parameter => ((Window) parameter).Close());
        }

        public string Title { get; }

        public string Label { get; }

        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        public string Result { get; set; }

        public ICommand OkCommand { get; }

        public ICommand CancelCommand { get; }

        public void OnDialogOpen()
        {
        }
    }
}

// Stand-in for the Softing.Opc.Client services (busy spinner, dialogs), not the real library:
// only the members 002 uses, on plain WPF dialogs.
using System.ComponentModel;
using System.Windows;
using Microsoft.Win32;
using Softing.Opc.Client.Interfaces.Services;
using Softing.Opc.Client.Interfaces.Services.DialogService;

namespace Softing.Opc.Client.Interfaces.Services
{
    public enum BusyIndicatorMessageType { DefaultProcessing }

    public interface IBusySpinnerControlService : INotifyPropertyChanged
    {
        bool IsBusy { get; set; }
        bool ShowCancelOnBusy { get; set; }
        void SetBusyMessage(BusyIndicatorMessageType messageType);
        void OnCancelProcesses(object sender);
    }
}

namespace Softing.Opc.Client.Interfaces.Services.DialogService
{
    public enum DialogResult { Yes, No, Cancel }

    public class FileDialogDescriptor
    {
        public string DefaultExt { get; set; }
        public string FileName { get; set; }
        public string Filter { get; set; }
        public string Title { get; set; }
    }

    public interface IDialogService
    {
        bool? ShowOpenFileDialog(FileDialogDescriptor descriptor);
        bool? ShowSaveFileDialog(FileDialogDescriptor descriptor);
        DialogResult ShowMessageBoxConfirmYesNoCancel(string question, string header);
    }
}

namespace Softing.Opc.Client.Services
{
    public class BusySpinnerControlService : IBusySpinnerControlService
    {
        private bool _isBusy;
        private bool _showCancelOnBusy;
        private BusyIndicatorMessageType _busyMessage;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; OnPropertyChanged("IsBusy"); }
        }

        public bool ShowCancelOnBusy
        {
            get { return _showCancelOnBusy; }
            set { _showCancelOnBusy = value; OnPropertyChanged("ShowCancelOnBusy"); }
        }

        public BusyIndicatorMessageType BusyMessage
        {
            get { return _busyMessage; }
        }

        public void SetBusyMessage(BusyIndicatorMessageType messageType)
        {
            _busyMessage = messageType;
            OnPropertyChanged("BusyMessage");
        }

        public void OnCancelProcesses(object sender)
        {
            IsBusy = false;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class DialogService : IDialogService
    {
        public bool? ShowOpenFileDialog(FileDialogDescriptor descriptor)
        {
            return Show(new OpenFileDialog(), descriptor);
        }

        public bool? ShowSaveFileDialog(FileDialogDescriptor descriptor)
        {
            return Show(new SaveFileDialog { DefaultExt = descriptor.DefaultExt }, descriptor);
        }

        public DialogResult ShowMessageBoxConfirmYesNoCancel(string question, string header)
        {
            switch (MessageBox.Show(question, header, MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
            {
                case MessageBoxResult.Yes:
                    return DialogResult.Yes;
                case MessageBoxResult.No:
                    return DialogResult.No;
                default:
                    return DialogResult.Cancel;
            }
        }

        private static bool? Show(FileDialog dialog, FileDialogDescriptor descriptor)
        {
            dialog.Filter = descriptor.Filter;
            dialog.Title = descriptor.Title;
            dialog.FileName = descriptor.FileName;
            var result = dialog.ShowDialog();
            descriptor.FileName = dialog.FileName;
            return result;
        }
    }
}

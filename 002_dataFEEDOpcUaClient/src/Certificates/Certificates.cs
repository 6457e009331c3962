/*
 * Certificate approval runs through a WPF window whose data context is a view model holding a
 * message and the chosen validation option. BeginEdit resets that choice to Reject before each
 * approval, and the window's OK handler sets DialogResult to true. A second window hosts
 * certificate management, bound to a view model that carries only a shell reference, which its
 * constructor leaves unset.
 */
using System;
using System.Windows;
using Softing.Opc.Client.Interfaces.ViewModel;
using Softing.Opc.Client.UIModel.MVVM;

namespace dataFEEDOpcUaClient.Certificates
{
    /// <summary>Reject is the default: only the two accept options let a certificate pass.</summary>
    public enum CertificateValidationOption
    {
        Reject,
        AcceptOnce,
        AlwaysAccept
    }

    public interface ICertificateApprovalViewModel
    {
        string Message { get; set; }
        CertificateValidationOption SelectedCertificateApproval { get; set; }
        void BeginEdit();
    }

    public class CertificateApprovalViewModel : ICertificateApprovalViewModel
    {
        public string Message { get; set; }

        public CertificateValidationOption SelectedCertificateApproval { get; set; }

        /// <summary>Every approval starts from Reject.</summary>
        public void BeginEdit()
        {
            SelectedCertificateApproval = CertificateValidationOption.Reject;
        }
    }

    public partial class CertificateApprovalView : Window, IView<ICertificateApprovalViewModel>
    {
        public CertificateApprovalView()
        {
            this.InitializeComponent();
            // The choice list is filled from the enum itself, so an option added to
            // CertificateValidationOption appears here without changing this window.
            this.options.ItemsSource = Enum.GetValues(typeof(CertificateValidationOption));
            this.ViewModel = new CertificateApprovalViewModel();
            base.DataContext = this.ViewModel;
        }

        public ICertificateApprovalViewModel ViewModel { get; private set; }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog, and that call then
            // returns true.
            this.DialogResult = true;
        }
    }

    public interface ICertificatesManagementViewModel
    {
        IShellViewModel ShellViewModel { get; set; }
    }

    public class CertificatesManagementViewModel : ICertificatesManagementViewModel
    {
        public IShellViewModel ShellViewModel { get; set; }
    }

    public class CertificatesManagementView : Window, IView<ICertificatesManagementViewModel>
    {
        public CertificatesManagementView()
        {
            this.Title = "Certificates Management";
            this.ViewModel = new CertificatesManagementViewModel();
            base.DataContext = this.ViewModel;
        }

        public ICertificatesManagementViewModel ViewModel { get; private set; }
    }
}

/*
 * Collects a license key in a child dialog. The key can be typed or pasted from the clipboard. OK
 * checks the key through OptionsViewModel.ValidateLicense and closes the dialog with a true result
 * only when the status is Valid. Any other status stays in the dialog and shows a message with a
 * readable form of that status.
 */
using SoltaRia.BookService.Core;
using SoltaRia.BookService.View.Helpers;
using MeltaDex.Strings;
using LogicNP.CryptoLicensing;
using System.Windows;

namespace MeltaDex.ViewModels
{
    public class LicenseViewModel : ChildDialogScreen
    {
        public CryptoLicense CryptoLicense { get; set; }

        public LicenseViewModel(CryptoLicense license)
        {
            CryptoLicense = license;
        }

        private string license;

        public string License
        {
            get
            {
                return license;
            }
            set
            {
                license = value;
                NotifyOfPropertyChange(() => License);
            }
        }

        public override async void OK()
        {
            // When License is null, the null-conditional skips Clean and null is passed to
            // validation.
            var status = OptionsViewModel.ValidateLicense(License?.Clean());

            if (status == LicenseStatus.Valid)
            {
                DialogResult = true;
                View?.Close();
                return;
            }

            // The dialog stays open, so the user can correct the key and press OK again.
            await MessageDialogHelper.ShowMessageAsync(Strings.Strings.InvalidKey, GetStringLicenseStatus(status));
        }

        /// <summary>
        /// Each listed status gets a readable phrase, and any status not listed falls back to its
        /// enum name.
        /// </summary>
        public static string GetStringLicenseStatus(LicenseStatus status)
        {
            switch (status)
            {
                case LicenseStatus.Valid: return "License is Valid";
                case LicenseStatus.NotValidated: return "Not Validated";
                case LicenseStatus.SerialCodeInvalid: return "Serial Code Invalid";
                case LicenseStatus.SignatureInvalid: return "Signature Invalid";
                case LicenseStatus.Expired: return "Expired";
                case LicenseStatus.ActivationFailed: return "Activation Failed";
                case LicenseStatus.UsageDaysExceeded: return "Usage Days Exceeded";
                case LicenseStatus.UniqueUsageDaysExceeded: return "Unique Usage Days Exceeded";
                case LicenseStatus.GenericFailure: return "Generic Failure";
                case LicenseStatus.HostAssemblyDifferent: return "Host Assembly Different";
                case LicenseStatus.EvaluationExpired: return "Evaluation Expired";
                default: return status.ToString();
            }
        }

        /// <summary>
        /// Replaces whatever key was already entered with the clipboard's text.
        /// </summary>
        public void Paste()
        {
            License = Clipboard.GetText();
        }
    }
}

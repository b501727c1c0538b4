/*
 * Backs the options screen: it applies and stores the light or dark base and the colour palette,
 * maps the book and audio view choices to stored setting indexes, picks the download folder, and
 * drives the licence and update checks. A palette change goes from the settings through ApplyBase
 * and ApplyPrimary. These change the Material Design theme through ModifyTheme and the MahApps
 * theme of the application, the shell's active view and that view's flyouts. Then MahApps brushes
 * are rewritten from swatch hues, and ApplyColorsApp copies Material Design resources into the
 * application's own brush keys. Most state lives in Properties.Settings.Default, so the getters
 * recompute from it. The static licence methods reach the OptionsViewModel instance registered in
 * IoC and reload the licence file at each step.
 */
using MahApps.Metro.Controls.Dialogs;
using MaterialDesignColors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using LogicNP.CryptoLicensing;
using Caliburn.Micro;
using System.Diagnostics;
using MeltaDex.Views;
using SoltaRia.Common;
using SoltaRia.Common.Base;
using MahApps.Metro.Controls;
using SoltaRia.Wpf.Controls;
using ControlzEx.Theming;
using MaterialDesignThemes.Wpf;
using SoltaRia.BookService.Core.Interfaces;
using System.IO;
using SoltaRia.BookService.Core;
using Path = System.IO.Path;
using System.Windows;
using SoltaRia.BookService.View.Helpers;
using SoltaRia.BookService.View.ViewModels;
using MeltaDex.Models;
using SoltaRia.BookService.Core.Messages;
using MeltaDex.Helper;
using SoltaRia.Updater.Services;
using SoltaRia.Updater.Structs;




namespace MeltaDex.ViewModels
{
    public class OptionsViewModel : Screen
    {
        /// <summary>
        /// One Extension per ebook and audio format, built once in the constructor.
        /// </summary>
        public ContinuousCollection<Extension> Extensions { get; set; }

        /// <summary>
        /// Turns a MaterialDesignColors swatch name into the MahApps colour scheme name passed to
        /// ThemeManager; several swatches share a scheme, such as bluegrey and lightblue both
        /// mapping to Blue. ApplyPrimary and ApplyColorScheme index it directly, so every swatch
        /// name that can be selected must be a key here.
        /// </summary>
        public static Dictionary<string, string> ThemeNameMapping = new Dictionary<string, string>()
        {
            { "amber","Amber" }, { "blue","Blue" },  { "bluegrey","Blue" }, { "brown","Brown" },
            {"cyan", "Cyan" }, { "deeporange","Orange" }, { "deeppurple","Purple" }, { "green","Green" }, {  "grey","Steel" }, {"indigo", "Indigo" },
            { "lightblue","Blue" }, {"lightgreen", "Green" }, {"lime","Lime" }, {  "orange","Orange" }, { "pink","Pink" }, { "purple","Purple" },    { "red","Red" }, { "teal","Teal" },{"yellow", "Yellow" },
        };

        public OptionsViewModel()
        {
            Swatches = new SwatchesProvider().Swatches;
            // The position in this array is the value stored in the BookView setting: Cover is 0
            // and Spine is 1. AudioViews maps to the AudioView setting the same way.
            BookViews = new[] { "Cover", "Spine" };
            AudioViews = new[] { "Audio", "Vinyl" };
            Languages = new[] { new Language("English", "FlagEnglish") };
            // The formats that BookHelper opens, with the dot that the registry keys need.
            Extensions = new ContinuousCollection<Extension>(BookFactory.EbookExtensions.Concat(BookFactory.AudioExtensions).Select(ext => new Extension("." + ext)));

            // Flips the stored flag and then reapplies the primary palette as well as the base,
            // because ApplyColorScheme reads the flag again to set the base of the active view and
            // its flyouts. The PaletteName setting is expected to name one of the Swatches, since
            // ApplyPrimary reads the swatch's hues directly.
            ToggleBaseCommand = new DelegateCommand<object>(_ =>
            {
                Properties.Settings.Default.IsLightPalette = !Properties.Settings.Default.IsLightPalette;
                ApplyBase(Properties.Settings.Default.IsLightPalette);
                ApplyPrimary(Swatches.FirstOrDefault(s => s.Name == Properties.Settings.Default.PaletteName));
            });
            // The bound command parameter is turned into a string and handed to Process.Start.
            Navigate = new DelegateCommand<object>(address => Process.Start(address.ToString()));
        }

        public ICommand ToggleBaseCommand { get; }

        protected override void OnViewLoaded(object view)
        {
            // The stored IsLightPalette value is passed as isDark, so true selects the Dark base
            // here and in ApplyColorScheme.
            ApplyBase(Properties.Settings.Default.IsLightPalette);
            ApplyPrimary(Swatches.FirstOrDefault(s => s.Name == Properties.Settings.Default.PaletteName));

            base.OnViewLoaded(view);
        }

        /// <summary>
        /// Changes the Material Design base and the application-level MahApps base together.
        /// ApplyColorsApp then detects the resulting theme, so it must run after both changes.
        /// </summary>
        private static void ApplyBase(bool isDark)
        {
            ModifyTheme(theme => theme.SetBaseTheme(isDark ? MaterialDesignThemes.Wpf.BaseTheme.Dark : MaterialDesignThemes.Wpf.BaseTheme.Light));
            ThemeManager.Current.ChangeThemeBaseColor(System.Windows.Application.Current, isDark ? "Dark" : "Light");
            ApplyColorsApp();
        }

        /// <summary>
        /// Sets the order of the palette update: Material Design primary colour, the MahApps scheme
        /// for the application, then the per-view schemes and brush overrides, and last the
        /// application brushes that copy the final resources.
        /// </summary>
        private static void ApplyPrimary(Swatch swatch)
        {
            ModifyTheme(theme => theme.SetPrimaryColor(swatch.ExemplarHue.Color));


            string themeName = ThemeNameMapping[swatch.Name];
            // Use the primary color as the highlight color.
            ThemeManager.Current.ChangeThemeColorScheme(System.Windows.Application.Current, themeName);
            ApplyColorScheme(swatch);
            ApplyColorsApp();
        }

        private static void ApplyColorScheme(Swatch swatch)
        {
            // The same swatch-to-scheme lookup as in ApplyPrimary, applied here to individual
            // elements instead of the application.
            string themeName = ThemeNameMapping[swatch.Name];
            var shell = (ShellViewModel)IoC.Get<IShell>();
            if (shell != null)
            {
                // Only a UserControl view of the shell's active screen is themed on its own. That
                // view and every Flyout found in its visual tree get the same scheme and base as
                // the application.
                if ((shell.ActiveItem as Screen)?.GetView() is System.Windows.Controls.UserControl currentView)
                {
                    ThemeManager.Current.ChangeThemeColorScheme(currentView, themeName);
                    ThemeManager.Current.ChangeThemeBaseColor(currentView, Properties.Settings.Default.IsLightPalette ? "Dark" : "Light");
                    var flyouts = currentView.FindVisualChildren<Flyout>();
                    foreach (var flyout in flyouts)
                    {
                        ThemeManager.Current.ChangeThemeColorScheme(flyout, themeName);
                        ThemeManager.Current.ChangeThemeBaseColor(flyout, Properties.Settings.Default.IsLightPalette ? "Dark" : "Light");
                    }
                }
            }


            // These calls write plain brushes over the MahApps accent resources, taking shades
            // from dark to light: Primary700 for Highlight, and Primary600 through Primary200 for
            // AccentBase down to Accent4.
            SetMahAppsColor(swatch, "MahApps.Brushes.Highlight", "Primary700");
            SetMahAppsColor(swatch, "MahApps.Brushes.AccentBase", "Primary600");
            SetMahAppsColor(swatch, "MahApps.Brushes.Accent", "Primary500");
            SetMahAppsColor(swatch, "MahApps.Brushes.Accent2", "Primary400");
            SetMahAppsColor(swatch, "MahApps.Brushes.Accent3", "Primary300");
            SetMahAppsColor(swatch, "MahApps.Brushes.Accent4", "Primary200");

            SetMahAppsColor(swatch, "MahApps.Brushes.WindowTitle", "Primary700");

            SetMahAppsColor(swatch, "MahApps.Brushes.Selected.Foreground", "Primary500Foreground");
            SetMahAppsColor(swatch, "MahApps.Brushes.CheckmarkFill", "Primary500");
            SetMahAppsColor(swatch, "MahApps.Brushes.RightArrowFill", "Primary500");
            SetMahAppsColor(swatch, "MahApps.Brushes.IdealForeground", "Primary500Foreground");
            // Same colour as the enabled foreground shade, but the brush Opacity is 0.4, so
            // disabled text shows as a faded Primary500.
            SetMahAppsColor(swatch, "MahApps.Brushes.IdealForegroundDisabled", "Primary500", 0.4);
            SetMahAppsColor(swatch, "MahApps.Metro.Brushes.ToggleSwitchButton.OnSwitchBrush.Win10", "Primary500");
            SetMahAppsColor(swatch, "MahApps.Metro.Brushes.ToggleSwitchButton.OnSwitchMouseOverBrush.Win10", "Primary400");

            SetMahAppsColor(swatch, "MahApps.Metro.Brushes.ToggleSwitchButton.ThumbIndicatorCheckedBrush.Win10", "Primary500Foreground");
            //inverted progress brush
            var progressBrush = new LinearGradientBrush
            {
                StartPoint = new System.Windows.Point(1.002, 0.5),
                EndPoint = new System.Windows.Point(0.001, 0.5),
                GradientStops = new GradientStopCollection
                {
                    new GradientStop(GetColorFromSwatch(swatch, "Primary700"), 0),
                    new GradientStop(GetColorFromSwatch(swatch, "Primary300"), 1)
                }
            };

            Application.Current.Resources["MahApps.Brushes.Progress"] = progressBrush;
        }

        /// <summary>
        /// Written only by ApplyColorsApp and only when a theme is detected, so it keeps its old
        /// value if detection fails.
        /// </summary>
        public static bool IsDarkTheme { get; set; }
        static void ApplyColorsApp()
        {
            // If no MahApps theme can be detected for the application, nothing below runs:
            // IsDarkTheme, SettingsController and all copied brushes stay as they were.
            var theme = ThemeManager.Current.DetectTheme(Application.Current);
            if (theme == null)
                return;

            IsDarkTheme = theme?.BaseColorScheme == "Dark";
            // Keeps SettingsController's light flag as the opposite of the detected base, for
            // example "Dark" gives IsDarkTheme true and IsLightPaletteProgram false.
            SettingsController.IsLightPaletteProgram = !IsDarkTheme;


            // Each call pairs an application brush key (first argument) with a Material Design
            // resource key (second), so these brushes follow the base and palette just applied.
            BrushResourcesHelper.SetApplicationsSolidColorBrush("ForegroundBrush", "MaterialDesignBody");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("BookViewBackgroundBrush", "MaterialDesignPaper");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("BookViewToolBarBrush", "MaterialDesignToolBarBackground");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("BookViewToolBarSeparatorBrush", "MaterialDesignDivider");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("AudioBookBackgroundBrush", "MaterialDesignPaper");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("AudioPlayerControlsBackground", "MaterialDesignToolBarBackground");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("AudioPlayerBackgroundBrush", "MaterialDesignCardBackground");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("AudioPlayerControlsBackgroundBrush", "MaterialDesignToolBarBackground");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("ItemsBackgroundBrush", "MaterialDesignCardBackground");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("OpdsControlBackgroundBrush", "MaterialDesignPaper");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("OpdsToolBarBackgroundBrush", "MaterialDesignToolBarBackground");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("OpdsBusyGridBackroundBrush", "MaterialDesignPaper");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("OpdsDividerBrush", "MaterialDesignDivider");
            BrushResourcesHelper.SetApplicationsSolidColorBrush("OpdsItemsBackgroundBrush", "MaterialDesignToolTipBackground");

            // The HTML5 view model refreshes its own theme brushes last, after the shared
            // resources above are in place.
            Html5OptionsViewModel.SetThemeBrushes();
        }

        /// <summary>
        /// Looks the name up among the swatch's primary hues first, for example "Primary500". A
        /// name that is not a hue, such as "Primary500Foreground", falls back to an application
        /// resource with that key if it holds a Color. If neither gives a colour, the default Color
        /// struct is returned, with all channels zero.
        /// </summary>
        static Color GetColorFromSwatch(Swatch swatch, string colorName)
        {
            var color = swatch.PrimaryHues.FirstOrDefault(h => h.Name == colorName)?.Color;
            if (color != null)
            {
                return (Color)color;
            }

            else
            {
                var res = Application.Current.Resources[colorName];
                if (res is Color resourceColor)
                    return resourceColor;
            }
            return new Color();
        }

        static void SetMahAppsColor(Swatch swatch, string resource, string colorName, double opacity = 1.0)
        {
            // A new brush is created on every call and replaces the resource entry rather than
            // changing an existing brush.
            var brush = new SolidColorBrush(GetColorFromSwatch(swatch, colorName))
            {
                Opacity = opacity
            };
            Application.Current.Resources[resource] = brush;
        }

        /// <summary>
        /// Reads the current Material Design theme, lets the caller change it, then writes it back.
        /// A null action still writes the unchanged theme back.
        /// </summary>
        private static void ModifyTheme(Action<MaterialDesignThemes.Wpf.Theme> modificationAction)
        {
            var paletteHelper = new PaletteHelper();
            var theme = paletteHelper.GetTheme();

            modificationAction?.Invoke(theme);

            paletteHelper.SetTheme(theme);
        }

        public Swatch SelectedSwatch
        {
            // Computed from the stored PaletteName on every read, so it returns null when no
            // swatch has that name.
            get => Swatches.FirstOrDefault(s => s.Name == Properties.Settings.Default.PaletteName);

            set
            {
                // Null values, such as a cleared selection, are ignored and leave both the setting
                // and the theme unchanged.
                if (value != null)
                {
                    Properties.Settings.Default.PaletteName = value.Name;
                    this.NotifyOfPropertyChange("SelectedSwatch");
                    ApplyPrimary(value);
                    // Runs after ApplyPrimary and sets the Material Design secondary colour to the
                    // same exemplar hue, so primary and secondary match.
                    ApplyAccent(value);
                }
            }
        }

        private static void ApplyAccent(Swatch swatch)
        {
            ModifyTheme(theme =>
            {
                // The secondary colour is only changed when the swatch has an exemplar hue.
                if (swatch.ExemplarHue != null)
                    theme.SetSecondaryColor(swatch.ExemplarHue.Color);
            });
        }


        public IEnumerable<Swatch> Swatches { get; }

        public string[] BookViews { get; set; }
        public string[] AudioViews { get; set; }
        public string SelectedBookView
        {
            get
            {
                // Any stored value other than 0 or 1 shows as no selection (null).
                switch (Properties.Settings.Default.BookView)
                {
                    case 0:
                        return BookViews[0];
                    case 1:
                        return BookViews[1];
                    default:
                        return null;
                }
            }
            set
            {
                // A value that matches neither entry leaves the setting unchanged, but
                // BookViewChanged is still published. For example, "Spine" stores 1 and then
                // publishes.
                if (value == BookViews[0])
                    Properties.Settings.Default.BookView = 0;
                else
                if (value == BookViews[1])
                    Properties.Settings.Default.BookView = 1;

                IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(Message.BookViewChanged);
            }
        }


        public string SelectedAudioView
        {
            get
            {
                switch (Properties.Settings.Default.AudioView)
                {
                    case 0:
                        return AudioViews[0];
                    case 1:
                        return AudioViews[1];
                    default:
                        return null;
                }
            }
            set
            {
                // Same mapping as SelectedBookView, applied to the AudioView setting. It publishes
                // the same BookViewChanged message, so subscribers are not told which of the two
                // changed.
                if (value == AudioViews[0])
                    Properties.Settings.Default.AudioView = 0;
                else
                if (value == AudioViews[1])
                    Properties.Settings.Default.AudioView = 1;

                IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(Message.BookViewChanged);
            }
        }
        public void ChangeMirrorReflection()
        {
            // Nothing is stored here; only BookViewChanged is published so its subscribers react
            // to the reflection option.
            IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(Message.BookViewChanged);
        }

        public Language[] Languages { get; set; }

        /// <summary>
        /// Built fresh from IApplicationInfo on each read, as the product name and version joined
        /// by a space. EnterLicense raises a change notification for it after activation.
        /// </summary>
        public static string ProgramTitle => IoC.Get<IApplicationInfo>().ProductName + " " + IoC.Get<IApplicationInfo>().Version;

        public string DownloadPath
        {
            get
            {
                return Properties.Settings.Default.DownloadPath;
            }

            set
            {
                // The value goes straight into the settings object, so the getter always reflects
                // it.
                Properties.Settings.Default.DownloadPath = value;

                NotifyOfPropertyChange(() => DownloadPath);
            }
        }
        public ICommand Navigate { get; }

        public void SelectPath()
        {
            using System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.SelectedPath = DownloadPath;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                DownloadPath = dlg.SelectedPath;
            }
        }

        private bool isTrial;
        public bool IsTrial
        {
            get
            {
                return isTrial;
            }

            set
            {
                isTrial = value;

                NotifyOfPropertyChange(() => IsTrial);
            }
        }

        /// <summary>
        /// Any exception from starting the process is caught and shown as a program error dialog
        /// instead of escaping the async void method.
        /// </summary>
        public static async void BuyNow()
        {

            try
            {
                Process.Start("https://www.ebook-viewer.example/#download");
            }
            catch (Exception ex)
            {
                await MessageDialogHelper.ShowProgramErrorAsync(ex.Message);
            }
        }

        /// <summary>
        /// Instance method that forwards to the static BuyNow.
        /// </summary>
        public void BuyNow2()
        {
            BuyNow();
        }
        public async Task EnterLicense()
        {
            

            // The licence is loaded before the dialog and loaded again from the file afterwards,
            // because the dialog may have stored a new licence while it was open; ValidateLicense
            // saves only valid codes.
            var cl = OptionsViewModel.LoadLicense();
            var licenceViewModel = new LicenseViewModel(cl);
            await licenceViewModel.Show(new LicenseView());

            cl = OptionsViewModel.LoadLicense();

            // Treated as an activation only when the dialog result is true and the reloaded
            // licence is valid and not an evaluation licence; otherwise nothing on this screen
            // changes.
            if (licenceViewModel.DialogResult && !cl.IsEvaluationLicense() && cl.Status == LicenseStatus.Valid)
            {
                await MessageDialogHelper.ShowMessageAsync(Strings.Strings.PurchasedLicense, Strings.Strings.ActivatedLicense);
                IsTrial = false;

                NotifyOfPropertyChange(() => OptionsViewModel.ProgramTitle);

                await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(Message.TitleChanged);
            }
           
        }
       
        

        public async void ManualEnterLicense()
        {
            // Goes through the instance registered in IoC rather than this one, then runs the
            // whole licence check again, which may show the trial dialog once more.
            await IoC.Get<OptionsViewModel>().EnterLicense();
            await CheckLicense();
        }

        private string trialMessage;
        public string TrialMessage
        {
            get
            {
                return trialMessage;
            }
            set
            {
                trialMessage = value;

                NotifyOfPropertyChange(() => TrialMessage);
            }
        }

        public static async Task CheckLicense()
        {
            var cl = LoadLicense();



            // Evaluation licences show the trial dialog. Its days text uses RemainingUsageDays + 1
            // and MaxUsageDays, so 4 remaining of 30 is shown as 5 and 30.
            if (cl.IsEvaluationLicense())
            {

                var message = Strings.Strings.TrialModeMessage;

                if (cl.Status == LicenseStatus.Valid)
                    message += Environment.NewLine + String.Format(Strings.Strings.DaysLeftMessage, cl.RemainingUsageDays + 1, cl.MaxUsageDays);
                else
                    message += Environment.NewLine + Strings.Strings.TrialExpired;

                IoC.Get<OptionsViewModel>().IsTrial = true;
                // The banner always uses the days-left text, even when the status is not Valid.
                IoC.Get<OptionsViewModel>().TrialMessage = "TRIAL MODE: " + String.Format(Strings.Strings.DaysLeftMessage, cl.RemainingUsageDays + 1, cl.MaxUsageDays);

                await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(Message.TitleChanged);
                
                var result = await ShowTrialMessage(Strings.Strings.TrialModeTitle, string.Format(message),
                    (cl.Status != LicenseStatus.Valid)); //IsExpired
                
                // Button meaning depends on expiry. For an expired trial, Negative is Close and
                // shuts the application down. For a running trial, Negative is Enter License, and
                // the check runs again. Buy Now opens the purchase page and repeats the check.
                // Affirmative and any other result fall through to the status test below.
                switch (result)
                {
                    case MessageDialogResult.Negative:
                        if (cl.Status != LicenseStatus.Valid)
                        {
                            System.Windows.Application.Current.Shutdown();
                        }
                        else
                        {
                            await IoC.Get<OptionsViewModel>().EnterLicense();
                            await CheckLicense();
                        }
                        return;
                    case MessageDialogResult.FirstAuxiliary:
                        BuyNow();
                        await CheckLicense();

                        return;
                }


            }

            // A valid licence, trial or full, publishes Exit and ends the check. Otherwise the
            // licence dialog opens and the check repeats, so it loops until the status becomes
            // Valid or the Close button shuts the application down.
            if (cl.Status == LicenseStatus.Valid)
                await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(Message.Exit);
            else
            {
                await IoC.Get<OptionsViewModel>().EnterLicense();
                await CheckLicense();
            }
        }



        /// <summary>
        /// The dialog is shown in the context of the IoC shell. For an expired trial the Enter
        /// License text moves from the negative button to the affirmative one, which is why
        /// CheckLicense handles Affirmative by entering a licence through its final branch.
        /// </summary>
        public static async Task<MessageDialogResult> ShowTrialMessage(string title, string message, bool isExpired)
        {
            var _dialogCoordinator = IoC.Get<IDialogCoordinator>();
            return await _dialogCoordinator.ShowMessageAsync(IoC.Get<IShell>(), title, message,
                   MessageDialogStyle.AffirmativeAndNegativeAndSingleAuxiliary,
                   new MetroDialogSettings()
                   {
                       ColorScheme = MetroDialogColorScheme.Theme,
                       AffirmativeButtonText = isExpired ? Strings.Strings.EnterLicense : Strings.Strings.Ok,
                       NegativeButtonText = !isExpired ? Strings.Strings.EnterLicense : Strings.Strings.Close,
                       FirstAuxiliaryButtonText = Strings.Strings.BuyNow,
                       DefaultButtonFocus = MessageDialogResult.Affirmative

                   });
        }

        /// <summary>
        /// Each call creates a new CryptoLicense backed by the licence file and checked against the
        /// ValidationKey resource, then loads it, so callers always see what is on disk now.
        /// </summary>
        public static CryptoLicense LoadLicense()
        {
            CryptoLicense cl = new CryptoLicense(LicenseStorageMode.ToFile, Properties.Resources.ValidationKey);
            cl.FileStoragePath = ProgramHelper.LICENSE_PATH;

            cl.Load();
            return cl;
        }

        /// <summary>
        /// The code is checked against the signature, and the licence is saved only when the status
        /// is Valid, so a rejected code never overwrites the stored licence. The status is returned
        /// whether or not it was saved.
        /// </summary>
        public static LicenseStatus ValidateLicense(string signture)
        {
            var cl = LoadLicense();
            cl.LicenseCode = signture;
            cl.ValidateSignature();

            if (cl.Status == LicenseStatus.Valid)
                cl.Save();

            return cl.Status;
        }

        public void CheckUpdate()
        {
            // Reading Updater creates the Magpie instance on first use, so a check can start
            // without any earlier setup.
            Updater.ForceCheckInBackground();
        }

        private Magpie updater;

#pragma warning disable S2325 
        /// <summary>
        /// Created lazily on first access with application id 1 and reused afterwards.
        /// </summary>
        public Magpie Updater => updater ?? (updater = new Magpie(MakeAppInfo(1)));
#pragma warning restore S2325

        private static AppInfo MakeAppInfo(int id)
        {
            // The update feed address and id come first; the purchase address and branding flag
            // are set on the result, and the application name and icon path are attached before it
            // is returned.
            AppInfo result = new AppInfo("https://ebook-viewer.example/update.json", id)
            {
                GetUpdateUrl = "https://store.payproglobal.com/checkout?products[1][id]=<PRODUCT_ID>",
                DisableMagpieBranding = true
            };
            result.SetAppIcon("MeltaDex", @"Images/books.png");
            return result;
        }
    }
}

namespace MeltaDex.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"FitWidth")]
        public SoltaRia.BookService.Core.Models.ZoomType ZoomType
        {
            get { return ((SoltaRia.BookService.Core.Models.ZoomType)(this["ZoomType"])); }
            set { this["ZoomType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool IsTOCOpen
        {
            get { return ((bool)(this["IsTOCOpen"])); }
            set { this["IsTOCOpen"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"0")]
        public int ImageViewType
        {
            get { return ((int)(this["ImageViewType"])); }
            set { this["ImageViewType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool IsOneColumn
        {
            get { return ((bool)(this["IsOneColumn"])); }
            set { this["IsOneColumn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool IsHtml5
        {
            get { return ((bool)(this["IsHtml5"])); }
            set { this["IsHtml5"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool IsUseIternalCss
        {
            get { return ((bool)(this["IsUseIternalCss"])); }
            set { this["IsUseIternalCss"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"1.7em")]
        public string LineHeight
        {
            get { return ((string)(this["LineHeight"])); }
            set { this["LineHeight"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"justify")]
        public string TextAlign
        {
            get { return ((string)(this["TextAlign"])); }
            set { this["TextAlign"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Segoe UI")]
        public string Typeface
        {
            get { return ((string)(this["Typeface"])); }
            set { this["Typeface"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool IsUseFonttype
        {
            get { return ((bool)(this["IsUseFonttype"])); }
            set { this["IsUseFonttype"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool IsUseLineHeight
        {
            get { return ((bool)(this["IsUseLineHeight"])); }
            set { this["IsUseLineHeight"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool IsUseTextAlignment
        {
            get { return ((bool)(this["IsUseTextAlignment"])); }
            set { this["IsUseTextAlignment"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"100")]
        public int TextZoom
        {
            get { return ((int)(this["TextZoom"])); }
            set { this["TextZoom"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool IsAutoChangeAudioFile
        {
            get { return ((bool)(this["IsAutoChangeAudioFile"])); }
            set { this["IsAutoChangeAudioFile"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"0")]
        public int AudioSortIndex
        {
            get { return ((int)(this["AudioSortIndex"])); }
            set { this["AudioSortIndex"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool AudioSortIsAscending
        {
            get { return ((bool)(this["AudioSortIsAscending"])); }
            set { this["AudioSortIsAscending"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"1")]
        public float Speed
        {
            get { return ((float)(this["Speed"])); }
            set { this["Speed"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool IsSpeedControl
        {
            get { return ((bool)(this["IsSpeedControl"])); }
            set { this["IsSpeedControl"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"1")]
        public float Volume
        {
            get { return ((float)(this["Volume"])); }
            set { this["Volume"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Light")]
        public SoltaRia.BookService.Core.Models.HtmlTheme HtmlTheme
        {
            get { return ((SoltaRia.BookService.Core.Models.HtmlTheme)(this["HtmlTheme"])); }
            set { this["HtmlTheme"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool IsUseProgramTheme
        {
            get { return ((bool)(this["IsUseProgramTheme"])); }
            set { this["IsUseProgramTheme"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"False")]
        public bool IsLightPalette
        {
            get { return ((bool)(this["IsLightPalette"])); }
            set { this["IsLightPalette"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <string>Segoe UI</string>
  <string>Georgia</string>
  <string>Times New Roman</string>
</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection Fonts
        {
            get { return ((global::System.Collections.Specialized.StringCollection)(this["Fonts"])); }
            set { this["Fonts"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"2147483647")]
        public int LoadedBooksCount
        {
            get { return ((int)(this["LoadedBooksCount"])); }
            set { this["LoadedBooksCount"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool IsMirrorVisible
        {
            get { return ((bool)(this["IsMirrorVisible"])); }
            set { this["IsMirrorVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"0")]
        public int AudioView
        {
            get { return ((int)(this["AudioView"])); }
            set { this["AudioView"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"0")]
        public int BookView
        {
            get { return ((int)(this["BookView"])); }
            set { this["BookView"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"blue")]
        public string PaletteName
        {
            get { return ((string)(this["PaletteName"])); }
            set { this["PaletteName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"")]
        public string DownloadPath
        {
            get { return ((string)(this["DownloadPath"])); }
            set { this["DownloadPath"] = value; }
        }
    }
}

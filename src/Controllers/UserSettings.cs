/*
 * Exposes the program's interface, reading and audio preferences through IUserSettings by passing
 * each property straight through to Properties.Settings.Default, so every get and set reads or
 * writes the shared application settings object. No property validates, clamps or converts its
 * value. None calls Save, so changes stay in memory until that settings object is saved. The three
 * line-height strings are plain public fields kept on the instance, not in the settings store, and
 * Fonts is the only property without a setter.
 */
using System.Collections.Specialized;
using SoltaRia.BookService.Core.Interfaces;
using SoltaRia.BookService.Core.Models;

namespace MeltaDex.Controllers
{
    /// <summary>
    /// User interface settings
    /// </summary>
    public class UserSettings : IUserSettings
    {
        /// <summary>
        /// Preset line-height values in em units; as instance fields they are not stored in
        /// settings, so a change to them is lost with the object.
        /// </summary>
        public string SmallLineHeight = "1.15em";
        public string MediumLineHeight = "1.7em";
        public string LargeLineHeight = "2.2em";

        /// <summary>
        /// The enum value is returned as the store holds it, with no check that it is a defined
        /// member.
        /// </summary>
        public ZoomType ZoomType
        {
            get
            {
                return Properties.Settings.Default.ZoomType;
            }

            set
            {
                Properties.Settings.Default.ZoomType = value;
            }
        }

        public bool IsTOCOpen
        {
            get
            {
                return Properties.Settings.Default.IsTOCOpen;
            }

            set
            {
                Properties.Settings.Default.IsTOCOpen = value;
            }
        }

        /// <summary>
        /// Stored as a raw int rather than an enum, so the meaning of each number is left to the
        /// code that reads it.
        /// </summary>
        public int ImageViewType
        {
            get
            {
                return Properties.Settings.Default.ImageViewType;
            }

            set
            {
                Properties.Settings.Default.ImageViewType = value;
            }
        }

        public bool IsOneColumn
        {
            get
            {
                return Properties.Settings.Default.IsOneColumn;
            }

            set
            {
                Properties.Settings.Default.IsOneColumn = value;
            }
        }

        public bool IsHtml5
        {
            get
            {
                return Properties.Settings.Default.IsHtml5;
            }

            set
            {
                Properties.Settings.Default.IsHtml5 = value;
            }
        }

        public bool IsUseIternalCss
        {
            get
            {
                return Properties.Settings.Default.IsUseIternalCss;
            }

            set
            {
                Properties.Settings.Default.IsUseIternalCss = value;
            }
        }

        /// <summary>
        /// Holds the line height as free text; nothing here ties it to the three preset fields
        /// above, so any string set here is stored unchanged.
        /// </summary>
        public string LineHeight
        {
            get
            {
                return Properties.Settings.Default.LineHeight;
            }

            set
            {
                Properties.Settings.Default.LineHeight = value;
            }
        }

        public string TextAlign
        {
            get
            {
                return Properties.Settings.Default.TextAlign;
            }

            set
            {
                Properties.Settings.Default.TextAlign = value;
            }
        }

        public string Typeface
        {
            get
            {
                return Properties.Settings.Default.Typeface;
            }

            set
            {
                Properties.Settings.Default.Typeface = value;
            }
        }

        public bool IsUseFonttype
        {
            get
            {
                return Properties.Settings.Default.IsUseFonttype;
            }

            set
            {
                Properties.Settings.Default.IsUseFonttype = value;
            }
        }

        public bool IsUseLineHeight
        {
            get
            {
                return Properties.Settings.Default.IsUseLineHeight;
            }

            set
            {
                Properties.Settings.Default.IsUseLineHeight = value;
            }
        }

        public bool IsUseTextAlignment
        {
            get
            {
                return Properties.Settings.Default.IsUseTextAlignment;
            }

            set
            {
                Properties.Settings.Default.IsUseTextAlignment = value;
            }
        }

        /// <summary>
        /// The integer zoom is passed through unchecked; zero or negative values are stored like
        /// any other.
        /// </summary>
        public int TextZoom
        {
            get
            {
                return Properties.Settings.Default.TextZoom;
            }

            set
            {
                Properties.Settings.Default.TextZoom = value;
            }
        }

        public bool IsAutoChangeAudioFile
        {
            get
            {
                return Properties.Settings.Default.IsAutoChangeAudioFile;
            }

            set
            {
                Properties.Settings.Default.IsAutoChangeAudioFile = value;
            }
        }

        /// <summary>
        /// The sort index and its direction are two separate settings, read and written
        /// independently of each other.
        /// </summary>
        public int AudioSortIndex
        {
            get
            {
                return Properties.Settings.Default.AudioSortIndex;
            }

            set
            {
                Properties.Settings.Default.AudioSortIndex = value;
            }
        }

        public bool AudioSortIsAscending
        {
            get
            {
                return Properties.Settings.Default.AudioSortIsAscending;
            }

            set
            {
                Properties.Settings.Default.AudioSortIsAscending = value;
            }
        }

        /// <summary>
        /// Playback speed and the Volume below are floats passed through without range checks.
        /// </summary>
        public float Speed
        {
            get
            {
                return Properties.Settings.Default.Speed;
            }

            set
            {
                Properties.Settings.Default.Speed = value;
            }
        }

        public bool IsSpeedControl
        {
            get
            {
                return Properties.Settings.Default.IsSpeedControl;
            }
            set
            {
                Properties.Settings.Default.IsSpeedControl = value;
            }
        }
        
        public float Volume
        {
            get
            {
                return Properties.Settings.Default.Volume;
            }
            set
            {
                Properties.Settings.Default.Volume = value;
            }
        }

        public HtmlTheme HtmlTheme
        {
            get
            {
                return Properties.Settings.Default.HtmlTheme;
            }

            set
            {
                Properties.Settings.Default.HtmlTheme = value;
            }
        }

        /// <summary>
        /// IsUseProgramTheme, IsLightPalette and HtmlTheme are independent settings; this class
        /// enforces no relation between them.
        /// </summary>
        public bool IsUseProgramTheme
        {
            get
            {
                return Properties.Settings.Default.IsUseProgramTheme;
            }

            set
            {
                Properties.Settings.Default.IsUseProgramTheme = value;
            }
        }

        public bool IsLightPalette
        {
            get
            {
                return Properties.Settings.Default.IsLightPalette;
            }

            set
            {
                Properties.Settings.Default.IsLightPalette = value;
            }
        }

        /// <summary>
        /// Read-only, but it returns the stored StringCollection itself, so callers can add or
        /// remove fonts and the change lands in the settings object.
        /// </summary>
        public StringCollection Fonts
        {
            get
            {
                return Properties.Settings.Default.Fonts;
            }
        }
    }
}

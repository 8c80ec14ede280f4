/*
 * Supplies localized strings to Avalonia XAML. The Localize markup extension binds to the indexer
 * of a single shared Localizer, which reads the generated resources. Changing Culture updates both
 * the resource culture and the UI culture, then raises change events so every bound string is
 * looked up again.
 */
using System;
using System.Globalization;
using System.Linq;

namespace CalibrateInstrument.Services
{
    public class LocalizeExtension : Avalonia.Markup.Xaml.MarkupExtension
    {
        public LocalizeExtension(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returns a one-way binding to an indexer path such as "[Title]" rather than a fixed
            // string, so the text updates when the language changes.
            var binding = new Avalonia.Data.Binding()
            {
                Source = Localizer.Instance,
                Path = $"[{Key}]",
                Mode = Avalonia.Data.BindingMode.OneWay
            };
            return binding;
        }
    }

    public class LangPair
    {
        public LangPair(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }

    public class Localizer : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        const string IndexerName = "Item";
        const string IndexerArrayName = "Item[]";

        /// <summary>
        /// Only these two languages are offered, and Language matches against their names.
        /// </summary>
        public LangPair[] Languages
        {
            get;
        } = [
                new LangPair("en", "English"),
                new LangPair("zh-CN", "中文"),
            ];

        private Localizer()
        {
        }

        public void LoadLanguage(string lang)
        {
            // An unknown culture name makes the CultureInfo constructor throw
            // CultureNotFoundException.
            Culture = new CultureInfo(lang);
        }

        public CultureInfo Culture
        {
            get
            {
                return Lang.Resources.Culture;
            }
            set
            {
                // Assigning an equal culture raises no events.
                if (value != Lang.Resources.Culture)
                {
                    Lang.Resources.Culture = value;
                    // GetString(key) without a culture argument uses CurrentUICulture, so this
                    // assignment is what makes the indexer return the new language.
                    CultureInfo.CurrentUICulture = Lang.Resources.Culture;
                    Invalidate();
                }
            }
        }

        public LangPair? Language
        {
            get
            {
                // Matches the exact culture name, so a culture such as en-US yields null.
                return Languages.FirstOrDefault(lang => lang.Name == Culture.Name);
            }
        }
        public string this[string key]
        {
            get
            {
                // A missing key returns the culture name and key, for example "zh-CN:Title", so
                // untranslated text stays visible in the UI.
                return Lang.Resources.ResourceManager.GetString(key) ?? (Culture.Name + ":" + key);
            }
        }

        public static Localizer Instance { get; } = new Localizer();

        public void Invalidate()
        {
            PropertyChanged?.Invoke(this, new(nameof(Culture)));
            // This informs the UI all bindings are invalid, and should be updated.
            PropertyChanged?.Invoke(this, new(IndexerName));
            PropertyChanged?.Invoke(this, new(IndexerArrayName));
        }
    }
}

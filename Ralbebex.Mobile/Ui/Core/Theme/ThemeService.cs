/*
 * Manages which theme dictionary is merged into application resources, tracking a user-chosen
 * theme and an optional temporary override. The constructor merges a base dictionary, then the
 * light one. Each switch removes the current theme dictionary, adds a fresh one and publishes
 * ThemeChanged through the event utility. GetTheme reports the override when one is stored,
 * otherwise the user theme.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Core.Theme
{
    public enum AppTheme
    {
        Light = 0,
        Dark = 1
    }

    public interface IThemeService
    {
        AppTheme GetTheme();
        void SetTheme(AppTheme theme);
        void OverrideTheme(AppTheme theme);
        void CancelOverride();
    }

    public sealed class ThemeService : IThemeService
    {
        ResourceDictionary ThemeResource { get; set; }

        /// <summary>
        /// Starts as Light, the enum default, which matches the dictionary the constructor applies.
        /// </summary>
        AppTheme Theme { get; set; }

        /// <summary>
        /// Null when no override is active. It is also null after an override that matched the user
        /// theme, because OverrideTheme stores null in that case.
        /// </summary>
        AppTheme? ExplicitTheme { get; set; }

        [PublishesAttribute("AppThemeChanged")]
        public event EventHandler ThemeChanged;

        public ThemeService()
        {
            // apply theme to resource dictionary
            ApplyBaseTheme();
            ApplyTheme(AppTheme.Light);
        }

        static ResourceDictionary CreateResourceDictionary(AppTheme theme) =>
            theme switch
            {
                AppTheme.Light => new LightTheme(),
                AppTheme.Dark => new DarkTheme(),
                _ => new LightTheme()
            };

        static void AddResourceDictionary(ResourceDictionary dictionary) =>
            Application.Current.Resources.MergedDictionaries.Add(dictionary);

        static void RemoveResourceDictionary(ResourceDictionary dictionary) =>
            Application.Current.Resources.MergedDictionaries.Remove(dictionary);

        void ApplyBaseTheme()
        {
            AddResourceDictionary(new BaseTheme());
        }

        void ApplyTheme(AppTheme theme = AppTheme.Light)
        {
            ThemeResource = CreateResourceDictionary(theme);
            AddResourceDictionary(ThemeResource);
        }

        void SwitchTheme(AppTheme theme)
        {
            // Removal comes first; otherwise the previous theme dictionary would stay merged
            // alongside the new one.
            RemoveResourceDictionary(ThemeResource);

            ApplyTheme(theme);

            Resolver.Resolve<IEventUtil>().PublishEvent(this, ThemeChanged);
        }

        public AppTheme GetTheme()
        {
            return ExplicitTheme ?? Theme;
        }

        public void SetTheme(AppTheme theme)
        {
            if (Theme != theme)
            {
                Theme = theme;
                // While an override is stored, only the user theme is recorded here.
                // CancelOverride applies it later.
                if (!ExplicitTheme.HasValue)
                    SwitchTheme(theme);
            }   
        }

        public void OverrideTheme(AppTheme theme)
        {
            if (ExplicitTheme != theme)
            {
                // E.g. with Theme Light, overriding to Dark stores Dark. Overriding back to Light
                // then stores null and switches to Light, which ends the override.
                ExplicitTheme = theme != Theme ? theme : (AppTheme?)null;
                SwitchTheme(theme);
            }
        }

        /// <summary>
        /// Clears the override and switches back to the user's theme when it differs from the
        /// overriding one.
        /// </summary>
        public void CancelOverride()
        {
            var overridden = ExplicitTheme;
            ExplicitTheme = null;
            if (overridden.HasValue && overridden != Theme)
                SwitchTheme(Theme);
        }
    }
}

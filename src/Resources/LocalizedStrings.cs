/*
 * Exposes one shared AppResources instance for reading localized strings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace PostCard2U.Resources
{
    public class LocalizedStrings
    {
        public LocalizedStrings()
        {
        }

        /// <summary>
        /// Static, so every LocalizedStrings instance returns the same object.
        /// </summary>
        private static AppResources localizedResources = new AppResources();

        public AppResources LocalizedResources { get { return localizedResources; } }
    }
}

using System;
using System.Windows;

namespace Melvitia.Turtle.ControlLibrary.Helpers
{
    /// <summary>
    /// Looks up resources of the control library.
    /// </summary>
    public static class ResourceHelper
    {
        #region Fields

        private static ResourceDictionary iconPaths;

        #endregion Fields

        #region Public methods

        /// <summary>
        /// Gets the path of an icon from the icon resource dictionary of the library.
        /// </summary>
        /// <param name="key">Key of the icon.</param>
        /// <returns>Pack URI of the icon.</returns>
        public static string FindPathFromResources(string key)
        {
            if (iconPaths == null)
            {
                iconPaths = (ResourceDictionary)Application.LoadComponent(
                    new Uri("/Melvitia.Controls;component/src/Turtle/ControlLibrary/Resources/IconPaths.xaml", UriKind.Relative));
            }
            return (string)iconPaths[key];
        }

        #endregion Public methods
    }
}

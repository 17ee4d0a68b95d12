/*
 * Defines the WPF application class, whose constructor subscribes an empty handler to Startup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace LightCycles
{
    public class App : Application
    {
        public App()
        {
            this.Startup += delegate
            {
            };
        }
    }
}

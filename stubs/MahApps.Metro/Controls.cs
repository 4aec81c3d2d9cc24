// Stand-in for MahApps.Metro.Controls, which NuGet does not serve here: only the members that SelvaNo calls.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Threading;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }

    public class MetroProgressBar : ProgressBar
    {
    }

    /// <summary>
    /// A switch: IsOn is whether it is checked.
    /// </summary>
    public class ToggleSwitch : CheckBox
    {
        public bool IsOn
        {
            get { return IsChecked == true; }
            set { IsChecked = value; }
        }
    }

    /// <summary>
    /// A button that shows its Content and, when clicked, a list of its items drawn with ItemTemplate.
    /// </summary>
    public class DropDownButton : Button
    {
        private readonly ItemsControl itens = new ItemsControl();
        private readonly Popup lista;

        public DropDownButton()
        {
            lista = new Popup
            {
                Child = new Border { Background = SystemColors.WindowBrush, BorderThickness = new Thickness(1), BorderBrush = SystemColors.ActiveBorderBrush, Child = itens },
                PlacementTarget = this,
                StaysOpen = false
            };
        }

        public IEnumerable ItemsSource
        {
            get { return itens.ItemsSource; }
            set { itens.ItemsSource = value; }
        }

        public DataTemplate ItemTemplate
        {
            get { return itens.ItemTemplate; }
            set { itens.ItemTemplate = value; }
        }

        protected override void OnClick()
        {
            base.OnClick();
            lista.IsOpen = true;
        }
    }

    public static class DispatcherObjectExtensions
    {
        /// <summary>
        /// Runs the function on the object's dispatcher thread and returns its result.
        /// </summary>
        public static T Invoke<T>(this DispatcherObject objeto, Func<T> funcao)
        {
            return objeto.Dispatcher.Invoke(funcao);
        }
    }
}

/*
 * Shows a demo window whose handler writes each value it receives into lastKey as "Last key: "
 * plus that value.
 */
using System.Windows;

namespace ZalveFen.Example
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Keypad_OnKeyPressed(object sender, object newValue)
        {
            lastKey.Text = "Last key: " + newValue;
        }
    }
}

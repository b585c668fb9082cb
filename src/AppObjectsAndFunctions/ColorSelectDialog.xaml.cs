using System.Windows;
using System.Windows.Media;

namespace AppObjectsAndFunctions
{
    // Lets the user choose a colour with three R, G, B sliders
    public partial class ColorSelectDialog : Window
    {
        // True only after the user pressed OK
        private bool isColorSelected = false;

        public ColorSelectDialog(string title)
        {
            InitializeComponent();
            this.Title = title;
        }

        // Show the chosen colour and the value of each slider
        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Color color = this.SelectedColor;
            rectanglePreview.Fill = new SolidColorBrush(color);
            lblRValue.Content = color.R;
            lblGValue.Content = color.G;
            lblBValue.Content = color.B;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            isColorSelected = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public Color SelectedColor
        {
            get { return Color.FromRgb((byte)sliderR.Value, (byte)sliderG.Value, (byte)sliderB.Value); }
            set
            {
                sliderR.Value = value.R;
                sliderG.Value = value.G;
                sliderB.Value = value.B;
            }
        }

        public bool IsColorSelected
        {
            get { return isColorSelected; }
        }
    }
}

/*
 * Keeps a string Value and three radio buttons in step. Clicking a button writes "top", "middle"
 * or "bottom" to Value, and a change to Value checks the matching button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using ThemeGenerator.Code;
using Microsoft.Win32;

namespace ThemeGenerator.Controls.DataInput {
    public partial class VerticalAlignmentEditor : UserControl {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(VerticalAlignmentEditor), new PropertyMetadata(string.Empty, new PropertyChangedCallback(valueChanged)));

        public VerticalAlignmentEditor() {
            InitializeComponent();

            // Subscribes to Click rather than Checked, so checking a button from valueChanged
            // writes nothing back to Value.
            rbTop.Click += new RoutedEventHandler(newValueChecked);
            rbMiddle.Click += new RoutedEventHandler(newValueChecked);
            rbBottom.Click += new RoutedEventHandler(newValueChecked);
        }

        /// <summary>
        /// The sender decides the value. Each click writes exactly one of the three strings.
        /// </summary>
        void newValueChecked(object sender, RoutedEventArgs e) {
            if (sender == rbTop) {
                this.Value = "top";
            }
            if (sender == rbMiddle) {
                this.Value = "middle";
            }
            if (sender == rbBottom) {
                this.Value = "bottom";
            }
        }

        static void valueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            VerticalAlignmentEditor me = o as VerticalAlignmentEditor;

            // The lowercase comparison lets "Middle" check rbMiddle. Unknown text, such as
            // "center", leaves the current button checked.
            switch (e.NewValue.ToString().ToLower()) {
                case "top":
                    me.rbTop.IsChecked = true;
                    break;
                case "middle":
                    me.rbMiddle.IsChecked = true;
                    break;
                case "bottom":
                    me.rbBottom.IsChecked = true;
                    break;
            }
        }


        public string Value {
            get { return this.GetValue(VerticalAlignmentEditor.ValueProperty) as string; }
            set { this.SetValue(VerticalAlignmentEditor.ValueProperty, value); }
        }




    }
}

/*
 * Keeps a string Value and three radio buttons in step. Clicking a button writes "left", "center"
 * or "right" to Value, and any change to Value checks the matching button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using ThemeGenerator.Code;
using Microsoft.Win32;

namespace ThemeGenerator.Controls.DataInput {
    public partial class HorizontalAlignmentEditor : UserControl {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(HorizontalAlignmentEditor), new PropertyMetadata(string.Empty, new PropertyChangedCallback(valueChanged)));

        public HorizontalAlignmentEditor() {
            InitializeComponent();

            // Click fires only on user action, not when valueChanged sets IsChecked from code.
            // This keeps the two directions from feeding each other.
            rbLeft.Click += new RoutedEventHandler(newValueChecked);
            rbCenter.Click += new RoutedEventHandler(newValueChecked);
            rbRight.Click += new RoutedEventHandler(newValueChecked);
        }

        /// <summary>
        /// Each handler compares the sender to one button, so exactly one of the three values is
        /// written per click.
        /// </summary>
        void newValueChecked(object sender, RoutedEventArgs e) {
            if (sender == rbLeft) {
                this.Value = "left";
            }
            if (sender == rbCenter) {
                this.Value = "center";
            }
            if (sender == rbRight) {
                this.Value = "right";
            }
        }

        static void valueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            HorizontalAlignmentEditor me = o as HorizontalAlignmentEditor;

            // Matching is case-insensitive, so "Center" checks rbCenter. Any other text leaves the
            // buttons as they were.
            switch (e.NewValue.ToString().ToLower()) {
                case "left":
                    me.rbLeft.IsChecked = true;
                    break;
                case "center":
                    me.rbCenter.IsChecked = true;
                    break;
                case "right":
                    me.rbRight.IsChecked = true;
                    break;
            }
        }


        public string Value {
            get { return this.GetValue(HorizontalAlignmentEditor.ValueProperty) as string; }
            set { this.SetValue(HorizontalAlignmentEditor.ValueProperty, value); }
        }




    }
}

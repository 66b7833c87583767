/*
 * Splits a size string such as "12px" into a Number and a Unit for editing, and joins them back.
 * Changing Number or Unit sets Value to their concatenation, or clears Value when Number is empty.
 * Changing Value parses the number and trailing unit out of it. Because each side feeds the other,
 * Value can pass through intermediate text while a new value is parsed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using ThemeGenerator.Code;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace ThemeGenerator.Controls.DataInput {
    public partial class UnitEditor : UserControl {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(UnitEditor), new PropertyMetadata(string.Empty, new PropertyChangedCallback(valueChanged)));
        public static readonly DependencyProperty NumberProperty = DependencyProperty.Register("Number", typeof(string), typeof(UnitEditor), new PropertyMetadata(string.Empty, new PropertyChangedCallback(inputChanged)));
        /// <summary>
        /// Unit starts as "px", so typing only a number yields pixels. Number "3" gives Value
        /// "3px".
        /// </summary>
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(UnitEditor), new PropertyMetadata("px", new PropertyChangedCallback(inputChanged)));

        public UnitEditor() {
            InitializeComponent();
        }


        static void inputChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            UnitEditor me = o as UnitEditor;

            // An empty Number clears Value regardless of Unit.
            if (me.Number != string.Empty) {
                me.Value = me.Number + me.Unit;
            }
            else {
                me.Value = string.Empty;
            }
        }

        static void valueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            UnitEditor me = o as UnitEditor;

            // Trace: Value "12em" with Unit "px" first sets Number to "12", which makes Value
            // "12px". Setting Unit to "em" then makes Value "12em" again.
            if (e.NewValue.ToString() != string.Empty) {
                // The first signed or decimal number is kept: "-12.5em" gives Number "-12.5".
                Match numberMatch = Regex.Match(e.NewValue.ToString().Trim(), @"[-+]?[\d.]+");
                if (numberMatch.Success) {
                    me.Number = numberMatch.Value;
                }

                // The text after the number becomes the unit, so "12.5em" gives Unit "em".
                Match unitMatch = Regex.Match(e.NewValue.ToString().Trim(), @"[^\d\s.+-]+$");
                // Text with no trailing letters, such as "12", keeps the previous Unit.
                if (unitMatch.Success) {
                    me.Unit = unitMatch.Value;
                }

            }
        }



        public string Value {
            get { return this.GetValue(UnitEditor.ValueProperty) as string; }
            set { this.SetValue(UnitEditor.ValueProperty, value); }
        }

        public string Number {
            get { return this.GetValue(UnitEditor.NumberProperty) as string; }
            set { this.SetValue(UnitEditor.NumberProperty, value); }
        }

        public string Unit {
            get { return this.GetValue(UnitEditor.UnitProperty) as string; }
            set { this.SetValue(UnitEditor.UnitProperty, value); }
        }




    }
}

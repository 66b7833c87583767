/*
 * Edits a four-sided margin string. The Top, Right, Bottom and Left properties are bound
 * separately, and marginChanged joins them into Value. valueChanged splits an incoming Value back
 * into the four sides. The _batchUpdate flag keeps each side assignment made during a split from
 * rebuilding Value out of a mix of old and new sides.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using ThemeGenerator.Code;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace ThemeGenerator.Controls.DataInput {
    public partial class MarginEditor : UserControl {
        public static readonly DependencyProperty TopProperty = DependencyProperty.Register("Top", typeof(string), typeof(MarginEditor), new PropertyMetadata(string.Empty, new PropertyChangedCallback(marginChanged)));
        public static readonly DependencyProperty BottomProperty = DependencyProperty.Register("Bottom", typeof(string), typeof(MarginEditor), new PropertyMetadata(string.Empty, new PropertyChangedCallback(marginChanged)));
        public static readonly DependencyProperty LeftProperty = DependencyProperty.Register("Left", typeof(string), typeof(MarginEditor), new PropertyMetadata(string.Empty, new PropertyChangedCallback(marginChanged)));
        public static readonly DependencyProperty RightProperty = DependencyProperty.Register("Right", typeof(string), typeof(MarginEditor), new PropertyMetadata(string.Empty, new PropertyChangedCallback(marginChanged)));
        /// <summary>
        /// Value holds the combined string. Its callback parses text into the sides rather than
        /// rebuilding it.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(MarginEditor), new PropertyMetadata(string.Empty, new PropertyChangedCallback(valueChanged)));

        public MarginEditor() {
            InitializeComponent();
        }

        /// <summary>
        /// True only while valueChanged writes the four sides. While it is set, side changes do not
        /// touch Value.
        /// </summary>
        private bool _batchUpdate = false;

        /// <summary>
        /// Rebuilds Value as "top right bottom left", with px after each side that has no unit and
        /// empty sides written as 0: Top "5", Right "1em", Left "2" gives "5px 1em 0px 2px".
        /// </summary>
        static void marginChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            MarginEditor me = o as MarginEditor;

            // Each side's callback rebuilds Value, which raises valueChanged. That re-split writes
            // back the same sides, so no further callbacks follow.
            if (!me._batchUpdate) {
                me.Value = Regex.Replace(string.Format("{0} {1} {2} {3}",
                    string.IsNullOrEmpty(me.Top) ? "0" : me.Top,
                    string.IsNullOrEmpty(me.Right) ? "0" : me.Right,
                    string.IsNullOrEmpty(me.Bottom) ? "0" : me.Bottom,
                    string.IsNullOrEmpty(me.Left) ? "0" : me.Left), @"\d(?=\s|$)", "$0px");
            }
        }

        static void valueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            MarginEditor me = o as MarginEditor;


            // An empty Value leaves the sides as they are.
            if (e.NewValue.ToString() != string.Empty) {
                string[] splitted = e.NewValue.ToString().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

                // Any count other than four parts is ignored. "5px 10px" leaves all four sides
                // unchanged.
                if (splitted.Length == 4) {
                    // Trace: setting Top to "5" makes Value "5px 0px 0px 0px". The split then sets
                    // Top to "5", which is unchanged and raises no callback, and sets the other
                    // sides from empty to "0" under the flag, so Value stays put.
                    me._batchUpdate = true;
                    // Only the "px" text is stripped, so another unit such as "em" stays in the
                    // side's text and is kept as it is on the next rebuild.
                    me.Top = splitted[0].Replace("px", string.Empty);
                    me.Right = splitted[1].Replace("px", string.Empty);
                    me.Bottom = splitted[2].Replace("px", string.Empty);
                    me.Left = splitted[3].Replace("px", string.Empty);
                    me._batchUpdate = false;
                }
            }
        }



        /// <summary>
        /// Each side setter raises marginChanged, which rebuilds Value unless a split is under way.
        /// </summary>
        public string Top {
            get { return this.GetValue(MarginEditor.TopProperty) as string; }
            set { this.SetValue(MarginEditor.TopProperty, value); }
        }

        public string Bottom {
            get { return this.GetValue(MarginEditor.BottomProperty) as string; }
            set { this.SetValue(MarginEditor.BottomProperty, value); }
        }

        public string Left {
            get { return this.GetValue(MarginEditor.LeftProperty) as string; }
            set { this.SetValue(MarginEditor.LeftProperty, value); }
        }

        public string Right {
            get { return this.GetValue(MarginEditor.RightProperty) as string; }
            set { this.SetValue(MarginEditor.RightProperty, value); }
        }

        public string Value {
            get { return this.GetValue(MarginEditor.ValueProperty) as string; }
            set { this.SetValue(MarginEditor.ValueProperty, value); }
        }



    }
}

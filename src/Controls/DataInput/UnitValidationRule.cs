/*
 * Validates a CSS length such as "12px" or "1.5em", accepting blank input.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace ThemeGenerator.Controls.DataInput
{
    public class UnitValidationRule : System.Windows.Controls.ValidationRule
    {
        /// <summary>
        /// Value may be: (Decimal)pt | pc | in | mm | cm | px | em | ex | %
        /// </summary>
        public override ValidationResult Validate( object value, System.Globalization.CultureInfo cultureInfo )
        {
            string inputString = value.ToString().Trim();

            if( inputString == string.Empty )
            {
                return new ValidationResult( true, null );
            }
            
            // Anchored at both ends and case-sensitive: digits with an optional fractional part,
            // optional spaces, then a unit, so "3 %" passes while ".5em", "-2px" and "12PX" fail.
            if( Regex.IsMatch( inputString, @"^([0-9]+\.)?[0-9]+\s*(pt|pc|in|mm|cm|px|em|ex|%)$" ) )
            {
                return new ValidationResult( true, null );
            }
            else
            {
                return new ValidationResult( false, "The Unit must be a number followed by a valid unit name (pt, pc, in, mm, cm, px, em, ex, %)" );
            }
        }
    }
}

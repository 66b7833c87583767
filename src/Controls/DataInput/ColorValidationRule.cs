/*
 * Validates text as a #rrggbb color, accepting blank input.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace ThemeGenerator.Controls.DataInput
{
    public class ColorValidationRule : System.Windows.Controls.ValidationRule
    {
        public override ValidationResult Validate( object value, System.Globalization.CultureInfo cultureInfo )
        {
            string inputString = value.ToString().Trim();

            if( inputString == string.Empty )
            {
                return new ValidationResult( true, null );
            }

            // The pattern is unanchored but exactly 7 characters long, so the length check forces
            // it to cover the whole string: "#1a2B3c" passes, while "#1a2b3" and "#1a2b3c4" fail.
            if( inputString.Length == 7 && Regex.IsMatch( inputString, "#[0-9a-f]{6}", RegexOptions.IgnoreCase ) )
            {
                return new ValidationResult( true, null );
            }
            else
            {
                return new ValidationResult( false, "The Color must be in the following format: #rrggbb" );
            }
        }
    }
}

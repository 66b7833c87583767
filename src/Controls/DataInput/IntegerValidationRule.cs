/*
 * Validates text as a whole number, accepting blank input.
 */
using System;
using System.Windows.Controls;

namespace ThemeGenerator.Controls.DataInput
{
    /// <summary>
    /// Check if an input is parsable as an integer
    /// </summary>
    public class IntegerValidationRule : System.Windows.Controls.ValidationRule
    {
        public override ValidationResult Validate( object value, System.Globalization.CultureInfo cultureInfo )
        {
            // Expects a non-null value; surrounding whitespace is trimmed before the checks.
            string inputString = value.ToString().Trim();

            if( inputString == string.Empty )
            {
                return new ValidationResult( true, null );
            }
            else
            {
                int result;
                // Parsed with the current culture's number format within the Int32 range, so "-42"
                // passes while "1.5", "1,000" and "3000000000" fail.
                if( int.TryParse( inputString, out result ) )
                {
                    return new ValidationResult( true, null );
                }
                else
                {
                    return new ValidationResult( false, "Please enter a valid integer number." );
                }
            }
        }
    }
}

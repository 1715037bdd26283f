using System;
using System.Text;
using System.Globalization;

namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    /// <summary>
    /// Build a string defining a sequence of CSV fields
    ///
    /// Strings which contain quotes or delimiters will be quoted for inclusion in the sequence.
    /// Date values will be serialized in a specified format (ISO 8601 or not).
    /// </summary>
    class CsvStringBuilder
    {
        protected readonly string QUOTE = "\"";
        protected readonly string QUOTE_PAIR = "\"\"";
        protected readonly string DELIMITER = ",";

        /// <summary>
        /// This flag is false and nothing shown sets it, so dates use the US-style format unless a
        /// subclass changes it.
        /// </summary>
        protected bool USE_ISO_8601_FORMAT = false;

        protected StringBuilder sb = new StringBuilder();

        private bool hasFields = false;

        public override string ToString() {
            return sb.ToString();
        }

        public void Append( byte val ) {
            this.AppendDelimiterIfNeeded();
            sb.Append( val );
        }

        public void Append( double val ) {
            this.AppendDelimiterIfNeeded();
            sb.Append( val.ToString( CultureInfo.InvariantCulture ) );
        }

        public void Append( short val ) {
            this.AppendDelimiterIfNeeded();
            sb.Append( val );
        }

        public void Append( int val ) {
            this.AppendDelimiterIfNeeded();
            sb.Append( val );
        }

        public void Append( uint val ) {
            this.AppendDelimiterIfNeeded();
            sb.Append( val );
        }

        public void Append( DateTime val ) {
            this.AppendDelimiterIfNeeded();
            if (USE_ISO_8601_FORMAT) {
                sb.Append(val.ToString("s"));
            }
            else
            {
                // The non-ISO format uses a 12-hour clock with AM/PM and a two-digit year, and it
                // uses the invariant culture's separators and designators.
                sb.Append( val.ToString( "M/d/yy hh:mm:ss tt", CultureInfo.InvariantCulture ) );
            }
        }

        /// <summary>
        /// A null val throws at Contains.
        /// </summary>
        public void Append( string val ) {
            this.AppendDelimiterIfNeeded();

            // Quotes are doubled before the quoting decision, so a value a"b is written as "a""b".
            var hasEmbeddedQuote = val.Contains( QUOTE );
            if ( hasEmbeddedQuote ) {
                val = val.Replace( QUOTE, QUOTE_PAIR );       // escape quote
            }

            // A value is wrapped in quotes only when it holds a quote or a comma. Line breaks do
            // not cause quoting.
            var needsQuoting = hasEmbeddedQuote || val.Contains( DELIMITER );
            if ( needsQuoting ) {
                sb.Append( QUOTE );
            }

            sb.Append( val );

            if ( needsQuoting ) {
                sb.Append( QUOTE );
            }
        }

        /// <summary>
        /// A delimiter is written whenever the buffer is not empty or a field has already been
        /// appended, so an empty first field still counts as a field.
        /// </summary>
        public void AppendDelimiterIfNeeded() {
            if ( sb.Length > 0 || hasFields ) {
                sb.Append( DELIMITER );
            }
            hasFields = true;
        }
    }
}

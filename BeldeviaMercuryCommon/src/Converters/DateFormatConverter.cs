/*
 * Serializes and parses dates with Json.NET's ISO converter using a custom format, falling back to
 * year-month-day when the format is null.
 */
using Newtonsoft.Json.Converters;

namespace Beldevia.Mercury.Common.Converters
{
    public class DateFormatConverter : IsoDateTimeConverter
    {
        public DateFormatConverter() : this(null)
        {
        }

        public DateFormatConverter(string format)
        {
            DateTimeFormat = format ?? "yyyy-MM-dd";
        }
    }
}

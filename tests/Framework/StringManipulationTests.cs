/*
 * Checks the StringManipulation helpers with fixed inputs and expected outputs. The helpers
 * covered are e-mail validation, culture-dependent date formatting, file-name and umlaut
 * conversion, and the layered parsing in UmwandelnZuDatum. For the inputs tested, UmwandelnZuDatum
 * returns null instead of throwing on text it cannot read. Tests that need a culture set it on the
 * current thread and restore it in finally.
 */
using System;
using System.Globalization;
using System.Threading;
using com.mivenia.framework.common;
using Xunit;
using Assert = Xunit.Assert;

namespace tests.Framework
{
    public class StringManipulationTests
    {
        [Fact]
        public void CheckEmailAddress_TellsValidFromInvalid()
        {
            Assert.True(StringManipulation.CheckEmailAddress("info@example.org"));
            Assert.True(StringManipulation.CheckEmailAddress("info@mail.example.org"));
            Assert.False(StringManipulation.CheckEmailAddress("kein-at-zeichen"));
            Assert.False(StringManipulation.CheckEmailAddress("@example.org"));
            // Rejected although it has the shape of name, @ and dotted domain, so the check is
            // stricter than looking for an @ and a dot.
            Assert.False(StringManipulation.CheckEmailAddress("info@example.museum"));
        }

        [Fact]
        public void ToFilterDateTimeString_ShortDateOfTheCultureAndUnpaddedTime()
        {
            // The culture belongs to the thread and later tests on it would inherit it, so it is
            // saved here and put back in finally even when the assertion fails.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The date follows de-DE's short pattern with padded day and month. Hour and
                // minute come without leading zeros (9:5), and the 7 seconds are dropped.
                Assert.Equal("31.01.2020 9:5", StringManipulation.ToFilterDateTimeString(new DateTime(2020, 1, 31, 9, 5, 7)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void UmwandlungFuerDateisystem_ReplacesUnwantedCharacters()
        {
            // Space, colon and dot each become one underscore. Letters and digits are kept.
            Assert.Equal("Mein_Bild_1_jpg", StringManipulation.UmwandlungFuerDateisystem("Mein Bild: 1.jpg"));
        }

        [Fact]
        public void Entferne_ReplacesUmlautsSharpSNewlinesAndNoBreakSpaces()
        {
            // ü and ß become ue and ss, and Ö becomes Oe. The newline turns into a literal
            // backslash followed by n, and the no-break space disappears completely.
            Assert.Equal("Gruesse\\nOel!", StringManipulation.EntferneUmlauteUndSonderzeichenUndNewlines("Grüße" + Environment.NewLine + "Öl\u00A0!"));
            // Null input gives an empty string rather than an exception.
            Assert.Equal("", StringManipulation.EntferneSonderzeichenUndNewlines(null));
        }

        [Fact]
        public void UmwandelnZuDatum_GermanThenUsThenBySeparator()
        {
            // Read in German order, day first.
            Assert.Equal(new DateTime(2020, 1, 31, 12, 30, 45), StringManipulation.UmwandelnZuDatum("31.01.2020 12:30:45"));
            // The German reading fails, so the US month-first order is used. No time part gives
            // midnight.
            Assert.Equal(new DateTime(2020, 1, 31), StringManipulation.UmwandelnZuDatum("01/31/2020"));
            // neither culture reads hour 25: the date is split by hand and the hour falls back to 0
            Assert.Equal(new DateTime(2020, 1, 31, 0, 30, 10), StringManipulation.UmwandelnZuDatum("2020.01.31 25:30:10"));
        }

        [Fact]
        public void UmwandelnZuDatum_RejectsShortAndUnseparatedInput()
        {
            // Eight characters with unpadded day and month count as too short, even though the
            // date is valid German notation.
            Assert.Null(StringManipulation.UmwandelnZuDatum("1.2.2020"));
            // Ten characters but no separator to split on.
            Assert.Null(StringManipulation.UmwandelnZuDatum("abcdefghij"));
            Assert.Null(StringManipulation.UmwandelnZuDatum(""));
        }

        [Fact]
        public void UmwandelnZuDatum_ImpossibleDayOrTimeGivesNull()
        {
            // April has only 30 days, so the 31st gives null instead of rolling over into May.
            Assert.Null(StringManipulation.UmwandelnZuDatum("31.04.2020"));
            // Unlike the hour-25 case, an unreadable time makes the whole result null, date
            // included.
            Assert.Null(StringManipulation.UmwandelnZuDatum("31.01.2020 ab:cd:ef"));
        }
    }
}

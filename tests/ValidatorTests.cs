/*
 * Each validator gets the current text, an insertion index and a typed character, and returns the
 * character to insert, possibly with its case changed, or '\0' to refuse it. The integer cases
 * also set CaretPosition and CaretSelectPosition, because whether a minus or a digit is accepted
 * depends on the caret and selection.
 */
using RichText.InputField.Validation;
using Xunit;

namespace MeldeLor.Tests
{
    public class ValidatorTests
    {
        [Fact]
        public void IntegerKeepsDigitsAndLeadingMinusOnly()
        {
            var v = new IntegerValidator();
            Assert.Equal('-', v.Validate("12", 0, '-'));
            // A digit at index 0 of "-12" is refused with no selection set, so nothing may be
            // typed in front of an existing minus.
            Assert.Equal('\0', v.Validate("-12", 0, '5'));
            Assert.Equal('\0', v.Validate("12", 1, 'a'));
            v.CaretPosition = 2;
            v.CaretSelectPosition = 2;
            // With the caret after "12" and nothing selected, a minus there is refused because it
            // would not be leading.
            Assert.Equal('\0', v.Validate("12", 2, '-'));
            v.CaretPosition = 0;
            v.CaretSelectPosition = 3;
            // The same call that was refused earlier now passes, because the selection from 0 to 3
            // covers all of "-12", minus included.
            Assert.Equal('5', v.Validate("-12", 0, '5'));
        }

        [Fact]
        public void DecimalRejectsSecondPoint()
        {
            var v = new DecimalValidator();
            Assert.Equal('.', v.Validate("12", 2, '.'));
            // "1.2" already holds a point, so a second one is refused, while digits after it still
            // pass.
            Assert.Equal('\0', v.Validate("1.2", 3, '.'));
            Assert.Equal('7', v.Validate("1.2", 3, '7'));
        }

        [Fact]
        public void NameCapitalisesWordsAndKeepsOneApostrophe()
        {
            var v = new NameValidator();
            // The first letter and the first letter after a space or an apostrophe are
            // upper-cased, and any other letter is lower-cased.
            Assert.Equal('A', v.Validate("", 0, 'a'));
            Assert.Equal('B', v.Validate("Ann ", 4, 'b'));
            Assert.Equal('n', v.Validate("A", 1, 'N'));
            Assert.Equal('N', v.Validate("O'", 2, 'N'));
            // A space is refused after a space, an apostrophe is refused once one exists, and
            // digits are refused.
            Assert.Equal('\0', v.Validate("Ann ", 4, ' '));
            Assert.Equal('\0', v.Validate("O'Ne", 4, '\''));
            Assert.Equal('\0', v.Validate("Ann", 3, '1'));
        }

        [Fact]
        public void EmailRejectsSecondAtAndDoubleDot()
        {
            var v = new EmailAddressValidator();
            Assert.Equal('@', v.Validate("me", 2, '@'));
            // Only one '@' is allowed, a '.' is refused next to another '.', and spaces are
            // refused.
            Assert.Equal('\0', v.Validate("me@x", 4, '@'));
            Assert.Equal('.', v.Validate("", 0, '.'));
            Assert.Equal('\0', v.Validate("a.", 1, '.'));
            Assert.Equal('\0', v.Validate("a", 1, ' '));
        }

        [Fact]
        public void AlphanumericAndNone()
        {
            Assert.Equal('\0', new AlphanumericValidator().Validate("", 0, '_'));
            Assert.Equal('z', new AlphanumericValidator().Validate("", 0, 'z'));
            // NoneValidator returns the character unchanged, even where AlphanumericValidator
            // refuses it.
            Assert.Equal('_', new NoneValidator().Validate("", 0, '_'));
        }
    }
}

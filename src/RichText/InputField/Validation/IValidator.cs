/*
 * Declares input validation: caret and selection positions, and a per-character check that returns
 * a char.
 */
namespace RichText.InputField.Validation
{
    public interface IValidator
    {
        int CaretPosition { get; set; }

        int CaretSelectPosition { get; set; }

        char Validate(string txt, int pos, char addedChar);
    }
}

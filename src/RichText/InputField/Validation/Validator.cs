/*
 * Base validator returning each character unchanged, while subclasses read the two caret
 * properties to detect selections.
 */
namespace RichText.InputField.Validation
{
    public class Validator : IValidator
    {
        public int CaretPosition { set; get; }
        public int CaretSelectPosition { set; get; }

        public virtual char Validate(string txt, int pos, char addedChar)
        {
            return addedChar;
        }
    }
}

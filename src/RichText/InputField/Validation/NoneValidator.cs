/*
 * Accepts every typed character unchanged, applying no filtering at all.
 */
namespace RichText.InputField.Validation
{
    public class NoneValidator : Validator
    {
        public override char Validate(string txt, int pos, char addedChar)
        {
            return addedChar;
        }
    }
}

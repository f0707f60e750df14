/*
 * Shapes typed names: letters are upper-cased at the start or after a space and lower-cased after
 * other characters except an apostrophe. A single apostrophe and spaces are accepted only where
 * neither neighbour is a space or apostrophe.
 */
using System;

namespace RichText.InputField.Validation
{
    public class NameValidator : Validator
    {
        public override char Validate(string txt, int pos, char addedChar)
        {
            if (Char.IsLetter(addedChar))
            {
                //Make uppercase after space.
                if (char.IsLower(addedChar) && (pos == 0 || txt[pos - 1] == ' '))
                {
                    return Char.ToUpper(addedChar);
                }
                // For example, typing 'B' after "Jo" gives 'b', but after "O'" it stays 'B'.
                if (char.IsUpper(addedChar) && pos > 0 && txt[pos - 1] != ' '  && txt[pos - 1] != '\'')
                {
                    return Char.ToLower(addedChar);
                }
                return addedChar;
            }

            if (addedChar == '\'' && !txt.Contains("'"))
                if (((pos <= 0 || (txt[pos - 1] != ' ' && txt[pos - 1] != '\'')) && (pos >= txt.Length || (txt[pos] != ' ' && txt[pos] != '\'')))) return addedChar;
            if (addedChar == ' ')
                if (((pos <= 0 || (txt[pos - 1] != ' ' && txt[pos - 1] != '\'')) && (pos >= txt.Length || (txt[pos] != ' ' && txt[pos] != '\''))))  return addedChar;

            return '\0';
        }
    }
}

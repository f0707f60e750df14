/*
 * Applies skins to the three parts of a NumberInput in two variants: NormalSkin uses the Add, Dec
 * and Input asset names, while InlineSkin uses the arrow-style VAdd and VDec names with the same
 * Input names. Each method fills one button skin definition with the plus names, skins PlusGo,
 * refills it with the minus names, skins MinusGo, and then skins InputGo through an input-field
 * suite. All sub-suites share DefaultIdentifier.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    public class NumberInputLocalSkinSuiteEntity
    {
        public string DefaultIdentifier { get; set; } = "Inputnumber_@1x";

        public NumberInputSkinDefine NumberInputSkinDefine = new NumberInputSkinDefine();

        /// <summary>
        /// target must carry a NumberInput component, because every later step reads its PlusGo,
        /// MinusGo and InputGo.
        /// </summary>
        public void NormalSkin(GameObject target)
        {
            NumberInput numberInput = target.GetComponent<NumberInput>();

            var buttonSkinDefine = new ButtonSkinDefine();
            var suite = new ButtonLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                ButtonSkinDefine = buttonSkinDefine
            };

            // These four assignments have to come before the Apply for PlusGo, and the Dec names
            // below overwrite them before MinusGo is skinned, so the order of fill and apply
            // decides which button gets which look.
            buttonSkinDefine.Normal = NumberInputSkinDefine.AddNormal;
            buttonSkinDefine.Highlight = NumberInputSkinDefine.AddHighlight;
            buttonSkinDefine.Pressed = NumberInputSkinDefine.AddPressed;
            buttonSkinDefine.Disable = NumberInputSkinDefine.AddDisable;

            // The parts are the NumberInput's own, wherever its Hierarchy has moved them.
            suite.Apply(numberInput.PlusGo);

            buttonSkinDefine.Normal = NumberInputSkinDefine.DecNormal;
            buttonSkinDefine.Highlight = NumberInputSkinDefine.DecHighlight;
            buttonSkinDefine.Pressed = NumberInputSkinDefine.DecPressed;
            buttonSkinDefine.Disable = NumberInputSkinDefine.DecDisable;

            suite.Apply(numberInput.MinusGo);

            // The input field gets its own definition, built in one go because it is applied only
            // once.
            var inputFieldSkinDefine = new InputFieldSkinDefine
            {
                Highlight = NumberInputSkinDefine.InputHighlight,
                Pressed = NumberInputSkinDefine.InputPressed,
                Disable = NumberInputSkinDefine.InputDisable,
                Normal = NumberInputSkinDefine.InputNormal
            };

            var inputFieldSuite = new InputFieldLocalSkins
            {
                DefaultIdentifier = DefaultIdentifier,
                InputFieldSkinDefine = inputFieldSkinDefine
            };
            inputFieldSuite.Apply(numberInput.InputGo);
        }

        /// <summary>
        /// Differs from NormalSkin only in the button names: the V-prefixed sets replace Add and
        /// Dec, and the input field gets the same four names.
        /// </summary>
        public void InlineSkin(GameObject target)
        {
            NumberInput numberInput = target.GetComponent<NumberInput>();

            var buttonSkinDefine = new ButtonSkinDefine();
            
            var suite = new ButtonLocalSkinSuite
            {
                DefaultIdentifier = DefaultIdentifier,
                ButtonSkinDefine = buttonSkinDefine
            };

            // Same fill-then-apply order as NormalSkin: plus names first, then minus names.
            buttonSkinDefine.Normal = NumberInputSkinDefine.VAddNormal;
            buttonSkinDefine.Highlight = NumberInputSkinDefine.VAddHighlight;
            buttonSkinDefine.Pressed = NumberInputSkinDefine.VAddPressed;
            buttonSkinDefine.Disable = NumberInputSkinDefine.VAddDisable;

            suite.Apply(numberInput.PlusGo);

            buttonSkinDefine.Normal = NumberInputSkinDefine.VDecNormal;
            buttonSkinDefine.Highlight = NumberInputSkinDefine.VDecHighlight;
            buttonSkinDefine.Pressed = NumberInputSkinDefine.VDecPressed;
            buttonSkinDefine.Disable = NumberInputSkinDefine.VDecDisable;

            suite.Apply(numberInput.MinusGo);

            var inputFieldSkinDefine = new InputFieldSkinDefine
            {
                Highlight = NumberInputSkinDefine.InputHighlight,
                Pressed = NumberInputSkinDefine.InputPressed,
                Disable = NumberInputSkinDefine.InputDisable,
                Normal = NumberInputSkinDefine.InputNormal
            };

            var inputFieldSuite = new InputFieldLocalSkins
            {
                DefaultIdentifier = DefaultIdentifier,
                InputFieldSkinDefine = inputFieldSkinDefine
            };
            inputFieldSuite.Apply(numberInput.InputGo);
        }
    }
}

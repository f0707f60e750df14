/*
 * Skins a NumberInput according to its style. Loose gets NormalSkin and every other style gets
 * InlineSkin. Each call builds a new entity that carries this suite's identifier and skin define.
 */
namespace MeldeLor.UI
{
	using MeldeLor.UI.Skin.Core;
    using UnityEngine;

    public class NumberInputLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier { get; set; } = "Inputnumber_@1x";

        public NumberInputSkinDefine NumberInputSkinDefine = new NumberInputSkinDefine();

        public void Apply(GameObject target)
        {
            // If the target has no NumberInput, this is null and reading Style throws.
            var numberInput = target.GetComponent<NumberInput>();
            if (numberInput.Style == Style.Loose)
                new NumberInputLocalSkinSuiteEntity{DefaultIdentifier = DefaultIdentifier, NumberInputSkinDefine = NumberInputSkinDefine}.NormalSkin(target);
            else
                new NumberInputLocalSkinSuiteEntity{DefaultIdentifier = DefaultIdentifier, NumberInputSkinDefine = NumberInputSkinDefine}.InlineSkin(target);
        }
    }
}

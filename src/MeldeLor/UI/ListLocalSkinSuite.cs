/*
 * Carries an identifier and list skin definition for ISkinSuite; Apply leaves the target
 * unchanged.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// Surface:列表皮肤
    /// </summary>
    public class ListLocalSkinSuite : ISkinSuite
    {
        public string DefaultIdentifier{ get;set;}
         

        public ListSkinDefine ListSkinDefine { get; set; } = new ListSkinDefine();

        public void Apply(GameObject target)
        {

        }
    }
}

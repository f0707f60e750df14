/*
 * Two creation contracts: one makes control GameObjects, with or without a target object; the
 * other does the same while also applying a skin suite.
 */
using UnityEngine;
namespace MeldeLor.UI
{
    /// <summary>
    ///  原型（Control对象创建的接口)
    /// </summary>
    public interface IControlCreator
    {
        GameObject Create();

        GameObject Create(GameObject target);
    }

    public interface IControlDecorator
    {
        GameObject CreateWithSkins(Skin.Core.ISkinSuite skinSuite);

        GameObject CreateWithSkins(GameObject target, Skin.Core.ISkinSuite skinSuite);
    }
}

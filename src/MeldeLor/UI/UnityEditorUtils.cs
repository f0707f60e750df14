/*
 * Calls the nearest inherited OnValidate of a UI behaviour through reflection: it walks up from
 * the behaviour's base class, takes the first non-public instance OnValidate it finds, wraps it in
 * a delegate bound to the behaviour, and invokes it once; if none is found it does nothing.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine.EventSystems;


namespace MeldeLor.UI
{
    public static class UnityEditorUtils
    {
        public static void InvokeEditorOnValidate(UIBehaviour behaviour)
        {
            Type type = behaviour.GetType();

            // The search starts at the base class, so an OnValidate declared on the behaviour's
            // own type is never picked.
            Type baseType = type.BaseType;

            // 循环遍历继承链，直到找到OnValidate方法
            while (baseType != null)
            {
                // 尝试获取OnValidate方法
                MethodInfo onValidateMethod = baseType.GetMethod("OnValidate", BindingFlags.NonPublic | BindingFlags.Instance);


                // 如果方法存在
                if (onValidateMethod != null)
                {
                    //这里需要调用Unity的OnValidate方法，但是它的定义是protect的，无法直接调用。需要用反射。而反射的搬函数定义也需要先制定一个类型，这就是函数的参数了。而Funcl是一定有返回值的，这里用Expression获得formVoid类型，相当于void函数的类型。

                    var paramsTypelist = onValidateMethod.GetParameters().Select(p => p.ParameterType).ToList(); //因为是获得类型，所以用Type

                    Type delegateType = System.Linq.Expressions.Expression.GetActionType(paramsTypelist.ToArray());

                    // Bound to the method's own code rather than its virtual slot, so a base
                    // OnValidate that the behaviour overrides runs instead of the override.
                    Delegate func = (Delegate)Activator.CreateInstance(delegateType, behaviour, onValidateMethod.MethodHandle.GetFunctionPointer());

                    // DynamicInvoke gets no arguments, so this only works when the found
                    // OnValidate takes none.
                    func.DynamicInvoke(); // 不需要参数
                    return;
                }
                else
                {
                    // 如果当前类没有OnValidate方法，继续检查基类
                    baseType = baseType.BaseType;
                }

            }
        }
    }
}

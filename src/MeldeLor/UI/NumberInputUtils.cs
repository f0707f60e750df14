/*
 * Builds and looks up the child hierarchy of a number input. CreateHierarchy places a Hierarchy
 * object under the parent, holding two overlapping full-size layout objects: Loose, a row of
 * minus, input and plus, and Compact, a row of input and a narrow column with plus above minus.
 * The static constructor joins the fixed names into slash paths once, and the Get methods resolve
 * those paths with Transform.Find from a given root, throwing when the root is null or the path
 * does not exist. The Func getters instead look for a direct child named Minus, Plus or Input.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public static class NumberInputUtils
    {
        /// <summary>
        /// These names are used as one-level paths, so the GetFunc methods only find a child
        /// sitting directly under root with that exact name, not the parts inside Hierarchy.
        /// </summary>
        public const string FuncMinus = "Minus";
        public const string FuncPlus = "Plus";
        public const string FuncInput = "Input";

        private const string Root = "Hierarchy";
        private const string LooseName = "Loose";
        private const string CompactName = "Compact";
        private const string MinusName = "Minus";
        private const string InputName = "Input";
        private const string PlusName = "Plus";
        private const string CompactBtnsName = "Btns";
        private const string CompactVertName = "Vert";

        /// <summary>
        /// Slash paths built once by the static constructor; GetCompactBtns rebuilds its own path
        /// on every call instead.
        /// </summary>
        private static readonly string LooseMinusPath;
        private static readonly string LooseInputPath;
        private static readonly string LoosePlusPath;
        private static readonly string CompactMinusPath;
        private static readonly string CompactInputPath;
        private static readonly string CompactPlusPath;

        /// <summary>
        /// For example { Root, CompactName, CompactBtnsName, CompactVertName, MinusName } becomes
        /// Hierarchy/Compact/Btns/Vert/Minus.
        /// </summary>
        static NumberInputUtils()
        {
            LooseMinusPath = CombineHierarchyPath(new string[] { Root, LooseName, MinusName });
            LooseInputPath = CombineHierarchyPath(new string[] { Root, LooseName, InputName });
            LoosePlusPath = CombineHierarchyPath(new string[] { Root, LooseName, PlusName });
            CompactInputPath = CombineHierarchyPath(new string[] { Root, CompactName, InputName });
            CompactMinusPath = CombineHierarchyPath(new string[] { Root, CompactName, CompactBtnsName, CompactVertName, MinusName });
            CompactPlusPath = CombineHierarchyPath(new string[] { Root, CompactName, CompactBtnsName, CompactVertName, PlusName });
        }

        /// <summary>
        /// 获取NumberInput的Minus
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static GameObject GetFuncMinus(GameObject root)
        {
            return GetGameObject(root, FuncMinus);
        }

        /// <summary>
        /// 获取NumberInput的Plus
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static GameObject GetFuncPlus(GameObject root)
        {
            return GetGameObject(root, FuncPlus);
        }

        /// <summary>
        /// 获取NumberInput的Input
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static GameObject GetFuncInput(GameObject root)
        {
            return GetGameObject(root, FuncInput);
        }

        /// <summary>
        /// 获取宽松的布局的Minus
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static GameObject GetLooseMinus(GameObject root)
        {
            return GetGameObject(root, LooseMinusPath);
        }

        /// <summary>
        /// 宽松布局的Input
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static GameObject GetLooseInput(GameObject root)
        {
            return GetGameObject(root, LooseInputPath);
        }

        /// <summary>
        /// 宽松布局的Plus
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static GameObject GetLoosePlus(GameObject root)
        {
            return GetGameObject(root, LoosePlusPath);
        }

        /// <summary>
        /// 紧凑布局的Minus
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static GameObject GetCompactMinus(GameObject root)
        {
            return GetGameObject(root, CompactMinusPath);
        }

        /// <summary>
        /// 紧凑布局的Input
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static GameObject GetCompactInput(GameObject root)
        {
            return GetGameObject(root, CompactInputPath);
        }

        /// <summary>
        /// 紧凑布局的Plus
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static GameObject GetCompactPlus(GameObject root)
        {
            return GetGameObject(root, CompactPlusPath);
        }

        /// <summary>
        /// 只有紧凑布局下才有的 上加下减的Button 群组层级对象
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static GameObject GetCompactBtns(GameObject root)
        {
            return GetGameObject(root, CombineHierarchyPath(new string[] { Root, CompactName, CompactBtnsName }));
        }

        /// <summary>
        /// 创建总层级结构
        /// </summary>
        /// <param name="parent"></param>
        internal static void CreateHierarchy(GameObject parent)
        {
            // Loose and Compact are both built and both stretch over Hierarchy, so each part name
            // exists twice below it; the Loose and Compact getters tell the two apart by path.
            var root = CreateOverlayObject(Root, parent);

            CreateLooseHierarchy(root);
            CreateCompactHierarchy(root);
        }

        /// <summary>
        /// Row of a fixed-width minus, a flexible input and a fixed-width plus. With the group's
        /// default zero spacing and padding, a 190-wide row gives 30 + 130 + 30: the 60 of
        /// preferred width is taken first and the remaining 130 goes to the only flexible child.
        /// </summary>
        private static void CreateLooseHierarchy(GameObject parent)
        {
            var looseRoot = CreateOverlayObject(LooseName, parent);
            var layout = looseRoot.AddComponent<HorizontalLayoutGroup>();
            // The group sets the children's sizes itself, overriding the stretch from
            // CreateOverlayObject; widths are not forced to expand, so the LayoutElement values
            // decide them, while heights fill the row.
            layout.childControlWidth = true;
            layout.childControlHeight = true;
            layout.childForceExpandWidth = false;
            layout.childForceExpandHeight = true;

            var minus = CreateOverlayObject(MinusName, looseRoot);
            var minusLayoutElement = minus.AddComponent<LayoutElement>();
            minusLayoutElement.preferredWidth = 30;

            var input = CreateOverlayObject(InputName, looseRoot);
            var inputLayoutElement = input.AddComponent<LayoutElement>();
            inputLayoutElement.flexibleWidth = 1;

            var plus = CreateOverlayObject(PlusName, looseRoot);
            var plusLayoutElement = plus.AddComponent<LayoutElement>();
            plusLayoutElement.preferredWidth = 30;
        }

        /// <summary>
        /// Row of a flexible input and a 30-wide Btns slot. Btns has no layout group of its own, so
        /// Vert keeps its overlay stretch and fills Btns, and Vert's vertical group then stacks its
        /// two children.
        /// </summary>
        private static void CreateCompactHierarchy(GameObject parent)
        {
            var compactRoot = CreateOverlayObject(CompactName, parent);
            var layout = compactRoot.AddComponent<HorizontalLayoutGroup>();
            layout.childControlWidth = true;
            layout.childControlHeight = true;
            layout.childForceExpandWidth = false;
            layout.childForceExpandHeight = true;

            var input = CreateOverlayObject(InputName, compactRoot);
            var inputLayoutElement = input.AddComponent<LayoutElement>();
            inputLayoutElement.flexibleWidth = 1;

            var btns = CreateOverlayObject(CompactBtnsName, compactRoot);
            var btnsLayoutElement = btns.AddComponent<LayoutElement>();
            btnsLayoutElement.preferredWidth = 30;

            var vert = CreateOverlayObject(CompactVertName, btns);
            var vertLayout = vert.AddComponent<VerticalLayoutGroup>();
            vertLayout.childControlWidth = true;
            vertLayout.childControlHeight = true;
            vertLayout.childForceExpandWidth = true;
            vertLayout.childForceExpandHeight = false;

            // Equal flexibleHeight with no forced expansion splits Vert's height evenly, for
            // example 15 and 15 in a 30-high column; creating Plus before Minus puts Plus on top.
            var plus = CreateOverlayObject(PlusName, vert);
            var plusLayoutElement = plus.AddComponent<LayoutElement>();
            plusLayoutElement.flexibleHeight = 1;

            var minus = CreateOverlayObject(MinusName, vert);
            var minusLayoutElement = minus.AddComponent<LayoutElement>();
            minusLayoutElement.flexibleHeight = 1;
        }

        /// <summary>
        /// Creates a UI object whose anchors span the whole parent with a zero size delta, so it
        /// matches the parent's size whenever no layout group sizes it.
        /// </summary>
        private static GameObject CreateOverlayObject(string name, GameObject parent)
        {
            var root = UICreator.CreateUIObject(name, parent);
            var rect = root.GetComponent<RectTransform>();
            rect.sizeDelta = Vector2.zero;
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;

            return root;
        }

        /// <summary>
        /// Joins names with '/' and no trailing slash: { "Hierarchy", "Loose", "Plus" } gives
        /// Hierarchy/Loose/Plus, a single name comes back unchanged, and a null or empty array
        /// returns string.Empty.
        /// </summary>
        private static string CombineHierarchyPath(string[] paths)
        {
            if (paths == null || paths.Length == 0)
                return string.Empty;
            else
            {
                int length = paths.Length;
                StringBuilder path = new StringBuilder();
                // The loop stops one short so that the last name is appended after it without a
                // separator.
                for (int i = 0; i < length - 1; i++)
                {
                    path.Append(paths[i]);
                    path.Append("/");
                }
                path.Append(paths[length - 1]);

                return path.ToString();
            }
        }

        /// <summary>
        /// Transform.Find treats the slash path as a walk down named children from root. A miss is
        /// reported as a NullReferenceException naming the path, and a null root raises
        /// ArgumentNullException before any lookup.
        /// </summary>
        private static GameObject GetGameObject(GameObject root, string path)
        {
            if (root == null)
                throw new System.ArgumentNullException(nameof(root));
            var find = root.transform.Find(path);
            if(find == null)
                throw new System.NullReferenceException($"Invalid Path {path}");

            return find.gameObject;
        }
    }
}

using UnityEngine;

namespace MeldeLor.UI
{
    /// <summary>
    /// Marks the content container of a tab page.
    /// </summary>
    public class Container : MonoBehaviour
    {
    }
}

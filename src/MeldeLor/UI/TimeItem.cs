/*
 * Holds the time in seconds that TimeRuler assigns to a labelled tick.
 */
using UnityEngine;

namespace MeldeLor.UI
{
    //时间条目
    public class TimeItem : MonoBehaviour
    {
        public float Time;
    }
}

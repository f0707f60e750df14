/*
 * Builds a 160x20 play-progress bar from a stock slider. It hides the handle and stretches the
 * fill area over the slider. It also adds a copy of Fill named CacheFill, drawn behind Fill, for a
 * second value. PlayProgress is then attached and given a 0–100 range with sample values.
 */
using UnityEngine;

using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class PlayProgressCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var creator = new UguiSliderCreator();
            GameObject obj = creator.Create();
            var rect = obj.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(160, 20);

            var fillArea = obj.transform.Find("Fill Area");
            var fill = fillArea.Find("Fill");
            var fillAreaRect = fillArea.GetComponent<RectTransform>();
            // Zero offsets put the fill area's edges exactly on its anchors.
            fillAreaRect.offsetMax = Vector2.zero;
            fillAreaRect.offsetMin = Vector2.zero;
            var fillRect = fill.GetComponent<RectTransform>();
            fillRect.sizeDelta = Vector2.zero;

            // Passing false keeps the copy's local layout, so it matches Fill inside the same
            // parent.
            var cacheFill = GameObject.Instantiate(fill, fillArea, false);
            if (cacheFill != null)
            {
                cacheFill.name = "CacheFill";
                var cacheFillRect = cacheFill.GetComponent<RectTransform>();
                // Both x anchors sit at 0 while y spans 0..1, so the copy has the full height and
                // starts at the left edge.
                cacheFillRect.anchorMax = new Vector2(0, 1f);
                cacheFillRect.anchorMin = new Vector2(0, 0);
                // As the first sibling it is drawn before Fill, so Fill covers it.
                cacheFill.SetAsFirstSibling();

                cacheFill.gameObject.AddComponent<CacheFill>();

                DrivenRectTransformTracker tracker = new DrivenRectTransformTracker();
                // This marks the copy's anchors as driven by the copy itself.
                tracker.Add(cacheFill, cacheFillRect, DrivenTransformProperties.Anchors);
            }

            var play = obj.AddComponent<PlayProgress>();
            play.Slider.handleRect.gameObject.SetActive(false);
            play.MaxValue =  100 ;
            play.MinValue = 0;
            // With a range of 0–100, these values show 40% played and 60% cached.
            play.Value = 40;
            play.CacheValue = 60;

            obj.name = "PlayProgress";
            return obj;
        }
    }
}

/*
 * Shows one carousel sprite on this object's Image, clearing it when result is false; OnInit must
 * run before UpdateView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class BannerItem : ItemBase<Sprite>
    {
        private Image _img;

        public override void UpdateView(Sprite data, bool result)
        {
            _img.sprite = result ? data : null;
        }

        public override void OnInit()
        {
            _img = GetComponent<Image>();
        }
    }
}

/*
 * Builds a voice-recorder panel in code and connects its behaviour components. Create makes a 365
 * by 320 root and passes it to Create(target). That method builds the upper VisualView and the
 * lower Bottom strip. VisualView holds a clipped timeline strip over a voice visual area with a
 * play head. Create(target) then adds VoiceRecorder, VoiceDeviceSelector, VoiceTimeline, TimeRuler
 * and VoiceFunc, links three of them to the recorder and links TimeRuler to the timeline view.
 * VoiceRecorder finds children by path, so the names and nesting here must stay in step with its
 * lookups.
 */
using UnityEngine.UI;
using UnityEngine;

namespace MeldeLor.UI
{
    public class VoiceRecordCreator : ControlCreator
    {
        /// <summary>
        /// Each control kind has one helper, created with this creator and reused for every control
        /// of that kind it builds.
        /// </summary>
        readonly UguiImageCreator _imageCreator = new UguiImageCreator();
        readonly UguiButtonCreator _buttonCreator = new UguiButtonCreator();
        readonly UguiToggleCreator _toggleCreator = new UguiToggleCreator();
        readonly UguiTextCreator _textCreator = new UguiTextCreator();
        readonly PlayProgressCreator _sliderCreator = new PlayProgressCreator();
        /// <summary>
        /// The root is 365 by 320. Later anchors give the Bottom strip the lower 35% of the height
        /// (112 px) and VisualView the remaining 208 px.
        /// </summary>
        public override GameObject Create()
        {
            GameObject target = UICreator.CreateUIElementRoot("VoiceRecord", new Vector2(365, 320));
            Create(target);
            return target;
        }

        /// <summary>
        /// Builds into an existing target, so the caller's root keeps its own size and the anchors
        /// set below scale with it.
        /// </summary>
        public override GameObject Create(GameObject target)
        {
            // VisualView is created first because it holds both the timeline and the voice visual
            // area. Their anchors later split it vertically.
            GameObject visualView = UICreator.CreateUIObject("VisualView", target);
            RectTransform visualRect = visualView.GetComponent<RectTransform>();

            GameObject timeLine = CreateTimeline(visualView.transform);
            RectTransform timeLineRect = timeLine.GetComponent<RectTransform>();

            GameObject voiceVisualRoot = CreateVoiceVisualViewRoot(visualView.transform);
            RectTransform voiceVisualRect = voiceVisualRoot.GetComponent<RectTransform>();
            
            // The whole hierarchy, Bottom included, is finished before any behaviour is added.
            // Adding a MonoBehaviour to an active GameObject runs its Awake at once, and
            // VoiceRecorder.Awake looks up VisualView, TimeLine and the Bottom children by path.
            // Adding it earlier would make those lookups fail and throw.
            CreatorBottomPart(target, visualRect, timeLineRect, voiceVisualRect);
            VoiceRecorder recorder = target.AddComponent<VoiceRecorder>();
            VoiceDeviceSelector selector = target.AddComponent<VoiceDeviceSelector>();
            VoiceTimeline timeLineView = target.AddComponent<VoiceTimeline>();
            TimeRuler ruler = target.AddComponent<TimeRuler>();
            VoiceFunc func = target.AddComponent<VoiceFunc>();

            // TimeRuler is linked to the timeline view, not to the recorder. The other three
            // components share the single VoiceRecorder added above.
            timeLineView.Recorder = recorder;
            ruler.timeLine = timeLineView;
            selector.Recorder = recorder;
            func.Recorder = recorder;

            return target;
        }

        #region 底部组件自动生成与设置
        /// <summary>
        /// Fills Bottom in sibling order, which is also the top-to-bottom order of its vertical
        /// layout: time readout, button row, pure-mode time, tips, pure-mode mic. After the anchors
        /// are set, the two pure-mode parts are hidden. Layout groups skip inactive children, so
        /// their height goes to the other rows until a style turns them back on.
        /// </summary>
        private void CreatorBottomPart(GameObject target,RectTransform visualRect,RectTransform timeLineRect,RectTransform voiceVisualRect)
        {
            GameObject bottom = CreateBottom(target);
            RectTransform bottomRect = bottom.GetComponent<RectTransform>();

            CreateBottomTime(bottom);

            GameObject bottomOperate = CreateOperateGameObject(bottom);
            CreateBottomOperate(bottomOperate);

            GameObject pureTime = CreatePureModeTime(bottom);

            CreateBottomTips(bottom);

            GameObject pureModeMic = PureModeMicCreator(bottom);

            CreateMicPart(pureModeMic);

            // Zero sizeDelta makes each rect span exactly its anchors. The 208 px VisualView
            // splits at 74.612%, so the voice visual area gets about 155 px and the timeline the
            // top 53 px.
            SetVisualRect(visualRect);
            SetBottomRect(bottomRect);
            SettimeLineRect(timeLineRect);
            SetvoiceVisualRect(voiceVisualRect);
            pureTime.gameObject.SetActive(false);
            pureModeMic.gameObject.SetActive(false);
        }

        /// <summary>
        /// The 0.74612 line here must match the timeline's lower anchor. Changing one without the
        /// other leaves a gap or an overlap between the two areas.
        /// </summary>
        private void SetvoiceVisualRect(RectTransform voiceVisualRect)
        {
            voiceVisualRect.sizeDelta = Vector2.zero;
            voiceVisualRect.anchorMin = Vector2.zero;
            voiceVisualRect.anchorMax = new Vector2(1, 0.74612f);

        }

        private void SettimeLineRect(RectTransform timeLineRect)
        {
            timeLineRect.sizeDelta = Vector2.zero;
            timeLineRect.anchorMin = new Vector2(0, 0.74612f);
            timeLineRect.anchorMax = Vector2.one;
        }

        /// <summary>
        /// Bottom ends at 0.35 and VisualView starts at 0.35, so the two halves of the root meet
        /// exactly.
        /// </summary>
        private void SetBottomRect(RectTransform bottomRect)
        {
            bottomRect.sizeDelta = Vector2.zero;
            bottomRect.anchorMin = Vector2.zero;
            bottomRect.anchorMax = new Vector2(1, 0.35f);


        }

        private void SetVisualRect(RectTransform rect)
        {
            rect.sizeDelta = Vector2.zero;
            rect.anchorMin = new Vector2(0, 0.35f);
            rect.anchorMax = Vector2.one;
        }

        /// <summary>
        /// Builds the mic row, with the icon and then the slider side by side, and puts the tips
        /// text under it in PureModeMic's vertical layout.
        /// </summary>
        private void CreateMicPart(GameObject pureModeMic)
        {
            GameObject mic = CreatorMic(pureModeMic);
            CreateMicIcon(mic);
            CreateVoiceSlider(mic);
            CreatePureTips(pureModeMic);
        }

        /// <summary>
        /// Sibling order fixes the left-to-right order in the horizontal layout: Delete, Play,
        /// Record, Confirm, Save. Widths 30+30+40+30+30 plus four 20 px gaps make a 240 px row,
        /// centred in the 365 px panel.
        /// </summary>
        private void CreateBottomOperate(GameObject bottomOperate)
        {
            CreateDeleteBtn(bottomOperate);
            CreatePlayToggle(bottomOperate);
            CreateRecordToggle(bottomOperate);
            CreateConfirmBtn(bottomOperate);
            CreateSaveBtn(bottomOperate);
            
        }

        private void CreatePureTips(GameObject pureModeMic)
        {
            GameObject tips = UICreator.CreateUIObject("Tips", pureModeMic);
            RectTransform tipsrect = tips.GetComponent<RectTransform>();
            // PureModeMic's layout group controls child heights without forcing expansion. It
            // therefore sizes this row from the preferred height of 15, and the 17 px sizeDelta
            // below is overridden.
            tips.AddComponent<LayoutElement>().preferredHeight = 15;
            tipsrect.sizeDelta = new Vector2(tipsrect.sizeDelta.x, 17);
            // The text is created unparented, then moved under Tips and stretched to fill it.
            GameObject tipsText = _textCreator.Create();
            tipsText.name = "Tips";
            tipsText.transform.SetParent(tips.transform);
            RectTransform textrect = tipsText.GetComponent<RectTransform>();
            Text text = tipsText.GetComponent<Text>();
            text.fontSize = 12;
            text.alignment = TextAnchor.LowerCenter;
            text.text = "提示文字";
            SetFullRect(textrect);
        }

        private GameObject PureModeMicCreator(GameObject bottom)
        {
            GameObject pureModeMic = UICreator.CreateUIObject("PureModeMic", bottom);
            VerticalLayoutGroup pureModeLayout = pureModeMic.AddComponent<VerticalLayoutGroup>();
            // Light grey background. Children are stacked, stretched to full width and sized to
            // their preferred heights with no extra expansion.
            pureModeMic.AddComponent<Image>().color = new Color32(242, 242, 242, 255);
            pureModeLayout.childAlignment = TextAnchor.MiddleCenter;
            pureModeLayout.childControlHeight = true;
            pureModeLayout.childControlWidth = true;
            pureModeLayout.childForceExpandWidth = true;
            pureModeLayout.childForceExpandHeight = false;
            RectTransform recttrans = pureModeMic.GetComponent<RectTransform>();
            recttrans.sizeDelta = new Vector2(recttrans.sizeDelta.x, 37);
            return pureModeMic;
        }

        private void CreateVoiceSlider(GameObject mic)
        {
            // The slider is display-only: interaction is off, and both the cached value and the
            // slider value start at 0.
            GameObject slider = _sliderCreator.Create();
            PlayProgress progress = slider.GetComponent<PlayProgress>();
            progress.CacheValue = 0f;
            progress.GetComponent<Slider>().interactable = false;
            slider.name = "voiceSlider";
            progress.GetComponent<Slider>().value = 0;
            slider.transform.SetParent(mic.transform);
        }

        private void CreateBottomTips(GameObject bottom)
        {
            // Unlike the pure-mode tips, this row has no LayoutElement. Bottom's layout group
            // therefore sets its height from forced expansion, not from the 17 px sizeDelta set
            // below.
            GameObject bottomtips = UICreator.CreateUIObject("BottomTips", bottom);
            GameObject tips = _textCreator.Create();
            tips.name = "Tips";
            Text text = tips.GetComponent<Text>();
            text.alignment = TextAnchor.MiddleCenter;
            text.text = "提示文字";
            text.fontSize = 12;
            tips.transform.SetParent(bottomtips.transform);
            RectTransform texttransform = tips.GetComponent<RectTransform>();
            SetFullRect(texttransform);
            RectTransform recttransform = bottomtips.GetComponent<RectTransform>();
            recttransform.sizeDelta = new Vector2(recttransform.sizeDelta.x, 17);
        }

        private GameObject CreatorMic(GameObject pureModeMic)
        {
            GameObject mic = UICreator.CreateUIObject("Mic", pureModeMic);
            // Icon and slider sit 4 px apart and keep the sizes they were created with, because
            // the group controls neither width nor height.
            HorizontalLayoutGroup group = mic.AddComponent<HorizontalLayoutGroup>();
            group.spacing = 4;
            group.childAlignment = TextAnchor.MiddleCenter;
            group.childControlHeight = false;
            group.childControlWidth = false;
            group.childForceExpandHeight = false;
            group.childForceExpandWidth = false;
            RectTransform grouprect = mic.GetComponent<RectTransform>();
            grouprect.sizeDelta = new Vector2(grouprect.sizeDelta.x, 20);
            return mic;
        }

        private GameObject CreatePureModeTime(GameObject bottom)
        {
            // A centred 10 pt time readout. It is hidden at build time and shown only by
            // VoiceRecorder's Simply style.
            GameObject puremodetime = UICreator.CreateUIObject("PureModeTime", bottom);
            GameObject time = _textCreator.Create();
            time.name = "Time";
            var text = time.GetComponent<Text>();
            text.alignment = TextAnchor.MiddleCenter;
            text.text = "00:00:00";
            text.fontSize = 10;
            time.transform.SetParent(puremodetime.transform);
            RectTransform texttransform = time.GetComponent<RectTransform>();
            SetFullRect(texttransform);
            RectTransform transform = puremodetime.GetComponent<RectTransform>();
            transform.sizeDelta = new Vector2(transform.sizeDelta.x, 17);
            return puremodetime;
        }

        private void CreateRecordToggle(GameObject bottomOperate)
        {
            GameObject record = _buttonCreator.Create();
            record.name = "Record";
            record.transform.SetParent(bottomOperate.transform);
            // At 40 by 40 this button is larger than its 30 px neighbours. Its label is empty and
            // red.
            record.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
            Text recordText = record.GetComponentInChildren<Text>();
            recordText.text = "";
            recordText.color = Color.red;
        }

        private void CreatePlayToggle(GameObject bottomOperate)
        {
            GameObject play = _toggleCreator.Create();
            play.name = "Play";
            // Starts unchecked with its label hidden, so only the background and checkmark
            // graphics show once ResizeToggle stretches them to the 30 by 30 toggle.
            play.GetComponent<Toggle>().isOn = false;
            play.transform.SetParent(bottomOperate.transform);
            play.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
            play.GetComponentInChildren<Text>().gameObject.SetActive(false);
            ResizeToggle(play.transform);
        }

        private void ResizeToggle(Transform parent)
        {
            // Relies on the toggle creator making children named Background and
            // Background/Checkmark. If either is missing, Find returns null and GetComponent
            // throws.
            RectTransform marktransform = parent.Find("Background/Checkmark").GetComponent<RectTransform>();
            SetFullRect(marktransform);

            RectTransform backgroundtransfrom = parent.Find("Background").GetComponent<RectTransform>();
            SetFullRect(backgroundtransfrom);
        }


        private GameObject CreateOperateGameObject(GameObject bottom)
        {
            GameObject bottomOperate = UICreator.CreateUIObject("BottomOperate", bottom);
            RectTransform bottomrecttransform = bottomOperate.GetComponent<RectTransform>();
            // Sets 65 px as the row height, but Bottom's layout group drives the actual height.
            // The group below centres the buttons, keeps their own sizes and spaces them 20 px
            // apart.
            bottomrecttransform.sizeDelta = new Vector2(bottomrecttransform.sizeDelta.x, 65);
            HorizontalLayoutGroup gruop = bottomOperate.AddComponent<HorizontalLayoutGroup>();
            gruop.childAlignment = TextAnchor.MiddleCenter;
            gruop.spacing = 20;
            gruop.childControlHeight = false;
            gruop.childControlWidth = false;
            gruop.childForceExpandHeight = false;
            gruop.childForceExpandWidth = false;
            return bottomOperate;
        }

        private void CreateBottomTime(GameObject bottom)
        {
            GameObject bottomTime = UICreator.CreateUIObject("BottomTime", bottom);
            RectTransform bottomrecttrandform = bottomTime.GetComponent<RectTransform>();
            bottomrecttrandform.sizeDelta = new Vector2(bottomrecttrandform.sizeDelta.x, 17);
            GameObject text = _textCreator.Create();
            text.name = "Time";
            Text textComponent = text.GetComponent<Text>();
            textComponent.text = "00:00:00";
            // Right-aligned at the bottom edge at 12 pt. The four lines below stretch it to fill
            // BottomTime, with the same result as SetFullRect.
            textComponent.alignment = TextAnchor.LowerRight;
            textComponent.fontSize = 12;
            text.transform.SetParent(bottomTime.transform);
            RectTransform texttrandform = text.GetComponent<RectTransform>();
            texttrandform.anchorMax = Vector2.one;
            texttrandform.anchorMin = Vector2.zero;
            texttrandform.offsetMax = Vector2.zero;
            texttrandform.offsetMin = Vector2.zero;
        }
        #endregion

        #region VisualView容器生成与设置
        private GameObject CreateVoiceVisualViewRoot(Transform parent)
        {
            // Light grey area holding the hidden Prefab square and the red play head.
            // PlayHeadAdapt is added only after both children exist.
            GameObject visualRoot = _imageCreator.Create();
            visualRoot.name = "VoiceVisual";
            visualRoot.GetComponent<Image>().color = new Color32(241, 241, 241, 255);
            visualRoot.transform.SetParent(parent.transform);
            CreatePrefab(visualRoot.transform);
            CreatePlayHead(visualRoot.transform);
            visualRoot.AddComponent<PlayHeadAdapt>();
            return visualRoot;
        }
        
        private void CreatePrefab(Transform parent)
        {
            GameObject obj = _imageCreator.Create();
            obj.name = "Prefab";
            obj.transform.SetParent(parent);
            RectTransform rt= obj.GetComponent<RectTransform>();
            // A 2 by 2 blue square pinned by its left-middle point to the left-middle of the
            // visual area, then left inactive.
            SetRectInfo(rt ,new Vector2(0, 0.5f), new Vector2(0, 0.5f), new Vector2(0, 0.5f), new Vector2(2, 2));
            obj.GetComponent<Image>().color = new Color32(35,158,249,255);
            obj.SetActive(false);
        }
        private void CreatePlayHead(Transform parent)
        {
            GameObject playHead = UICreator.CreateUIObject("PlayHead", parent.gameObject);
            RectTransform playheadRect = playHead.GetComponent<RectTransform>();
            GameObject line = _imageCreator.Create();
            line.name = "line";
            line.transform.SetParent(playHead.transform);
            line.GetComponent<Image>().color = Color.red;
            SetFullRect(line.GetComponent<RectTransform>());
            // PlayHead is 2 px wide and 156 px tall, pinned at the left-middle, and the red line
            // fills it. The visual area in a 320 px panel is about 155 px tall. Equal anchors make
            // 156 a fixed pixel height that does not follow resizing.
            SetRectInfo(playheadRect, new Vector2(0, 0.5f), new Vector2(0, 0.5f), new Vector2(0, 0.5f), new Vector2(2, 156f));
        }
        #endregion

        #region 时间线视图容器生成与设置
        private GameObject CreateTimeline(Transform parent)
        {
            // Created with new GameObject, so it starts with a plain Transform. Adding the Image
            // brings in the RectTransform that SettimeLineRect later sets. RectMask2D clips
            // children such as Item to the strip.
            GameObject timeline = new GameObject("TimeLine");
            timeline.AddComponent<RectMask2D>();
            timeline.AddComponent<Image>().color = Color.white;
            timeline.transform.SetParent(parent);
            CreateItem(timeline.transform);
            return timeline;
        }

        private void CreateItem(Transform parent)
        {
            GameObject item = new GameObject("Item");
            item.AddComponent<Image>().color = new Color32(223, 223, 223, 225);
            item.transform.SetParent(parent);
            RectTransform rect = item.GetComponent<RectTransform>();
            // Item is a 2 by 5 tick with its pivot at the bottom centre. It is anchored to the
            // parent's left-middle and moved down 25 px, so it spans from 25 px to 20 px below the
            // strip's centre line.
            SetRectInfo(rect, new Vector2(0, 0.5f), new Vector2(0, 0.5f), new Vector2(0.5f, 0), new Vector2(2, 5));
            rect.anchoredPosition = new Vector2(0, -25);

            GameObject text = _textCreator.Create();
            text.transform.SetParent(item.transform);
            Text t = text.GetComponent<Text>();
            t.alignment = TextAnchor.MiddleCenter;
            t.resizeTextForBestFit = true;
            t.color = Color.black;
            t.text = "";
            RectTransform trect = text.GetComponent<RectTransform>();
            // The label is 30 by 20, with its left-middle point on the item's left-middle and
            // best-fit text sizing. The whole item is then hidden.
            SetRectInfo(trect, new Vector2(0, 0.5f), new Vector2(0, 0.5f), new Vector2(0, 0.5f), new Vector2(30, 20));
            trect.anchoredPosition = Vector2.zero;

            item.SetActive(false);

        }

        /// <summary>
        /// Sets anchors, pivot and size in that order. When the two anchors are equal, size is an
        /// absolute pixel size.
        /// </summary>
        private void SetRectInfo(RectTransform rect,Vector2 anchorMin,Vector2 anchorMax,Vector2 Pivot,Vector2 size)
        {
            rect.anchorMin = anchorMin;
            rect.anchorMax = anchorMax;
            rect.pivot = Pivot;
            rect.sizeDelta = size;
        }
        #endregion


        #region 底部按钮自动生成函数
        private void CreateDeleteBtn(GameObject bottomOperate)
        {
            GameObject delete = _buttonCreator.Create();
            delete.name = "Delete";
            delete.GetComponentInChildren<Text>().text = string.Empty;
            delete.transform.SetParent(bottomOperate.transform);
            delete.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
        }

        
        private void CreateMicIcon(GameObject parent)
        {
            GameObject micIcon = _imageCreator.Create();
            micIcon.name = "MicIcon";
            micIcon.transform.SetParent(parent.transform);
            micIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(20, 20);
        }

        private void CreateSaveBtn(GameObject bottomOperate)
        {
            GameObject save = _buttonCreator.Create();
            save.name = "Save";
            save.GetComponentInChildren<Text>().text = string.Empty;
            save.transform.SetParent(bottomOperate.transform);
            save.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
        }

        private void CreateConfirmBtn(GameObject bottomOperate)
        {
            GameObject confirm = _buttonCreator.Create();
            confirm.name = "Confirm";
            confirm.GetComponentInChildren<Text>().text = string.Empty;
            confirm.transform.SetParent(bottomOperate.transform);
            confirm.GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
        }
        #endregion

        #region 底部容器及整体背景容器函数
        private GameObject CreateBottom(GameObject target)
        {
            // Bottom's Image gets the default white colour. Its vertical layout stretches every
            // active child to full width and shares spare height among them.
            GameObject bottom = UICreator.CreateUIObject("Bottom", target);
            bottom.transform.SetParent(target.transform);
            bottom.AddComponent<Image>();
            VerticalLayoutGroup bottomgroup = bottom.AddComponent<VerticalLayoutGroup>();
            bottomgroup.childControlHeight = true;
            bottomgroup.childControlWidth = true;
            bottomgroup.childForceExpandHeight = true;
            bottomgroup.childForceExpandWidth = true;
            return bottom;
        }
        #endregion

        /// <summary>
        /// Makes the rect cover its parent exactly: anchors at the corners and zero offsets on both
        /// sides.
        /// </summary>
        private void SetFullRect(RectTransform rect)
        {
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.offsetMin = Vector2.zero;
            rect.offsetMax = Vector2.zero;
        }
    }
}

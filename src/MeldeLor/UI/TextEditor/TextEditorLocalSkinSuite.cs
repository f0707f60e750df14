/*
 * Skins the text-editor panel by loading named sprites into its images, buttons, dropdowns and
 * state transitions. Apply switches the shared SkinSuiteUtility loader to the text-editor loader
 * and finds each control by a fixed TextEditorCreator path. It switches back to the local loader
 * once it reaches its end. A few suite objects are reused, and their defines are replaced or
 * changed just before each Apply, so the order of those assignments decides which asset each
 * control gets.
 */
using MeldeLor.UI.Skin.Core;
namespace MeldeLor.UI.TextEditor
{
    /// <summary>
    /// A caller creates it, may set DefaultIdentifier and SkinDefine, then calls Apply once per
    /// panel root.
    /// </summary>
    public class TextEditorLocalSkinSuite : ISkinSuite
    {
        /// <summary>
        /// Passed to every suite created below, replacing their own defaults such as the dropdown
        /// suite's "dropdown_@1x".
        /// </summary>
        public string DefaultIdentifier { get; set; } = "Texteditor_@1x";
        /// <summary>
        /// Supplies every asset name Apply reads. Any replacement must expose the same field names
        /// used below.
        /// </summary>
        public TextEditorEnglishSkinDefine SkinDefine { get; set; } = new TextEditorEnglishSkinDefine();
        /// <summary>
        /// Set during Apply and read by the helper methods. Those helpers only work while Apply is
        /// running.
        /// </summary>
        private UnityEngine.Transform _mainPanel;
        public void Apply(UnityEngine.GameObject target)
        {
            // The loader strategy is global, so every suite applied until the reset at the end of
            // Apply loads through this text-editor loader.
            SkinSuiteUtility.SetLoaderStrategy(new TextEditorLocalSkinAssetLoader());
            ImageLocalSkinSuite imgSkin = new ImageLocalSkinSuite()
            {
                DefaultIdentifier = this.DefaultIdentifier

            };
            // This one define object is shared by imgSkin. Changing AssetName before each
            // imgSkin.Apply picks the sprite for that call, and TextEditorItemApply changes the
            // same object.
            ImageSkinDefine imageDefine = new ImageSkinDefine();

            imgSkin.ImageSkinDefine = imageDefine;
            imageDefine.AssetName = SkinDefine.Panel;
            imgSkin.Apply(target.transform.Find(TextEditorCreator.Background).gameObject);
            imageDefine.AssetName = SkinDefine.SpiltLine;
            imgSkin.Apply(target.transform.Find(TextEditorCreator.Line).gameObject);

            // Most controls below are found under this main panel. The background, split line and
            // close button are found directly under target.
            _mainPanel = target.transform.Find(TextEditorCreator.MainPanel);
            imageDefine.AssetName = SkinDefine.HyperlinkPanel;
            imgSkin.Apply(_mainPanel.Find(TextEditorCreator.HyperlinkPanel).gameObject);
            // The font and font-size dropdowns both use the dropdown normal asset for the
            // background and the disabled block. Highlight and pressed share one asset.
            InternalDropDownLocalSkinSuite dropDownSkin = new InternalDropDownLocalSkinSuite()
            {
                DefaultIdentifier = this.DefaultIdentifier,
                DropDownSkinDefine = new DropDownSkinDefine()
                {
                    Background = SkinDefine.DropdownNormal,
                    PanelBlockHightLight = SkinDefine.DropdownHighlight,
                    PanelBlockPressed = SkinDefine.DropdownHighlight,
                    PanelBlockDisabled = SkinDefine.DropdownNormal,
                    DownLevelArrowNormal = SkinDefine.FontArrowNormal,
                    DownLevelArrowHightLight = SkinDefine.FontArrowHighlight,
                    DownLevelArrowDisable = SkinDefine.FontArrowDisable,
                    SelectAreaNormal = SkinDefine.SelectAreaNormal,
                    SelectAreaNormal_SMAL = SkinDefine.SelectAreaNormal_SMAL,
                }
            };
            // Apply also skins a "Template" child if the dropdown has one.
            dropDownSkin.Apply(_mainPanel.Find(TextEditorCreator.FontDropdown).gameObject);
            dropDownSkin.Apply(_mainPanel.Find(TextEditorCreator.FontSizeDropdown).gameObject);
            // This template is found by its own path under the main panel and is skinned
            // separately from the dropdowns' own Template children.
            dropDownSkin.ApplyTemplate(_mainPanel.Find(TextEditorCreator.FontSizeDropdownTemplate).gameObject);
            // One button suite is reused for every button below. Its ButtonSkinDefine is replaced
            // before each Apply, and each pressed state reuses that control's highlight asset.
            ButtonLocalSkinSuite btnSkin = new ButtonLocalSkinSuite()
            {
                DefaultIdentifier = this.DefaultIdentifier
            };

            btnSkin.ButtonSkinDefine = new ButtonSkinDefine()
            {
                Normal = SkinDefine.CloseNormal,
                Highlight = SkinDefine.CloseHighlight,
                Pressed = SkinDefine.CloseHighlight,
                Disable = SkinDefine.CloseDisable
            };
            btnSkin.Apply(target.transform.Find(TextEditorCreator.CloseButton).gameObject);
            btnSkin.ButtonSkinDefine = new ButtonSkinDefine()
            {
                Normal = SkinDefine.HyperlinkRemoveNormal,
                Highlight = SkinDefine.HyperlinkRemoveHighlight,
                Pressed = SkinDefine.HyperlinkRemoveHighlight,
                Disable = SkinDefine.HyperlinkRemoveDisable
            };
            // Found under _mainPanel, not target, unlike the close button above.
            btnSkin.Apply(_mainPanel.transform.Find(TextEditorCreator.HyperlinkPanelRemove).gameObject);
            //Bold
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.BoldNormal,
                Highlight = SkinDefine.BoldHighlight,
                Pressed = SkinDefine.BoldHighlight,
                Disable = SkinDefine.BoldDisable
            }, imgSkin, TextEditorCreator.Bold);

            //Italic
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.ItalicNormal,
                Highlight = SkinDefine.ItalicHighlight,
                Pressed = SkinDefine.ItalicHighlight,
                Disable = SkinDefine.ItalicDisable
            }, imgSkin, TextEditorCreator.Italic);

            //UnderLine
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.UnderlineNormal,
                Highlight = SkinDefine.UnderlineHighlight,
                Pressed = SkinDefine.UnderlineHighlight,
                Disable = SkinDefine.UnderlineDisable
            }, imgSkin, TextEditorCreator.Underline);

            //DeletLine
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.StrikeNormal,
                Highlight = SkinDefine.StrikeHighlight,
                Pressed = SkinDefine.StrikeHighlight,
                Disable = SkinDefine.StrikeDisable
            }, imgSkin, TextEditorCreator.Strike);

            //TextColor
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.TextColorSetterNormal,
                Highlight = SkinDefine.TextColorSetterHighlight,
                Pressed = SkinDefine.TextColorSetterHighlight,
                Disable = SkinDefine.TextColorSetterDisable
            }, imgSkin, TextEditorCreator.TextColorSetter);

            //TextBgColor
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.TextBgColorSetterNormal,
                Highlight = SkinDefine.TextBgColorSetterHighlight,
                Pressed = SkinDefine.TextBgColorSetterHighlight,
                Disable = SkinDefine.TextBgColorSetterDisable
            }, imgSkin, TextEditorCreator.TextBackgroundColorSetter);

            //TextDirection
            TextDirectionApply(_mainPanel.Find(TextEditorCreator.TextDirection));

            //Horizontal
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.LeftAlignNormal,
                Highlight = SkinDefine.LeftAlignHighlight,
                Pressed = SkinDefine.LeftAlignHighlight,
                Disable = SkinDefine.LeftAlignDisable
            }, imgSkin, TextEditorCreator.LeftAlign);

            // The centre, right and justify buttons complete the horizontal alignment group. Each
            // goes through TextEditorItemApply, which also skins a check overlay if the button has
            // one.
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.CenterAlignNormal,
                Highlight = SkinDefine.CenterAlignHighlight,
                Pressed = SkinDefine.CenterAlignHighlight,
                Disable = SkinDefine.CenterAlignDisable
            }, imgSkin, TextEditorCreator.CenterAlign);

            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.RightAlignNormal,
                Highlight = SkinDefine.RightAlignHighlight,
                Pressed = SkinDefine.RightAlignHighlight,
                Disable = SkinDefine.RightAlignDisable
            }, imgSkin, TextEditorCreator.RightAlign);

            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.JustifyAlignNormal,
                Highlight = SkinDefine.JustifyAlignHighlight,
                Pressed = SkinDefine.JustifyAlignHighlight,
                Disable = SkinDefine.JustifyAlignDisable
            }, imgSkin, TextEditorCreator.JustifyAlign);


            //Vertical
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.UpperAlignNormal,
                Highlight = SkinDefine.UpperAlignHighlight,
                Pressed = SkinDefine.UpperAlignHighlight,
                Disable = SkinDefine.UpperAlignDisable
            }, imgSkin, TextEditorCreator.UpperAlign);

            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.MiddleAlignNormal,
                Highlight = SkinDefine.MiddleAlignHighlight,
                Pressed = SkinDefine.MiddleAlignHighlight,
                Disable = SkinDefine.MiddleAlignDisable
            }, imgSkin, TextEditorCreator.MiddleAlign);

            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.LowerAlignNormal,
                Highlight = SkinDefine.LowerAlignHighlight,
                Pressed = SkinDefine.LowerAlignHighlight,
                Disable = SkinDefine.LowerAlignDisable
            }, imgSkin, TextEditorCreator.LowerAlign);

            //SubMark
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.SubMarkNormal,
                Highlight = SkinDefine.SubMarkHighlight,
                Pressed = SkinDefine.SubMarkHighlight,
                Disable = SkinDefine.SubMarkDisable
            }, imgSkin, TextEditorCreator.SubMark);

            //SupMark
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.SupMarkNormal,
                Highlight = SkinDefine.SupMarkHighlight,
                Pressed = SkinDefine.SupMarkHighlight,
                Disable = SkinDefine.SupMarkDisable
            }, imgSkin, TextEditorCreator.SupMark);

            //CharSpaceing
            DropdownApply(_mainPanel.Find(TextEditorCreator.CharspacingDropdown));

            //RowSpaceing
            DropdownApply(_mainPanel.Find(TextEditorCreator.RowspacingDropdown));

            //Hyperlink
            TextEditorItemApply(btnSkin, new ButtonSkinDefine()
            {
                Normal = SkinDefine.HyperlinkNormal,
                Highlight = SkinDefine.HyperlinkHighlight,
                Pressed = SkinDefine.HyperlinkHighlight,
                Disable = SkinDefine.HyperlinkDisable
            }, imgSkin, TextEditorCreator.Hyperlink);

            //color pickers
            btnSkin.ButtonSkinDefine = new ButtonSkinDefine()
            {
                Normal = string.Empty,
                Highlight = SkinDefine.ItemHighlight,
                Pressed = SkinDefine.ItemPress,
                Disable = string.Empty
            };
            // Both colour pickers keep a reference because each gets a button skin here and a
            // transition skin below.
            UnityEngine.GameObject txtColorPicker = _mainPanel.transform.Find(TextEditorCreator.TextColorPicker).gameObject;
            btnSkin.Apply(txtColorPicker);
            UnityEngine.GameObject txtBgColorPicker = _mainPanel.transform.Find(TextEditorCreator.TextBackgroundColorPicker).gameObject;
            btnSkin.Apply(txtBgColorPicker);

            // The arrow assets here match the dropdown arrows in DropdownApply and
            // TextDirectionApply.
            MeldeLor.UI.Skin.ImageTranstionLocalSkinSuite imgTranstionSkin = new MeldeLor.UI.Skin.ImageTranstionLocalSkinSuite()
            {
                DefaultIdentifier = this.DefaultIdentifier,
                SkinDefine = new MeldeLor.UI.Skin.ImageTranstionSkinDefine()
                {
                    Normal = SkinDefine.PickerArrowNormal,
                    Highlight = SkinDefine.PickerArrowHighlight,
                    Pressed = SkinDefine.PickerArrowHighlight,
                    Disable = SkinDefine.PickerArrowDisable
                }
            };
            // GetComponent returns the ImageTranstion on the picker object itself, not on a child.
            imgTranstionSkin.Apply(txtColorPicker.GetComponent<ImageTranstion>());
            imgTranstionSkin.Apply(txtBgColorPicker.GetComponent<ImageTranstion>());

            // A new define with only Highlight and Pressed set. It is applied to every border
            // transition found below.
            imgTranstionSkin.SkinDefine = new MeldeLor.UI.Skin.ImageTranstionSkinDefine()
            {
                Highlight = SkinDefine.ItemHighlight,
                Pressed = SkinDefine.ItemPress
            };
            // Passing true also collects transitions on inactive children, so borders in hidden
            // sub-panels are skinned too.
            ImageTranstion[] imageTranstions = _mainPanel.GetComponentsInChildren<ImageTranstion>(true);
            foreach (ImageTranstion imageTranstion in imageTranstions)
            {
                // The Target check skips transitions with no target or a destroyed one. With no
                // break, every transition whose target is named Border is skinned.
                if (imageTranstion.Target && imageTranstion.Target.name == TextEditorCreator.Border)
                    imgTranstionSkin.Apply(imageTranstion);
            }
            //switche to local
            SkinSuiteUtility.SetLoaderStrategy(new LocalSkinAssetLoader());
        }

        /// <summary>
        /// Skins one toolbar button found under path. If the button has a Check child, it also
        /// skins the frame with ItemPress and the icon with the button's highlight asset.
        /// </summary>
        private void TextEditorItemApply(ButtonLocalSkinSuite skin, ButtonSkinDefine define, ImageLocalSkinSuite imgSkin, string path)
        {
            // Replaces the shared button suite's define, so whatever define a caller set before is
            // lost.
            skin.ButtonSkinDefine = define;
            UnityEngine.Transform trans = _mainPanel.Find(path);
            // Takes the first Button on the object or its active children. A path with no active
            // Button throws on the next line.
            UnityEngine.UI.Button button = trans.GetComponentInChildren<UnityEngine.UI.Button>();
            skin.Apply(button.gameObject);
            UnityEngine.Transform check = button.transform.Find(TextEditorCreator.Check);
            // Buttons without a Check child get only the button skin.
            if (!check) return;
            // The frame and image are looked up on the button itself, not under the Check child.
            // Both must exist once Check does.
            UnityEngine.Transform checkCover = button.transform.Find(TextEditorCreator.FrameName);
            // This changes the shared imageDefine from Apply, so later imgSkin calls there must
            // set AssetName again first, as they do.
            imgSkin.ImageSkinDefine.AssetName = SkinDefine.ItemPress;
            imgSkin.Apply(checkCover.gameObject);

            UnityEngine.Transform checkFront = button.transform.Find(TextEditorCreator.ImageName);
            imgSkin.ImageSkinDefine.AssetName = define.Highlight;
            imgSkin.Apply(checkFront.gameObject);

        }
        /// <summary>
        /// Skins the text-direction picker in five steps: icon, arrow border, arrow, horizontal
        /// option icon and vertical option icon. Each step replaces the transition suite's define
        /// and applies it to the first transition whose target is that object.
        /// </summary>
        private void TextDirectionApply(UnityEngine.Transform target)
        {
            MeldeLor.UI.Skin.ImageTranstionLocalSkinSuite imgTranstionSkin = new MeldeLor.UI.Skin.ImageTranstionLocalSkinSuite()
            {
                DefaultIdentifier = this.DefaultIdentifier,
                SkinDefine = new MeldeLor.UI.Skin.ImageTranstionSkinDefine()
                {
                    Normal = SkinDefine.TextDirectionNormal,
                    Highlight = SkinDefine.TextDirectionHighlight,
                    Pressed = SkinDefine.TextDirectionHighlight,
                    Disable = SkinDefine.TextDirectionDisable
                }
            };
            // Collected once, including inactive children, and searched by all five loops. The
            // direction options under "List" may be hidden when this runs.
            ImageTranstion[] imageTranstions = target.GetComponentsInChildren<ImageTranstion>(true);
            // Every path looked up below must exist, or .gameObject throws.
            UnityEngine.GameObject icon = target.Find(TextEditorCreator.Icon).gameObject;
            foreach (ImageTranstion imageTranstion in imageTranstions)
            {
                // Targets are compared by object identity, not by name, so only the transition for
                // this exact icon matches. The break means only the first match is used.
                if (imageTranstion.Target && imageTranstion.Target.gameObject == icon)
                {
                    imgTranstionSkin.Apply(imageTranstion);
                    break;
                }
            }
            // Only the highlight and pressed states are set for the arrow border.
            imgTranstionSkin.SkinDefine = new MeldeLor.UI.Skin.ImageTranstionSkinDefine()
            {
                Highlight = SkinDefine.ItemHighlight,
                Pressed = SkinDefine.ItemPress
            };
            UnityEngine.GameObject arrowBorder = target.Find("ArrowBorder").gameObject;
            foreach (ImageTranstion imageTranstion in imageTranstions)
            {
                if (imageTranstion.Target && imageTranstion.Target.gameObject == arrowBorder)
                {
                    imgTranstionSkin.Apply(imageTranstion);
                    break;
                }
            }

            imgTranstionSkin.SkinDefine = new MeldeLor.UI.Skin.ImageTranstionSkinDefine()
            {
                Normal = SkinDefine.PickerArrowNormal,
                Highlight = SkinDefine.PickerArrowHighlight,
                Pressed = SkinDefine.PickerArrowHighlight,
                Disable = SkinDefine.PickerArrowDisable
            };
            UnityEngine.GameObject arrow = target.Find("ArrowBorder/Arrow").gameObject;
            foreach (ImageTranstion imageTranstion in imageTranstions)
            {
                if (imageTranstion.Target && imageTranstion.Target.gameObject == arrow)
                {
                    imgTranstionSkin.Apply(imageTranstion);
                    break;
                }
            }
            // The direction options have no disabled asset, so the normal asset is used for
            // Disable as well.
            imgTranstionSkin.SkinDefine = new MeldeLor.UI.Skin.ImageTranstionSkinDefine()
            {
                Normal = SkinDefine.TextDirHorizontalNormal,
                Highlight = SkinDefine.TextDirHorizontalHighlight,
                Pressed = SkinDefine.TextDirHorizontalHighlight,
                Disable = SkinDefine.TextDirHorizontalNormal
            };
            UnityEngine.GameObject hor = target.Find("List/Horizontal/Icon").gameObject;
            foreach (ImageTranstion imageTranstion in imageTranstions)
            {
                if (imageTranstion.Target && imageTranstion.Target.gameObject == hor)
                {
                    imgTranstionSkin.Apply(imageTranstion);
                    break;
                }
            }
            imgTranstionSkin.SkinDefine = new MeldeLor.UI.Skin.ImageTranstionSkinDefine()
            {
                Normal = SkinDefine.TextDirVerticalNormal,
                Highlight = SkinDefine.TextDirVerticalHighlight,
                Pressed = SkinDefine.TextDirVerticalHighlight,
                Disable = SkinDefine.TextDirVerticalNormal
            };
            UnityEngine.GameObject ver = target.Find("List/Vertical/Icon").gameObject;
            foreach (ImageTranstion imageTranstion in imageTranstions)
            {
                if (imageTranstion.Target && imageTranstion.Target.gameObject == ver)
                {
                    imgTranstionSkin.Apply(imageTranstion);
                    break;
                }
            }

        }
        /// <summary>
        /// Skins the character-spacing and row-spacing dropdowns by target name, with an arrow
        /// border, an arrow and the option row of the template.
        /// </summary>
        private void DropdownApply(UnityEngine.Transform target)
        {
            // Without the true argument only active children are searched, unlike
            // TextDirectionApply.
            ImageTranstion[] imageTranstions = target.GetComponentsInChildren<ImageTranstion>();
            MeldeLor.UI.Skin.ImageTranstionLocalSkinSuite imgTranstionSkin = new MeldeLor.UI.Skin.ImageTranstionLocalSkinSuite()
            {
                DefaultIdentifier = this.DefaultIdentifier,
                SkinDefine = new MeldeLor.UI.Skin.ImageTranstionSkinDefine()
                {
                    Highlight = SkinDefine.ItemHighlight,
                    Pressed = SkinDefine.ItemPress
                },
            };
            foreach (ImageTranstion imageTranstion in imageTranstions)
            {
                // Matches the first transition whose target is named "ArrowBorder" and skins it
                // with the highlight and pressed item assets.
                if (imageTranstion.Target && imageTranstion.Target.name == "ArrowBorder")
                {
                    imgTranstionSkin.Apply(imageTranstion);
                    break;
                }
            }
            // Switches to the arrow assets before searching the same array again for the Arrow
            // target.
            imgTranstionSkin.SkinDefine = new MeldeLor.UI.Skin.ImageTranstionSkinDefine()
            {
                Normal = SkinDefine.PickerArrowNormal,
                Highlight = SkinDefine.PickerArrowHighlight,
                Pressed = SkinDefine.PickerArrowHighlight,
                Disable = SkinDefine.PickerArrowDisable,
            };
            foreach (ImageTranstion imageTranstion in imageTranstions)
            {
                if (imageTranstion.Target && imageTranstion.Target.name == TextEditorCreator.Arrow)
                {
                    imgTranstionSkin.Apply(imageTranstion);
                    break;
                }
            }
            // Repeats InternalDropDownLocalSkinSuite.ApplyTemplate with this suite's SkinDefine
            // names. It returns quietly when there is no template row.
            UnityEngine.Transform item = target.transform.Find("Template/Viewport/Content/Item");
            if (item == null) return;
            ImageSkinDefine imageSkinDefine = new ImageSkinDefine();
            ImageLocalSkinSuite imageSkinLocalSkinSuite = new ImageLocalSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ImageSkinDefine = imageSkinDefine
            };
            // The background and the image both use SelectAreaNormal. Only the checkmark uses
            // SelectAreaNormal_SMAL.
            imageSkinDefine.AssetName = SkinDefine.SelectAreaNormal;
            imageSkinLocalSkinSuite.Apply(item.Find("Item Background").gameObject);
            imageSkinDefine.AssetName = SkinDefine.SelectAreaNormal_SMAL;
            imageSkinLocalSkinSuite.Apply(item.Find("Item Checkmark").gameObject);
            imageSkinDefine.AssetName = SkinDefine.SelectAreaNormal;
            imageSkinLocalSkinSuite.Apply(item.Find("Item Image").gameObject);
        }
        /// <summary>
        /// Skins a dropdown from a DropDownSkinDefine: the background sprite, the arrow transition,
        /// the block selection states and, if present, the template row.
        /// </summary>
        public class InternalDropDownLocalSkinSuite
        {
            public string DefaultIdentifier { get; set; } = "dropdown_@1x";
            public DropDownSkinDefine DropDownSkinDefine { get; set; } = new DropDownSkinDefine();
            /// <summary>
            /// Expects an Image, an ImageTranstion and a selectable component on target itself.
            /// </summary>
            public void Apply(UnityEngine.GameObject target)
            {
                // The sprite is set in the callback, and the Image is looked up only when the
                // callback runs.
                SkinSuiteUtility.Load(this.DefaultIdentifier, this.DropDownSkinDefine.Background, (UnityEngine.Sprite sprite) => {
                    UnityEngine.UI.Image image = target.GetComponent<UnityEngine.UI.Image>();
                    image.sprite = sprite;
                });
                // The pressed arrow reuses the highlight asset, as the buttons do.
                MeldeLor.UI.Skin.ImageTranstionLocalSkinSuite imgTranstionSkin = new MeldeLor.UI.Skin.ImageTranstionLocalSkinSuite()
                {
                    DefaultIdentifier = this.DefaultIdentifier,
                    SkinDefine = new MeldeLor.UI.Skin.ImageTranstionSkinDefine()
                    {
                        Normal = this.DropDownSkinDefine.DownLevelArrowNormal,
                        Highlight = this.DropDownSkinDefine.DownLevelArrowHightLight,
                        Pressed = this.DropDownSkinDefine.DownLevelArrowHightLight,
                        Disable = this.DropDownSkinDefine.DownLevelArrowDisable
                    }
                };
                // The transition is found on the dropdown object itself, not on a child.
                imgTranstionSkin.Apply(target.GetComponent<ImageTranstion>());
                // Only Highlight, Pressed and Disable are given. The normal look comes from the
                // background loaded above.
                SelectableLocalSkinSuite selSkin = new SelectableLocalSkinSuite()
                {
                    DefaultIdentifier = this.DefaultIdentifier,
                    Highlight = this.DropDownSkinDefine.PanelBlockHightLight,
                    Pressed = this.DropDownSkinDefine.PanelBlockPressed,
                    Disable = this.DropDownSkinDefine.PanelBlockDisabled
                };
                selSkin.Apply(target);
                // A missing "Template" child is allowed and simply skips the template skinning.
                UnityEngine.Transform template = target.transform.Find("Template");
                if (template != null) this.ApplyTemplate(template.gameObject);
            }
            /// <summary>
            /// Can be called directly on a template object found elsewhere, as Apply does for the
            /// font-size template.
            /// </summary>
            public void ApplyTemplate(UnityEngine.GameObject target)
            {
                // Unlike DropdownApply there is no null check. The row and its three children must
                // exist.
                UnityEngine.Transform item = target.transform.Find("Viewport/Content/Item");
                ImageSkinDefine imageSkinDefine = new ImageSkinDefine();
                ImageLocalSkinSuite imageSkinLocalSkinSuite = new ImageLocalSkinSuite()
                {
                    DefaultIdentifier = this.DefaultIdentifier,
                    ImageSkinDefine = imageSkinDefine
                };
                imageSkinDefine.AssetName = this.DropDownSkinDefine.SelectAreaNormal;
                imageSkinLocalSkinSuite.Apply(item.Find("Item Background").gameObject);
                imageSkinDefine.AssetName = this.DropDownSkinDefine.SelectAreaNormal_SMAL;
                imageSkinLocalSkinSuite.Apply(item.Find("Item Checkmark").gameObject);
                imageSkinDefine.AssetName = this.DropDownSkinDefine.SelectAreaNormal;
                imageSkinLocalSkinSuite.Apply(item.Find("Item Image").gameObject);

            }
        }

    }
    /// <summary>
    /// Default asset names, grouped by control, with normal, highlighted (also used for pressed)
    /// and disabled variants. Apply reads the same field names from TextEditorEnglishSkinDefine.
    /// </summary>
    public class TextEditorSkinDefine
    {
        public string Panel = "文本编辑器_面板_底板";
        public string ItemHighlight = "文本编辑器_面板_highlighted";
        public string ItemPress = "文本编辑器_面板_pressed";

        public string SpiltLine = "文本编辑器_面板_分割线";

        public string CloseNormal = "文本编辑器_图标_关闭_normal";
        public string CloseHighlight = "文本编辑器_图标_关闭_highlighted";
        public string CloseDisable = "文本编辑器_图标_关闭_disabled";

        /// <summary>
        /// The dropdown normal name is used for both the background and the disabled block, and the
        /// highlight name is used for both the highlight and pressed blocks.
        /// </summary>
        public string DropdownNormal = "文本编辑器_面板_字体字号_底板_normal";
        public string DropdownHighlight = "文本编辑器_面板_字体字号_底板_highlighted_pressed";
        public string SelectAreaNormal = "文本编辑器_面板_下拉列表选择_highlighted_pressed";
        public string SelectAreaNormal_SMAL = "文本编辑器_面板_下拉_底板";

        public string FontArrowNormal = "文本编辑器_图标_字体字号_下拉箭头_normal";
        public string FontArrowHighlight = "文本编辑器_图标_字体字号_下拉箭头_highlighted_pressed";
        public string FontArrowDisable = "文本编辑器_图标_字体字号_下拉箭头_disabled";

        public string PickerArrowNormal = "文本编辑器_图标_下拉箭头_normal";
        public string PickerArrowHighlight = "文本编辑器_图标_下拉箭头_highlighted_pressed";
        public string PickerArrowDisable = "文本编辑器_图标_下拉箭头_disabled";

        public string BoldNormal = "文本编辑器_图标_加粗_normal";
        public string BoldHighlight = "文本编辑器_图标_加粗_highlighted_pressed";
        public string BoldDisable = "文本编辑器_图标_加粗_disabled";

        public string ItalicNormal = "文本编辑器_图标_倾斜_normal";
        public string ItalicHighlight = "文本编辑器_图标_倾斜_highlighted_pressed";
        public string ItalicDisable = "文本编辑器_图标_倾斜_disabled";

        public string UnderlineNormal = "文本编辑器_图标_下划线_normal";
        public string UnderlineHighlight = "文本编辑器_图标_下划线_highlighted_pressed";
        public string UnderlineDisable = "文本编辑器_图标_下划线_disabled";

        public string StrikeNormal = "文本编辑器_图标_删除线_normal";
        public string StrikeHighlight = "文本编辑器_图标_删除线_highlighted_pressed";
        public string StrikeDisable = "文本编辑器_图标_删除线_disabled";

        public string TextColorSetterNormal = "文本编辑器_图标_文本颜色_normal";
        public string TextColorSetterHighlight = "文本编辑器_图标_文本颜色_highlighted_pressed";
        public string TextColorSetterDisable = "文本编辑器_图标_文本颜色_disabled";

        public string TextBgColorSetterNormal = "文本编辑器_图标_填充颜色_normal";
        public string TextBgColorSetterHighlight = "文本编辑器_图标_填充颜色_highlighted_pressed";
        public string TextBgColorSetterDisable = "文本编辑器_图标_填充颜色_disabled";

        public string TextDirectionNormal = "文本编辑器_图标_文本方向_normal";
        public string TextDirectionHighlight = "文本编辑器_图标_文本方向_highlighted_pressed";
        public string TextDirectionDisable = "文本编辑器_图标_文本方向_disabled";

        /// <summary>
        /// The two direction options have no disabled names. TextDirectionApply uses their normal
        /// names for the disabled state.
        /// </summary>
        public string TextDirHorizontalNormal = "文本编辑器_图标_文本方向_水平_normal";
        public string TextDirHorizontalHighlight = "文本编辑器_图标_文本方向_水平_highlighted_pressed";

        public string TextDirVerticalNormal = "文本编辑器_图标_文本方向_垂直_normal";
        public string TextDirVerticalHighlight = "文本编辑器_图标_文本方向_垂直_highlighted_pressed";

        public string LeftAlignNormal = "文本编辑器_图标_左对齐_normal";
        public string LeftAlignHighlight = "文本编辑器_图标_左对齐_highlighted_pressed";
        public string LeftAlignDisable = "文本编辑器_图标_左对齐_disabled";

        public string CenterAlignNormal = "文本编辑器_图标_居中对齐_normal";
        public string CenterAlignHighlight = "文本编辑器_图标_居中对齐_highlighted_pressed";
        public string CenterAlignDisable = "文本编辑器_图标_居中对齐_disabled";

        public string RightAlignNormal = "文本编辑器_图标_右对齐_normal";
        public string RightAlignHighlight = "文本编辑器_图标_右对齐_highlighted_pressed";
        public string RightAlignDisable = "文本编辑器_图标_右对齐_disabled";

        public string JustifyAlignNormal = "文本编辑器_图标_两端分散_normal";
        public string JustifyAlignHighlight = "文本编辑器_图标_两端分散_highlighted_pressed";
        public string JustifyAlignDisable = "文本编辑器_图标_两端分散_disabled";

        public string UpperAlignNormal = "文本编辑器_图标_顶部对齐_normal";
        public string UpperAlignHighlight = "文本编辑器_图标_顶部对齐_highlighted_pressed";
        public string UpperAlignDisable = "文本编辑器_图标_顶部对齐_disabled";

        public string MiddleAlignNormal = "文本编辑器_图标_垂直居中_normal";
        public string MiddleAlignHighlight = "文本编辑器_图标_垂直居中_highlighted_pressed";
        public string MiddleAlignDisable = "文本编辑器_图标_垂直居中_disabled";

        public string LowerAlignNormal = "文本编辑器_图标_底部对齐_normal";
        public string LowerAlignHighlight = "文本编辑器_图标_底部对齐_highlighted_pressed";
        public string LowerAlignDisable = "文本编辑器_图标_底部对齐_disabled";

        public string SupMarkNormal = "文本编辑器_图标_上角标_normal";
        public string SupMarkHighlight = "文本编辑器_图标_上角标_highlighted_pressed";
        public string SupMarkDisable = "文本编辑器_图标_上角标_disabled";

        public string SubMarkNormal = "文本编辑器_图标_下角标_normal";
        public string SubMarkHighlight = "文本编辑器_图标_下角标_highlighted_pressed";
        public string SubMarkDisable = "文本编辑器_图标_下角标_disabled";

        public string HyperlinkNormal = "文本编辑器_图标_添加超链接_normal";
        public string HyperlinkHighlight = "文本编辑器_图标_添加超链接_highlighted_pressed";
        public string HyperlinkDisable = "文本编辑器_图标_添加超链接_disabled";

        public string HyperlinkRemoveNormal = "文本编辑器_图标_删除超链接_normal";
        public string HyperlinkRemoveHighlight = "文本编辑器_图标_删除超链接_highlighted_pressed";
        public string HyperlinkRemoveDisable = "文本编辑器_图标_删除超链接_disabled";

        /// <summary>
        /// Holds the same asset name as Panel, so the hyperlink panel and the main background use
        /// the same sprite.
        /// </summary>
        public string HyperlinkPanel = "文本编辑器_面板_底板";
    }
}

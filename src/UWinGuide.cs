using System;
using UnityEngine;
using mivitia.VeldeTor;

namespace mivitia.VeldeTor
{
/// <summary>
/// Guide window derived from UWin. It owns one root container and swaps a single overlay container
/// under it. The builder methods can also take any other parent, and that is how the step handlers
/// place overlays inside guideContainer.
/// </summary>
public class UWinGuide : UWin {
    /// <summary>
    /// Main UI object stored by Init. Click handlers in SetNoCompulsionGuide call it to swap
    /// screens (UpdateUBg, UpdateWorldMap, UpdateWinStrength and others), and it is passed to
    /// RgNetwork.SendHttp when a step is reported.
    /// </summary>
    public UMain mRt;
    /// <summary>
    /// Root created in Init with this window as parent. Every guideContainer is created as its
    /// child, so DoGuide, ShelterGuide, SetParentObject and SetNoCompulsionGuide all depend on Init
    /// having run.
    /// </summary>
    private RgContainer mGuideMain;
    /// <summary>
    /// The one overlay currently shown. Handlers read this field at tap time instead of a captured
    /// local. A handler that destroys guideContainer after a nested step has replaced it therefore
    /// removes the newer container, and a handler that assigns it makes the next handler in the
    /// chain see the new one.
    /// </summary>
    public RgContainer guideContainer;

    /// <summary>
    /// Window the forced guide was started for, set only by SetParentObject. DoGuide compares its
    /// runtime class name with fixed strings, so it must be set before DoGuide runs.
    /// </summary>
    private object parentObject;
    /// <summary>
    /// Integer form of the Cf.GuideStep passed to SetParentObject, or 0 after the check there.
    /// DoGuide acts on 1, 3 and 4 only; any other value leaves just the empty container DoGuide
    /// creates.
    /// </summary>
    private int guideIndex;

    /// <summary>
    /// Runs the base initialization, keeps the main UI reference and creates the root container
    /// that every later guide overlay hangs from.
    /// </summary>
    public override void Init(UMain _uMain)
    {
        base.Init(_uMain);

        mRt = _uMain;
		// Created at the origin with this window as parent. Unlike guideContainer, nothing in this
		// class destroys it.
		mGuideMain = RgCreator.CreateContainer(this, "mGuideMain", 0.0f, 0.0f, 0, 0.0f);
    }

    /// <summary>
    /// 点击特效
    /// </summary>
    public UIEventListener GuideContainer(RgContainer parent = null, float x = 0, float y = 0, float width = 0, float height = 0, int depth = 0, bool isShelter = true, int vct = 1, string sayStr = "", int direction = 2)
    {
        // Builds a single tap target. A container under parent has its panel sorted by depth, then
        // layers are added at sprite depths 1 (blocker), 2 (highlight), 3 (pulsing animation) and
        // 4 (finger). The returned listener belongs to the width by height highlight centred on
        // (x, y), so only taps on that rectangle reach a handler the caller adds, while the
        // blocker absorbs the rest of the screen. Callers in this class pass 6, 7 or 12 for depth
        // and vct 1, 2, 3 or 6.
        RgContainer tGuideCont = RgCreator.CreateContainer(parent, "guide", 0.0f, 0.0f, 0, 0.0f);
        // Depth and sortingOrder are both set from depth on the panel that SetPanel(false)
        // returns. An overlay built with depth 12 therefore sorts above one built with depth 7.
        tGuideCont.SetPanel(false).depth = depth;
        tGuideCont.SetPanel(false).sortingOrder = depth;

        // With isShelter the overlay is modal. The blocker is centred and twice the app screen
        // size, for example 1920 by 1280 when screenToAppWidth and screenToAppHeight are 960 and
        // 640, so it still covers the screen when the container is shifted, as DoGuide does for
        // the world map.
        if (isShelter)
        {
            RgSprite tClickBottomGray = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", 0, 0, 1, UIWidget.Pivot.Center);
            tClickBottomGray.SetStyle(UIBasicSprite.Type.Sliced);
            // GetCollider is called on each sprite meant to receive touches. Here it lets the
            // blocker swallow taps outside the highlight.
            tClickBottomGray.GetCollider();
            tClickBottomGray.SetColor(1);
            tClickBottomGray.SetWH(Cf.screenToAppWidth * 2.0f, Cf.screenToAppHeight * 2.0f);
        }

        // Highlight over the target at depth 2, above the blocker, so a tap inside the rectangle
        // hits this sprite and not the blocker under it.
        RgSprite tSelImg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x, y, 2, UIWidget.Pivot.Center);
        tSelImg.SetStyle(UIBasicSprite.Type.Sliced);
        tSelImg.GetCollider();
        tSelImg.SetColor(1);
        tSelImg.SetWH(width, height);

        // Pulsing effect centred on the target above the highlight, started with Play(1, 30),
        // scaled by 1.5 and given a fixed colour.
        RgAnimation tClickAnim = RgCreator.CreateAnimation(tGuideCont, "internalNGUI/Atlas/Anim/guide/guide", x, y, 3, UIWidget.Pivot.Center);
        tClickAnim.Play(1, 30);
        tClickAnim.SetScale(1.5f);
        tClickAnim.SetColor(0xffcf1dff);

        // Every 1.0 second the callback destroys the current animation and builds a fresh one at
        // the same spot, so the effect restarts on a steady beat. The lambda captures the local
        // tClickAnim. Each reassignment, including the one from UtilG.Destory's return value,
        // makes the next tick destroy the newest instance rather than one already destroyed.
        tGuideCont.RegisterTimedUpdate(() =>
        {
            tClickAnim = UtilG.Destory(tClickAnim);

			tClickAnim = RgCreator.CreateAnimation(tGuideCont, "internalNGUI/Atlas/Anim/guide/guide", x, y, 3, UIWidget.Pivot.Center);
            tClickAnim.Play(1, 30);
            tClickAnim.SetScale(1.5f);
            tClickAnim.SetColor(0xffcf1dff);
        }, 1.0f, false);

        // Finger texture at depth 4 with a TopLeft pivot, so its corner rather than its centre
        // sits on the target's centre. The vct branches below change only its pose and tween.
        RgTexture tSelGuide = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/finger", "finger", x, y, 4, UIWidget.Pivot.TopLeft);

        // The listener is taken from the highlight before the finger is posed; none of the vct
        // branches change what is returned.
        UIEventListener uSelect = tSelImg.GetEventLis();
        // vct picks the finger pose. 1 keeps it upright with a (-10, 10) position tween; 2 mirrors
        // it about Y with (10, 10); 3 turns it 180 degrees about Z with (10, -10); 4 re-pivots it
        // to BottomRight, tilts it 20 degrees and loops a -40 degree rotation with a 50 unit
        // upward slide; 5 turns it 90 degrees; 6 flips it about X. Any other value leaves it
        // unrotated with no tween.
        if (vct == 1)
        {
            tSelGuide.SetTweenPos(-10.0f, 10.0f, 0.5f);
        }
        else if (vct == 2)
        {
            tSelGuide.tf.localEulerAngles = new Vector3(0, 180, 0);
            tSelGuide.SetTweenPos(10.0f, 10.0f, 0.5f);
        }
        else if (vct == 3)
        {
            tSelGuide.tf.localEulerAngles = new Vector3(0, 0, 180);
            tSelGuide.SetTweenPos(10.0f, -10.0f, 0.5f);
        }
        else if (vct == 4)
        {
            tSelGuide.SetAlign(UIWidget.Pivot.BottomRight);
            tSelGuide.tf.localEulerAngles = new Vector3(0, 0, 20);
            tSelGuide.SetTweenRot(0, 0, -40, 0.5f, UITweener.Style.Loop, false);
            tSelGuide.SetTweenPos(0, 50.0f, 0.5f, UITweener.Style.Loop);
        }
        else if (vct == 5)
        {
            tSelGuide.tf.localEulerAngles = new Vector3(0, 0, 90);
            tSelGuide.SetTweenPos(-10.0f, -10.0f, 0.5f);
        }
        else if (vct == 6)
        {
            tSelGuide.tf.localEulerAngles = new Vector3(180, 0, 0);
            tSelGuide.SetTweenPos(-10.0f, -10.0f, 0.5f);
        }


        // Dialogue is added only for a non-empty sayStr. The background is bottom-anchored.
        // Direction 1 puts the portrait on the left, mirrored, with text to its right; direction 2
        // puts it on the right with text on the left; any other direction shows the background
        // alone.
        if (!string.IsNullOrEmpty(sayStr))
        {
            RgTexture tNpc = null;
            RgTexture tNpcName = null;
            RgLabel tSayLabel = null;
            // Background 842 by 174 with a Bottom pivot at y -288, then RegulateAdapter(Bottom) is
            // applied, as it is to the portrait and the name plate.
            RgTexture tSayBg = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/scene_6_chat_bg", "scene_6_chat_bg", 0, -288.0f, 2, UIWidget.Pivot.Bottom);
            tSayBg.RegulateAdapter(UIWidget.Pivot.Bottom);
            tSayBg.SetWH(842.0f, 174.0f);

            if (direction == 1)
            {
                tNpc = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/scene_6_unit_3", "scene_6_unit_3", -43.0f, -360.0f, 3, UIWidget.Pivot.BottomLeft);
                tNpc.RegulateAdapter(UIWidget.Pivot.Bottom);
                // The portrait texture is mirrored about Y so the same image faces the other way
                // when it stands on the left.
                tNpc.tf.localEulerAngles = new Vector3(0, 180, 0);

                tNpcName = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/scene_6_unit_3_name", "scene_6_unit_3_name", -450.0f, 110.0f, 2, UIWidget.Pivot.BottomLeft);
                tNpcName.RegulateAdapter(UIWidget.Pivot.Bottom);

                // Text is left-aligned from x -80, wrapped at 450 units, cut to 5 lines and spaced
                // 5 units apart. Every dialogue label in this class gets the same SetOutline(255,
                // 1f, 1f) call.
                tSayLabel = RgCreator.CreateText(tGuideCont, sayStr, -80.0f, -205.0f, 10, 25, UIWidget.Pivot.Left, 0.0f, 0xfadce2ff);
                tSayLabel.SetMaxWidth(450);
                tSayLabel.SetMaxLines(5);
                tSayLabel.SetOutline(255, 1f, 1f);
                tSayLabel.SpacingY = 5;
            }
            else if (direction == 2)
            {
                tNpc = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/scene_6_unit_3", "scene_6_unit_3", 485.0f, -320.0f, 3, UIWidget.Pivot.BottomRight);
                tNpc.RegulateAdapter(UIWidget.Pivot.Bottom);

                tNpcName = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/scene_6_unit_3_name", "scene_6_unit_3_name", 450.0f, 110.0f, 2, UIWidget.Pivot.BottomRight);
                tNpcName.RegulateAdapter(UIWidget.Pivot.Bottom);

                // With the portrait on the right the text starts further left, at x -360, and may
                // run 470 units, so it ends at x 110.
                tSayLabel = RgCreator.CreateText(tGuideCont, sayStr, -360.0f, -205.0f, 10, 25, UIWidget.Pivot.Left, 0.0f, 0xfadce2ff);
                tSayLabel.SetMaxWidth(470);
                tSayLabel.SetMaxLines(5);
                tSayLabel.SetOutline(255, 1f, 1f);
                tSayLabel.SpacingY = 5;
            }
        }

        // Returns the highlight's listener; callers set parameter and onClick on it.
        return uSelect;
    }

    /// <summary>
    /// 点击特效
    /// </summary>
    public UIEventListener GuideContainerTwo(RgContainer parent = null, float x = 0, float y = 0, float width = 0, float height = 0, int depth = 0, bool isShelter = true, int vct = 1, string sayStr = "", int direction = 1)
    {
        // Same blocker, highlight, animation and finger layers as GuideContainer; only the
        // dialogue differs. Here direction defaults to 1, and when it is 1 a small speech bubble
        // is drawn next to the target even if sayStr is empty. Other directions draw no dialogue.
        RgContainer tGuideCont = RgCreator.CreateContainer(parent, "guide", 0.0f, 0.0f, 0, 0.0f);
        tGuideCont.SetPanel(false).depth = depth;
        tGuideCont.SetPanel(false).sortingOrder = depth;

        if (isShelter)
        {
            RgSprite tClickBottomGray = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", 0, 0, 1, UIWidget.Pivot.Center);
            tClickBottomGray.SetStyle(UIBasicSprite.Type.Sliced);
            tClickBottomGray.GetCollider();
            tClickBottomGray.SetColor(1);
            tClickBottomGray.SetWH(Cf.screenToAppWidth * 2.0f, Cf.screenToAppHeight * 2.0f);
        }

        RgSprite tSelImg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x, y, 2, UIWidget.Pivot.Center);
        tSelImg.SetStyle(UIBasicSprite.Type.Sliced);
        tSelImg.GetCollider();
        tSelImg.SetColor(1);
        tSelImg.SetWH(width, height);

        RgAnimation tClickAnim = RgCreator.CreateAnimation(tGuideCont, "internalNGUI/Atlas/Anim/guide/guide", x, y, 3, UIWidget.Pivot.Center);
        tClickAnim.Play(1, 30);
        tClickAnim.SetScale(1.5f);
        tClickAnim.SetColor(0xffcf1dff);

        // Same one-second restart of the click animation as in GuideContainer, again tied to
        // tGuideCont.
        tGuideCont.RegisterTimedUpdate(() =>
        {
            tClickAnim = UtilG.Destory(tClickAnim);

            tClickAnim = RgCreator.CreateAnimation(tGuideCont, "internalNGUI/Atlas/Anim/guide/guide", x, y, 3, UIWidget.Pivot.Center);
            tClickAnim.Play(1, 30);
            tClickAnim.SetScale(1.5f);
            tClickAnim.SetColor(0xffcf1dff);
        }, 1.0f, false);

        RgTexture tSelGuide = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/finger", "finger", x, y, 4, UIWidget.Pivot.TopLeft);

        UIEventListener uSelect = tSelImg.GetEventLis();
        if (vct == 1)
        {
            tSelGuide.SetTweenPos(-10.0f, 10.0f, 0.5f);
        }
        else if (vct == 2)
        {
            tSelGuide.tf.localEulerAngles = new Vector3(0, 180, 0);
            tSelGuide.SetTweenPos(10.0f, 10.0f, 0.5f);
        }
        else if (vct == 3)
        {
            tSelGuide.tf.localEulerAngles = new Vector3(0, 0, 180);
            tSelGuide.SetTweenPos(10.0f, -10.0f, 0.5f);
        }
        else if (vct == 4)
        {
            tSelGuide.SetAlign(UIWidget.Pivot.BottomRight);
            tSelGuide.tf.localEulerAngles = new Vector3(0, 0, 20);
            tSelGuide.SetTweenRot(0, 0, -40, 0.5f, UITweener.Style.Loop, false);
            tSelGuide.SetTweenPos(0, 50.0f, 0.5f, UITweener.Style.Loop);
        }
        else if (vct == 5)
        {
            tSelGuide.tf.localEulerAngles = new Vector3(0, 0, 90);
            tSelGuide.SetTweenPos(-10.0f, -10.0f, 0.5f);
        }
        else if (vct == 6)
        {
            tSelGuide.tf.localEulerAngles = new Vector3(180, 0, 0);
            tSelGuide.SetTweenPos(-10.0f, -10.0f, 0.5f);
        }

        if (direction == 1)
        {
            // Bubble sprite with a BottomLeft pivot at (x - 10, y - 40), turned 180 degrees about
            // Z. The turn makes it extend left and down from that point instead of right and up.
            RgSprite tSayBg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Base/Base", "panel_bg_15", x - 10.0f, y - 40.0f, 3, UIWidget.Pivot.BottomLeft);
            tSayBg.SetStyle(UIBasicSprite.Type.Sliced);
            tSayBg.tf.localEulerAngles = new Vector3(0, 0, 180);

            // Label with a Right pivot at (x - 24, y - 99), so longer text grows leftward, the
            // same way the turned bubble does.
            RgLabel tSayLabel = RgCreator.CreateText(tGuideCont, sayStr, x + 26.0f - 50.0f, y - 99.0f, 22, 22, UIWidget.Pivot.Right, 0.0f, 0xfadce2ff);
            tSayLabel.SetOutline(Color.black, 1f, 1f);

            // The bubble size follows the text. A 200 unit label gives a 230 by 99 bubble reaching
            // from x - 10 to x - 240, while the text spans x - 224 to x - 24, leaving 14 units on
            // the right and 16 on the left.
            tSayBg.SetWH(tSayLabel.Width + 30, 99.0f);
        }

        return uSelect;
    }

    /// <summary>
    /// 特效点击1
    /// </summary>
    public UIEventListener GuideContainerEffect(RgContainer parent = null, float x = 0, float y = 0, float width = 0, float height = 0, int depth = 0, int vct = 1, string sayStr = "", uint tColor = 1)
    {
        // Frame-style highlight that advances on any tap. The blocker is always built and its
        // listener is returned, so the caller's handler fires wherever the player touches. vct 1
        // draws a colour-tweened frame with darts and optional text, vct 2 a pulsing ring texture,
        // and any other vct only the blocker.
        RgContainer tGuideCont = RgCreator.CreateContainer(parent, "guide", 0.0f, 0.0f, 0, 0.0f);
        tGuideCont.SetPanel(false).depth = depth;
        tGuideCont.SetPanel(false).sortingOrder = depth;

        // Blocker at depth 1. There is no isShelter switch here because the returned listener
        // comes from this sprite.
        RgSprite tClickBottomGray = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", 0, 0, 1, UIWidget.Pivot.Center);
        tClickBottomGray.SetStyle(UIBasicSprite.Type.Sliced);
        tClickBottomGray.GetCollider();
        tClickBottomGray.SetColor(1);
        tClickBottomGray.SetWH(Cf.screenToAppWidth * 2.0f, Cf.screenToAppHeight * 2.0f);

        if (vct == 1)
        {
            RgSprite tSelImg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "frame_1", x, y, 2, UIWidget.Pivot.Center);
            tSelImg.SetStyle(UIBasicSprite.Type.Sliced);
            // The frame starts at one fixed colour, and SetTweenTowardColor moves it toward
            // another over 1.0 second.
            tSelImg.SetColor(0xffff00ff);
            tSelImg.SetWH(width, height);
            tSelImg.SetTweenTowardColor(0xaaff00ff, 1.0f);

            // Darts sit 28 units outside the frame's left and right edges; for x 0 and width 200
            // they are at -128 and 128. The right dart is mirrored about Y, and each tweens 10
            // units outward.
            RgSprite tLeftDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", x - width / 2.0f - 28.0f, y, 3, UIWidget.Pivot.Center);
            RgSprite tRightDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", x + width / 2.0f + 28.0f, y, 3, UIWidget.Pivot.Center);
            tRightDart.tf.localEulerAngles = new Vector3(0, 180, 0);
            tLeftDart.SetTweenPos(-10.0f, 0.0f, 0.5f);
            tRightDart.SetTweenPos(10.0f, 0.0f, 0.5f);

            if (!string.IsNullOrEmpty(sayStr))
            {
                // Text hangs below the frame with its top height / 2 + 38 under the centre, so for
                // height 100 it starts at y - 88. Its width is capped at 500 and it has at most 5
                // lines.
                RgLabel tSayLabel = RgCreator.CreateText(tGuideCont, sayStr, x, y - (height / 2.0f + 38.0f), 10, 24, UIWidget.Pivot.Top, 0.0f, 0xfadce2ff);
                tSayLabel.SetMaxWidth(500);
                tSayLabel.SetMaxLines(5);
                tSayLabel.SetOutline(255, 1f, 1f);
                tSayLabel.SpacingY = 5;

                // The 514 by 100 background has its top at y - (height / 2 - 3), 3 units inside
                // the frame's lower edge. For height 100 it spans y - 47 to y - 147 and so holds
                // the label that starts at y - 88.
                RgSprite tSayBg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Base/Base", "panel_bg_8", x, y - (height / 2.0f - 3.0f), 2, UIWidget.Pivot.Top);
                tSayBg.SetStyle(UIBasicSprite.Type.Sliced);
                tSayBg.SetWH(514.0f, 100.0f);
            }
        }
        else if (vct == 2)
        {
            // vct 2 uses a ring texture at depth 3, sized width by height and scaled back and
            // forth between 0.8 and 1.0.
            RgTexture tSelImg = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/guide_aperture", "guide_aperture", x, y, 3, UIWidget.Pivot.Center);
            tSelImg.SetWH(width, height);
            tSelImg.SetTweenScale(0.8f, 1.0f, UITweener.Style.PingPong);
        }
        else if (vct == 3)
        {

        }

        // Listener of the full-screen blocker, not of the frame. In SetNoCompulsionGuide, once
        // onClick is attached, a tap anywhere moves the step on.
        UIEventListener onlySel = tClickBottomGray.GetEventLis();

        return onlySel;
    }

    /// <summary>
    /// 点击特效(可以指向多个对象)
    /// </summary>
    public UIEventListener[] GuideContainerEffectMultiple(RgContainer parent, Vector4 _vctOne, Vector4 _vctTwo, int depth, int vct)
    {
        // Two-target variant. Each Vector4 packs a target as x, y, width (z) and height (w). A
        // null parent returns null before anything is built.
        if (parent == null)
        {
            return null;
        }

        RgContainer tGuideCont = RgCreator.CreateContainer(parent, "guide", 0.0f, 0.0f, 0, 0.0f);
        tGuideCont.SetPanel(false).depth = depth;
        tGuideCont.SetPanel(false).sortingOrder = depth;

        RgSprite tClickBottomGray = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", 0, 0, 1, UIWidget.Pivot.Center);
        tClickBottomGray.SetStyle(UIBasicSprite.Type.Sliced);
        tClickBottomGray.GetCollider();
        tClickBottomGray.SetColor(1);
        tClickBottomGray.SetWH(Cf.screenToAppWidth * 2.0f, Cf.screenToAppHeight * 2.0f);

        // Always two slots. vct 1 and 2 fill them with the listeners of the first and second
        // target, vct 3 fills both from the blocker, and any other vct returns both slots null
        // with only the blocker drawn.
        UIEventListener[] tAryUIEvent = new UIEventListener[2];

        if (vct == 1)
        {
            RgSprite tOneSelImg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "frame_1", _vctOne.x, _vctOne.y, 2, UIWidget.Pivot.Center);
            tOneSelImg.SetStyle(UIBasicSprite.Type.Sliced);
            tOneSelImg.SetColor(0xffff00ff);
            tOneSelImg.SetWH(_vctOne.z, _vctOne.w);
            tOneSelImg.SetTweenTowardColor(0xaaff00ff, 1.0f);

            // Dart positions follow from the first target's width: for _vctOne (100, 50, 160, 60)
            // they land at -8 and 208 on y 50.
            RgSprite tOneLeftDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", _vctOne.x - _vctOne.z / 2.0f - 28.0f, _vctOne.y, 3, UIWidget.Pivot.Center);
            RgSprite tOneRightDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", _vctOne.x + _vctOne.z / 2.0f + 28.0f, _vctOne.y, 3, UIWidget.Pivot.Center);
            tOneRightDart.tf.localEulerAngles = new Vector3(0, 180, 0);
            tOneLeftDart.SetTweenPos(-10.0f, 0.0f, 0.5f);
            tOneRightDart.SetTweenPos(10.0f, 0.0f, 0.5f);

            // Slot 0 takes the first frame's listener, so a caller can tell the two targets apart
            // by index.
            UIEventListener tOneEvent = tOneSelImg.GetEventLis();
            tAryUIEvent[0] = tOneEvent;

            // The second target repeats the first one's frame, colour tween and darts, using
            // _vctTwo.
            RgSprite tTwoSelImg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "frame_1", _vctTwo.x, _vctTwo.y, 2, UIWidget.Pivot.Center);
            tTwoSelImg.SetStyle(UIBasicSprite.Type.Sliced);
            tTwoSelImg.SetColor(0xffff00ff);
            tTwoSelImg.SetWH(_vctTwo.z, _vctTwo.w);
            tTwoSelImg.SetTweenTowardColor(0xaaff00ff, 1.0f);

            RgSprite tTwoLeftDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", _vctTwo.x - _vctTwo.z / 2.0f - 28.0f, _vctTwo.y, 3, UIWidget.Pivot.Center);
            RgSprite tTwoRightDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", _vctTwo.x + _vctTwo.z / 2.0f + 28.0f, _vctTwo.y, 3, UIWidget.Pivot.Center);
            tTwoRightDart.tf.localEulerAngles = new Vector3(0, 180, 0);
            tTwoLeftDart.SetTweenPos(-10.0f, 0.0f, 0.5f);
            tTwoRightDart.SetTweenPos(10.0f, 0.0f, 0.5f);

            UIEventListener tTwoEvent = tTwoSelImg.GetEventLis();
            tAryUIEvent[1] = tTwoEvent;

        }
        else if (vct == 2)
        {
            // In vct 2 each target gets its own ring texture at depth 3, pulsing between 0.8 and
            // 1.0 scale.
            RgTexture tOneSelImg = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/guide_aperture", "guide_aperture", _vctOne.x, _vctOne.y, 3, UIWidget.Pivot.Center);
            tOneSelImg.SetWH(_vctOne.z, _vctOne.w);
            tOneSelImg.SetTweenScale(0.8f, 1.0f, UITweener.Style.PingPong);

            UIEventListener tOneEvent = tOneSelImg.GetEventLis();
            tAryUIEvent[0] = tOneEvent;

            RgTexture tTwoSelImg = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/guide_aperture", "guide_aperture", _vctTwo.x, _vctTwo.y, 3, UIWidget.Pivot.Center);
            tTwoSelImg.SetWH(_vctTwo.z, _vctTwo.w);
            tTwoSelImg.SetTweenScale(0.8f, 1.0f, UITweener.Style.PingPong);

            UIEventListener tTwoEvent1 = tTwoSelImg.GetEventLis();
            tAryUIEvent[1] = tTwoEvent1;
        }
        else if (vct == 3)
        {
            // vct 3 draws the same two frames and darts as vct 1, but the listeners come from the
            // blocker below.
            RgSprite tOneSelImg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "frame_1", _vctOne.x, _vctOne.y, 2, UIWidget.Pivot.Center);
            tOneSelImg.SetStyle(UIBasicSprite.Type.Sliced);
            tOneSelImg.SetColor(0xffff00ff);
            tOneSelImg.SetWH(_vctOne.z, _vctOne.w);
            tOneSelImg.SetTweenTowardColor(0xaaff00ff, 1.0f);

            RgSprite tOneLeftDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", _vctOne.x - _vctOne.z / 2.0f - 28.0f, _vctOne.y, 3, UIWidget.Pivot.Center);
            RgSprite tOneRightDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", _vctOne.x + _vctOne.z / 2.0f + 28.0f, _vctOne.y, 3, UIWidget.Pivot.Center);
            tOneRightDart.tf.localEulerAngles = new Vector3(0, 180, 0);
            tOneLeftDart.SetTweenPos(-10.0f, 0.0f, 0.5f);
            tOneRightDart.SetTweenPos(10.0f, 0.0f, 0.5f);


            RgSprite tTwoSelImg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "frame_1", _vctTwo.x, _vctTwo.y, 2, UIWidget.Pivot.Center);
            tTwoSelImg.SetStyle(UIBasicSprite.Type.Sliced);
            tTwoSelImg.SetColor(0xffff00ff);
            tTwoSelImg.SetWH(_vctTwo.z, _vctTwo.w);
            tTwoSelImg.SetTweenTowardColor(0xaaff00ff, 1.0f);

            RgSprite tTwoLeftDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", _vctTwo.x - _vctTwo.z / 2.0f - 28.0f, _vctTwo.y, 3, UIWidget.Pivot.Center);
            RgSprite tTwoRightDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", _vctTwo.x + _vctTwo.z / 2.0f + 28.0f, _vctTwo.y, 3, UIWidget.Pivot.Center);
            tTwoRightDart.tf.localEulerAngles = new Vector3(0, 180, 0);
            tTwoLeftDart.SetTweenPos(-10.0f, 0.0f, 0.5f);
            tTwoRightDart.SetTweenPos(10.0f, 0.0f, 0.5f);

            // Both slots come from the blocker, so a tap anywhere reaches a handler attached to
            // either slot; the two frames are only shown.
            UIEventListener onlySel1 = tClickBottomGray.GetEventLis();
            tAryUIEvent[0] = onlySel1;

            UIEventListener onlySel2 = tClickBottomGray.GetEventLis();
            tAryUIEvent[1] = onlySel2;
        }

        return tAryUIEvent;
    }


    /// <summary>
    /// 特效点击2
    /// </summary>
    public UIEventListener GuideContainerEffectTwo(RgContainer parent = null, float x = 0, float y = 0, float width = 0, float height = 0, int depth = 0, int vct = 1, string sayStr = "")
    {
        // Like GuideContainerEffect it returns the blocker's listener, but the vct 1 text sits in
        // a bubble above and to the right of the target, and every vct other than 1, not just 2,
        // gets the pulsing ring.
        RgContainer tGuideCont = RgCreator.CreateContainer(parent, "guide", 0.0f, 0.0f, 0, 0.0f);
        tGuideCont.SetPanel(false).depth = depth;
        tGuideCont.SetPanel(false).sortingOrder = depth;

        RgSprite tClickBottomGray = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", 0, 0, 1, UIWidget.Pivot.Center);
        tClickBottomGray.SetStyle(UIBasicSprite.Type.Sliced);
        tClickBottomGray.GetCollider();
        tClickBottomGray.SetColor(1);
        tClickBottomGray.SetWH(Cf.screenToAppWidth * 2.0f, Cf.screenToAppHeight * 2.0f);

        if (vct == 1)
        {
            RgSprite tSelImg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "frame_1", x, y, 2, UIWidget.Pivot.Center);
            tSelImg.SetStyle(UIBasicSprite.Type.Sliced);
            tSelImg.SetColor(0xffff00ff);
            tSelImg.SetWH(width, height);
            tSelImg.SetTweenTowardColor(0xaaff00ff, 1.0f);

            RgSprite tLeftDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", x - width / 2.0f - 28.0f, y, 3, UIWidget.Pivot.Center);
            RgSprite tRightDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", x + width / 2.0f + 28.0f, y, 3, UIWidget.Pivot.Center);
            tRightDart.tf.localEulerAngles = new Vector3(0, 180, 0);
            tLeftDart.SetTweenPos(-10.0f, 0.0f, 0.5f);
            tRightDart.SetTweenPos(10.0f, 0.0f, 0.5f);

            if (!string.IsNullOrEmpty(sayStr))
            {
                // Bubble 240 by 100 with its bottom-left corner at (x, y + 60), so it spans y + 60
                // to y + 160.
                RgSprite tSayBg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Base/Base", "panel_bg_15", x, y + 60.0f, 2, UIWidget.Pivot.BottomLeft);
                tSayBg.SetStyle(UIBasicSprite.Type.Sliced);
                tSayBg.SetWH(240, 100);

                // Text starts 18 units in from the bubble's left edge and 20 below its top (y +
                // 140 against y + 160). With width 204 it leaves the same 18 units on the right,
                // since 18 + 204 + 18 = 240.
                RgLabel tSayLabel = RgCreator.CreateText(tGuideCont, sayStr, x + 18.0f, y + 140.0f, 10, 17, UIWidget.Pivot.TopLeft, 0.0f, 0xfadce2ff);
                tSayLabel.SetMaxWidth(204);
                tSayLabel.SetMaxLines(5);
                tSayLabel.SetOutline(255, 1f, 1f);
                tSayLabel.SpacingY = 5;
            }
        }
        else
        {
            // Any vct other than 1 falls here and gets the ring texture.
            RgTexture tSelImg = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/guide_aperture", "guide_aperture", x, y, 3, UIWidget.Pivot.Center);
            tSelImg.SetWH(width, height);
            tSelImg.SetTweenScale(0.8f, 1.0f, UITweener.Style.PingPong);
        }

        UIEventListener onlySel = tClickBottomGray.GetEventLis();

        return onlySel;
    }

    /// <summary>
    /// 特效点击3
    /// </summary>
    public UIEventListener GuideFreeContainerStyle(RgContainer parent = null, float x = 0, float y = 0, float width = 0, float height = 0, int depth = 0, int vct = 1, bool isbool = false, bool isClick = false)
    {
        // Frame with a hole. It holds a blocker at depth 10, a highlight at the target, eight
        // tiles at depth 1 around a width by height hole centred on (x, y), and a dart. isbool
        // decides which sprite's listener is returned, isClick changes the colour of the blocker
        // and the highlight, and the container is set to z -1050 in its parent.
        RgContainer tGuideCont = RgCreator.CreateContainer(parent, "guide", 0.0f, 0.0f, 0, 0.0f);
        tGuideCont.SetPanel(false).depth = depth;
        tGuideCont.SetPanel(false).sortingOrder = depth;
        tGuideCont.SetPos(new Vector3(0, 0, -1050), false);

        // Blocker created at depth 10, above the tiles at depth 1. The isbool branch below decides
        // whether the highlight sits above or below it.
        RgSprite tClickBottomGray = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", 0, 0, 10, UIWidget.Pivot.Center);
        tClickBottomGray.SetStyle(UIBasicSprite.Type.Sliced);
        tClickBottomGray.GetCollider();
        tClickBottomGray.SetColor(1);
        tClickBottomGray.SetWH(Cf.screenToAppWidth * 2.0f, Cf.screenToAppHeight * 2.0f);

        UIEventListener uSelect = null;

        // Highlight created at depth 11; the isbool branch sets its final depth.
        RgSprite tSelImg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x, y, 11, UIWidget.Pivot.Center);
        tSelImg.SetStyle(UIBasicSprite.Type.Sliced);
        tSelImg.SetColor(1);
        tSelImg.SetWH(width, height);

        // isbool true keeps the highlight at 11, above the blocker, and returns its listener, so
        // only taps on the target count. false drops the highlight to 5, under the blocker, and
        // returns the blocker's listener, so any tap counts while the highlight is still shown
        // beneath.
        if (isbool == true)
        {
            tSelImg.Depth = 11;
            tClickBottomGray.Depth = 10;
            uSelect = tSelImg.GetEventLis();
        }
        else
        {
            tSelImg.Depth = 5;
            tClickBottomGray.Depth = 10;
            uSelect = tClickBottomGray.GetEventLis();
        }

        // isClick passes 0 to SetColor on both the blocker and the highlight, in place of the 1
        // they were created with.
        if (isClick == true)
        {
            tClickBottomGray.SetColor(0);
            tSelImg.SetColor(0);
        }


        // The tiles use the same colour value 1 as the blockers in this class.
        uint tblackColor = 1;

        // Eight tiles surround the hole. Each sits on a corner or edge midpoint of the target and
        // is re-pivoted to extend away from it: corner tiles are screen-sized, top and bottom
        // strips are width wide, and side strips are height tall. For x 0, y 0, width 100 and
        // height 60, tile 1 has its bottom-right at (-50, 30) and covers up and left, and tile 2
        // covers x -50 to 50 above y 30, leaving only the 100 by 60 hole open. GetCollider on each
        // tile catches taps outside the hole.
        RgSprite tBac1 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x - width / 2.0f, y + height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac1.SetStyle(UIBasicSprite.Type.Sliced);
        tBac1.GetCollider();
        tBac1.SetColor(tblackColor);
        tBac1.SetAlign(UIWidget.Pivot.BottomRight);
        tBac1.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
        // SetPos comes after SetAlign so that the new pivot, not the creation centre, is placed on
        // the corner point; all eight tiles keep this order.
        tBac1.SetPos(new Vector3(x - width / 2.0f, y + height / 2.0f, 0), false);

        // Top strip: the same width as the hole, a full screen height tall, standing on the hole's
        // upper edge.
        RgSprite tBac2 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x, y + height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac2.SetStyle(UIBasicSprite.Type.Sliced);
        tBac2.GetCollider();
        tBac2.SetColor(tblackColor);
        tBac2.SetAlign(UIWidget.Pivot.Bottom);
        tBac2.SetWH(width, Cf.screenToAppHeight);
        tBac2.SetPos(new Vector3(x, y + height / 2.0f, 0), false);

        RgSprite tBac3 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x + width / 2.0f, y + height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac3.SetStyle(UIBasicSprite.Type.Sliced);
        tBac3.GetCollider();
        tBac3.SetColor(tblackColor);
        tBac3.SetAlign(UIWidget.Pivot.BottomLeft);
        tBac3.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
        tBac3.SetPos(new Vector3(x + width / 2.0f, y + height / 2.0f, 0), false);

        // The left and right strips are exactly height tall, so together with the rows above and
        // below they close the ring without overlap.
        RgSprite tBac4 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x - width / 2.0f, y, 1, UIWidget.Pivot.Center);
        tBac4.SetStyle(UIBasicSprite.Type.Sliced);
        tBac4.GetCollider();
        tBac4.SetColor(tblackColor);
        tBac4.SetAlign(UIWidget.Pivot.Right);
        tBac4.SetWH(Cf.screenToAppWidth, height);
        tBac4.SetPos(new Vector3(x - width / 2.0f, y, 0), false);

        RgSprite tBac5 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x + width / 2.0f, y, 1, UIWidget.Pivot.Center);
        tBac5.SetStyle(UIBasicSprite.Type.Sliced);
        tBac5.GetCollider();
        tBac5.SetColor(tblackColor);
        tBac5.SetAlign(UIWidget.Pivot.Left);
        tBac5.SetWH(Cf.screenToAppWidth, height);
        tBac5.SetPos(new Vector3(x + width / 2.0f, y, 0), false);

        // The bottom row mirrors the top row: TopRight, Top and TopLeft pivots hang the tiles
        // below the hole's lower corners and edge.
        RgSprite tBac6 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x - width / 2.0f, y - height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac6.SetStyle(UIBasicSprite.Type.Sliced);
        tBac6.GetCollider();
        tBac6.SetColor(tblackColor);
        tBac6.SetAlign(UIWidget.Pivot.TopRight);
        tBac6.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
        tBac6.SetPos(new Vector3(x - width / 2.0f, y - height / 2.0f, 0), false);

        RgSprite tBac7 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x, y - height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac7.SetStyle(UIBasicSprite.Type.Sliced);
        tBac7.GetCollider();
        tBac7.SetColor(tblackColor);
        tBac7.SetAlign(UIWidget.Pivot.Top);
        tBac7.SetWH(width, Cf.screenToAppHeight);
        tBac7.SetPos(new Vector3(x, y - height / 2.0f, 0), false);

        RgSprite tBac8 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x + width / 2.0f, y - height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac8.SetStyle(UIBasicSprite.Type.Sliced);
        tBac8.GetCollider();
        tBac8.SetColor(tblackColor);
        tBac8.SetAlign(UIWidget.Pivot.TopLeft);
        tBac8.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
        tBac8.SetPos(new Vector3(x + width / 2.0f, y - height / 2.0f, 0), false);

        // Dart at depth 4 with a Bottom pivot. vct moves it to one edge of the hole and turns it:
        // 1 the top edge, 2 the right edge at 90 degrees, 3 the bottom edge at 180, 4 the left
        // edge at -90, each tweening 10 units away from the hole. 5 hides it, and 6 or any other
        // value leaves it upright at the hole's centre with no tween.
        RgSprite tDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Base/Base", "flag_96", x, y, 4, UIWidget.Pivot.Bottom);
        //通过参数方向判断方位
        if (vct == 1)
        {
            tDart.SetPos(new Vector3(x, y + height / 2.0f, 0), false);
            tDart.SetTweenPos(0.0f, 10.0f, 0.5f);
        }
        else if (vct == 2)
        {
            tDart.tf.localEulerAngles = new Vector3(0, 0, 90);
            tDart.SetPos(new Vector3(x + width / 2.0f, y, 0), false);
            tDart.SetTweenPos(10.0f, 0.0f, 0.5f);
        }
        else if (vct == 3)
        {
            tDart.tf.localEulerAngles = new Vector3(0, 0, 180);
            tDart.SetPos(new Vector3(x, y - height / 2.0f, 0), false);
            tDart.SetTweenPos(0.0f, -10.0f, 0.5f);
        }
        else if (vct == 4)
        {
            tDart.tf.localEulerAngles = new Vector3(0, 0, -90);
            tDart.SetPos(new Vector3(x - width / 2.0f, y, 0), false);
            tDart.SetTweenPos(-10.0f, 0.0f, 0.5f);
        }
        else if (vct == 5)
        {
            // Only the dart is hidden, through its active flag; the tiles and the highlight stay.
            tDart.active = false;
        }
        else if (vct == 6)
        {

        }

        // Returns the listener chosen by isbool; both branches assign one, so the result is not
        // null.
        return uSelect;
    }

    /// <summary>
    /// 详细查看  引导界面点击
    /// </summary>
    public UIEventListener GuideContainerDetailedView(RgContainer parent = null, float x = 0, float y = 0, float width = 0, float height = 0, int depth = 0, bool isShelter = true, string _sayStr = "", int _type = 1)
    {
        // Detail view. It draws a frame 30 units larger than the target, darts beside it, an
        // optional modal blocker whose listener is returned, optional text above or below, and
        // eight tiled textures coloured with tblackColor around a hole the exact size of the
        // target.
        RgContainer tGuideCont = RgCreator.CreateContainer(parent, "guide", 0.0f, 0.0f, 0, 0.0f);
        tGuideCont.SetPanel(false).depth = depth;
        tGuideCont.SetPanel(false).sortingOrder = depth;

        // Stays null when isShelter is false, because only the blocker's listener is ever
        // returned.
        UIEventListener uSelect = null;

        RgSprite tSelImg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "frame_1", x, y, 4, UIWidget.Pivot.Center);
        tSelImg.SetStyle(UIBasicSprite.Type.Sliced);
        tSelImg.SetColor(0xffff00ff);
        // The frame grows by 30 in each dimension: a 170 by 50 target gets a 200 by 80 frame
        // overhanging the hole by 15 on every side. At depth 4 it draws over the tiles at depth 1,
        // so the overhang covers the tiles' inner edges.
        tSelImg.SetWH(width + 30.0f, height + 30.0f);
        tSelImg.SetTweenTowardColor(0xaaff00ff, 1.0f);

        // Darts use the target's own width, not the enlarged frame's: for x 200 and width 170 they
        // sit at 87 and 313, 13 units outside the frame edges at 100 and 300.
        RgSprite tLeftDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", x - width / 2.0f - 28.0f, y, 3, UIWidget.Pivot.Center);
        RgSprite tRightDart = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "flag_1", x + width / 2.0f + 28.0f, y, 3, UIWidget.Pivot.Center);
        tRightDart.tf.localEulerAngles = new Vector3(0, 180, 0);
        tLeftDart.SetTweenPos(-10.0f, 0.0f, 0.5f);
        tRightDart.SetTweenPos(10.0f, 0.0f, 0.5f);

        if (isShelter)
        {
            // Blocker at depth 5, above everything else this method draws, sized to the screen
            // plus 300 each way instead of doubled. Callers get its listener, so once they attach
            // onClick any tap on the screen advances.
            RgSprite tClickBottomGray = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", 0, 0, 5, UIWidget.Pivot.Center);
            tClickBottomGray.SetStyle(UIBasicSprite.Type.Sliced);
            tClickBottomGray.GetCollider();
            tClickBottomGray.SetColor(1);
            tClickBottomGray.SetWH(Cf.screenToAppWidth + 300.0f, Cf.screenToAppHeight + 300.0f);

            uSelect = tClickBottomGray.GetEventLis();
        }
        else
        {
        }


        if (!string.IsNullOrEmpty(_sayStr))
        {
            float xValue = x;
            float yValue = y;
            // The text column is clamped to x between -223 and 223: x 350 becomes 223, so the 514
            // wide background centred there reaches at most 480 from the middle. y is used as
            // given.
            if (-223f >= xValue)
            {
                xValue = -223f;
            }
            else if (223f <= xValue)
            {
                xValue = 223f;
            }
            RgLabel tSayLabel = null;
            // _type 1 places the text below the frame, its top 38 units under the frame's lower
            // edge; _type 2 places it above, its bottom 30 units over the upper edge. For y -80
            // and height 50 the frame's half-height is 40, so _type 1 puts the text top at -158
            // and _type 2 puts its bottom at -10.
            if (_type == 1)
            {
                tSayLabel = RgCreator.CreateText(tGuideCont, _sayStr, xValue, y - ((height + 30.0f) / 2.0f + 38.0f), 10, 24, UIWidget.Pivot.Top, 0.0f, 0xfadce2ff);
            }
            else if (_type == 2)
            {
                tSayLabel = RgCreator.CreateText(tGuideCont, _sayStr, xValue, y + ((height + 30.0f) / 2.0f + 30.0f), 10, 24, UIWidget.Pivot.Bottom, 0.0f, 0xfadce2ff);
            }
            
            // The wrap width of 500 keeps the text inside the 514 wide background created next.
            tSayLabel.SetMaxWidth(500);
            tSayLabel.SetMaxLines(5);
            tSayLabel.SetOutline(255, 1f, 1f);
            tSayLabel.SpacingY = 5;

            RgSprite tSayBg = null;
            // The background hugs the frame edge that the text is on: for _type 1 its top is 3
            // units inside the frame's lower edge, and for _type 2 its bottom is 3 units inside
            // the upper edge. It is 514 by 100 either way.
            if (_type == 1)
            {
                tSayBg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Base/Base", "panel_bg_8", xValue, y - ((height + 30.0f) / 2.0f - 3.0f), 2, UIWidget.Pivot.Top);
            }
            else if (_type == 2)
            {
                tSayBg = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Base/Base", "panel_bg_8", xValue, y + ((height + 30.0f) / 2.0f - 3.0f), 2, UIWidget.Pivot.Bottom);
            }
            tSayBg.SetStyle(UIBasicSprite.Type.Sliced);
            tSayBg.SetWH(514.0f, 100.0f);
        }

        // Tile colour for this method, and the screen size read once for all eight tiles.
        uint tblackColor = 0x000000cc;
        float tWidth = Cf.screenToAppWidth;
        float tHeight = Cf.screenToAppHeight;

        // Same eight-tile ring as in GuideFreeContainerStyle, built from textures with a 6 unit
        // slice border on every side. The hole is the plain width by height, not the enlarged
        // frame.
        RgTexture tBac1 = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/bg_white", "bg_white", x - width / 2.0f, y + height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac1.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6, 6, 6, 6));
        tBac1.GetCollider();
        tBac1.SetColor(tblackColor);
        tBac1.SetAlign(UIWidget.Pivot.BottomRight);
        tBac1.SetWH(tWidth, tHeight);
        tBac1.SetPos(new Vector3(x - width / 2.0f, y + height / 2.0f, 0), false);

        RgTexture tBac2 = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/bg_white", "bg_white", x, y + height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac2.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6, 6, 6, 6));
        tBac2.GetCollider();
        tBac2.SetColor(tblackColor);
        tBac2.SetAlign(UIWidget.Pivot.Bottom);
        tBac2.SetWH(width, tHeight);
        tBac2.SetPos(new Vector3(x, y + height / 2.0f, 0), false);

        RgTexture tBac3 = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/bg_white", "bg_white", x + width / 2.0f, y + height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac3.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6, 6, 6, 6));
        tBac3.GetCollider();
        tBac3.SetColor(tblackColor);
        tBac3.SetAlign(UIWidget.Pivot.BottomLeft);
        tBac3.SetWH(tWidth, tHeight);
        tBac3.SetPos(new Vector3(x + width / 2.0f, y + height / 2.0f, 0), false);

        RgTexture tBac4 = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/bg_white", "bg_white", x - width / 2.0f, y, 1, UIWidget.Pivot.Center);
        tBac4.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6, 6, 6, 6));
        tBac4.GetCollider();
        tBac4.SetColor(tblackColor);
        tBac4.SetAlign(UIWidget.Pivot.Right);
        tBac4.SetWH(tWidth, height);
        tBac4.SetPos(new Vector3(x - width / 2.0f, y, 0), false);

        RgTexture tBac5 = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/bg_white", "bg_white", x + width / 2.0f, y, 1, UIWidget.Pivot.Center);
        tBac5.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6, 6, 6, 6));
        tBac5.GetCollider();
        tBac5.SetColor(tblackColor);
        tBac5.SetAlign(UIWidget.Pivot.Left);
        tBac5.SetWH(tWidth, height);
        tBac5.SetPos(new Vector3(x + width / 2.0f, y, 0), false);

        RgTexture tBac6 = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/bg_white", "bg_white", x - width / 2.0f, y - height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac6.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6, 6, 6, 6));
        tBac6.GetCollider();
        tBac6.SetColor(tblackColor);
        tBac6.SetAlign(UIWidget.Pivot.TopRight);
        tBac6.SetWH(tWidth, tHeight);
        tBac6.SetPos(new Vector3(x - width / 2.0f, y - height / 2.0f, 0), false);

        RgTexture tBac7 = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/bg_white", "bg_white", x, y - height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac7.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6, 6, 6, 6));
        tBac7.GetCollider();
        tBac7.SetColor(tblackColor);
        tBac7.SetAlign(UIWidget.Pivot.Top);
        tBac7.SetWH(width, tHeight);
        tBac7.SetPos(new Vector3(x, y - height / 2.0f, 0), false);

        RgTexture tBac8 = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/bg_white", "bg_white", x + width / 2.0f, y - height / 2.0f, 1, UIWidget.Pivot.Center);
        tBac8.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(6, 6, 6, 6));
        tBac8.GetCollider();
        tBac8.SetColor(tblackColor);
        tBac8.SetAlign(UIWidget.Pivot.TopLeft);
        tBac8.SetWH(tWidth, tHeight);
        tBac8.SetPos(new Vector3(x + width / 2.0f, y - height / 2.0f, 0), false);

        // Debug output ending with the hole's left edge, x - width / 2; for x 200 and width 170 it
        // logs 115.
        UtilG.Log("x=============================" + x);
        UtilG.Log("width=============================" + width);
        UtilG.Log("(width / 2.0f)=============================" + width / 2.0f);
        UtilG.Log("x - (width / 2.0f)============================" + (x - width / 2.0f));

        // Null unless isShelter was true.
        return uSelect;
    }

    /// <summary>
    /// 点击特效
    /// </summary>
    public RgContainer GuideContainerStyle(RgContainer parent = null, float x = 0, float y = 0, float width = 0, float height = 0, int depth = 0, bool isShelter = true, int vct = 1, string sayStr = "", int direction = 2)
    {
        // Like GuideContainer, but it returns the container itself and offers two modes. isShelter
        // true draws the full-screen blocker. false draws the eight-tile ring with no blocker,
        // leaving a width by height hole with nothing from this overlay inside it, so taps there
        // pass through to whatever lies beneath. No listener is created, and vct 4, 5 and 7 skip
        // the click animation and have their own finger styles.
        RgContainer tGuideCont = RgCreator.CreateContainer(parent, "guide", 0.0f, 0.0f, 0, 0.0f);
        tGuideCont.SetPanel(false).depth = depth;
        tGuideCont.SetPanel(false).sortingOrder = depth;

        // Logs only when Cf.IS_DEBUG_LOG is true.
        if (Cf.IS_DEBUG_LOG == true)
        {
            UtilG.Log("isShelter=========GuideContainerStyle=============新手引导【3d】动画遮挡==============================================================" + isShelter);
        }

        if (isShelter)
        {
            RgSprite tClickBottomGray = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", 0, 0, 1, UIWidget.Pivot.Center);
            tClickBottomGray.SetStyle(UIBasicSprite.Type.Sliced);
            tClickBottomGray.GetCollider();
            tClickBottomGray.SetColor(1);
            tClickBottomGray.SetWH(Cf.screenToAppWidth * 2.0f, Cf.screenToAppHeight * 2.0f);
        }
        else
        {
            // This tile ring matches GuideFreeContainerStyle's sprites at depth 1, without a
            // highlight or dart.
            uint tblackColor = 1;

            RgSprite tBac1 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x - width / 2.0f, y + height / 2.0f, 1, UIWidget.Pivot.Center);
            tBac1.SetStyle(UIBasicSprite.Type.Sliced);
            tBac1.GetCollider();
            tBac1.SetColor(tblackColor);
            tBac1.SetAlign(UIWidget.Pivot.BottomRight);
            tBac1.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
            tBac1.SetPos(new Vector3(x - width / 2.0f, y + height / 2.0f, 0), false);

            RgSprite tBac2 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x, y + height / 2.0f, 1, UIWidget.Pivot.Center);
            tBac2.SetStyle(UIBasicSprite.Type.Sliced);
            tBac2.GetCollider();
            tBac2.SetColor(tblackColor);
            tBac2.SetAlign(UIWidget.Pivot.Bottom);
            tBac2.SetWH(width, Cf.screenToAppHeight);
            tBac2.SetPos(new Vector3(x, y + height / 2.0f, 0), false);

            RgSprite tBac3 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x + width / 2.0f, y + height / 2.0f, 1, UIWidget.Pivot.Center);
            tBac3.SetStyle(UIBasicSprite.Type.Sliced);
            tBac3.GetCollider();
            tBac3.SetColor(tblackColor);
            tBac3.SetAlign(UIWidget.Pivot.BottomLeft);
            tBac3.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
            tBac3.SetPos(new Vector3(x + width / 2.0f, y + height / 2.0f, 0), false);

            RgSprite tBac4 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x - width / 2.0f, y, 1, UIWidget.Pivot.Center);
            tBac4.SetStyle(UIBasicSprite.Type.Sliced);
            tBac4.GetCollider();
            tBac4.SetColor(tblackColor);
            tBac4.SetAlign(UIWidget.Pivot.Right);
            tBac4.SetWH(Cf.screenToAppWidth, height);
            tBac4.SetPos(new Vector3(x - width / 2.0f, y, 0), false);

            RgSprite tBac5 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x + width / 2.0f, y, 1, UIWidget.Pivot.Center);
            tBac5.SetStyle(UIBasicSprite.Type.Sliced);
            tBac5.GetCollider();
            tBac5.SetColor(tblackColor);
            tBac5.SetAlign(UIWidget.Pivot.Left);
            tBac5.SetWH(Cf.screenToAppWidth, height);
            tBac5.SetPos(new Vector3(x + width / 2.0f, y, 0), false);

            RgSprite tBac6 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x - width / 2.0f, y - height / 2.0f, 1, UIWidget.Pivot.Center);
            tBac6.SetStyle(UIBasicSprite.Type.Sliced);
            tBac6.GetCollider();
            tBac6.SetColor(tblackColor);
            tBac6.SetAlign(UIWidget.Pivot.TopRight);
            tBac6.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
            tBac6.SetPos(new Vector3(x - width / 2.0f, y - height / 2.0f, 0), false);

            RgSprite tBac7 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x, y - height / 2.0f, 1, UIWidget.Pivot.Center);
            tBac7.SetStyle(UIBasicSprite.Type.Sliced);
            tBac7.GetCollider();
            tBac7.SetColor(tblackColor);
            tBac7.SetAlign(UIWidget.Pivot.Top);
            tBac7.SetWH(width, Cf.screenToAppHeight);
            tBac7.SetPos(new Vector3(x, y - height / 2.0f, 0), false);

            RgSprite tBac8 = RgCreator.CreateSprite(tGuideCont, "internalNGUI/Atlas/Guide/Guide", "bg_white", x + width / 2.0f, y - height / 2.0f, 1, UIWidget.Pivot.Center);
            tBac8.SetStyle(UIBasicSprite.Type.Sliced);
            tBac8.GetCollider();
            tBac8.SetColor(tblackColor);
            tBac8.SetAlign(UIWidget.Pivot.TopLeft);
            tBac8.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
            tBac8.SetPos(new Vector3(x + width / 2.0f, y - height / 2.0f, 0), false);
        }

        // vct 4, 5 and 7 get no click animation; every other value gets the one-second restarting
        // animation.
        if ((vct == 4)  || (vct == 5) || (vct == 7))
        {
            
        }
        else
        {
            RgAnimation tClickAnim = RgCreator.CreateAnimation(tGuideCont, "internalNGUI/Atlas/Anim/guide/guide", x, y, 3, UIWidget.Pivot.Center);
            tClickAnim.Play(1, 30);
            tClickAnim.SetScale(1.5f);
            tClickAnim.SetColor(0xffcf1dff);

            tGuideCont.RegisterTimedUpdate(() =>
            {
                tClickAnim = UtilG.Destory(tClickAnim);

                tClickAnim = RgCreator.CreateAnimation(tGuideCont, "internalNGUI/Atlas/Anim/guide/guide", x, y, 3, UIWidget.Pivot.Center);
                tClickAnim.Play(1, 30);
                tClickAnim.SetScale(1.5f);
                tClickAnim.SetColor(0xffcf1dff);
            }, 1.0f, false);
        }

        // Finger placed as in GuideContainer; the branches below pose it.
        RgTexture tSelGuide = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/finger", "finger", x, y, 4, UIWidget.Pivot.TopLeft);

        if (vct == 1)
        {
            tSelGuide.SetTweenPos(-10.0f, 10.0f, 0.5f);
        }
        else if (vct == 2)
        {
            tSelGuide.tf.localEulerAngles = new Vector3(0, 180, 0);
            tSelGuide.SetTweenPos(10.0f, 10.0f, 0.5f);
        }
        else if (vct == 3)
        {
            tSelGuide.tf.localEulerAngles = new Vector3(0, 0, 180);
            tSelGuide.SetTweenPos(10.0f, -10.0f, 0.5f);
        }
        else if (vct == 4)
        {
            // vct 4 here ping-pongs instead of looping and slides 100 units instead of 50.
            // SetTweenRot and SetTweenPos return their tweens so that RgView.SetTweenMethod can
            // set EaseOut on both.
            tSelGuide.SetAlign(UIWidget.Pivot.BottomRight);
            tSelGuide.tf.localEulerAngles = new Vector3(0, 0, 20);
            RgTweenRotation tRotA = tSelGuide.SetTweenRot(0, 0, -40, 0.5f, UITweener.Style.PingPong, false);
            TweenPosition tPosA = tSelGuide.SetTweenPos(0, 100.0f, 0.5f, UITweener.Style.PingPong);
            RgView.SetTweenMethod(tPosA, UITweener.Method.EaseOut);
            RgView.SetTweenMethod(tRotA, UITweener.Method.EaseOut);
        }
        else if (vct == 5)
        {
            // vct 5 deactivates the finger's game object, so with no animation either, the overlay
            // shows only the blocker or the tiles. ShelterGuide and DoGuide's step 1 use it with a
            // near-zero target.
            tSelGuide.tf.gameObject.SetActive(false);
        }
        else if (vct == 6)
        {
            tSelGuide.tf.localEulerAngles = new Vector3(180, 0, 0);
            tSelGuide.SetTweenPos(-10.0f, -10.0f, 0.5f);
        }
        else if (vct == 7)
        {
            // vct 7 sets the finger's z to -600, offsets it by (-100, -20) from the target, and
            // loops a 150 unit horizontal slide lasting 1.0 second.
            tSelGuide.Z = -600.0f;
            tSelGuide.X = tSelGuide.X - 100f;
            tSelGuide.Y = tSelGuide.Y - 20f;
            tSelGuide.SetTweenPos(150f, 0.0f, 1.0f, UITweener.Style.Loop);
        }

        if (!string.IsNullOrEmpty(sayStr))
        {
            RgTexture tNpc = null;
            RgTexture tNpcName = null;
            RgLabel tSayLabel = null;
            
            // Dialogue here sits 15 units higher (y -273) than in GuideContainer, and no size is
            // set on the background.
            RgTexture tSayBg = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/scene_6_chat_bg", "scene_6_chat_bg", 0, -273.0f, 2, UIWidget.Pivot.Bottom);
            tSayBg.RegulateAdapter(UIWidget.Pivot.Bottom);

            // The portrait and the name plate get different RegulateAdapter pivots from
            // GuideContainer. The text is 475 wide, starting at x -103 with a Left pivot for
            // direction 1, or ending at x 105 with a Right pivot for direction 2.
            if (direction == 1)
            {
                tNpc = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/scene_6_unit_3", "scene_6_unit_3", -43.0f, -360.0f, 3, UIWidget.Pivot.BottomLeft);
                tNpc.RegulateAdapter(UIWidget.Pivot.BottomRight);
                tNpc.tf.localEulerAngles = new Vector3(0, 180, 0);

                tNpcName = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/scene_6_unit_3_name", "scene_6_unit_3_name", -450.0f, 110.0f, 2, UIWidget.Pivot.BottomLeft);
                tNpcName.RegulateAdapter(UIWidget.Pivot.TopLeft);

                tSayLabel = RgCreator.CreateText(tGuideCont, sayStr, -103.0f, -244.0f, 10, 20, UIWidget.Pivot.Left, 0.0f, 0xfadce2ff);
                tSayLabel.SetMaxWidth(475);
                tSayLabel.SetMaxLines(5);
                tSayLabel.SetOutline(255, 1f, 1f);
                tSayLabel.SpacingY = 5;
            }
            else if (direction == 2)
            {
                tNpc = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/scene_6_unit_3", "scene_6_unit_3", 485.0f, -320.0f, 3, UIWidget.Pivot.BottomRight);
                tNpc.RegulateAdapter(UIWidget.Pivot.BottomRight);

                tNpcName = RgCreator.CreateTexture(tGuideCont, "internalNGUI/Textures/Guide/scene_6_unit_3_name", "scene_6_unit_3_name", 450.0f, 110.0f, 2, UIWidget.Pivot.BottomRight);
                tNpcName.RegulateAdapter(UIWidget.Pivot.TopRight);

                tSayLabel = RgCreator.CreateText(tGuideCont, sayStr, 105.0f, -244.0f, 10, 20, UIWidget.Pivot.Right, 0.0f, 0xfadce2ff);
                tSayLabel.SetMaxWidth(475);
                tSayLabel.SetMaxLines(5);
                tSayLabel.SetOutline(255, 1f, 1f);
                tSayLabel.SpacingY = 5;
            }
        }

        // Returns the container so a caller can move or destroy the whole overlay; nothing here
        // handles taps.
        return tGuideCont;
    }

    /// <summary>
    /// 设置引导
    /// </summary>
    public void SetGuides(string guides)
    {
        // Parses a list such as "3,1;5" into Cf.GUIDE_ARR. Segments are split on ';' and each
        // segment on ','; a segment without a comma gets condition "0". The example yields {id 3,
        // condition 1} and {id 5, condition 0}, and fields after the second are ignored. A null or
        // empty string instead clears Cf.IS_GUIDE and sets Cf.GUIDE_STEP to Step_defined, leaving
        // GUIDE_ARR untouched.
        UtilG.LogWarning("guides:" + guides + "guideIndex============" + guideIndex);
        if (string.IsNullOrEmpty(guides) || guides == null)
        {
            Cf.IS_GUIDE = false;
            Cf.GUIDE_STEP = Cf.GuideStep.Step_defined;
        }
        else
        {
            string[] charSplit1 = guides.Split(new char[] { ';' });
            if (charSplit1 != null && charSplit1.Length > 0)
            {
                // A non-empty string sets Cf.IS_GUIDE from Cf.IS_GUIDE_BOOL rather than forcing it
                // on.
                Cf.IS_GUIDE = Cf.IS_GUIDE_BOOL;
                string[] charSplit = charSplit1[0].Split(new char[] { ',' });
                // The list is cleared first so it holds only this string's entries. Every segment
                // adds one entry, including an empty segment after a trailing ';'.
                Cf.GUIDE_ARR.Clear();
                for (int i = 0; i < charSplit1.Length; i++)
                {
                    string[] charlSp = charSplit1[i].Split(new char[] { ',' });
                    if (charlSp.Length > 1)
                    {
                        
                    }
                    else
                    {
                        // A bare id is padded with "0" so that the two-field path below handles
                        // it.
                        charlSp = new string[2] { charSplit1[i], "0" };
                    }

                    if (charlSp != null && charlSp.Length > 1)
                    {
                        GuideInfo tGuideInfo = new GuideInfo();
                        // Both fields go through UtilG.Int, so ids and conditions are stored as
                        // integers.
                        tGuideInfo.id = UtilG.Int(charlSp[0]);
                        tGuideInfo.condition = UtilG.Int(charlSp[1]);
                        Cf.GUIDE_ARR.Add(tGuideInfo);
                    }
                }
            }
        }
    }

    public void DoGuide()
    {
        // Builds the forced-guide overlay for guideIndex and parentObject. It replaces
        // guideContainer first, then compares parentObject's runtime class name with fixed names;
        // a window not listed for the current index gets only the empty container. SetParentObject
        // sets both fields and then calls it.
        UtilG.Log("DoGuide===================================================>>>>>>>>>>>");

        if(guideContainer != null)
        {
            UtilG.Destory<RgContainer>(guideContainer);            
        }

        // Fresh container under mGuideMain at the origin; every branch below draws into it.
        guideContainer = RgCreator.CreateContainer(mGuideMain, "guideContainer", 0.0f, 0.0f, 0, 0.0f);

        UtilG.Log("this.guideIndex=========================" + this.guideIndex);
        UtilG.Log("parentObject.GetType().Name=======================" + parentObject.GetType().Name);
        UtilG.Log("Cf.GUIDE_STEP======未被guideIndex赋值=======" + Cf.GUIDE_STEP);
        UtilG.Log("Cf.GUIDE_STEP======已被guideIndex赋值========" + Cf.GUIDE_STEP);

        // Index 1 is the first forced flow: main screen, team window, home menu, world map and
        // level select.
        if (this.guideIndex == 1)
        {
            // Matching is by exact class name, so a window whose class has another name falls
            // through every test.
            if ("UMain".Equals(parentObject.GetType().Name))
            {
                UtilG.Log("UMain============DoGuide===========>>>>>>");
                UMain tMain = (UMain)parentObject;
                // For the main screen nothing is drawn; the main UI's UpdateGuide is asked to
                // continue.
                tMain.UpdateGuide();
            }
            else if ("UWinTeam".Equals(parentObject.GetType().Name))
            {
                UtilG.Log("UWinTeam============DoGuide===========>>>>>>");
                UWinTeam tTeam = (UWinTeam)parentObject;                
                // The team list is rebuilt from Dt.inst.dPetTest.unitList through
                // UWinTool.SortUnit only when both exist; otherwise the window keeps its current
                // list. Entry 0 is read below, so the list must not be empty.
                if (Dt.inst.dPetTest != null && Dt.inst.dPetTest.unitList != null)
                {
                    tTeam.teamlist = UWinTool.SortUnit(Dt.inst.dPetTest.unitList);
                }

                // Two-tap chain. The first target is the add-member slot at (-411, -133); its
                // handler adds the unit, swaps the overlay and points at the fight button.
                UIEventListener tTeamOnClick = GuideContainer(guideContainer, -411.0f, -133.0f , 90, 90, 12, true, 1, string.Empty, 2);
                // Listener parameter: "0" from 0 + string.Empty, the first sorted unit, and null,
                // in that order. It is set before AddRole receives the tapped object.
                tTeamOnClick.parameter = new object[] { 0 + string.Empty, tTeam.teamlist[0], null };
                tTeamOnClick.onClick += delegate(GameObject _go)
                {
                    tTeam.AddRole(_go);

                    if (guideContainer != null)
                    {
                        UtilG.Destory<RgContainer>(guideContainer);
                    }

                    // The handler replaces guideContainer, so the fight-button handler below
                    // destroys this new container.
                    guideContainer = RgCreator.CreateContainer(mGuideMain, "guideContainer", 0.0f, 0.0f, 0, 0.0f);
                    UIEventListener uGo = GuideContainer(guideContainer, 390.0f, -140.0f, 140, 94, 12, true, 1, string.Empty, 2);
                    uGo.onClick += delegate(GameObject _go1)
                    {
                        // FightClick gets null rather than the tapped object.
                        tTeam.FightClick(null);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }
                    };
                };
            }
            else if ("UHomeMenu".Equals(parentObject.GetType().Name))
            {
                UtilG.Log("UHomeMenu============DoGuide===========>>>>>>");
                UHomeMenu tHome = (UHomeMenu)parentObject;
                // Builds nothing. On the home menu's mRt it calls UpdateUBg, UpdateWorldMap,
                // RemoveInitial and RemoveUBg, in that order.
                tHome.mRt.UpdateUBg();

                tHome.mRt.UpdateWorldMap();

                tHome.mRt.RemoveInitial();
                tHome.mRt.RemoveUBg();
            }
            else if ("UWorldMap".Equals(parentObject.GetType().Name))
            {
                UtilG.Log("UWorldMap============DoGuide===========>>>>>>");
                UWorldMap tWdM = (UWorldMap)parentObject;

                // SetEffect(false) is called on the map before the overlay is placed.
                tWdM.SetEffect(false);

                // Offsets the container by half the difference between 960 by 640 and the app
                // screen; at 1136 by 640 it moves by (-88, 0).
                guideContainer.SetPos(new Vector3((960.0f - Cf.screenToAppWidth) / 2.0f, (640.0f - Cf.screenToAppHeight) / 2.0f, 0), false);

                UIEventListener tGo = GuideContainer(guideContainer, -60.0f, 90.0f, 240, 140, 6, true, 1, Lang.inst().Get(2, 221), 2);
                // The parameter (the first block) and the click handler are set only when the map
                // has at least one block. Otherwise the overlay is shown with no handler from
                // here.
                if (tWdM.blockList != null)
                {
                    if (tWdM.blockList.Count > 0)
                    {
                        tGo.parameter = tWdM.blockList[0];
                        tGo.onClick += delegate(GameObject _go)
                        {
                            tWdM.SelectClick(_go);

                            if (guideContainer != null)
                            {
                                UtilG.Destory<RgContainer>(guideContainer);
                            }
                        };
                    }
                }
            }
            else if ("UWinSelectLevels".Equals(parentObject.GetType().Name))
            {
                UtilG.Log("UWinSelectLevels============DoGuide===========>>>>>>");
                UWinSelectLevels tUSLevels = (UWinSelectLevels)parentObject;

                UIEventListener tGo = GuideContainer(guideContainer, 386.0f , 75.0f , 100, 100, 7, true, 1, string.Empty, 2);
                // The parameter is the first normal level of the current block. The block is
                // looked up by UtilValueClass.tBlock.id, and its levelsNorDic[0] goes to
                // RDMap.GetLevelById.
                tGo.parameter = RDMap.GetLevelById(RDMap.GetBlockById(UtilValueClass.tBlock.id).levelsNorDic[0]);
                tGo.onClick += delegate(GameObject _go)
                {
                    tUSLevels.FightClick(_go);

                    if (guideContainer != null)
                    {
                        UtilG.Destory<RgContainer>(guideContainer);
                    }
                };
            }
        }
        else if (this.guideIndex == 3)
        {
            UtilG.Log("新手引导【3】==============【DoGuide】======[Cf.GUIDE_STEP_IDX]===" + Cf.GUIDE_STEP_IDX + "=====在这里执行了----》》》》");
            if (Cf.GUIDE_STEP_IDX == 1)
            {                
                if ("UGuide".Equals(parentObject.GetType().Name))
                {
                    // Step 1 blocks the whole screen with no visible finger, using a 1 by 1 target
                    // and vct 5.
                    GuideContainerStyle(guideContainer, 0.0f, 0.0f, 1.0f , 1.0f, 7, true, 5, string.Empty, 2);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("UGuide".Equals(parentObject.GetType().Name))
                {
                    // The container is adapted to the bottom edge before the hole at y -245 is
                    // placed.
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    GuideContainerStyle(guideContainer, 246.0f, -245.0f, 100.0f, Cf.screenToAppHeight, 7, false, 4, string.Empty, 2);                    
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UGuide".Equals(parentObject.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    GuideContainerStyle(guideContainer, 135.0f, -245.0f, 100.0f, Cf.screenToAppHeight, 7, false, 4, string.Empty, 2);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                if ("UGuide".Equals(parentObject.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    GuideContainerStyle(guideContainer, 24.0f, -245.0f, 100.0f, Cf.screenToAppHeight, 7, false, 4, string.Empty, 2);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 5)
            {
                // Step 5 switches the guide to Step_three and keeps the index at 5. After a 1.5
                // second delay, DelayGuideStep asks the main UI for the next guide.
                Cf.GUIDE_STEP = Cf.GuideStep.Step_three;
                Cf.GUIDE_STEP_IDX = 5;
                RegisterDelay(DelayGuideStep, 1.5f);
            }

        }
        else if (guideIndex == 4)
        {
            // Index 4 is the second forced flow. At step 2 the branch taken depends on which
            // window started it; the three tests are separate ifs, and a class name can match only
            // one.
            UtilG.Log("新手引导【4】==============【DoGuide】==============在这里执行了----》》》》");

            if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("UWinSelectLevels".Equals(parentObject.GetType().Name))
                {
                    UtilG.Log("UWinSelectLevels============DoGuide===========>>>>>>");
                    UWinSelectLevels tUSLevels = (UWinSelectLevels)parentObject;

                    // Same level-select target as in index 1, but at (403, 108).
                    UIEventListener tGo = GuideContainer(guideContainer, 403.0f, 108.0f, 100, 100, 7, true, 1, string.Empty, 2);
                    tGo.parameter = RDMap.GetLevelById(RDMap.GetBlockById(UtilValueClass.tBlock.id).levelsNorDic[0]);
                    tGo.onClick += delegate(GameObject _go)
                    {
                        tUSLevels.FightClick(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }
                    };
                }

                if ("UWorldMap".Equals(parentObject.GetType().Name))
                {
                    UWorldMap tWdM = (UWorldMap)parentObject;
                    tWdM.SetEffect(false);
                    guideContainer.SetPos(new Vector3((960.0f - Cf.screenToAppWidth) / 2.0f, (640.0f - Cf.screenToAppHeight) / 2.0f, 0), false);
                    // World map target whose dialogue line comes from a string literal rather than
                    // from Lang.
                    UIEventListener tGo = GuideContainer(guideContainer, -200.0f, 42.0f, 240, 140, 6, true, 1, "我们立即前往珊瑚所在的区域吧", 2);
                    if (tWdM.blockList != null)
                    {
                        if (tWdM.blockList.Count > 0)
                        {
                            tGo.parameter = tWdM.blockList[0];
                            tGo.onClick += delegate(GameObject _go)
                            {
                                tWdM.SelectClick(_go);
                                if (guideContainer != null)
                                {
                                    UtilG.Destory<RgContainer>(guideContainer);
                                }
                            };
                        }
                    }
                }

                if ("UWinTeam".Equals(parentObject.GetType().Name))
                {
                    UWinTeam tTeam = (UWinTeam)parentObject;

                    // Same team list refresh as in index 1.
                    if (Dt.inst.dPetTest != null && Dt.inst.dPetTest.unitList != null)
                    {
                        tTeam.teamlist = UWinTool.SortUnit(Dt.inst.dPetTest.unitList);
                    }

                    // With the defaults, sayStr is empty, so no dialogue is drawn.
                    UIEventListener uAddBtn = GuideContainer(guideContainer, -271, -87, 90, 90, 12, true, 1);
                    uAddBtn.parameter = new object[] { 0 + string.Empty, tTeam.teamlist[0], null };
                    uAddBtn.onClick += delegate(GameObject _go)
                    {
                        tTeam.AddRole(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // After the first member, the chain rebuilds the overlay on the next slot,
                        // 89 units to the right at (-182, -87).
                        guideContainer = RgCreator.CreateContainer(mGuideMain, "guideContainer", 0.0f, 0.0f, 0, 0.0f);
                        UIEventListener uAddBtnTwo = GuideContainer(guideContainer, -182, -87, 90, 90, 12, true, 1);
                        // The second slot uses "1" and teamlist[1], so the sorted list must hold
                        // at least two units.
                        uAddBtnTwo.parameter = new object[] { 1 + string.Empty, tTeam.teamlist[1], null };
                        uAddBtnTwo.onClick += delegate(GameObject _go1)
                        {
                            tTeam.AddRole(_go1);

                            if (guideContainer != null)
                            {
                                UtilG.Destory<RgContainer>(guideContainer);
                            }

                            // Once both members are added, the guide moves to Step_four, step 3,
                            // and GuideManager.DoGuide is called with the team window, the main UI
                            // and that step.
                            Cf.GUIDE_STEP = Cf.GuideStep.Step_four;
                            Cf.GUIDE_STEP_IDX = 3;
                            GuideManager.DoGuide(UI.instance.uMain.uWinTeam, UI.instance.uMain, Cf.GUIDE_STEP);
                        };
                    };
                }

            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UWinTeam".Equals(parentObject.GetType().Name))
                {
                    UWinTeam tTeam = (UWinTeam)parentObject;
                    if (Dt.inst.dPetTest != null && Dt.inst.dPetTest.unitList != null)
                    {
                        tTeam.teamlist = UWinTool.SortUnit(Dt.inst.dPetTest.unitList);
                    }

                    // Step 3 replaces the container DoGuide just made and points at the fight
                    // button at (383, -231).
                    if (guideContainer != null)
                    {
                        UtilG.Destory<RgContainer>(guideContainer);
                    }

                    guideContainer = RgCreator.CreateContainer(mGuideMain, "guideContainer", 0.0f, 0.0f, 0, 0.0f);
                    UIEventListener tGo = GuideContainer(guideContainer, 383.0f, -231.0f, 140, 94, 12, true, 1, string.Empty, 2);
                    tGo.onClick += delegate(GameObject _go1)
                    {
                        tTeam.FightClick(null);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                    };
                }
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// 延迟引导步骤
    /// </summary>
    private void DelayGuideStep()
    {
        // Callback for the 1.5 second delay in DoGuide. It asks the main UI for the next guide,
        // then unregisters itself from the main UI's timed updates.
        UI.instance.uMain.UpdateGuide();
        UI.instance.uMain.UnRegisterTimedUpdate(DelayGuideStep);
    }

    /// <summary>
    /// 设置引导
    /// </summary>
    public void SetParentObject(object obj, Cf.GuideStep index)
    {
        // Entry point for forced guides. It stores the window and converts the step to an int
        // through UtilG.Int; for the main screen it pre-builds a guideContainer whose panel depth
        // and sortingOrder are both 2.
        this.parentObject = obj;
        this.guideIndex = UtilG.Int(index);
        UtilG.Log("guideIndex========================guideIndex");

        if ("UMain".Equals(parentObject.GetType().Name))
        {
            if (guideContainer != null)
            {
                UtilG.Destory<RgContainer>(guideContainer);
            }

            this.guideContainer = RgCreator.CreateContainer(mGuideMain, "guideContainer", 0.0f, 0.0f, 0, 0.0f);
            this.guideContainer.SetPanel(false).depth = 2;
            this.guideContainer.SetPanel(false).sortingOrder = 2;
        }

        // Indices 1 to 4 are reset to 0 unless Cf.IsHaveGuide reports Step_four. For a step whose
        // value is 3 with Step_four absent, guideIndex ends as 0 and DoGuide draws nothing.
        if (guideIndex == 1 || guideIndex == 2 || guideIndex == 3 || guideIndex == 4)
        {
            if (!Cf.IsHaveGuide(Cf.GuideStep.Step_four))
            {
                guideIndex = 0;
            }
        }

        // DoGuide runs for every call, whatever the index.
        DoGuide();

        UtilG.Log("SetParentObject========================RgNetwork.SendHttp");
    }

    /// <summary>
    /// 屏蔽引导
    /// </summary>
    public void ShelterGuide()
    {
        // Blocks all input with an overlay that shows nothing but the blocker. It builds a fresh
        // container at z -700 holding GuideContainerStyle with isShelter true, vct 5 and a 0.2 by
        // 0.2 target. No listener is kept, so the overlay stays until another guide call or
        // RemoveGuideCont destroys guideContainer.
        if (guideContainer != null)
        {
            UtilG.Destory<RgContainer>(guideContainer);
        }

        guideContainer = RgCreator.CreateContainer(mGuideMain, "guideContainer", 0.0f, 0.0f, 0, 0.0f);
        
        guideContainer.Z = -700.0f;
        GuideContainerStyle(guideContainer, 0.0f, 0.0f, 0.2f, 0.2f, 10, true, 5, string.Empty, 2);
    }

    /// <summary>
    /// 搭下引导容器
    /// </summary>
    public void RemoveGuideCont()
    {
        // Destroys the current overlay if there is one, logging first when Cf.IS_DEBUG_LOG is
        // true.
        if (guideContainer != null)
        {
            if (Cf.IS_DEBUG_LOG == true)
            {
                UtilG.Log("删除新手引导按钮点击特效容器==========================================================》》》》》》》》》》》》》》");
            }
            UtilG.Destory<RgContainer>(guideContainer);
        }
    }    

    /// <summary>
    /// 新手引导
    /// </summary>
    /// <param name="_obj"></param>
    public void SetNoCompulsionGuide(object _obj)
    {
        // Builds the overlay for the current step in response to _obj, a window or the home scene.
        // Any existing overlay is destroyed first, and if Cf.IS_GUIDE is false nothing new is
        // made. Otherwise one else-if branch is chosen by Cf.GUIDE_STEP, mostly also requiring
        // Cf.IsHaveGuide for that step, and inside it Cf.GUIDE_STEP_IDX and _obj's class name pick
        // the target. Handlers forward the tap, destroy the overlay and advance by raising the
        // index, calling UpdateGuide or GuideManager.DoCompulsionGuide, or reporting the step to
        // the server.
        if (guideContainer != null)
        {
            UtilG.Destory<RgContainer>(guideContainer);
        }
        if (Cf.IS_GUIDE == false)
        {
            return;
        }
        // Created only after the IS_GUIDE check, so a disabled guide leaves no container behind.
        guideContainer = RgCreator.CreateContainer(mGuideMain, "guideContainer", 0.0f, 0.0f, 0, 0.0f);
        UtilG.Log("Cf.GUIDE_STEP_IDX============SetNoCompulsionGuide===设置引导==============" + Cf.GUIDE_STEP_IDX);
        UtilG.Log("Cf.GUIDE_STEP============SetNoCompulsionGuide===设置引导==============" + Cf.GUIDE_STEP);
        UtilG.Log("Cf.GUIDE_STEP============SetNoCompulsionGuide===设置引导==============" + UtilG.Int(Cf.GUIDE_STEP));
        UtilG.Log("Cf.IsHaveGuide(Cf.GUIDE_STEP)======SetNoCompulsionGuide=======是否完成了新手引导=========" + Cf.IsHaveGuide(Cf.GUIDE_STEP));

        // Delay in seconds used by the detail-view steps. The overlay shows at once, but the
        // prompt label and the onClick handler are added only after 0.3 seconds, so a tap during
        // that time does not advance.
        float tUpDat = 0.3f;
        // Each branch tests the exact Cf.GUIDE_STEP. A step that matches none, or an index that
        // matches no inner test, builds only the empty container.
        if (Cf.IsHaveGuide(Cf.GuideStep.Step_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_one)//★: 银矿
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                ;
            }
            else if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("EHomeScene".Equals(_obj.GetType().Name))
                {
                    EHomeScene tHome = (EHomeScene)_obj;

                    // The building position is read from the static EHomeScene.instance, not from
                    // tHome, so both must be non-null.
                    if ((tHome != null) && EHomeScene.instance != null)
                    { 
                        // Target on a building in the 3D home scene. The Mined building model's
                        // local position has y forced to 140, is projected with the scene camera's
                        // WorldToScreenPoint, and NGUIMath.ScreenToPixels turns that screen point
                        // into coordinates in guideContainer, where the highlight is drawn.
                        Vector3 vBuild = EHomeScene.instance.mBuildDic[Cf.BuildEnum.Mined].mModelGo.transform.localPosition;
                        vBuild.y = 140.0f;
                        vBuild.z = vBuild.z;
                        Vector2 tPos = Cam.instance.cameraScene.WorldToScreenPoint(vBuild);
                        Vector2 vSc = NGUIMath.ScreenToPixels(tPos, guideContainer.tf);

                        UIEventListener uGet = GuideContainer(guideContainer, vSc.x, vSc.y, 100, 100, 7, true, 3);
                        uGet.onClick += delegate(GameObject _go)
                        {
                            // The tap is forwarded to GetSilver with the tapped object before the
                            // overlay is removed.
                            tHome.GetSilver(_go);

                            if (guideContainer != null)
                            {
                                UtilG.Destory<RgContainer>(guideContainer);
                            }
                        };
                    }
                }
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_one_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_one_one)//★: 召唤-咒术-1抽
        {            
            if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    // Home-menu targets near y -267 to -269 are placed after
                    // RegulateAdapter(Bottom) on the container, as all the bottom-bar targets in
                    // this method are.
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -50.0f, -269.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // The overlay is destroyed before the summon window is opened.
                        UI.instance.uMain.UpdateWinSummon();
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                if ("UWinSummon".Equals(_obj.GetType().Name))
                {
                    UWinSummon tSummon = (UWinSummon)_obj;

                    // Two-tap chain in the summon window. The first tap chooses the Jiushizhu
                    // style at (242, 183); the new overlay then points at the summon button at
                    // (103, -255), whose listener parameter is 1.
                    UIEventListener u = GuideContainer(guideContainer, 242.0f, 183.0f, 390, 95, 7, true, 1);
                    u.onClick += delegate(GameObject _go)
                    {
                        tSummon.SelectSummon(UWinSummon.SummonStyle.Jiushizhu);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // The first handler builds a new guideContainer, so the inner handler's
                        // destroy removes this second overlay.
                        guideContainer = RgCreator.CreateContainer(mGuideMain, "guideContainer", 0.0f, 0.0f, 0, 0.0f);
                        UIEventListener uSummon = GuideContainer(guideContainer, 103.0f, -255.0f, 150, 95, 12, true, 3);
                        uSummon.parameter = 1;
                        uSummon.onClick += delegate(GameObject _go1)
                        {
                            tSummon.SummonClick(_go1);

                            if (guideContainer != null)
                            {
                                UtilG.Destory<RgContainer>(guideContainer);
                            }
                        };
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 5)
            {

            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_one_two) && Cf.GUIDE_STEP == Cf.GuideStep.Step_one_two)//★: 强化-宝石-33-11抽
        {            
            if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -50.0f, -269.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        UI.instance.uMain.UpdateWinSummon();
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UWinSummon".Equals(_obj.GetType().Name))
                {
                    UWinSummon tSummon = (UWinSummon)_obj;

                    // The gem style's entry is at (242, -147); otherwise this chain matches the
                    // Step_one_one one.
                    UIEventListener u = GuideContainer(guideContainer, 242.0f, -147.0f, 390, 95, 7, true, 1);
                    u.onClick += delegate(GameObject _go)
                    {               
                        tSummon.SelectSummon(UWinSummon.SummonStyle.Gem);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        guideContainer = RgCreator.CreateContainer(mGuideMain, "guideContainer", 0.0f, 0.0f, 0, 0.0f);

                        UIEventListener uSummon = GuideContainer(guideContainer, 103.0f, -255.0f, 150, 95, 12, true, 3);
                        uSummon.parameter = 1;
                        uSummon.onClick += delegate(GameObject _go1)
                        {
                            // The index is raised to 4 before SummonClick runs, so anything
                            // SummonClick triggers already sees the next step.
                            Cf.GUIDE_STEP_IDX = 4;

                            tSummon.SummonClick(_go1);

                            if (guideContainer != null)
                            {
                                UtilG.Destory<RgContainer>(guideContainer);
                            }
                        };
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                if ("UWinSummon".Equals(_obj.GetType().Name))
                {
                    // Step 4 opens a 144 by 66 hole at (-108, -65) with tiles and a finger but no
                    // listener.
                    GuideContainerStyle(guideContainer, -108, -65, 144, 66, 12, false, 1);
                }
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_four_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one)//★: 邀请系统   不强制
        {
            // The team size decides where the step 8 hole goes. It is 0 when the world, its
            // policyCenterWe or its unit list is missing, and otherwise at least 1.
            int countTeam = 0;
            if(World.instance == null || World.instance.policyCenterWe == null || World.instance.policyCenterWe.unitList == null)
            {
                countTeam = 0;
            }
            else
            {
                countTeam = Mathf.Max(1, World.instance.policyCenterWe.unitList.Count);
            }

            float disValue = 111.0f;
            // xValue is the first slot's x for a row of 111-wide slots centred on five: 3 units
            // give 246 - 2 * 111 * 0.5 = 135, 5 units give 246, and no units give -31.5.
            float xValue = 246.0f - ((5 - countTeam) * disValue * 0.5f);

            if (Cf.GUIDE_STEP_IDX == 1)
            {
                ;
            }
            else if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -100.0f, -267.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // After the home-menu tap the world map replaces the home menu, home info
                        // and start screen, and the background is removed last.
                        mRt.UpdateUBg();

                        mRt.UpdateWorldMap();

                        mRt.RemoveHomeMenu();
                        mRt.RemoveHomeInfo();
                        mRt.RemoveInitial();
                        mRt.RemoveUBg();
                    };
                }

                if ("UWinSelectLevels".Equals(_obj.GetType().Name))
                {
                    UWinSelectLevels tUSLevels = (UWinSelectLevels)_obj;

                    // Level row mapping. tIdx 0 gives valueTemp 0 and y 145. Rows 3 to 6 shift up
                    // by one, so tIdx 4 gives valueTemp 3 and y 145 - 330 = -185. A tIdx of 7 or
                    // more uses level 7 while valueTemp keeps the original row.
                    int tIdx = 0;

                    int valueTemp = tIdx;

                    if (tIdx >= 7)
                    {
                        tIdx = 7;
                    }
                    else if (tIdx >= 3)
                    {
                        valueTemp = tIdx - 1;
                    }

                    // This container is adapted to the right edge before the target at x 403 is
                    // placed.
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Right);
                    UIEventListener tGo = GuideContainer(guideContainer, 403.0f, 145 - (valueTemp * 110), 100, 100, 7, true, 1);
                    tGo.parameter = RDMap.GetLevelById(RDMap.GetBlockById(UtilValueClass.tBlock.id).levelsNorDic[tIdx]);
                    tGo.onClick += delegate(GameObject _go)
                    {
                        tUSLevels.FightClick(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }
                    };
                }

                if ("UWorldMap".Equals(_obj.GetType().Name))
                {
                    UWorldMap tWdM = (UWorldMap)_obj;
                    tWdM.SetEffect(false);

                    // Same world map offset as in DoGuide.
                    guideContainer.SetPos(new Vector3((960.0f - Cf.screenToAppWidth) / 2.0f, (640.0f - Cf.screenToAppHeight) / 2.0f, 0), false);

                    //【讨伐】
                    UIEventListener tGo = GuideContainer(guideContainer, -200.0f, 42.0f, 240, 140, 6, true, 1);
                    if (tWdM.blockList != null)
                    {
                        if (tWdM.blockList.Count > 0)
                        {
                            tGo.parameter = tWdM.blockList[0];
                            tGo.onClick += delegate(GameObject _go)
                            {
                                tWdM.SelectClick(_go);

                                if (guideContainer != null)
                                {
                                    UtilG.Destory<RgContainer>(guideContainer);
                                }
                            };
                        }
                    }
                }

                if ("UWinTeam".Equals(_obj.GetType().Name))
                {
                    UWinTeam tTeam = (UWinTeam)_obj;

                    if (Dt.inst.dPetTest != null && Dt.inst.dPetTest.unitList != null)
                    {
                        tTeam.teamlist = UWinTool.SortUnit(Dt.inst.dPetTest.unitList);
                    }

                    // This flow adds one member per step. The handler raises the index to 3 and
                    // calls GuideManager.DoCompulsionGuide for the team window.
                    UIEventListener uAddBtn = GuideContainer(guideContainer, -271, -87, 90, 90, 12, true, 1);
                    uAddBtn.parameter = new object[] { 0 + string.Empty, tTeam.teamlist[0], null };
                    uAddBtn.onClick += delegate(GameObject _go)
                    {
                        tTeam.AddRole(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 3;
                        GuideManager.DoCompulsionGuide(UI.instance.uMain.uWinTeam, UI.instance.uMain);
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UWinTeam".Equals(_obj.GetType().Name))
                {
                    UWinTeam tTeam = (UWinTeam)_obj;
                    if (Dt.inst.dPetTest != null && Dt.inst.dPetTest.unitList != null)
                    {
                        tTeam.teamlist = UWinTool.SortUnit(Dt.inst.dPetTest.unitList);
                    }

                    UIEventListener uAddBtnTwo = GuideContainer(guideContainer, -182, -87, 90, 90, 12, true, 1);
                    uAddBtnTwo.parameter = new object[] { 1 + string.Empty, tTeam.teamlist[1], null };
                    uAddBtnTwo.onClick += delegate(GameObject _go1)
                    {
                        tTeam.AddRole(_go1);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // After the second member the index becomes 4 and the team window guide is
                        // started again.
                        Cf.GUIDE_STEP_IDX = 4;
                        GuideManager.DoCompulsionGuide(UI.instance.uMain.uWinTeam, UI.instance.uMain);
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                if ("UWinTeam".Equals(_obj.GetType().Name))
                {
                    UWinTeam tTeam = (UWinTeam)_obj;
                    if (Dt.inst.dPetTest != null && Dt.inst.dPetTest.unitList != null)
                    {
                        tTeam.teamlist = UWinTool.SortUnit(Dt.inst.dPetTest.unitList);
                    }

                    if (guideContainer != null)
                    {
                        UtilG.Destory<RgContainer>(guideContainer);
                    }

                    guideContainer = RgCreator.CreateContainer(mGuideMain, "guideContainer", 0.0f, 0.0f, 0, 0.0f);
                    // Step 4 makes its own container and sets its local z to -350 before pointing
                    // at the fight button.
                    guideContainer.tf.localPosition = new Vector3(0.0f, 0.0f, -350.0f);
                    UIEventListener tGo = GuideContainer(guideContainer, 383.0f, -231.0f, 140, 94, 12, true, 1);
                    tGo.onClick += delegate(GameObject _go1)
                    {
                        // The index becomes 5 before FightClick(null), so code reached from it
                        // sees the later step.
                        Cf.GUIDE_STEP_IDX = 5;
                        tTeam.FightClick(null);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 6)//布阵引导
            {
                guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                // Step 6 frames the 570 by 220 area at (24, -225) and returns the blocker's
                // listener. After tUpDat the prompt text appears at (0, -85), and only then does a
                // tap anywhere move to step 7 and call UpdateGuide.
                UIEventListener uSelect = GuideContainerEffect(guideContainer, 24.0f, -225.0f, 570.0f, 220.0f, 7, 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgLabel ltSelect = RgCreator.CreateText(guideContainer, Lang.inst().Get(2, 461), 0, -85, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);

                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 7;
                        UI.instance.uMain.UpdateGuide();
                    };

                }, tUpDat);
            }
            else if (Cf.GUIDE_STEP_IDX == 8)//布阵引导
            {
                guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                // Step 8 opens a hole on the slot chosen by Cf.GUIDE_CONDITION: with 3 units and
                // condition 1 the hole is at 135 - 111 = 24.
                GuideContainerStyle(guideContainer, xValue - (disValue * Cf.GUIDE_CONDITION), -245.0f, 100.0f, Cf.screenToAppHeight , 7, false, 4, string.Empty);
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_three) && Cf.GUIDE_STEP == Cf.GuideStep.Step_three)//★: 召唤系统   不强制
        {
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                ;
            }
            else if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -50.0f, -269.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        UI.instance.uMain.UpdateWinSummon();
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UWinSummon".Equals(_obj.GetType().Name))
                {
                    UWinSummon tSummon = (UWinSummon)_obj;

                    // Step 3 targets the Weizhi style at (242, 73); the chain then matches the
                    // other summon flows.
                    UIEventListener tProb = GuideContainer(guideContainer, 242.0f, 73.0f, 390, 95, 7, true, 1);
                    tProb.onClick += delegate(GameObject _go)
                    {
                        tSummon.SelectSummon(UWinSummon.SummonStyle.Weizhi);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        guideContainer = RgCreator.CreateContainer(mGuideMain, "guideContainer", 0.0f, 0.0f, 0, 0.0f);
                        UIEventListener uSummon = GuideContainer(guideContainer, 103.0f, -255.0f, 150, 95, 12, true, 3);
                        uSummon.parameter = 1;
                        uSummon.onClick += delegate(GameObject _go1)
                        {
                            Cf.GUIDE_STEP_IDX = 4;

                            tSummon.SummonClick(_go1);

                            if (guideContainer != null)
                            {
                                UtilG.Destory<RgContainer>(guideContainer);
                            }
                        };
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 5)
            {

            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_five_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_five_one)//符文洗练属性引导
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                ;
            }
            else if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -80.0f, -267.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // The pet window is opened over the background, and the start screen is
                        // then removed, in this order.
                        UI.instance.uMain.UpdateUBg();
                        UI.instance.uMain.UpdateWinPet();
                        UI.instance.uMain.RemoveInitial();
                    };
                }

                if ("UWinPet".Equals(_obj.GetType().Name))
                {
                    UWinPet tPet = (UWinPet)_obj;

                    UIEventListener uGet = GuideContainer(guideContainer, -17.0f, 25.0f, 75, 60, 7, true, 1);
                    // Parameter is the string "3", from 3 + string.Empty.
                    uGet.parameter = 3 + string.Empty;
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        GuideManager.DoCompulsionGuide(UI.instance.uMain.uWinRune, UI.instance.uMain);
                    };
                }

                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    // Rune-window steps set guideContainer's z to -700 and open a hole with no
                    // blocker, so taps inside the hole pass through; no handler is attached here.
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, 82.0f, -57.0f, 82.0f, 82.0f, 7, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, 76.0f, -68.0f, 74.0f, 74.0f, 7, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, -72.0f, -100.0f, 144.0f, 66.0f, 7, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 5)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    // Step 5 uses depth 15 where the earlier steps use 7.
                    GuideContainerStyle(guideContainer, -108.0f, -65.0f, 144.0f, 66.0f, 15, false, 1);
                }
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_six) && Cf.GUIDE_STEP == Cf.GuideStep.Step_six)//聚灵塔开启: 镜头到塔, 对白
        {
            // Step_six builds nothing; at step 2 on the home menu it only asks the main UI for the
            // next guide.
            if (Cf.GUIDE_STEP_IDX == 2 && "UHomeMenu".Equals(_obj.GetType().Name))
            {
                UI.instance.uMain.UpdateGuide();
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_six_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_six_one)
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -80.0f, -267.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        UI.instance.uMain.UpdateUBg();
                        UI.instance.uMain.UpdateWinPet();
                        UI.instance.uMain.RemoveInitial();
                    };
                }

                if ("UWinPet".Equals(_obj.GetType().Name))
                {
                    UWinPet tPet = (UWinPet)_obj;

                    UIEventListener uGet = GuideContainer(guideContainer, -17.0f, 25.0f, 75, 60, 7, true, 1);
                    uGet.parameter = 3 + string.Empty;
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // Unlike Step_five_one, the pet-window tap here sets step 2 before the
                        // rune window guide is started.
                        Cf.GUIDE_STEP_IDX = 2;
                        GuideManager.DoCompulsionGuide(UI.instance.uMain.uWinRune, UI.instance.uMain);
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, 144.0f, 195.0f, 66, 66, 7, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, -73.0f, 150.0f, 144.0f, 66.0f, 10, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, -40.0f, -167.0f, 180, 64, 10, false, 1);
                }
            }
        }
        
        
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_five) && Cf.GUIDE_STEP == Cf.GuideStep.Step_five)//符文洗练属性引导
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -80.0f, -267.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        UI.instance.uMain.UpdateUBg();
                        UI.instance.uMain.UpdateWinPet();
                        UI.instance.uMain.RemoveInitial();
                    };
                }

                if ("UWinPet".Equals(_obj.GetType().Name))
                {
                    UWinPet tPet = (UWinPet)_obj;

                    UIEventListener uGet = GuideContainer(guideContainer, -17.0f, 25.0f, 75, 60, 7, true, 1);
                    uGet.parameter = 3 + string.Empty;
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 2;
                        GuideManager.DoCompulsionGuide(UI.instance.uMain.uWinRune, UI.instance.uMain);
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, 144.0f, 195.0f, 66, 66, 7, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, -73.0f, 150.0f, 144.0f, 66.0f, 10, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, -40.0f, -167.0f, 180, 64, 10, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 5)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    // At step 5 nothing is drawn on the rune window; the main UI is asked for the
                    // next guide.
                    UI.instance.uMain.UpdateGuide();
                }
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_nine) && Cf.GUIDE_STEP == Cf.GuideStep.Step_nine)//【3】强化日月引导
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -80.0f, -267.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        UI.instance.uMain.UpdateUBg();
                        UI.instance.uMain.UpdateWinPet();
                        UI.instance.uMain.RemoveInitial();
                    };
                }

                if ("UWinPet".Equals(_obj.GetType().Name))
                {
                    UWinPet tPet = (UWinPet)_obj;

                    UIEventListener uGet = GuideContainer(guideContainer, -17.0f, 25.0f, 75, 60, 7, true, 1);
                    uGet.parameter = 3 + string.Empty;
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 2;
                        GuideManager.DoCompulsionGuide(UI.instance.uMain.uWinRune, UI.instance.uMain);
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, 144.0f, 195.0f, 66, 66, 7, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, -73.0f, 150.0f, 144, 66, 10, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                // Step 4 is a detail view at z -750 over a 170 by 50 target at (200, -80), with
                // overlay depth 20.
                guideContainer.Z = -750.0f;
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, 200.0f, -80.0f, 170.0f, 50.0f, 20, true, string.Empty, 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgContainer tCont = RgCreator.CreateContainer(guideContainer, "tCont", 0.0f, 0.0f, 0, 0.0f);
                    // The prompt gets its own container with panel depth 21, one above the
                    // overlay's 20, so it sorts above the tiles and the blocker.
                    tCont.SetPanel(false).depth = 21;
                    tCont.SetPanel(false).sortingOrder = 21;

                    RgLabel ltSelect = RgCreator.CreateText(tCont, Lang.inst().Get(2, 461), 0, -256, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // Step 5 is set before UpdateGuide, so the next call reaches the index 5
                        // hole below.
                        Cf.GUIDE_STEP_IDX = 5;

                        UI.instance.uMain.UpdateGuide();
                    };

                }, tUpDat);
            }
            else if (Cf.GUIDE_STEP_IDX == 5)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, -40.0f, -167.0f, 180, 64, 10, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 6)
            {
                guideContainer.Z = -750.0f;
                // Step 6 repeats this with a 150 by 70 target at (200, 16) and prompt depth 23;
                // its tap calls UpdateGuide without changing the index.
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, 200.0f, 16.0f, 150.0f, 70.0f, 20, true, string.Empty, 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgContainer tCont = RgCreator.CreateContainer(guideContainer, "tCont", 0.0f, 0.0f, 0, 0.0f);
                    tCont.SetPanel(false).depth = 23;
                    tCont.SetPanel(false).sortingOrder = 23;

                    RgLabel ltSelect = RgCreator.CreateText(tCont, Lang.inst().Get(2, 461), 0, -256, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        UI.instance.uMain.UpdateGuide();
                    };

                }, tUpDat);
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_eleven) && Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven)//强化人物引导
        {
            // Step 3 has two entry windows: level select shows its close button, and the world map
            // shows its back button with the container adapted to the bottom-left corner.
            if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UWinSelectLevels".Equals(_obj.GetType().Name))
                {
                    UtilG.Log("UWinSelectLevels============SetNoCompulsionGuide===========>>>>>>");
                    UWinSelectLevels tUSLevels = (UWinSelectLevels)_obj;

                    // vct 2 mirrors the finger for the top-right close button at (420, 290).
                    UIEventListener uGo = GuideContainer(guideContainer, 420f, 290f, 72, 72, 7, true, 2);
                    uGo.onClick += delegate(GameObject _go)
                    {
                        tUSLevels.CloseWin(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // After closing, GuideManager.DoCompulsionGuide is started with the world
                        // map.
                        GuideManager.DoCompulsionGuide(UI.instance.uMain.uWorldMap, UI.instance.uMain);
                    };
                }

                if ("UWorldMap".Equals(_obj.GetType().Name))
                {
                    UtilG.Log("UWorldMap============DoGuide====this.guideIndex=======>>>>>>" + this.guideIndex);
                    guideContainer.RegulateAdapter(UIWidget.Pivot.BottomLeft);
                    UWorldMap uWmap = (UWorldMap)_obj;
                    UIEventListener uGo = GuideContainer(guideContainer, -390.0f, -280f, 146.0f, 72.0f, 7, true, 6);
                    uGo.onClick += delegate(GameObject _go)
                    {
                        uWmap.BackClick(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                if ("EHomeScene".Equals(_obj.GetType().Name))
                {
                    EHomeScene tHome = (EHomeScene)_obj;

                    if ((tHome != null) && EHomeScene.instance != null)
                    {   
                        // Same projection as the Mined building, using the Strength building with
                        // y set to 20.
                        Vector3 vBuild = EHomeScene.instance.mBuildDic[Cf.BuildEnum.Strength].mModelGo.transform.localPosition;

                        vBuild.y = 20.0f;
                        Vector2 tPos = Cam.instance.cameraScene.WorldToScreenPoint(vBuild);
                        
                        Vector2 vSc = NGUIMath.ScreenToPixels(tPos, guideContainer.tf);

                        UIEventListener uGet = GuideContainer(guideContainer, vSc.x, vSc.y, 100, 100, 7, true, 3);
                        uGet.onClick += delegate(GameObject _go)
                        {
                            // ClickGuideHouse gets the Strength building with true, false and
                            // null; then the overlay is destroyed and the home menu guide is
                            // started.
                            tHome.ClickGuideHouse(Cf.BuildEnum.Strength, true, false, null);

                            if (guideContainer != null)
                            {
                                UtilG.Destory<RgContainer>(guideContainer);
                            }                            

                            GuideManager.DoCompulsionGuide(UI.instance.uMain.uHomeMenu, UI.instance.uMain);                            
                        };                        
                    }
                }

                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -30.0f, -267.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // Index 5 is set before the strength window opens.
                        Cf.GUIDE_STEP_IDX = 5;

                        mRt.UpdateWinStrength();
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 5)
            {
                // Steps 5 to 8 open holes over the strength window without adding handlers; step 9
                // builds nothing.
                GuideContainerStyle(guideContainer, 89.0f, 9.0f, 80.0f, 80.0f, 7, false, 1);
            }
            else if (Cf.GUIDE_STEP_IDX == 6)
            {
                GuideContainerStyle(guideContainer, 386.0f, 9.0f, 80.0f, 80.0f, 7, false, 1);
            }
            else if (Cf.GUIDE_STEP_IDX == 7)
            {
                GuideContainerStyle(guideContainer, 375.0f, -260.0f, 144.0f, 66.0f, 7, false, 1);
            }
            else if (Cf.GUIDE_STEP_IDX == 8)
            {
                GuideContainerStyle(guideContainer, 320.0f, -145.0f, 144.0f, 86.0f, 15, false, 1);
            }
            else if (Cf.GUIDE_STEP_IDX == 9)
            {

            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_twelve) && Cf.GUIDE_STEP == Cf.GuideStep.Step_twelve)//★:【4】强化置灵引导
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                // One-shot notice. The container is adapted to the right, and a detail view of a
                // 136 by 48 target at (94, 224) is shown with Lang text (2, 223) below it.
                guideContainer.RegulateAdapter(UIWidget.Pivot.Right);
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, 94, 224, 136, 48, 7, true, Lang.inst().Get(2, 223), 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgLabel ltSelect = RgCreator.CreateText(guideContainer, Lang.inst().Get(2, 461), 0, -85, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);

                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // On tap the step is reported with "&a=" followed by the step's integer,
                        // then passed to Cf.RemoveGuideInfo; the index is not changed.
                        RgNetwork.SendHttp(mRt, "guide", "&a=" + UtilG.Int(Cf.GuideStep.Step_twelve), 0);
                        Cf.RemoveGuideInfo(Cf.GuideStep.Step_twelve);
                    };

                }, tUpDat);
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_twelve_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_twelve_one)
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                ;
            }
            else if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -80.0f, -267.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        UI.instance.uMain.UpdateUBg();
                        UI.instance.uMain.UpdateWinPet();
                        UI.instance.uMain.RemoveInitial();
                    };
                }

                if ("UWinPet".Equals(_obj.GetType().Name))
                {
                    UWinPet tPet = (UWinPet)_obj;

                    UIEventListener uGet = GuideContainer(guideContainer, -17.0f, 25.0f, 75, 60, 7, true, 1);
                    uGet.parameter = 3 + string.Empty;
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        GuideManager.DoCompulsionGuide(UI.instance.uMain.uWinRune, UI.instance.uMain);
                    };
                }

                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, 82.0f, -57.0f, 82.0f, 82.0f, 7, false, 1);
                }
            }

            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                int idx = 0;
                if ((Dt.inst.dRune.runeList.Count - 1) >= 0) { idx = Dt.inst.dRune.runeList.Count - 1; }

                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    // This step uses z -1050 where the neighbouring rune steps use -700.
                    guideContainer.Z = -1050.0f;
                    UWinRune tRune = (UWinRune)_obj;

                    // GetRuneTypeIdxX(UpRight) returns an array whose item 0 must be a boxed
                    // float, the target x, and whose item 2 is an RDRune used as the listener
                    // parameter. If item 0 is 76 the target is at (76, -68).
                    object[] objLight = tRune.GetRuneTypeIdxX(RDRune.RuneIdx.UpRight);
                    float xm = (float)objLight[0];

                    UIEventListener uRune = GuideContainer(guideContainer, xm, -68.0f, 74.0f, 74.0f, 7, true, 1);
                    uRune.parameter = (RDRune)objLight[2];
                    uRune.onClick += delegate(GameObject _go)
                    {
                        // The tapped object goes to RuneUnmountBoard before the overlay is
                        // destroyed.
                        tRune.RuneUnmountBoard(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, -72.0f, -100.0f, 144.0f, 66.0f, 7, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 5)
            {
                if ("UWinRune".Equals(_obj.GetType().Name))
                {
                    guideContainer.Z = -700.0f;
                    GuideContainerStyle(guideContainer, -108.0f, -65.0f, 144.0f, 66.0f, 15, false, 1);
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 6)
            {
                guideContainer.Z = -750.0f;
                // Step 6 is a detail view at (350, 120) over a 160 by 210 target; its tap sets the
                // index to 6 again and calls UpdateGuide.
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, 350.0f, 120.0f, 160.0f, 210.0f, 20, true, string.Empty, 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgContainer tCont = RgCreator.CreateContainer(guideContainer, "tCont", 0.0f, 0.0f, 0, 0.0f);
                    tCont.SetPanel(false).depth = 21;
                    tCont.SetPanel(false).sortingOrder = 21;

                    RgLabel ltSelect = RgCreator.CreateText(tCont, Lang.inst().Get(2, 461), 0, -256, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 6;
                        UI.instance.uMain.UpdateGuide();
                    };

                }, tUpDat);
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_eleven_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven_one)
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                guideContainer.RegulateAdapter(UIWidget.Pivot.TopLeft);
                // The container is adapted to the top-left, and a 292 by 112 target at (-318, 254)
                // gets text below it. It is reported and removed on tap, like Step_twelve.
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, -318.0f, 254.0f, 292, 112, 7, true, Lang.inst().Get(2, 224), 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgLabel ltSelect = RgCreator.CreateText(guideContainer, Lang.inst().Get(2, 461), 0, -85, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);

                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        RgNetwork.SendHttp(mRt, "guide", "&a=" + UtilG.Int(Cf.GuideStep.Step_eleven_one), 0);
                        Cf.RemoveGuideInfo(Cf.GuideStep.Step_eleven_one);
                    };

                }, tUpDat);
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_fourteen) && Cf.GUIDE_STEP == Cf.GuideStep.Step_fourteen)
        {
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                guideContainer.Z = -700.0f;
                // _type 2 puts the text above the 150 by 92 target at (380, -258).
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, 380, -258, 150, 92, 7, true, Lang.inst().Get(2, 225), 2);
                guideContainer.RegisterDelay(delegate()
                {
                    RgLabel ltSelect = RgCreator.CreateText(guideContainer, Lang.inst().Get(2, 461), 0, -85, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);

                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        RgNetwork.SendHttp(mRt, "guide", "&a=" + UtilG.Int(Cf.GuideStep.Step_fourteen), 0);
                        Cf.RemoveGuideInfo(Cf.GuideStep.Step_fourteen);
                    };

                }, tUpDat);
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_fifteen) && Cf.GUIDE_STEP == Cf.GuideStep.Step_fifteen)
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                guideContainer.RegulateAdapter(UIWidget.Pivot.BottomLeft);
                // Container adapted to the bottom-left; the 68 by 68 target at (-446, -214) has
                // its text above it.
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, -446, -214, 68, 68, 7, true, Lang.inst().Get(2, 226), 2);
                guideContainer.RegisterDelay(delegate()
                {
                    RgLabel ltSelect = RgCreator.CreateText(guideContainer, Lang.inst().Get(2, 461), 0, -85, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);

                    uSelect.onClick += delegate(GameObject _go)
                    {
                        // Before reporting, the tap calls CallGuidFunc on policyCenterWe, sets
                        // enabledPowerGrow on the user's policy card and sets franticTicking on
                        // the enemy, each only when every object on its path is non-null.
                        if (World.instance != null && World.instance.policyCenterWe != null)
                        {
                            World.instance.policyCenterWe.CallGuidFunc();
                        }

                        if (World.instance != null)
                        {
                            if (World.instance.policyCenterWe != null && World.instance.policyCenterWe.policyCard != null && World.instance.policyCenterWe.policyCard.policyCardUser != null)
                            {
                                World.instance.policyCenterWe.policyCard.policyCardUser.enabledPowerGrow = true;
                            }

                            if (World.instance.policyCenterEnemy != null)
                            {
                                World.instance.policyCenterEnemy.franticTicking = true;
                            }
                        }

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        RgNetwork.SendHttp(mRt, "guide", "&a=" + UtilG.Int(Cf.GuideStep.Step_fifteen), 0);
                        Cf.RemoveGuideInfo(Cf.GuideStep.Step_fifteen);                       
                    };

                }, tUpDat);
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_sixteen) && Cf.GUIDE_STEP == Cf.GuideStep.Step_sixteen)
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                if ("UFightResult".Equals(_obj.GetType().Name))
                {
                    UFightResult tfight = (UFightResult)_obj;

                    // On the fight result the tap sets index 2 first, then BcakHomeClick runs and
                    // the overlay is destroyed.
                    UIEventListener uGet = GuideContainer(guideContainer, 290.0f, -260.0f, 144, 66, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        Cf.GUIDE_STEP_IDX = 2;
                        tfight.BcakHomeClick(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }
                    };
                }
            }
        
        }
        else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_eight)
        {
            // Step_eight, Step_eight_two and the Step_seventeen_one to Step_seventeen_three
            // branches test only Cf.GUIDE_STEP, without Cf.IsHaveGuide.
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                if ("UFightResult".Equals(_obj.GetType().Name))
                {
                    UFightResult tfight = (UFightResult)_obj;

                    UIEventListener uGet = GuideContainer(guideContainer, 290.0f, -260.0f, 144, 66, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        Cf.GUIDE_STEP_IDX = 2;
                        tfight.BcakHomeClick(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }
                    };
                }
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_eight_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_eight_one)
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                if ("UGuide".Equals(_obj.GetType().Name))
                {
                    // Detail view over an 82 by 272 target on the UGuide window; the tap moves to
                    // step 2 and calls UpdateGuide.
                    UIEventListener uSelect = GuideContainerDetailedView(guideContainer, -76.0f, 105.0f, 82, 272, 12, true, string.Empty, 1);
                    guideContainer.RegisterDelay(delegate()
                    {
                        RgContainer tCont = RgCreator.CreateContainer(guideContainer, "tCont", 0.0f, 0.0f, 0, 0.0f);
                        tCont.SetPanel(false).depth = 15;
                        tCont.SetPanel(false).sortingOrder = 15;

                        RgLabel ltSelect = RgCreator.CreateText(tCont, Lang.inst().Get(2, 461), 0, -256, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                        ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);
                        uSelect.onClick += delegate(GameObject _go)
                        {
                            if (guideContainer != null)
                            {
                                UtilG.Destory<RgContainer>(guideContainer);
                            }

                            Cf.GUIDE_STEP_IDX = 2;
                            UI.instance.uMain.UpdateGuide();
                        };

                    }, tUpDat);
                }
            }
        }
        else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_eight_two)
        {            
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                if ("UFightResult".Equals(_obj.GetType().Name))
                {
                    UFightResult tfight = (UFightResult)_obj;

                    UIEventListener uGet = GuideContainer(guideContainer, 290.0f, -260.0f, 144, 66, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        Cf.GUIDE_STEP_IDX = 2;
                        tfight.BcakHomeClick(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }
                    };
                }
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_seventeen) && Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen)
        {
            if (Cf.GUIDE_STEP_IDX == 2)
            {
                // The tap on (380, -268) removes the PK window, shows the background and the
                // defense window, then sets step 3 and calls UpdateGuide.
                UIEventListener uGo = GuideContainer(guideContainer, 380.0f, -268.0f, 240.0f, 140.0f, 6, true, 3);
                uGo.onClick += delegate(GameObject _go)
                {
                    if (guideContainer != null)
                    {
                        UtilG.Destory<RgContainer>(guideContainer);
                    }

                    UI.instance.uMain.RemoveWinPk();
                    UI.instance.uMain.UpdateUBg();

                    UI.instance.uMain.UpdateWinDefense();

                    Cf.GUIDE_STEP_IDX = 3;
                    UI.instance.uMain.UpdateGuide();
                };              
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_eighteen) && Cf.GUIDE_STEP == Cf.GuideStep.Step_eighteen)
        {
            // Steps 2 and 3 share one home-menu target. Here RegulateAdapter and the target are
            // applied without a class-name check, and the tap opens the magic shop over the
            // background, plays a sound and removes the start screen.
            if (Cf.GUIDE_STEP_IDX == 2 || Cf.GUIDE_STEP_IDX == 3)//镜头到了法术店 (第2步) 或回到主城: 手指指菜单
            {
                guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                UIEventListener uGet = GuideContainer(guideContainer, -50.0f, -269.0f, 100, 90, 7, true, 3);
                uGet.onClick += delegate(GameObject _go)
                {
                    if (guideContainer != null)
                    {
                        UtilG.Destory<RgContainer>(guideContainer);
                    }

                    mRt.UpdateUBg();
                    mRt.UpdateWinMagicShop();
                    Sound.instance.Play("internalSound/Effect/main_building_open_jujiuwu");
                    mRt.RemoveInitial();
                };
            }
        }
        else if ( Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_one)
        {
            if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("EHomeScene".Equals(_obj.GetType().Name))
                {
                    EHomeScene tHome = (EHomeScene)_obj;

                    if ((tHome != null) && EHomeScene.instance != null)
                    {   
                        // Targets the YuShenTan building with z moved by -20 before projection; y
                        // keeps the model's own value here.
                        Vector3 vBuild = EHomeScene.instance.mBuildDic[Cf.BuildEnum.YuShenTan].mModelGo.transform.localPosition;
                        //★:点击位置
                        vBuild.z = vBuild.z - 20;

                        Vector2 tPos = Cam.instance.cameraScene.WorldToScreenPoint(vBuild);
                        Vector2 vSc = NGUIMath.ScreenToPixels(tPos, guideContainer.tf);

                        UIEventListener uGet = GuideContainer(guideContainer, vSc.x, vSc.y, 100, 100, 7, true, 3);
                        uGet.onClick += delegate(GameObject _go)
                        {
                            tHome.ClickGuideHouse(Cf.BuildEnum.YuShenTan, true, false, null);

                            if (guideContainer != null)
                            {
                                UtilG.Destory<RgContainer>(guideContainer);
                            }

                            // After ClickGuideHouse this flow calls UpdateGuide, where
                            // Step_seventeen_two calls DoCompulsionGuide.
                            UI.instance.uMain.UpdateGuide();
                        };
                    }
                }

                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, 20.0f, -269.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        mRt.UpdateUBg();
                        // The home-menu tap opens the pet resolve window over the background.
                        mRt.UpdateWinPetResolve();
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                guideContainer.Z = -700.0f;
                // Steps 3 to 5 are detail views that each set the next index and call UpdateGuide.
                // The prompt container uses depth 8, or 10 when the overlay depth is 9.
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, 220.0f, 196.0f, 418.0f, 86.0f, 7, true, string.Empty, 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgContainer tCont = RgCreator.CreateContainer(guideContainer, "tCont", 0.0f, 0.0f, 0, 0.0f);
                    tCont.SetPanel(false).depth = 8;
                    tCont.SetPanel(false).sortingOrder = 8;

                    RgLabel ltSelect = RgCreator.CreateText(tCont, Lang.inst().Get(2, 461), 0, -256, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 4;
                        UI.instance.uMain.UpdateGuide();
                    };

                }, tUpDat);
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                guideContainer.Z = -700.0f;
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, 224.0f, 120.0f, 414.0f, 64.0f, 7, true, string.Empty, 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgContainer tCont = RgCreator.CreateContainer(guideContainer, "tCont", 0.0f, 0.0f, 0, 0.0f);
                    tCont.SetPanel(false).depth = 8;
                    tCont.SetPanel(false).sortingOrder = 8;

                    RgLabel ltSelect = RgCreator.CreateText(tCont, Lang.inst().Get(2, 461), 0, -256, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 5;
                        UI.instance.uMain.UpdateGuide();
                    };

                }, tUpDat);
            }
            else if (Cf.GUIDE_STEP_IDX == 5)
            {
                guideContainer.Z = -700.0f;
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, -234.0f, 38.0f, 420.0f, 414.0f, 9, true, string.Empty, 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgContainer tCont = RgCreator.CreateContainer(guideContainer, "tCont", 0.0f, 0.0f, 0, 0.0f);
                    tCont.SetPanel(false).depth = 10;
                    tCont.SetPanel(false).sortingOrder = 10;

                    RgLabel ltSelect = RgCreator.CreateText(tCont, Lang.inst().Get(2, 461), 0, -256, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 6;
                        UI.instance.uMain.UpdateGuide();
                    };

                }, tUpDat);
            }
            else if (Cf.GUIDE_STEP_IDX == 6)
            {
                
            }
        }
        else if ( Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_two)
        {
            if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("EHomeScene".Equals(_obj.GetType().Name))
                {
                    EHomeScene tHome = (EHomeScene)_obj;

                    if ((tHome != null) && EHomeScene.instance != null)
                    {
                        Vector3 vBuild = EHomeScene.instance.mBuildDic[Cf.BuildEnum.YuShenTan].mModelGo.transform.localPosition;
                        //★:点击位置
                        vBuild.z = vBuild.z - 20;

                        Vector2 tPos = Cam.instance.cameraScene.WorldToScreenPoint(vBuild);
                        Vector2 vSc = NGUIMath.ScreenToPixels(tPos, guideContainer.tf);

                        UIEventListener uGet = GuideContainer(guideContainer, vSc.x, vSc.y, 100, 100, 7, true, 3);
                        uGet.onClick += delegate(GameObject _go)
                        {
                            tHome.ClickGuideHouse(Cf.BuildEnum.YuShenTan, true, false, null);

                            if (guideContainer != null)
                            {
                                UtilG.Destory<RgContainer>(guideContainer);
                            }

                            // Here the building tap hands on to DoCompulsionGuide with the home
                            // menu.
                            GuideManager.DoCompulsionGuide(UI.instance.uMain.uHomeMenu, UI.instance.uMain);
                        };
                    }
                }

                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -100.0f, -269.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        mRt.UpdateUBg();
                        mRt.UpdateWinPetFuse();
                    };
                }

                if ("UWinPetResolve".Equals(_obj.GetType().Name))//★:关闭  必须存在
                {
                    UWinPetResolve tPetR = (UWinPetResolve)_obj;

                    // Close button at (419, 280) with a mirrored finger; the tap forwards to
                    // CloseWin and removes the overlay.
                    UIEventListener uSelect = GuideContainer(guideContainer, 419.0f, 280.0f, 72, 72, 7, true, 2);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        tPetR.CloseWin(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                // Step 3 opens a 74 by 74 hole at (63, 177) without changing guideContainer's z.
                GuideContainerStyle(guideContainer, 63.0f, 177.0f, 74, 74, 7, false, 1);
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                guideContainer.Z = -700.0f;
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, -232.0f, 108.0f, 418.0f, 86.0f, 7, true, string.Empty, 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgContainer tCont = RgCreator.CreateContainer(guideContainer, "tCont", 0.0f, 0.0f, 0, 0.0f);
                    tCont.SetPanel(false).depth = 8;
                    tCont.SetPanel(false).sortingOrder = 8;

                    RgLabel ltSelect = RgCreator.CreateText(tCont, Lang.inst().Get(2, 461), 0, -256, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // This last tap calls UpdateGuide without raising the index.
                        UI.instance.uMain.UpdateGuide();
                    };

                }, tUpDat);
            }            
        }
        else if ( Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_three)
        {
            // Step 1 walks back from several windows. Closing level select or the under-city
            // window starts the world map guide, the world map back button resets the scene
            // camera, and closing the task window blocks the screen and sends the home scene to
            // the ShiLianTa building.
            if (Cf.GUIDE_STEP_IDX == 1)
            {
                if ("UWinSelectLevels".Equals(_obj.GetType().Name))
                {
                    UWinSelectLevels tUSLevels = (UWinSelectLevels)_obj;

                    UIEventListener uGo = GuideContainer(guideContainer, 420f, 290f, 72, 72, 7, true, 2);
                    uGo.onClick += delegate(GameObject _go)
                    {
                        tUSLevels.CloseWin(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        GuideManager.DoCompulsionGuide(UI.instance.uMain.uWorldMap, UI.instance.uMain);
                    };
                }

                if ("UWinUnderCity".Equals(_obj.GetType().Name))
                {
                    UtilG.Log("UWinUnderCity============SetNoCompulsionGuide===========>>>>>>");
                    UWinUnderCity uC = (UWinUnderCity)_obj;

                    UIEventListener uGo = GuideContainer(guideContainer, 417, 288, 72, 72, 7, true, 2);
                    uGo.onClick += delegate(GameObject _go)
                    {
                        uC.CloseWin(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        GuideManager.DoCompulsionGuide(UI.instance.uMain.uWorldMap, UI.instance.uMain);
                    };
                }

                if ("UWorldMap".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.BottomLeft);
                    UWorldMap uWmap = (UWorldMap)_obj;
                    // Back button at (-390, -270), 10 units higher than the Step_eleven one, with
                    // vct 6 flipping the finger about X.
                    UIEventListener uGo = GuideContainer(guideContainer, -390.0f, -270f, 146.0f, 72.0f, 7, true, 6);
                    uGo.onClick += delegate(GameObject _go)
                    {
                        uWmap.BackClick(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cam.instance.InitSenceCamPos();
                    };
                }

                if ("UWinTask".Equals(_obj.GetType().Name))//★:关闭  必须存在
                {
                    UWinTask tTask = (UWinTask)_obj;

                    UIEventListener uSelect = GuideContainer(guideContainer, 419.0f, 280.0f, 72, 72, 7, true, 2);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        tTask.CloseWin(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cam.instance.InitSenceCamPos();
                        // ShelterGuide builds a new blocker right after this handler removes the
                        // overlay, so the screen stays blocked while ClickGuideHouse runs.
                        GuideManager.ShelterGuide();

                        if (EHomeScene.instance != null)
                        {
                            EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.ShiLianTa, true, false, null);
                        }
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 2)
            {
                if ("EHomeScene".Equals(_obj.GetType().Name))
                {
                    EHomeScene tHome = (EHomeScene)_obj;

                    if ((tHome != null) && EHomeScene.instance != null)
                    {
                        Vector3 vBuild = EHomeScene.instance.mBuildDic[Cf.BuildEnum.ShiLianTa].mModelGo.transform.localPosition;
                        //★:点击位置
                        vBuild.y = -20.0f;
                        vBuild.z = vBuild.z + 25;

                        Vector2 tPos = Cam.instance.cameraScene.WorldToScreenPoint(vBuild);
                        Vector2 vSc = NGUIMath.ScreenToPixels(tPos, guideContainer.tf);

                        UIEventListener uGet = GuideContainer(guideContainer, vSc.x, vSc.y, 100, 100, 7, true, 3);
                        uGet.onClick += delegate(GameObject _go)
                        {
                            tHome.ClickGuideHouse(Cf.BuildEnum.ShiLianTa, true, false, null);

                            if (guideContainer != null)
                            {
                                UtilG.Destory<RgContainer>(guideContainer);
                            }

                            UI.instance.uMain.UpdateGuide();
                        };
                    }
                }

                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -50.0f, -269.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        // The tap sends the "tower" request with an empty query instead of opening
                        // a window here.
                        RgNetwork.SendHttp(mRt, "tower", string.Empty, 0);
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 3)
            {
                guideContainer.Z = -700.0f;
                // Steps 3 to 5 are detail views over the tower window that move the index to 4, 5
                // and 6 in turn.
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, -148.0f, 32.0f, 578.0f, 468.0f, 7, true, string.Empty, 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgContainer tCont = RgCreator.CreateContainer(guideContainer, "tCont", 0.0f, 0.0f, 0, 0.0f);
                    tCont.SetPanel(false).depth = 8;
                    tCont.SetPanel(false).sortingOrder = 8;

                    RgLabel ltSelect = RgCreator.CreateText(tCont, Lang.inst().Get(2, 461), 0, -256, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 4;
                        UI.instance.uMain.UpdateGuide();
                    };

                }, tUpDat);
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                guideContainer.Z = -700.0f;
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, 308.0f, 114.0f, 248.0f, 162.0f, 7, true, string.Empty, 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgContainer tCont = RgCreator.CreateContainer(guideContainer, "tCont", 0.0f, 0.0f, 0, 0.0f);
                    tCont.SetPanel(false).depth = 8;
                    tCont.SetPanel(false).sortingOrder = 8;

                    RgLabel ltSelect = RgCreator.CreateText(tCont, Lang.inst().Get(2, 461), 0, -256, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 5;
                        UI.instance.uMain.UpdateGuide();
                    };

                }, tUpDat);
            }
            else if (Cf.GUIDE_STEP_IDX == 5)
            {
                guideContainer.Z = -700.0f;
                UIEventListener uSelect = GuideContainerDetailedView(guideContainer, 306.0f, -80.0f, 248.0f, 200.0f, 7, true, string.Empty, 1);
                guideContainer.RegisterDelay(delegate()
                {
                    RgContainer tCont = RgCreator.CreateContainer(guideContainer, "tCont", 0.0f, 0.0f, 0, 0.0f);
                    tCont.SetPanel(false).depth = 8;
                    tCont.SetPanel(false).sortingOrder = 8;

                    RgLabel ltSelect = RgCreator.CreateText(tCont, Lang.inst().Get(2, 461), 0, -256, 24, 30, UIWidget.Pivot.Center, 0, 0xfadce2ff);
                    ltSelect.SetTweenTowardAlpha(0.1f, 1.0f);
                    uSelect.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 6;
                        UI.instance.uMain.UpdateGuide();
                    };

                }, tUpDat);
            }
            else if (Cf.GUIDE_STEP_IDX == 6)
            {
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_nineteen) && Cf.GUIDE_STEP == Cf.GuideStep.Step_nineteen)
        {
            UtilG.Log("【新手引导15】==============================》》》》》》》》》");
            // Step 1 and step 3 are separate if statements rather than else-if, though only one
            // can hold for a given index.
            if (Cf.GUIDE_STEP_IDX == 1 && "UWorldMap".Equals(_obj.GetType().Name))//地下城开启: 先在地图上对白
            {
                UI.instance.uMain.UpdateGuide();
            }
            if (Cf.GUIDE_STEP_IDX == 3)
            {
                if ("UWorldMap".Equals(_obj.GetType().Name))
                {
                    UWorldMap tWdM = (UWorldMap)_obj;

                    // Same world map offset as in DoGuide before the under-city target is placed.
                    guideContainer.SetPos(new Vector3((960.0f - Cf.screenToAppWidth) / 2.0f, (640.0f - Cf.screenToAppHeight) / 2.0f, 0), false);

                    UIEventListener tGo = GuideContainer(guideContainer, -244.0f, -160.0f, 240, 140, 6, true, 1);
                    // Parameter 1 is set on the listener before CitySelectClick receives the
                    // tapped object; then the under-city window opens and the scene camera resets.
                    tGo.parameter = 1;
                    tGo.onClick += delegate(GameObject _go)
                    {
                        tWdM.CitySelectClick(_go);

                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        UI.instance.uMain.UpdateWinUnderCity();
                        Cam.instance.InitSenceCamPos();
                    };
                }
            }
        }
        else if (Cf.IsHaveGuide(Cf.GuideStep.Step_twenty) && Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty)
        {            
            // Steps 2 and 3 share the home-menu target. The tap sets step 4 and calls UpdateGuide
            // before opening the tavern.
            if (Cf.GUIDE_STEP_IDX == 2 || Cf.GUIDE_STEP_IDX == 3)//镜头到了酒馆 (第2步) 或回到主城: 手指指菜单
            {
                if ("UHomeMenu".Equals(_obj.GetType().Name))
                {
                    guideContainer.RegulateAdapter(UIWidget.Pivot.Bottom);
                    UIEventListener uGet = GuideContainer(guideContainer, -50.0f, -267.0f, 100, 90, 7, true, 3);
                    uGet.onClick += delegate(GameObject _go)
                    {
                        if (guideContainer != null)
                        {
                            UtilG.Destory<RgContainer>(guideContainer);
                        }

                        Cf.GUIDE_STEP_IDX = 4;
                        UI.instance.uMain.UpdateGuide();

                        mRt.UpdateWinTavern();
                    };
                }
            }
            else if (Cf.GUIDE_STEP_IDX == 4)
            {
                // Step 4 casts _obj to UWinTavern without checking its class name, so it expects
                // the tavern window; any other object makes the cast throw InvalidCastException.
                UWinTavern tTav = (UWinTavern)_obj;
 
                UIEventListener uGet = GuideContainer(guideContainer, 248, -42, 100, 90, 7, true, 1);
                uGet.onClick += delegate(GameObject _go)
                {                    
                    tTav.ClickGoBtn(_go);
                    
                    if (guideContainer != null)
                    {
                        UtilG.Destory<RgContainer>(guideContainer);
                    }

                    // Index 5 is set after ClickGoBtn has run and the overlay has been removed.
                    Cf.GUIDE_STEP_IDX = 5;
                };
            }
        }
    }
}
}

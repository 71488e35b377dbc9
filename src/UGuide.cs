/*
 * Runs the intro guide cartoon: up to ten comic frames drawn into CartoonCont, each shown first as
 * a timed, animated build-up with sounds from Sound.instance.PlayGuide and then as a static
 * complete frame. Init reads a PlayerPrefs marker keyed by KDATA_PASSWORD plus Dt.inst.dCub.i and
 * checks the Cf guide flags to decide whether to play the cartoon or go straight to NextScene.
 * PlayCartoon rebuilds the containers for the current CartoonIdx and mIsNextCartoon pair, then
 * adds a full-screen click layer and a skip button. Clicks and the timed NextCartoonDelegate both
 * go through ClickNextCartoon, which advances that pair. Finishing frame 6 or pressing skip writes
 * the marker and opens the summon screen with PlayComplete as its callback; PlayComplete moves the
 * guide to its next step.
 */
#region using

using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

#endregion

namespace mivitia.VeldeTor
{
    public partial class UGuide : RgContainer
    {
        public const string PREF_GUIDE = "needGuide";

        /// <summary>
        /// Prefix of the PlayerPrefs key that records whether the cartoon was already seen. It is
        /// always combined with Dt.inst.dCub.i, so each value of that field gets its own marker.
        /// </summary>
        private const string KDATA_PASSWORD = "cartoon";
        private List<Scene> sceneList = new List<Scene>();
        private List<Scene> sceneFinList = new List<Scene>();
        private UMain mRt;
        private RgContainer mCont;
        /// <summary>
        /// Current frame, from 1 to 10. PlayCartoon's switch maps it to a drawing method, and the
        /// methods are not called in the order of their names.
        /// </summary>
        private int CartoonIdx = 1;
        private RgContainer CartoonCont;
        private RgContainer TxtCont;
        private float fltW;
        private float fltH;
        /// <summary>
        /// Checked at the start of ClickNextCartoon; while it is false, both clicks and timed
        /// auto-advances are ignored.
        /// </summary>
        private bool IsClick = true;
        /// <summary>
        /// False means the current frame is still its animated build-up. True means the static ADD
        /// version is showing, or the animation has finished, so the next advance moves on to the
        /// next CartoonIdx.
        /// </summary>
        private bool mIsNextCartoon;
        private bool IsInitScene;
        /// <summary>
        /// Sound currently playing for a frame. It is kept so that ClickNextCartoon can pause it
        /// when the user leaves the frame early.
        /// </summary>
        private ESound mEsound;
        public UGuide()
            : base()
        {

        }

        /// <summary>
        /// Must run before any cartoon method, because it sets mRt and creates mCont before
        /// InitData.
        /// </summary>
        public void Init(UMain _rt)
        {
            mRt = _rt;
            mCont = RgCreator.CreateContainer(this, "Cont", 0, 0);
            InitData();
            // An empty or missing value means no marker has been stored for this key yet.
            string ksd = PlayerPrefs.GetString(KDATA_PASSWORD + Dt.inst.dCub.i);
            if (Cf.IS_GUIDE)
            {
                // The cartoon plays only when guides are enabled, step one exists, and no marker
                // is stored. In every other case the flow goes straight to NextScene.
                if (string.IsNullOrEmpty(ksd) && Cf.IsHaveGuide(Cf.GuideStep.Step_one))
                {
                    CartoonIdx = 1;
                    if (Sound.instance != null)
                    {
                        Sound.instance.PlayHome(1F);
                        if (Sound.instance.HomeESound != null)
                        {
                            // Turns the home music down so that the cartoon's sounds stand out.
                            Sound.instance.HomeESound.audioSource.volume = 0.1F;
                        }
                    }
                    PlayCartoon();
                }
                else
                {
                    NextScene();
                }
            }
            else
            {
                NextScene();
            }
        }
        /// <summary>
        /// Draws the current frame from scratch. It destroys the previous CartoonCont and TxtCont,
        /// recreates them, and calls the drawing method for CartoonIdx: the animated version when
        /// mIsNextCartoon is false, the static ADD version when it is true.
        /// </summary>
        private void PlayCartoon()
        {
            if (CartoonCont != null)
            {
                UtilG.Destory(CartoonCont);
            }
            CartoonCont = RgCreator.CreateContainer(this, "CartoonCont", 0, 0);
            // Depth 50 and sorting order 30 put the cartoon panel above panels that use lower
            // values.
            CartoonCont.SetPanel(false).depth = 50;
            CartoonCont.SetPanel(false).sortingOrder = 30;
            UtilUI.CreateCoverLayer(CartoonCont);
            if (TxtCont != null)
            {
                TxtCont = UtilG.Destory(TxtCont);
            }
            TxtCont = RgCreator.CreateContainer(this, "TxtCont", 0, 0);
            // Scale factors against a 1280x800 reference layout, used to size the textures. For
            // example, a screenToAppWidth of 2560 gives fltW = 2, so a 300-wide texture is drawn
            // 600 wide.
            fltW = Cf.screenToAppWidth / 1280;
            fltH = Cf.screenToAppHeight / 800;
            switch (CartoonIdx)
            {
                case 1:
                    if (!mIsNextCartoon)
                    {
                        PlayCartoonOne();
                    }
                    else
                    {
                        PlayCartoonOneADD();
                    }
                    break;
                case 2:
                    if (!mIsNextCartoon)
                    {
                        PlayCartoonSeven();
                    }
                    else
                    {
                        PlayCartoonSevenADD();
                    }
                    break;
                case 3:
                    if (!mIsNextCartoon)
                    {
                        PlayCartoonTwo();
                    }
                    else
                    {
                        PlayCartoonTwoADD();
                    }
                    break;
                case 4:
                    if (!mIsNextCartoon)
                    {
                        PlayCartoonEight();
                    }
                    else
                    {
                        PlayCartoonEightADD();
                    }
                    break;
                case 5:
                    if (!mIsNextCartoon)
                    {
                        PlayCartoonNine();
                    }
                    else
                    {
                        PlayCartoonNineADD();
                    }
                    break;
                case 6:
                    if (!mIsNextCartoon)
                    {
                        ShowLabel();
                    }
                    else
                    {
                        ShowLabelADD();
                    }
                    break;
                // Index 7 adds no frame content; only the click layer and skip button below are
                // built.
                case 7:
                    break;
                case 8:
                    if (!mIsNextCartoon)
                    {
                        PlayCartoonFour();
                    }
                    else
                    {
                        PlayCartoonFourADD();
                    }
                    break;
                case 9:
                    if (!mIsNextCartoon)
                    {
                        PlayCartoonFive();
                    }
                    else
                    {
                        PlayCartoonFiveADD();
                    }
                    break;
                case 10:
                    if (!mIsNextCartoon)
                    {
                        PlayCartoonSix();
                    }
                    else
                    {
                        PlayCartoonSixADD();
                    }
                    break;
            }

            // Full-screen click target, oversized by 300 in each direction so it also covers the
            // screen edges. Any click on it advances the cartoon through ClickNextCartoon.
            RgSprite tSp = RgCreator.CreateSprite(CartoonCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 20);
            tSp.SetStyle(UIBasicSprite.Type.Sliced);
            tSp.SetWH(Cf.screenToAppWidth + 300, Cf.screenToAppHeight + 300);
            tSp.SetColor(0x00000001);
            tSp.GetEventLis().onClick += ClickNextCartoon;

            // Skip button at depth 30, above the click layer at depth 20, so a click on it reaches
            // ClickSkipBtn rather than ClickNextCartoon. RegulateAdapter anchors it to the
            // top-right corner.
            RgSprite tSkipBtn = RgCreator.CreateSprite(CartoonCont, "internalNGUI/Atlas/Base/Base", "skip", 390, 280, 30, UIWidget.Pivot.Center, 0);
            tSkipBtn.GetEventLis().onClick += ClickSkipBtn;
            tSkipBtn.RegulateAdapter(UIWidget.Pivot.TopRight);
        }

        private void ClickSkipBtn(GameObject _go)
        {
            // Does nothing once IsInitScene is set.
            if (IsInitScene)
                return;
            // Stores the seen marker under the same key that Init reads, so the later check in
            // Init sees a stored value.
            PlayerPrefs.SetString(KDATA_PASSWORD + Dt.inst.dCub.i, Dt.inst.dCub.i);
            UtilG.Destory(CartoonCont);
            UtilG.Destory(TxtCont);
            if (ESummon.instance != null)
            {
                // Clears any summon message that is already open before a new summon screen is
                // created.
                ESummon.instance.DestoryMessage();
            }
            // Skipping ends the cartoon the same way as finishing frame 6: the summon screen opens
            // with PlayComplete as its callback. CartoonIdx is left unchanged.
            ESummon.Create(null, UI.instance.uMain, null, PlayComplete, Cf.BuildEnum.Summon);

            EHomeScene.instance.UpdateSilverInBuild(Dt.inst.dCsb.s);
        }
        /// <summary>
        /// Schedules an automatic advance on CartoonCont, after 5 seconds by default. Passing null
        /// to ClickNextCartoon means no button click sound is played.
        /// </summary>
        private void NextCartoonDelegate(float _flt = 5f)
        {
            CartoonCont.RegisterDelay(() =>
            {
                ClickNextCartoon(null);
            }, _flt);
        }
        /// <summary>
        /// Builds a next-page flag in the bottom-right corner, mirrored by a 180° turn around Y,
        /// with its scale pulsing back and forth between 1.5 and 1.
        /// </summary>
        private void AddNextBtn()
        {
            RgSprite SprNext = RgCreator.CreateSprite(CartoonCont, "internalNGUI/Atlas/Base/Base", "flag_1", 444, -280, 10);
            SprNext.SetScale(0.6F);
            SprNext.SetColor(0xFFB900FF);
            SprNext.tf.eulerAngles = new Vector3(0, 180, 0);
            SprNext.RegulateAdapter(UIWidget.Pivot.BottomRight);
            SprNext.SetTweenScale(1.5F, 1F, UITweener.Style.PingPong);

        }

        /// <summary>
        /// Single step function for the cartoon state. For frames other than 6 and 10, the first
        /// call switches to the static version of the same frame, and the next call resets the flag
        /// and moves CartoonIdx up by one. Because the animated methods set mIsNextCartoon to true
        /// themselves, their auto-advance skips the static version. For example, PlayCartoonOne
        /// finishes, sets the flag, and 5 s later this call moves to CartoonIdx 2.
        /// </summary>
        private void ClickNextCartoon(GameObject _go)
        {
            UtilG.Log("点击了============CartoonIdx===============" + CartoonIdx + "===========》》》》》》》》》》》");
            UtilG.Log("mIsNextCartoon===============================" + mIsNextCartoon);
            if (!IsClick)
                return;
            if (_go != null)
            {
                // Only real clicks, where _go is not null, play the button sound; timed advances
                // stay silent.
                Sound.instance.Play("internalSound/UI/UI_button002");
            }
            // Stops the current frame's sound so that it does not overlap the next frame.
            if (mEsound != null)
            {
                mEsound.Pause();
                mEsound = null;
            }
            // Last frame: the first pass shows the static version, and the second pass goes to
            // NextScene, stores the marker and removes the cartoon.
            if (CartoonIdx >= 10)
            {
                if (mIsNextCartoon)
                {
                    NextScene();
                    PlayerPrefs.SetString(KDATA_PASSWORD + Dt.inst.dCub.i, Dt.inst.dCub.i);
                    UtilG.Destory(CartoonCont);
                }
                else
                {
                    mIsNextCartoon = true;
                    PlayCartoon();
                }
            }
            else
            {
                if (Sound.instance != null)
                {
                    // Keeps the overall volume low while the cartoon frames are playing.
                    Sound.instance.Volume = 0.1F;
                }
                // Frame 6 ends the first part of the cartoon: its second pass removes CartoonCont
                // and opens the summon screen instead of drawing frame 7.
                if (CartoonIdx == 6)
                {
                    if (mIsNextCartoon)
                    {
                        // Moves CartoonIdx to 7 without calling PlayCartoon; the summon screen
                        // takes over from here.
                        CartoonIdx++;
                        if (mEsound != null)
                        {
                            mEsound.Pause();
                            mEsound = null;
                        }
                        CartoonCont = UtilG.Destory(CartoonCont);
                        ESummon.Create(null, UI.instance.uMain, null, PlayComplete, Cf.BuildEnum.Summon);
                        EHomeScene.instance.UpdateSilverInBuild(Dt.inst.dCsb.s);
                    }
                    else
                    {
                        mIsNextCartoon = true;
                        PlayCartoon();
                    }
                }
                else
                {
                    // When leaving index 7, any open summon message is removed before advancing.
                    if (CartoonIdx == 7)
                    {
                        if (ESummon.instance != null)
                        {
                            ESummon.instance.DestoryMessage();
                        }
                    }
                    if (mIsNextCartoon)
                    {
                        mIsNextCartoon = false;
                        CartoonIdx++;
                    }
                    else
                    {
                        mIsNextCartoon = true;
                    }
                    PlayCartoon();
                }
            }
        }
        /// <summary>
        /// Callback handed to the summon screen. It clears the cartoon and stores the marker. When
        /// the guide is still at step one, it sets GUIDE_STEP_IDX to 1 and asks uMain to refresh
        /// the guide.
        /// </summary>
        private void PlayComplete()
        {
            UtilG.Log("动画播放完回调===========CartoonIdx=======" + CartoonIdx + "=========>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            UtilG.Destory(CartoonCont);
            PlayerPrefs.SetString(KDATA_PASSWORD + Dt.inst.dCub.i, Dt.inst.dCub.i);
            //第一个新手引导完之后进行第二个新手引导
            if (Cf.IS_GUIDE && Cf.IsHaveGuide(Cf.GuideStep.Step_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_one)
            {               
                Cf.GUIDE_STEP_IDX = 1;
                UI.instance.uMain.UpdateGuide();
            }
        }

        /// <summary>
        /// Animated frame for index 1. Two oversized rotated sprites cover the areas above y 242
        /// and below y -169, which leaves a slanted strip of the background texture showing between
        /// them. The container starts 50 units up and tweens toward (0,0).
        /// </summary>
        private void PlayCartoonOne()
        {
            RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont, "tRgCont", 0, 0, 5);
            RgTexture tLine = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_1_1", "cartoon_1_1", 0, 0, 0);
            tLine.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
            RgContainer tCont = RgCreator.CreateContainer(tRgCont, "tCont", 0, 50, 1);

            RgSprite tSp = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "bg_white", 59, 242, 0, UIWidget.Pivot.Bottom, 0F);
            tSp.SetStyle(UIBasicSprite.Type.Sliced);
            tSp.SetWH(Cf.screenToAppWidth * 3, Cf.screenToAppHeight * 3);
            tSp.SetColor(0xFF);
            tSp.tf.eulerAngles = new Vector3(0, 0, 3.5F);

            RgSprite tSp_1 = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "bg_white", -124, -169, 0, UIWidget.Pivot.Top, 0F);
            tSp_1.SetStyle(UIBasicSprite.Type.Sliced);
            tSp_1.SetWH(Cf.screenToAppWidth * 3, Cf.screenToAppHeight * 3);
            tSp_1.SetColor(0xFF);
            tSp_1.tf.eulerAngles = new Vector3(0, 0, 7.4F);
            tCont.SetTweenTowardPos(0, 0, 5);
            // One second in, the guide text label is created and filled through SetLabelPlayText.
            CartoonCont.RegisterDelay(() =>
            {
                RgLabel tLabel = RgCreator.CreateText(CartoonCont, string.Empty, -230, -275, 7, 30, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
                tLabel.SetMaxWidth(1000);
                string sd = Lang.inst().Get(LangTypeG.ID_GUIDE1);
                SetLabelPlayText(tLabel, sd);
                // Waits 0.05 s per character of the guide text before arming the 5 s auto-advance.
                // For example, a 40-character text waits 2 s, so the advance fires 7 s after the
                // label appears.
                CartoonCont.RegisterDelay(() =>
                {
                    mIsNextCartoon = true;
                    NextCartoonDelegate();
                }, 0.05F * sd.Length);
            }, 1);
        }

        /// <summary>
        /// Static version of frame 1. It is the same layout with the strip container already at
        /// (0,0) and the full text set directly, followed by the auto-advance.
        /// </summary>
        private void PlayCartoonOneADD()
        {
            RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont, "tRgCont", 0, 0, 5);
            RgTexture tLine = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_1_1", "cartoon_1_1", 0, 0, 0);
            tLine.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
            RgContainer tCont = RgCreator.CreateContainer(tRgCont, "tCont", 0, 0, 1);
            RgSprite tSp = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "bg_white", 59, 242, 0, UIWidget.Pivot.Bottom, 0F);
            tSp.SetStyle(UIBasicSprite.Type.Sliced);
            tSp.SetWH(Cf.screenToAppWidth * 3, Cf.screenToAppHeight * 3);
            tSp.SetColor(0xFF);
            tSp.tf.eulerAngles = new Vector3(0, 0, 3.5F);

            RgSprite tSp_1 = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "bg_white", -124, -169, 0, UIWidget.Pivot.Top, 0F);
            tSp_1.SetStyle(UIBasicSprite.Type.Sliced);
            tSp_1.SetWH(Cf.screenToAppWidth * 3, Cf.screenToAppHeight * 3);
            tSp_1.SetColor(0xFF);
            tSp_1.tf.eulerAngles = new Vector3(0, 0, 7.4F);
            RgLabel tLabel = RgCreator.CreateText(tRgCont, Lang.inst().Get(LangTypeG.ID_GUIDE1), -230, -275, 7, 30, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
            tLabel.SetMaxWidth(1000);
            mIsNextCartoon = true;
            NextCartoonDelegate();
        }

        /// <summary>
        /// Animated frame for index 3. A texture slides up from one screen height below to y 0.
        /// After 0.3 s the hero texture bounces in on scale and depth, and the sound c001 starts.
        /// </summary>
        private void PlayCartoonTwo()
        {
            RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont, "tRgCont", 0, 0, 5);

            RgSprite tSp = RgCreator.CreateSprite(tRgCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 0, UIWidget.Pivot.Center, 0F);
            tSp.SetStyle(UIBasicSprite.Type.Sliced);
            tSp.SetWH(Cf.screenToAppWidth * 2, Cf.screenToAppHeight * 2);
            tSp.SetColor(0xFF);

            RgTexture tLine = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_2_11", "cartoon_2_11", -Cf.screenToAppWidth / 2, -Cf.screenToAppHeight, 0, UIWidget.Pivot.Left);
            tLine.SetWH(tLine.Width * fltW, tLine.Height * fltH);
            tLine.SetTweenTowardPos(-Cf.screenToAppWidth / 2, 0, 0.2F);
            float tflt = 0;
            CartoonCont.RegisterDelay(() =>
            {
                RgTexture tHero = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_2_12", "cartoon_2_12", -Cf.screenToAppWidth / 2, 0, 1, UIWidget.Pivot.Left);
                tHero.SetWH(tHero.Width * fltW, tHero.Height * fltH);
                mEsound = Sound.instance.PlayGuide("c001");
                if (mEsound != null)
                {
                    // The wait before the auto-advance follows the sound's clip length through
                    // UtilG.FloatOne. When PlayGuide returns null, the wait falls back to 0.5 s.
                    tflt = UtilG.FloatOne(mEsound.audioSource.clip.length);
                }
                else
                {
                    tflt = 0.5F;
                }
                // Starts enlarged and pushed back in z, then tweens back to scale 1 so the texture
                // appears to drop into place.
                tHero.SetScale(1.5F);
                tHero.tf.localPosition = new Vector3(-Cf.screenToAppWidth / 2, 0, -500);
                TweenScale tween = tHero.SetTweenTowardScale(1, 0.5F);
                tween.method = UITweener.Method.BounceIn;
                TweenPosition _pos = tHero.SetTweenPosZ(500, 0.5F);
                _pos.method = UITweener.Method.BounceIn;
                CartoonCont.RegisterDelay(() =>
                {
                    mIsNextCartoon = true;
                    NextCartoonDelegate();
                }, tflt);
            }, 0.3F);
        }
        /// <summary>
        /// Static version of frame 3, with both textures at their final positions. It does not set
        /// mIsNextCartoon, because the click that led here already set it to true.
        /// </summary>
        private void PlayCartoonTwoADD()
        {

            RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont, "tRgCont", 0, 0, 5);

            RgSprite tSp = RgCreator.CreateSprite(tRgCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 0, UIWidget.Pivot.Center, 0F);
            tSp.SetStyle(UIBasicSprite.Type.Sliced);
            tSp.SetWH(Cf.screenToAppWidth * 2, Cf.screenToAppHeight * 2);
            tSp.SetColor(0xFF);

            RgTexture tLine = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_2_11", "cartoon_2_11", -Cf.screenToAppWidth / 2, 0, 0, UIWidget.Pivot.Left);
            tLine.SetWH(tLine.Width * fltW, tLine.Height * fltH);
            RgTexture tHero = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_2_12", "cartoon_2_12", -Cf.screenToAppWidth / 2, 0, 1, UIWidget.Pivot.Left);
            tHero.SetWH(tHero.Width * fltW, tHero.Height * fltH);

            NextCartoonDelegate();
        }
        /// <summary>
        /// Timed chain, with each delay counted from the previous step: 0.2 s, red texture and
        /// sound c004; 0.5 s, blue texture; c004's length, cartoon_3_5 fades in over 1 s; 1 s,
        /// texture cartoon_3_16 and sound c005; 0.1 s, texture cartoon_3_18; 0.5 s, auto-advance is
        /// armed. If c004's length comes out as 2.0, the final texture appears at 3.8 s and the
        /// advance fires at 9.3 s.
        /// </summary>
        private void PlayCartoonThree()
        {
            RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont, "tRgCont", 0, 0, 5);

            RgSprite tSp = RgCreator.CreateSprite(tRgCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 0, UIWidget.Pivot.Center, 0F);
            tSp.SetStyle(UIBasicSprite.Type.Sliced);
            tSp.SetWH(Cf.screenToAppWidth * 2, Cf.screenToAppHeight * 2);
            tSp.SetColor(0xFF);

            RgTexture tLine = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_2_11", "cartoon_2_11", -Cf.screenToAppWidth / 2, 0, 0, UIWidget.Pivot.Left);
            tLine.SetWH(tLine.Width * fltW, tLine.Height * fltH);
            RgTexture tHero = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_2_12", "cartoon_2_12", -Cf.screenToAppWidth / 2, 0, 1, UIWidget.Pivot.Left);
            tHero.SetWH(tHero.Width * fltW, tHero.Height * fltH);
            RgTexture tBg = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_2_13", "cartoon_2_13", 0, 0, 2);
            tBg.SetWH(tBg.Width * fltW, tBg.Height * fltH);
            RgTexture tTopLine = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_2_14", "cartoon_2_14", 0, Cf.screenToAppHeight / 2, 3, UIWidget.Pivot.Top);
            tTopLine.SetWH(tTopLine.Width * fltW, tTopLine.Height * fltH);
            RgTexture tLeftLine = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_2_15", "cartoon_2_15", Cf.screenToAppWidth / 2, 0, 4, UIWidget.Pivot.Right);
            tLeftLine.SetWH(tLeftLine.Width * fltW, tLeftLine.Height * fltH);
            RgTexture tRightLine = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_2_16", "cartoon_2_16", Cf.screenToAppWidth / 2, 0, 5, UIWidget.Pivot.Right);
            tRightLine.SetWH(tRightLine.Width * fltW, tRightLine.Height * fltH);

            float tflt = 0;

            RgContainer tCont = RgCreator.CreateContainer(tRgCont, "CartoonCont", 0, 0, 6);
            RgTexture tBg_1 = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_1", "cartoon_3_1", 0, 0, 0);
            tBg_1.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
            RgTexture tHero_1 = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_12", "cartoon_3_12", -173, -54, 1);
            tHero_1.SetWH(tHero_1.Width * fltW, tHero_1.Height * fltH);

            CartoonCont.RegisterDelay(() =>
            {
                RgTexture tRed = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_13", "cartoon_3_13", -213, -29, 2);
                tRed.SetWH(tRed.Width * fltW, tRed.Height * fltH);
                TweenScale tween = tRed.SetTweenTowardScale(1, 0.5F);
                tween.method = UITweener.Method.BounceIn;
                TweenPosition _pos = tRed.SetTweenPosZ(500, 0.5F);
                _pos.method = UITweener.Method.BounceIn;
                mEsound = Sound.instance.PlayGuide("c004");
                if (mEsound != null)
                {
                    tflt = UtilG.FloatOne(mEsound.audioSource.clip.length);
                }
                else
                {
                    tflt = 0.5F;
                }
                // The tflt passed here is read when this call runs, after c004 has set it.
                CartoonCont.RegisterDelay(() =>
                {
                    RgTexture Blue = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_14", "cartoon_3_14", -144, -54, 2);
                    Blue.SetWH(Blue.Width * fltW, Blue.Height * fltH);
                    tween = Blue.SetTweenTowardScale(1, 0.5F);
                    tween.method = UITweener.Method.BounceIn;
                    _pos = Blue.SetTweenPosZ(500, 0.5F);
                    _pos.method = UITweener.Method.BounceIn;

                    CartoonCont.RegisterDelay(() =>
                    {
                        RgTexture tBg_2 = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_5", "cartoon_3_5", 0, 0, 3);
                        tBg_2.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
                        // Starts fully transparent and fades in to alpha 1.
                        tBg_2.SetAlpha(0);
                        tBg_2.SetTweenTowardAlpha(1, 1);
                        CartoonCont.RegisterDelay(() =>
                        {
                            RgTexture tGod = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_16", "cartoon_3_16", -270, 58, 5);
                            tGod.SetWH(tGod.Width * fltW, tGod.Height * fltH);
                            mEsound = Sound.instance.PlayGuide("c005");
                            if (mEsound != null)
                            {
                                tflt = UtilG.FloatOne(mEsound.audioSource.clip.length);
                            }
                            else
                            {
                                tflt = 0.5F;
                            }
                            tween = tGod.SetTweenTowardScale(1, 0.5F);
                            tween.method = UITweener.Method.BounceIn;
                            _pos = tGod.SetTweenPosZ(500, 0.5F);
                            _pos.method = UITweener.Method.BounceIn;

                            CartoonCont.RegisterDelay(() =>
                            {
                                RgTexture tMax = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_18", "cartoon_3_18", 292, -29, 5);
                                tMax.SetWH(tMax.Width * fltW, tMax.Height * fltH);
                                tween = tMax.SetTweenTowardScale(1, 0.5F);
                                tween.method = UITweener.Method.BounceIn;
                                _pos = tMax.SetTweenPosZ(500, 0.5F);
                                _pos.method = UITweener.Method.BounceIn;

                                CartoonCont.RegisterDelay(() =>
                                {
                                    mIsNextCartoon = true;
                                    NextCartoonDelegate();
                                }, 0.5F);
                            }, 0.1F);
                        }, 1);
                    }, tflt);
                }, 0.5F);
            }, 0.2F);
        }

        /// <summary>
        /// Complete static layout of the frame built by PlayCartoonThree, with every texture placed
        /// at once and no sounds.
        /// </summary>
        private void PlayCartoonThreeADD()
        {
            RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont, "tRgCont", 0, 0, 5);
            RgSprite tSp = RgCreator.CreateSprite(tRgCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 0, UIWidget.Pivot.Center, 0F);
            tSp.SetStyle(UIBasicSprite.Type.Sliced);
            tSp.SetWH(Cf.screenToAppWidth * 2, Cf.screenToAppHeight * 2);
            tSp.SetColor(0xFF);

            RgContainer tCont = RgCreator.CreateContainer(tRgCont, "CartoonCont", 0, 0, 6);
            RgTexture tBg_1 = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_1", "cartoon_3_1", 0, 0, 0);
            tBg_1.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
            RgTexture tHero_1 = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_12", "cartoon_3_12", -173, -54, 1);
            tHero_1.SetWH(tHero_1.Width * fltW, tHero_1.Height * fltH);

            RgTexture tRed = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_13", "cartoon_3_13", -213, -29, 2);
            tRed.SetWH(tRed.Width * fltW, tRed.Height * fltH);

            RgTexture Blue = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_14", "cartoon_3_14", -144, -54, 2);
            Blue.SetWH(Blue.Width * fltW, Blue.Height * fltH);

            RgTexture tBg_2 = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_5", "cartoon_3_5", 0, 0, 3);
            tBg_2.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);

            RgTexture tGod = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_16", "cartoon_3_16", -270, 58, 5);
            tGod.SetWH(tGod.Width * fltW, tGod.Height * fltH);

            RgTexture tMax = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/Guide/cartoon_3_18", "cartoon_3_18", 292, -29, 5);
            tMax.SetWH(tMax.Width * fltW, tMax.Height * fltH);

            NextCartoonDelegate();
        }

        /// <summary>
        /// Animated frame for index 8. After 0.5 s the first character texture appears with sound
        /// c007. After c007's length the second one appears with c008, and after c008's length the
        /// auto-advance is armed.
        /// </summary>
        private void PlayCartoonFour()
        {
            float tflt = 0;
            RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont, "tRgCont", 0, 0, 5);
            RgTexture tBg_1 = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_4_1", "cartoon_4_1", 0, 0, 0);
            tBg_1.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
            CartoonCont.RegisterDelay(() =>
            {
                RgTexture tMax = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_4_12", "cartoon_4_12", -142, 54, 1);
                tMax.SetWH(tMax.Width * fltW, tMax.Height * fltH);
                mEsound = Sound.instance.PlayGuide("c007");
                if (mEsound != null)
                {
                    tflt = UtilG.FloatOne(mEsound.audioSource.clip.length);
                }
                else
                {
                    tflt = 0.5F;
                }
                // tflt is read when RegisterDelay is called, so this delay uses c007's length and
                // the next one uses c008's.
                CartoonCont.RegisterDelay(() =>
                {
                    RgTexture tDark = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_4_13", "cartoon_4_13", 93, 192, 2);
                    tDark.SetWH(tDark.Width * fltW, tDark.Height * fltH);
                    mEsound = Sound.instance.PlayGuide("c008");
                    if (mEsound != null)
                    {
                        tflt = UtilG.FloatOne(mEsound.audioSource.clip.length);
                    }
                    else
                    {
                        tflt = 0.5F;
                    }
                    CartoonCont.RegisterDelay(() =>
                    {
                        mIsNextCartoon = true;
                        NextCartoonDelegate();
                    }, tflt);
                }, tflt);
            }, 0.5F);
        }

        /// <summary>
        /// Static version of frame 8, with both character textures shown at once and no sounds.
        /// </summary>
        private void PlayCartoonFourADD()
        {
            RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont, "tRgCont", 0, 0, 5);
            RgTexture tBg_1 = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_4_1", "cartoon_4_1", 0, 0, 0);
            tBg_1.SetWH(Cf.screenToAppWidth, Cf.screenToAppHeight);
            RgTexture tMax = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_4_12", "cartoon_4_12", -142, 54, 1);
            tMax.SetWH(tMax.Width * fltW, tMax.Height * fltH);

            RgTexture tDark = RgCreator.CreateTexture(tRgCont, "internalNGUI/Textures/Guide/cartoon_4_13", "cartoon_4_13", 93, 192, 2);
            tDark.SetWH(tDark.Width * fltW, tDark.Height * fltH);
            NextCartoonDelegate();
        }
    }
}

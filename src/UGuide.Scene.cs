/*
 * Runs one guide dialogue scene. Pending lines wait in sayList. Next moves the head line to the
 * front of sayFinList, rebuilds the chat container and label, sets portrait depths and colors by
 * the line's SayKind, plays its sound, and starts its named animation or effect. ClickNextSay
 * calls Next once the current text is showing (mIsSay); otherwise it shows the text first through
 * ShowSayText. GuideBack pushes the two newest shown lines back onto sayList so that Next replays
 * the previous one. When the lines run out, or on going back past the first line, control passes
 * to the owning guide's NextScene or BackScene, in most paths after Dispose.
 */
using System;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public partial class UGuide : RgContainer
    {

        #region inner class
        public partial class Scene
        {
            /// <summary>
            /// One scripted dialogue line, consumed by Next and re-read through sayFinList[0] by
            /// ShowSayText and the scene-end check.
            /// </summary>
            public class Say
            {
                /// <summary>
                /// Chooses the portrait layout, label position and width in Next, and the effect
                /// offset in ShowSayText. Undefined keeps the defaults.
                /// </summary>
                public Scene.SayKind sayKind;
                /// <summary>
                /// An empty content leaves the label blank, skips the sound and leaves mIsSay
                /// false, so the next click only reveals instead of advancing.
                /// </summary>
                public string content = string.Empty;
                /// <summary>
                /// Guide sound name; it is played only when content is also non-empty.
                /// </summary>
                public string sound = string.Empty;
                /// <summary>
                /// Only "PushEffect" and "PushEffectBegin" are acted on; any other value leaves the
                /// running effect as it is.
                /// </summary>
                public string effect = string.Empty;
                /// <summary>
                /// Compared against the animation names in Next; "GuideOneEnd" is checked when the
                /// list runs out, and "AnAlpha" also affects the left-speaker branch.
                /// </summary>
                public string action = string.Empty;
                /// <summary>
                /// Face strings in the form "type,texture", parsed by SetFaceList; an empty value
                /// leaves that side's face unchanged.
                /// </summary>
                public string leftFace = string.Empty;
                public string rightFace = string.Empty;
            }

            /// <summary>
            /// Parsed face spec: mType is the number before the comma, mTextureName the sprite
            /// name, and mX/mY the offsets from GetFacePos.
            /// </summary>
            public class FaceInfo
            {
                public float mX;
                public float mY;
                public int mType;
                public string mTextureName = string.Empty;
            }

            /// <summary>
            /// Undefined and any kind reached while mChatBg is null fall through every layout
            /// branch and keep the default values.
            /// </summary>
            public enum SayKind
            {
                Undefined,
                Left,
                Right,
                Center,
                Other,
            }

            #region private
            /// <summary>
            /// Back-button handler. It either rewinds one dialogue line or leaves the scene.
            /// </summary>
            void GuideBack(GameObject _go)
            {
                // With one or no shown line there is nothing to rewind, so it tries to return to
                // the previous scene. An empty, non-null sayFinList matches neither branch, and
                // the click does nothing.
                if (this.sayFinList == null || this.sayFinList.Count == 1)
                {
                    // Going back needs at least two finished scenes on the guide; otherwise the
                    // click is ignored.
                    if (guide.sceneFinList != null && guide.sceneFinList.Count >= 2)
                    {
                        mSubCont = UtilG.Destory(mSubCont);
                        // Tear down this scene's UI and effects before the guide rebuilds the
                        // earlier scene.
                        Dispose();
                        guide.BackScene();
                    }
                }
                else if (this.sayFinList.Count >= 2)
                {
                    // Example: sayFinList [C,B,A] with C current and sayList [D] becomes sayList
                    // [B,C,D] and sayFinList [A]. Next then pops B, so B is shown again and C
                    // follows it.
                    sayList.Insert(0, sayFinList[0]);
                    sayFinList.RemoveAt(0);
                    sayList.Insert(0, sayFinList[0]);
                    sayFinList.RemoveAt(0);

                    // Passing null makes Next skip rebuilding the face sprites and keep the
                    // current ones, although the face info fields are still updated.
                    Next(null);
                }
            }

            /// <summary>
            /// Tap handler for the dialogue. The first tap on a line reveals its text; the next tap
            /// advances.
            /// </summary>
            void ClickNextSay(GameObject _go)
            {
                Sound.instance.Play("internalSound/UI/UI_tab001");
                // mIsSay is true once the current line's text has been put in the label, so this
                // tap moves on.
                if (mIsSay)
                {
                    Next(_go);
                }
                else
                {
                    UtilG.LogError("isTweenSayBg========================" + this.isTweenSayBg);
                    // When the background tweens in, the text waits 1.2 seconds, matching the
                    // delay Next uses, so it does not appear before the background.
                    if (isTweenSayBg)
                    {
                        MDele.MCallback callback = new MDele.MCallback(() =>
                        {
                            ShowSayText();
                        });
                        mChatCont.RegisterDelay(callback, 1.2f);
                    }
                    else
                    {
                        ShowSayText();
                    }
                    // Set at once, even while the delayed text is still pending, so a quick second
                    // tap advances.
                    mIsSay = true;
                }
            }

            /// <summary>
            /// Redisplays the current line (sayFinList[0]) and spawns its speech effect in a fresh
            /// container.
            /// </summary>
            void ShowSayText()
            {
                // Nothing has been shown yet, so there is no line to display.
                if (sayFinList == null || sayFinList.Count == 0) return;

                Say tSay = sayFinList[0];
                if (!string.IsNullOrEmpty(tSay.content))
                {
                    // Destroy the old effect container first so repeated reveals do not stack
                    // effects.
                    if (tEffectContainer != null)
                    {
                        tEffectContainer = UtilG.Destory(tEffectContainer);
                    }

                    // Effect offset by speaker: Left 400, Right and Other -400, Center 0. Any
                    // other kind, or a missing mChatBg, keeps 400.
                    float tX = 400f;
                    if (tSay.sayKind == Scene.SayKind.Left && mChatBg != null)
                    {
                        tX = 400f;
                    }
                    else if (tSay.sayKind == Scene.SayKind.Right && mChatBg != null)
                    {
                        tX = -400f;
                    }
                    else if (tSay.sayKind == Scene.SayKind.Center && mChatBg != null)
                    {
                        tX = 0;
                    }
                    else if (tSay.sayKind == Scene.SayKind.Other && mChatBg != null)
                    {
                        tX = -400f;
                    }
                    // The effect is parented to mParentCont, not mChatCont, so it outlives the
                    // chat container that Next rebuilds.
                    tEffectContainer = RgCreator.CreateContainer(mParentCont, "tEffectContainer");
                    tEffectGo = AddSayEffect(tEffectContainer, tX);
                    mChatLabel.Text = tSay.content;
                }
            }

            /// <summary>
            /// Advances to the next line, or ends the scene when none are left. _go is non-null
            /// only for a user click, which also rebuilds the face sprites.
            /// </summary>
            void Next(GameObject _go)
            {
                UtilG.Log("Next sayFinList:" + sayFinList + "------------sayFinList.Count:" + sayFinList.Count);
                UtilG.Log("Next sayList:" + sayList + "-------------sayList.Count:" + sayList.Count);
                // No pending lines means the dialogue is over.
                if (this.sayList == null || this.sayList.Count == 0)
                {
                    if (mGEsound != null)
                    {
                        mGEsound.Pause(0f);
                        mGEsound = null;
                    }

                    // A final line with action "GuideOneEnd" hands off to NextScene without
                    // destroying mSubCont or calling Dispose, so this scene's UI stays.
                    if (sayFinList != null && sayFinList.Count > 0 && "GuideOneEnd".Equals(sayFinList[0].action))
                    {
                        guide.NextScene();
                    }
                    else
                    {
                        // Normal end: the scene's UI is removed before the guide moves on.
                        mSubCont = UtilG.Destory(mSubCont);
                        Dispose();
                        guide.NextScene();
                    }
                    return;
                }
                // Cleared so a tap will not advance until this line's text is set below.
                mIsSay = false;

                // The newest shown line is kept at index 0 of sayFinList, which ShowSayText and
                // GuideBack rely on.
                Say tSay = sayList[0];
                sayFinList.Insert(0, tSay);
                sayList.RemoveAt(0);

                // Each line gets a new chat container, which drops the previous label and anything
                // registered on it.
                mChatCont = UtilG.Destory(mChatCont);
                mChatCont = RgCreator.CreateContainer(mSubCont, "mChatCont");
                // Middle layout places the chat at a fixed Y of 120; otherwise it is anchored to
                // the bottom edge.
                if (isMiddleTween)
                {
                    mChatCont.Y = 120;
                }
                else
                {
                    mChatCont.RegulateAdapter(UIWidget.Pivot.Bottom);
                }

                // Defaults for a left speaker. The kind branches below override x and width: Right
                // and Other use x -360, Right takes mSayTxtWidth, and Center takes 700.
                UIWidget.Pivot pivot = UIWidget.Pivot.Left;
                float tChatX = -145f;
                float tChatY = -215f;
                int tW = 500;
                float tSayX = 400f;
                if (Cf.IS_DEBUG_LOG)
                {
                    UtilG.Log("tSay.sayKind=========================" + tSay.sayKind);
                    UtilG.Log("mChatBg==============" + mChatBg);
                }
                // Passed to every portrait color tween below.
                float tLeftFaceA = 0.6f;
                float tRightFaceA = 0.6f;

                // Each flag records whether this line names a face for that side; only then is the
                // stored face info replaced.
                bool isboolLeft = true;
                bool isboolRight = true;
                if (string.IsNullOrEmpty(tSay.leftFace))
                {
                    isboolLeft = false;
                }
                else
                {
                    mLeftFaceInfo = SetFaceList(tSay.leftFace);
                }

                if (string.IsNullOrEmpty(tSay.rightFace))
                {
                    isboolRight = false;
                }
                else
                {
                    mRightFaceInfo = SetFaceList(tSay.rightFace);
                }

                if (Cf.IS_DEBUG_LOG)
                {
                    UtilG.Log("tSay.leftFace============================>>>>" + tSay.leftFace);
                    UtilG.Log("tSay.rightFace============================>>>>" + tSay.rightFace);
                    UtilG.Log("isboolLeft============================>>>>" + isboolLeft);
                    UtilG.Log("isboolRight============================>>>>" + isboolRight);
                }
                // Face sprites are recreated only on a click. A Next(null) from GuideBack keeps
                // the existing sprites.
                if (_go != null)
                {
                    if (isboolLeft)
                    {
                        if (mLeftFace != null)
                        {
                            UtilG.Destory(mLeftFace);
                        }
                        mLeftFace = RgCreator.CreateSprite(mLeftCont, "internalNGUI/Atlas/Face/Face", mLeftFaceInfo.mTextureName, mLeftFaceInfo.mX, mLeftFaceInfo.mY, 8, UIWidget.Pivot.BottomLeft, 0f);
                    }
                    if (isboolRight)
                    {
                        if (mRightFace != null)
                        {
                            UtilG.Destory(mRightFace);
                        }
                        mRightFace = RgCreator.CreateSprite(mRightCont, "internalNGUI/Atlas/Face/Face", mRightFaceInfo.mTextureName, mRightFaceInfo.mX, mRightFaceInfo.mY, 8, UIWidget.Pivot.BottomRight, 0f);
                    }
                }
                // Left speaks: the left unit and face are raised above mChatBg and tweened to
                // 0xffffffff, the right side is pushed under and tweened to 0xAAAAAAFF, and the
                // text containers switch.
                if (tSay.sayKind == Scene.SayKind.Left && mChatBg != null)
                {
                    // Portrait changes are skipped while the background is tweening or while a
                    // side has its own animation (showLeftAn/showRightAn).
                    if (mLeftCont != null && mLeftUnit != null && mLeftFace != null && !isTweenSayBg && !showLeftAn)
                    {
                        // Depths relative to mChatBg: unit +1 and face +3 keep the face drawn over
                        // its body and both over the chat background.
                        mLeftUnit.Depth = mChatBg.Depth + 1;
                        mLeftFace.Depth = mChatBg.Depth + 3;

                        mLeftUnit.SetTweenTowardColor(0xffffffff, tLeftFaceA, UITweener.Style.Once);
                        mLeftFace.SetTweenTowardColor(0xffffffff, tLeftFaceA, UITweener.Style.Once);
                        mLeftTxtCont.active = true;
                    }
                    // The listener's body goes one below the background (-1) while its face stays
                    // one above.
                    if (mRightCont != null && mRightUnit != null && mRightFace != null && !isTweenSayBg && !showRightAn)
                    {
                        mRightUnit.Depth = mChatBg.Depth - 1;
                        mRightFace.Depth = mChatBg.Depth + 1;

                        mRightUnit.SetTweenTowardColor(0xAAAAAAFF, tRightFaceA, UITweener.Style.Once);
                        mRightFace.SetTweenTowardColor(0xAAAAAAFF, tRightFaceA, UITweener.Style.Once);
                        mRightTxtCont.active = false;
                    }
                    // The extra unit sits at depth -2 under the background with the 0xAAAAAAFF
                    // color whenever Left or Right speaks.
                    if (mOtherUnit != null)
                    {
                        mOtherUnit.Depth = mChatBg.Depth - 2;
                        mOtherUnit.SetColor(0xAAAAAAFF);
                    }
                    // tSayX chooses -400 for a pushing effect or an "AnAlpha" action and 400
                    // otherwise.
                    tChatX = -145f;
                    if ("PushEffect".Equals(tSay.effect))
                    {
                        tSayX = -400f;
                    }
                    else if ("AnAlpha".Equals(tSay.action))
                    {
                        tSayX = -400f;
                    }
                    else
                    {
                        tSayX = 400f;
                    }
                }
                else if (tSay.sayKind == Scene.SayKind.Right && mChatBg != null)
                {
                    // Mirror of the Left case: here the left side is set to 0xAAAAAAFF and moved
                    // under, and the right side is raised and set to 0xffffffff.
                    if (mLeftCont != null && mLeftUnit != null && mLeftFace != null && !isTweenSayBg && !showLeftAn)
                    {
                        mLeftCont.Depth = mChatBg.Depth + 2;
                        mLeftCont.SetColor(0xffffffff);
                        mLeftUnit.Depth = mChatBg.Depth - 1;
                        mLeftFace.Depth = mChatBg.Depth + 1;

                        mLeftUnit.SetTweenTowardColor(0xAAAAAAFF, tLeftFaceA, UITweener.Style.Once);
                        mLeftFace.SetTweenTowardColor(0xAAAAAAFF, tLeftFaceA, UITweener.Style.Once);
                        mLeftTxtCont.active = false;
                    }
                    if (mRightCont != null && mRightUnit != null && mRightFace != null && !isTweenSayBg && !showRightAn)
                    {
                        mRightCont.Depth = mChatBg.Depth - 2;
                        mRightCont.SetColor(0xAAAAAAFF);
                        mRightUnit.Depth = mChatBg.Depth + 1;
                        mRightFace.Depth = mChatBg.Depth + 3;

                        mRightUnit.SetTweenTowardColor(0xffffffff, tRightFaceA, UITweener.Style.Once);
                        mRightFace.SetTweenTowardColor(0xffffffff, tRightFaceA, UITweener.Style.Once);
                        mRightTxtCont.active = true;
                    }
                    if (mOtherUnit != null)
                    {
                        mOtherUnit.Depth = mChatBg.Depth - 1;
                        mOtherUnit.SetColor(0xAAAAAAFF);
                    }
                    // The right-speaker label starts further left (-360) and uses mSayTxtWidth in
                    // place of the default 500.
                    tChatX = -360f;
                    tW = mSayTxtWidth;
                    tSayX = -400f;
                }
                else if (tSay.sayKind == Scene.SayKind.Center && mChatBg != null)
                {
                    // Center only widens the label to 700 and leaves every portrait as it was.
                    tW = 700;
                    tSayX = 0;
                }
                else if (tSay.sayKind == Scene.SayKind.Other && mChatBg != null)
                {
                    // Other: both side containers go one below the background with 0xAAAAAAFF, and
                    // the extra unit comes forward at +1 with 0xffffffff.
                    if (mLeftCont != null)
                    {
                        mLeftCont.Depth = mChatBg.Depth - 1;
                        mLeftCont.SetColor(0xAAAAAAFF);
                    }
                    if (mRightCont != null)
                    {
                        mRightCont.Depth = mChatBg.Depth - 1;
                        mRightCont.SetColor(0xAAAAAAFF);
                    }
                    if (mOtherUnit != null)
                    {
                        mOtherUnit.Depth = mChatBg.Depth + 1;
                        mOtherUnit.SetColor(0xffffffff);
                    }
                    // Other shares the Right label x of -360 but keeps the default width of 500.
                    tChatX = -360;

                    tSayX = -400f;
                }
                // The label is recreated on each line, so its width, wrapping and spacing come
                // only from the values chosen above.
                mChatLabel = UtilG.Destory(mChatLabel);
                mChatLabel = RgCreator.CreateText(mChatCont, string.Empty, tChatX, tChatY, 10, 25, pivot, 0f, 0xFAECBBFF);
                // Text wraps at tW pixels and is capped at five lines.
                mChatLabel.SetMaxWidth(tW);
                mChatLabel.SetMaxLines(5);

                // Middle layout uses wider letter and line spacing (5, 15) than the bottom layout,
                // which sets only line spacing 5.
                if (isMiddleTween)
                {
                    mChatLabel.SpacingX = 5;
                    mChatLabel.SpacingY = 15;
                }
                else
                {
                    mChatLabel.SpacingY = 5;
                }
                // Text, sound and the mIsSay flag are handled only for lines that have content.
                if (!string.IsNullOrEmpty(tSay.content))
                {
                    if (tEffectContainer != null)
                    {
                        tEffectContainer = UtilG.Destory(tEffectContainer);
                    }
                    tEffectContainer = RgCreator.CreateContainer(mParentCont, "tEffectContainer");
                    // Marks the text as shown, so the next tap advances instead of revealing.
                    mIsSay = true;
                    // While the background tweens in, the text is delayed 1.2 seconds through the
                    // chat container, matching ClickNextSay.
                    if (isTweenSayBg)
                    {
                        MDele.MCallback callback = new MDele.MCallback(() =>
                        {
                            mChatLabel.Text = tSay.content;
                        });
                        mChatCont.RegisterDelay(callback, 1.2f);
                    }
                    else
                    {
                        mChatLabel.Text = tSay.content;
                    }
                    // Sound needs both non-empty content and a sound name.
                    if (!string.IsNullOrEmpty(tSay.sound))
                    {
                        // When dCub.idfa equals 1, no guide sound is played for the line.
                        if (Dt.inst.dCub.idfa == 1)
                        {

                        }
                        else
                        {
                            // Only one guide sound at a time: the previous one is paused and
                            // dropped before the new one starts.
                            if (mGEsound != null)
                            {
                                mGEsound.Pause(0f);
                                mGEsound = null;
                            }
                            mGEsound = Sound.instance.PlayGuide(tSay.sound);
                        }
                    }
                }
                // Starts at most one animation per line. Unrecognized action strings, including
                // "GuideOneEnd", start nothing here.
                if ("AnPush".Equals(tSay.action))
                {
                    AnPush();
                }
                else if ("AnPushBegin".Equals(tSay.action))
                {
                    AnPushBegin();
                }
                else if ("AnPushEnd".Equals(tSay.action))
                {
                    AnPushEnd();
                }
                else if ("AnRun".Equals(tSay.action))
                {
                    AnRun();
                }
                else if ("AnRunBegin".Equals(tSay.action))
                {
                    AnRunBegin();
                }
                else if ("AnAlpha".Equals(tSay.action))
                {
                    AnAlpha();
                }
                else if ("AnGoAway".Equals(tSay.action))
                {
                    AnGoAway();
                }

                // Checking currentEffect keeps one water effect running across consecutive
                // "PushEffect" lines instead of rebuilding it each time.
                if ("PushEffect".Equals(tSay.effect) && !"PushEffect".Equals(currentEffect))
                {
                    currentEffect = "PushEffect";
                    if (effectContainer != null)
                    {
                        effectContainer = UtilG.Destory(effectContainer);
                    }
                    effectContainer = RgCreator.CreateContainer(mParentCont, "effectContainer");
                    effectGo = AddGuideEffect(effectContainer, Cf.ElementEnum.Water, 5);
                }
                else if ("PushEffectBegin".Equals(tSay.effect))
                {
                    // Clearing currentEffect lets a later "PushEffect" line create the effect
                    // again.
                    currentEffect = string.Empty;
                    if (effectContainer != null)
                    {
                        effectContainer = UtilG.Destory(effectContainer);
                    }
                }
            }
            #endregion

            #region public

            /// <summary>
            /// Parses a face string "type,texture". For example "3,x" gives type 3, texture "x" and
            /// position (-250, 696).
            /// </summary>
            public FaceInfo SetFaceList(string _str)
            {
                FaceInfo tFaceInfo = new FaceInfo();
                // A null or empty string returns a FaceInfo with type 0, an empty texture and
                // position (0, 0).
                if (!string.IsNullOrEmpty(_str))
                {
                    // The first field goes through UtilG.Int, and the second field is used as the
                    // sprite name.
                    string[] strArray = _str.Split(',');
                    tFaceInfo.mType = UtilG.Int(strArray[0]);
                    tFaceInfo.mTextureName = strArray[1];
                    // GetFacePos is evaluated twice with the same type; both calls return the same
                    // vector.
                    tFaceInfo.mX = GetFacePos(tFaceInfo.mType).x;
                    tFaceInfo.mY = GetFacePos(tFaceInfo.mType).y;
                }
                return tFaceInfo;
            }

            /// <summary>
            /// Maps a face type to its sprite offset inside the portrait container. Types 1–17 have
            /// entries, and any other value returns (0, 0).
            /// </summary>
            public Vector2 GetFacePos(int _type)
            {
                Vector2 tVector2;
                tVector2 = new Vector2();

                // Every offset has a negative x except types 14 and 15, which both use (217, 615).
                switch (_type)
                {
                    case 1:
                        tVector2.x = -148f;
                        tVector2.y = 658f;
                        break;
                    case 2:
                        tVector2.x = -105f;
                        tVector2.y = 636f;
                        break;
                    case 3:
                        tVector2.x = -250f;
                        tVector2.y = 696f;
                        break;
                    case 4:
                        tVector2.x = -73f;
                        tVector2.y = 620f;
                        break;
                    case 5:
                        tVector2.x = -304f;
                        tVector2.y = 653f;
                        break;
                    case 6:
                        tVector2.x = -228f;
                        tVector2.y = 735f;
                        break;
                    case 7:
                        tVector2.x = -252f;
                        tVector2.y = 695f;
                        break;
                    case 8:
                        tVector2.x = -267f;
                        tVector2.y = 735f;
                        break;
                    case 9:
                        tVector2.x = -221f;
                        tVector2.y = 804f;
                        break;
                    case 10:
                        tVector2.x = -216f;
                        tVector2.y = 702f;
                        break;
                    case 11:
                        tVector2.x = -233f;
                        tVector2.y = 671f;
                        break;
                    case 12:
                        tVector2.x = -229f;
                        tVector2.y = 689f;
                        break;
                    case 13:
                        tVector2.x = -176f;
                        tVector2.y = 641f;
                        break;
                    case 14:
                        tVector2.x = 217f;
                        tVector2.y = 615f;
                        break;
                    case 15:
                        tVector2.x = 217f;
                        tVector2.y = 615f;
                        break;
                    case 16:
                        tVector2.x = -161f;
                        tVector2.y = 650f;
                        break;
                    case 17:
                        tVector2.x = -143f;
                        tVector2.y = 579f;
                        break;
                }
                // Unmatched types fall through with the zero vector created above.
                return tVector2;
            }

            /// <summary>
            /// Maps a type to a fixed position. Types 1–17 and 1000 have entries, and any other
            /// value yields (0, 0).
            /// </summary>
            Vector2 SetPeoplePos(int _type)
            {
                Vector2 tVector2;
                tVector2 = new Vector2();

                // Most types have positive x between 474 and 635, while 14, 15 and 1000 are
                // negative.
                switch (_type)
                {
                    case 1:
                        tVector2.x = 480f;
                        tVector2.y = -600f;
                        break;
                    case 2:
                        tVector2.x = 485f;
                        tVector2.y = -600f;
                        break;
                    case 3:
                        tVector2.x = 580f;
                        tVector2.y = -630f;
                        break;
                    case 4:
                        tVector2.x = 474f;
                        tVector2.y = -565f;
                        break;
                    case 5:
                        tVector2.x = 635f;
                        tVector2.y = -580f;
                        break;
                    case 6:
                        tVector2.x = 610f;
                        tVector2.y = -672f;
                        break;
                    case 7:
                        tVector2.x = 635f;
                        tVector2.y = -625f;
                        break;
                    case 8:
                        tVector2.x = 635f;
                        tVector2.y = -652f;
                        break;
                    case 9:
                        tVector2.x = 600f;
                        tVector2.y = -685f;
                        break;
                    case 10:
                        tVector2.x = 620f;
                        tVector2.y = -638f;
                        break;
                    case 11:
                        tVector2.x = 635f;
                        tVector2.y = -605f;
                        break;
                    case 12:
                        tVector2.x = 635f;
                        tVector2.y = -625f;
                        break;
                    case 13:
                        tVector2.x = 534f;
                        tVector2.y = -576f;
                        break;
                    case 14:
                        tVector2.x = -560f;
                        tVector2.y = -576f;
                        break;
                    case 15:
                        tVector2.x = -585f;
                        tVector2.y = -576f;
                        break;
                    case 16:
                        tVector2.x = 534f;
                        tVector2.y = -609f;
                        break;
                    case 17:
                        tVector2.x = 534f;
                        tVector2.y = -535f;
                        break;
                    // 1000 lies outside the 1–17 range used by the other lookups and has its own
                    // position (-630, -630).
                    case 1000:
                        tVector2.x = -630f;
                        tVector2.y = -630f;
                        break;
                }
                return tVector2;
            }

            /// <summary>
            /// Maps a type to a text width for the same 1–17 range. Any other type returns 0.
            /// </summary>
            int SetSayTxtWidth(int _type)
            {
                int tW = 0;
                switch (_type)
                {
                    case 1:
                        tW = 430;
                        break;
                    case 2:
                        tW = 500;
                        break;
                    case 3:
                        tW = 470;
                        break;
                    case 4:
                        tW = 440;
                        break;
                    case 5:
                        tW = 440;
                        break;
                    case 6:
                        tW = 440;
                        break;
                    case 7:
                        tW = 460;
                        break;
                    case 8:
                        tW = 500;
                        break;
                    case 9:
                        tW = 500;
                        break;
                    case 10:
                        tW = 470;
                        break;
                    case 11:
                        tW = 440;
                        break;
                    case 12:
                        tW = 550;
                        break;
                    case 13:
                        tW = 480;
                        break;
                    case 14:
                        tW = 500;
                        break;
                    case 15:
                        tW = 500;
                        break;
                    case 16:
                        tW = 500;
                        break;
                    case 17:
                        tW = 490;
                        break;
                }
                // Widths run from 430 to 550; type 12 is the widest.
                return tW;
            }

            /// <summary>
            /// Releases the scene's containers and effect state; it is called before the guide
            /// moves to another scene.
            /// </summary>
            public void Dispose()
            {
                // Each UtilG.Destory result is stored back into its field.
                mCont = UtilG.Destory(mCont);
                currentEffect = string.Empty;

                // Both effect containers are destroyed, and with currentEffect reset a later
                // "PushEffect" starts from scratch.
                effectContainer = UtilG.Destory(effectContainer);
                tEffectContainer = UtilG.Destory(tEffectContainer);
            }
            #endregion
        } //end class Scene
        #endregion
    }
}

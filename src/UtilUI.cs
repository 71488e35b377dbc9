/*
 * Static helpers that build and animate NGUI interface pieces through the Rg wrapper types:
 * clipped panels (some scrollable), full-screen cover layers, modal popups whose buttons show a
 * pressed overlay, corner badges, a per-second countdown label and a rolling number display. Most
 * builders create a container, give it its own UIPanel with a fixed depth and sorting order, fill
 * it with sprites and labels, and let a click handler destroy it through UtilG.Destory. Each
 * animation is a chain of one-shot tweens: every step starts the next from the previous tween's
 * onFinished, so the steps run strictly in order. The only state kept across calls is the three
 * static containers NumScroll uses, one per item kind.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


namespace mivitia.VeldeTor{
	/// <summary>
	/// Every member is static, so callers use the helpers without creating an instance.
	/// </summary>
	public class UtilUI{
		private static RgTexture mSrcColorCoverLayer=null;
        /// <summary>
        /// Container that runs the current gold NumScroll; NumScroll destroys any earlier one and
        /// creates a fresh one when a new gold scroll starts.
        /// </summary>
        private static RgContainer mGoldNumScrollCont;
        /// <summary>
        /// Same role as the gold container, for gem scrolls.
        /// </summary>
        private static RgContainer mGemNumScrollCont;
        /// <summary>
        /// Same role as the gold container, for honor scrolls.
        /// </summary>
        private static RgContainer mHonorNumScrollCont;

        /// <summary>
        /// Creates the mask.
        /// </summary>
        /// <returns>The mask.</returns>
        /// <param name="_parent">Parent.</param>
        /// <param name="_panelTfPos">Panel tf position.</param>
        /// <param name="_region">Clip region center x, center y, width, height.</param>
        /// <param name="_defaultDepth">Def depth.</param>
        /// <param name="_sortOrder">Sort order.</param>
        public static RgContainer CreateMask(RgContainer _parent, Vector3 _panelTfPos, Vector4 _region, int _defaultDepth = -1, int _sortOrder = 0, bool _static = false, Vector2 _offset = default(Vector2))
		{
			RgContainer panelCont;
			UIPanel panel;
			RgContainer subCont;
			// Builds two nested containers. The outer one holds the clipping UIPanel placed at
			// _panelTfPos. The inner one is returned, so callers add content beneath the clip
			// without touching the panel.
			panelCont = RgCreator.CreateContainer (_parent, "tPanelCont", 0, 0);
			panelCont.SetPos (_panelTfPos, false);
			// Clears any rotation on the panel container before the clip region is set on it.
			panelCont.SetRot (Quaternion.identity, false);
			panel = panelCont.SetPanel (false);
			// Soft clipping is used, but the softness is set to zero further down, so content is
			// cut off sharply at the clip edges.
			panel.clipping = UIDrawCall.Clipping.SoftClip;
			// -1 is a sentinel. With it the panel takes UIPanel.nextUnusedDepth, which places it
			// above the panels that already exist. Any other value, including 0, is used as given.
			if (_defaultDepth == -1) {
				panel.depth = UIPanel.nextUnusedDepth;
			} else {
				panel.depth = _defaultDepth;
			}
			// _region holds the clip centre in x,y and the width and height in z,w, copied
			// component by component. For example (0, 0, 400, 300) clips to a 400 by 300 box
			// centred on the panel.
			panel.baseClipRegion = new Vector4 (_region.x, _region.y, _region.z, _region.w);
			panel.clipSoftness = new Vector2 (0f, 0f);
			// Sorting order decides the panel's render order against other renderers, separately
			// from NGUI depth.
			panel.sortingOrder = _sortOrder;
			// Widgets stay non-static, so children that move inside the clip are still redrawn.
			panel.widgetsAreStatic = false;
            // _offset shifts the clip window against its content. The default (0,0) leaves the
            // window exactly on _region.
            panel.clipOffset = _offset;
            subCont = RgCreator.CreateContainer (panelCont, "tSubCont", 0, 0);
			return subCont;
		}

        /// <summary>
        /// Same panel setup as CreateMask without a clip offset. It also adds a UIScrollView, so
        /// the clipped content can be dragged along _movement, which is vertical by default.
        /// </summary>
        public static RgContainer CreateDragMaskTwo(RgContainer _parent, Vector3 _panelTfPos, Vector4 _region,
                                                    int _defaultDepth = -1, int _sortOrder = 0, UIScrollView.Movement _movement = UIScrollView.Movement.Vertical)
        {
            RgContainer panelCont;
            UIPanel panel;
            RgContainer subCont;
            panelCont = RgCreator.CreateContainer(_parent, "tPanelCont", 0, 0);
            panelCont.SetPos(_panelTfPos, false);
            panelCont.SetRot(Quaternion.identity, false);
            panel = panelCont.SetPanel(false);
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            if (_defaultDepth == -1)
            {
                panel.depth = UIPanel.nextUnusedDepth;
            }
            else
            {
                panel.depth = _defaultDepth;
            }
            panel.baseClipRegion = new Vector4(_region.x, _region.y, _region.z, _region.w);
            panel.clipSoftness = new Vector2(0f, 0f);
            panel.sortingOrder = _sortOrder;
            panel.widgetsAreStatic = false;
            // The scroll view goes on the panel's own GameObject. NGUI's UIScrollView works on the
            // UIPanel beside it, which is why SetPanel has to run first.
            UIScrollView lScrollView = panelCont.tf.gameObject.AddComponent<UIScrollView>();
            if (lScrollView!=null)
            {
                // Movement is applied only to the component just added; other settings keep the
                // UIScrollView defaults.
                lScrollView.movement = _movement;
            }
            // Content goes into this child container, which the scroll view moves by shifting the
            // panel's clip.
            subCont = RgCreator.CreateContainer(panelCont, "tSubCont", 0, 0);
            return subCont;
        }

        /// <summary>
        /// Same as CreateDragMaskTwo, except it does not set widgetsAreStatic itself and leaves the
        /// scroll view's movement at its component default.
        /// </summary>
        public static RgContainer CreateDragMask(RgContainer _parent, Vector3 _pos, Vector4 _region, int _defDepth=-1,
			int _sortOrder=0)
		{
			RgContainer panelCont;
			UIPanel panel;
			RgContainer subCont;
			panelCont = RgCreator.CreateContainer (_parent, "tPanelCont", 0, 0);
			panelCont.SetPos (_pos, false);
			panelCont.SetRot (Quaternion.identity, false);
			panel = panelCont.SetPanel (false);
			panel.clipping = UIDrawCall.Clipping.SoftClip;
			if (_defDepth == -1) {
				panel.depth = UIPanel.nextUnusedDepth;
			} else {
				panel.depth = _defDepth;
			}
			panel.baseClipRegion = new Vector4 (_region.x, _region.y, _region.z, _region.w);
			panel.clipSoftness = new Vector2 (0f, 0f);
			panel.sortingOrder = _sortOrder;
			// The scroll view's reference is not kept, so its settings can only be changed later
			// by looking the component up on the panel container.
			panelCont.tf.gameObject.AddComponent<UIScrollView>();
			subCont = RgCreator.CreateContainer (panelCont, "tSubCont", 0, 0);
			return subCont;
		}

        /// <summary>
        /// Full-screen blocking layer: a sliced white sprite 300 units larger than the app screen
        /// in each direction. With a 1280-wide app screen it is 1580 wide, so it still spans 1453
        /// units while WinScaleEffect2 holds its parent at 0.92.
        /// </summary>
        public static RgSprite CreateCoverLayer(RgContainer _parent, uint _color = 255)
        {
            RgSprite mCoverLayer;
            mCoverLayer = RgCreator.CreateSprite(_parent, "internalNGUI/Atlas/Base/Base", "bg_white");
            mCoverLayer.SetStyle(UIBasicSprite.Type.Sliced);
            mCoverLayer.SetWH(Cf.screenToAppWidth + 300f, Cf.screenToAppHeight + 300f);
            // The uint overload of SetColor is used. Inside this class the callers pass 101 for
            // popups and 80 for the confirm dialog.
            mCoverLayer.SetColor(_color);
            // Called only for its effect on the sprite; the result is discarded. CreateInfo later
            // attaches a click handler to this layer.
            mCoverLayer.GetCollider();
            return mCoverLayer;
        }

        public static RgTexture CreateColorCoverLayer(RgContainer _parent, float _alpha = 1f)
        {
            RgTexture l_cover=RgCreator.CreateTexture (_parent, "internalNGUI/Textures/Bg/Bg_Home", "Bg_Home");
            // Uniform scale factor that makes the texture 10 units wider than the app screen and
            // keeps its aspect ratio. For example, a 1024x768 texture on a 1280-wide screen gets
            // 1290/1024 ≈ 1.26, giving 1290 by 967.5.
            float l_factor = (Cf.screenToAppWidth + 10f) / l_cover.Width;
            l_cover.SetWH(l_cover.Width*l_factor,l_cover.Height*l_factor);
            l_cover.SetAlpha(_alpha);
            l_cover.GetCollider();
            return l_cover;
        }

        public static RgTexture CreateCoverLayerBg(RgContainer _parent, float _alpha = 1f)
        {
            // Same idea as CreateColorCoverLayer with another background texture, but the texture
            // keeps its own size and is not scaled to the screen.
            RgTexture l_cover=RgCreator.CreateTexture (_parent, "internalNGUI/Textures/Bg/Bg_Arena01", "Bg_Arena01");
            l_cover.SetAlpha(_alpha);
            l_cover.GetCollider();
            return l_cover;
        }

        /// <summary>
        /// 震动
        /// </summary>
        public static void SetShakeEffect(GameObject _targGo, float _minTime = 0.03f, float _maxTime = 0.1f)
        {
            // Random swing of 3 to 6 degrees. The z-rotation tweens that follow pass half the
            // swing, then the full swing reversed, then half again. These add up to zero: a swing
            // of 4 gives +2, -4, +2.
            float tRot = UnityEngine.Random.Range(3f, 6f);
            // The int overload of Random.Range excludes the upper bound, so this draws 1 to 100,
            // and 51 to 100 flips the sign: an even split.
            if (UnityEngine.Random.Range(1, 101) > 50)
            {
                tRot *= (-1f);
            }
            // Duration of each later step; the first step always takes 0.1 s.
            float tTime = UnityEngine.Random.Range(_minTime, _maxTime);
            RgTweenRotation tTweenRot = RgTweenRotation.Begin(_targGo, 0.1f, new Vector3(0, 0, tRot / 2f), false);
            // Once style makes the tween stop after one pass, which is what fires onFinished and
            // moves the chain on.
            tTweenRot.style = UITweener.Style.Once;
            // The trailing true registers each handler as one-shot. It is removed after it fires,
            // so a tween component that is reused for the next step does not run it again.
            EventDelegate.Add(tTweenRot.onFinished, delegate () {
                tTweenRot = RgTweenRotation.Begin(_targGo, tTime, new Vector3(0, 0, -tRot), false);
                EventDelegate.Add(tTweenRot.onFinished, delegate () {
                    tTweenRot = RgTweenRotation.Begin(_targGo, tTime, new Vector3(0, 0, tRot / 2f), false);
                    EventDelegate.Add(tTweenRot.onFinished, delegate () {
                        // Reads the resulting z angle and turns it into the signed correction
                        // toward 0. For example, 358 becomes +2 and 3 becomes -3.
                        float tZ = _targGo.transform.rotation.eulerAngles.z;
                        if (tZ > 180f)
                        {
                            tZ = 360f - tZ;
                        }
                        else {
                            tZ *= -1f;
                        }
                        // A final tween runs only when some rotation is left over. Otherwise the
                        // tween component is removed at once.
                        if (!Mathf.Approximately(tZ, 0f))
                        {
                            tTweenRot = RgTweenRotation.Begin(_targGo, tTime, new Vector3(0, 0, tZ), false);
                            EventDelegate.Add(tTweenRot.onFinished, delegate () {
                            // The last tween component is destroyed once the correction has
                            // finished, so none is left on the object.
                            GameObject.Destroy(tTweenRot);
                            }, true);
                        }
                        else {
                            GameObject.Destroy(tTweenRot);
                        }
                    }, true);
                }, true);
            }, true);
        }

        /// <summary>
        /// sprite缩放(先变大再变小回原来大小)
        /// </summary>
        public static void ScalePingPangOnce(RgView sprite, float scale, float timeStart, float timeEnd,float scaleEnd = 1f)
        {
            // Grows toward scale over timeStart with ease-in. The finish handler then shrinks
            // toward scaleEnd (1 by default) over timeEnd, using SetTweenTowardScale's default
            // style for that second step.
            TweenScale _curScale = sprite.SetTweenTowardScale(scale, timeStart, UITweener.Style.Once);
            RgView.SetTweenMethod(_curScale, UITweener.Method.EaseIn);
            EventDelegate.Add(_curScale.onFinished, delegate
            {
                TweenScale _nextScale = sprite.SetTweenTowardScale(scaleEnd, timeEnd);
                RgView.SetTweenMethod(_nextScale, UITweener.Method.EaseIn);
            }, true);
        }

        /// <summary>
        /// 急速震动
        /// </summary>
        public static void SetPound(GameObject _targetGo)
        {
            float tOffsetX = UnityEngine.Random.Range(-4, -9);
            float tOffsetY = UnityEngine.Random.Range(-4, -9);
            // Int overload, so the z kick is 2 or 3 degrees, converted to float.
            float tOffsetRZ = UnityEngine.Random.Range(2, 4);
            // Each position and rotation step lasts this long; the last step of each chain lasts
            // half as long.
            float tTime = UnityEngine.Random.Range(0.03f, 0.08f);
            // The start position is captured before any tween runs, so the chain can end exactly
            // where it began.
            Vector3 tSrcPos = _targetGo.transform.localPosition;
            Vector3 tTo = tSrcPos + new Vector3(tOffsetX, tOffsetY, 0);
            // Position chain: move by the offset, then to the opposite side of the start by half
            // the offset, then back to the start. With an offset of (-6,-5) it goes to
            // start+(-6,-5), start+(3,2.5), then start.
            TweenPosition tTweenPos = TweenPosition.Begin(_targetGo, tTime, tTo);
            Vector3 tSrcRot = _targetGo.transform.localEulerAngles;
            EventDelegate.Add(tTweenPos.onFinished, delegate () {
                tTo = tSrcPos + new Vector3(-tOffsetX / 2, -tOffsetY / 2, 0);
                tTweenPos = TweenPosition.Begin(_targetGo, tTime, tTo);
                EventDelegate.Add(tTweenPos.onFinished, delegate () {
                    tTweenPos = TweenPosition.Begin(_targetGo, tTime / 2, tSrcPos);
                }, true);
            }, true);
            // The rotation chain runs alongside the position chain with the same timing: +rz, then
            // -1.5 times rz, then +rz/2. With rz = 2 that is +2, -3, +1, which adds up to zero.
            RgTweenRotation tTweenRot = RgTweenRotation.Begin(_targetGo, tTime, new Vector3(0, 0, tOffsetRZ), false);
            EventDelegate.Add(tTweenRot.onFinished, delegate () {
                tTweenRot = RgTweenRotation.Begin(_targetGo, tTime, new Vector3(0, 0, -tOffsetRZ * 3 / 2), false);
                EventDelegate.Add(tTweenRot.onFinished, delegate () {
                    tTweenRot = RgTweenRotation.Begin(_targetGo, tTime / 2, new Vector3(0, 0, tOffsetRZ / 2), false);
                }, true);
            }, true);
        }

        /// <summary>
        /// 提示角标
        /// </summary>
        /// <param name="_parent">父节点</param>
        /// <param name="_tip">数量</param>
        /// <param name="_rignt">是否是右角</param>
        /// <param name="_type">角标类型0：默认   1：小喇叭  2：魔王猎人</param>
        /// <param name="_x">默认_type=1时，width是显示在屏幕的实际宽度</param>
        /// <param name="_y">默认_type=1时，height是显示在屏幕的实际宽度</param>
		public static void CornerInfo(RgContainer _parent, int _tip, bool _rignt = true, int _type = 1, float _x = 0, float _y = 0,
            int _depth = 0)
		{
            int tip = _tip;//获取通行提示
			// A badge is drawn only for a positive count; zero or a negative count draws nothing.
			if (tip > 0) {				
                // For any _type other than 1 and 2, the caller's _x and _y place the badge. Types
                // 1 and 2 replace them with fixed offsets (30,45) and (30,22), and x becomes -30
                // for a left-side badge.
                float width=_x;
				float height=_y;
				if(_type==1){
					width = 30;
					height = 45;
					if (!_rignt) {
						width = -30;
					}

				}else if(_type==2){
					width = 30;
					height = 22;
					if (!_rignt) {
						width = -30;
					}

				}
                // The container is placed at the chosen offset with _depth; the flag and the
                // number are both built under it.
                RgContainer cornerCont=RgCreator.CreateContainer(_parent, "tCont", width, height, _depth);
                RgSprite flagSprite = RgCreator.CreateSprite(cornerCont, "internalNGUI/Atlas/Base/Base", "flag_7", 0, 0, 10);
                flagSprite.SetStyle(UIBasicSprite.Type.Sliced);
                if (!_rignt){
                    // A left-side badge turns the flag sprite 180 degrees around y, which mirrors
                    // it horizontally.
                    flagSprite.tf.localEulerAngles = new Vector3(0f, 180f, 0f);
				}
                // Counts of 100 or more get a 60 by 54 flag; smaller counts keep the sprite's own
                // size.
                if(tip>=100){
                    flagSprite.SetWH(60,54);
                }

                // The label text is the plain decimal count. The label reference is not used
                // afterwards, because the label lives and dies with cornerCont.
                RgLabel label = RgCreator.CreateText(cornerCont, "NGUI/Font/num", string.Empty+tip, 0, 0, 11, 20);
			}
        }

        /// <summary>
        /// 制作弹出框
        /// </summary>
        public static RgContainer CreateInfo(RgContainer _parent, string _str,float _x =0,float _y=0, MDele.MCallback _confirmCallback = null)
        {
            // Single-button message popup: a container at (_x,_y) with its own panel at depth and
            // sorting order 10, a cover layer, a 666 by 300 sliced background, the wrapped message
            // and a confirm button.
            RgContainer mInfoCont = RgCreator.CreateContainer(_parent, "mInfoPanelCont",_x,_y);
            // The pop-in scale starts before any child exists. It scales the container itself, so
            // children added afterwards scale with it.
            WinScaleEffect2(mInfoCont, mInfoCont);
            mInfoCont.SetPanel(false).depth = 10;
            mInfoCont.SetPanel(false).sortingOrder = 10;

            RgSprite mCoverLayer = CreateCoverLayer(mInfoCont, 101);
            // Tapping anywhere on the cover layer also closes the popup, but _confirmCallback does
            // not run.
            mCoverLayer.GetEventLis(false, false, null).onClick += delegate (GameObject _obj)
            {
                mInfoCont = UtilG.Destory<RgContainer>(mInfoCont);
            };

            RgSprite bg = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7");
            bg.SetStyle(UIBasicSprite.Type.Sliced);
            bg.SetWH(666, 300f);

            // The message is centred slightly above the middle and wraps at 550 units, inside the
            // 666-wide background.
            RgLabel nameLabel = RgCreator.CreateText(mInfoCont, _str, 0, 25, 1, 30);
            nameLabel.SetMaxWidth(550);
            nameLabel.SetOutline();

            //确认(QueRen)
            RgSprite confirm = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "bg_3",0,-90,1);
            // A button is three sprites at the same point: the bg_3 base, this text image, and the
            // btn_3 overlay created next, which is shown only while the button is pressed.
            RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Text/Text", "queren",0,-90,3);

            RgSprite tConfirmPressed = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "btn_3",0,-90,2);
            tConfirmPressed.active = false;
            UIEventListener confirmEv = confirm.GetEventLis(false, true, null);
            // The container travels as the listener's parameter, so the click handler gets it back
            // from the clicked object rather than from a captured variable.
            confirmEv.parameter = mInfoCont;
            confirmEv.onClick += delegate (GameObject _obj)
            {
                RgContainer tCusCont = (RgContainer)RgView.GetListener(_obj).parameter;
                // The popup is destroyed before _confirmCallback runs, so the callback already
                // sees it gone.
                tCusCont = UtilG.Destory<RgContainer>(tCusCont);
                if (_confirmCallback != null)
                {
                    _confirmCallback();
                }
            };
            // NGUI raises onPress with true on press and false on release; the overlay follows
            // that flag.
            confirmEv.onPress += (_obj, _press) => {
                if (_press)
                {
                    tConfirmPressed.active = true;
                }
                else
                {
                    tConfirmPressed.active = false;
                }
            };
            return mInfoCont;
            }


        //查看邮件
        public static RgContainer CreateLookMail(RgContainer _parent,string _str, float _x = 0, float _y = 0, MDele.MCallback _goMail = null,
            MDele.MCallback _close = null, int _map = 0, int _style = 0)
        {
            // Two-button mail popup. It has a right-hand confirm button that runs _close and a
            // left-hand button that runs _goMail. Both buttons destroy the popup.
            RgContainer mInfoCont = RgCreator.CreateContainer(_parent, "mInfoPanelCont", _x, _y);

            UMain mMain = UI.instance.uMain;
            // With _map equal to 1, the level-select window (when it exists) adds reward icons to
            // the container using _style, and the message moves down to y=-26. Any other value
            // uses the same message layout as CreateInfo.
            if (_map==1)
            {
                if (mMain.uWinSelectLevels != null)
                {
                    mMain.uWinSelectLevels.FinishAward(mInfoCont, _style);//增加奖励图标               
                }

                RgLabel nameLabel = RgCreator.CreateText(mInfoCont, _str, 0, -26, 1, 25);
                nameLabel.SetMaxWidth(550);
                nameLabel.SetOutline();
            }
            else
            {
                RgLabel nameLabel = RgCreator.CreateText(mInfoCont, _str, 0, 25, 1, 30);
                nameLabel.SetMaxWidth(550);
                nameLabel.SetOutline();
            }

            // The scale effect starts after the message label has been added, but it scales the
            // whole container either way.
            WinScaleEffect2(mInfoCont, mInfoCont);
            mInfoCont.SetPanel(false).depth = 10;
            mInfoCont.SetPanel(false).sortingOrder = 10;

            // This cover layer gets no click handler, so only the two buttons close the popup.
            RgSprite mCoverLayer = CreateCoverLayer(mInfoCont, 101);

            RgSprite bg = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7");
            bg.SetStyle(UIBasicSprite.Type.Sliced);
            bg.SetWH(666, 300f);

            //确认(QueRen) 关闭弹框
            RgSprite confirm = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "bg_3", 150, -90, 1);
            // Confirm sits on the right at x=150 and the mail button on the left at x=-150, both
            // at y=-90.
            RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Text/Text", "queren", 150, -90, 3);

            RgSprite tLQQPressed = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "btn_3", 150, -90, 2);
            tLQQPressed.active = false;
            UIEventListener confirmEv = confirm.GetEventLis(false, true, null);
            confirmEv.parameter = mInfoCont;
            confirmEv.onClick += delegate (GameObject _obj)
            {
                // _close runs before the popup is torn down, so it can still read the container's
                // contents.
                if (_close != null)
                {
                    _close();
                }
                RgContainer tCusCont = (RgContainer)RgView.GetListener(_obj).parameter;
                tCusCont = UtilG.Destory<RgContainer>(tCusCont);
                mInfoCont = UtilG.Destory<RgContainer>(mInfoCont);
            };
            confirmEv.onPress += (_obj, _press) => {
                if (_press)
                {
                    tLQQPressed.active = true;
                }
                else
                {
                    tLQQPressed.active = false;
                }
            };

            //查收 前往邮件
            RgSprite confirmClose = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "bg_3", -150, -90, 1);
            RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Text/Text", "chashou", -150, -90, 3);

            RgSprite tCLSSPressed = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "btn_3", -150, -90, 2);
            tCLSSPressed.active = false;
            UIEventListener confirmEv1 = confirmClose.GetEventLis(false, true, null);
            confirmEv1.parameter = mInfoCont;
            confirmEv1.onClick += delegate (GameObject _obj)
            {
                // _goMail runs first; then the container stored in the listener parameter is
                // destroyed.
                if (_goMail != null)
                {
                    _goMail();
                }
                RgContainer tCusCont = (RgContainer)RgView.GetListener(_obj).parameter;
                tCusCont = UtilG.Destory<RgContainer>(tCusCont);
            };
            confirmEv1.onPress += (_obj, _press) => {
                if (_press)
                {
                    tCLSSPressed.active = true;
                }
                else
                {
                    tCLSSPressed.active = false;
                }
            };

            return mInfoCont;
        }


        /// <summary>
        /// Overload that takes the rewards directly. Each RDItem, RDUnit or RDRune in _parmas gets
        /// an icon in a centred row. A null list switches to a smaller panel with no icons. The
        /// message text comes from the language table rather than a parameter.
        /// </summary>
        public static RgContainer CreateLookMail(RgContainer _parent, List<System.Object> _parmas, float _x = 0, float _y = 0, MDele.MCallback _goMail = null,
           MDele.MCallback _close = null)
        {
            RgContainer mInfoCont = RgCreator.CreateContainer(_parent, "mInfoPanelCont", _x, _y);

            UMain mMain = UI.instance.uMain;

            // Layout defaults for the case with rewards: panel height, message y, and the button x
            // distance and y.
            float panelHeight = 300;
            float labelHeight = -26;

            float rewardOffX = 150;
            float rewardOffY = -90;

            if (_parmas != null)
            {
                float tRewardX = 50;
                // Icons sit at y=50 (passed as tRewardX), and x steps by 100 from tBegin, which
                // centres the row. With 3 rewards tBegin is -100, so the icons land at -100, 0 and
                // 100.
                float tBegin = (_parmas.Count - 1) * (-50);
                for (int i = 0; i < _parmas.Count; i++)
                {
                    System.Object tAward = _parmas[i];
                    // Dispatch compares full type names as strings, so only these exact types get
                    // an icon. Any other object still takes a 100-unit slot, and a null element
                    // throws at GetType.
                    if (tAward.GetType().FullName.Equals("mivitia.VeldeTor.RDItem"))
                    {
                        RDItem tItem = (RDItem)tAward;
                        RgContainer tItemIconCont = UtilIcon.GetItemIcon(mInfoCont, tItem, tBegin, tRewardX, 1);
						// Count text such as x5, anchored by its right edge near the icon's
						// lower-right corner and limited to 70 by 20.
						RgLabel tNumLabel = RgCreator.CreateText(tItemIconCont, "x" + tItem.count, 34.6f, -28.4f, 5, 20, UIWidget.Pivot.Right);
                        tNumLabel.SetMaxWidthAndHeight(70, 20);
                    }
                    else if (tAward.GetType().FullName.Equals("mivitia.VeldeTor.RDUnit"))
                    {
                        RDUnit tUnit = (RDUnit)tAward;
                        UtilIcon.GetUnitIconImage(tUnit, mInfoCont, tBegin, tRewardX, 1);
                    }
                    else if (tAward.GetType().FullName.Equals("mivitia.VeldeTor.RDRune"))
                    {
                        RDRune tRune = (RDRune)tAward;
                        UtilIcon.GetRuneItem2(mInfoCont, tRune, tBegin, tRewardX, 1);
                    }
                    tBegin += 100;
                }
            }
            else
            {
                // With no rewards the panel shrinks to 246 high, the message moves up to y=35, and
                // the buttons move in to x=±108, y=-65.
                panelHeight = 246;
                labelHeight = 35;

                rewardOffX = 108;
                rewardOffY = -65;
            }

            // Uses Lang entry (2, 237) as the message, at y=labelHeight.
            RgLabel nameLabel = RgCreator.CreateText(mInfoCont, Lang.inst().Get(2, 237), 0, labelHeight, 1, 25);
            nameLabel.SetMaxWidth(550);
            nameLabel.SetOutline();

            WinScaleEffect2(mInfoCont, mInfoCont);
            mInfoCont.SetPanel(false).depth = 10;
            mInfoCont.SetPanel(false).sortingOrder = 10;

            RgSprite mCoverLayer = CreateCoverLayer(mInfoCont, 101);

            RgSprite bg = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7");
            bg.SetStyle(UIBasicSprite.Type.Sliced);
            // The background height follows panelHeight, so it matches whichever layout was chosen
            // above.
            bg.SetWH(666, panelHeight);

            //确认(QueRen) 关闭弹框
            RgSprite confirm = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "bg_3", rewardOffX, rewardOffY, 1);
            RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Text/Text", "queren", rewardOffX, rewardOffY, 3);

            RgSprite tLQQPressed = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "btn_3", rewardOffX, rewardOffY, 2);
            tLQQPressed.active = false;
            UIEventListener confirmEv = confirm.GetEventLis(false, true, null);
            confirmEv.parameter = mInfoCont;
            confirmEv.onClick += delegate (GameObject _obj)
            {
                if (_close != null)
                {
                    _close();
                }
                // _close runs first; then the popup is destroyed through the captured container.
                mInfoCont = UtilG.Destory<RgContainer>(mInfoCont);
            };
            confirmEv.onPress += (_obj, _press) => {
                if (_press)
                {
                    tLQQPressed.active = true;
                }
                else
                {
                    tLQQPressed.active = false;
                }
            };

            //查收 前往邮件
            RgSprite confirmClose = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "bg_3", -rewardOffX, rewardOffY, 1);
            RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Text/Text", "chashou", -rewardOffX, rewardOffY, 3);

            RgSprite tCLSSPressed = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "btn_3", -rewardOffX, rewardOffY, 2);
            tCLSSPressed.active = false;
            UIEventListener confirmEv1 = confirmClose.GetEventLis(false, true, null);
            // Unlike the other overload, this listener gets no parameter. The handler calls
            // _goMail, then mMain.UpdateWinMail, then destroys the popup through the captured
            // variable.
            confirmEv1.onClick += delegate (GameObject _obj)
            {
                if (_goMail != null)
                {
                    _goMail();
                }
                // mMain was read when the popup was built, so this updates the main UI that
                // existed at that time.
                mMain.UpdateWinMail();
                mInfoCont = UtilG.Destory<RgContainer>(mInfoCont);
            };
            confirmEv1.onPress += (_obj, _press) => {
                if (_press)
                {
                    tCLSSPressed.active = true;
                }
                else
                {
                    tCLSSPressed.active = false;
                }
            };

            return mInfoCont;
        }


        /// <summary>
        /// 制作确认框
        /// </summary>
        public static RgContainer CreateConfirm(RgContainer _parent, string _str, MDele.MCallback _confirmCallback, MDele.MCallback _cancelCallback)
        {
            // Yes/no dialog on a panel at depth and sorting order 30, above the depth-10 popups
            // built by CreateInfo and CreateLookMail.
            RgContainer mInfoCont = RgCreator.CreateContainer(_parent, "mInfoPanelCont", 0, 0, 0, -2000f);
            WinScaleEffect2(mInfoCont, mInfoCont);
            mInfoCont.SetPanel(false).depth = 30;
            mInfoCont.SetPanel(false).sortingOrder = 30;

            // The cover layer has no click handler here, so the dialog closes only through one of
            // its two buttons.
            RgSprite mCoverLayer = CreateCoverLayer(mInfoCont,80);

            RgSprite bg = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7");
            bg.SetStyle(UIBasicSprite.Type.Sliced);
            bg.SetWH(666, 300f);

            RgLabel nameLabel = RgCreator.CreateText(mInfoCont, _str, 0, 25, 1, 30);
            nameLabel.SetMaxWidth(550);
            nameLabel.SetOutline();

            //确认(QueRen)
            RgSprite confirm = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "bg_3", -100, -90, 1);
            RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Text/Text", "queren", -100, -90, 3);

            RgSprite tConfirmPressed = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "btn_3", -100, -90, 2);
            tConfirmPressed.active = false;
            UIEventListener confirmEv = confirm.GetEventLis(false, true, null);
            confirmEv.parameter = mInfoCont;
            confirmEv.onClick += delegate (GameObject _obj)
            {
                // Each button destroys the dialog before running its own callback. A click
                // therefore runs exactly one of the two callbacks.
                mInfoCont = UtilG.Destory<RgContainer>(mInfoCont);
                if (_confirmCallback != null)
                {
                    _confirmCallback();
                }
            };
            confirmEv.onPress += (_obj, _press) => {
                if (_press)
                {
                    tConfirmPressed.active = true;
                }
                else
                {
                    tConfirmPressed.active = false;
                }
            };

            //取消(QuXiao)
            RgSprite cancel = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "bg_3", 100, -90, 1);
            RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Text/Text", "quxiao", 100, -90, 3);

            RgSprite tCancelPressed = RgCreator.CreateSprite(mInfoCont, "internalNGUI/Atlas/Base/Base", "btn_3", 100, -90, 2);
            tCancelPressed.active = false;
            UIEventListener cancelEv = cancel.GetEventLis(false, true, null);
            cancelEv.parameter = mInfoCont;
            cancelEv.onClick += delegate (GameObject _obj)
            {
                mInfoCont = UtilG.Destory<RgContainer>(mInfoCont);
                if (_cancelCallback != null)
                {
                    _cancelCallback();
                }
            };
            cancelEv.onPress += (_obj, _press) => {
                if (_press)
                {
                    tCancelPressed.active = true;
                }
                else
                {
                    tCancelPressed.active = false;
                }
            };
            return mInfoCont;
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        /// <param name="_curTime">时间(秒)</param>
        /// <param name="_show">_format格式(0xx:0xx:0xx)0位</param>
        public static void CountDown(RgContainer _parent,int _curTime, RgLabel _show, MDele.MCallback _end = null,bool _isSen = true)
        {
            // Splits the starting seconds into hours, minutes and seconds. For example, 3725 gives
            // 1 h, 2 min, 5 s.
            int tHour = _curTime / 3600;
            int tMin = (_curTime % 3600) / 60;
            int tSec = _curTime % 60;
            string tHourStr = "00";
            string tSecStr = "00", tMinStr = "00";
            string tTime = string.Empty;
            MDele.MCallback tCallback = null;
            // The delegate is assigned after tCallback is declared as null, so it can refer to
            // itself when it unregisters.
            tCallback = delegate ()
            {
                // Borrowing: when the seconds went below zero on the previous tick, a minute is
                // taken and the seconds restart at 59. Minutes borrow from hours the same way.
                if (tSec < 0)
                {
                    tMin--;
                    tSec = 59;
                }
                if (tMin < 0)
                {
                    tHour--;
                    tMin = 59;
                }

                // Each part is zero-padded to two digits.
                if (tSec < 10)
                {
                    tSecStr = "0" + tSec;
                }
                else
                {
                    tSecStr = string.Empty + tSec;
                }
                if (tMin < 10)
                {
                    tMinStr = "0" + tMin;
                }
                else
                {
                    tMinStr = string.Empty + tMin;
                }
                if (tHour < 10)
                {
                    tHourStr = "0" + tHour;
                }
                else
                {
                    tHourStr = string.Empty + tHour;
                }
                // Seconds drop only after formatting, so the first tick shows the starting time
                // itself.
                tSec--;
                if (_isSen)
                {
                    // _curTime is the starting value and never changes, so the format is fixed for
                    // the whole countdown. A start of 3600 or less shows mm:ss, anything longer
                    // shows hh:mm:ss, and _isSen false shows hh:mm.
                    if (_curTime <= 3600)
                    {
                        tTime = tMinStr + ":" + tSecStr;
                    }
                    else
                    {
                        tTime = tHourStr + ":" + tMinStr + ":" + tSecStr;
                    }
                }else{
                    tTime=tHourStr+":"+tMinStr;
                }

                _show.Text = tTime;
                // Stops after the tick that shows 00:00, because tSec has then gone to -1. A start
                // of 2 shows 00:02, 00:01, 00:00, then the timer unregisters and _end runs.
                if (tHour == 0 && tMin == 0 && tSec < 0)
                {
                    _parent.UnRegisterTimedUpdate(tCallback);
                    if (_end != null)
                    {
                        _end();
                    }
                }

            };
			// Registered on _parent with a 1.0 s interval, so the ticks follow that container's
			// timed updates.
			_parent.RegisterTimedUpdate (tCallback, 1.0f, true);
        }


        //获取不同类型，到小图标名称
        public static string GetPngByIdSmall(int id)
        {
            // A new dictionary is built on every call. Ids 2001 to 2006 map to sprite names, and
            // any other id makes the indexer throw KeyNotFoundException.
            Dictionary<int, string> mCache = new Dictionary<int, string>();
            mCache.Add(2001, "gem_icon");
            mCache.Add(2002, "gold_icon");
            mCache.Add(2003, "physical_icon");
            mCache.Add(2004, "pvp_icon");
            mCache.Add(2005, "exp");
            mCache.Add(2006, "start_icon");
            string _png = mCache[id];
            return _png;
        }

        //获取不同类型，到小图标背景名称
        public static string GetPngByIdSmallBg(int id)
        {
            // Same ids as GetPngByIdSmall, mapped to background sprite names; 2005 and 2006 share
            // one. Any other id throws KeyNotFoundException.
            Dictionary<int, string> mCache = new Dictionary<int, string>();
            mCache.Add(2001, "status_bg_baoshi");
            mCache.Add(2002, "status_bg_jinbi");
            mCache.Add(2003, "status_bg_tili");
            mCache.Add(2004, "status_bg_jingjidian");
            mCache.Add(2005, "status_bg");
            mCache.Add(2006, "status_bg");
            string _png = mCache[id];
            return _png;
        }

        #region 窗口弹出特效

        public static void WinScaleEffect(RgContainer _parent, RgView _bg)
        {
        }

        /// <summary>
        /// Pop-in bounce: starts at scale 0.92, eases out to 1.02 in 0.15 s, settles at 1 in 0.05
        /// s, then runs _callback. A null view, or one without a transform, runs _callback at once,
        /// so the caller's continuation still happens.
        /// </summary>
        public static void SetWinScaleEffect(RgView _bg, MDele.MCallback _callback = null)
        {
            if (_bg == null || _bg.tf == null)
            {
                if (_callback != null)
                {
                    _callback();
                }
                return;
            }
            // The start scale is forced first, so calling this again restarts the bounce from 0.92
            // whatever the current scale is.
            _bg.SetScale(0.92f);
            TweenScale tTween = _bg.SetTweenTowardScaleXYZ(1.02f, 0.15f, UITweener.Style.Once);
            RgView.SetTweenMethod(tTween, UITweener.Method.EaseOut);
            EventDelegate.Add(tTween.onFinished, delegate ()
            {
                tTween = _bg.SetTweenTowardScaleXYZ(1f, 0.05f, UITweener.Style.Once);
                RgView.SetTweenMethod(tTween, UITweener.Method.EaseOut);
                // With no callback, no handler is attached to the settling tween.
                if (_callback != null)
                    EventDelegate.Add(tTween.onFinished, delegate ()
                    {
                        if (_callback != null)
                        {
                            _callback();
                        }
                    }, true);
            }, true);
        }

        /// <summary>
        /// Larger bounce: 0.8, then 1.2 in 0.3 s, then 0.9 in 0.1 s, then 1 in 0.1 s. After a
        /// further 0.2 s delay registered on the main UI, _callback runs.
        /// </summary>
        public static void SetWinNewEffect1(RgView _bg, MDele.MCallback _callback = null)
        {
            if (_bg == null || _bg.tf == null)
            {
                if (_callback != null)
                {
                    _callback();
                }
                return;
            }
            _bg.SetScale(0.8f);
            TweenScale tTweenBegin = _bg.SetTweenTowardScaleXYZ(1.2f, 0.3f, UITweener.Style.Once);
            // Only the first step of this chain is given tweenGroup 1.
            tTweenBegin.tweenGroup = 1;
            RgView.SetTweenMethod(tTweenBegin, UITweener.Method.EaseOut);
            EventDelegate.Add(tTweenBegin.onFinished, delegate ()
            {
                TweenScale tTween = _bg.SetTweenTowardScaleXYZ(0.9f, 0.1f, UITweener.Style.Once);
                RgView.SetTweenMethod(tTween, UITweener.Method.EaseOut);
                EventDelegate.Add(tTween.onFinished, delegate ()
                {
                    TweenScale tTweenEnd = _bg.SetTweenTowardScaleXYZ(1f, 0.1f, UITweener.Style.Once);
                    RgView.SetTweenMethod(tTweenEnd, UITweener.Method.EaseOut);
                    EventDelegate.Add(tTweenEnd.onFinished, delegate ()
                    {
                        // The delay runs on UI.instance.uMain, so it depends on the main UI
                        // existing when the bounce ends.
                        UI.instance.uMain.RegisterDelay(delegate () {
                            if (_callback != null)
                            {
                                _callback();
                            }
                        }, 0.2f);     
                    }, true);
                }, true);
            }, true);
        }

        /// <summary>
        /// Same steps and timing as SetWinScaleEffect: 0.92, 1.02, 1, then _callback.
        /// </summary>
        public static void SetWinNewEffect2(RgView _bg, MDele.MCallback _callback = null)
        {
            if (_bg == null || _bg.tf == null)
            {
                if (_callback != null)
                {
                    _callback();
                }
                return;
            }
            _bg.SetScale(0.92f);
            TweenScale tTween = _bg.SetTweenTowardScaleXYZ(1.02f, 0.15f, UITweener.Style.Once);
            RgView.SetTweenMethod(tTween, UITweener.Method.EaseOut);
            EventDelegate.Add(tTween.onFinished, delegate ()
            {
                tTween = _bg.SetTweenTowardScaleXYZ(1f, 0.05f, UITweener.Style.Once);
                RgView.SetTweenMethod(tTween, UITweener.Method.EaseOut);
                if (_callback != null)
                    EventDelegate.Add(tTween.onFinished, delegate ()
                    {
                        if (_callback != null)
                        {
                            _callback();
                        }
                    }, true);
            }, true);
        }

        /// <summary>
        /// Applies no animation: _bg is ignored and _callback runs immediately.
        /// </summary>
        public static void SetWinNewEffect3(RgView _bg, MDele.MCallback _callback = null)
        {
            if (_callback != null)
            {
                _callback();
            }
        }

        /// <summary>
        /// Runs _callback first, then covers the screen with a black 1280 by 960 sprite on a
        /// depth-100 panel under the main UI. The sprite fades to transparent over 0.8 s and is
        /// then destroyed. _bg is only checked, never animated.
        /// </summary>
        public static void SetWinNewEffect4(RgView _bg, MDele.MCallback _callback = null)
        {
            if (_bg == null || _bg.tf == null)
            {
                if (_callback != null)
                {
                    _callback();
                }
                return;
            }
            if (_callback != null)
            {
                _callback();
            }
            // The overlay is created under the main UI rather than under _bg, so it covers
            // everything drawn at lower panel depths.
            RgContainer tBlackCont = RgCreator.CreateContainer(UI.instance.uMain, "tBlackCont", 0, 0, 0, -2000f);
            tBlackCont.SetPanel(false).depth = 100;
            tBlackCont.SetPanel(false).sortingOrder = 100;
            RgSprite tSprite = RgCreator.CreateSprite(tBlackCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 10);
            tSprite.SetColor(Color.black);
            tSprite.SetWH(1280f, 960f);
            tSprite.GetCollider();
            // The fade animates only alpha, from the sprite's current full black toward 0.
            TweenColor tTween = tSprite.SetTweenTowardAlpha(0.0f, 0.8f, UITweener.Style.Once);
            RgView.SetTweenMethod(tTween, UITweener.Method.EaseOut);
            EventDelegate.Add(tTween.onFinished, delegate ()
            {
                // The overlay container is destroyed when the fade ends, so each call leaves
                // nothing behind.
                tBlackCont = UtilG.Destory<RgContainer>(tBlackCont);
            }, true);
        }

        /// <summary>
        /// Reverse of SetWinNewEffect4: the black overlay starts transparent and reaches full
        /// opacity in 0.3 s. Then _callback runs and the overlay is removed, so whatever the
        /// callback changes happens while the screen is fully black.
        /// </summary>
        public static void SetWinNewEffect5(RgView _bg, MDele.MCallback _callback = null)
        {
            if (_bg == null || _bg.tf == null)
            {
                if (_callback != null)
                {
                    _callback();
                }
                return;
            }
            RgContainer tBlackCont = RgCreator.CreateContainer(UI.instance.uMain, "tBlackCont", 0, 0, 0, -2000f);
            tBlackCont.SetPanel(false).depth = 100;
            tBlackCont.SetPanel(false).sortingOrder = 100;
            RgSprite tSprite = RgCreator.CreateSprite(tBlackCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 10);
            tSprite.SetColor(Color.black);
			tSprite.SetWH(1280f, 960f);
            tSprite.GetCollider();
            tSprite.SetAlpha(0.0f);
            TweenColor tTween = tSprite.SetTweenTowardAlpha(1.0f, 0.3f, UITweener.Style.Once);
            EventDelegate.Add(tTween.onFinished, delegate ()
            {
                // The callback runs before the overlay is destroyed.
                if (_callback != null)
                {
                    _callback();
                }
                tBlackCont = UtilG.Destory<RgContainer>(tBlackCont);
            }, true);
        }

        /// <summary>
        /// 整体容器下滑特效
        /// </summary>
        public static void ContDownShowEffect(RgContainer _cont, float _toY, float _duration, float offsetDistance = 600, float _rebound = -35, MDele.MCallback _finish = null)
        {
            if (_cont == null || _cont.tf == null)
            {
                if (_finish != null)
                {
                    _finish();
                }
                return;
            }
			// The target is shifted by the screen height offset. The container jumps
			// offsetDistance above the target, slides for _duration to _rebound past it, then
			// settles in 0.1 s. With the defaults and a zero offset, a _toY of 0 starts at 600,
			// overshoots to -35, then ends at 0.
			_toY+=Cf.screenToAppOffsetHeight;
            _cont.Y = _toY + offsetDistance;
            TweenPosition tTweenPos = _cont.SetTweenTowardPos(_cont.X, _toY + _rebound, _duration, UITweener.Style.Once);
            EventDelegate.Add(tTweenPos.onFinished, delegate ()
            {
                // The settle step reads _cont.X when it starts, so a horizontal change made in
                // between is kept.
                tTweenPos = _cont.SetTweenTowardPos(_cont.X, _toY, 0.1f, UITweener.Style.Once);
                EventDelegate.Add(tTweenPos.onFinished, delegate ()
                {
                    if (_finish != null)
                    {
                        _finish();
                    }
                }, true);
            }, true);
        }

        /// <summary>
        /// 整体容器右滑特效
        /// </summary>
        public static void ContLeftShowEffect(RgContainer _cont, float _toX, float _duration, float offsetDistance = -800, float _rebound = 35, MDele.MCallback _finish = null)
        {
            if (_cont == null || _cont.tf == null)
            {
                if (_finish != null)
                {
                    _finish();
                }
                return;
            }
			// The target is shifted left by the screen width offset. With the defaults and a zero
			// offset, a _toX of 0 starts at -800, overshoots to 35, then ends at 0.
			_toX-=Cf.screenToAppOffsetWidth;
            _cont.X = _toX + offsetDistance;
            TweenPosition tTweenPos = _cont.SetTweenTowardPos(_toX + _rebound, _cont.Y, _duration, UITweener.Style.Once);
            EventDelegate.Add(tTweenPos.onFinished, delegate ()
            {
                tTweenPos = _cont.SetTweenTowardPos(_toX, _cont.Y, 0.1f, UITweener.Style.Once);
                EventDelegate.Add(tTweenPos.onFinished, delegate ()
                {
                    if (_finish != null)
                    {
                        _finish();
                    }
                }, true);
            }, true);
        }

        /// <summary>
        /// 整体容器向左滑出
        /// </summary>
        public static void ContLeftOutEffect(RgContainer _cont, float _toX = -1000, float _duration = 0.35f, float _rebound = 35, MDele.MCallback _finish = null)
        {
            if (_cont == null || _cont.tf == null)
            {
                if (_finish != null)
                {
                    _finish();
                }
                return;
            }
			// First moves _rebound away from the current X (default +35 in 0.1 s), then slides to
			// the shifted _toX over _duration.
			_toX-=Cf.screenToAppOffsetWidth;
            TweenPosition tTweenPos = _cont.SetTweenTowardPos(_cont.X + _rebound, _cont.Y, 0.1f, UITweener.Style.Once);
            EventDelegate.Add(tTweenPos.onFinished, delegate ()
            {
                tTweenPos = _cont.SetTweenTowardPos(_toX, _cont.Y, _duration, UITweener.Style.Once);
                EventDelegate.Add(tTweenPos.onFinished, delegate ()
                {
                    if (_finish != null)
                    {
                        _finish();
                    }
                }, true);
            }, true);
        }

        /// <summary>
        /// 水平方向移动
        /// </summary>
        /// <param name="_toX"></param>
        /// <param name="_duration"></param>
        /// bool 是否屏幕偏移
        public static void ContHorizontalTweenEffect(RgContainer _cont, float _toX, float _duration = 0.35f, MDele.MCallback _finish = null, bool _bool = false)
        {
            if (_cont == null || _cont.tf == null)
            {
                if (_finish != null)
                {
                    _finish();
                }
                return;
            }
            // With _bool set, the width offset is added away from zero: positive targets move
            // further right, and zero or negative targets further left.
            if (_bool)
            {
                if (_toX > 0)
                {
                    _toX += Cf.screenToAppOffsetWidth;
                }
                else
                {
                    _toX -= Cf.screenToAppOffsetWidth;
                }
            }
            // Single ease-out move on x only; y stays at the value read when the tween starts.
            TweenPosition tTweenPos = _cont.SetTweenTowardPos(_toX, _cont.Y, _duration);
            RgView.SetTweenMethod(tTweenPos, UITweener.Method.EaseOut);
            EventDelegate.Add(tTweenPos.onFinished, delegate ()
            {
                if (_finish != null)
                {
                    _finish();
                }
            }, true);
        }

        /// <summary>
        /// 垂直方向移动
        /// </summary>
        public static void ContVerticalTweenEffect(RgContainer _cont, float _toY, float _duration = 0.35f, MDele.MCallback _finish = null)
        {
            if (_cont == null || _cont.tf == null)
            {
                if (_finish != null)
                {
                    _finish();
                }
                return;
            }
            // The height offset is always applied, away from zero; a target of exactly 0 becomes
            // -Cf.screenToAppOffsetHeight.
            if (_toY > 0)
            {
                _toY += Cf.screenToAppOffsetHeight;
            }
            else
            {
                _toY -= Cf.screenToAppOffsetHeight;
            }
            TweenPosition tTweenPos = _cont.SetTweenTowardPos(_cont.X, _toY, _duration);
            RgView.SetTweenMethod(tTweenPos, UITweener.Method.EaseOut);
            EventDelegate.Add(tTweenPos.onFinished, delegate ()
            {
                if (_finish != null)
                {
                    _finish();
                }
            }, true);
        }

        /// <summary>
        /// 整体容器向下滑出
        /// </summary>
        public static void ContDownOutEffect(RgContainer _cont, float _toY = 1000, float _duration = 0.35f, float _rebound = -35, MDele.MCallback _finish = null)
        {
            if (_cont == null || _cont.tf == null)
            {
                if (_finish != null)
                {
                    _finish();
                }
                return;
            }
			// Both steps aim at absolute Y values: first _toY + _rebound in 0.1 s, then _toY over
			// _duration. With the defaults and a zero offset, that is 965 and then 1000.
			_toY+=Cf.screenToAppOffsetHeight;
            TweenPosition tTweenPos = _cont.SetTweenTowardPos(_cont.X, _toY + _rebound, 0.1f, UITweener.Style.Once);
            EventDelegate.Add(tTweenPos.onFinished, delegate ()
            {
                tTweenPos = _cont.SetTweenTowardPos(_cont.X, _toY, _duration, UITweener.Style.Once);
                EventDelegate.Add(tTweenPos.onFinished, delegate ()
                {
                    if (_finish != null)
                    {
                        _finish();
                    }
                }, true);
            }, true);
        }

        /// <summary>
        /// 整体容器绕X轴旋转一定角度出现
        /// </summary>
        public static void ContRotXShowEffect(RgContainer _cont, float _toOffsetRotX = 30, MDele.MCallback _finish = null)
        {
            if (_cont == null || _cont.tf == null)
            {
                if (_finish != null)
                {
                    _finish();
                }
                return;
            }
            // Starts edge-on at -90 degrees about x. The two steps pass 90 + offset and then
            // -offset, which together with the start add up to 0. For 30 that is -90, +120, -30.
            _cont.tf.localEulerAngles = new Vector3(-90f, _cont.tf.localEulerAngles.y, _cont.tf.localEulerAngles.z);
            RgTweenRotation tTweenRot = _cont.SetTweenRot(90 + _toOffsetRotX, 0, 0, 0.3f, UITweener.Style.Once, true);
            RgView.SetTweenMethod(tTweenRot, UITweener.Method.EaseOut);
            EventDelegate.Add(tTweenRot.onFinished, delegate ()
            {
                // The settle step uses the opposite last argument to SetTweenRot from the first
                // step (false instead of true).
                tTweenRot = _cont.SetTweenRot(-_toOffsetRotX, 0, 0, 0.1f, UITweener.Style.Once, false);
                RgView.SetTweenMethod(tTweenRot, UITweener.Method.EaseOut);
                EventDelegate.Add(tTweenRot.onFinished, delegate ()
                {
                    if (_finish != null)
                    {
                        _finish();
                    }
                }, true);
            }, true);
        }

        /// <summary>
        /// 整体容器绕Y轴旋转一定角度出现
        /// </summary>
        public static void ContRotYShowEffect(RgContainer _cont, float _toOffsetRotY = 30, MDele.MCallback _finish = null)
        {
            if (_cont == null || _cont.tf == null)
            {
                if (_finish != null)
                {
                    _finish();
                }
                return;
            }
            // Same as the x version, about y: -90, then 90 + offset, then -offset.
            _cont.tf.localEulerAngles = new Vector3(_cont.tf.localEulerAngles.x, -90f, _cont.tf.localEulerAngles.z);
            RgTweenRotation tTweenRot = _cont.SetTweenRot(0, 90 + _toOffsetRotY, 0, 0.3f, UITweener.Style.Once, true);
            RgView.SetTweenMethod(tTweenRot, UITweener.Method.EaseOut);
            EventDelegate.Add(tTweenRot.onFinished, delegate ()
            {
                tTweenRot = _cont.SetTweenRot(0, -_toOffsetRotY, 0, 0.1f, UITweener.Style.Once, false);
                RgView.SetTweenMethod(tTweenRot, UITweener.Method.EaseOut);
                EventDelegate.Add(tTweenRot.onFinished, delegate ()
                {
                    if (_finish != null)
                    {
                        _finish();
                    }
                }, true);
            }, true);
        }

        /// <summary>
        /// 窗口跳动
        /// </summary>
        public static void WinScaleEffect2(RgContainer _parent, RgView _bg, MDele.MCallback _callback = null)
        {
            // Same 0.92, 1.02, 1 bounce as SetWinScaleEffect, without the ease-out method and
            // without the null check, so _bg must be a live view.
            _bg.SetScale(0.92f);
            TweenScale tTween = _bg.SetTweenTowardScaleXYZ(1.02f, 0.15f, UITweener.Style.Once);
            EventDelegate.Add(tTween.onFinished, delegate ()
            {
                tTween = _bg.SetTweenTowardScaleXYZ(1f, 0.05f, UITweener.Style.Once);
                if (_callback != null)
                    EventDelegate.Add(tTween.onFinished, delegate ()
                    {
                        if (_callback != null)
                        {
                            _callback();
                        }
                    }, true);
            }, true);
        }
        #endregion

        #region 按钮点击特效
        //添加按钮遮罩
        //必须传父节点，按钮名称，x,y坐标，容器深度
        public static RgSprite AddPressEffect(RgContainer _parent, string _btnName, float _x, float _y, int _depth)
        {
            // A null parent or an empty name returns null and creates nothing.
            if (_parent == null || string.IsNullOrEmpty(_btnName))
            {
                return null;
            }
            string tBtnName = string.Empty;
            // Maps a button's base sprite to its pressed-state sprite. For example, bg_3 becomes
            // btn_3, the overlay the popups above create by hand. Names not listed get no mapping.
            switch (_btnName)
            {
                case "bg_5":
                    tBtnName = "bg_1";
                    break;
                case "bg_3":
                    tBtnName = "btn_3";
                    break;
                case "bg_4":
                    tBtnName = "btn_2";
                    break;
                case "bg_73":
                    tBtnName = "btn_11";
                    break;
                case "bg_74":
                    tBtnName = "btn_12";
                    break;
                case "bg_65":
                    tBtnName = "btn_5";
                    break;
                case "bg_60":
                    tBtnName = "btn_6";
                    break;
                case "bg_70":
                    tBtnName = "btn_10";
                    break;
            }
            UtilG.Log("使用了点击特效！！！！！！！！！！！！！！！！！！！！！");
            // The pressed sprite is returned visible, and the caller decides when to show or hide
            // it.
            RgSprite tBtnPress = RgCreator.CreateSprite(_parent, "internalNGUI/Atlas/Base/Base", tBtnName, _x, _y, _depth);
            return tBtnPress;
        }
        #endregion

        /// <summary>
        /// 生日奖励
        /// </summary>
        public static void CreateBirthdayMes(RgContainer _Cont, MDele.MCallback sulDelegate = null, RDUnit _uint = null)
        {
            // Modal reward panel on a depth-10 panel. It has a translucent full-screen cover, a
            // spinning light, background frames, the unit's name, four fixed bonus lines, a
            // confirm button, and a particle effect on its own panel.
            RgContainer tCont = RgCreator.CreateContainer(_Cont, "tCont", 0, 0, 0, -1000f);
            tCont.SetPanel(false).depth = 10;
            tCont.SetPanel(false).sortingOrder = 0;
            RgSprite tFatherSprite = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 1);
            tFatherSprite.SetStyle(UIBasicSprite.Type.Sliced);
            // The cover is twice the app screen in each direction and set to alpha 0.3, so the
            // screen behind stays visible.
            tFatherSprite.SetWH(Cf.screenToAppWidth * 2f, Cf.screenToAppHeight * 2f);
            tFatherSprite.SetColor(255);
            tFatherSprite.SetAlpha(0.3f);
            tFatherSprite.GetCollider();

            RgSprite tLightSprite = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "effect_12", 0f, 200f, 1, UIWidget.Pivot.Center, 0f);
            // Loop style with 360 degrees over 10 s gives one full turn every ten seconds,
            // repeated while the panel exists.
            tLightSprite.SetTweenRot(0, 0, 360f, 10f, UITweener.Style.Loop, false);

            //背景
            RgSprite bg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 0f, 0f, 1, UIWidget.Pivot.Center, 0f);
            bg.SetStyle(UIBasicSprite.Type.Sliced);
            bg.SetWH(624, 408);

            //名称背景
            RgSprite tNameSprite = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_name_bg_1", 0f, 190f, 2, UIWidget.Pivot.Center, 0f);
            RgTexture tGiftTexture = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/panel_title_1", "panel_title_1", 0f, 190f, 4, UIWidget.Pivot.Center);

            RgSprite tRewardBg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_1", 0f, 20f, 3, UIWidget.Pivot.Center, 0f);
            tRewardBg.SetStyle(UIBasicSprite.Type.Sliced);
            tRewardBg.SetWH(586, 256);

            RgSprite refereshSprite = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_bg_9", 0f, 0f, 4, UIWidget.Pivot.Center, 0f);
            refereshSprite.SetStyle(UIBasicSprite.Type.Sliced);
            refereshSprite.SetWH(562, 156);
            
            //名称
            RgLabel tNameLabel = RgCreator.CreateText(tCont, _uint.name, 0, 125, 10, 26);
            tNameLabel.SetColor(Color.yellow);
            RgLabel tTitleLabel = RgCreator.CreateText(tCont, Lang.inst().Get(2, 531), 0, 95, 10, 22);

            string[] tTitleStrArr = new string[] { Lang.inst().Get(1, 11), Lang.inst().Get(1, 12), Lang.inst().Get(1, 13), Lang.inst().Get(1, 15) };
            string[] tAttrStr = new string[] { "50%", "10%", "10%", "20" };
            // Rows step down by 32 from y=48, giving 48, 16, -16 and -48. Each row has a title at
            // x=-100, a plus sign at 0 and a value at 20. Titles are paired with the fixed values
            // 50%, 10%, 10% and 20 by index.
            for (int i = 0; i < 4; i++)
            {
                RgLabel tGiftQualityLabel = RgCreator.CreateText(tCont, tTitleStrArr[i], -100, 48 - i * 32, 10, 24, UIWidget.Pivot.Left, 0f, 4209818623u);
                tGiftQualityLabel.SetColor(4294416895u);
                RgLabel tAddLabel = RgCreator.CreateText(tCont, "+", 0, 48 - i * 32, 10, 24, UIWidget.Pivot.Left, 0f, 4209818623u);
                tAddLabel.SetColor(Color.green);
                RgLabel tAttrLabel = RgCreator.CreateText(tCont, tAttrStr[i], 20, 48 - i * 32, 10, 24, UIWidget.Pivot.Left, 0f, 4209818623u);
            }

            RgSprite confirm = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "bg_3", 0f, -148f, 5, UIWidget.Pivot.Center, 0f);
            RgSprite con = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Text/Text", "queren", 0f, -148f, 6, UIWidget.Pivot.Center, 0f);
            // Confirm destroys the whole panel, including the effect container, before sulDelegate
            // runs.
            confirm.GetEventLis().onClick += delegate(GameObject _go)
            {
                tCont = UtilG.Destory<RgContainer>(tCont);
                if (sulDelegate != null)
                {
                    sulDelegate();
                }
            };

            //特效
            RgContainer mEffCont = RgCreator.CreateContainer(tCont, "mEffCont");
            // The effect gets its own panel at depth and sorting order 11, one above the main
            // panel's 10.
            mEffCont.SetPanel(false).depth = 11;
            mEffCont.SetPanel(false).sortingOrder = 11;
            GameObject eff = Util3D.PlayParticleEffect(mEffCont.tf, "Effect/Rg/Prefab/brithdayflowereffect/flower_effect", new Vector3(10f, 10f, -500f), -1f, -1f, true);
            // Scale and rotation are reset after spawning, so the effect uses the container's
            // space as it is.
            eff.transform.localScale = new Vector3(1f, 1f, 1f);
            eff.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            // Moves the effect's whole transform hierarchy onto Layer_UI together.
            UtilG.SetTreeLayer(eff.transform, "Layer_UI");
        }

        /// <summary>
        /// Damped rotation shake. Each round turns by a random offset halfway out, back the full
        /// offset, and halfway again. Both bounds then drop by a random attenuation and the next
        /// round starts. Once the lower bound is below zero, the saved rotation is restored and the
        /// tween removed. With the defaults this gives exactly two rounds: after the first, min is
        /// between 0 and 0.4; after the second, it is at most -1.2.
        /// </summary>
        public static void SetShakeEffectWithAtten(RgContainer _tTargetView, float _min = 2f, float _max = 4f,
                                                    float _attenMin = 1.6f, float _attenMax = 2f)
        {
            if (_tTargetView == null)
            {
                return;
            }
            float tShakeMin = _min;
            float tShakeMax = _max;
            float tShakeAttenMin = _attenMin;
            float tShakeAttenMax = _attenMax;
            RgTweenRotation tShakeTweenRot = null;
            RgContainer tTargetView = _tTargetView;
            MDele.MCallback tCallback = null;
            Vector3 tSrcPos = tTargetView.GetPos();
            // The rotation is saved before any round, so the final restore returns exactly to it.
            Quaternion tSrcRot = tTargetView.GetRot();
            tCallback = delegate () {
                if (tTargetView == null)
                {
                    return;
                }
                    // A fresh attenuation between _attenMin and _attenMax is drawn every round,
                    // including the round that ends the loop.
                    float tAtten = UnityEngine.Random.Range(tShakeAttenMin, tShakeAttenMax);


                    // Ends the loop: restores the saved local rotation and destroys the last tween
                    // component.
                    if (tShakeMin < 0f)
                    {
                        tTargetView.tf.localRotation=tSrcRot;
                        if (tShakeTweenRot != null)
                        {
                            GameObject.Destroy(tShakeTweenRot);
                        }
                    }
                    else
                    {
                        RgContainer tCont = tTargetView;
                        // The x swing is half and the y swing a quarter of the z range, and each
                        // axis gets its own random sign.
                        float tRotRX = UnityEngine.Random.Range(tShakeMin / 2f, tShakeMax / 2f);
                        if (UnityEngine.Random.Range(1, 101) > 50)
                        {
                            tRotRX *= (-1f);
                        }
                        float tRotRY = UnityEngine.Random.Range(tShakeMin / 4f, tShakeMax / 4f);
                        if (UnityEngine.Random.Range(1, 101) > 50)
                        {
                            tRotRY *= (-1f);
                        }
                        float tRotRZ = UnityEngine.Random.Range(tShakeMin, tShakeMax);
                        if (UnityEngine.Random.Range(1, 101) > 50)
                        {
                            tRotRZ *= (-1f);
                        }
                        Vector3 tRotOffset = new Vector3(tRotRX, tRotRY, tRotRZ);
                        Quaternion tSrcRoat = tCont.tf.localRotation;
                        // The first step always lasts 0.08 s; the two following steps share this
                        // random 0.02 to 0.05 s.
                        float tTime = UnityEngine.Random.Range(0.02f, 0.05f);
                        tShakeTweenRot = RgTweenRotation.Begin(tCont.go, 0.08f, tRotOffset / 2, false);
                        tShakeTweenRot.style = UITweener.Style.Once;
                        EventDelegate.Add(tShakeTweenRot.onFinished, delegate ()
                        {
                            tShakeTweenRot = RgTweenRotation.Begin(tCont.go, tTime, -tRotOffset, false);
                            EventDelegate.Add(tShakeTweenRot.onFinished, delegate ()
                            {
                                tShakeTweenRot = RgTweenRotation.Begin(tCont.go, tTime, tRotOffset / 2, false);
                                EventDelegate.Add(tShakeTweenRot.onFinished, delegate ()
                                {
                                    tShakeMin -=  tAtten;
                                    tShakeMax -=  tAtten;
                                    // Starts the next round with the reduced bounds from inside
                                    // the last finish handler, so rounds never overlap.
                                    tCallback();
                                }, true);
                            }, true);
                        }, true);
                    }
            };
            tCallback();
        }

        /// <summary>
        /// Same damped loop as SetShakeEffectWithAtten, but it moves position in x and y through
        /// SetTweenPos, with steps of 0.04 s and then two of 0.01 to 0.025 s. When it stops,
        /// tf.position is set back to what GetPos returned before the first round.
        /// </summary>
        public static void SetShakeEffectWithAtten2(RgContainer _tTargetView, float _min = 2f, float _max = 4f,
                                                   float _attenMin = 1.6f, float _attenMax = 2f)
        {
            if (_tTargetView == null)
            {
                return;
            }
            float tShakeMin = _min;
            float tShakeMax = _max;
            float tShakeAttenMin = _attenMin;
            float tShakeAttenMax = _attenMax;
            TweenPosition tShakeTweenRot = null;
            RgContainer tTargetView = _tTargetView;
            MDele.MCallback tCallback = null;
            Vector3 tSrcPos = tTargetView.GetPos();
            tCallback = delegate () {
                if (tTargetView == null)
                {
                    return;
                }
                // A fresh attenuation is drawn every round, as in the rotation version.
                float tAtten = UnityEngine.Random.Range(tShakeAttenMin, tShakeAttenMax);
                
                
                if (tShakeMin < 0f)
                {
                    tTargetView.tf.position = tSrcPos;
                    if (tShakeTweenRot != null)
                    {
                        GameObject.Destroy(tShakeTweenRot);
                    }
                }
                else
                {
                    RgContainer tCont = tTargetView;
                    float tRotRX = UnityEngine.Random.Range(tShakeMin / 2f, tShakeMax / 2f);
                    if (UnityEngine.Random.Range(1, 101) > 50)
                    {
                        tRotRX *= (-1f);
                    }
                    float tRotRY = UnityEngine.Random.Range(tShakeMin / 4f, tShakeMax / 4f);
                    if (UnityEngine.Random.Range(1, 101) > 50)
                    {
                        tRotRY *= (-1f);
                    }
                    float tRotRZ = UnityEngine.Random.Range(tShakeMin, tShakeMax);
                    if (UnityEngine.Random.Range(1, 101) > 50)
                    {
                        tRotRZ *= (-1f);
                    }
                    Vector3 tRotOffset = new Vector3(tRotRX, tRotRY, tRotRZ);
                    float tTime = UnityEngine.Random.Range(0.01f, 0.025f);
                    // The offsets go out by half, back by the full offset, then out by half again.
                    tShakeTweenRot = tCont.SetTweenPos(tRotOffset.x / 2.0f, tRotOffset.y / 2.0f, 0.04f, UITweener.Style.Once);
                        EventDelegate.Add(tShakeTweenRot.onFinished, delegate ()
                        {
                            tShakeTweenRot = tCont.SetTweenPos(-tRotOffset.x, -tRotOffset.y, tTime, UITweener.Style.Once);
                            EventDelegate.Add(tShakeTweenRot.onFinished, delegate ()
                            {
                                tShakeTweenRot = tCont.SetTweenPos(tRotOffset.x / 2.0f, tRotOffset.y / 2.0f, tTime, UITweener.Style.Once);
                                EventDelegate.Add(tShakeTweenRot.onFinished, delegate ()
                                {
                                    tShakeMin -= tAtten;
                                    tShakeMax -= tAtten;
                                    tCallback();
                                }, true);
                            }, true);
                        }, true);
                }
            };
            tCallback();
        }

        /// <summary>
        /// Counts rapid clicks on _lis. A click within 0.3 s of the previous one raises the count,
        /// a slower one resets it to 0, and reaching _maxCnt shows _tip and starts over. With the
        /// default 3 and a first click more than 0.3 s after setup, the tip appears on the fourth
        /// quick click.
        /// </summary>
        public static void SetBoredTips(RgContainer _tipParent, UIEventListener _lis, string _tip, int _maxCnt = 3)
        {
            if (_lis == null)
            {
                return;
            }
            int tClickCount = 0;
            // realtimeSinceStartup ignores Time.timeScale, so the 0.3 s window holds even while
            // the game is paused.
            float tLastTime = Time.realtimeSinceStartup;
            _lis.onClick += delegate (GameObject _go) {
                if ((Time.realtimeSinceStartup - tLastTime) > 0.3f)
                {
                    tClickCount = 0;
                }
                else
                {
                    tClickCount++;
                    if (tClickCount >= _maxCnt)
                    {
                        UWinTool.ShowTextPrompt(_tipParent, _tip, 10);
                        tClickCount = 0;
                    }
                }
                // The time is updated after every click, so each click is measured against the one
                // right before it.
                tLastTime = Time.realtimeSinceStartup;
            };
        }

        public static RgContainer SetScrollBar(RgContainer _view, float _len, int _depth)
        {
            // Creates a container named ScrollBar under _view at _depth and returns it empty.
            RgContainer tContainer = RgCreator.CreateContainer(_view, "ScrollBar", 0, 0, _depth);

            return tContainer;
        }

        /// <summary>
        /// 数字滚动
        /// </summary>
        public static void NumScroll(RgLabel _label, int _forNum, int _backNum, Cf.ItemKindEnum _style, float _duration = 1)
        {
            RgContainer tParentCont = null;

            // Each item kind keeps one container in its static field. An earlier container for the
            // same kind is destroyed and a new one created under the label's parent, and the new
            // scroll runs on the new container. Kinds other than Gold, Gem and Honor return
            // without animating.
            switch (_style)
            {
                case Cf.ItemKindEnum.Gold:
                    if (mGoldNumScrollCont == null)
                    {
                        mGoldNumScrollCont = RgCreator.CreateContainer(_label.parent, "mGoldNumScrollCont");
                    }
                    else
                    {
                        mGoldNumScrollCont = UtilG.Destory<RgContainer>(mGoldNumScrollCont);
                        mGoldNumScrollCont = RgCreator.CreateContainer(_label.parent, "mGoldNumScrollCont");
                    }
                    tParentCont = mGoldNumScrollCont;
                    break;
                case Cf.ItemKindEnum.Gem:
                    if (mGemNumScrollCont == null)
                    {
                        mGemNumScrollCont = RgCreator.CreateContainer(_label.parent, "mGemNumScrollCont");
                    }
                    else
                    {
                        mGemNumScrollCont = UtilG.Destory<RgContainer>(mGemNumScrollCont);
                        mGemNumScrollCont = RgCreator.CreateContainer(_label.parent, "mGemNumScrollCont");
                    }
                    tParentCont = mGemNumScrollCont;
                    break;
                case Cf.ItemKindEnum.Honor:
                    if (mHonorNumScrollCont == null)
                    {
                        mHonorNumScrollCont = RgCreator.CreateContainer(_label.parent, "mHonorNumScrollCont");
                    }
                    else
                    {
                        mHonorNumScrollCont = UtilG.Destory<RgContainer>(mHonorNumScrollCont);
                        mHonorNumScrollCont = RgCreator.CreateContainer(_label.parent, "mHonorNumScrollCont");
                    }
                    tParentCont = mHonorNumScrollCont;
                    break;
                default:break;
            }

            if (tParentCont == null)
            {
                return;
            }
            if (_label != null)
            {
                // Distance and direction between the two values. Equal values return at once and
                // leave the label unchanged.
                int tAllAssets = Mathf.Abs(_backNum - _forNum);
                int tSign = (_backNum - _forNum) > 0 ? 1 : -1;
                if (tAllAssets == 0)
                {
                    return;
                }
                MDele.MCallback tUpdateCall = null;
                // Seconds per unit step. For example, 1 s over 50 units gives 0.02.
                float tCountDown = _duration / tAllAssets;
                // Below 0.05 s per unit, the counter switches to fixed 0.05 s ticks, 20 per second
                // of _duration, each adding a chunk. For example, 0 to 1000 over 1 s gives 20
                // ticks of 50.
                if (tCountDown < 0.05)
                {
                    int tScrollNum = (int)(_duration * 20);
                    int tEveryNum = tAllAssets / tScrollNum;
                    // When a remainder exists, the first tScrollNum ticks add tEveryNum and later
                    // ticks add tLastNum. For example, 1030 over 1 s gives 20 ticks of 51 reaching
                    // 1020, then steps of 10.
                    int tLastNum = tAllAssets % tEveryNum;
                    int tCurScrollNum = 0;
                    tUpdateCall = delegate () {
                        if (tLastNum > 0)
                        {
                            if (tCurScrollNum < tScrollNum)
                            {
                                _forNum += tEveryNum * tSign;
                            }
                            else
                            {
                                _forNum += tLastNum * tSign;
                            }
                        }
                        else
                        {
                            _forNum += tEveryNum * tSign;
                        }
                        _label.Text = string.Empty + _forNum;
                        tCurScrollNum++;
                        // The stop test is strict, so the tick after the target is reached goes
                        // past it. That same tick unregisters the update, destroys the container
                        // and writes _backNum, so the label ends exactly on the target.
                        if (tSign > 0)
                        {
                            if (_forNum > _backNum)
                            {
                                tParentCont.UnRegisterTimedUpdate(tUpdateCall);
                                tParentCont = UtilG.Destory<RgContainer>(tParentCont);
                                _label.Text = string.Empty + _backNum;
                            }
                        }
                        else
                        {
                            if (_forNum < _backNum)
                            {
                                tParentCont.UnRegisterTimedUpdate(tUpdateCall);
                                tParentCont = UtilG.Destory<RgContainer>(tParentCont);
                                _label.Text = string.Empty + _backNum;
                            }
                        }
                    };
                    tParentCont.RemoveMono();
                    tParentCont.RegisterTimedUpdate(tUpdateCall, 0.05f, false);
                }
                else
                {
                    // Slow path: one unit per tick every tCountDown seconds. For example, 10 units
                    // over 1 s tick every 0.1 s and finish on the eleventh tick with the label set
                    // to _backNum.
                    tUpdateCall = delegate () {
                        _forNum += tSign;
                        _label.Text = string.Empty + _forNum;
                        if (tSign > 0)
                        {
                            if (_forNum > _backNum)
                            {
                                tParentCont.UnRegisterTimedUpdate(tUpdateCall);
                                tParentCont = UtilG.Destory<RgContainer>(tParentCont);
                                _label.Text = string.Empty + _backNum;
                            }
                        }
                        else
                        {
                            if (_forNum < _backNum)
                            {
                                tParentCont.UnRegisterTimedUpdate(tUpdateCall);
                                tParentCont = UtilG.Destory<RgContainer>(tParentCont);
                                _label.Text = string.Empty + _backNum;
                            }
                        }
                    };
                    tParentCont.RemoveMono();
                    tParentCont.RegisterTimedUpdate(tUpdateCall, tCountDown, false);
                }
            }
        }
    }
}

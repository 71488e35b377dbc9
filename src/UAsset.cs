/*
 * Builds and drives a loading overlay as nested RgContainer objects. Init stores the UMain
 * context, and AddCont builds a loading root holding a fill bar, a percentage label, a description
 * label and a moving fog animation. Callers then push values through UpdateProgress,
 * UpdateSubProgress and the description methods. Each of these writes to whichever display
 * currently exists, checked in a fixed order. StartBgDownload swaps the foreground download view
 * for a bottom-right indicator with a main and a counted sub display, while ShowGoToFullRes and
 * ShowDownloadCompleted replace it with a modal board built by DownLoadBoard.
 */
using System;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class UAsset : RgContainer
    {
        private UMain mRt;
        /// <summary>
        /// Must run before any Update or Show method, since AddCont creates mLoading, the parent
        /// every later container attaches to, and the labels those methods test for.
        /// </summary>
        public void Init(UMain _context)
        {
            mRt = _context;
            AddCont();
        }

        #region UI

        /// <summary>
        /// Load
        /// </summary>
        private RgContainer mLoading;
        private RgLabel mLoadingDescTxt;
        private RgLabel mLoadingTxt;
        private int mCurrentProgress;

        private GameObject mParticleGo;

        /// <summary>
        /// Animation moved horizontally by UpdateProgress so it tracks the percentage along the
        /// bar.
        /// </summary>
        RgAnimation mFog;
        private RgContainer mDownLoad;
        /// <summary>
        /// Bar widgets that the update methods use when set; UpdateSubProgress prefers
        /// mCurtProgress over mLoadingBar, while UpdateProgress uses mTotalProgress only once the
        /// percentage label is gone.
        /// </summary>
        Progress mCurtProgress;
        Progress mTotalProgress;
        RgSprite mLoadingBar;
        private RgContainer mBgDownloadCont;
        private RgLabel mBgDownloadProgress;

        private RgContainer mBgDownloadSubCont;
        private RgLabel mBgDownloadSubProgress;
        /// <summary>
        /// Counts outstanding show requests from UpdateSubBgDownload(bool), so the sub indicator
        /// hides only after every show has been matched by a hide.
        /// </summary>
        private int mBgSubCounter;


        private void AddCont()
        {
            // Root of every overlay view; depth and sortingOrder are both set to 10 on its panel
            // so it draws above panels with lower values.
            mLoading = RgCreator.CreateContainer(this, "mLoading", 0, 0, 0);
            mLoading.SetPanel(false).depth = 10;
            mLoading.SetPanel(false).sortingOrder = 10;

            mDownLoad = UtilG.Destory(mDownLoad);
            mDownLoad = RgCreator.CreateContainer(mLoading, "mDownLoad", 0, 0, 0);
            RgCreator.CreateSprite(mDownLoad, "internalNGUI/Atlas/Base/Base", "bg_42", 0, -210, 3, UIWidget.Pivot.Center, 0);
            // Uses the same sprite as the track below, placed 22 units higher and made a
            // horizontal Filled sprite 10 high, so SetFillAmount in UpdateSubProgress draws it as
            // a bar from 0 to 1.
            mLoadingBar = RgCreator.CreateSprite(mDownLoad, "internalNGUI/Atlas/Base/Base", "bg_42", 0, -188, 3, UIWidget.Pivot.Center, 0);
            mLoadingBar.Height = 10;
            mLoadingBar.SetStyle(UIBasicSprite.Type.Filled);
            mLoadingBar.SetFillAmount(0);
            mLoadingBar.SetFillAmountDir(UIBasicSprite.FillDirection.Horizontal);
            mLoadingTxt = RgCreator.CreateText(mDownLoad, "0%", 0, -212, 10, 22, UIWidget.Pivot.Center, 0, 4209818623);
            mLoadingDescTxt = RgCreator.CreateText(mDownLoad, "精彩的一天~~~", 0, -247, 10, 22, UIWidget.Pivot.Center, 0, 4209818623);
            mLoadingDescTxt.SpacingX = 4;
            mLoadingDescTxt.SetColor(0xffffffff);
            mLoadingDescTxt.SetOutline(0x222806ff, 1, 1);
            mLoadingDescTxt.SetMaxWidth(800);


            mFog = UtilG.Destory(mFog);
            // The fog starts right-pivoted at x 400, but the UpdateProgress(0) call at the end of
            // AddCont immediately moves it to x -370.
            mFog = RgCreator.CreateAnimation(mDownLoad, "internalNGUI/Atlas/Anim/Feiting/Feiting", 400, -158.4f, 5, UIWidget.Pivot.Right);
            mFog.Play(-1, 5);

            // Resets the label to 0% and places the fog at the left end of the bar.
            UpdateProgress(0f);
        }
        /// <summary>
        /// Removes only the download container; mLoading stays, so later Show methods and
        /// StartBgDownload can attach new content to it.
        /// </summary>
        public void RemoveCont()
        {
            mDownLoad = UtilG.Destory(mDownLoad);
        }

        public void RemoveDownload()
        {
            RemoveCont();
            mCurtProgress = null;
            mCurtProgress = null;
        }

        /// <summary>
        /// Toggles the whole overlay, including any background indicator or board under mLoading;
        /// before Init it does nothing.
        /// </summary>
        public void SetShow(bool _show)
        {
            if (mLoading != null)
            {
                mLoading.active = _show;
            }
        }

        /// <summary>
        /// Takes a percentage from 0 to 100 and writes it to the first display that exists: the
        /// foreground label, then mTotalProgress, then the background label.
        /// </summary>
        public void UpdateProgress(float _precent)
        {
            if (mLoadingTxt != null && mLoadingTxt.tf != null)
            {
                // The cast truncates toward zero, so 99.9 shows as 99%.
                int intVal = (int)_precent;
                mLoadingTxt.Text = intVal + "%";
                // Maps 0 to 100 onto x -370 to 400; for 50 the fog sits at -370 + 0.5 * 770 = 15.
                mFog.SetPos(new Vector3(-370 + (((float)intVal / 100) * 770), -158.4f, 0));
            }
            else if (mTotalProgress!=null)
            {
                UtilG.Log("_precent = " + _precent);
                // Progress works in fractions from 0 to 1, hence the division; its callback runs
                // once the fraction reaches 1.
                mTotalProgress.DownLoadBarProgress(_precent/100f, () => {
                    UtilG.Log("xiazaiwanbile");
                });
            }
            else if (mBgDownloadProgress != null && mBgDownloadProgress.tf != null)
            {
                int intVal = (int)_precent;
                mBgDownloadProgress.Text = intVal + "%";
            }
        }

        /// <summary>
        /// Also takes 0 to 100 and converts it to a fraction; for 25 the bar fill becomes 0.25.
        /// </summary>
        public void UpdateSubProgress(float _precent)
        {
            if (mCurtProgress != null)
            {
                mCurtProgress.DownLoadBarProgress(_precent/100, () => {
                    UtilG.Log("SubProgress xiazaiwanbi");
                });
            }
            else if (mLoadingBar!=null && mLoadingBar.tf!=null)
            {
                mLoadingBar.SetFillAmount(_precent / 100);
            }
        }
         /// <summary>
         /// Falls through to mTotalProgress only when the foreground description label no longer
         /// exists.
         /// </summary>
         public void UpdateProgressDesc(string _desc)
        {
            if (mLoadingDescTxt != null && mLoadingDescTxt.tf != null)
            {
                mLoadingDescTxt.Text = _desc;
            }
             else if (mTotalProgress!=null)
            {
                mTotalProgress.DownLoadTextProgress(string.Empty);
            }
        }

        /// <summary>
        /// Drives only mCurtProgress; without a sub bar the text is dropped.
        /// </summary>
        public void UpdateSubProgressDesc(string _desc)
        {
            if (mCurtProgress != null)
            {
                mCurtProgress.DownLoadTextProgress(_desc);
            }
        }


        /// <summary>
        /// Calling RemoveBgDownload first keeps repeated starts from stacking a second indicator
        /// under mLoading.
        /// </summary>
        public void StartBgDownload()
        {
            RemoveCont();
            RemoveBgDownload();
            mBgDownloadCont = RgCreator.CreateContainer(mLoading, "BackgroundDownloadCont", 0, 0);
            mBgDownloadCont.RegulateAdapter(UIWidget.Pivot.BottomRight);
            RgAnimation anim = RgCreator.CreateAnimation(mBgDownloadCont, "internalNGUI/Atlas/Anim/Houtai/Houtai", 434, -278, 10, UIWidget.Pivot.Center);
            anim.Play(-1, 20);
            mBgDownloadProgress = RgCreator.CreateText(mBgDownloadCont, " ", 433, -229, 10, 25, UIWidget.Pivot.Center, 0, 4209818623);

            mBgDownloadSubCont = RgCreator.CreateContainer(mBgDownloadCont, "mBgDownloadSubCont", 0, 0);
            RgAnimation anim2 = RgCreator.CreateAnimation(mBgDownloadSubCont, "internalNGUI/Atlas/Anim/Houtai/Houtai", 369, -278, 10, UIWidget.Pivot.Center);
            anim2.Play(-1, 20);
            mBgDownloadSubProgress = RgCreator.CreateText(mBgDownloadSubCont, " ", 368, -229, 10, 25, UIWidget.Pivot.Center, 0, 4209818623);
            // The sub indicator starts hidden until one of the UpdateSubBgDownload overloads shows
            // it.
            mBgDownloadSubCont.active = false;
        }

        /// <summary>
        /// Shows or hides the sub indicator without touching mBgSubCounter; StartBgDownload must
        /// have run first, since mBgDownloadSubCont is read directly.
        /// </summary>
        public void UpdateSubBgDownload(float _rate,bool _show)
        {
            if (_show)
            {
                if (!mBgDownloadSubCont.active)
                {
                    mBgDownloadSubCont.active = true;
                }
                if (mBgDownloadSubProgress != null)
                {
                    // The rate is printed without rounding, so 12.5 shows as 12.5%.
                    mBgDownloadSubProgress.Text = _rate + "%";
                }
            }
            else
            {
                if (mBgDownloadSubCont.active)
                {
                    mBgDownloadSubCont.active = false;
                }
            }
        }

        /// <summary>
        /// Counted variant: each true adds one and shows the indicator, and each false subtracts
        /// one. For example, true, true, false leaves the count at 1 and the indicator visible; one
        /// more false hides it.
        /// </summary>
        public void UpdateSubBgDownload(bool _show)
        {
            if (_show)
            {
                mBgSubCounter++;
                if (mBgDownloadSubCont != null && !mBgDownloadSubCont.active)
                {
                    mBgDownloadSubCont.active = true;
                }
            }
            else
            {
                mBgSubCounter--;
                if (mBgDownloadSubCont != null && mBgDownloadSubCont.active && mBgSubCounter <= 0)
                {
                    // Resets the count when hiding here, which clears any negative value left by
                    // extra false calls.
                    mBgSubCounter = 0;
                    mBgDownloadSubCont.active = false;
                }
            }
        }

        /// <summary>
        /// Before StartBgDownload the label is null, so the call does nothing.
        /// </summary>
        public void UpdateBgDownload(float _rate)
        {
            if (mBgDownloadProgress != null)
            {
                mBgDownloadProgress.Text = _rate + "%";
            }
        }

        public void RemoveBgDownload()
        {
            mBgDownloadProgress = UtilG.Destory(mBgDownloadProgress);
            mBgDownloadCont = UtilG.Destory(mBgDownloadCont);
        }

        /// <summary>
        /// RemoveCont destroys the previous mDownLoad first, so each call rebuilds a single dimmed
        /// board whose button invokes _callback.
        /// </summary>
        public void ShowGoToFullRes(MDele.MCallback _callback)
        {
            RemoveCont();
            mDownLoad = RgCreator.CreateContainer(mLoading, "mDownLoad", 0, 0);
            UtilUI.CreateCoverLayer(mDownLoad, 0x00000077);
            RgContainer row = DownLoadBoard(mDownLoad, "救世主大人,这也是修", "行的一课哦！", "anzhuangwanzhengyouxibao", "kaishixiazai", (GameObject go) =>
            {
                if (_callback != null)
                {
                    _callback();
                }
            });

            // [00FF33]...[-] is NGUI inline colour markup that highlights the reward name inside
            // the label.
            RgLabel desTxt = RgCreator.CreateText(row, "为了获得更高质量的游戏体验，请您进行完整游戏内容下载。\n完成下载后可获得[00FF33]【顶级生命御守套装】[-]哦！感谢您的支持！", 0, 100, 5, 22, UIWidget.Pivot.TopLeft, 0, 4209818623);
            desTxt.SetMaxWidth(400);
            desTxt.SpacingY = 10;
            desTxt.CancelOutline();
            RgLabel desTxt2 = RgCreator.CreateText(row, "安装包内容较大，为保证不会产生流量的消耗，请确认在有稳定WIFI的环境下进行下载哦！", 0, -40, 5, 22, UIWidget.Pivot.TopLeft, 0, 4209818623);
            desTxt2.SetMaxWidth(400);
            desTxt2.SpacingY = 10;
            desTxt2.SetColor(0xf39800ff);
            desTxt2.CancelOutline();
        }

        public void ShowDownloading()
        {

        }

        /// <summary>
        /// Uses the same board layout as ShowGoToFullRes, plus a row of six rune icons.
        /// </summary>
        public void ShowDownloadCompleted(MDele.MCallback _callback)
        {
            RemoveCont();
            mDownLoad = RgCreator.CreateContainer(mLoading, "mDownLoad", 0, 0);
            UtilUI.CreateCoverLayer(mDownLoad, 0x00000077);
            RgContainer row = DownLoadBoard(mDownLoad, "那么让我们继续救世之", "旅吧！", "youxianzhuangwancheng", "queding", (GameObject _go) =>
            {
                if (_callback != null)
                {
                    _callback();
                }
            });


            RgLabel desTxt = RgCreator.CreateText(row, "安装完整游戏奖励已发送至邮箱，感谢您的支持", 0, 100, 5, 22, UIWidget.Pivot.TopLeft, 0, 4209818623);
            desTxt.SetMaxWidth(400);
            desTxt.SpacingY = 10;
            desTxt.CancelOutline();

            // Places icons for rune indices 1 to 6 at 70-unit spacing from x 25, so the last sits
            // at x 375, each scaled to 0.6.
            for (int i = 0; i < 6; i++)
            {
                var _data = new RDRune()
                   {
                       runeIdx = (RDRune.RuneIdx)(i + 1),
                       runeSet = RDRune.RuneSet.YongSheng,
                       strenLv = 0,
                       quality = RDRune.RuneQuality.Hero,
                       star = 3,
                   };

                var rune = UtilIcon.GetRuneItem2(mDownLoad, _data, 25 + 70 * i, -75, 4, null, null, true);
                rune.SetScale(0.6f);
            }
        }
        /// <summary>
        /// Builds the shared board under _parent and returns its container so callers can add text.
        /// The two chat strings go into labels limited to width 25, and _fun, if given, becomes the
        /// click handler.
        /// </summary>
        RgContainer DownLoadBoard(RgContainer _parent,string _chat1,string _chat2,string _titleName,string _btnName, UIEventListener.VoidDelegate _fun = null)
        {
            RgContainer tCont = RgCreator.CreateContainer(_parent, "tCont", 0, 0, 0);
           

            RgTexture bg = RgCreator.CreateTexture(tCont, "internalNGUI/Textures/panel_0", "panel_0", 200, -23, 2, UIWidget.Pivot.Center);
            bg.SetStyle(UIBasicSprite.Type.Sliced,new Vector4(53,35,53,125));
            bg.SetWH(480, 400);
            bg.GetCollider();

            RgSprite title = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 200, 160, 3, UIWidget.Pivot.Center);
            title.SetWH(406, 50);

            PetPainted painted = UWinTool.CreatPetPainted(tCont, -255, -87.5f, 5, 3, 4, false, 2, false);
            // A 180-degree turn about Y mirrors the painting horizontally.
            painted.tf.localEulerAngles = new Vector3(0, 180, 0);

            RgSprite descbg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "bg_55", -394, 126, 10, UIWidget.Pivot.Center);
            RgLabel desc = RgCreator.CreateText(tCont, _chat1, -400, 250, 11, 25, UIWidget.Pivot.Top, 0, 4209818623);
            desc.SetMaxWidth(25);
            desc.SetColor(Color.white);
            RgLabel desc2 = RgCreator.CreateText(tCont, _chat2, -430, 250, 11, 25, UIWidget.Pivot.Top, 0, 4209818623);
            desc2.SetMaxWidth(25);
            desc2.SetColor(Color.white);

            RgSprite tName = RgCreator.CreateSprite(mDownLoad, "internalNGUI/Atlas/Text/Text", _titleName, 200, 165, 10, UIWidget.Pivot.Center);
 
            RgSprite bbg = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "bg_3", 200, -160, 5, UIWidget.Pivot.Center);
            RgSprite tBtnPress = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "btn_3", 200, -160, 6, UIWidget.Pivot.Center);
            RgSprite tBtn = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Text/Text", _btnName, 200, -160, 7, UIWidget.Pivot.Center);
            // The pressed-state sprite stays hidden until the onPress handler below shows it while
            // the button is held.
            tBtnPress.active = false;

            // The listener sits on the bg_3 sprite beneath the button art, so both the press
            // highlight and the click come from it.
            UIEventListener lis = bbg.GetEventLis();
            lis.onPress += (GameObject _obj, bool _press) =>
            {
                tBtnPress.active = _press;
            };
            if (_fun != null)
            {
                lis.onClick += _fun;
            }
            return tCont;
        }
        #endregion


        /// <summary>
        /// Self-contained bar widget built in its constructor under parentCont at pos. It takes
        /// fractions from 0 to 1 and stores them in precent and text even when its widgets are
        /// missing.
        /// </summary>
        public class Progress
        {
            public RgContainer parentCont;
            public Vector2 pos;

            public float precent;

            public string text;

            #region UICache
            RgSprite mBar;
            RgLabel mInfo;
            #endregion

            public Progress(RgContainer _parent, Vector2 _pos)
            {
                parentCont = _parent;
                pos = _pos;
                Init();
            }

            void Init()
            {
                RgContainer cont = RgCreator.CreateContainer(parentCont, "tCont", pos.x, pos.y, 0);

                RgSprite bg = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Base/Base", "flag_94", 0, 0, 3, UIWidget.Pivot.Center);
                bg.SetStyle(UIBasicSprite.Type.Sliced);
                bg.SetWH(900, 26);

                RgSprite mask = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Base/Base", "flag_92", 0, 0, 5, UIWidget.Pivot.Center);
                mask.SetStyle(UIBasicSprite.Type.Sliced);
                mask.SetWH(900, 26);

                // Left-pivoted at -450, half of 900, so the bar's left edge matches the centred
                // background and it grows rightward.
                mBar = RgCreator.CreateSprite(cont, "internalNGUI/Atlas/Base/Base", "flag_93", -450, 0, 4, UIWidget.Pivot.Left);
                mBar.SetStyle(UIBasicSprite.Type.Sliced);
                mBar.SetWH(900, 26);

                // Right-pivoted at 450, so the info text ends at the bar's right edge, 30 units
                // above it.
                mInfo = RgCreator.CreateText(cont, " ", 450, 30, 5, 22, UIWidget.Pivot.Right, 0, 4209818623);
                mInfo.SetColor(Color.white);
                mInfo.CancelOutline();

            }

            /// <summary>
            /// Width is 900 times the fraction, so 0.4 gives 360. _finish runs on every call with a
            /// fraction of at least 1, not only the first.
            /// </summary>
            public void DownLoadBarProgress(float _precent = 0, MDele.MCallback _finish = null)
            {
                UtilG.Log("DownLoadBarProgress _precent = " + _precent);
                precent = _precent;
                if (mBar != null)
                {
                    mBar.Width = 900 * precent;

                    if (_precent >= 1 && _finish != null)
                    {
                        _finish();
                    }
                }
            }

            public void DownLoadTextProgress(string _str)
            {
                text = _str;
                if (mInfo != null)
                {
                    mInfo.Text = text;
                }
            }
        }
    }
}

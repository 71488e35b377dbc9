/*
 * Shows a level-up popup: a dimming cover, a level-up animation, a spinning light, the new level,
 * and the bonuses read from RDLvUp for that level. Init only stores the root, and nothing is drawn
 * until UpdateCont runs. UpdateCont also keeps a callback for when the popup closes. Clicking the
 * cover calls CloseWin, which removes the window through the root first and then invokes the
 * stored callback.
 */
using mivitia.VeldeTor;
using UnityEngine;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// 升级窗口
    /// </summary>
    public class UWinLvUp : UWin
    {
        public UMain mRt;

        /// <summary>
        /// 容器
        /// </summary>
        public RgContainer mWinLvUp;

        private RgContainer mLvTextInfo;

        /// <summary>
        /// Invoked once by CloseWin after removal; may be null.
        /// </summary>
        private MDele.MCallback mCallback;

        /// <summary>
        /// Level last passed to UpdateCont.
        /// </summary>
        private int mLv;

        public UWinLvUp()
        {
        }


        /// <summary>
        /// Draws nothing; UpdateCont must be called to build the popup.
        /// </summary>
        public void Init(UMain _uMain)
        {
            mRt = _uMain;
            base.Init(_uMain);
            
        }

        /// <summary>
        /// 显示升级面板
        /// </summary>
        public void UpdateCont(int lv, MDele.MCallback _callback)
        {
            mCallback = _callback;
            mLv = lv;
            // During guide step one, reaching level 2 removes the current guide content before the
            // popup is drawn.
            if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_one)
            {
                if (mLv == 2)
                {
                    GuideManager.RemoveGuideCont();
                }
            }
            mWinLvUp = RgCreator.CreateContainer(this, "mWinLvUp", 0, 0, 0);
            mWinLvUp.SetPanel(false).depth = 20;

            // The cover gets a collider so clicks on it are caught; the listener added at the end
            // closes the window.
            RgSprite cb = UtilUI.CreateCoverLayer(mWinLvUp, 112);
            cb.GetCollider();

            RgAnimation ani = RgCreator.CreateAnimation( mWinLvUp, "internalNGUI/Atlas/Anim/LvUp/LvUp", 0, 0, 1, UIWidget.Pivot.Center);
            ani.SetScale(1.5f);

            RgTexture text_UI_1_32 = RgCreator.CreateTexture(mWinLvUp, Cf.Path_Textures + "light_flash", "light_flash", 0, 20, 0);
            // One full turn about z every 10 s, looping.
            text_UI_1_32.SetTweenRot(0, 0, 360, 10, UITweener.Style.Loop, false);


            mLvTextInfo = UtilG.Destory(mLvTextInfo);
            mLvTextInfo = RgCreator.CreateContainer(mWinLvUp, "mLvTextInfo", 0, 20, 0);
            mLvTextInfo.SetPanel(false).depth = 6;
            // The text group gets its own panel, so its depth and sorting order are set apart from
            // the animation on mWinLvUp.
            mLvTextInfo.SetPanel(false).sortingOrder = 21;


            RgSprite levelup = RgCreator.CreateSprite(mLvTextInfo, Cf.Path_Atlas_Text + "Text", "levelup", 0, 85, 1);

            RgLabel lvText = RgCreator.CreateText(mLvTextInfo, lv + string.Empty, 0, -4, 1, 60);
            lvText.SetColor(Color.yellow);
            lvText.SetOutline(0x99, 3, 3);


            RgSprite gem_icon = RgCreator.CreateSprite(mLvTextInfo, Cf.Path_Atlas_Base + "Base", "gem_icon", 52.2f, -88, 2);
            gem_icon.SetScale(0.6f);
            // Amounts come from the RDLvUp row for the new level: goldAdd is shown beside the gem
            // icon here and powerAdd beside the "max" sprite below.
            RgLabel gemText = RgCreator.CreateText(mLvTextInfo, "+ " + RDLvUp.GetById(lv).goldAdd, 78.8f, -88, 2, 20, UIWidget.Pivot.Left);
            gemText.SetColor(0xFBE3A9FF);
            gemText.SetOutline(0x8D, 1, 1);

            RgSprite moneyann = RgCreator.CreateSprite(mLvTextInfo, Cf.Path_Atlas_Base + "Base", UtilUI.GetPngByIdSmall(2003), -105.3f, -88, 2);
            moneyann.SetScale(0.6f);
            

            RgSprite max = RgCreator.CreateSprite(mLvTextInfo, Cf.Path_Atlas_Base + "Base", "max", -55, -88, 21);
            RgLabel powerText = RgCreator.CreateText(mLvTextInfo, "+ " + RDLvUp.GetById(lv).powerAdd, -26.4f, -88, 2, 20, UIWidget.Pivot.Left);
            powerText.SetColor(0xFBE3A9FF);
            powerText.SetOutline(0x8D, 1, 1);


            RgSprite tn_bg_20 = RgCreator.CreateSprite(mLvTextInfo, Cf.Path_Atlas_Base + "Base", "bg_20", 0, -90, 1);
            tn_bg_20.SetStyle(UIBasicSprite.Type.Sliced);
            tn_bg_20.SetWH(420, 48);


            UIEventListener uil = cb.GetEventLis(false, false);
            // Any click on the cover closes the popup.
            uil.onClick += CloseWin;

            Sound.instance.Play("internalSound/Effect/music_lv_up");

        }



        /// <summary>
        /// 关闭本窗口  mRt.RemoveWinLvUp(); 释放控制器
        /// </summary>
        public override void CloseWin(GameObject _go)
        {
            // Removal happens before the callback, so the callback runs only after the popup has
            // been torn down.
            mRt.RemoveWinLvUp();

            base.CloseWin(_go);

            if (mCallback != null)
            {
                mCallback();
            }
            
            UtilG.Log("this.tf.parent.GetType().Name==================" + tf.parent.GetType().Name);
        }
    }
}

/*
 * Builds an info window for the building described by Cf.BuildEnum.Strength. It has a right-hand
 * panel with the description, resource icons and two action buttons, and a portrait container that
 * slides in from the left. Each exit, whether the close button, GoWin or GoWin2, slides the
 * portrait out and plays the exit effect. Only in the completion callback does it remove this
 * window and tell the root what to show next.
 */
using mivitia.VeldeTor;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class UWinJulingtaMes : UWin
    {
        public UMain mRt;

        /// <summary>
        /// 容器
        /// </summary>
        public RgContainer mWinJulingtaMes;

        /// <summary>
        /// Portrait container, slid in by AddStatic and slid out by every exit path.
        /// </summary>
        private RgContainer mBgCont;

        public override void Init(UMain _uMain)
        {
            mRt = _uMain;
            AddStatic();
            if (mWinJulingtaMes != null && mWinJulingtaMes.tf != null)
            {
                UtilUI.SetWinNewEffect2(mWinJulingtaMes, null);
            }
        }
        private void AddStatic()
        {
            UtilUI.CreateColorCoverLayer(this);

            // Destroys any earlier container so a repeated AddStatic leaves no duplicate panel.
            mWinJulingtaMes = UtilG.Destory(mWinJulingtaMes);

            mWinJulingtaMes = RgCreator.CreateContainer(this, "mWinSummon", 0, 0, 0);
            mWinJulingtaMes.SetPanel(false).depth = 3;


            RgSprite bg0 = RgCreator.CreateSprite(mWinJulingtaMes, Cf.Path_Atlas_Base + "Base", "panel_bg_7", 242, -6.0f, 1);
            bg0.SetStyle(UIBasicSprite.Type.Sliced);
            bg0.SetWH(458, 626);

            // Created off-screen at x -1000; the next call slides it to -323 over 0.35 s.
            mBgCont = UtilIcon.CreatePanelBgShuangzi(this, -1000, -86.9f, 2);

            UtilUI.ContLeftShowEffect(mBgCont, -323, 0.35f);
            RgSprite closeSprite = RgCreator.CreateSprite(mWinJulingtaMes, Cf.Path_Atlas_Base + "Base", "close_btn", 418, 284f, 5);
            UIEventListener uil = closeSprite.GetEventLis();
            uil.onClick += CloseWin;

            RgCreator.CreateSprite(mWinJulingtaMes, Cf.Path_Atlas_Base + "Base", "panel_name_bg", 248, 290f, 2);

            RgCreator.CreateSprite(mWinJulingtaMes, Cf.Path_Atlas_Text + "Text", "julingshi", 248, 292f, 4);

            RgCreator.CreateTexture(mWinJulingtaMes, Cf.Path_ExternalTextures + "panel_tx_3", "panel_tx_3", 242, 113, 2);


            UtilIcon.GetResourceIcon(mWinJulingtaMes, -57.5f, 233f, 3, Cf.ItemKindEnum.Gem);

            UtilIcon.GetResourceIcon(mWinJulingtaMes, -57.5f, 273f, 3, Cf.ItemKindEnum.Gold);


            RgSprite canbaochuan_pic_2_bg = RgCreator.CreateSprite(mWinJulingtaMes, Cf.Path_Atlas_Base + "Base", "panel_bg_1", 242, 131, 2);
            canbaochuan_pic_2_bg.SetStyle(UIBasicSprite.Type.Sliced);
            canbaochuan_pic_2_bg.SetWH(426, 188);


            RgLabel wboxInfo = RgCreator.CreateText(mWinJulingtaMes, RDBuild.GetById(Cf.BuildEnum.Strength).desc, 40, -42, 10, 18, UIWidget.Pivot.TopLeft).SetMaxWidth(404);
            wboxInfo.SetSpacling(1, 5);
            wboxInfo.SetShadow(Color.black);


            // Two 200-wide buttons centred at 132 and 352, which is 110 either side of the panel
            // centre 242, leaving a 20-unit gap between them.
            RgSprite qingbao_pic_2_bg = RgCreator.CreateSprite(mWinJulingtaMes, Cf.Path_Atlas_Base + "Base", "bg_3", 132, -266, 9);
            qingbao_pic_2_bg.SetStyle(UIBasicSprite.Type.Sliced);
            qingbao_pic_2_bg.SetWH(200, 66);
            RgCreator.CreateSprite(mWinJulingtaMes, Cf.Path_Atlas_Text + "Text", "shishenqianghua", 132, -266, 10);
            UIEventListener uil2 = qingbao_pic_2_bg.GetEventLis(false);
            // Leads to the window the root opens with UpdateWinStrength.
            uil2.onClick += GoWin;

            RgSprite qingbao_pic_1_bg = RgCreator.CreateSprite(mWinJulingtaMes, Cf.Path_Atlas_Base + "Base", "bg_3", 352, -266, 9);
            qingbao_pic_1_bg.SetStyle(UIBasicSprite.Type.Sliced);
            qingbao_pic_1_bg.SetWH(200, 66);
            RgCreator.CreateSprite(mWinJulingtaMes, Cf.Path_Atlas_Text + "Text", "shishenjinhua", 352, -266, 10);
            UIEventListener uil3 = qingbao_pic_1_bg.GetEventLis(false);
            // Leads to the window the root opens with UpdateWinPetEvolution.
            uil3.onClick += GoWin2;
        }

        public void GoWin(GameObject _go)
        {
            UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
            UtilUI.SetWinNewEffect3(mWinJulingtaMes, () =>
            {
                // Runs after the exit effect: removes this window, opens the strength window,
                // removes the background and refreshes the main view.
                mRt.RemoveWinJulingtaMes();
                mRt.UpdateWinStrength();
                mRt.RemoveUBg();
                mRt.UpdateInitial(false);
            });
            // Logged right away, before the callback, which runs later when the effect finishes.
            UtilG.Log("打开了哥这个板子");
        }

        public void GoWin2(GameObject _go)
        {
            UtilG.Log("打开了哥这个板子");
            UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
            UtilUI.SetWinNewEffect3(mWinJulingtaMes, () =>
            {

                mRt.RemoveWinJulingtaMes();
                mRt.UpdateWinPetEvolution();
                // Unlike GoWin, this path calls UpdateUBg on the background instead of removing
                // it.
                mRt.UpdateUBg();
                mRt.UpdateInitial(false);

            });


        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void CloseWin(GameObject _go)
        {

            UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
            UtilUI.SetWinNewEffect3(mWinJulingtaMes, () =>
            {
                // Only this exit calls base.CloseWin; GoWin and GoWin2 leave it out.
                base.CloseWin(_go);
                mRt.RemoveWinJulingtaMes();

                mRt.RemoveUBg();
                mRt.UpdateInitial(false);

            });

        }
    }
}

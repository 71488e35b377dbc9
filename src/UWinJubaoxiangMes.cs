/*
 * Builds an info window for the building described by Cf.BuildEnum.Mined. A right-hand panel shows
 * its description, a gold rate and cap taken from the player's VIP level, and a countdown. A pet
 * painting slides in from the left. Init builds everything through AddStatic and then plays the
 * entry effect. The close button and the bottom button both call CloseWin, which slides the
 * painting out and plays the exit effect. Only in that effect's completion callback does it remove
 * the window and background and refresh the main view.
 */
using mivitia.VeldeTor;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class UWinJubaoxiangMes : UWin
    {
        /// <summary>
        /// Root manager, set first in Init; every removal and refresh goes through it.
        /// </summary>
        public UMain mRt;

        /// <summary>
        /// 容器
        /// </summary>
        public RgContainer mWinJubaoxiangMes;

        /// <summary>
        /// Painting container, slid in by AddStatic and slid out by CloseWin, so AddStatic must run
        /// before CloseWin.
        /// </summary>
        private RgContainer mBgCont;

        public override void Init(UMain _uMain)
        {
            mRt = _uMain;
            AddStatic();
            // The entry effect only runs when AddStatic produced a live container.
            if (mWinJubaoxiangMes != null && mWinJubaoxiangMes.tf != null)
            {
                UtilUI.SetWinNewEffect2(mWinJubaoxiangMes, null);
            }
        }
        private void AddStatic()
        {
            UtilUI.CreateColorCoverLayer(this);

            // Destroys any earlier container so a repeated AddStatic leaves no duplicate panel;
            // the returned value replaces the field.
            mWinJubaoxiangMes = UtilG.Destory(mWinJubaoxiangMes);

            mWinJubaoxiangMes = RgCreator.CreateContainer(this, "mWinSummon", 0, 0, 0);
            mWinJubaoxiangMes.SetPanel(false).depth = 3;


            RgSprite bg0 = RgCreator.CreateSprite(mWinJubaoxiangMes, Cf.Path_Atlas_Base + "Base", "panel_bg_7", 242, -6.0f, 1);
            bg0.SetStyle(UIBasicSprite.Type.Sliced);
            bg0.SetWH(458, 626);

            // Created off-screen at x -1000; the next call slides it to -323 over 0.35 s.
            mBgCont = UWinTool.CreatPetPainted(this, -1000, -86, 5, 15, 1, true, 2);

            UtilUI.ContLeftShowEffect(mBgCont, -323, 0.35f);
            RgSprite closeSprite = RgCreator.CreateSprite(mWinJubaoxiangMes, Cf.Path_Atlas_Base + "Base", "close_btn", 418, 284f, 5);
            UIEventListener uil = closeSprite.GetEventLis();
            uil.onClick += CloseWin;

            RgCreator.CreateSprite(mWinJubaoxiangMes, Cf.Path_Atlas_Base + "Base", "panel_name_bg", 248, 290f, 2);

            RgCreator.CreateSprite(mWinJubaoxiangMes, Cf.Path_Atlas_Text + "Text", "cangbaochuan", 248, 292f, 4);

            RgCreator.CreateTexture(mWinJubaoxiangMes, Cf.Path_ExternalTextures + "panel_tx_4", "panel_tx_4", 242, 113, 2);


            UtilIcon.GetResourceIcon(mWinJubaoxiangMes, -57.5f, 233f, 3, Cf.ItemKindEnum.Gem);

            UtilIcon.GetResourceIcon(mWinJubaoxiangMes, -57.5f, 273f, 3, Cf.ItemKindEnum.Gold);


            RgSprite canbaochuan_pic_2_bg = RgCreator.CreateSprite(mWinJubaoxiangMes, Cf.Path_Atlas_Base + "Base", "panel_bg_1", 242, -131, 2);
            canbaochuan_pic_2_bg.SetStyle(UIBasicSprite.Type.Sliced);
            canbaochuan_pic_2_bg.SetWH(426, 188);


            RgLabel wboxInfo = RgCreator.CreateText(mWinJubaoxiangMes, RDBuild.GetById(Cf.BuildEnum.Mined).desc, 40, -49, 10, 18, UIWidget.Pivot.TopLeft).SetMaxWidth(404);
            wboxInfo.SetSpacling(1, 4);
            wboxInfo.SetShadow(Color.black);


            RgSprite qingbao_pic_2_bg = RgCreator.CreateSprite(mWinJubaoxiangMes, Cf.Path_Atlas_Base + "Base", "bg_3", 242, -266, 9);
            qingbao_pic_2_bg.SetStyle(UIBasicSprite.Type.Sliced);
            qingbao_pic_2_bg.SetWH(430, 66);
            RgCreator.CreateSprite(mWinJubaoxiangMes, Cf.Path_Atlas_Text + "Text", "fanhui", 242, -266, 10);
            UIEventListener uil2 = qingbao_pic_2_bg.GetEventLis(false);
            // This button and the close button both lead to CloseWin.
            uil2.onClick += CloseWin;



            // Pressed-state overlay with the same position, size and depth as the button, hidden
            // until the button is pressed.
            RgSprite tPress = UtilUI.AddPressEffect(mWinJubaoxiangMes, "bg_3", 242, -266, 9);
            tPress.SetStyle(UIBasicSprite.Type.Sliced);
            tPress.SetWH(430, 66);
            tPress.active = false;
            // Shows the overlay while the button is held and hides it on release.
            uil2.onPress += (GameObject _go, bool _press) =>
            {

                if (_press == true)
                {
                    tPress.active = true;
                }
                else
                {

                    tPress.active = false;
                }
            };



            RgSprite panel_1bg = RgCreator.CreateSprite(mWinJubaoxiangMes, Cf.Path_Atlas_Base + "Base", "panel_bg_10", 242, -146.8f, 3);
            panel_1bg.SetStyle(UIBasicSprite.Type.Sliced);
            panel_1bg.SetWH(410, 144);


            RgSprite panel2bg = RgCreator.CreateSprite(mWinJubaoxiangMes, Cf.Path_Atlas_Base + "Base", "panel_bg_9", 242, -124.4f, 4);
            panel2bg.SetStyle(UIBasicSprite.Type.Sliced);
            panel2bg.SetWH(380, 38);


            RgSprite peibgnsdna = RgCreator.CreateSprite(mWinJubaoxiangMes, Cf.Path_Atlas_Base + "Base", "panel_bg_9", 242, -190.9f, 4);
            peibgnsdna.SetStyle(UIBasicSprite.Type.Sliced);
            peibgnsdna.SetWH(380, 38);


            RgLabel jbpreTime = RgCreator.CreateText(mWinJubaoxiangMes, Lang.inst().Get(2, 249), 53.7f, -91.9f, 5, 18, UIWidget.Pivot.Left);
            // The rate is (1 + VIP goldAddSpeed) × 2000 followed by a localized suffix; for
            // example, goldAddSpeed 0.5 gives "+3000".
            RgLabel jbText = RgCreator.CreateText(mWinJubaoxiangMes, "+" + (1f + RDVIP.GetVIPInfo(Dt.inst.dCub.v).goldAddSpeed) * 2000f + Lang.inst().Get(2, 246), 419.5f, -124.4f, 5, 18, UIWidget.Pivot.Right);
            RgLabel jbTime = RgCreator.CreateText(mWinJubaoxiangMes, "00:00:00", 410f, -124.4f, 5, 18, UIWidget.Pivot.Right);
            RgLabel jbpreMax = RgCreator.CreateText(mWinJubaoxiangMes, Lang.inst().Get(2, 247), 53.7f, -157.4f, 5, 18, UIWidget.Pivot.Left);
            // The cap comes from the same VIP record; concatenating it onto string.Empty turns the
            // number into text.
            RgLabel jb2 = RgCreator.CreateText(mWinJubaoxiangMes, string.Empty + RDVIP.GetVIPInfo(Dt.inst.dCub.v).goldMax + Lang.inst().Get(2, 248), 426.3f, -190.9f, 5, 18, UIWidget.Pivot.Right);
            // Starts a countdown from Dt.inst.dCsb.st and writes it into jbTime, replacing the
            // "00:00:00" placeholder.
            UtilUI.CountDown(mWinJubaoxiangMes, (int)Dt.inst.dCsb.st, jbTime);
        }

        public void GoWin(GameObject _go)
        {
            UtilG.Log("打开了哥这个板子");
            // Removes the window and background and refreshes the main view at once, with no exit
            // animation and no base.CloseWin call.
            mRt.RemoveWinJubaoxiangMes();
            mRt.RemoveUBg();
            mRt.UpdateInitial(false);

        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void CloseWin(GameObject _go)
        {
            // Slides the painting back to -1000 in the same 0.35 s it took to come in.
            UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
            UtilUI.SetWinNewEffect3(mWinJubaoxiangMes, () =>
            {
                // Teardown waits for the exit effect, so the window is not removed mid-animation.
                base.CloseWin(_go);
                mRt.RemoveWinJubaoxiangMes();
                mRt.RemoveUBg();
                mRt.UpdateInitial(false);

            });



        }
    }
}

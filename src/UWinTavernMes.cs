/*
 * Shows the introduction panel for the Pubs building: its description from the building data, the
 * gem and gold balances, and a button that opens the spin window. GoWin and CloseWin both slide
 * the side painting out and wait for the closing effect before swapping windows.
 */
using UnityEngine;


namespace mivitia.VeldeTor
{
    public class UWinTavernMes : UWin
    {
        public UMain mRt;
        public RgContainer mWinTavernMes;


        RgContainer mBgCont;
        /// <summary>
        /// Stores the main UI, builds the panel and, if the container exists, plays the opening
        /// effect.
        /// </summary>
        public override void Init(UMain _uMain)
        {

            mRt = _uMain;

            //先把顶盖盖上
            AddStatic();

            if (mWinTavernMes != null && mWinTavernMes.tf != null)
            {

                UtilUI.SetWinNewEffect2(mWinTavernMes, null);
            }

            

        }

        void AddStatic()
        {
            //首先把之前的面板打开的内容关闭

            UtilUI.CreateColorCoverLayer(this);


            // Any earlier container is destroyed before a new one is built, so repeated calls
            // leave a single panel.
            mWinTavernMes = (RgContainer)UtilG.Destory(mWinTavernMes);
            mWinTavernMes = (RgContainer)RgCreator.CreateContainer(this, "mWinSummon", 0, 0, 0, 0);
            mWinTavernMes.SetPanel().depth = 3;

            RgSprite tBg = (RgSprite)RgCreator.CreateSprite(mWinTavernMes, "internalNGUI/Atlas/Base/Base", "panel_bg_7", 242, -6, 1);
            tBg.SetStyle(UIBasicSprite.Type.Sliced);
            tBg.SetWH(458, 626);


            // The side painting starts at x -1000 and slides in to -323; both exit paths slide it
            // back to -1000.
            mBgCont = UWinTool.CreatPetPainted(mWinTavernMes, -1000, -86, 5, 11, 2, true, 2, false);

            UtilUI.ContLeftShowEffect(mBgCont, -323, 0.35f, -800, 35);

            //关闭按钮
            RgSprite tBg3 = (RgSprite)RgCreator.CreateSprite(mWinTavernMes, "internalNGUI/Atlas/Base/Base", "close_btn", 418, 284, 5);
            UIEventListener tBg3Lis = tBg3.GetEventLis(true, true);
            tBg3Lis.onClick += CloseWin;


            //顶部文字背景
            RgCreator.CreateSprite(mWinTavernMes, "internalNGUI/Atlas/Base/Base", "panel_name_bg", 248, 290, 2);

            RgCreator.CreateSprite(mWinTavernMes, "internalNGUI/Atlas/Text/Text", "xuyuanchi", 248, 292, 4);

            //中心底图
            RgCreator.CreateTexture(mWinTavernMes, "externalNGUI/Textures/panel_tx_7", "panel_tx_7", 242, 113, 2, UIWidget.Pivot.Center);

            
            UtilIcon.GetResourceIcon(mWinTavernMes, -57.5f, 233, 3, Cf.ItemKindEnum.Gem);
            UtilIcon.GetResourceIcon(mWinTavernMes, -57.5f, 273, 3, Cf.ItemKindEnum.Gold);

            RgSprite tBg1 = (RgSprite)RgCreator.CreateSprite(mWinTavernMes, "internalNGUI/Atlas/Base/Base", "panel_bg_1", 242, -131, 2);
            tBg1.SetStyle(UIBasicSprite.Type.Sliced);
            tBg1.SetWH(426, 188);



            // The description is left-aligned from x 40, wrapped at 404 wide with 5 between lines,
            // and shadowed.
            RgLabel tLabBg = (RgLabel)RgCreator.CreateText(mWinTavernMes, RDBuild.GetById(Cf.BuildEnum.Pubs).desc, 40, -49, 10, 18, UIWidget.Pivot.TopLeft, 0, 0xFAECBBFF);
            tLabBg.SetMaxWidth(404);
            tLabBg.SetSpacling(1, 5);//设置换行 行间距
            tLabBg.SetShadow(Color.black, 1, 1);



            //进入界面
            RgSprite tGoToFubenBg = (RgSprite)RgCreator.CreateSprite(mWinTavernMes, "internalNGUI/Atlas/Base/Base", "bg_3", 242, -266, 9);
            tGoToFubenBg.SetStyle(UIBasicSprite.Type.Sliced);
            tGoToFubenBg.SetWH(430, 66);

            RgSprite tSp1 = (RgSprite)RgCreator.CreateSprite(mWinTavernMes, "internalNGUI/Atlas/Text/Text", "jinxingxuyuan", 242, -266, 10);
            UIEventListener tGoToFubeg = tGoToFubenBg.GetEventLis(false, true);
            tGoToFubeg.onClick += GoWin;
      


            // A copy of the button background at the button's position and size, shown only while
            // the button is pressed.
            RgSprite tPress = UtilUI.AddPressEffect(mWinTavernMes, "bg_3", 242, -266, 9);
            tPress.SetStyle(UIBasicSprite.Type.Sliced);
            tPress.SetWH(430, 66);
            tPress.active = false;

            // The press handler toggles that copy, while the click handler on the same listener
            // opens the spin window.
            tGoToFubeg.onPress += (GameObject _go, bool _press) =>
            {

                if (_press)
                {
                    tPress.active = true;
                }
                else
                {
                    tPress.active = false;
                }

            };


        }

        /// <summary>
        /// Opens the spin window after this panel's closing effect. Unlike CloseWin, it neither
        /// calls the base close nor removes the background, so the background stays for the next
        /// window.
        /// </summary>
        public void GoWin(GameObject _go)
        {
            UtilG.Log("打开了哥这个板子");

            UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f, 35);

            UtilUI.SetWinNewEffect3(mWinTavernMes, () =>{

                mRt.RemoveWinTavernMes();
                mRt.UpdateWinTavern();


            });

        }

        /// <summary>
        /// Closes back to the main view: after the effect it calls the base close, removes this
        /// window and the background, and calls UpdateInitial(false).
        /// </summary>
        public override void CloseWin(GameObject _go)
        {

            UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f, 35);

            UtilUI.SetWinNewEffect3(mWinTavernMes, () =>
            {

                base.CloseWin(_go);

                mRt.RemoveWinTavernMes();
                mRt.RemoveUBg();
                mRt.UpdateInitial(false);

            });

        }
    }
}

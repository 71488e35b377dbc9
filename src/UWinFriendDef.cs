/*
 * Builds and shows a window with a friend's defense team. Init creates the root container
 * mWinDefense. AddStatic then fills it with a background, a title with a close button, and five
 * empty team slots, and shrinks the whole window to 0.6. LoadData takes the unit list, rebuilds
 * the slot cards and the leader-skill text from the first unit, and places a 3D figure for each
 * unit on the matching slot. Closing restores the scene light's rotation, which LoadBG had zeroed,
 * and asks mRt to remove the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// 好友防守队伍窗口
    /// </summary>
    public class UWinFriendDef:UWin
    {
        /// <summary>
        /// Main UI object set in Init; both the close button and CloseWin call RemoveWinFriendDef
        /// on it.
        /// </summary>
        public UMain mRt;

        /// <summary>
        /// 窗口物体
        /// </summary>
        public RgContainer mWinDefense;

        /// <summary>
        /// title物体
        /// </summary>
        private RgContainer titleContainer;

        /// <summary>
        /// 背景物体
        /// </summary>
        RgContainer bgContainer;

        /// <summary>
        /// 队伍显示物体
        /// </summary>
        RgContainer teamContainer;

        /// <summary>
        /// 领袖技能标签
        /// </summary>
        private RgLabel leaderLabel;

        /// <summary>
        /// Replaced wholesale by LoadData. Element 0 is treated as the leader for the skill label
        /// and the highlight ring.
        /// </summary>
        private List<RDUnit> petList = new List<RDUnit>();

        /// <summary>
        /// Figures keyed by unit id. When two units share an id, the first stays in the map; the
        /// second is still created and shown but not stored.
        /// </summary>
        private Dictionary<int, EPreFightUnit> fUnitDict = new Dictionary<int, EPreFightUnit>();

        /// <summary>
        /// Number of slot cards drawn, whatever the list size.
        /// </summary>
        private int teamCount = 5;


        /// <summary>
        /// 加载天空底
        /// </summary>
        private void LoadBG()
        {

            // Zeroes the scene light; CloseWin sets it back to (0, 20, 0).
            World.mLight.transform.localEulerAngles = Vector3.zero;


            // Destroys the old background first, so a repeated call replaces it instead of
            // stacking a second copy.
            if (bgContainer != null)
            {
                UtilG.Destory(bgContainer);
            }

            bgContainer = RgCreator.CreateContainer(this.mWinDefense, "bgContainer", 0, 0, 1);


            RgSprite baseBg = RgCreator.CreateSprite(bgContainer, Cf.Path_Atlas_Base + "Base", "bg_white", 0, 0, 1);
            baseBg.SetStyle(UIBasicSprite.Type.Sliced);
            baseBg.SetColor(1u);
            // Three times the screen size, so after the root's 0.6 scale it still spans 1.8
            // screens and covers the area behind the panel.
            baseBg.SetWH(Cf.screenToAppWidth * 3, Cf.screenToAppHeight * 3);


            RgTexture bgTexture = RgCreator.CreateTexture(bgContainer, Cf.Path_Textures + "panel_0", "panel_0", 0, -6, 3);
            bgTexture.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
            bgTexture.SetWH(952, 627);
            bgTexture.GetCollider();

            RgTexture tiger = RgCreator.CreateTexture(bgContainer, Cf.Path_ExternalTextures + "picture_3", "picture_3", 0, 6, 4);
            tiger.GetCollider();
            UtilUI.WinScaleEffect(bgContainer, tiger);
        }

        /// <summary>
        /// 加载标题
        /// </summary>
        private void LoadTitle()
        {
            if (titleContainer != null)
            {
                UtilG.Destory(titleContainer);
            }

            titleContainer = RgCreator.CreateContainer(this.mWinDefense, "titleContainer", -42.7f, -20.3f, 6);

            RgSprite btSp = RgCreator.CreateSprite(titleContainer, Cf.Path_Atlas_Text + "Text", "haoyoufangyu", -296, 284f, 1);
            btSp.SetScale(1.2f);

            RgSprite backBtn = RgCreator.CreateSprite(titleContainer, Cf.Path_Atlas_Base + "Base", "close_btn", 445, 285, 1);

            backBtn.SetScale(1.6f);
            UIEventListener backUil = backBtn.GetEventLis();
            // The close button removes the window through mRt without going through CloseWin, so
            // the light rotation is not restored on this path.
            backUil.onClick += BcakClick;
        }

        /// <summary>
        /// 添加单位
        /// </summary>
        /// <param name="index"></param>
        /// <param name="loc"></param>
        private void AddDunit(int index, int loc)
        {

            // The index must be within petList; LoadData passes each valid index.
            RDUnit dUnit = petList[index];


            if (dUnit != null)
            {
                // x = -340 + loc * 170 uses the same spacing as the slot cards in LoadTeam, so
                // each figure stands on its card. For example, loc 0 gives -340 and loc 4 gives
                // 340, while loc 5 gives 510, past the last card.
                EPreFightUnit temp = EPreFightUnit.Create(new Vector3(0, 180, 0), this, this.mWinDefense, dUnit, true, -340 + loc * 170, -150, -100, 0.6f);

                temp.SetIdleAnim();

                if (!fUnitDict.ContainsKey(dUnit.id))
                {
                    this.fUnitDict.Add(dUnit.id, temp);

                }
            }



        }


        /// <summary>
        /// 编队重进
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="depth"></param>
        /// <param name="index"></param>
        /// <param name="show">0.不显示队长 1.显示队长 </param>
        /// <returns></returns>
        RgContainer GetTeamShowCard(RgContainer parent, int x, int y, int depth, int index, int show)
        {

            RgContainer re = RgCreator.CreateContainer(parent, "mItem", x, y, depth);

            RgSprite bgSp = RgCreator.CreateSprite(re, Cf.Path_Atlas_Base + "Base", "bg_white", 0, 95, 5);
            bgSp.SetStyle(UIBasicSprite.Type.Sliced);
            bgSp.SetColor(1u);
            bgSp.SetWH(195, 255);

            RgContainer tmItem = RgCreator.CreateContainer(re, "tmItem", 0, 0, 1);
            // Tilts the effect sprites 70 degrees about x so they lie flat like a ring under the
            // figure.
            tmItem.tf.eulerAngles = new Vector3(70, 0, 0);
            RgSprite b1 = RgCreator.CreateSprite(tmItem, Cf.Path_Atlas_Base + "Base", "effect_4", 0, 0, 1);
            RgSprite b2 = RgCreator.CreateSprite(tmItem, Cf.Path_Atlas_Base + "Base", "effect_5", 0, 0, 1);
            // Only slot 0 gets the leader flag sprites; the spinning ring is added only when show
            // is 1.
            if (index == 0)
            {
                if (show == 1)
                {

                    RgTexture b3 = RgCreator.CreateTexture(tmItem, Cf.Path_Texture_BaseBig + "effect_6", "effect_6", 0, 0, 1);
                    // Spins the ring through -360 degrees on z over 3.6, in a loop.
                    b3.SetTweenRot(0, 0, -360, 3.6f, UITweener.Style.Loop, false);
                }






                RgSprite SpBG = RgCreator.CreateSprite(re, Cf.Path_Atlas_Base + "Base", "bg_56", 0.5f, -18f, 4);
                RgSprite Sp7 = RgCreator.CreateSprite(re, Cf.Path_Atlas_Base + "Base", "skill_flag_leader", 0, -18, 5);
            }

            return re;
        }


        /// <summary>
        /// 加载队伍信息
        /// </summary>
        private void LoadTeam()
        {
            if (teamContainer != null)
            {
                UtilG.Destory(teamContainer);
            }

            teamContainer = RgCreator.CreateContainer(this.mWinDefense, "teamContainer", 0, 0, 18);


            // The label defaults to no leader skill and stays that way for an empty or null list.
            leaderLabel = RgCreator.CreateText(teamContainer, string.Empty, -420f, 190f, 4, 22, UIWidget.Pivot.Left);
            leaderLabel.Text = "领袖技能：无";
            leaderLabel.SetOutline(255, 1, 1);


            // ss becomes 1 only when there is at least one unit, so that slot 0 draws the leader
            // ring.
            int ss = 0;


            if (petList != null && petList.Count > 0)
            {
                ss = 1;

                RDUnit tDUnit = petList[0];

                // The first unit's skill description is shown only if it has a skill with a level
                // above zero.
                if (tDUnit.leaderSkill != null && tDUnit.leaderSkill.lv > 0)
                {
                    bool open = true;

                    if (open)
                    {
                        leaderLabel.Text = "领袖技能：" + tDUnit.leaderSkill.desc;


                    }
                    else
                    {
                        leaderLabel.Text = "领袖技能：无";
                    }
                }
            }





            int sp = 170;





            // For a non-empty list, i = 0 gets show 1 and i = 1 to 4 get show 0. For an empty
            // list, every slot gets 0, so slot 0 keeps its flag but has no ring.
            for (int i = 0; i < teamCount; i++)
            {



                if (i != 0)
                {
                    ss = 0;
                }


                // Cards go at x = -340, -170, 0, 170 and 340.
                RgContainer dd = GetTeamShowCard(teamContainer, -340 + sp * i, -150, 1, i, ss);

            }
        }






        private void BcakClick(GameObject _obj)
        {
            mRt.RemoveWinFriendDef();
        }




        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="deUnitList"></param>
        public void LoadData(List<RDUnit> deUnitList) {

            // LoadTeam runs first and rebuilds only teamContainer. The figures are parented to
            // mWinDefense, so figures from an earlier LoadData call are not removed by this
            // rebuild.
            petList = deUnitList;
            LoadTeam();
            // With a null list the empty team is still drawn, but no figures are added.
            if (petList != null)
            {

                for (int i = 0; i < petList.Count; i++)
                {
                    AddDunit(i, i);
                }
            }


        }


        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="_uMain"></param>
        public override void Init(UMain _uMain)
        {
            // The base setup runs before mRt is stored and the static content is built on top of
            // it.
            base.Init(_uMain);
            this.mRt = _uMain;
            AddStatic();
        }


        /// <summary>
        /// 加载
        /// </summary>
        private void AddStatic()
        {

            this.mWinDefense = RgCreator.CreateContainer(this, "mWinDefense", 0, 15, 1);
            this.mWinDefense.SetPanel(false).depth = 20;



            LoadBG();
            LoadTitle();

            // Draws an empty team so the slots appear before LoadData supplies units.
            LoadTeam();

            // Scaling the root after building it shrinks all the children together. Their
            // coordinates are in pre-scale units.
            this.mWinDefense.SetScale(0.6f);



        }














        /// <summary>
        /// 关闭
        /// </summary>
        public override void CloseWin(GameObject _go)
        {
            // Restores the light rotation that LoadBG had zeroed before the base close and
            // removal.
            World.mLight.transform.localEulerAngles = new Vector3(0, 20, 0);
            base.CloseWin(_go);
            mRt.RemoveWinFriendDef();
        }
    }
}

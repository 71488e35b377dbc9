/*
 * Builds and runs the home scene's bottom action bar. Each building selection, or the ground as
 * menu 0, picks one of eleven parsed button lists. The buttons are laid out in a row and revealed
 * one by one, and a tap either opens a window through the UMain held in mRt or sends a network
 * request. Init must run first: it stores mRt, creates the mHomeMenu root, starts the two
 * repeating resource timers, builds the menu chosen from Cf.HOMEMENU_TYPE or the active guide
 * step, and then runs the tutorial guide check. The shared menuIndex ties these together:
 * ReloadMenu reads it to pick a list and writes it back to Cf.HOMEMENU_TYPE, ClickItem reads it to
 * choose an action, and the timers read it to decide whether the digit row on screen is theirs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// Derives from RgContainer so it can own child containers and use RegisterDelay, which the
    /// staggered reveal and the delayed guide step both rely on; one instance holds all the menu
    /// state below.
    /// </summary>
    public class UHomeMenu : RgContainer
    {
        /// <summary>
        /// Assigned by Init before anything else runs; every ClickItem action and OnGuide go
        /// through it, and OnGuide does nothing while it is null.
        /// </summary>
        public UMain mRt;

        /// <summary>
        /// Root created and centered in AddContent; ReloadMenu creates each new menuListContainer
        /// as its child.
        /// </summary>
        public RgContainer mHomeMenu;

        #region 首页菜单Menu数据

        /// <summary>
        /// One list per menu, each item a dictionary with the keys idx, icon and name, filled by
        /// InitList from the strings in LoadListData; ReloadMenu maps menuIndex 0 to this list and
        /// 1 through 10 to the following lists in declaration order, ending with shiliantaList.
        /// </summary>
        private List<Dictionary<string, string>> groundList = new List<Dictionary<string, string>>();
        private List<Dictionary<string, string>> hospitalList =
            new List<Dictionary<string, string>>();
        private List<Dictionary<string, string>> deliveryList =
            new List<Dictionary<string, string>>();
        private List<Dictionary<string, string>> summonList = new List<Dictionary<string, string>>();
        private List<Dictionary<string, string>> shopList = new List<Dictionary<string, string>>();
        private List<Dictionary<string, string>> poolList = new List<Dictionary<string, string>>();
        private List<Dictionary<string, string>> synthesisList =
            new List<Dictionary<string, string>>();
        private List<Dictionary<string, string>> pubList = new List<Dictionary<string, string>>();
        private List<Dictionary<string, string>> gemList = new List<Dictionary<string, string>>();

        private List<Dictionary<string, string>> yushentanList =
            new List<Dictionary<string, string>>();

        private List<Dictionary<string, string>> shiliantaList =
            new List<Dictionary<string, string>>();

        /// <summary>
        /// Selects the current menu: 0 to 10 pick a list in ReloadMenu, and ClickItem, the timers
        /// and ReloadGoldLabel branch on it, with 5 for the pool and 8 for the mined menu.
        /// LoadListData resets it to 0, so callers assign it afterwards; RemoveMenuListContainer
        /// sets it to -1, which AddMenu and ChangeMenu treat as no menu.
        /// </summary>
        private int menuIndex;

        /// <summary>
        /// Holds the buttons of the current menu; ReloadMenu destroys the previous one before
        /// creating a new one, so rebuilding through it never leaves two menus side by side.
        /// </summary>
        private RgContainer menuListContainer;

        #endregion

        private List<RgSprite> bglist = new List<RgSprite>();
        /// <summary>
        /// Buttons of the current menu in left-to-right order, refilled by AddMenu and read by
        /// index in ItemMove to reveal them.
        /// </summary>
        private List<RgContainer> menuItemlist = new List<RgContainer>();
        private float moveTime = 0.15f;
        /// <summary>
        /// Seconds between two button reveals in ItemMove.
        /// </summary>
        private float moveLen = 0.1f;
        /// <summary>
        /// True until the first ChangeMenu call that gets past its negative-index check; while
        /// true, ChangeMenu rebuilds even for the current index or during a reveal.
        /// </summary>
        private bool isInit = true;
        #region 钱和宝石数量显示

        /// <summary>
        /// Set by ChangeMenu when a reveal starts and cleared by ItemMove once it passes the last
        /// button; while it is set, later ChangeMenu calls return without doing anything.
        /// </summary>
        public bool isMoving;

        /// <summary>
        /// Row of digit sprites for the pool or mined amount, made by GetNum in AddMenu and
        /// replaced in place by updateNum; a single field serves both menus, so it belongs to
        /// whichever of them was built last.
        /// </summary>
        RgContainer numContainer;
        /// <summary>
        /// Amount labels created in AddMenu for idx 1 of the pool and mined menus; the timer
        /// callbacks write "+amount" into them and ReloadGoldLabel empties them.
        /// </summary>
        RgLabel currentPoolLabel;
        RgLabel currentGemLabel;
        /// <summary>
        /// Last amounts copied from Dt.inst.dCsb.g and Dt.inst.dCsb.s by LoadData and by the timer
        /// callbacks.
        /// </summary>
        public int poolValue;
        public int gemValue;
        /// <summary>
        /// Base reschedule delays in seconds for PoolTime and GemTime; each is scaled by a VIP
        /// speed factor before use.
        /// </summary>
        float addPoolTime = 3600;
        float addGemTime = 1.8f;
        #endregion

        public UHomeMenu()
        {
        }

        /// <summary>
        /// Parses itemstr, items separated by ';' and each written as idx,icon,name, into
        /// dictionaries appended to list. The list must be non-null, and every item needs at least
        /// three comma parts or the index access throws. For example "1,a,X;2,b,Y" appends two
        /// dictionaries whose idx values are "1" and "2". Only type 2 changes the result: when
        /// Cf.IsHaveGuide reports Step_seventeen, the item whose idx is 1 is skipped.
        /// </summary>
        private void InitList( List<Dictionary<string, string>> list = null, string itemstr = "",
        int type = 1 )
        {
            string[] itemarr = itemstr.Split( ';' );
            for ( int i = 0; i < itemarr.Length; i++ )
            {
                bool isAdd = true;

                string[] iArr = itemarr[i].Split( ',' );

                // LoadListData passes type 2 only for hospitalList, so this filter can only drop
                // the first hospital button.
                if ( type == 2 && Cf.IsHaveGuide( Cf.GuideStep.Step_seventeen ) )
                    if ( UtilG.Int( iArr[0] ) == 1 )
                    {

                        isAdd = false;

                    }

                if ( isAdd )
                {
                    Dictionary<string, string> itemDic = new Dictionary<string, string>();

                    // Values are kept as strings; AddMenu converts idx with UtilG.Int and hands
                    // the raw string to the listener, and ClickItem converts it again with
                    // Int32.Parse.
                    itemDic.Add( "idx", iArr[0] );
                    itemDic.Add( "icon", iArr[1] );
                    itemDic.Add( "name", iArr[2] );

                    list.Add( itemDic );

                }




            }

        }
        /// <summary>
        /// Builds a container holding a plus sprite followed by one sprite per character of num,
        /// placed in 13-unit steps and right-aligned so numbers of up to five characters end at the
        /// same x. With "42", c = 5 - 2 = 3, the plus sits at 39 and the digits at 52 and 65. With
        /// "12345", c = 0, the plus is at 0 and the digits run from 13 to 65. Six or more
        /// characters also give c = 0 and extend past 65. A null or empty num returns the container
        /// with no sprites.
        /// </summary>
        RgContainer GetNum( string num, RgContainer parent, float x, float y, int depth )
        {
            RgContainer cont = RgCreator.CreateContainer( parent, "mNum", x, y, depth, 0 );

            if ( num != null )
            {
                if ( num.Length > 0 )
                {
                    int c = 0;
                    // c counts the empty 13-unit slots kept to the left of a short number.
                    if ( num.Length < 5 )
                    {
                        c = 5 - num.Length;
                    }
                    // Sprites here are scaled by 0.8, while updateNum uses 0.85, so a row redrawn
                    // by a timer comes out slightly larger than the one AddMenu built.
                    RgSprite spriteBg =
    RgCreator.CreateSprite( cont, "internalNGUI/Atlas/Base/Base", "home_plus", 0 + c * 13, 0, 1,
        UIWidget.Pivot.Bottom, 0 );
                    spriteBg.SetWHScale( 0.8f );
                    for ( int i = 0; i < num.Length; i++ )
                    {

                        // Each sprite is looked up by name as num_2_ followed by the character, so
                        // num is expected to contain only characters that have such a sprite in
                        // the Text atlas.
                        RgSprite temp =
                        RgCreator.CreateSprite( cont, "internalNGUI/Atlas/Text/Text", "num_2_" + num[i],
                        ( c + 1 ) * 13 + i * 13, 0, 1, UIWidget.Pivot.Bottom, 0 );
                        temp.SetWHScale( 0.8f );

                    }
                }
            }
            return cont;
        }

        /// <summary>
        /// Redraws the digit row for a new value: it creates a fresh container at the old one's
        /// parent, position and depth, destroys the old one, and fills the new one with the same
        /// layout as GetNum at scale 0.85. Nothing happens when there is no row yet, when the row
        /// has no parent, or when num is null or empty. The timers only call it with amounts above
        /// 0, so an amount of 0 leaves the previous digits on screen.
        /// </summary>
        void updateNum( string num )
        {
            if ( numContainer != null && numContainer.parent != null && num != null )
            {
                if ( num.Length > 0 )
                {
                    if ( !numContainer.active )
                    {
                        numContainer.active = true;
                    }
                    RgContainer tempCon = numContainer;
                    // X, Y and Depth are read from the old container before the field is
                    // reassigned, and the old one, held in tempCon, is destroyed only afterwards.
                    numContainer =
                   RgCreator.CreateContainer( numContainer.parent, "mNum", numContainer.X, numContainer.Y,
                       numContainer.Depth, 0 );
                    UtilG.Destory( tempCon );
                    int c = 0;
                    if ( num.Length < 5 )
                    {
                        c = 5 - num.Length;
                    }

                    RgSprite spriteBg =
    RgCreator.CreateSprite( numContainer, "internalNGUI/Atlas/Base/Base", "home_plus", 0 + c * 13, 0, 1,
        UIWidget.Pivot.Bottom, 0 );
                    spriteBg.SetWHScale( 0.85f );
                    for ( int i = 0; i < num.Length; i++ )
                    {

                        RgSprite temp =
                        RgCreator.CreateSprite( numContainer, "internalNGUI/Atlas/Text/Text", "num_2_" + num[i],
                        ( c + 1 ) * 13 + i * 13, 0, 1, UIWidget.Pivot.Bottom, 0 );
                        temp.SetWHScale( 0.85f );

                    }
                }
            }
        }

        /// <summary>
        /// Clears all eleven lists and refills them from fixed strings, so repeated calls never
        /// duplicate buttons. As a side effect it sets menuIndex to 0, which is why UpdateMenu,
        /// ChangeMenu and AddContent all assign menuIndex after calling it.
        /// </summary>
        void LoadListData()
        {
            groundList.Clear();
            hospitalList.Clear();
            deliveryList.Clear();
            summonList.Clear();
            shopList.Clear();
            poolList.Clear();
            synthesisList.Clear();

            pubList.Clear();
            gemList.Clear();
            yushentanList.Clear();
            shiliantaList.Clear();


            menuIndex = 0;
            // In each string, idx selects the ClickItem branch a button triggers and icon names
            // its sprite in the Base atlas; the order of items only sets their left-to-right
            // position.
            string ground = "1,home_btn_zhandou,战斗;2,home_btn_shishen,同伴;3,home_btn_tiaozhanrenwu,挑战任务;4,home_btn_shejiao,社交;5,home_btn_shangdian,商店";
            string hospital =
             "1,home_btn_zhandoujilu,战斗记录;2,home_btn_cangku,仓库;3,home_btn_gouyuqianghua,组合;4,home_btn_tree,巫女祝福;5,home_btn_xinxi,信息";
            string delivery =
             "1,home_btn_zhandou,战斗;2,home_btn_buchong_1,补充;3,home_btn_xinxi,信息";
            string summon =
             "1,home_btn_zhaohuan,召唤;2,home_btn_xinxi,信息";
            string shop =
             "1,home_btn_goumai,购买;2,home_btn_xinxi,信息";
            string pool =
             "1,home_btn_baoshi,水晶;2,home_btn_buchong_3,补充;3,home_btn_xinxi,信息";
            string synthesis =
             "1,home_btn_shishen,同伴;2,home_btn_shishenqianghua,强化;3,home_btn_shishenjinhua,进化;4,home_btn_xinxi,信息";

            string pub =
             "1,home_btn_xuyuanchi,抽奖;2,home_btn_xinxi,信息";
            // The mined menu's items are kept in the string named ore and go into gemList, which
            // is menu 8.
            string ore =
             "1,home_btn_qianbi,金币;2,home_btn_buchong_2,补充;3,home_btn_xinxi,信息";
            string yushentan =
             "1,home_btn_shishenronghe,式神融合;2,home_btn_shishenhuanxing,式神唤醒;3,home_btn_xinxi,信息";

            string shiliantan =
             "1,home_btn_shilianta,试炼塔;2,home_btn_xinxi,信息";
            // The numbers passed as type only matter for the hospital list (type 2); InitList
            // ignores every other value.
            InitList( groundList, ground );
            InitList( hospitalList, hospital, 2 );
            InitList( deliveryList, delivery, 3 );
            InitList( summonList, summon, 4 );
            InitList( shopList, shop, 5 );
            InitList( poolList, pool, 6 );
            InitList( synthesisList, synthesis, 7 );

            InitList( pubList, pub, 8 );
            InitList( gemList, ore, 9 );
            InitList( yushentanList, yushentan, 10 );
            InitList( shiliantaList, shiliantan, 11 );



        }

        /// <summary>
        /// Rebuilds the menu for a building. LoadListData first resets menuIndex to 0, then the
        /// switch picks the menu for the building's idEnum. Enum values without a case, such as
        /// JingJiChang, YuShenTan or ShiLianTa, keep 0 and therefore get the ground menu. The
        /// buttons are built with _active false, and this method does not start ItemMove.
        /// </summary>
        public void UpdateMenu( RDBuild.RDBuildItem _build )
        {
            LoadListData();

            string menustr = string.Empty;
            List<Dictionary<string, string>> arr = new List<Dictionary<string, string>>();
            // Building to menu: Undefined 0, Hospital 1, Transport 2, Summon 3, MagicShop 4, Pool
            // 5, Strength 6, Pubs 7, Mined 8; ClickItem and ReloadMenu use the same numbers.
            switch ( _build.idEnum )
            {
                case Cf.BuildEnum.Hospital:
                    menuIndex = 1;
                    break;
                case Cf.BuildEnum.MagicShop:
                    menuIndex = 4;
                    break;
                case Cf.BuildEnum.Mined:
                    menuIndex = 8;
                    break;
                case Cf.BuildEnum.Pool:
                    menuIndex = 5;
                    break;
                case Cf.BuildEnum.Pubs:
                    menuIndex = 7;
                    break;

                case Cf.BuildEnum.Strength:
                    menuIndex = 6;
                    break;
                case Cf.BuildEnum.Summon:
                    menuIndex = 3;
                    break;
                case Cf.BuildEnum.Transport:
                    menuIndex = 2;
                    break;
                case Cf.BuildEnum.Undefined:
                    menuIndex = 0;
                    break;
            }

            if ( menuListContainer != null )
            {
                menuListContainer = UtilG.Destory( menuListContainer );
            }

            ReloadMenu( false );
        }

        /// <summary>
        /// Holds the pending PoolTime delay; a new container replaces it on every PoolTime call.
        /// </summary>
        RgContainer mGemTimeCont;
        /// <summary>
        /// Schedules one check of the pool building after time seconds. The check reads
        /// Dt.inst.dCsb.g and, while that amount is below the value at index 1 of
        /// RDBuild.GetBuildValue for the pool data, copies it into poolValue, refreshes the
        /// building display and the label, redraws the digit row when menu 5 is open, and schedules
        /// the next check. It returns quietly when the home scene, its building dictionary, the
        /// pool entry or its data is missing. The callback never changes g; that amount is updated
        /// elsewhere.
        /// </summary>
        void PoolTime( float time )
        {
            if ( EHomeScene.instance == null )
            {
                return;
            }
            if ( EHomeScene.instance.mBuildDic == null )
            {
                return;
            }
            if ( !EHomeScene.instance.mBuildDic.ContainsKey( Cf.BuildEnum.Pool ) )
            {
                return;
            }
            if ( EHomeScene.instance.mBuildDic[Cf.BuildEnum.Pool] == null )
            {
                return;
            }
            if ( EHomeScene.instance.mBuildDic[Cf.BuildEnum.Pool].data == null )
            {
                return;
            }
            // Only a pool of level 1 or higher gets a timer; at level 0 the method returns without
            // scheduling anything.
            if ( EHomeScene.instance.mBuildDic.ContainsKey( Cf.BuildEnum.Pool ) &&
           EHomeScene.instance.mBuildDic[Cf.BuildEnum.Pool].data.lv >= 1 )
            {
                // Destroying and recreating the carrier means a second call made while a check is
                // pending replaces the old container instead of adding another one.
                mGemTimeCont = UtilG.Destory( mGemTimeCont );
                mGemTimeCont = RgCreator.CreateContainer( this, "mGemTimeCont" );
                mGemTimeCont.RegisterDelay( () =>
                {
                    // Once g reaches the value at index 1, the empty branch runs and nothing is
                    // rescheduled. For example, with 500 there and g at 500, checking stops until
                    // PoolTime is called again, as LoadData does.
                    if ( UtilG.Int( RDBuild.GetBuildValue( EHomeScene.instance.mBuildDic[Cf.BuildEnum.Pool].data )[1] ) <=
              Dt.inst.dCsb.g )
                    {

                    }
                    else
                    {
                        poolValue = Dt.inst.dCsb.g;
                        EHomeScene.instance.UpdateGoldInBuild( poolValue );
                        if ( currentPoolLabel != null )
                        {
                            // An amount of 0 leaves both the label and the digit row unchanged.
                            if ( poolValue > 0 )
                            {
                                currentPoolLabel.Text = "+" + poolValue;
                                if ( menuIndex == 5 )
                                {
                                    updateNum( poolValue + "" );
                                }
                            }
                        }

                        // The next delay is addPoolTime scaled by the VIP gem speed: a gemAddSpeed
                        // of 0.5 gives 3600 × 1.5 = 5400 seconds, and a speed of 0 keeps 3600.
                        PoolTime(
                            addPoolTime *
                            ( 1 + RDVIP.GetVIPInfo( Dt.inst.dCub.v ).gemAddSpeed ) );
                    }


                }, time );
            }
        }

        /// <summary>
        /// Holds the pending GemTime delay; a new container replaces it on every GemTime call.
        /// </summary>
        RgContainer mGoldTimeCont;
        /// <summary>
        /// Runs the same check loop as PoolTime, but for the Mined building, the amount in
        /// Dt.inst.dCsb.s, gemValue, currentGemLabel and menu 8. The check itself sits in a second
        /// delay of 0.2 seconds inside the first, so each round waits time plus 0.2 seconds. The
        /// guards and the level-1 rule are the same as in PoolTime.
        /// </summary>
        void GemTime( float time )
        {
            if ( EHomeScene.instance == null )
            {
                return;
            }
            if ( EHomeScene.instance.mBuildDic == null )
            {
                return;
            }
            if ( !EHomeScene.instance.mBuildDic.ContainsKey( Cf.BuildEnum.Mined ) )
            {
                return;
            }
            if ( EHomeScene.instance.mBuildDic[Cf.BuildEnum.Mined] == null )
            {
                return;
            }
            if ( EHomeScene.instance.mBuildDic[Cf.BuildEnum.Mined].data == null )
            {
                return;
            }
            if ( EHomeScene.instance.mBuildDic.ContainsKey( Cf.BuildEnum.Mined ) &&
           EHomeScene.instance.mBuildDic[Cf.BuildEnum.Mined].data.lv >= 1 )
            {
                mGoldTimeCont = UtilG.Destory( mGoldTimeCont );
                mGoldTimeCont = RgCreator.CreateContainer( this, "mGoldTimeCont" );

                mGoldTimeCont.RegisterDelay( () =>
                {
                    // The inner delay is registered on whatever mGoldTimeCont holds at the moment
                    // the outer delay fires.
                    mGoldTimeCont.RegisterDelay( () =>
                    {
                        if ( UtilG.Int( RDBuild.GetBuildValue( EHomeScene.instance.mBuildDic[Cf.BuildEnum.Mined].data )[1] ) <=
                  Dt.inst.dCsb.s )
                        {

                        }
                        else
                        {
                            gemValue = Dt.inst.dCsb.s;
                            EHomeScene.instance.UpdateSilverInBuild( gemValue );

                            if ( currentGemLabel != null )
                            {
                                if ( gemValue > 0 )
                                {
                                    currentGemLabel.Text = "+" + gemValue;
                                    if ( menuIndex == 8 )
                                    {
                                        updateNum( gemValue + "" );
                                    }
                                }
                            }
                            // With addGemTime at 1.8 and a goldAddSpeed of 0, the next round is
                            // scheduled 1.8 seconds later, and its check runs at 2.0 seconds
                            // because of the inner 0.2-second delay.
                            GemTime(
                                addGemTime *
                                ( 1 + RDVIP.GetVIPInfo( Dt.inst.dCub.v ).goldAddSpeed ) );
                        }
                    }, 0.2f );

                }, time );





            }
        }

        /// <summary>
        /// Starts both timers with the first delays gt and st from Dt.inst.dCsb, pushes the current
        /// g and s to the building displays when the home scene exists, and then stores them in
        /// poolValue and gemValue. Nothing happens when Dt.inst.dCsb is null. The two log calls
        /// print the values from before this update.
        /// </summary>
        public void LoadData()
        {
            if ( Dt.inst.dCsb != null )
            {

                // Only the first checks use the delays from the data; every later check uses
                // addPoolTime or addGemTime.
                PoolTime( ( float )Dt.inst.dCsb.gt );
                GemTime( ( float )Dt.inst.dCsb.st );
                if ( EHomeScene.instance != null )
                {
                    EHomeScene.instance.UpdateGoldInBuild( Dt.inst.dCsb.g );
                    EHomeScene.instance.UpdateSilverInBuild( Dt.inst.dCsb.s );
                }
                UtilG.Log( "this.poolValue:" + poolValue );
                UtilG.Log( "this.gemValue:" + gemValue );
                poolValue = Dt.inst.dCsb.g;
                gemValue = Dt.inst.dCsb.s;
            }
        }

        /// <summary>
        /// Handles a tap on a menu button. The listener parameter is the idx string that AddMenu
        /// attached, parsed with Int32.Parse, so a non-numeric idx would throw. The action is
        /// chosen by menuIndex first and idx second. Most branches open a window through mRt, many
        /// also call UpdateUBg or RemoveUBg and RemoveInitial, and some play the building's sound.
        /// For example, on menu 0, idx 5 opens the shop and switches it to index 2.
        /// </summary>
        void ClickItem( GameObject _go )
        {
            string index = ( string )RgView.GetListener( _go ).parameter;
            int curIdx = Int32.Parse( index );

            UtilG.Log( "menuIndex========点击响应=======ClickItem==========" + menuIndex );
            UtilG.Log( "index============点击响应======ClickItem=======" + curIdx );

            // Ground menu: idx 1 opens the world map, 2 UpdateWinPet, 3 UpdateWinTask, 4
            // UpdateUWinFriend and 5 the shop at index 2, matching the ground string in
            // LoadListData.
            if ( menuIndex == 0 )
            {
                if ( curIdx == 1 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWorldMap();
                    mRt.RemoveWinAd();
                    mRt.RemoveInitial();
                    mRt.RemoveUBg();
                }
                else if ( curIdx == 2 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinPet();
                    mRt.RemoveInitial();

                }
                else if ( curIdx == 3 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinTask();
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 4 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateUWinFriend();
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 5 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateShop();
                    mRt.uWinShop.ChangeIndex( 2 );
                    mRt.RemoveInitial();
                }
            }
            else if ( menuIndex == 1 )
            {
                if ( curIdx == 99999 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinDefense();
                    mRt.RemoveInitial();
                    mRt.RemoveUBg();
                }
                if ( curIdx == 1 )
                {
                    mRt.UpdateUBg();
                    // Hospital menu: idx 1 opens the PK window and sets its style to 3 after it is
                    // created.
                    mRt.UpdateWinPk();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_jianzhong" );
                    mRt.uWinPk.style = 3;
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 2 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinStorehouse();
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 3 )
                {
                    // The compound window removes the background instead of updating it, unlike
                    // the other hospital buttons.
                    mRt.UpdateWinCompound();
                    mRt.RemoveUBg();
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 4 )
                {
                    // Besides opening the blessing window, this moves the camera out when
                    // Cam.instance.cameraScene is set.
                    mRt.UpdateWinMikoBlessing();
                    mRt.RemoveInitial();
                    if ( Cam.instance.cameraScene != null )
                    {
                        Cam.instance.MoveOutCameraScene();
                    }
                }
                else if ( curIdx == 5 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinMingshenhaoMes();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_zhucheng" );
                    mRt.RemoveInitial();
                }
            }
            else if ( menuIndex == 2 )
            {
                // Transport menu: idx 1 goes straight to the world map, idx 2 opens the shop at
                // index 2 without touching the background or calling RemoveInitial, and idx 3
                // shows the info window.
                if ( curIdx == 1 )
                {
                    mRt.UpdateWorldMap();
                    mRt.RemoveInitial();
                    mRt.RemoveUBg();
                }
                else if ( curIdx == 2 )
                {
                    mRt.UpdateShop();
                    mRt.uWinShop.ChangeIndex( 2 );
                }
                else if ( curIdx == 3 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinWaiyumenMes();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_zhucheng" );
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 4 )
                {
                    EHomeScene.instance.mSelectedBuild.UpLeave( mRt );
                }
            }
            else if ( menuIndex == 3 )
            {
                // Summon menu: idx 1 opens the summon window and idx 2 its info window; both play
                // the same sound.
                if ( curIdx == 1 )
                {
                    mRt.UpdateWinSummon();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_zhaohuanzhen" );
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 2 )
                {
                    UtilG.Log( "召唤阵信息展示." );
                    mRt.UpdateUBg();
                    mRt.UpdateWinSummonMes();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_zhaohuanzhen" );
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 3 )
                {
                    EHomeScene.instance.mSelectedBuild.UpLeave( mRt );
                }
            }
            else if ( menuIndex == 4 )
            {
                // MagicShop menu: idx 1 opens the shop window and idx 2 its info window.
                if ( curIdx == 1 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinMagicShop();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_jujiuwu" );
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 2 )
                {
                    UtilG.Log( "商店信息展示." );
                    mRt.UpdateUBg();
                    mRt.UpdateWinMagicShopMes();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_jujiuwu" );
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 3 )
                {
                    EHomeScene.instance.mSelectedBuild.UpLeave( mRt );
                }
            }
            else if ( menuIndex == 5 )
            {
                // Pool menu, idx 1: the b1 request is sent only when g is above 0, with
                // Cf.IS_GET_GEM_OR_GOLD_CLICK_MENU set first; at 0 or below, a localized alert is
                // shown and nothing is sent.
                if ( curIdx == 1 )
                {
                    //若果宝石小于零就不能向服务端申请...
                    if ( Dt.inst.dCsb.g > 0 )
                    {
                        Cf.IS_GET_GEM_OR_GOLD_CLICK_MENU = true;
                        RgNetwork.SendHttp( mRt, "action", "&key=b1" );
                    }
                    else
                    {
                        UWinTool.ShowSubmitAlert( mRt, Lang.inst().Get( 2, 691 ), 20, null, null, 1, true );
                    }
                }
                else if ( curIdx == 2 )
                {
                    // Pool idx 2 calls RemoveInitial before UpdateUBg, the reverse of most other
                    // branches.
                    mRt.RemoveInitial();
                    mRt.UpdateUBg();
                    mRt.UpdateWinFirstPay();

                }
                else if ( curIdx == 3 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinZhaocaimaoMes();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_shuijingkuang" );
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 4 )
                {
                    EHomeScene.instance.mSelectedBuild.UpLeave( mRt );
                }
            }
            else if ( menuIndex == 6 )
            {
                // Strength menu, fed by synthesisList: idx 1 UpdateWinPet, 2 UpdateWinStrength, 3
                // UpdateWinPetEvolution, 4 the info window.
                if ( curIdx == 1 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinPet();
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 2 )
                {
                    mRt.UpdateWinStrength();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_julingshi" );
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 3 )
                {
                    mRt.UpdateWinPetEvolution();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_julingshi" );
                    mRt.UpdateUBg();
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 4 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinJulingtaMes();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_julingshi" );
                    mRt.RemoveInitial();


                }
                else if ( curIdx == 6 )
                {
                }
            }
            else if ( menuIndex == 7 )
            {
                if ( curIdx == 1 )
                {

                    // Pubs menu: idx 1 opens the tavern and idx 2 its info window.
                    mRt.UpdateUBg();
                    mRt.UpdateWinTavern();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_xuyuanchi" );
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 2 )
                {

                    mRt.UpdateUBg();
                    mRt.UpdateWinTavernMes();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_xuyuanchi" );
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 3 )
                {
                    EHomeScene.instance.mSelectedBuild.UpLeave( mRt );
                }
            }
            else if ( menuIndex == 8 )
            {
                if ( curIdx == 1 )
                {

                    // Mined menu, idx 1: mirrors the pool case, using s, request key b2 and a
                    // different alert text.
                    if ( Dt.inst.dCsb.s > 0 )
                    {
                        Cf.IS_GET_GEM_OR_GOLD_CLICK_MENU = true;
                        RgNetwork.SendHttp( mRt, "action", "&key=b2" );
                    }
                    else
                    {
                        UWinTool.ShowSubmitAlert( mRt, Lang.inst().Get( 2, 692 ), 20, null, null, 1, true );
                    }
                }
                else if ( curIdx == 2 )
                {

                    mRt.UpdateUBg();
                    mRt.UpdateWinZhaocaimao();
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 3 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinJubaoxiangMes();

                    Sound.instance.Play( "internalSound/Effect/main_building_open_jinkuang" );
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 4 )
                {
                    EHomeScene.instance.mSelectedBuild.UpLeave( mRt );
                }
            }
            else if ( menuIndex == 9 )
            {
                if ( curIdx == 1 )
                {

                    // Menu 9, fed by yushentanList: idx 1 UpdateWinPetFuse and idx 2
                    // UpdateWinPetResolve, both removing the background; idx 3 opens the info
                    // window.
                    mRt.UpdateWinPetFuse();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_yushentan" );
                    mRt.RemoveUBg();
                    mRt.RemoveInitial();
                }
                if ( curIdx == 2 )
                {

                    mRt.UpdateWinPetResolve();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_yushentan" );
                    mRt.RemoveUBg();
                    mRt.RemoveInitial();
                }
                else if ( curIdx == 3 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinPetFuseAndResolveMes();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_yushentan" );
                    mRt.RemoveInitial();
                }
            }
            else if ( menuIndex == 10 )
            {
                if ( curIdx == 1 )
                {
                    // Menu 10, fed by shiliantaList: idx 1 sends a tower request instead of
                    // opening a window, and only removes the background.
                    RgNetwork.SendHttp( mRt, "tower" );
                    mRt.RemoveUBg();
                }
                else if ( curIdx == 2 )
                {
                    mRt.UpdateUBg();
                    mRt.UpdateWinShiLianTaMes();
                    Sound.instance.Play( "internalSound/Effect/main_building_open_shilianta" );
                    mRt.RemoveInitial();
                }
            }
        }

        void PressItem( GameObject _go, bool _isPress )
        {
            // The parameter is the same idx string that ClickItem receives.
            string index = ( string )RgView.GetListener( _go ).parameter;
            int curIdx = Int32.Parse( index );
        }

        /// <summary>
        /// Clears the shown amount: it hides the digit row, pushes the current g and s to the
        /// building displays, and empties the label of whichever of the pool (5) or mined (8) menus
        /// is open. On any other menu only the first two steps run. When menu 5 or 8 is open, its
        /// label has to exist, which AddMenu provides when it builds idx 1 of that menu.
        /// </summary>
        public void ReloadGoldLabel()
        {
            // tf is checked too, so a row whose transform is already gone is left alone.
            if ( numContainer != null && numContainer.tf != null )
            {
                numContainer.active = false;
            }
            if ( Dt.inst.dCsb != null )
            {
                EHomeScene.instance.UpdateGoldInBuild( Dt.inst.dCsb.g );
                EHomeScene.instance.UpdateSilverInBuild( Dt.inst.dCsb.s );
            }

            UtilG.Log( "进入处理领取钱的方法！！！！！！！！！！" );
            if ( menuIndex == 5 )
            {
                UtilG.Log( "清空了宝石的数量！！！！！！！！！！" );
                currentPoolLabel.Text = string.Empty;
            }
            else if ( menuIndex == 8 )
            {
                UtilG.Log( "清空了铜钱的数量！！！！！！！！！！" );
                currentGemLabel.Text = string.Empty;
            }
        }

        /// <summary>
        /// Creates one button per list item inside container. Each button gets its icon, any badge
        /// or amount display, an active state from _active, and a click and press listener whose
        /// parameter is the item's idx string. When menuIndex is negative, the method destroys the
        /// menu container and builds nothing.
        /// </summary>
        void AddMenu( RgContainer container, List<Dictionary<string, string>> list,
        bool _active = false )
        {
            if ( menuIndex < 0 )
            {
                menuListContainer = UtilG.Destory( menuListContainer );
                return;
            }

            float stX = 0f;
            float stY = 120f;
            float starY = -269;
            float pY = -296;

            int de = 0;

            // Buttons start at x = -(count - 1) × 50 and step 120 to the right at y -269. Five
            // items give -200, -80, 40, 160 and 280; three give -100, 20 and 140.
            stX = -( list.Count - 1 + de ) * 50;

            if ( list != null )
            {
                // ItemMove reads menuItemlist by index, so clearing it here makes any reveal that
                // follows work on the buttons of this build.
                bglist.Clear();
                menuItemlist.Clear();
                for ( int i = 0; i < list.Count; i++ )
                {
                    float x = stX + i * stY;

                    Dictionary<string, string> dic = list[i];

                    // idx is parsed to int only for the badge and amount checks; the listener
                    // keeps the original string.
                    int idx = UtilG.Int( dic["idx"] );

                    RgContainer menuItem =
                    RgCreator.CreateContainer( container, "menuItem", x, starY, 0, 0 );

                    RgSprite iconSprite = RgCreator.CreateSprite( menuItem,
                                                                      "internalNGUI/Atlas/Base/Base",
                                                                      dic["icon"], 0, -40, 2,
                                                                      UIWidget.Pivot.Bottom,
                                                                      0 );
                    // Ground menu badges: idx 3 shows the sum of tip counts 1, 2 and 3 from
                    // Dt.inst.dCub, and idx 4 shows tip count 9, both drawn with
                    // UtilUI.CornerInfo.
                    if ( idx == 3 && menuIndex == 0 )
                    {
                        int num = Dt.inst.dCub.GetTipNum( 1 ) + Dt.inst.dCub.GetTipNum( 2 ) +
                        Dt.inst.dCub.GetTipNum( 3 );
                        UtilUI.CornerInfo( menuItem, num, true, 1 );
                    }
                    if ( idx == 4 && menuIndex == 0 )
                    {
                        int num1 = Dt.inst.dCub.GetTipNum( 9 );
                        UtilUI.CornerInfo( menuItem, num1, true, 1 );
                    }
                    // Pool collect button: the label starts hidden and gets "+g" text only when g
                    // is above 0, for example "+120". Any older digit row is destroyed and a new
                    // one is placed at (-30, 0) on this button; when g is 0 or below, the empty
                    // string gives a row with no sprites.
                    if ( idx == 1 && menuIndex == 5 )
                    {
                        currentPoolLabel = RgCreator.CreateText( menuItem, "NGUI/Font/num", string.Empty,
                        x + 40, pY + 30, 3, 20, UIWidget.Pivot.Right, 0, 0xFAECBBFF );
                        currentPoolLabel.active = false;
                        currentPoolLabel.SetMaxWidth( 70 );
                        currentPoolLabel.SetMaxLines( 1 );
                        currentPoolLabel.Text = string.Empty;
                        currentPoolLabel.SetOutline( 0xFF, 1, 1 );
                        if ( Dt.inst.dCsb.g > 0 )
                        {
                            currentPoolLabel.Text = "+" + Dt.inst.dCsb.g;
                        }
                        if ( numContainer != null )
                        {
                            UtilG.Destory( numContainer );
                        }
                        string cgostr = string.Empty;
                        if ( Dt.inst.dCsb.g > 0 )
                        {
                            cgostr = Dt.inst.dCsb.g + "";
                        }
                        numContainer = GetNum( cgostr, menuItem, -30, 0, 4 );
                    }
                    else if ( idx == 1 && menuIndex == 8 )
                    {
                        // Mined collect button: mirrors the pool case with s and currentGemLabel,
                        // and also takes over numContainer.
                        currentGemLabel = RgCreator.CreateText( menuItem, "NGUI/Font/num", string.Empty,
                        x + 40, pY + 30, 3, 20, UIWidget.Pivot.Right, 0, 0xFAECBBFF );
                        currentGemLabel.active = false;
                        currentGemLabel.SetMaxWidth( 70 );
                        currentGemLabel.SetMaxLines( 1 );
                        currentGemLabel.Text = string.Empty;
                        currentGemLabel.SetOutline( 0xFF, 1, 1 );
                        if ( Dt.inst.dCsb.s > 0 )
                        {
                            currentGemLabel.Text = "+" + Dt.inst.dCsb.s;
                        }
                        string cgostr = string.Empty;
                        if ( Dt.inst.dCsb.s > 0 )
                        {
                            cgostr = Dt.inst.dCsb.s + "";
                        }
                        if ( numContainer != null )
                        {
                            UtilG.Destory( numContainer );
                        }
                        numContainer = GetNum( cgostr, menuItem, -30, 0, 4 );

                    }

                    // With _active false the buttons stay hidden until ItemMove switches them on.
                    menuItem.active = _active;
                    menuItemlist.Add( menuItem );



                    // The listener sits on the icon sprite, so taps register on the icon rather
                    // than on the whole item container.
                    UIEventListener lis = iconSprite.GetEventLis( true, true );

                    lis.parameter = dic["idx"];
                    lis.onClick += ClickItem;
                    lis.onPress += PressItem;
                }
            }


        }

        /// <summary>
        /// Replaces the menu container with a new one under mHomeMenu, anchored to the bottom,
        /// records menuIndex in Cf.HOMEMENU_TYPE, and fills the container from the list for
        /// menuIndex 0 to 10. Any other value, such as -1, leaves the new container empty.
        /// </summary>
        private void ReloadMenu( bool _active = false )
        {
            if ( menuListContainer != null )
            {
                menuListContainer = UtilG.Destory( menuListContainer );
            }

            menuListContainer = RgCreator.CreateContainer( mHomeMenu,
                                                              "menuListContainer" );
            menuListContainer.RegulateAdapter( UIWidget.Pivot.Bottom );
            // The menu number is stored cast to Cf.BuildEnum, and AddContent casts it back to int
            // as its starting menu, so the next Init shows this menu unless a guide step overrides
            // it.
            Cf.HOMEMENU_TYPE = ( Cf.BuildEnum )menuIndex;

            if ( menuIndex == 0 )
            {
                AddMenu( menuListContainer, groundList, _active );
            }
            else if ( menuIndex == 1 )
            {
                AddMenu( menuListContainer, hospitalList, _active );
            }
            else if ( menuIndex == 2 )
            {
                AddMenu( menuListContainer, deliveryList, _active );
            }
            else if ( menuIndex == 3 )
            {
                AddMenu( menuListContainer, summonList, _active );
            }
            else if ( menuIndex == 4 )
            {
                AddMenu( menuListContainer, shopList, _active );
            }
            else if ( menuIndex == 5 )
            {
                AddMenu( menuListContainer, poolList, _active );
            }
            else if ( menuIndex == 6 )
            {
                AddMenu( menuListContainer, synthesisList, _active );
            }
            else if ( menuIndex == 7 )
            {
                AddMenu( menuListContainer, pubList, _active );
            }
            else if ( menuIndex == 8 )
            {
                AddMenu( menuListContainer, gemList, _active );
            }
            else if ( menuIndex == 9 )
            {
                AddMenu( menuListContainer, yushentanList, _active );
            }
            else if ( menuIndex == 10 )
            {
                AddMenu( menuListContainer, shiliantaList, _active );
            }
        }

        /// <summary>
        /// Destroys the menu and sets menuIndex to -1. After that the timers stop redrawing digits,
        /// ReloadGoldLabel clears no label, and the next ChangeMenu to any menu from 0 to 10
        /// rebuilds because the index differs.
        /// </summary>
        public void RemoveMenuListContainer()
        {
            if ( menuListContainer != null )
            {
                menuListContainer = UtilG.Destory( menuListContainer );
            }
            menuIndex = -1;
        }

        /// <summary>
        /// Reveals menuItemlist one button at a time. Each call schedules, after moveLen, a
        /// callback that first schedules the next index and then activates this button with a
        /// rotation effect. With three buttons they appear at 0.1, 0.2 and 0.3 seconds, and
        /// isMoving is cleared at 0.3 when the call for index 3 finds the end. An empty list clears
        /// isMoving at once.
        /// </summary>
        void ItemMove( int index )
        {
            if ( index >= menuItemlist.Count )
            {
                isMoving = false;
                return;
            }
            RegisterDelay( () =>
            {
                // Checked again because AddMenu may have rebuilt menuItemlist with fewer buttons
                // while the delay was pending.
                if ( index >= menuItemlist.Count )
                {
                    isMoving = false;
                    return;
                }
                ItemMove( index + 1 );
                menuItemlist[index].active = true;
                UtilUI.ContRotXShowEffect( menuItemlist[index] );
            }, moveLen );



        }

        /// <summary>
        /// Switches to menu index with the staggered reveal. The first successful call always
        /// rebuilds; later calls return unchanged when index equals menuIndex or when a reveal is
        /// running. A negative index destroys the menu instead, and on the first call this leaves
        /// isInit true, so the next call still counts as the first.
        /// </summary>
        public void ChangeMenu( int index )
        {
            if ( isInit )
            {
                // LoadListData sets menuIndex to 0, so index is assigned right after it.
                LoadListData();

                menuIndex = index;

                if ( index < 0 )
                {
                    menuListContainer = UtilG.Destory( menuListContainer );
                    return;
                }

                ReloadMenu( false );
                isMoving = true;
                ItemMove( 0 );
                isInit = false;
            }
            else
            {
                // Because of these two checks, a request made during the 0.1-second reveal steps
                // is dropped, not queued.
                if ( menuIndex == index )
                    return;
                if ( isMoving )
                {
                    return;
                }

                LoadListData();

                menuIndex = index;

                if ( index < 0 )
                {
                    menuListContainer = UtilG.Destory( menuListContainer );

                    return;
                }

                ReloadMenu( false );
                isMoving = true;
                ItemMove( 0 );
            }
        }

        /// <summary>
        /// Destroys the menu but, unlike RemoveMenuListContainer, keeps menuIndex, so a later
        /// ChangeMenu with the same index returns early and builds nothing.
        /// </summary>
        public void RemoveMenuList()
        {
            if ( menuListContainer != null )
            {
                menuListContainer = UtilG.Destory( menuListContainer );
            }
        }

        /// <summary>
        /// Entry point. mRt is stored first because OnGuide and every button action depend on it;
        /// AddContent then builds the menu and starts the timers, and OnGuide runs last, once the
        /// menu exists.
        /// </summary>
        public void Init( UMain _uMain )
        {
            mRt = _uMain;
            AddContent();
            UtilG.Log( "mRt.uGuide===========" + mRt.uGuide );
            OnGuide();
        }

        /// <summary>
        /// Decides whether a tutorial step should start. When Cf.IS_GUIDE is set, it reads
        /// Dt.inst.dCub.taskguide and walks an else-if chain of steps. The first matching branch
        /// usually sets Cf.GUIDE_STEP and GUIDE_STEP_IDX and starts a compulsion guide, a shelter
        /// guide, UpdateGuide, or DelayGuideStep one second later. Most matching branches set
        /// isGuide to false. When it stays true and IsHaveGuide does not report Step_seven, a
        /// stored activity notice is shown instead.
        /// </summary>
        void OnGuide()
        {
            UtilG.LogWarning( "进入主场景了，新手引导执行了========UHomeMenu================》》》》》》》" );
            UtilG.Log( "Cf.IS_GUIDE==========OnGuide=====HomeMenu======" + Cf.IS_GUIDE );
            UtilG.Log( "Cf.GUIDE_STEP=========OnGuide=====HomeMenu=======" + Cf.GUIDE_STEP );
            UtilG.Log( "Cf.GUIDE_STEP_IDX=========OnGuide=====HomeMenu=======" +
            Cf.GUIDE_STEP_IDX );
            if ( mRt != null )
            {
                bool isGuide = true;


                if ( Cf.IS_GUIDE )
                {
                    // taskguide must hold at least two comma-separated values; "2,3" gives
                    // guideIdx 2 and guideStep 3, and fewer parts make the index access throw.
                    // Only the Step_eleven_one branch uses them, requiring guideIdx of at least 1
                    // and guideStep of at least 2.
                    string[] temparr = Dt.inst.dCub.taskguide.Split( ',' );
                    int guideIdx = UtilG.Int( temparr[0] );
                    int guideStep = UtilG.Int( temparr[1] );
                    //传送阵建造引导,加建筑强制引导
                    if ( Cf.IsHaveGuide( Cf.GuideStep.Step_one_one ) &&
                    Cf.GUIDE_STEP == Cf.GuideStep.Step_one_one )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_one_one==============================" +
                        Cf.GuideStep.Step_one_one );
                        // Step_one_one only acts at index 3; at any other index isGuide stays
                        // true, so the activity notice can still appear.
                        if ( Cf.GUIDE_STEP_IDX == 3 )
                        {
                            GuideManager.DoCompulsionGuide( this, UI.instance.uMain );
                            isGuide = false;
                        }
                    }
                    //召唤阵引导
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_one_two ) &&
                    Cf.GUIDE_STEP == Cf.GuideStep.Step_one_two )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_one_two==============================" +
                        Cf.GuideStep.Step_one_two );
                        // Step_one_two uses a shelter guide at index 1 and a compulsion guide at
                        // index 2; other indices leave isGuide true.
                        if ( Cf.GUIDE_STEP_IDX == 1 )
                        {
                            GuideManager.ShelterGuide();
                            isGuide = false;
                        }
                        else if ( Cf.GUIDE_STEP_IDX == 2 )
                        {
                            GuideManager.DoCompulsionGuide( this, UI.instance.uMain );
                            isGuide = false;
                        }
                    }
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_two ) &&
                    !Cf.IsHaveGuide( Cf.GuideStep.Step_one_two ) )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_two==============================" +
                        Cf.GuideStep.Step_two );

                        // Steps entered from here set GUIDE_STEP_IDX to 1, as do the branches
                        // below, except Step_eleven, which starts at 4, the index DelayGuideStep
                        // checks for it.
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_two;
                        Cf.GUIDE_STEP_IDX = 1;
                        UI.instance.uMain.UpdateGuide();
                        isGuide = false;
                    }
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_four_one ) &&
                    !Cf.IsHaveGuide( Cf.GuideStep.Step_two ) &&
                    Cf.GUIDE_STEP != Cf.GuideStep.Step_four_one )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_four_one==============================" +
                        Cf.GuideStep.Step_four_one );
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_four_one;
                        Cf.GUIDE_STEP_IDX = 1;
                        GuideManager.ShelterGuide();
                        isGuide = false;
                    }
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_three ) &&
                    !Cf.IsHaveGuide( Cf.GuideStep.Step_four_one ) &&
                    Cf.GUIDE_STEP == Cf.GuideStep.Step_three )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_three==============================" +
                        Cf.GuideStep.Step_three );

                        // Step_three sets isGuide to false even when the index is not 1 and no
                        // guide starts, which also suppresses the activity notice.
                        if ( Cf.GUIDE_STEP_IDX == 1 )
                        {
                            GuideManager.ShelterGuide();
                        }
                        isGuide = false;
                    }
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_four ) &&
                    Cf.GUIDE_STEP != Cf.GuideStep.Step_four &&
                    !Cf.IsHaveGuide( Cf.GuideStep.Step_three ) )
                    {

                        UtilG.Log( "Cf.GuideStep.Step_four==============================" +
                        Cf.GuideStep.Step_four );
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_four;
                        Cf.GUIDE_STEP_IDX = 1;
                        //出现五行相克界面
                        UWinTool.ShowElementRestraint( () =>
                        {
                            UI.instance.uMain.UpdateGuide();
                        } );
                        isGuide = false;
                    }
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_six_one ) &&
                    !Cf.IsHaveGuide( Cf.GuideStep.Step_five_one ) &&
                    Cf.GUIDE_STEP != Cf.GuideStep.Step_six_one )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_six_one==============================" +
                        Cf.GuideStep.Step_six_one );
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_six_one;
                        Cf.GUIDE_STEP_IDX = 1;
                        GuideManager.DoCompulsionGuide( this, UI.instance.uMain );
                        isGuide = false;
                    }
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_five ) &&
                    !Cf.IsHaveGuide( Cf.GuideStep.Step_six_one ) &&
                    Cf.GUIDE_STEP != Cf.GuideStep.Step_five )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_five==============================" +
                        Cf.GuideStep.Step_five );
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_five;
                        Cf.GUIDE_STEP_IDX = 1;
                        GuideManager.DoCompulsionGuide( this, UI.instance.uMain );
                        isGuide = false;
                    }
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_nine ) &&
                    !Cf.IsHaveGuide( Cf.GuideStep.Step_five ) &&
                    Cf.GUIDE_STEP != Cf.GuideStep.Step_nine )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_nine==============================" +
                        Cf.GuideStep.Step_nine );
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_nine;
                        Cf.GUIDE_STEP_IDX = 1;
                        GuideManager.DoCompulsionGuide( this, UI.instance.uMain );
                        isGuide = false;
                    }
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_six ) &&
                    !Cf.IsHaveGuide( Cf.GuideStep.Step_nine ) &&
                    Cf.GUIDE_STEP != Cf.GuideStep.Step_six )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_six==============================" +
                        Cf.GuideStep.Step_six );
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_six;
                        Cf.GUIDE_STEP_IDX = 1;
                        GuideManager.ShelterGuide();
                        // DelayGuideStep runs one second later and, for Step_six at index 1, calls
                        // ClickGuideHouse on the Strength building.
                        this.RegisterDelay( DelayGuideStep, 1 );
                        isGuide = false;
                    }
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_eleven ) &&
                    !Cf.IsHaveGuide( Cf.GuideStep.Step_six ) &&
                    Cf.GUIDE_STEP != Cf.GuideStep.Step_eleven )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_eleven==============================" +
                        Cf.GuideStep.Step_eleven );
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_eleven;
                        Cf.GUIDE_STEP_IDX = 4;
                        GuideManager.ShelterGuide();
                        isGuide = false;
                    }
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_seven ) &&
                    !Cf.IsHaveGuide( Cf.GuideStep.Step_eleven ) &&
                    Cf.GUIDE_STEP != Cf.GuideStep.Step_seven )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_seven==============================" +
                        Cf.GuideStep.Step_seven );
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_seven;
                        Cf.GUIDE_STEP_IDX = 1;

                        UI.instance.uMain.UpdateGuide();
                        isGuide = false;
                    }
                    else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_eleven_one ) && guideIdx >= 1 &&
                    guideStep >= 2 )
                    {
                        UtilG.Log( "Cf.GuideStep.Step_eleven_one==============================" +
                        Cf.GuideStep.Step_eleven_one );
                        Cf.GUIDE_STEP = Cf.GuideStep.Step_eleven_one;
                        Cf.GUIDE_STEP_IDX = 1;
                        GuideManager.DoCompulsionGuide( this, UI.instance.uMain );
                        isGuide = false;
                    }
                    else
                    {
                        // Only one of these three checks can match, since each compares
                        // Cf.GUIDE_STEP with a different step, but the unlock chain after them is
                        // evaluated either way and picks at most one more step.
                        if ( Cf.IsHaveGuide( Cf.GuideStep.Step_sixteen ) &&
                        Cf.GUIDE_STEP == Cf.GuideStep.Step_sixteen )
                        {
                            UtilG.Log( "Cf.GuideStep.Step_sixteen==============================" +
                            Cf.GuideStep.Step_sixteen );
                            mRt.UpdateUBg();
                            mRt.UpdateWinPet();
                            mRt.RemoveInitial();
                            isGuide = false;
                        }

                        if ( Cf.IsHaveGuide( Cf.GuideStep.Step_eight ) &&
                        Cf.GUIDE_STEP == Cf.GuideStep.Step_eight )
                        {
                            UtilG.Log( "Cf.GuideStep.Step_eight==============================" +
                            Cf.GuideStep.Step_eight );
                            mRt.UpdateWinStrength();
                            Sound.instance.Play( "internalSound/Effect/main_building_open_julingshi" );
                            mRt.RemoveInitial();
                            isGuide = false;
                        }

                        if ( Cf.IsHaveGuide( Cf.GuideStep.Step_eight_two ) &&
                        Cf.GUIDE_STEP == Cf.GuideStep.Step_eight_two )
                        {
                            mRt.UpdateUBg();
                            mRt.UpdateWinPet();
                            mRt.RemoveInitial();
                            isGuide = false;
                        }
                        //后续功能引导开启：七星灯
                        //选择的是长老只展示下一步：巫女祝福   长老、巫女、仓库
                        if ( !Cf.IsHaveGuide( Cf.GuideStep.Step_eighty ) &&
                        Cf.IsHaveGuide( Cf.GuideStep.Step_seventeen ) &&
                        Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv( 2 ) &&
                        Cf.GUIDE_STEP != Cf.GuideStep.Step_seventeen )
                        {
                            UtilG.Log( "Cf.GuideStep.Step_seventeen==============================" +
                            Cf.GuideStep.Step_seventeen );

                            // Each unlock branch requires the player level Dt.inst.dCub.l to reach
                            // RDBuild.GetFunctionUnlockLv for its function number, here 2. Every
                            // branch in this chain hands the building click to DelayGuideStep one
                            // second later; only the first three also start a shelter guide.
                            Cf.GUIDE_STEP = Cf.GuideStep.Step_seventeen;
                            Cf.GUIDE_STEP_IDX = 1;

                            GuideManager.ShelterGuide();
                            this.RegisterDelay( DelayGuideStep, 1 );
                            isGuide = false;
                        }

                        //后续功能引导开启：法术店
                        else if ( !Cf.IsHaveGuide( Cf.GuideStep.Step_eighty_one ) &&
                        Cf.IsHaveGuide( Cf.GuideStep.Step_eighteen ) &&
                        Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv( 6 ) )
                        {
                            UtilG.Log( "Cf.GuideStep.Step_eighteen==============================" +
                            Cf.GuideStep.Step_eighteen );
                            Cf.GUIDE_STEP = Cf.GuideStep.Step_eighteen;
                            Cf.GUIDE_STEP_IDX = 1;

                            GuideManager.ShelterGuide();
                            this.RegisterDelay( DelayGuideStep, 1 );
                            isGuide = false;
                        }
                        //后续功能引导开启：酒馆
                        else if ( !Cf.IsHaveGuide( Cf.GuideStep.Step_eighty_two ) &&
                        Cf.IsHaveGuide( Cf.GuideStep.Step_twenty ) &&
                        Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv( 7 ) )
                        {
                            UtilG.Log( "Cf.GuideStep.Step_twenty==============================" +
                            Cf.GuideStep.Step_twenty );
                            Cf.GUIDE_STEP = Cf.GuideStep.Step_twenty;
                            Cf.GUIDE_STEP_IDX = 1;

                            GuideManager.ShelterGuide();
                            this.RegisterDelay( DelayGuideStep, 1 );
                            isGuide = false;
                        }
                        //后续功能引导开启：魂火炼成
                        else if ( !Cf.IsHaveGuide( Cf.GuideStep.Step_eighty_four ) &&
                        Cf.IsHaveGuide( Cf.GuideStep.Step_seventeen_one ) &&
                        Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv( 8 ) )
                        {
                            UtilG.Log( "Cf.GuideStep.Step_seventeen_one==============================" +
                            Cf.GuideStep.Step_seventeen_one );
                            Cf.GUIDE_STEP = Cf.GuideStep.Step_seventeen_one;
                            Cf.GUIDE_STEP_IDX = 1;

                            this.RegisterDelay( DelayGuideStep, 1 );
                            isGuide = false;
                        }
                        else if ( !Cf.IsHaveGuide( Cf.GuideStep.Step_eighty_four ) &&
                        Cf.IsHaveGuide( Cf.GuideStep.Step_seventeen_two ) &&
                        Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv( 8 ) )
                        {
                            UtilG.Log( "Cf.GuideStep.Step_seventeen_two==============================" +
                            Cf.GuideStep.Step_seventeen_two );
                            // At index 2 the step resumes with the compulsion guide and GUIDE_STEP
                            // is left unchanged; otherwise it restarts at index 1 through
                            // DelayGuideStep.
                            if ( Cf.GUIDE_STEP_IDX == 2 )
                            {
                                GuideManager.DoCompulsionGuide( this, UI.instance.uMain );
                            }
                            else
                            {
                                Cf.GUIDE_STEP = Cf.GuideStep.Step_seventeen_two;
                                Cf.GUIDE_STEP_IDX = 1;

                                this.RegisterDelay( DelayGuideStep, 1 );
                            }
                            isGuide = false;
                        }
                        //后续功能引导开启：试炼塔
                        else if ( !Cf.IsHaveGuide( Cf.GuideStep.Step_eighty_five ) &&
                        Cf.IsHaveGuide( Cf.GuideStep.Step_seventeen_three ) &&
                        Dt.inst.dCub.l >= RDBuild.GetFunctionUnlockLv( 9 ) )
                        {
                            UtilG.Log( "Cf.GuideStep.Step_seventeen_three==============================" +
                            Cf.GuideStep.Step_seventeen_three );
                            Cf.GUIDE_STEP = Cf.GuideStep.Step_seventeen_three;
                            Cf.GUIDE_STEP_IDX = 1;

                            this.RegisterDelay( DelayGuideStep, 1 );
                            isGuide = false;
                        }
                    }
                }

                // The notice is only offered when no guide branch cleared isGuide, and it opens
                // only if the ActivityNotice string in PlayerPrefs is non-empty.
                if ( isGuide )
                {
                    if ( !Cf.IsHaveGuide( Cf.GuideStep.Step_seven ) )
                    {
                        //尝试弹出活动公告
                        string activityStr = PlayerPrefs.GetString( "ActivityNotice" );
                        if ( !string.IsNullOrEmpty( activityStr ) )
                        {
                            mRt.UpdateWinActivityNotice();
                        }
                    }
                }

                UtilG.Log( "Dt.inst.dCub.idfa==================" + Dt.inst.dCub.idfa );
            }
        }

        /// <summary>
        /// Runs one second after OnGuide registers it. It calls EHomeScene.instance.ClickGuideHouse
        /// on the building for the current step, but only at the expected GUIDE_STEP_IDX: 4 for
        /// Step_eleven, 2 for Step_eight, and 1 for the others. There are two separate chains. The
        /// first covers Step_four_one, Step_three, Step_six and Step_eleven; the second starts with
        /// Step_eight and covers the unlock steps. At most one building from each chain is clicked.
        /// </summary>
        void DelayGuideStep()
        {
            //传送引导出现传送阵
            if ( Cf.IsHaveGuide( Cf.GuideStep.Step_four_one ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one )
            {
                if ( Cf.GUIDE_STEP_IDX == 1 )
                {
                    EHomeScene.instance.ClickGuideHouse( Cf.BuildEnum.Transport, true );
                }
            }
            //召唤阵开启引导
            else if ( Cf.GUIDE_STEP == Cf.GuideStep.Step_three )
            {
                // Unlike its neighbours, this branch checks only Cf.GUIDE_STEP and does not call
                // IsHaveGuide.
                if ( Cf.GUIDE_STEP_IDX == 1 )
                {
                    EHomeScene.instance.ClickGuideHouse( Cf.BuildEnum.Summon );
                }
            }
            //调息阁开启引导
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_six ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_six )
            {
                if ( Cf.GUIDE_STEP_IDX == 1 )
                {
                    // Step_six and Step_eleven both target the Strength building, at indices 1 and
                    // 4.
                    EHomeScene.instance.ClickGuideHouse( Cf.BuildEnum.Strength, true );
                }
            }
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_eleven ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven )
            {
                if ( Cf.GUIDE_STEP_IDX == 4 )
                {
                    EHomeScene.instance.ClickGuideHouse( Cf.BuildEnum.Strength, true );
                }
            }


            if ( Cf.IsHaveGuide( Cf.GuideStep.Step_eight ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_eight )
            {
                if ( Cf.GUIDE_STEP_IDX == 2 )
                {
                    EHomeScene.instance.ClickGuideHouse( Cf.BuildEnum.Strength, true );
                }
            }

            //后续功能引导开启：七星灯
            //选择的是长老只展示下一步：巫女祝福   长老、巫女、仓库
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_seventeen ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen )
            {
                if ( Cf.GUIDE_STEP_IDX == 1 )
                {
                    // From here on, every unlock step passes true as the third argument of
                    // ClickGuideHouse; Step_seventeen targets JingJiChang.
                    EHomeScene.instance.ClickGuideHouse( Cf.BuildEnum.JingJiChang, true, true );
                }
            }
            //后续功能引导开启：法术店
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_eighteen ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_eighteen )
            {
                if ( Cf.GUIDE_STEP_IDX == 1 )
                {
                    EHomeScene.instance.ClickGuideHouse( Cf.BuildEnum.MagicShop, true, true );
                }
            }
            //后续功能引导开启：酒馆
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_twenty ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_twenty )
            {
                if ( Cf.GUIDE_STEP_IDX == 1 )
                {
                    EHomeScene.instance.ClickGuideHouse( Cf.BuildEnum.Pubs, true, true );
                }
            }

            //后续功能引导开启：魂火炼成
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_seventeen_one ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_one )
            {
                if ( Cf.GUIDE_STEP_IDX == 1 )
                {
                    // Step_seventeen_one and Step_seventeen_two both target YuShenTan.
                    EHomeScene.instance.ClickGuideHouse( Cf.BuildEnum.YuShenTan, true, true );
                }
            }
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_seventeen_two ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_two )
            {
                if ( Cf.GUIDE_STEP_IDX == 1 )
                {
                    EHomeScene.instance.ClickGuideHouse( Cf.BuildEnum.YuShenTan, true, true );
                }
            }
            //后续功能引导开启：试炼塔
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_seventeen_three ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_three )
            {
                if ( Cf.GUIDE_STEP_IDX == 1 )
                {
                    EHomeScene.instance.ClickGuideHouse( Cf.BuildEnum.ShiLianTa, true, true );
                }
            }
        }

        /// <summary>
        /// Builds the view. It creates mHomeMenu, starts the timers through LoadData, loads the
        /// lists, and takes the starting menu from Cf.HOMEMENU_TYPE, overridden for some guide
        /// steps: Step_one_one, Step_one_two and Step_three use 3, Step_four_one uses 2,
        /// Step_five_one uses 0, and Step_eleven and Step_six use 6. ReloadMenu(true) builds that
        /// menu visible, and ChangeMenu, on its first call, then rebuilds it hidden and reveals it
        /// with ItemMove.
        /// </summary>
        void AddContent()
        {
            mHomeMenu = RgCreator.CreateContainer( this, "mHomeMenu" );
            mHomeMenu.RegulateAdapter( UIWidget.Pivot.Center );

            LoadData();



            // LoadListData resets menuIndex, so the starting menu is read after it.
            LoadListData();

            menuIndex = ( int )Cf.HOMEMENU_TYPE;
            if ( Cf.IsHaveGuide( Cf.GuideStep.Step_one_one ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_one_one )
            {
                menuIndex = 3;
            }
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_one_two ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_one_two )
            {
                menuIndex = 3;
            }
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_four_one ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one )
            {
                menuIndex = 2;
            }
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_three ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_three )
            {
                menuIndex = 3;
            }
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_five_one ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_five_one )
            {
                menuIndex = 0;
            }
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_eleven ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven )
            {
                menuIndex = 6;
            }
            else if ( Cf.IsHaveGuide( Cf.GuideStep.Step_six ) &&
            Cf.GUIDE_STEP == Cf.GuideStep.Step_six )
            {
                menuIndex = 6;
            }
            ReloadMenu( true );
            // Because isInit is still true, this call rebuilds even though the index equals
            // menuIndex.
            ChangeMenu( menuIndex );
        }
    }
}

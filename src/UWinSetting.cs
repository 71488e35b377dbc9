/*
 * Builds and runs a settings window with three tabs (account, options, help) and a head-picker
 * page that is reached from the account tab. Init builds the fixed frame once through AddStatic.
 * Each page is then rebuilt from scratch into the shared mReplace container, and most pages also
 * into a scrolling mMask, which the page builders destroy before rebuilding. OpenAccountPart
 * switches between pages: it ignores a request for the page already shown, records the new page in
 * mAccPart and moves the tab highlight. Player choices go to the server through
 * RgNetwork.SendHttp, option switches persist in PlayerPrefs, and closing plays an effect before
 * the host UMain removes the window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace mivitia.VeldeTor{
    /// <summary>
    /// Init must run before any page method, because every page hangs off mAccount and every
    /// network call goes through mRt.
    /// </summary>
    public class UWinSetting : UWin {

        /// <summary>
        /// Atlas paths for panel graphics and for pre-rendered text images; every sprite in the
        /// window comes from one of these two.
        /// </summary>
        private const string kAtlasBase = "internalNGUI/Atlas/Base/Base";
        private const string kAtlasText = "internalNGUI/Atlas/Text/Text";

        /// <summary>
        /// Host that receives the HTTP requests sent from this window and that removes the window
        /// when it closes.
        /// </summary>
        public UMain mRt;
        /// <summary>
        /// Kind id of the head the player last tapped in the head picker; -1 means none, and
        /// ReplaceClick sends nothing while it is -1.
        /// </summary>
        private int mSelectKindID = -1;

        // 画布
        public RgContainer mAccount;
        /// <summary>
        /// Used as a set of kind ids already placed in mHeadList, so that a head is listed once;
        /// key and value are the same id.
        /// </summary>
        private Dictionary<int, int> mHeadDic = new Dictionary<int, int>();
        /// <summary>
        /// Heads shown by ReplaceHead, kept in the order of the unit data.
        /// </summary>
        private List<RDUnit> mHeadList = new List<RDUnit>();
        /// <summary>
        /// Clipping area of the current page. In HelpWin it is parented to mAccount rather than to
        /// mReplace, so the page builders destroy it separately.
        /// </summary>
        private RgContainer mMask;
        /// <summary>
        /// Highlight over the selected tab; OpenAccountPart derives its x from AccountPart.
        /// </summary>
        private RgSprite mLightSprite;
        /// <summary>
        /// Container holding the current page; each page builder destroys the previous one before
        /// creating a new one.
        /// </summary>
        private RgContainer mReplace;
        /// <summary>
        /// Ring over the chosen head; only one exists at a time.
        /// </summary>
        private RgSprite mHeadLight;
        /// <summary>
        /// Pressed-state overlay, shown while a bottom button is held down.
        /// </summary>
        private RgSprite mBtnPress;
        /// <summary>
        /// Root of the rename dialog; it is destroyed when the dialog closes.
        /// </summary>
        private RgContainer mReNameCont;
        private RgInput mNameInput;
        // 开关记录缓存
        private Dictionary<string, RgSprite> mSwitchDic = new Dictionary<string, RgSprite>();
        /// <summary>
        /// Page ids. Values 1 to 3 follow the tab order from left to right and feed the highlight
        /// position. ReplaceHead (4) has no tab.
        /// </summary>
        public enum AccountPart{
            UserAccount = 1,
            OptionWin,
            HelpWin,
            ReplaceHead
        };
        /// <summary>
        /// Starts at UserAccount because AddStatic builds that page directly; OpenAccountPart would
        /// otherwise ignore the first request for it.
        /// </summary>
        private AccountPart mAccPart = AccountPart.UserAccount;
        /// <summary>
        /// Starts help data loading before any page can need it, stores the host, builds the frame
        /// and the first page, and then applies the opening effect to mAccount if it was created.
        /// </summary>
        public override void Init(UMain _uMain)
        {
            RDHelp.InitAll();
            mRt = _uMain;
            AddStatic();

            // 记录设置画布优先级
            if( mAccount != null && mAccount.tf != null )
            {
                UtilUI.SetWinNewEffect2( mAccount, null );
            }
        }

        /// <summary>
        /// Builds the parts that last for the window's whole life: the frame, tab labels and hit
        /// areas, the close button, the de-duplicated head list, the tab highlight and the account
        /// page.
        /// </summary>
        private void AddStatic(){
            // mAccount gets its own panel, one depth above the window's panel, so the frame draws
            // over what the window itself holds.
            SetPanel( false ).depth = 2;
            mAccount = RgCreator.CreateContainer(this,"mAccount",0,0);
            mAccount.SetPanel( false ).depth = 3;
            UtilUI.CreateCoverLayer( this, 0x7f );

            // 背景
            RgSprite back = RgCreator.CreateSprite(mAccount,kAtlasBase,"panel_bg_7",0,-6,0);
            back.SetStyle( UIBasicSprite.Type.Sliced );
            back.SetWH( 458,626 );
            // panel_box_2
            RgSprite panel_box_2 = RgCreator.CreateSprite(mAccount,kAtlasBase,"panel_box_2",0,-60,1);
            panel_box_2.SetStyle( UIBasicSprite.Type.Sliced );
            panel_box_2.SetWH( 430,460 );
            // 关闭按钮
            RgSprite btnClose = RgCreator.CreateSprite(mAccount,kAtlasBase,"close_btn",174,287,1);
            // 游戏设置
            RgCreator.CreateSprite(mAccount,kAtlasBase,"panel_name_bg",0,291,0);
            RgCreator.CreateSprite(mAccount,kAtlasText,"youxishezhi",0,293,1);

            // 账号
            RgCreator.CreateSprite(mAccount,kAtlasText,"zhanghao",-134,221,5);
            // 选项
            RgCreator.CreateSprite(mAccount,kAtlasText,"xuanxiang",0,221,5);
            // 帮助
            RgCreator.CreateSprite(mAccount,kAtlasText,"bangzhu",134,221,5);

            RgSprite panel01 = RgCreator.CreateSprite(mAccount,kAtlasBase,"panel_bg_6",0,205,3);
            panel01.SetStyle( UIBasicSprite.Type.Sliced );
            panel01.SetWH( 481,30 );
            RgCreator.CreateSprite(mAccount,kAtlasBase,"panel_titlebtn_bg",-134,223,3);
            RgCreator.CreateSprite(mAccount,kAtlasBase,"panel_titlebtn_bg",0,223,3);
            RgCreator.CreateSprite(mAccount,kAtlasBase,"panel_titlebtn_bg",134,223,3);
            // Hit areas for the three tabs, placed at the same x as the tab labels (-134, 0, 134).
            // Their listeners are attached only after the account page is built.
            RgSprite userAccount = RgCreator.CreateSprite(mAccount,kAtlasBase,"bg_10",-134,221,4);
            RgSprite optionWin = RgCreator.CreateSprite(mAccount,kAtlasBase,"bg_10",0,221,4);
            RgSprite helpWin = RgCreator.CreateSprite(mAccount,kAtlasBase,"bg_10",134,221,4);

            // 头像
            List<RDUnit> tDatas = Dt.inst.dPetTest.unitList;
            // Keeps one entry per kind id and one per wake pair. Example: unit A (id 10, wakes
            // into 11) comes before unit B (id 11, wakes from 10). A is added because 11 is not
            // yet listed. B is then skipped because its source 10 is listed. If the order is
            // reversed, B is kept and A is dropped.
            for (int i = 0; i < tDatas.Count; i++) {
                if( mHeadDic.ContainsKey( tDatas[i].kindId ) ){
                    continue;
                }
                // A unit that wakes from another unit is skipped if its source is already listed.
                if( tDatas[i].wakeFromData != null )
                {
                    if( mHeadDic.ContainsKey( tDatas[i].wakeFromData.kindId ) )
                    {
                        continue;
                    }
                    else
                    {
                        mHeadDic.Add(tDatas[i].kindId, tDatas[i].kindId );
                        mHeadList.Add( tDatas[i] );
                    }
                }
                else if( tDatas[i].wakeResultData != null )
                {
                    // A unit that wakes into another unit is skipped if its result is already
                    // listed; so only the first of such a pair, in list order, survives.
                    if( mHeadDic.ContainsKey( tDatas[i].wakeResultData.kindId ) )
                    {
                        continue;
                    }
                    else
                    {
                        mHeadDic.Add(tDatas[i].kindId, tDatas[i].kindId );
                        mHeadList.Add( tDatas[i] );
                    }
                }
                else
                {
                    mHeadDic.Add( tDatas[i].kindId, tDatas[i].kindId );
                    mHeadList.Add( tDatas[i] );
                }
            }
            // 标签选中
            if( mLightSprite == null )
            {
                // Created at x -134, over the account tab, since the account page is shown first.
                mLightSprite = RgCreator.CreateSprite( mAccount, kAtlasBase, "bg_13", -134, 221, 4 );
            }

            // Called directly rather than through OpenAccountPart, which would return early
            // because mAccPart already equals UserAccount.
            UserAccount();

            // Each tab listener carries its AccountPart as parameter, and ClickTag reads it back.
            UIEventListener uiUserAccount = userAccount.GetEventLis(false,true);
            uiUserAccount.parameter = AccountPart.UserAccount;
            uiUserAccount.onClick += ClickTag;
            UIEventListener uiOption = optionWin.GetEventLis(false,true);
            uiOption.parameter = AccountPart.OptionWin;
            uiOption.onClick += ClickTag;
            UIEventListener uiHelp = helpWin.GetEventLis(false,true);
            uiHelp.parameter = AccountPart.HelpWin;
            uiHelp.onClick += ClickTag;
            UIEventListener uiClose = btnClose.GetEventLis(true,true);
            uiClose.onClick += CloseWin;
        }
        /// <summary>
        /// 更换头像
        /// </summary>
        private void ReplaceHead(){
            // Rebuild order: the old page goes first, then the old mask. After that come the new
            // container, mask, replace button and head grid.
            mReplace = UtilG.Destory(mReplace);
            mReplace = RgCreator.CreateContainer(mAccount,"mReplace",0,-5);
            // 头像遮罩
            mMask = UtilG.Destory( mMask );
            mMask = UtilUI.CreateMask( mReplace, new Vector3( 0, -20, 0 ), new Vector4( 0, 0, 420, 330 ), 4 );

            // 公用按钮容器
            RgContainer replaceCont = RgCreator.CreateContainer( mReplace, "tReplaceCont", 0, -240 );
            // 接受按钮
            RgSprite replaceBtn = RgCreator.CreateSprite(replaceCont, kAtlasBase, "bg_3", 0, 0, 1);
            // 按钮文字
            RgCreator.CreateSprite(replaceCont, kAtlasText, "tihuan", 0, 0, 3);

            // The container is passed as parameter so that BtnPress knows where to draw the
            // pressed overlay.
            UIEventListener uireplaceBtn = replaceBtn.GetEventLis(false, true);
            uireplaceBtn.parameter = replaceCont;
            uireplaceBtn.onPress += BtnPress;
            uireplaceBtn.onClick += ReplaceClick;

            // Lays out four heads per row. There are Count/4 + 1 rows; the extra row is skipped
            // when Count is a multiple of 4, and the last row stops at Count % 4 heads. Example:
            // 10 heads give rows of 4, 4 and 2. With 8 heads the loop breaks at i == 2, leaving
            // two rows.
            int tIndex = 0;
            for (int i = 0; i < mHeadList.Count/4 + 1; i++) {
                if( mHeadList.Count % 4 == 0 && i == mHeadList.Count/4 )
                    break;
                for (int j = 0; j < 4; j++) {
                    if( i == mHeadList.Count/4 && j == mHeadList.Count % 4 )
                        break;
                    // Cells are 94 px apart: x is -140, -46, 48 or 142, and y falls from 107 by 94
                    // per row.
                    RgContainer tHead = RgCreator.CreateContainer( mMask, "mHead", -140 + j * 94, 107 - i * 94 );

                    // tIndex walks mHeadList in order, so heads fill each row from left to right.
                    this.AddHeadIcon(mHeadList[tIndex], tHead );
                    tIndex++;
                }
            }
        }
        // 加头像
        private void AddHeadIcon(RDUnit _unit, RgContainer _parent)
        {
            // The click callback captures this unit and its cell, so SelectHead gets both without
            // a lookup.
            UtilIcon.GetUserIconImage( _unit, _parent, 0, 0, 1, 1, 3, delegate() {
                this.SelectHead(_unit, _parent);
            });
        }
        private void SelectHead(RDUnit _unit, RgContainer _headCont)
        {
            // Removes the previous ring before drawing the new one over the tapped cell, then
            // stores the kind id for ReplaceClick.
            mHeadLight = UtilG.Destory(mHeadLight);
            mHeadLight = RgCreator.CreateSprite( _headCont, kAtlasBase, "effect_3", 0, 0, 5 );
            mSelectKindID = _unit.kindId;
        }
        /// <summary>
        /// 更换按钮点击
        /// </summary>
        /// <param name="_obj">Object.</param>
        private void ReplaceClick(GameObject _obj){
            // Choosing the head already in use (Dt.inst.dCub.img) only shows text 2,501. Otherwise
            // a chosen id is sent as request h3, and with nothing chosen (-1) nothing happens.
            UtilG.Log("SelectID=" + mSelectKindID );
            // 选中的是当前头像则弹出提示
            if( mSelectKindID == Dt.inst.dCub.img )
            {
                UtilUI.CreateInfo(mAccount, Lang.inst().Get(2, 501), 0, 0, null);
            }
            else if( mSelectKindID != -1 )
            {
                RgNetwork.SendHttp(mRt, "action", "&key=h3&a=" + mSelectKindID, 0);
            }
        }
        /// <summary>
        /// 选项窗口
        /// </summary>
        private void OptionWin()
        {
            // Builds the options page: a mask, a divider, one row per switch whose state is
            // restored from PlayerPrefs, and a close button.
            mReplace = UtilG.Destory(mReplace);
            mReplace = RgCreator.CreateContainer(mAccount,"mReplace",0,-5);

            // 遮罩容器(方便滑动)
            mMask = UtilG.Destory( mMask );
            mMask = UtilUI.CreateMask( mReplace, new Vector3( 0, 0, 0 ), new Vector4( 0, 0, 420, 250 ), 4 );

            RgSprite panel = RgCreator.CreateSprite(mReplace, kAtlasBase, "panel_bar_2", 0, -200, 4);
            panel.SetStyle(UIBasicSprite.Type.Sliced);
            // A 3 × 424 sliced bar rotated by 90 degrees becomes a horizontal divider 424 px wide.
            panel.SetWH(3, 424);
            panel.tf.localEulerAngles = new Vector3(0, 0, 90);

            // 生成选项框
            mSwitchDic.Clear();
            // The loop exits at i == 2, so rows are built for i = 0 and 1 only, at y 95 and 20 (95
            // - i*75).
            for (int i = 0; i < 3; i++) {
                if(i == 2)
                    break;
                // 每次的实例
                RgContainer itemCont = RgCreator.CreateContainer( mMask, "mItem", 0 , 0);

                // 前后底部
                RgSprite boxL = RgCreator.CreateSprite(itemCont, kAtlasBase, "panel_box_3", -80, 95 - (i*75), 1);
                boxL.SetStyle( UIBasicSprite.Type.Sliced );
                boxL.SetWH( 250, 48 );
                RgSprite boxS = RgCreator.CreateSprite(itemCont, kAtlasBase, "panel_box_3", 128, 95 - (i*75), 1);
                boxS.SetStyle( UIBasicSprite.Type.Sliced );
                boxS.SetWH( 146, 48 );
                // 按钮底
                RgSprite btn = RgCreator.CreateSprite(itemCont, kAtlasBase, "bg_76", 165, 95 - (i*75),3);
                // 选项的文本内容
                string tText = string.Empty;
                switch (i) {
                case 0:
                    tText = Lang.inst().Get(2,502);
                    break;
                case 1:
                    tText = Lang.inst().Get(2,503);
                    break;
                case 2:
                    tText = Lang.inst().Get(2,504);
                    break;
                default:
                    break;
                }
                RgCreator.CreateText(itemCont, tText, -184, 95 - (i*75), 2, 25, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                // 添加开关图案
                RgCreator.CreateSprite(itemCont, kAtlasBase, "panel_on", 93, 95 - (i*75), 2);
                RgCreator.CreateSprite(itemCont, kAtlasBase, "panel_off", 167, 95 - (i*75), 2);
                // 开关分割线
                RgCreator.CreateSprite(itemCont, kAtlasBase, "panel_bar_2", 129, 95 - (i*75), 2);

                // The row key is the English name from ChangeEnglish. It serves as the PlayerPrefs
                // key, the mSwitchDic key and the click parameter. Add throws on a repeated key,
                // so the Clear above matters whenever the page is rebuilt.
                string tName = ChangeEnglish( tText );
                // 存储位置
                mSwitchDic.Add( tName, btn );
                // 检测历史操作
                if( PlayerPrefs.HasKey( tName ) )
                {
                    // Knob x 92 means on and 165 means off. SwitchOption and InitializationClick
                    // use the same two values.
                    if( PlayerPrefs.GetInt( tName ) == 1 )
                    {
                        mSwitchDic[tName].X = 92;
                    }
                    else if( PlayerPrefs.GetInt( tText ) == 0)
                    {
                        mSwitchDic[tName].X = 165;
                    }
                }
                else
                {
                    // On first run a missing key is stored as 1, so every switch starts on.
                    PlayerPrefs.SetInt( tName, 1 );
                    mSwitchDic[tName].X = 92;
                }

                // The wider right-hand box, not the knob, takes the click and passes the row key.
                UIEventListener uibtn = boxS.GetEventLis(false, true);
                uibtn.parameter = tName;
                uibtn.onClick += SwitchOption;
            }

            // 公用按钮容器
            RgContainer optionCont = RgCreator.CreateContainer( mReplace, "tReplaceCont", 0, -240 );
            // 关闭按钮的底
            RgSprite replaceBtn = RgCreator.CreateSprite(optionCont, kAtlasBase, "bg_3", 0, 0, 1);
            RgSprite replaceTex = RgCreator.CreateSprite(optionCont, kAtlasText, "guanbi", 0, 0, 3);
            // The bottom button on this page closes the whole window.
            UIEventListener uireplaceBtn = replaceBtn.GetEventLis(false, true);
            uireplaceBtn.parameter = optionCont;
            uireplaceBtn.onPress += BtnPress;
            uireplaceBtn.onClick += CloseWin;
        }
        /// <summary>
        /// 开关点击
        /// </summary>
        /// <param name="_obj">Object.</param>
        private void SwitchOption(GameObject _obj){
            // The parameter is the English row key set in OptionWin.
            string parameter = (string)RgView.GetListener(_obj).parameter;
            // Flips the stored value between 0 and 1, moves the knob to match and applies the new
            // state through ChangeFunction.
            if( PlayerPrefs.GetInt( parameter ) == 0)
            {
                mSwitchDic[parameter].X = 92;
                PlayerPrefs.SetInt( parameter, 1 );
                ChangeFunction( parameter, true );
            }
            else if(PlayerPrefs.GetInt( parameter ) == 1)
            {
                mSwitchDic[parameter].X = 165;
                PlayerPrefs.SetInt( parameter, 0 );
                ChangeFunction( parameter, false );
            }
            else{
                // A stored value other than 0 or 1 leaves the switch unchanged and is only logged.
                UtilG.Log( "不存在？！" );
            }
        }
        /// <summary>
        /// 具体功能设置
        /// </summary>
        /// <param name="_name">Name.</param>
        private void ChangeFunction(string _name, bool _state)
        {
            // Only the two English keys produced by ChangeEnglish have an effect; any other name
            // is ignored. For background sound, on unpauses playback and off pauses it.
            if( _name.Equals( "BackgroundSound" ) )		// 背景音乐
            {
                if(_state)
                    Sound.instance.SetBgSoundPause( false );
                else
                    Sound.instance.SetBgSoundPause( true );

            }
            else if( _name.Equals( "EffectSound" ) )	// 角色音效
            {
                // Effect sound has no direct call here; its state is kept as 1 or 0 under the same
                // PlayerPrefs key.
                PlayerPrefs.SetInt("EffectSound", _state?1:0);
            }
        }
        /// <summary>
        /// 初始化按钮点击
        /// </summary>
        /// <param name="_obj">Object.</param>
        private void InitializationClick(GameObject _obj){
            // Turns every switch in mSwitchDic back on, in storage, on screen and in effect. It
            // only covers rows built by the latest OptionWin.
            foreach (string item in mSwitchDic.Keys) {
                PlayerPrefs.SetInt( item, 1 );
                mSwitchDic[item].X = 92;
                this.ChangeFunction( item, true );
            }
        }
        /// <summary>
        /// 游戏帮助
        /// </summary>
        private void HelpWin(){
            // Builds the help list from RDHelp.list, one tappable row per item, 90 px apart
            // starting at y 165.
            if( RDHelp.list != null && RDHelp.list.Count > 0 ){
                List<RDHelpItem> json = RDHelp.list;
                mReplace = UtilG.Destory( mReplace );
                mMask = UtilG.Destory( mMask );
                // This mask hangs off mAccount rather than mReplace, so destroying mReplace does
                // not remove it; the later page builders destroy mMask themselves.
                mMask = UtilUI.CreateMask( mAccount, new Vector3( 0, -60, 0 ), new Vector4( 0, 0, 420, 430 ), 4 );
                for (int i = 0; i < json.Count; i++) {
                    RgContainer helpItem = RgCreator.CreateContainer(mMask,"mHelpItem",0,165 - i * 90);

                    // 搜索小方格背景
                    RgSprite plane = RgCreator.CreateSprite(helpItem,kAtlasBase,"panel_bg_1",0,0,0);
                    plane.SetStyle(UIBasicSprite.Type.Sliced);
                    plane.SetWH(412,80);
                    // Dragging on any row scrolls the mask's parent vertically, so the whole list
                    // scrolls whichever row is touched.
                    plane.SetDragScroll( mMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
                    UIEventListener ctrl = plane.GetEventLis(false, true );
                    // The help item travels to OneHelpMessage as the listener parameter.
                    ctrl.parameter = json[i];
                    ctrl.onClick += this.OneHelpMessage;

                    // 问号标记
                    RgCreator.CreateSprite( helpItem, kAtlasBase, "flag_80", -170, 0, 0);
                    // 标题名字
                    RgLabel title = RgCreator.CreateText( helpItem, json[i].name, -134, 0, 2, 25, UIWidget.Pivot.Left, 0, 0xfaecbbff);
                    title.SetOutline( 0x412612ff );
                }
            }
            else
            {
                // When there are no help items yet, loading starts again and nothing is built on
                // this call.
                RDHelp.InitAll();
            }
        }
        /// <summary>
        /// 单个帮助信息
        /// </summary>
        /// <param name="_obj">Object.</param>
        private void OneHelpMessage(GameObject _obj){
            UtilG.Log("显示当前的帮助具体信息");
            // Shows one help item: a header row that leads back to the list, then the description
            // laid out top-down inside a new mask.
            RDHelpItem tHelp = (RDHelpItem)RgView.GetListener(_obj).parameter;

            // 清除相关节点
            mReplace = UtilG.Destory( mReplace );

            // 显示例文
            mReplace = RgCreator.CreateContainer(mAccount,"OneHelpMessage",0,-5);

            // The header row repeats the item title. Tapping it returns to the list through
            // HelpWin, which destroys this page and its mask.
            RgSprite plane = RgCreator.CreateSprite(mReplace,kAtlasBase,"panel_bg_1",0,120,7);
            plane.SetStyle(UIBasicSprite.Type.Sliced);
            plane.SetWH(412,80);
            plane.GetEventLis(false,false).onClick += delegate(GameObject _go) {
                UtilG.Log( "退到帮助界面" );
                this.HelpWin();
            };
            RgLabel title = RgCreator.CreateText(mReplace, tHelp.name, 0, 120, 8, 24, UIWidget.Pivot.Center, 0, 0xfaecbbff);
            RgCreator.CreateSprite(mReplace, kAtlasBase, "flag_1", -170, 120, 9);

            // The list's mask is replaced by one under mReplace, so this page's text goes when
            // mReplace is destroyed.
            mMask = UtilG.Destory( mMask );
            mMask = UtilUI.CreateMask( mReplace, new Vector3( 0, -105, 0 ), new Vector4( 0, 0, 420, 350 ), 4 );

            // tMax is the y cursor for the next label, moving down from 165. tLenth totals the
            // content height for the drag plane. Example: "A：b；c" with heights 20, 40 and 20 moves
            // tMax 165 → 139 → 73 → 27, and tLenth reaches 138, which is then raised to 350.
            float tMax = 165;	// 控制Y坐标最大
            float tLenth = 0;		// 用于计算drag

            RgLabel tLabel = null;
            // A description without a full-width semicolon becomes one label of width 370. Only
            // its height is counted, since nothing follows it.
            if( tHelp.desc.IndexOf("；") == -1 ){
                tLabel = RgCreator.CreateText(mMask, string.Empty, -190, tMax, 1, 18, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff );
                tLabel.SetMaxWidth(370);
                tLabel.CancelOutline();
                tLabel.Text = tHelp.desc;
                tLenth += tLabel.Height;
            }
            else{
                string[] tFenS = null;
                // Full-width semicolons split the description into segments, each laid out below
                // the previous one.
                tFenS = tHelp.desc.Split('；');
                for (int i = 0; i < tFenS.Length; i++) {
                    // 没有：直接显示文本
                    if( tFenS[i].IndexOf("：") == -1 )
                    {
                        // Each plain segment moves the cursor down by its height plus a 26 px gap.
                        tLabel = RgCreator.CreateText(mMask, tFenS[i], -190, tMax, 1, 18, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff );
                        tLabel.SetMaxWidth(380);
                        tLabel.CancelOutline();
                        tLabel.Text = tFenS[i];
                        tMax -= tLabel.Height + 26;
                        tLenth += tLabel.Height + 26;
                    }
                    // 拥有：先标题放粉色
                    else
                    {
                        string[] tColon = null;
                        // Splits on the full-width colon. The first part becomes a yellow title 6
                        // px above the body; only the first two parts are shown.
                        tColon = tFenS[i].Split('：');
                        RgLabel lTitle = RgCreator.CreateText(mMask, string.Empty, -190, tMax, 1, 18, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff );
                        lTitle.SetMaxWidth(380);
                        lTitle.SetColor(0xffff00ff);
                        lTitle.CancelOutline();
                        lTitle.Text =  tColon[0];
                        tMax -= lTitle.Height + 6;
                        tLenth += lTitle.Height + 6;

                        tLabel = RgCreator.CreateText(mMask, string.Empty, -190, tMax, 1, 18, UIWidget.Pivot.TopLeft, 0, 0xfaecbbff );
                        tLabel.SetMaxWidth(380);
                        tLabel.CancelOutline();
                        tLabel.Text =  tColon[1];
                        tMax -= tLabel.Height + 26;
                        tLenth += tLabel.Height + 26;
                    }
                }
            }
            // 创建滑动背景
            if( tLenth <= 350 )
                tLenth = 350;
            // The drag plane starts at the same top y of 165 and is at least the mask's 350 px
            // height, or otherwise as tall as the text. This lets dragging work over the full
            // content.
            RgSprite tPlane = RgCreator.CreateSprite(mMask, kAtlasBase, "bg_white", -190, 165, 3, UIWidget.Pivot.TopLeft);
            tPlane.SetStyle(UIBasicSprite.Type.Sliced);
            tPlane.SetWH(390,tLenth);
            // Alpha is 1 of 255, so the plane is practically invisible while it still acts as a
            // drag surface.
            tPlane.SetColor(0x00000001);
            tPlane.SetDragScroll( mMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
        }
        /// <summary>
        /// 显示用户信息
        /// </summary>
        private void UserAccount()
        {
            // Builds the account page: player info, buttons to change head and switch account, a
            // logo that opens renaming, and a close button.
            mReplace = UtilG.Destory(mReplace);
            mMask = UtilG.Destory(mMask);
            mReplace = RgCreator.CreateContainer(mAccount,"UserAccount",0,-5);

            RgSprite panel = RgCreator.CreateSprite(mReplace, kAtlasBase, "panel_bar_2", 0, -190, 4);
            panel.SetStyle(UIBasicSprite.Type.Sliced);
            panel.SetWH(3, 424);
            panel.tf.localEulerAngles = new Vector3(0, 0, 90);

            // Must run after mReplace is recreated, because it adds its labels into it.
            UpDateData();

            // 左右两个功能键
            RgContainer replaceCont = RgCreator.CreateContainer( mReplace, "tReplaceBtnCont", -114, -20 );
            RgSprite replaceBtn = RgCreator.CreateSprite(replaceCont, kAtlasBase, "bg_3", 0, 0, 1);
            RgCreator.CreateSprite(replaceCont, kAtlasText, "genghuantouxiang", 0, 1.6f, 2);
            UIEventListener uireplaceBtn = replaceBtn.GetEventLis(false, true);
            uireplaceBtn.onClick += ReplaceHeadBtn;

            RgContainer exitCont = RgCreator.CreateContainer( mReplace, "tExitBtnCont", 114, -20 );
            RgSprite exitBtn = RgCreator.CreateSprite(exitCont, kAtlasBase, "bg_3", 0, 0, 1);
            RgCreator.CreateSprite(exitCont, kAtlasText, "qiehuanzhanghao", 0, 1.6f, 2);
            UIEventListener uiexitBtn = exitCont.GetEventLis(true, true);
            // Logout needs confirmation. On confirm, the chat block list is cleared, and logout
            // goes through the SDK's callback when theSDK is RgSelf, or through
            // TheSDK.instance.Logout otherwise.
            uiexitBtn.onClick += delegate(GameObject _go) {
                UWinTool.ShowSubmitAlert( mReplace, Lang.inst().Get(2, 505), 100, delegate() {
                    UWinChat.pingbiList.Clear();
                    if( VeldeTor.instance.theSDK is RgSelf )
                    {
                        VeldeTor.instance.theSDK.LogoutCallback( Lang.inst().Get(2, 506) );
                    }
                    else
                    {
                        TheSDK.instance.Logout();
                    }
                }, null, 2, false );
            };

            // logo
            RgContainer logoCont = RgCreator.CreateContainer( mReplace, "tLogoCont", 157, 112);
            RgSprite logo = RgCreator.CreateSprite(logoCont, kAtlasBase, "flag_111", 4, 4, 2);
            UIEventListener uilogo = logo.GetEventLis(true, true);
            // Tapping the logo opens the rename dialog on top of this page.
            uilogo.onClick += delegate(GameObject _go) {
                AddReName();
            };
            // 游戏官网
            RgCreator.CreateSprite(mReplace, kAtlasText, "gameforum", 0, -117, 1);

            // Text 2,507 is shown unless dCub.idfa equals 1.
            if( Dt.inst.dCub.idfa != 1 ){
                RgLabel htmlweb = RgCreator.CreateText(mReplace, Lang.inst().Get(2,507), 0, -169.5f, 1,18,UIWidget.Pivot.Center,0,0xfaecbbff);
                htmlweb.SetColor(0xb87452ff);
            }

            // 关闭按钮容器
            RgContainer replaceContClose = RgCreator.CreateContainer( mReplace, "tCloseCont", 0, -240 );
            // 关闭页面按钮
            RgSprite closeBtn = RgCreator.CreateSprite(replaceContClose, kAtlasBase, "bg_3", 0, 0, 1);
            RgCreator.CreateSprite(replaceContClose, kAtlasText, "guanbi", 0, 0, 3);
            UIEventListener uicloseBtn = closeBtn.GetEventLis(false, true);
            // The close container is the parameter so that the pressed overlay is drawn on this
            // button.
            uicloseBtn.parameter = replaceContClose;
            uicloseBtn.onPress += BtnPress;
            uicloseBtn.onClick += CloseWin;
        }
        /// <summary>
        /// Name label from the latest UpDateData; UpdateName rewrites its text.
        /// </summary>
        private RgLabel mUserName;
        /// <summary>
        /// 更新用户数据
        /// </summary>
        private void UpDateData(){
            // The icon comes from the base unit of the player's current head id, dCub.img.
            RDUnit tUnit = RDUnit.GetBaseByKindId(Dt.inst.dCub.img);
            UtilIcon.GetUserIconImage( tUnit, mReplace, -142, 116, 1, 1, 0, null);
            mUserName = RgCreator.CreateText(mReplace, Lang.inst().Get(2, 508) + Dt.inst.dCub.n, -90, 136, 1, 20, UIWidget.Pivot.Left, 0, 0xfaecbbff);
            mUserName.SetColor( 0xf8e1bfff );

            // PlayerName
            RgLabel PlayerName = RgCreator.CreateText(mReplace, "ID: " + Dt.inst.dUid, -90, 95, 1, 20, UIWidget.Pivot.Left, 0, 0xfaecbbff);
            PlayerName.SetColor( 0xf8e1bfff );

            RgLabel strVer = RgCreator.CreateText(mReplace, "Version : " + VeldeTor.instance.theSDK.getVersionShow(), 0, -145, 1, 18, UIWidget.Pivot.Center, 0, 0xfaecbbff );
            strVer.SetColor(0xb87452ff);
        }
        /// <summary>
        /// 更新昵称
        /// </summary>
        public void UpdateName(){
            // Needs UpDateData to have run; AddStatic makes sure it has.
            mUserName.Text = Lang.inst().Get(2, 508) + Dt.inst.dCub.n;
        }
        /// <summary>
        /// 替换ICON点击
        /// </summary>
        /// <param name="_obj">Object.</param>
        private void ReplaceHeadBtn(GameObject _obj){
            // Opens the head picker, which has no tab of its own.
            OpenAccountPart( AccountPart.ReplaceHead );
        }
        /// <summary>
        /// 点击切换标签
        /// </summary>
        /// <param name="_obj">Object.</param>
        private void ClickTag(GameObject _obj){
            // The parameter is the AccountPart stored on the tab in AddStatic.
            AccountPart tTag = (AccountPart)RgView.GetListener(_obj).parameter;
            OpenAccountPart( tTag );
        }
        /// <summary>
        /// 按钮按下回调
        /// </summary>
        /// <param name="_pressed">If set to <c>true</c> pressed.</param>
        private void BtnPress( GameObject _obj, bool _pressed)
        {
            // The parameter must be the RgContainer set by the page builder. Pressing draws btn_3
            // at depth 2, between the base (1) and the text (3); releasing removes it.
            RgContainer tCont = (RgContainer)RgView.GetListener( _obj ).parameter;
            if (!_pressed)
            {
                mBtnPress = UtilG.Destory( mBtnPress );
            }
            else
            {
                mBtnPress = UtilG.Destory( mBtnPress );
                mBtnPress = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "btn_3", 0, 0, 2);
            }
        }
        // 开启账户子页面
        public void OpenAccountPart( AccountPart _style ){
            // Asking for the page already shown does nothing, so a page is rebuilt only when the
            // page changes.
            if( mAccPart != _style ){
            }
            else
                return;
            switch (_style) {
            case AccountPart.UserAccount:
                mAccPart = AccountPart.UserAccount;
                UserAccount();
                break;
            case AccountPart.OptionWin:
                mAccPart = AccountPart.OptionWin;
                OptionWin();
                break;
            case AccountPart.HelpWin:
                mAccPart = AccountPart.HelpWin;
                HelpWin();
                break;
            case AccountPart.ReplaceHead:
                mAccPart = AccountPart.ReplaceHead;
                ReplaceHead();
                break;
            default:
                break;
            }

            // Highlight x is -134 + 134 × (part − 1): UserAccount gives -134, OptionWin 0 and
            // HelpWin 134.
            if(mLightSprite == null)
            {
                mLightSprite = RgCreator.CreateSprite( mAccount, kAtlasBase, "bg_13",
                    -134 + 134 * ((int)_style - 1), 221, 4 );
            }
            else if(_style != AccountPart.ReplaceHead){
                // ReplaceHead has no tab, so the highlight stays where it was, on the account tab
                // from which the head page opens.
                mLightSprite.X = -134 + 134 * ((int)_style - 1);
            }
        }
        /// <summary>
        /// Opens the rename dialog on depth 8 above the page: an input box, a button that sends
        /// request a1, a cost line, confirm and cancel.
        /// </summary>
        public void AddReName()
        {
            mReNameCont = UtilG.Destory( mReNameCont );
            mReNameCont = RgCreator.CreateContainer( mAccount, "mReNameCont", 0, 0, 8);

            // 改名模糊底
            UtilUI.CreateCoverLayer( mReNameCont, 101 );

            RgSprite tFrameBg = RgCreator.CreateSprite(mReNameCont, kAtlasBase, "panel_bg_7", 0, 0, 1);
            tFrameBg.SetStyle(UIBasicSprite.Type.Sliced);
            tFrameBg.SetWH(662, 266);
            tFrameBg.GetCollider();

            RgSprite tTextBox = RgCreator.CreateSprite( mReNameCont, kAtlasBase, "panel_box_3", 0, 66, 2 );
            tTextBox.SetStyle(UIBasicSprite.Type.Sliced);
            tTextBox.SetWH( 600, 60 );
            tTextBox.SetAlpha( 0.5f );

            RgSprite btnClearText = RgCreator.CreateSprite( mReNameCont, kAtlasBase, "sanzi", 214, 66, 3 );
            btnClearText.SetScale( 0.5f );
            // Tapping this icon sends request a1 with code 1; UpdateReName can later put a string
            // into the input.
            btnClearText.GetEventLis(true, true).onClick += delegate(GameObject _go) {
                RgNetwork.SendHttp(mRt, "action", "&key=a1", 1);
            };

            mNameInput = RgCreator.CreateInput(mReNameCont, string.Empty, 0, 66, 23, 25, 25, UIWidget.Pivot.Center);
            // Input holds at most 8 characters on one line. Its hot area is the box width minus
            // 260 px, and the placeholder is text 2,509.
            mNameInput.SetMaxLimit(8);
            mNameInput.SetDefalutInput( Lang.inst().Get(2, 509) );
            mNameInput.SetColor( 0xfadca6ff );
            mNameInput.SetHotRect( tTextBox.Width - 260, tTextBox.Height );
            mNameInput.SetMaxLines(1);

            RgLabel tAnnou = RgCreator.CreateText(mReNameCont, Lang.inst().Get(2, 511),
                -25, 0, 10, 24, UIWidget.Pivot.Center, 0, 0xfaecbbff);
            RgSprite tGemIcon = RgCreator.CreateSprite( mReNameCont, kAtlasBase, "gem_icon", 80, 0, 3 );
            tGemIcon.SetScale( 0.5f );

            RgSprite btnSure = RgCreator.CreateSprite( mReNameCont, kAtlasBase, "bg_3", -108, -65, 3 );
            RgCreator.CreateSprite(mReNameCont, kAtlasText, "queren", -108, -65, 5);
            btnSure.GetEventLis(true, true).onClick += delegate(GameObject _go) {
                // 宝石不足
                if( Dt.inst.dCub.g < 50 ){
                    UWinTool.ShowSubmitAlert(mAccount, Lang.inst().Get(2, 103), 10, delegate() {
                        mRt.RemoveInitial();
                        mRt.UpdateUBg();
                        mRt.UpdateWinFirstPay();
                        mRt.RemoveWinSetting();
                    }, null, 5, false);
                }
                else
                {
                    // 当名称有东西时修改名字
                    if( mNameInput != null )
                    {
                        // Placeholder text or empty input counts as no name and stops here with an
                        // alert.
                        if( mNameInput.Text == Lang.inst().Get(2, 509) || mNameInput.Text == string.Empty)
                        {
                            UWinTool.ShowSubmitAlert( UI.instance.uMain, Lang.inst().Get(2, 509), 20 );
                            return;
                        }
                        else
                            Dt.inst.dPlayerName = mNameInput.Text;
                    }

                    // The name is URL-escaped because it is placed in the query string. Without an
                    // input, the stored dPlayerName is sent unchanged.
                    RgNetwork.SendHttp(mRt, "action", "&key=a2&b=" + WWW.EscapeURL(Dt.inst.dPlayerName), 2);
                }
            };

            RgSprite btnClose = RgCreator.CreateSprite( mReNameCont, kAtlasBase, "bg_3", 108, -65, 3 );
            RgCreator.CreateSprite(mReNameCont, kAtlasText, "quxiao", 108, -65, 5);
            btnClose.GetEventLis(true, true).onClick += delegate(GameObject _go) {
                // Cancel closes only the dialog; the page underneath stays.
                mReNameCont = UtilG.Destory( mReNameCont );
            };
        }
        /// <summary>
        /// Lets other code close the rename dialog; nothing happens if it is already gone.
        /// </summary>
        public void RemoveReName()
        {
            mReNameCont = UtilG.Destory( mReNameCont );
        }
        /// <summary>
        /// Writes into the rename input only while it exists.
        /// </summary>
        public void UpdateReName(string _str)
        {
            if( mNameInput != null )
            {
                mNameInput.Text = _str;
            }
        }

        /// <summary>
        /// 中文名字转换为英文传给底层进行判断
        /// </summary>
        /// <returns>The switch value.</returns>
        /// <param name="name">Name.</param>
        private string ChangeEnglish(string name)
        {
            // Compares against the same Lang texts that are used for the row labels. Text that
            // matches none gives an empty string, which then becomes the row key.
            string tResult = string.Empty;
            if (name.Equals(Lang.inst().Get(2, 502)))		// 角色音效
                tResult = "EffectSound";
            else if (name.Equals(Lang.inst().Get(2, 503)))	// 背景音乐
                tResult = "BackgroundSound";
            else if (name.Equals(Lang.inst().Get(2, 504)))	// Boss动画
                tResult = "BOSSAnimation";
            return tResult;
        }

        /// <summary>
        /// The base close and the removal from the host run inside the effect callback, so the
        /// window stays until the closing effect finishes.
        /// </summary>
        public override void CloseWin( GameObject _go )
        {
            UtilUI.SetWinNewEffect3( mAccount, delegate() {
                base.CloseWin( _go );
                mRt.RemoveWinSetting();
            } );
        }

    }
}

/*
 * Builds NGUI widget trees for rune, item, unit, skill, resource and portrait icons, and returns
 * the container (or label) so callers can place or update it. Each builder creates a container
 * under the given parent, layers sprites on it by depth, and then attaches drag-scroll and click
 * or press listeners to one background widget. Unit icons pack their context into a List<object>
 * listener parameter, which the shared click and long-press handlers later unpack by index. The
 * long-press handlers and the power panel's visibility toggle keep their state in static fields,
 * so all icons share it. CountDown drives a recurring timed update on a parent container that
 * refreshes a mm:ss label and a current/max count.
 */
using UnityEngine;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
    /// <summary>
    /// Stateless apart from the static fields below; every builder takes its parent container first
    /// or second and an optional local position and depth, and always creates a fresh child
    /// container.
    /// </summary>
    public static class UtilIcon
    {
        /// <summary>
        /// Shared visibility flag for the countdown labels of the power panel. GetPowerResource
        /// reads it to set the initial visibility, and ClickDisappear flips it, so the choice
        /// carries over to panels built later.
        /// </summary>
        public static bool disappear = true;
        /// <summary>
        /// The quality sprite and rune-set sprite share the same atlas and are layered at depths 3
        /// and 4. The listener sits on the quality sprite, so it is the only hit target. dragDir 0
        /// scrolls horizontally; any other value scrolls vertically. The drag target is
        /// _parent.parent.parent, so _parent needs three ancestors whenever drag is true.
        /// </summary>
        public static RgContainer GetRuneItem1(RgContainer _parent, RDRune _rune, float _x = 0, float _y = 0, int _depth = 0, bool drag = false, UIEventListener.VoidDelegate fun1 = null, object param = null, bool enable = true, UIEventListener.VoidDelegate fun2 = null, UIEventListener.BoolDelegate press = null, int dragDir = 0, UIScrollBar _uiScrollBar = null)
        {
            RgContainer runeItem = RgCreator.CreateContainer(_parent, "mRuneItem", _x, _y, _depth, 0);
            RgSprite bg = RgCreator.CreateSprite(runeItem, "internalNGUI/Atlas/IconRune/IconRune", "rune_icon_quality_" + (int)_rune.quality, 0f, 0f, 3, UIWidget.Pivot.Center, 0f);
            RgSprite runeIcon = RgCreator.CreateSprite(runeItem, "internalNGUI/Atlas/IconRune/IconRune", "rune_icon_set_" + (int)_rune.runeSet + "_1", 0f, 0f, 4, UIWidget.Pivot.Center, 0f);
            float bgAngle = 0;
            Vector3 iconPos = new Vector3(0, 0, 0);
            Vector3 bgPos = new Vector3(0, 0, 0);
            // runeIdx picks a slot rotation and two offsets; any value outside 1–6 leaves the
            // angle at 0 and both offsets at zero. Example: runeIdx 2 rotates the quality sprite
            // 120° about z and moves it to (0,-6), and moves the set sprite to (4,2).
            switch ((int)_rune.runeIdx)
            {
                case 1:
                    bgAngle = 180;
                    bgPos = new Vector3(-1, 7, 0);
                    iconPos = new Vector3(6, 0, 0);
                    break;
                case 2:
                    bgAngle = 120;
                    bgPos = new Vector3(4, 2, 0f);
                    iconPos = new Vector3(0, -6, 0);
                    break;
                case 3:
                    bgAngle = 60;
                    bgPos = new Vector3(3, 0, 0);
                    iconPos = new Vector3(-6, -4, 0);
                    break;
                case 4:
                    bgAngle = 0;
                    bgPos = new Vector3(-3, -7f, 0f);
                    iconPos = new Vector3(-10, 0, 0);
                    break;
                case 5:
                    bgAngle = -60;
                    bgPos = new Vector3(-2, -3, 0);
                    iconPos = new Vector3(0, 10, 0);
                    break;
                case 6:
                    bgAngle = -120;
                    bgPos = new Vector3(-1, 2, 0);
                    iconPos = new Vector3(8, 4, 0);
                    break;
            }
            bg.tf.localEulerAngles = new Vector3(0, 0, bgAngle);
            // The rune-set sprite takes bgPos and the rotated quality sprite takes iconPos;
            // swapping these changes the layout of every slot.
            runeIcon.SetPos(bgPos);
            bg.SetPos(iconPos);
            if (drag)
            {
                if (dragDir == 0)
                {
                    bg.SetDragScroll(_parent.parent.parent.tf, UIScrollView.Movement.Horizontal, 100, UIScrollView.DragEffect.MomentumAndSpring, _uiScrollBar);
                }
                else
                {
                    bg.SetDragScroll(_parent.parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring, _uiScrollBar);
                }
            }
            // A listener is created only when at least one callback is given. param is stored only
            // if non-null, so handlers reading the parameter get null otherwise.
            if (fun1 != null || fun2 != null || press != null)
            {
                UIEventListener lis = bg.GetEventLis(enable, true);
                if (param != null)
                {
                    lis.parameter = param;
                }
                if (fun1 != null)
                {
                    // fun1 and fun2 are both added to the same multicast onClick, so one click
                    // runs fun1 and then fun2.
                    lis.onClick += fun1;
                }
                if (fun2 != null)
                {
                    lis.onClick += fun2;
                }
                if (press != null)
                {
                    lis.onPress += press;
                }


            }
            return runeItem;
        }
        /// <summary>
        /// A larger rune tile. It adds a head frame (depth 2) and a quality background (depth 1),
        /// then shrinks the quality icon and set icon to 0.6 and lays them over it with their own
        /// per-slot offsets. Drag and click attach to the background sprite, not to the small
        /// icons.
        /// </summary>
        public static RgContainer GetRuneItem2(RgContainer _parent, RDRune _rune, float _x = 0, float _y = 0, int _depth = 0, UIEventListener.VoidDelegate func1 = null, object param = null, bool enable = true, int _drag = 0, Transform _dragParent = null)
        {
            RgContainer runeItem = RgCreator.CreateContainer(_parent, "mRuneItem", _x, _y, _depth);
            RgSprite headSprite = RgCreator.CreateSprite(runeItem, "internalNGUI/Atlas/Base/Base", "head_frame", 0f, 0f, 2, UIWidget.Pivot.Center, 0f);
            RgSprite bg = RgCreator.CreateSprite(runeItem, "internalNGUI/Atlas/IconRune/IconRune", "rune_bg_quality_" + (int)_rune.quality, 0f, 0f, 1, UIWidget.Pivot.Center, 0f);
            RgSprite iconBg = RgCreator.CreateSprite(runeItem, "internalNGUI/Atlas/IconRune/IconRune", "rune_icon_quality_" + (int)_rune.quality, 0f, 0f, 3, UIWidget.Pivot.Center, 0f);
            RgSprite runeIcon = RgCreator.CreateSprite(runeItem, "internalNGUI/Atlas/IconRune/IconRune", "rune_icon_set_" + (int)_rune.runeSet + "_1", 0f, 0f, 4, UIWidget.Pivot.Center, 0f);

            float bgAngle = 0;
            Vector3 iconPos = new Vector3(0, 0, 0);
            Vector3 bgPos = new Vector3(0, 0, 0);
            // Same slot table shape as GetRuneItem1, with smaller offsets tuned for the 0.6 scale.
            // Indices outside 1–6 give no rotation and no offset.
            switch ((int)_rune.runeIdx)
            {
                case 1:
                    bgAngle = 180;
                    bgPos = new Vector3(-1, 4, 0);
                    iconPos = new Vector3(3, 0f, 0f);
                    break;
                case 2:
                    bgAngle = 120;
                    bgPos = new Vector3(2, 0, 0);
                    iconPos = new Vector3(0, -6, 0);
                    break;
                case 3:
                    bgAngle = 60;
                    bgPos = new Vector3(0.4f, -1.4f, 0);
                    iconPos = new Vector3(-5, -4, 0);
                    break;
                case 4:
                    bgAngle = 0;
                    bgPos = new Vector3(0, -6, 0);
                    iconPos = new Vector3(-5, -1, 0);
                    break;
                case 5:
                    bgAngle = -60;
                    bgPos = new Vector3(-4, -2, 0);
                    iconPos = new Vector3(-3, 2, 0);
                    break;
                case 6:
                    bgAngle = -120;
                    bgPos = new Vector3(-3, 1, 0);
                    iconPos = new Vector3(2, 0f, 0);
                    break;
            }
            iconBg.SetScale(0.6f);
            runeIcon.SetScale(0.6f);
            runeIcon.SetPos(bgPos);
            iconBg.tf.localEulerAngles = new Vector3(0, 0, bgAngle);
            iconBg.SetPos(iconPos);

            // _drag 0 means no drag, 1 vertical and 2 horizontal, which is the reverse of the
            // numbering in GetRuneItem1's dragDir. Drag is applied to _dragParent.parent and is
            // skipped silently when _dragParent is null.
            if (_drag == 0)
            {
            }
            else if (_drag == 1)
            {
                if (_dragParent != null)
                {
                    bg.SetDragScroll(_dragParent.parent, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
                }
            }
            else if (_drag == 2)
            {
                if (_dragParent != null)
                {
                    bg.SetDragScroll(_dragParent.parent, UIScrollView.Movement.Horizontal, 100, UIScrollView.DragEffect.MomentumAndSpring);
                }
            }
            if (func1 != null)
            {
                // The same flag is passed for both listener arguments here, whereas GetRuneItem1
                // always passes true for the second.
                UIEventListener lis = bg.GetEventLis(enable, enable);
                if (param != null)
                {
                    lis.parameter = param;
                }
                lis.onClick += func1;
            }
            return runeItem;
        }

        /// <summary>
        /// Shared click handler for the unit icon builders that register it. It expects the
        /// listener parameter to be a List&lt;object&gt; with an MDele.MCallback at index 0; a null
        /// entry is allowed and simply does nothing. Any other parameter type makes the cast throw.
        /// </summary>
        private static void UnitIconClick(GameObject _go)
        {
            List<object> param = (List<object>)RgView.GetListener(_go).parameter;
            MDele.MCallback callback = (MDele.MCallback)param[0];
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// The scale is set on the container, so the frame and item sprite inherit it. The sprite
        /// name is built from the item id, e.g. id 5 gives "icon_award_5" with _colorBg, or
        /// "icon_shop_5" without it. The frame at depth 2 is drawn above the item sprite at depth
        /// 1.
        /// </summary>
        public static RgContainer GetItemIcon(RgContainer _parent, RDItem _item, float _x = 0, float _y = 0, int _depth = 0, bool _frame = true, float _scale = 1f, bool _colorBg = true)
        {
            RgContainer itemIcon = RgCreator.CreateContainer(_parent, "mItem", _x, _y, _depth);
            itemIcon.SetScale(_scale);
            if (_frame)
            {
                RgCreator.CreateSprite(itemIcon, "internalNGUI/Atlas/Base/Base", "head_frame", 0f, 0f, 2);
            }
            if (_colorBg)
            {
                RgCreator.CreateSprite(itemIcon, "internalNGUI/Atlas/IconItem/IconItem", "icon_award_" + _item.id, 0, 0, 1);
            }
            else
            {
                RgCreator.CreateSprite(itemIcon, "internalNGUI/Atlas/IconItem/IconItem", "icon_shop_" + _item.id, 0, 0, 1);
            }
            return itemIcon;
        }

        /// <summary>
        /// Builds a square unit portrait: a 93×93 background that takes input, a 79×79 unit sprite,
        /// a frame, stars, a level label and a type badge. A null unit still returns a clickable
        /// empty slot with only the background. drag 1 scrolls horizontally on parent.parent.parent
        /// and drag 2 scrolls vertically on parent.parent, so the parent depth required differs by
        /// mode.
        /// </summary>
        public static RgContainer GetUnitIcon(RDUnit unit, RgContainer parent, float x = 0, float y = 0, int depth = 1, float scale = 1, int drag = 0, MDele.MCallback _delegate = null, bool _lv = true, bool _click = true, bool _longPress = false, UIScrollBar _uiScrollBar = null)
        {

            RgContainer rCont = RgCreator.CreateContainer(parent, "mItem", x, y, depth);
            rCont.SetScale(new Vector3(scale, scale, scale));//宽高比适配

            RgSprite bg = RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", "head_bg", 0, 0, 0);
            // During this one guide step no drag-scroll is attached, whatever the drag argument.
            if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven && Cf.GUIDE_STEP_IDX == 4)
            {
                // 教学第十一步 队长宠召唤之前不让拖动所有归队宠
            }
            else
            {
                if (drag == 1) // 宠物栏拖动
                {
                    bg.SetDragScroll(parent.parent.parent.tf, UIScrollView.Movement.Horizontal, 100, UIScrollView.DragEffect.MomentumAndSpring,_uiScrollBar);
                }
                else if (drag == 2)// 宠物合成拖动
                {
                    bg.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring, _uiScrollBar);
                }
            }

            bg.SetWH(93, 93);

            if (_click)
            {
                // The parameter layout is fixed: index 0 is the callback read by UnitIconClick,
                // index 1 is the container whose updates drive the long-press timer, and index 2
                // is the unit shown on long press. Reordering these breaks both handlers.
                List<object> param = new List<object>();
                param.Add(_delegate);
                param.Add(parent.parent);
                param.Add(unit);
                UIEventListener iconListener = bg.GetEventLis(false, true);
                iconListener.parameter = param;
                iconListener.onClick += UnitIconClick;
                // A long press needs both hooks: onPress starts and stops the timer, and onDrag
                // marks the press as dragged so the card is not shown.
                if (_longPress)
                {
                    iconListener.onDrag += OnDragHandle;
                    iconListener.onPress += OnLongPressed;
                }
            }

            if (unit != null)
            {
                KeyValuePair<string, string> iconInfo = UtilItem.GetUnitIconInfo(unit);

                RgSprite icon = RgCreator.CreateSprite(rCont, iconInfo.Value, iconInfo.Key, 0, 0, 1);
                icon.SetWH(79, 79);

                string iconLayer = "head_frame";
                // Material units swap the frame sprite and tint it; every other kind keeps
                // head_frame untinted.
                if (unit.kindFunc == Cf.AtkOrDef.Material)
                {
                    iconLayer = "frame_white";
                }
                RgSprite layer = RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", iconLayer, 0, 0, 3);
                if (unit.kindFunc == Cf.AtkOrDef.Material)
                {
                    layer.SetColor(0x7DD632FF);
                }

                RgContainer iconStar = UWinTool.GetUnitStar(unit, rCont, -28f, 28f, 5, 0, 22, false);
                if (_lv)
                {
                    // Below max level, the level is shown as a number. At max level a "max" sprite
                    // replaces it, and that sprite is narrowed to 0.8 of its width.
                    if (unit.lv != unit.lvMax)
                    {
                        RgLabel numLabel = RgCreator.CreateText(rCont, "NGUI/Font/num", unit.lv + "", 32f, -22f, 4, 25, UIWidget.Pivot.Right, 0f, 0xFAECBBFF);
                        numLabel.Overflow = UILabel.Overflow.ResizeFreely;
                        numLabel.SetOutline(0x000000FF, 1f, 1f);
                    }
                    else
                    {
                        RgSprite numLabel = RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", "max", 37.3f, -22f, 12, UIWidget.Pivot.Right, 0);
                        numLabel.Width *= 0.8f;
                    }
                }

                {
                    string namesSprite = string.Empty;

                    // The badge name comes from the enum's integer value, e.g. a kindFunc of 2
                    // gives "pet_type_2".
                    namesSprite = "pet_type_" + (int)unit.kindFunc;
                    RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", namesSprite, 31.0f, 27.5f, 12).SetScale(0.9f);

                }
            }
            return rCont;
        }

        /// <summary>
        /// A variant of GetUnitIcon. Here _func is added directly to onClick rather than going
        /// through UnitIconClick, so it receives the GameObject and must read the
        /// List&lt;object&gt; parameter itself. drag 3 adds vertical scrolling on
        /// _parent.parent.parent, and no scroll bar is passed in any mode.
        /// </summary>
        public static RgContainer GetUnitIconTwo(RDUnit _unit, RgContainer _parent, float _x = 0, float _y = 0, int _depth = 1, float _scale = 1f, int drag = 0, UIEventListener.VoidDelegate _func = null, bool _lv = true, bool _click = true, bool _longPress = false, int _idx = 0)
        {
            RgContainer rCont = RgCreator.CreateContainer(_parent, "mItem", _x, _y, _depth);
            rCont.SetScale(new Vector3(_scale, _scale, _scale));//宽高比适配

            RgSprite bg = RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", "head_bg", 0, 0, 0);
            if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven && Cf.GUIDE_STEP_IDX == 4)
            {
                // 教学第十一步 队长宠召唤之前不让拖动所有归队宠
            }
            else
            {
                if (drag == 1) // 宠物栏拖动
                {
                    bg.SetDragScroll(_parent.parent.tf, UIScrollView.Movement.Horizontal, 100, UIScrollView.DragEffect.MomentumAndSpring);
                }
                else if (drag == 2)// 宠物合成拖动
                {
                    bg.SetDragScroll(_parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
                }
                else if (drag == 3)
                {
                    bg.SetDragScroll(_parent.parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
                }
            }
            bg.SetWH(93, 93);


            if (_click)
            {
                // Indices 1 and 2 keep the same meaning as in GetUnitIcon so OnLongPressed can
                // reuse them. Index 3 carries _idx and index 4 the icon's own container, for _func
                // to read.
                List<object> param = new List<object>();
                param.Add(_func);
                param.Add(_parent.parent);
                param.Add(_unit);
                param.Add(_idx);
                param.Add(rCont);
                UIEventListener iconListener = bg.GetEventLis(false, true);
                iconListener.parameter = param;
                iconListener.onClick += _func;
                if (_longPress)
                {
                    iconListener.onDrag += OnDragHandle;
                    iconListener.onPress += OnLongPressed;
                }
            }

            if (_unit != null)
            {
                KeyValuePair<string, string> iconInfo = UtilItem.GetUnitIconInfo(_unit);
                RgSprite icon = RgCreator.CreateSprite(rCont, iconInfo.Value, iconInfo.Key, 0, 0, 1);
                icon.SetWH(79, 79);

                string iconLayer = "head_frame";
                if (_unit.kindFunc == Cf.AtkOrDef.Material)
                {
                    iconLayer = "frame_white";
                }
                RgSprite headFrame = RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", iconLayer, 0, 0, 3);
                if (_unit.kindFunc == Cf.AtkOrDef.Material)
                {
                    headFrame.SetColor(0x7DD632FF);
                }
                RgContainer iconStar = UWinTool.GetUnitStar(_unit, rCont, -28, 28, 5, 0, 22, false);
                if (_lv)
                {
                    if (_unit.lv != _unit.lvMax)
                    {
                        RgLabel numLabel = RgCreator.CreateText(rCont, "NGUI/Font/num", _unit.lv + "", 32, -22, 4, 25, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
                        numLabel.Overflow = UILabel.Overflow.ResizeFreely;
                        numLabel.SetOutline(0x000000FF, 1, 1);
                    }
                    else
                    {
                        RgSprite numLabel = RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", "max", 37.3f, -22f, 12, UIWidget.Pivot.Right, 0);
                        numLabel.Width *= 0.8f;
                    }

                }

                {
                    string namesSprite = string.Empty;

                    namesSprite = "pet_type_" + (int)_unit.kindFunc;
                    RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", namesSprite, 31.0f, 27.5f, 12).SetScale(0.9f);

                }
            }

            return rCont;
        }

        /// <summary>
        /// Long-press state is static and shared by every icon, so only one press is tracked at a
        /// time. A new press anywhere resets it: the invalid flag marks that the card was already
        /// shown, the drag flag cancels it, the delta accumulates seconds held, and the unit and
        /// container are the target for TimedLongPressed.
        /// </summary>
        static bool mLongClickInvalid;
        static bool mLongClickDraged;
        static float mLongClickDelta;
        static RDUnit mLongClickRDUnit;
        static RgContainer mTimeCont;
        /// <summary>
        /// Called on both press and release. The state is reset either way, and then
        /// TimedLongPressed is registered on press or removed on release. Unregistering before
        /// registering keeps a repeated press from adding the update twice.
        /// </summary>
        private static void OnLongPressed(GameObject _go, bool _pressed)
        {
            List<object> param = (List<object>)RgView.GetListener(_go).parameter;
            RgContainer rCont = (RgContainer)param[1];
            RDUnit unit = (RDUnit)param[2];

            mLongClickInvalid = false;
            mLongClickDraged = false;
            mLongClickDelta = 0;
            mLongClickRDUnit = unit;
            mTimeCont = rCont;
            if (_pressed)
            {
                if (rCont != null)
                {
                    rCont.UnRegisterUpdate(TimedLongPressed);
                    rCont.RegisterUpdate(TimedLongPressed);
                }
            }
            else
            {
                if (rCont != null)
                {
                    rCont.UnRegisterUpdate(TimedLongPressed);
                }
            }
        }
        /// <summary>
        /// Runs every frame while registered and adds Time.deltaTime each time. Once 0.4 seconds
        /// have accumulated, it shows the unit card (unless a drag happened), then clears the unit
        /// and unregisters itself. Setting the invalid flag keeps it from firing twice before it is
        /// unregistered.
        /// </summary>
        static void TimedLongPressed()
        {
            mLongClickDelta += Time.deltaTime;
            if (mLongClickDelta >= 0.4f && !mLongClickInvalid)
            {
                mLongClickInvalid = true;
                if (mLongClickRDUnit != null && !mLongClickDraged)
                {
                    // The card is attached to the parent of the container stored in param[1], so
                    // that container must itself have a parent.
                    UWinTool.ShowMonsterCard(mTimeCont.parent, null, null, 1, 1, 0f, 46f, 10, mLongClickRDUnit);
                }
                mLongClickRDUnit = null;
                mLongClickDelta = 0;
                if (mTimeCont != null)
                {

                    mTimeCont.UnRegisterUpdate(TimedLongPressed);

                }
            }
        }
        /// <summary>
        /// Any non-zero drag delta during the press marks it as dragged. The flag is reset only by
        /// the next press or release in OnLongPressed.
        /// </summary>
        static void OnDragHandle(GameObject _go, Vector2 _delta)
        {
            if (_delta != Vector2.zero)
            {
                mLongClickDraged = true;
            }
        }
        /// <summary>
        /// A plain portrait without stars, level or type badge. Unlike GetUnitIconImage, the click
        /// listener is always attached, even with a null _delegate, which UnitIconClick tolerates.
        /// Scaling uses SetWHScale instead of a transform scale.
        /// </summary>
        public static RgContainer GetUserIconImage(RDUnit unit, RgContainer parent, float x = 0, float y = 0, int depth = 1, float scale = 1, int drag = 0, MDele.MCallback _delegate = null)
        {
            RgContainer rCont = RgCreator.CreateContainer(parent, "mItem", x, y, depth);
            rCont.SetWHScale(scale);
            //宽高比适配
            RgSprite bg = null;

            bg = RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", "head_bg", 0, 0, 0);

            // The drag modes match GetUnitIconTwo: 1 and 2 use parent.parent, 3 uses
            // parent.parent.parent.
            if (drag == 1) // 宠物栏拖动
            {
                bg.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Horizontal, 100, UIScrollView.DragEffect.MomentumAndSpring);
            }
            else if (drag == 2)// 宠物合成拖动
            {
                bg.SetDragScroll(parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
            }
            else if (drag == 3)
            {
                bg.SetDragScroll(parent.parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
            }
            bg.SetWH(93, 93);
            List<object> param = new List<object>();
            param.Add(_delegate);

            UIEventListener iconListener = bg.GetEventLis(false, true);
            iconListener.parameter = param;
            iconListener.onClick += UnitIconClick;

            if (unit != null)
            {
                KeyValuePair<string, string> iconInfo = UtilItem.GetUnitIconInfo(unit);
                RgSprite icon = RgCreator.CreateSprite(rCont, iconInfo.Value, iconInfo.Key, 0, 0, 1);
                icon.SetWH(79, 79);
                string iconLayer = "head_frame";
                if (unit.kindFunc == Cf.AtkOrDef.Material)
                {
                    iconLayer = "frame_white";
                }
                RgSprite layer = RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", iconLayer, 0, 0, 2);
                if (unit.kindFunc == Cf.AtkOrDef.Material)
                {
                    layer.SetColor(0x7DD632FF);
                }
            }
            return rCont;
        }

        /// <summary>
        /// A portrait with the type badge but no stars or level. The click listener is attached
        /// only when _delegate is non-null. Both drag modes scroll on parent.parent.parent and
        /// differ only in direction.
        /// </summary>
        public static RgContainer GetUnitIconImage(RDUnit unit, RgContainer parent, float x = 0, float y = 0, int depth = 1, float scale = 1, int drag = 0, MDele.MCallback _delegate = null, UIScrollBar _uiScrollBar = null, bool _click = true)
        {
            RgContainer rCont = RgCreator.CreateContainer(parent, "mItem", x, y, depth);
            rCont.SetScale(new Vector3(scale, scale, scale));
            RgSprite bg = RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", "head_bg", 0, 0, 0);
            if (drag == 1) // 宠物栏拖动
            {
                bg.SetDragScroll(parent.parent.parent.tf, UIScrollView.Movement.Horizontal, 100, UIScrollView.DragEffect.MomentumAndSpring, _uiScrollBar);
            }
            else if (drag == 2)// 宠物合成多个拖动
            {
                bg.SetDragScroll(parent.parent.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring, _uiScrollBar);
            }

            if (_delegate != null)
            {
                List<object> param = new List<object>();
                param.Add(_delegate);

                UIEventListener iconListener = bg.GetEventLis(false, true);
                iconListener.parameter = param;
                iconListener.onClick += UnitIconClick;
            }



            if (unit != null)
            {
                KeyValuePair<string, string> iconInfo = UtilItem.GetUnitIconInfo(unit);
                RgSprite icon = RgCreator.CreateSprite(rCont, iconInfo.Value, iconInfo.Key, 0, 0, 1);
                icon.SetWH(79, 79);
                string iconLayer = "head_frame";
                if (unit.kindFunc == Cf.AtkOrDef.Material)
                {
                    iconLayer = "frame_white";
                }
                RgSprite layer = RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", iconLayer, 0, 0, 2);
                if (unit.kindFunc == Cf.AtkOrDef.Material)
                {
                    layer.SetColor(0x7DD632FF);
                }
                string namesSprite = string.Empty;
                namesSprite = "pet_type_" + (int)unit.kindFunc;

                if (!string.IsNullOrEmpty(namesSprite))
                {
                    RgCreator.CreateSprite(rCont, "internalNGUI/Atlas/Base/Base", namesSprite, 31.0f, 27.5f, 12).SetScale(0.9f);
                }

            }
            return rCont;
        }


        //资源Icon
        public static RgLabel GetResourceIcon(RgContainer _parent, float _x, float _y, int _depth, Cf.ItemKindEnum _kind, Vector3 _worldPos = default(Vector3), bool _anim = false)
        {
            // dCub.p and dCub.pp are parsed as "current/max" strings up front for every kind, so a
            // malformed value throws even when _kind is Gem or Gold.
            string[] cubNum = Dt.inst.dCub.p.Split('/');
            int curCubNum = int.Parse(cubNum[0]);
            int maxCubNum = int.Parse(cubNum[1]);
            string[] cupCubNum = Dt.inst.dCub.pp.Split('/');
            int pkCurCubNum = int.Parse(cupCubNum[0]);
            int pkMaxCubNum = int.Parse(cupCubNum[1]);
            int idx = 0;
            string num = string.Empty;

            // Each kind maps to an icon id and the text to show, e.g. Power with p = "12/40" gives
            // idx 2003 and text "12/40". An unlisted kind leaves idx 0 and empty text.
            switch (_kind)
            {
                case Cf.ItemKindEnum.Gem:
                    idx = 2001;
                    num = Dt.inst.dCub.g + string.Empty;
                    break;
                case Cf.ItemKindEnum.Gold:
                    idx = 2002;
                    num = Dt.inst.dCub.s + string.Empty;
                    break;
                case Cf.ItemKindEnum.Power:
                    idx = 2003;
                    num = curCubNum + "/" + maxCubNum;
                    break;
                case Cf.ItemKindEnum.PVPPower:
                    idx = 2004;
                    num = pkCurCubNum + "/" + pkMaxCubNum;
                    break;
                case Cf.ItemKindEnum.Honor:
                    idx = 2006;
                    num = Dt.inst.dCub.aglory + string.Empty;
                    break;
                default:
                    break;

            }

            RgContainer tCont = RgCreator.CreateContainer(_parent, "tCont", _x, _y, _depth);
            RgSprite icon = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", "status_bg", 0f, 0f, 1);
            RgSprite sprite = RgCreator.CreateSprite(tCont, "internalNGUI/Atlas/Base/Base", UtilUI.GetPngByIdSmall(idx), -60f, 2f, 2);
            sprite.SetScale(0.5f);
            // The label is right-pivoted at x 63 and capped at 98 wide with ShrinkContent, so long
            // numbers shrink instead of running past the icon. The label, not the container, is
            // returned so callers can update the number later.
            RgLabel vLabel = RgCreator.CreateText(tCont, "NGUI/Font/num", num, 63, 0, 2, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
            vLabel.SetOutline(Color.black, 1, 1);
            vLabel.SetMaxWidth(98);
            vLabel.Overflow = UILabel.Overflow.ShrinkContent;

            return vLabel;
        }

        //资源获得动画
        public static void ShowAddDrop(RgContainer _parent, RgContainer _cont, RgSprite _toSprite, RgLabel _numLabel, Vector3 _worldPos, string dropIconName, int addNum)
        {
            // The world position is projected through the scene camera to screen space, then
            // converted into _parent's local pixel space, so the drop icon starts where the world
            // object appears on screen.
            Vector2 vec = Cam.instance.cameraScene.WorldToScreenPoint(_worldPos);  //两个摄像机 坐标转换
            Vector2 vec1 = NGUIMath.ScreenToPixels(vec, _parent.tf);
            RgSprite dropIcon = RgCreator.CreateSprite(_parent, "internalNGUI/Atlas/Base/Base", dropIconName, vec1.x, vec1.y, 0);
            dropIcon.SetWH(32, 32);
            // The icon tweens over 1 toward a point 70 left of _cont's position, which lines up
            // with the resource icon's offset inside that container.
            TweenPosition tweenPos = dropIcon.SetTweenTowardPos(_cont.X - 70f, _cont.Y, 1, UITweener.Style.Once);
            RgView.SetTweenMethod(tweenPos, UITweener.Method.EaseIn);
            EventDelegate.Add(tweenPos.onFinished, () =>
            {
                dropIcon = UtilG.Destory(dropIcon);
                UtilUI.ScalePingPangOnce(_toSprite, 1.4f, 0.1f, 0.2f, 0.4f);
                // On finish, addNum is added to the label's current text, so the label must hold a
                // plain integer; a "cur/max" text would make int.Parse throw. Example: text "150"
                // with addNum 20 becomes "170".
                _numLabel.Text = (int.Parse(_numLabel.Text) + addNum) + string.Empty;
                UtilUI.ScalePingPangOnce(_numLabel, 1.8f, 0.1f, 0.2f, 1);
            }, true);

        }

        //体力属性窗口
        public static RgContainer GetPowerResource(RgContainer _parent, float _x, float _y, int _depth, bool _postion = true)
        {
            // Both power pairs are parsed from "current/max" strings. dCub.t and dCub.pt are
            // passed to CountDown as seconds remaining, because it splits them into minutes and
            // seconds.
            string[] cubNum = Dt.inst.dCub.p.Split('/');
            int curCubNum = int.Parse(cubNum[0]);
            int maxCubNum = int.Parse(cubNum[1]);
            int mLeftCub = Dt.inst.dCub.t;
            string[] cupCubNum = Dt.inst.dCub.pp.Split('/');
            int pkCurCubNum = int.Parse(cupCubNum[0]);
            int pkMaxCubNum = int.Parse(cupCubNum[1]);
            int pkLeftCub = Dt.inst.dCub.pt;

            RgSprite up = null;

            RgContainer powerCont = RgCreator.CreateContainer(_parent, "tCont", _x, _y, _depth);
            RgContainer countDown = RgCreator.CreateContainer(powerCont, "tCont", 0, 0);
            int vx = 0;
            int vy = 0;
            int px = 0;
            int py = 0;
            int tx_ = 0;
            int ty_ = 0;
            int bx = 0;
            int by = 0;

            // _postion picks between two layouts. In the first, the two stat rows sit side by side
            // with their timer labels at the countdown origin. In the second, the rows are
            // stacked, the timers sit to the right, and a third row is added below. The sprite
            // named up is nearly transparent (alpha 0.01) and serves as the click area over the
            // panel.
            if (_postion)
            {
                vx = 0;
                vy = 20;
                px = -92;
                py = 20;
                up = RgCreator.CreateSprite(powerCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 0);
                up.SetWH(165, 70);
                up.SetAlpha(0.01f);
            }
            else
            {
                vx = -80;
                vy = 0;
                px = -80;
                py = -45;
                tx_ = 70;
                ty_ = 0;
                bx = 70;
                by = -45;
                up = RgCreator.CreateSprite(powerCont, "internalNGUI/Atlas/Base/Base", "bg_white", -85, -45, 0);
                up.SetWH(163, 147);
                up.SetAlpha(0.01f);
            }
            //上限
            RgContainer vCont = RgCreator.CreateContainer(powerCont, "tPower", vx, vy, 0);
            RgSprite vPowerIcon = RgCreator.CreateSprite(vCont, "internalNGUI/Atlas/Base/Base", "status_bg", 0, 0, 0);
            RgSprite vSprite = RgCreator.CreateSprite(vCont, "internalNGUI/Atlas/Base/Base", UtilUI.GetPngByIdSmall(2003), -64, 0, 1);
            vSprite.SetWHScale(0.65f);
            RgLabel vLabel = RgCreator.CreateText(vCont, "NGUI/Font/num", curCubNum + "/" + maxCubNum, 54, -2, 2, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
            vLabel.SetOutline(Color.black, 1, 1);
            RgLabel timeLabel = RgCreator.CreateText(countDown, "NGUI/Font/num", "00:00", tx_, ty_, 2, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
            timeLabel.SetColor(0xFFEF03FF);
            timeLabel.SetOutline(Color.black, 1, 1);
            // Each resource gets its own recurring countdown registered on _parent, not on
            // powerCont. The 5 is the refill period in minutes that CountDown restarts from after
            // each unit.
            CountDown(_parent, mLeftCub, 5, curCubNum, maxCubNum, timeLabel, vLabel, Cf.ItemKindEnum.Power);
            //PK
            RgContainer pCont = RgCreator.CreateContainer(powerCont, "tPk", px, py, 0);
            RgSprite pkPowerIcon = RgCreator.CreateSprite(pCont, "internalNGUI/Atlas/Base/Base", "status_bg", 0, 0, 0);
            RgSprite pSprite = RgCreator.CreateSprite(pCont, "internalNGUI/Atlas/Base/Base", UtilUI.GetPngByIdSmall(2004), -64, 0, 1);
            pSprite.SetWHScale(0.65f);
            RgLabel pLabel = RgCreator.CreateText(pCont, "NGUI/Font/num", pkCurCubNum + "/" + pkMaxCubNum, 54, -2, 2, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
            pLabel.SetOutline(Color.black, 1, 1);
            RgLabel pktimeLabel = RgCreator.CreateText(countDown, "NGUI/Font/num", "00:00", bx, by, 2, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
            pktimeLabel.SetColor(0xFFEF03FF);
            pktimeLabel.SetOutline(Color.black, 1, 1);
            CountDown(_parent, pkLeftCub, 5, pkCurCubNum, pkMaxCubNum, pktimeLabel, pLabel, Cf.ItemKindEnum.PVPPower);
            if (!_postion)
            {
                RgContainer tSaodangCont = RgCreator.CreateContainer(powerCont, "tSaodangCont", -80, -90, 0);
                RgSprite tSaodangIconsSprite = RgCreator.CreateSprite(tSaodangCont, "internalNGUI/Atlas/Base/Base", "status_bg", 0, 0, 0);
                RgSprite tSaodangSprite = RgCreator.CreateSprite(tSaodangCont, "internalNGUI/Atlas/IconItem/IconItem", "icon_award_40004", -64, 0, 1);
                tSaodangSprite.SetScale(0.6f);
                RgLabel tSaodangLabel = RgCreator.CreateText(tSaodangCont, "NGUI/Font/num", "" + Dt.inst.dCub.clean, 54, 0, 2, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
            }


            // Clicking the click area toggles the countDown container, which holds only the two
            // timer labels. The stat rows stay visible.
            UIEventListener vLis = up.GetEventLis(false, false);
            vLis.parameter = countDown;
            vLis.onClick += ClickDisappear;
            // Initial visibility follows the shared static flag, so a panel rebuilt after the user
            // hid the timers starts with them hidden.
            if (disappear)
            {
                countDown.active = true;
                disappear = true;
            }
            else
            {
                countDown.active = false;
                disappear = false;
            }
            return powerCont;
        }

        /// <summary>
        /// Toggles according to the static flag rather than the container's current active state.
        /// Each panel whose countDown container was hidden or shown some other way goes out of step
        /// with the flag.
        /// </summary>
        public static void ClickDisappear(GameObject _obj)
        {
            RgContainer cont = (RgContainer)RgView.GetListener(_obj).parameter;

            if (disappear)
            {
                if (cont != null) cont.active = false;
                if (cont != null) cont.active = false;
                disappear = false;
            }
            else
            {
                if (cont != null) cont.active = true;
                if (cont != null) cont.active = true;
                disappear = true;
            }
        }
        /// <summary>
        /// 自动增加道具数量时间的方法
        /// </summary>
        /// <param name="_parent">挂载容器</param>
        /// <param name="_curTime">当前剩余时间</param>
        /// <param name="_maxTime">最大时间</param>
        /// <param name="_curNum">当前数量</param>
        /// <param name="_maxNum">最大数量</param>
        /// <param name="_timeLabel">更新时间Label</param>
        /// <param name="_numLabel">更新数量Label</param>
        public static MDele.MCallback CountDown(RgContainer _parent, int _curTime, int _maxTime, int _curNum, int _maxNum, RgLabel _timeLabel, RgLabel _numLabel, Cf.ItemKindEnum _kind)
        {
            // Returns null when _curTime is 0, and then only clears the time label. Otherwise it
            // returns the callback whether or not it was registered.
            MDele.MCallback _call = null;
            if (_curTime == 0)
            {
                if (_timeLabel != null)
                {
                    _timeLabel.Text = string.Empty;
                }
            }
            else
            {

                // _curTime is seconds remaining, e.g. 125 gives m 2 and s 5. m, s, sStr, mStr and
                // _curNum are captured by the closure and change across ticks; the caller's own
                // counts are not updated.
                int m = _curTime / 60;
                int s = _curTime % 60;
                string sStr = "00";
                string mStr = "00";
                _call = () =>
                {
                    // With no time label the callback unregisters itself but still finishes this
                    // tick, so the number label may still be updated once.
                    if (_timeLabel == null)
                    {
                        _parent.UnRegisterTimedUpdate(_call);
                    }


                    // Trace with m 0, s 0: _curNum goes up by one and the count label is
                    // refreshed, "00:00" is shown, and s becomes -1. On the next tick the branch
                    // below restarts at _maxTime-1 minutes and 59 seconds, e.g. "04:59" for
                    // _maxTime 5.
                    if (m == 0 && s == 0)
                    {
                        _curNum += 1;

                        if (_numLabel != null)
                        {
                            _numLabel.Text = _curNum + "/" + _maxNum;
                        }
                    }
                    else if (m == 0 && s < 0)
                    {
                        m = _maxTime - 1;
                        s = 59;
                    }

                    // Borrowing a minute: after "02:00" has shown, s is -1, so the next tick shows
                    // "01:59".
                    if (s < 0)
                    {
                        m--;

                        s = 59;
                    }
                    if (s < 10)
                    {
                        sStr = "0" + s;
                    }
                    else
                    {
                        sStr = string.Empty + s;
                    }

                    if (m < 10)
                    {
                        mStr = "0" + m;
                    }
                    else
                    {
                        mStr = string.Empty + m;
                    }
                    if (_timeLabel != null)
                    {
                        _timeLabel.Text = mStr + ":" + sStr;
                    }


                    // s is decremented after display, so each tick shows the value computed before
                    // this step.
                    s--;

                    // The countdown stops once the count reaches the maximum, clearing the time
                    // label. It is only registered at all while _curNum is below _maxNum.
                    if (_curNum >= _maxNum)
                    {
                        if (_timeLabel != null)
                        {
                            _timeLabel.Text = string.Empty;
                        }
                        _parent.UnRegisterTimedUpdate(_call);
                    }
                };
                if (_curNum < _maxNum)
                {
                    // It repeats at an interval of 1, with each tick counting down one second.
                    _parent.RegisterTimedUpdate(_call, 1f, false);
                }

            }

            return _call;
        }

        //队伍编成人物穿帮对话框
        public static RgContainer CreatePanelBg(RgContainer _parent, float _x, float _y, int _depth)
        {
            // Builds a dialog backdrop: a full portrait texture, a name flag and a text frame,
            // plus two label lines. Each label's max width is 25, equal to its font size, so the
            // text wraps into a narrow column.
            RgContainer bg = RgCreator.CreateContainer(_parent, "tBg", _x, _y, _depth);
            RgTexture figure = RgCreator.CreateTexture(bg, "internalNGUI/Textures/pingchenglisansi", "pingchenglisansi", 0, 0, 0, UIWidget.Pivot.Center);
            RgSprite nameFlag = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Base/Base", "bg_55", -59.3f, 235f, 1, UIWidget.Pivot.Center, 0);
            RgSprite textFrame = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Base/Base", "bg_54", 261.7f, -78, 1, UIWidget.Pivot.Center, 0);
            RgSprite text = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Text/Text", "pingchenglisansi", 261.7f, -78, 4, UIWidget.Pivot.Center, 0);
            RgLabel name = RgCreator.CreateText(bg, "大丈夫です，壊れませ", -59, 235, 3, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
            name.SetMaxWidth(25);
            RgLabel dec = RgCreator.CreateText(bg, "んから。", -95, 310, 3, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
            dec.SetMaxWidth(25);
            return bg;
        }
        /// <summary>
        /// Same layout as CreatePanelBg without the name flag or labels. The portrait is shifted to
        /// (80,70), and the dialogue is a pre-rendered sprite from the Text atlas placed over the
        /// frame at (261.7,-78).
        /// </summary>
        public static RgContainer CreatePanelBgLiuli(RgContainer _parent, float _x, float _y, int _depth)
        {
            RgContainer bg = RgCreator.CreateContainer(_parent, "tBg", _x, _y, _depth);
            RgTexture figure = RgCreator.CreateTexture(bg, "internalNGUI/Textures/liuli", "liuli", 80, 70, 0, UIWidget.Pivot.Center);
            RgSprite textFrame = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Base/Base", "bg_54", 261.7f, -78, 1, UIWidget.Pivot.Center);
            RgSprite text = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Text/Text", "liuli", 261.7f, -78, 4, UIWidget.Pivot.Center);
            return bg;
        }
        /// <summary>
        /// Same layout as CreatePanelBgLiuli, with a different portrait texture and text sprite.
        /// </summary>
        public static RgContainer CreatePanelBgWomen(RgContainer _parent, float _x, float _y, int _depth)
        {
            RgContainer bg = RgCreator.CreateContainer(_parent, "tBg", _x, _y, _depth);
            RgTexture figure = RgCreator.CreateTexture(bg, "internalNGUI/Textures/jujiuwulaobanniang", "jujiuwulaobanniang", 80, 70, 0, UIWidget.Pivot.Center);
            RgSprite textFrame = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Base/Base", "bg_54", 261.7f, -78, 1, UIWidget.Pivot.Center);
            RgSprite text = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Text/Text", "hezi", 261.7f, -78, 4, UIWidget.Pivot.Center);
            return bg;
        }
        /// <summary>
        /// Same layout as CreatePanelBgLiuli, with a different portrait texture and text sprite.
        /// </summary>
        public static RgContainer CreatePanelBgBeimihu(RgContainer _parent, float _x, float _y, int _depth)
        {
            RgContainer bg = RgCreator.CreateContainer(_parent, "tBg", _x, _y, _depth);
            RgTexture figure = RgCreator.CreateTexture(bg, "internalNGUI/Textures/xuyuanchinvshen", "xuyuanchinvshen", 80, 70, 0, UIWidget.Pivot.Center);
            RgSprite textFrame = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Base/Base", "bg_54", 261.7f, -78, 1, UIWidget.Pivot.Center);
            RgSprite text = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Text/Text", "beimihu", 261.7f, -78, 4, UIWidget.Pivot.Center);
            return bg;
        }
        /// <summary>
        /// Same layout as CreatePanelBgLiuli, with the portrait and text sprite sharing one asset
        /// name.
        /// </summary>
        public static RgContainer CreatePanelBgLingyin(RgContainer _parent, float _x, float _y, int _depth)
        {
            RgContainer bg = RgCreator.CreateContainer(_parent, "tBg", _x, _y, _depth);
            RgTexture figure = RgCreator.CreateTexture(bg, "internalNGUI/Textures/yushenzilingyin", "yushenzilingyin", 80, 70, 0, UIWidget.Pivot.Center);
            RgSprite textFrame = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Base/Base", "bg_54", 261.7f, -78, 1, UIWidget.Pivot.Center);
            RgSprite text = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Text/Text", "yushenzilingyin", 261.7f, -78, 4, UIWidget.Pivot.Center);
            return bg;
        }
        /// <summary>
        /// Same layout as CreatePanelBgLingyin, with a different asset name for both the portrait
        /// and the text sprite.
        /// </summary>
        public static RgContainer CreatePanelBgJingyin(RgContainer _parent, float _x, float _y, int _depth)
        {
            RgContainer bg = RgCreator.CreateContainer(_parent, "tBg", _x, _y, _depth);
            RgTexture figure = RgCreator.CreateTexture(bg, "internalNGUI/Textures/yushenzijingyin", "yushenzijingyin", 80, 70, 0, UIWidget.Pivot.Center);
            RgSprite textFrame = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Base/Base", "bg_54", 261.7f, -78, 1, UIWidget.Pivot.Center);
            RgSprite text = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Text/Text", "yushenzijingyin", 261.7f, -78, 4, UIWidget.Pivot.Center);
            return bg;
        }
        /// <summary>
        /// This portrait loads from the externalNGUI path, not internalNGUI. The two frames hold
        /// live labels instead of text sprites, each 25 wide with 5 of line spacing, so the names
        /// stack into narrow white columns.
        /// </summary>
        public static RgContainer CreatePanelBgShuangzi(RgContainer _parent, float _x, float _y, int _depth)
        {
            RgContainer bg = RgCreator.CreateContainer(_parent, "tBg", _x, _y, _depth);
            RgTexture figure = RgCreator.CreateTexture(bg, "externalNGUI/Textures/julingtashuangzi", "julingtashuangzi", 80, 70, 0, UIWidget.Pivot.Center);
            RgSprite nameFlag = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Base/Base", "bg_54", -121, 273, 1, UIWidget.Pivot.Center);
            RgLabel nameB = RgCreator.CreateText(bg, "御神子鏡音", -121, 273, 4, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
            nameB.SetMaxWidth(25);
            nameB.SpacingY = 5;
            nameB.SetColor(Color.white);
            RgSprite textFrame = RgCreator.CreateSprite(bg, "internalNGUI/Atlas/Base/Base", "bg_54", 261.7f, -78, 1, UIWidget.Pivot.Center);
            RgLabel name = RgCreator.CreateText(bg, "御神子鈴音", 261.7f, -78, 4, 25, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
            name.SetMaxWidth(25);
            name.SpacingY = 5;
            name.SetColor(Color.white);
            return bg;
        }
        //技能框
        public static RgContainer SkillFightCont2(RDSkill _skill, RgContainer _parent, float _x, float _y, int depth = 0, UIEventListener.BoolDelegate func1 = null, object _param = null, bool _flag = true)
        {
            // Builds a skill tile for combat. The level label reads "Lv. n", and the type label
            // sits at y -50. The skill icon receives onPress, not onClick.
            RgContainer SkillCont = RgCreator.CreateContainer(_parent, "tSkill", _x, _y, depth);
            RgLabel lvLabel = RgCreator.CreateText(SkillCont, "Lv. " + _skill.lv, 31, -27, 3, 20, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
            lvLabel.SetOutline(Color.black, 1, 1);

            // Leader skills show no level. For other kinds, a level below 1 is displayed as "Lv.
            // 1".
            if (_skill.kind == RDSkill.Kind.Leader)
            {
                lvLabel.Text = string.Empty;
            }
            else
            {
                if (_skill.lv < 1)
                {
                    lvLabel.Text = "Lv. 1";
                }
            }

            if (_flag)
            {
                string typeName = string.Empty;
                if (_skill.kind == RDSkill.Kind.Passivity)
                {
                    typeName = "被動技能";
                }
                else if (_skill.kind == RDSkill.Kind.Leader)
                {
                    typeName = "領袖技能";
                }
                if (!string.IsNullOrEmpty(typeName))
                {
                    RgLabel kindLabel = RgCreator.CreateText(SkillCont, typeName, 0, -50, 2, 18, UIWidget.Pivot.Center, 0, 0xFFFFFFFF);
                }
            }
            RgSprite spriteFrame = RgCreator.CreateSprite(SkillCont, "internalNGUI/Atlas/Base/Base", "head_frame", 0, 0, 2);
            RgTexture skillIcon = RgCreator.CreateTexture(SkillCont, "internalNGUI/Textures/Skill/icon_" + _skill.id, "icon_" + _skill.id, 0, 0, 1);
            // CreateTexture can return null when the skill texture is missing. The tile is then
            // returned with its labels and frame but no listener.
            if (skillIcon == null)
            {
                return SkillCont;
            }
            UIEventListener iconLis = skillIcon.GetEventLis(false, true);
            if (_param != null)
            {
                iconLis.parameter = _param;
            }
            // func1 is added even when null; in C# adding null to a delegate leaves it unchanged,
            // so no handler runs.
            iconLis.onPress += func1;
            return SkillCont;
        }
        /// <summary>
        /// 技能框
        /// </summary>
        /// <param name="_parent">容器</param>
        /// <param name="_skill">技能</param>
        /// <param name="_x">X</param>
        /// <param name="_y">Y</param>
        /// <param name="_depth">深度</param>
        /// <param name="_func">回调</param>
        /// <param name="_param">父类参数</param>
        /// <param name="_lv">是否显示等级</param>
        /// <param name="_flag">是否显示类型</param>
        public static RgContainer SkillCont(RgContainer _parent, RDSkill _skill, float _x = 0, float _y = 0, int _depth = 0, UIEventListener.VoidDelegate _func = null, object _param = null, bool _lv = true, bool _flag = true)
        {
            // Like SkillFightCont2, but the level is a bare number in the num font and can be
            // hidden with _lv. Here the type label is at y -60 and the frame at depth 3.
            RgContainer SkillCont = RgCreator.CreateContainer(_parent, "tSkillCont", _x, _y, _depth);
            if (_lv)
            {
                RgLabel lvLabel = RgCreator.CreateText(SkillCont, "NGUI/Font/num", "" + _skill.lv, 31, -27, 3, 20, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
                lvLabel.SetOutline(Color.black, 1, 1);
                // A level below 1 is shown as "1", matching the "Lv. 1" floor in SkillFightCont2;
                // Leader skills keep their number here.
                if (_skill.lv < 1)
                {
                    lvLabel.Text = "1";
                }
            }
            if (_flag)
            {
                string typeName = string.Empty;
                if (_skill.kind == RDSkill.Kind.Passivity)
                {
                    typeName = "被動技能";
                }
                else if (_skill.kind == RDSkill.Kind.Leader)
                {
                    typeName = "領袖技能";
                }
                if (!string.IsNullOrEmpty(typeName))
                {
                    RgLabel kindLabel = RgCreator.CreateText(SkillCont, typeName, 0, -60, 2, 18, UIWidget.Pivot.Center, 0, 0xFFFFFFFF);
                }
            }
            RgSprite spriteFrame = RgCreator.CreateSprite(SkillCont, "internalNGUI/Atlas/Base/Base", "head_frame", 0, 0, 3);
            RgTexture skillIcon = RgCreator.CreateTexture(SkillCont, "internalNGUI/Textures/Skill/icon_" + _skill.id, "icon_" + _skill.id, 0, 0, 1);
            if (skillIcon == null)
            {
                return SkillCont;
            }
            // Unlike SkillFightCont2, both listener flags are false and the handler is attached to
            // onClick.
            UIEventListener iconLis = skillIcon.GetEventLis(false, false);
            if (_param != null)
            {
                iconLis.parameter = _param;
            }
            iconLis.onClick += _func;
            return SkillCont;
        }
    }
}

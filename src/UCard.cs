/*
 * Drives one skill card in the battle menu, from its appearance through selection and play to its
 * removal when the owning unit dies. Create ties the card to its owner's death event, ShowCardView
 * builds the view in two stages, and DectectMove then polls every frame to decide whether a drag
 * or click plays the card. Playing requires all four mEnabledBy flags to be true and the skill's
 * CheckCanThrow to pass. After that, DragValid starts a 0.2 s spin and DragComplete flies the card
 * to its owner and hands it to policyCardUser and the unit. The nested ParticleCtrl owns the glow
 * shown while the card is pressed or selected.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	/// <summary>
	/// Instances come only from Create, since the constructor is private; every path that plays the
	/// card goes through policyCardUser.OnCardAfterUse and the owner's StartReciveSkillCard.
	/// </summary>
	public class UCard
	{
		// 状态
		public enum StateEnum
		{
			Undefined = 0,
			InLib,                                      // 在牌库中
			InMenuReady,                                // 在速度菜单中,可用
			InMenuNotReady,                             // 在速度菜单中,不可用(出牌动画中)
			InUsing,                                    // 正在生效中
			BeenUsed,                                   // 已生效
		};
		/// <summary>
		/// ShowCardView sets InMenuNotReady and ShowCardViewPrivate sets InMenuReady;
		/// SetDestoryCardByDeath reads this to pick the death animation.
		/// </summary>
		private StateEnum mCardState = StateEnum.InLib;

		private UMain mRt;
		private UMenu mMenu;
		private World mWorld;

		public Unit owner;			// 卡牌持有者
		public Skill dSkill;		// 卡牌技能
		public RgContainer parentView;
		public RgContainer cardView;
		public RgContainer subCardView;
		RgSprite mCardBg;
		RgTexture mCardHeadIcon;
		RgSprite mDisActiveCover;

		/// <summary>
		/// Rest position of subCardView inside cardView; selection lifts it 25 above this, and the
		/// death animation moves it to 10 above and then 30 below.
		/// </summary>
		public Vector2 subCardViewSrcPos = new Vector2( 0, -12f );
		/// <summary>
		/// Cleared when the spin after a valid drag ends, so DectectMove can never play the same
		/// card twice.
		/// </summary>
		private bool mEnabledByDrag = true;
		/// <summary>
		/// Set by SetEnabledByPower.
		/// </summary>
		private bool mEnabledByPower = true;
		/// <summary>
		/// False while SetLockedWhenSameUnit's countdown runs.
		/// </summary>
		private bool mEnabledByCoveredBySameUnit = true;
		/// <summary>
		/// Cleared for good in SetDestoryCardByDeath.
		/// </summary>
		private bool mEnabledByLive = true;

		/// <summary>
		/// Counts unscaled time down from 0.2 in DectectMove; reaching zero triggers DragComplete.
		/// </summary>
		float mDragValidTime = 0;				// 拖动有效后的定时器
		bool mStatePressed = false;				// 卡牌按下状态
		bool mStateDragValid = false;			// 卡牌拖动有效
		bool mStateRoting = false;				// 卡牌转动中
		/// <summary>
		/// One-frame request from a click or the AI; DectectMove consumes it and clears it at the
		/// end of every poll.
		/// </summary>
		bool mStateDirectThrowByClick = false;
		/// <summary>
		/// True while the random click-throw tween runs; DectectMove holds the spin countdown until
		/// it ends.
		/// </summary>
		bool mStateInThrowOutByClick = false;

		// 摇晃参数
		float mShakeMin = 0;
		/// <summary>
		/// Current shake range and per-cycle attenuation range; SetShakeEffectPrivate lowers the
		/// range each cycle until mShakeMin goes negative.
		/// </summary>
		float mShakeMax = 0;
		float mShakeAttenMin = 0;
		float mShakeAttenMax = 0;
		RgTweenRotation mShakeTweenRot = null;
		/// <summary>
		/// Click timer and click count used by TimeOnClicked to tell a single click from a double
		/// click.
		/// </summary>
		float mTimeDeltaFromLastClick = 0;
		int mCounterClick = 0;

		/// <summary>
		/// Never reassigned, so drag distances are measured from (0,0,0) and snap-backs return the
		/// card there.
		/// </summary>
		Vector3 mSrcPos = new Vector3( 0, 0, 0 );
		GameObject mParticleGo;
		GameObject mPressedParticleGo;	// 按下粒子效果
		ParticleCtrl mParticleWhenSelected;	// 选中粒子效果
		/// <summary>
		/// Time held since the press; at 0.3 s the card description is shown.
		/// </summary>
		float mTimeDeltaAfterPressed = 0;	// 按下起的计时器
		RgSprite mCoverBySameUnit = null;
		public PolicyCardUser policyCardUser;

		public Dictionary<CardWeight.FactorEnum,CardWeight> weightDic = new Dictionary<CardWeight.FactorEnum, CardWeight>();
		public int idxInMenu;
				
		RgSprite mCastCardTip;     // 右下角提示（短咏唱）
		RgLabel mConsumptionTxt;   // 小卡牌左上角消耗数字
		
		// cons
		private UCard()
		{
		}

		/// <summary>
		/// Subscribing to the owner's death event means _char and its aUnit must be non-null here;
		/// the menu reference is cached once for all later delays and selection checks.
		/// </summary>
		public static UCard Create( PolicyCardUser _policyCardUse, Unit _char, Skill _skill )
		{
			UCard tCard = new UCard();
			tCard.policyCardUser = _policyCardUse;
			tCard.owner = _char;
			tCard.dSkill = _skill;

			tCard.owner.aUnit.eventDeath += tCard.OnUnitDeath;
			tCard.mMenu = UI.instance.uMain.uMenu;

			return tCard;
		}

		void Init()
		{
		}

		// 卡牌展示
		public void ShowCardView( RgContainer _parent, int _idxInMenu )
		{
			// The card stays NotReady until the delayed content below is built.
			mCardState = StateEnum.InMenuNotReady;

			parentView = _parent;
			idxInMenu = _idxInMenu;

			// Destroys any earlier view so repeated calls do not stack containers.
			cardView = UtilG.Destory<RgContainer>( cardView );
			cardView = RgCreator.CreateContainer( _parent, "cardView", 0, 0, 20 );
			cardView.SetScale( 0.8f );

			// 卡牌出现特效
			string tPath = "Effect/Rg/Prefab/card_release";
			GameObject tMafqrGo = Util3D.PlayParticleEffect( cardView.tf, tPath, new Vector3( 0, 0, 0 ), 3, 2 );
			tMafqrGo.transform.localScale = new Vector3( 1, 1, 1 );
			UtilG.SetTreeLayer( tMafqrGo.transform, "Layer_UI" );

			// 0.5秒后再显示卡牌内容
			cardView.RegisterDelay( delegate() {
				subCardView = RgCreator.CreateContainer( cardView, "subCardView", subCardViewSrcPos.x, subCardViewSrcPos.y, 0 );
				subCardView.SetScale(0.95f);
				ShowCardViewPrivate();
			}, 0.5f );
		}

		private void ShowCardViewPrivate()
		{
			// 头像
			KeyValuePair<String,String> tIconPack = UtilItem.GetFightUnitIconInfo( owner.dUnit.rdunit );
			mCardHeadIcon = RgCreator.CreateTexture( subCardView, tIconPack.Value, tIconPack.Key, 31, 21, 15, UIWidget.Pivot.Bottom );
			mCardHeadIcon.SetScale( 0.67f );

			// 卡牌背景
			mCardBg = RgCreator.CreateSprite( subCardView, "internalNGUI/Atlas/Fight/Fight", "skill_bg", 0, 7, 7, UIWidget.Pivot.Center, 0 );
			
			// 状态量锁定
			if( owner != null && owner.aUnit.mCurrentAttack != null )
			{
				Atk tAtk = owner.aUnit.mCurrentAttack;
				if( tAtk.skill.rdSkill.kind == RDSkill.Kind.Initiative )
				{
					SetLockedWhenSameUnit( tAtk.estimateTime );
				}
			}
			
			// 技能图标
			RgTexture tIcon = RgCreator.CreateTexture( subCardView, "internalNGUI/Textures/Skill/icon_" + dSkill.rdSkill.id, "icon_" + dSkill.rdSkill.id, -2, -9, -50, UIWidget.Pivot.Center );
			tIcon.SetWH( 85, 85 );
			// 单体群体
			string tTgtRange = string.Empty;
			// AttackRange selects one of two fixed sprites.
			if( dSkill.rdSkill.AttackRange() == true )
			{
				tTgtRange = "qun";
			}
			else
			{
				tTgtRange = "dan";
			}
			RgSprite tPic = RgCreator.CreateSprite( subCardView, "internalNGUI/Atlas/Text/Text", tTgtRange, -28, -36, 9, UIWidget.Pivot.Center, 0 );
			// spell-职业攻击方式,物理或魔法
			string tSpellStyle = string.Empty;
			// Only styles 1 and 2 have a sprite; any other value draws nothing.
			if( dSkill.rdSkill.AttackStyle() == 1 )
			{
				tSpellStyle = "gong";
			}
			else if( dSkill.rdSkill.AttackStyle() == 2 )
			{
				tSpellStyle = "liao";
			}
			if( string.IsNullOrEmpty( tSpellStyle ) == false )
			{
				RgSprite tSpellPic = RgCreator.CreateSprite( subCardView, "internalNGUI/Atlas/Text/Text", tSpellStyle, 23, -36, 9, UIWidget.Pivot.Center, 0 );
			}
			// 技能类型——状态量组
			List<int> tBuffStyleList = new List<int>();
			tBuffStyleList = dSkill.rdSkill.SkillBuffStyle();
			if( tBuffStyleList != null )
			{
				int tIntervalCount = 0;
				for( int i = 0; i < tBuffStyleList.Count; i++ )
				{
					// Only values 1 to 4 draw a badge, each 26 further left than the last: for
					// badges 1, 3 and 4 the x positions are 38, 12 and -14, because skipped values
					// do not advance tIntervalCount.
					if( tBuffStyleList[i] > 0 && tBuffStyleList[i] < 5 )
					{
						RgSprite tSkillStyleBg = RgCreator.CreateSprite( subCardView, "internalNGUI/Atlas/Fight/Fight", "skill _style_" + tBuffStyleList[i],
						                                                38 - 26 * tIntervalCount, -63.4f, 9, UIWidget.Pivot.Center, 0 );
						tSkillStyleBg.SetScale( 0.8f);

						tIntervalCount++;				
					}
				}
			}
			
			// Shows the skill's base consumption; SetShowByPower overwrites it later.
			mConsumptionTxt = RgCreator.CreateText( subCardView, "NGUI/Font/num", dSkill.rdSkill.consumption + string.Empty, -38, 61.7f, 9, 35 );
			mConsumptionTxt.SetOutline( Color.black, 1, 1 );
			
			Cf.MapOrCityEnum tMapOrCity = Dt.inst.mapOrCity;

			// 鼠标拖动处理 begin
			UIEventListener tLis = null;
			// Press and click go to PressCard and ClickCard, while SetDrag moves cardView rather
			// than the background sprite, which is why DectectMove reads cardView's position.
			tLis = mCardBg.GetEventLis( false );
			tLis.onPress += PressCard;
			tLis.onClick += ClickCard;

			mCardBg.SetDrag( cardView.tf, new Vector3(1,1,0), 20, true, UIDragObject.DragEffect.MomentumAndSpring );

			// 鼠标拖动处理 end

			if( tLis != null )
			{
				tLis.enabled = true;
			}

			// Marked Ready only after input is wired.
			mCardState = StateEnum.InMenuReady;

			UtilUI.SetPound( subCardView.go );

			string tParticleName = "ui_biankuang01_lan";
			// The element picks the glow prefab; an unlisted element is logged and keeps the first
			// default.
			switch( dSkill.rdSkill.element )
			{
			case Cf.ElementEnum.Water :
				tParticleName = "ui_biankuang01_lan";
				break;
				case Cf.ElementEnum.Fire :
				tParticleName = "ui_biankuang01_hong";
				break;
				case Cf.ElementEnum.Wind :
				tParticleName = "ui_biankuang01_lu";
				break;
				case Cf.ElementEnum.Light :
				tParticleName = "ui_biankuang01_huang";
				break;
				case Cf.ElementEnum.Dark :
				tParticleName = "ui_biankuang01_zi";
				break;
			default :
				UtilG.LogError( "ShowCardViewPrivate 咋还有位置的元素类型 dSkill.rdSkill.element = " + dSkill.rdSkill.element );
				break;
			}

			// The glow is created and paused at once; press and selection turn it on later.
			mParticleWhenSelected = ParticleCtrl.Create( this, subCardView.tf, "Effect/Rg/Prefab/2014_11_11/" + tParticleName, new Vector3( -3, -4, 0 ) );
			mParticleWhenSelected.particleGo.transform.localScale = new Vector3( 26, 23, 25 );
			mParticleWhenSelected.particleGo.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, 0 ) );
			mParticleWhenSelected.Pause();
			
			// From here DectectMove runs every frame until it unregisters itself after the spin.
			cardView.RegisterUpdate( DectectMove );

			mStateDragValid = false;
			mEnabledByDrag = true;
		}

		/// <summary>
		/// Locks the card for _time seconds. Before the view exists, only the flag is cleared and a
		/// menu delay restores it; with a view, a radial fill overlay counts down over _time and
		/// unlocks when it finishes. A _time of zero or less unlocks at once.
		/// </summary>
		public void SetLockedWhenSameUnit( float _time )
		{
			if( subCardView == null || subCardView.tf == null )
			{
				mEnabledByCoveredBySameUnit = false;
				if( _time > 0 )
				{
					mMenu.RegisterDelay( delegate() {
						mEnabledByCoveredBySameUnit = true;
					}, _time );
				}
				else
				{
					mEnabledByCoveredBySameUnit = true;
				}
				return;
			}

			// The overlay is created on first use and reused afterwards.
			if( mCoverBySameUnit == null )
			{
				mCoverBySameUnit = RgCreator.CreateSprite( subCardView, "internalNGUI/Atlas/Fight/Fight", "skill_bg_gray", 0, 4, 11, UIWidget.Pivot.Center, 0 );
				mCoverBySameUnit.SetWH( 124, 168 );
				mCoverBySameUnit.SetColor( 0x00000099 );
				mCoverBySameUnit.SetStyle( UIBasicSprite.Type.Filled );
				mCoverBySameUnit.SetFillAmount( 1 );
			}
			else
			{
				mCoverBySameUnit.active = true;
			}

			mEnabledByCoveredBySameUnit = false;

			if( _time > 0 )
			{
				RgTweenFillAmount tTweenFa = mCoverBySameUnit.SetFillAmount( UIBasicSprite.FillDirection.Radial360, _time, 0 );
				// The callback is one-shot, so reusing the overlay later does not pile up finish
				// handlers.
				EventDelegate.Add( tTweenFa.onFinished, delegate() {
					mCoverBySameUnit.active = false;
					mEnabledByCoveredBySameUnit = true;
				}, true );
			}
			else
			{
				mCoverBySameUnit.active = false;
				mEnabledByCoveredBySameUnit = true;
			}
		}

		/// <summary>
		/// Unregistering before registering keeps UpdateWhenPressed registered at most once across
		/// repeated presses.
		/// </summary>
		private void SetEffectWhenPressed( bool _pressed )
		{
			if( _pressed )
			{
				Sound.instance.Play( "internalSound/Sound/YCCZ_R" );
				
				if( mParticleWhenSelected != null )
				{
					mParticleWhenSelected.TryReset();
				}
				
				mTimeDeltaAfterPressed = 0;
				subCardView.UnRegisterUpdate( UpdateWhenPressed );
				subCardView.RegisterUpdate( UpdateWhenPressed );
			}
			else
			{
				subCardView.UnRegisterUpdate( UpdateWhenPressed );
				
				if( mParticleWhenSelected != null )
				{
					mParticleWhenSelected.Pause();
				}
			}
		}

		private void UpdateWhenPressed()
		{
			mTimeDeltaAfterPressed += Time.unscaledDeltaTime;
			// Holding for 0.3 s shows the description once, and the method removes itself.
			if( mTimeDeltaAfterPressed >= 0.3f )
			{
				mTimeDeltaAfterPressed = 0;
				subCardView.UnRegisterUpdate( UpdateWhenPressed );
				mMenu.UpdateCardDesc( this, true );
			}
		}

		// 卡牌选中效果
		private void SetEffectWhenSelected( bool _show, bool _ai = false )
		{
			if( _show == true )
			{
				// 上升状态
				if( subCardView != null )
				{
					TweenPosition tTweenPos = subCardView.SetTweenTowardPos( subCardViewSrcPos.x, 25 + subCardViewSrcPos.y, 0.2f, UITweener.Style.Once );
					RgView.SetTweenMethod( tTweenPos, UITweener.Method.EaseIn );
					EventDelegate.Add( tTweenPos.onFinished, delegate() {
						tTweenPos = subCardView.SetTweenTowardPos( subCardViewSrcPos.x, 30 + subCardViewSrcPos.y, 1f, UITweener.Style.PingPong );
						RgView.SetTweenMethod( tTweenPos, UITweener.Method.Linear );
					}, true );

					TweenScale tTweenScale = subCardView.SetTweenTowardScale( 1.1f, 0.1f, UITweener.Style.Once );
				}
				
				if( _ai == false )
				{
					mMenu.UpdateCardDesc( this, true );
				}
			}
			else
			{
				// 恢复状态
				if( subCardView != null )
				{
					TweenPosition tTweenPos = subCardView.SetTweenTowardPos( subCardViewSrcPos.x, subCardViewSrcPos.y, 0.2f, UITweener.Style.Once );
					RgView.SetTweenMethod( tTweenPos, UITweener.Method.EaseOut );
					
					TweenScale tTweenScale = subCardView.SetTweenTowardScale( 0.95f, 0.1f, UITweener.Style.Once );
				}

				if( mParticleWhenSelected != null )
				{
					mParticleWhenSelected.Pause();
				}
	
				mMenu.UpdateCardDesc( this, false );
			}
		}

		/// <summary>
		/// Destroys both containers and then asks the policy for the next card after _delaySendCard
		/// seconds. The delay runs on the menu because cardView is gone; with no menu, no card is
		/// sent.
		/// </summary>
		public void DistroyCardView( float _delaySendCard = 0 )
		{
			subCardView = UtilG.Destory<RgContainer>( subCardView );
			cardView = UtilG.Destory<RgContainer>( cardView );


			if( mMenu != null )
			{
				mMenu.RegisterDelay( delegate() {
					policyCardUser.SendCardFromLib();
				}, _delaySendCard );
			}
		}

		// 散了
		public void SetDestoryCardByDeath()
		{
			mEnabledByLive = false;
			if( mCardBg != null )
			{
				// Removing the collider stops all further press, click and drag input.
				mCardBg.RemoveCollider();
			}
			
			// Only cards still in the menu get the shake and fall animation; other states are
			// destroyed directly.
			if( mCardState == StateEnum.InMenuNotReady || mCardState == StateEnum.InMenuReady )
			{
				if( subCardView != null )
				{
					// 当前处于准备阶段时
					// 摇动效果1
					SetShakeEffectWithAtten( 20, 30, 6, 12 );
					// 向下移动
					// 消失效果,并销毁卡牌
					//卡牌由于持有者角色散了后，实现卡牌摇晃以及跌落消息的表现
					if( subCardView != null )
					{
						// 从当前位置上升
						TweenPosition tTweenPos = subCardView.SetTweenTowardPos( subCardViewSrcPos.x, subCardViewSrcPos.y + 10, 0.1f, UITweener.Style.Once );
						RgView.SetTweenMethod( tTweenPos, UITweener.Method.EaseIn );
						EventDelegate.Add( tTweenPos.onFinished, delegate() {
							tTweenPos = subCardView.SetTweenTowardPos( subCardViewSrcPos.x, subCardViewSrcPos.y - 30, 0.2f, UITweener.Style.Once );
							RgView.SetTweenMethod( tTweenPos, UITweener.Method.EaseOut );
							EventDelegate.Add( tTweenPos.onFinished, delegate() {
								subCardView.RegisterDelay( delegate() {
									DistroyCardView( 2 );
									// 卡牌被摧毁的表现
									string tMafqrPath = "Effect/Rg/Prefab/2014_11_12/kapaisuilie_paisuilie";
									GameObject tMafqrGo = Util3D.PlayParticleEffect( parentView.tf, tMafqrPath, new Vector3( 7, -38, 0 ), 3, -1 );
									tMafqrGo.transform.localScale = new Vector3( 1, 1, 1 );
									UtilG.SetTreeLayer( tMafqrGo.transform, "Layer_UI" );						
								}, 0.3f );
							}, true );
						}, true );
					}
				}
				else
				{
					// 在其他位置时直接跌落(无需积攒时间，无需摇动，无需上升)
					DistroyCardView( 2 );
				}
			}
			else
			{
				// 外部销毁,但是此时已脱离出牌菜单,可以安全销毁
				DistroyCardView( 2 );
			}
		}

		/// <summary>
		/// Same checks as ChkEnabled, but without the drag flag or the distance requirement.
		/// </summary>
		public bool ChkEnabledByAI()
		{
			bool tEnable = false;
			if( mStateDragValid == false && mEnabledByPower == true && mEnabledByCoveredBySameUnit == true && mEnabledByLive == true && dSkill.CheckCanThrow( owner ) == true )
			{
				tEnable = true;
			}

			return tEnable;
		}

		// 判断是否有效:拖动距离大于50或者点击直接打出
		private bool ChkEnabled()
		{
			bool tEnable = false;
			if( mStateDragValid == false && mEnabledByDrag == true && mEnabledByPower == true && mEnabledByCoveredBySameUnit == true && mEnabledByLive == true )
			{
				float tDeltaPos = Vector3.Distance( cardView.GetPos(), mSrcPos );
				if( tDeltaPos > 50 || mStateDirectThrowByClick )
				{
					// 条件判断
					if( dSkill.CheckCanThrow( owner ) == true )
					{
						tEnable = true;
					}
				}
			}
			return tEnable;
		}

		// 定时检测拖动
		private void DectectMove()
		{
			if( mStateDragValid == true )
			{
				if( mStateInThrowOutByClick == false )
				{
					// 拖动有效后,开始转动,有0.2秒继续检测拖动位置.
					if( mStateRoting == false )
					{
						mStateRoting = true;

						if( subCardView != null && subCardView.tf != null )
						{
							subCardView.SetTweenRot( 0, 0, 360, 0.5f, UITweener.Style.Loop, false );
						}
					}
					
					mDragValidTime -= Time.unscaledDeltaTime;
					if( mDragValidTime <= 0 )
					{
						// Unregistering first ensures DragComplete runs exactly once.
						cardView.UnRegisterUpdate( DectectMove );
						mEnabledByDrag = false;
						
						// 旋转结束,清除所有事件	
						DragComplete();
					}
				}
			}
			else
			{
				if( ChkEnabled() == true )
				{
					// 拖动有效
					mStateDragValid = true;

					DragValid();

					// 如果是直接拍出去状态
					if( mStateDirectThrowByClick == true )
					{
						SetThrowOutByClick();
					}
				}
				else
				{
					// Snaps back when pulled over 50 without being playable, or when released
					// anywhere more than 1 away. Example: released at (0,-30) while selected gives
					// a distance of 30 and a y drop of -30, which is at most -25, so the card is
					// deselected and then snapped back.
					float tDeltaPos = Vector3.Distance( cardView.GetPos(), mSrcPos );
					// 拖动无效,恢复
					if( tDeltaPos > 50 ||
					   ( mStatePressed == false && tDeltaPos > 1 ) )
					{
						if( cardView.GetPos().y - mSrcPos.y <= -25 && mMenu.selectedCard != null && mMenu.selectedCard == this )
						{
							mMenu.selectedCard.SetSelectedState( false );
						}
						cardView.SetPos( mSrcPos, false );
						mCardBg.ResetDrag();
					}

					// A click that could not play the card gets the error sound and a shake.
					if( mStateDirectThrowByClick == true )
					{
						// 播放错误声音
						Sound.instance.Play( "internalSound/Sound/UIError" );
						// 摇动效果
						SetShakeEffectWithAtten( 20, 30, 13, 16 );
					}
				}
			}

			mStateDirectThrowByClick = false;
		}

		/// <summary>
		/// Random flight for a clicked card. The int overloads give x from -100 to 99 and y from
		/// 130 to 299, with the max excluded; time is 0.05 to 0.08 s and tilt is ±60°.
		/// </summary>
		private void SetThrowOutByClick()
		{
			mStateInThrowOutByClick = true;
			float tMovetoX = UnityEngine.Random.Range( -100, 100 );
			float tMovetoY = UnityEngine.Random.Range( 130, 300 );
			float tTime = UnityEngine.Random.Range( 0.05f, 0.08f );
			float tRotateZ = UnityEngine.Random.Range ( -60f, 60f );

			RgTweenRotation tTweenRot = subCardView.SetTweenRot( 0, 0, tRotateZ, tTime, UITweener.Style.Once, false );
			
			TweenPosition tTweenPos = subCardView.SetTweenPos( tMovetoX, tMovetoY, tTime, UITweener.Style.Once );
			RgView.SetTweenMethod( tTweenPos, UITweener.Method.EaseOut );
			EventDelegate.Add( tTweenPos.onFinished, delegate() {
				mStateInThrowOutByClick = false;
			}, true );
		}

		// 牌按到了有效点
		private void DragValid()
		{
			mDragValidTime = 0.2f;
			mCardBg.RemoveCollider();
			
			if( mMenu.selectedCard == this )
			{
				mMenu.UpdateCardDesc( this, false );
			}
			SetEffectWhenPressed( false );
			
			
			// 停止粒子效果
			if( mParticleWhenSelected != null )
			{
				mParticleWhenSelected.Dispose( null, 0 );
			}

			policyCardUser.UpdatePower( this );
			mMenu.SetCover( this, true );

			if( Cf.IS_DEBUG_LOG == true )
			{
				UtilG.Log( "拖动生效===============DragValid===============>>>>" );
			}
		}

		// 拖动完成
		private void DragComplete()
		{
			mCardBg.RemoveDrag();

			// 以角色为起始点发送卡牌设置轨迹
			Vector3 tChar3dSrcPos = owner.tf.position;
			// 微调,暂时先做成角色的头顶上以后可能做成动生的卡牌偏移
			tChar3dSrcPos.y += 0.8f;

			Vector2 tSrcPos = Cam.instance.cameraScene.WorldToScreenPoint( tChar3dSrcPos );
			Vector2 tDstPos = NGUIMath.ScreenToPixels( tSrcPos, cardView.tf );

			float tTime = 0.2f;

			// Rotation takes 0.16 s, four fifths of tTime, so it settles before the scale and
			// position tweens end.
			RgTweenRotation tTweenRot = cardView.SetTweenRot( 45, 45, 0, tTime * 4 / 5, UITweener.Style.Once, false );
		  	TweenScale tTweenScale = cardView.SetTweenScale( 0.1f, tTime, UITweener.Style.Once );
			TweenPosition tTweenPos = cardView.SetTweenPos( tDstPos.x, tDstPos.y, tTime, UITweener.Style.Once );
			RgView.SetTweenMethod( tTweenPos, UITweener.Method.EaseIn );

			// The policy gets the card 0.1 s after arrival, while the unit receives it immediately
			// below.
			EventDelegate.Add( tTweenPos.onFinished, delegate() {
				cardView.RegisterDelay( delegate() {
					// 到达目的地
					policyCardUser.OnCardAfterUse( this );
				}, 0.1f );
			}, true );

			owner.aUnit.StartReciveSkillCard( this );

			if( Cf.IS_DEBUG_LOG == true )
			{
				UtilG.Log( "拖动结束,并且卡牌到达角色位置===============DragComplete===============>>>>" );
				UtilG.Log( "Cf.IS_GUIDE=====================" + Cf.IS_GUIDE );
				UtilG.Log( "Cf.GUIDE_STEP=====================" + Cf.GUIDE_STEP );
				UtilG.Log( "Cf.GUIDE_STEP_IDX=====================" + Cf.GUIDE_STEP_IDX );
			}

			// Clears the guide content left by SetEnabledByPower, which moves the guide to index
			// 8.
			if( Cf.IS_GUIDE == true && Cf.IsHaveGuide( Cf.GuideStep.Step_four_one ) == true && Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one
			   && Cf.GUIDE_STEP_IDX == 8 )
			{
				GuideManager.RemoveGuideCont();
			}
		}

		// 延迟执行引导步骤
		void DelayGuideStep()
		{
			// Runs its guide updates once and then unregisters itself from the timed update.
			UI.instance.uMain.uMenu.SetGuideFightGamePause( true );
			UI.instance.uMain.UpdateGuide();
			
			UI.instance.uMain.UnRegisterTimedUpdate( DelayGuideStep );
		}

		/// <summary>
		/// For the We camp, the AI only raises the click flag, so DectectMove plays the card
		/// through the normal checks and animation. Other camps skip the animation and apply power,
		/// policy and unit directly after 0.3 s. Without a view the same delay runs on the menu.
		/// </summary>
		public void UseCardByAI()
		{
			if( cardView != null && cardView.tf != null )
			{
				SetSelectedState( true, true );
				if( mParticleWhenSelected != null )
				{
					mParticleWhenSelected.TryReset();
				}
				cardView.RegisterDelay( delegate() {
					if( owner.dUnit.campEnum == DCamp.CampEnum.We )
					{
						mStateDirectThrowByClick = true;
					}
					else
					{
						policyCardUser.UpdatePower( this );

						// AI直接运算
						policyCardUser.OnCardAfterUse( this );
						owner.aUnit.StartReciveSkillCard( this );
					}
				}, 0.3f );
			}
			else
			{
				mMenu.RegisterDelay ( delegate() {
					if( owner.dUnit.campEnum == DCamp.CampEnum.We )
					{
						mStateDirectThrowByClick = true;
					}
					else
					{
						policyCardUser.UpdatePower( this );
						policyCardUser.OnCardAfterUse( this );
						owner.aUnit.StartReciveSkillCard( this );
					}
				}, 0.3f );
			}
		}

		private void PressCard( GameObject _go, bool _pressed )
		{
			// DectectMove reads this to snap back any released card.
			mStatePressed = _pressed;
			// 按下处理
			if( _pressed == true )
			{
				SetEffectWhenPressed( true );
			}
			else
			{
				SetEffectWhenPressed( false );				
			}
		}

		/// <summary>
		/// Each click restarts the TimeOnClicked poll and adds to the count, so a second click
		/// before the poll decides counts as a double click.
		/// </summary>
		public void ClickCard( GameObject _go )
		{
			mTimeDeltaFromLastClick = 0;
			mCounterClick++;
			subCardView.UnRegisterUpdate( TimeOnClicked );
			subCardView.RegisterUpdate( TimeOnClicked );
		}

		/// <summary>
		/// Decides in this order: an already selected card is thrown on the next frame; two clicks
		/// are thrown; otherwise, after more than 0.12 s with one click, the card is selected.
		/// Example: an unselected card clicked once becomes selected, and a later click throws it.
		/// </summary>
		private void TimeOnClicked()
		{
			if( mMenu.selectedCard == this )
			{
				mTimeDeltaFromLastClick = 0;
				mCounterClick = 0;
				subCardView.UnRegisterUpdate( TimeOnClicked );
				mStateDirectThrowByClick = true;
			}
			else if( mCounterClick > 1 )
			{
				mTimeDeltaFromLastClick = 0;
				mCounterClick = 0;
				subCardView.UnRegisterUpdate( TimeOnClicked );
				// 做"一键直接打出";
				mStateDirectThrowByClick = true;
			}
			else
			{
				mTimeDeltaFromLastClick += Time.unscaledDeltaTime;
				if( mTimeDeltaFromLastClick > 0.12f )
				{
					if( mMenu.selectedCard == this )
					{
						mStateDirectThrowByClick = true;
					}
					else
					{
						SetSelectedState( true );
					}
					mTimeDeltaFromLastClick = 0;
					mCounterClick = 0;
					subCardView.UnRegisterUpdate( TimeOnClicked );
				}
			}
		}

		/// <summary>
		/// Only one card per menu is selected: the previous one is deselected first, and selecting
		/// the current card again does nothing.
		/// </summary>
		public void SetSelectedState( bool _selected, bool _ai = false )
		{
			if( _selected == true )
			{
				if( mMenu.selectedCard != this )
				{
					if( mMenu.selectedCard != null )
					{
						mMenu.selectedCard.SetSelectedState( false );
					}
					mMenu.selectedCard = this;
					SetEffectWhenSelected( true, _ai );
				}
			}
			else
			{
				if( mMenu.selectedCard == this )
				{
					mMenu.selectedCard = null;
				SetEffectWhenSelected( false, _ai );
				}
			}
		}

		public void SetShakeEffectWithAtten( float _min = 2, float _max = 4, 
		                                     float _attenMin = 1.6f, float _attenMax = 2  )
		{
			mShakeMin = _min;
			mShakeMax = _max;
			mShakeAttenMin = _attenMin;
			mShakeAttenMax = _attenMax;

			SetShakeEffectPrivate();
		}

		/// <summary>
		/// Each cycle runs three chained rotation tweens and then lowers min and max by one random
		/// attenuation. Example: starting at 20 with a draw of 8 each cycle, the range minima go
		/// 20, 12, 4 and then -4, which resets the rotation and ends the shake.
		/// </summary>
		private void SetShakeEffectPrivate()
		{
			if( subCardView == null )
			{
				return;
			}
			
			float tAtten = UnityEngine.Random.Range( mShakeAttenMin, mShakeAttenMax );
			if( mShakeMin < 0 )
			{
				subCardView.tf.localRotation = Quaternion.identity;
				if( mShakeTweenRot != null )
				{
					UnityEngine.Object.Destroy( mShakeTweenRot );
				}
			}
			else
			{
				RgContainer tCont = subCardView;
				if( tCont == null || tCont.tf == null )
				{
					UtilG.Log( "没东西,晃个毛" );
					return;
				}
				// The x offset uses half the range, y a quarter and z the full range. Range(1,101)
				// yields 1 to 100, so each sign flips with 50 of 100 outcomes.
				float tMoveX = UnityEngine.Random.Range( mShakeMin / 2, mShakeMax / 2 );
				if( UnityEngine.Random.Range( 1, 101 ) > 50 )
				{
					tMoveX = -tMoveX;
				}
				float tMoveY = UnityEngine.Random.Range( mShakeMin / 4, mShakeMax / 4 );
				if( UnityEngine.Random.Range( 1, 101 ) > 50 )
				{
					tMoveY = -tMoveY;
				}
				float tMoveZ = UnityEngine.Random.Range( mShakeMin, mShakeMax );
				if( UnityEngine.Random.Range( 1, 101 ) > 50 )
				{
					tMoveZ = -tMoveZ;
				}

				Vector3 tRotOffset = new Vector3( tMoveX, tMoveY, tMoveZ );
				Quaternion tSrcQt = tCont.tf.localRotation;
				
				float tTime = UnityEngine.Random.Range( 0.02f, 0.05f );
				mShakeTweenRot = RgTweenRotation.Begin( tCont.go, 0.08f, tRotOffset / 2, false );
				mShakeTweenRot.style = UITweener.Style.Once;
				EventDelegate.Add( mShakeTweenRot.onFinished, delegate() {
					mShakeTweenRot = RgTweenRotation.Begin( tCont.go, tTime, -tRotOffset, false );
					EventDelegate.Add( mShakeTweenRot.onFinished, delegate() {
						mShakeTweenRot = RgTweenRotation.Begin( tCont.go, tTime, tRotOffset / 2, false );
						EventDelegate.Add( mShakeTweenRot.onFinished, delegate() {
							mShakeMin -= tAtten;
							mShakeMax -= tAtten;
							SetShakeEffectPrivate();
						}, true );
					}, true );
				}, true );
			}
		}

		private void OnUnitDeath( object _obj )
		{
			// Delegates the death handling to the policy; this is the handler Create attached.
			policyCardUser.OnCardUnitDeath( this );
		}

		// 设置启用状态
		public void SetEnabledByPower( bool _active, int _idx = -1 )
		{			
			// Enabling hides the grey cover. The guide hook fires only on a real
			// disabled-to-enabled change at guide index 7; it stores _idx as the condition and
			// advances to index 8.
			if( _active == true )
			{
				if( mDisActiveCover != null )
				{
					mDisActiveCover.active = false;
					if( mCardHeadIcon != null )
					{
						mCardHeadIcon.SetColor( 0xFFFFFFFF );
					}
				}

				if( mEnabledByPower == false && Cf.IS_GUIDE == true && Cf.IsHaveGuide( Cf.GuideStep.Step_four_one ) == true && Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one
				   && _idx != -1 && Cf.GUIDE_STEP_IDX == 7 )
				{
					Cf.GUIDE_CONDITION = _idx;
					Cf.GUIDE_STEP_IDX = 8;
					GuideManager.DoCompulsionGuide( this, UI.instance.uMain );
				}
				mEnabledByPower = true;
			}
			else
			{
				// Before the view exists only the flag changes. The cover is created on the first
				// disable and reactivated on later ones, when the head icon is also tinted.
				if( subCardView != null )
				{
					if( mDisActiveCover == null )
					{
						mDisActiveCover = RgCreator.CreateSprite( subCardView, "internalNGUI/Atlas/Fight/Fight", "skill_bg_gray", 0, 4, 10, UIWidget.Pivot.Center, 0 );
						mDisActiveCover.SetWH( 124, 168 );
						mDisActiveCover.SetColor( 0x000000AA );

						if( mCardHeadIcon != null )
						{
							mCardHeadIcon.SetColor( 0xFFFFFFFF );
						}
					}
					else
					{
						if( mDisActiveCover != null && mDisActiveCover.tf != null )
						{
							mDisActiveCover.active = true;

							if( mCardHeadIcon != null )
							{
								mCardHeadIcon.SetColor( 0x999999FF );
							}
						}
					}
				}
				mEnabledByPower = false;
			}
		}

		/// <summary>
		/// 设置左上角显示数字
		/// </summary>
		/// <param name="_showCnt">要显示的数字</param>
		public void SetShowByPower( int _showCnt )
		{
			// Overwrites the consumption number when the label still exists.
			if( mConsumptionTxt != null && mConsumptionTxt.tf != null )
			{
				mConsumptionTxt.Text = _showCnt + string.Empty;
			}
		}

		/// <summary>
		/// Wraps one particle prefab under parentTf. Pause deactivates it, and TryReset reactivates
		/// it or re-spawns it from the stored path and position. Dispose stops emission and
		/// destroys the object later, timed by updates on the owning card's subCardView.
		/// </summary>
		public class ParticleCtrl
		{
			// cons
			private ParticleCtrl()
			{
			}
			
			
			public string path = string.Empty;
			public Vector3 pos = Vector3.zero;
			
			public bool disposing = false;		// 处于Dispose过程中
			public GameObject particleGo = null;
			public UCard uCard = null;
			public Transform parentTf = null;
			
			private float mDelayTime = 0;
			private float mDelayTimeDelta = 0;
			private MDele.MCallback mDelayCallback = null;

			public static ParticleCtrl Create( UCard _uCard, Transform _parentTf, string _path, Vector3 _pos )
			{
				ParticleCtrl tPc = new ParticleCtrl();
				tPc.uCard = _uCard;
				tPc.parentTf = _parentTf;
				tPc.path = _path;
				tPc.pos = _pos;
				
				tPc.particleGo = Util3D.PlayParticleEffect( _parentTf, _path, _pos, -1, -1 );
				UtilG.SetTreeLayer( tPc.particleGo.transform, "Layer_UI" );

				tPc.disposing = false;

				return tPc;
			}

			public void TryReset()
			{
				// Clearing disposing cancels a pending Dispose, because DelayDispose destroys only
				// while it is still true.
				disposing = false;
				if( particleGo != null )
				{
					particleGo.SetActive( true );
				}
				else
				{
					particleGo = Util3D.PlayParticleEffect( parentTf, path, pos, -1, -1 );
				}
			}

			public void Pause()
			{
				if( particleGo != null )
				{
					particleGo.SetActive( false );
				}
			}

			// 取消效果,经过一段时间后,再进行摧毁宿主
			public void Dispose( MDele.MCallback _callback, float _time = 1 )
			{
				disposing = true;
				mDelayCallback = _callback;
				mDelayTime = _time;
				// Unregistering first keeps DelayDispose registered at most once across repeated
				// Dispose calls.
				uCard.subCardView.UnRegisterUpdate( DelayDispose );

				mDelayTimeDelta = 0;

				// With no particle object nothing is registered, so the callback is not invoked.
				if( particleGo != null )
				{
					ParticleSystem[] tPss = particleGo.GetComponentsInChildren<ParticleSystem>();
					// 关闭发射
					foreach( ParticleSystem ps in tPss )
					{
						ps.enableEmission = false;
					}
					uCard.subCardView.RegisterUpdate( DelayDispose );
				}
			}

			void DelayDispose()
			{
				mDelayTimeDelta += Time.unscaledDeltaTime;
				// With _time 0, as DragValid uses, destruction happens on the first update.
				if( mDelayTimeDelta >= mDelayTime )
				{
					mDelayTimeDelta = 0;
					uCard.subCardView.UnRegisterUpdate( DelayDispose );
					if( disposing == true )
					{
						if( particleGo != null )
						{
							UnityEngine.Object.Destroy( particleGo );
						}
						if( mDelayCallback != null )
						{
							mDelayCallback();
							mDelayCallback = null;
						}
					}
				}
			}
		}
	}
}

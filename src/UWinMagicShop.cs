/*
 * Builds a shop window whose goods grid is filled from Dt.inst.dMagicShop each time the
 * "magicshop" request answers through MagicShopDataFinish, which rebuilds everything under
 * mGoodsCont. Init must run AddStatic first, because every later container hangs off
 * mWinMagicShop. Buying, unlocking a slot and refreshing the catalogue each check the local
 * balance, ask for confirmation, and then send an "action" request. The listener parameter carries
 * the product or unlock record from the grid builder to the click handler. A running countdown
 * re-sends "magicshop" when it expires, which triggers another rebuild.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	//魔能商店: 定时刷新的商品栏; j1 购买, j2 刷新目录, j3 增加栏位
	public class UWinMagicShop : UWin
	{
		public UMain mRt;
		public RgContainer mWinMagicShop;
		private RgContainer mGoodsCont;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			AddStatic();
			UtilUI.SetWinNewEffect2(mWinMagicShop);
			// The request goes out after AddStatic, so the reply's rebuild has mWinMagicShop to
			// attach to.
			RgNetwork.SendHttp(mRt, "magicshop", string.Empty, 0);
			//法术店开启引导: 店打开了, 交给引导收尾
			if (Cf.IS_GUIDE && Cf.GUIDE_STEP == Cf.GuideStep.Step_eighteen)
			{
				mRt.UpdateGuide();
			}
		}

		private void AddStatic()
		{
			mWinMagicShop = RgCreator.CreateContainer(this, "mWinMagicShop", 0, 0, 0);
			mWinMagicShop.SetPanel(false).depth = 3;
			UtilUI.CreateCoverLayer(this, 0xFFFFFF01);

			RgTexture tBg = RgCreator.CreateTexture(mWinMagicShop, "internalNGUI/Textures/panel_0", "panel_0", 0, -5, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			tBg.SetWH(950, 627);
			tBg.GetCollider();
			RgCreator.CreateSprite(mWinMagicShop, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 0, 293, 1);
			RgCreator.CreateSprite(mWinMagicShop, Cf.ATLAS_TEXT, "monengshangdian", 0, 296, 2);
			RgSprite tClose = RgCreator.CreateSprite(mWinMagicShop, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 420, 290, 2);
			tClose.GetEventLis(true, true).onClick += CloseWin;

			RgSprite tFrame = RgCreator.CreateSprite(mWinMagicShop, Cf.ATLAS_BASE, Cf.PANEL_BG_2, 0, -20, 1);
			tFrame.SetStyle(UIBasicSprite.Type.Sliced);
			tFrame.SetWH(908, 440);

			//刷新目录
			RgSprite tRefresh = RgCreator.CreateSprite(mWinMagicShop, Cf.ATLAS_BASE, Cf.BG_3, 330, -268, 2);
			tRefresh.go.name = "btnRefresh";
			RgCreator.CreateSprite(mWinMagicShop, Cf.ATLAS_TEXT, "shuaxin", 330, -268, 3);
			tRefresh.GetEventLis(false, true).onClick += RefreshClick;
		}

		//商店数据到达: 重画商品, 有提示时显示
		public void MagicShopDataFinish(string _stat)
		{
			if (!string.IsNullOrEmpty(_stat))
			{
				UWinTool.ShowTextPrompt(this, _stat, 30);
			}
			// Destroying the old grid first means repeated replies, from the countdown or after an
			// action, replace the goods instead of stacking them. When dMagicShop is null the
			// window is left with an empty container.
			mGoodsCont = UtilG.Destory(mGoodsCont);
			mGoodsCont = RgCreator.CreateContainer(mWinMagicShop, "mGoodsCont", 0, 0, 3);
			RDMagicShop tShop = Dt.inst.dMagicShop;
			if (tShop == null)
			{
				return;
			}
			UtilIcon.GetResourceIcon(mGoodsCont, -330, 250, 1, Cf.ItemKindEnum.Gold);
			UtilIcon.GetResourceIcon(mGoodsCont, -150, 250, 1, Cf.ItemKindEnum.Gem);

			//下次刷新倒计时, 到时重新取商品
			RgCreator.CreateText(mGoodsCont, Lang.inst().Get(2, 311), -430, -268, 1, 20, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			RgLabel tTime = RgCreator.CreateText(mGoodsCont, Cf.NUM_NUM, string.Empty, -220, -268, 1, 20, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			// With time at zero or below no countdown starts, so the shop is not refetched
			// automatically.
			if (tShop.time > 0)
			{
				UtilUI.CountDown(mGoodsCont, tShop.time, tTime, delegate ()
				{
					RgNetwork.SendHttp(mRt, "magicshop", string.Empty, 0);
				});
			}

			// tIdx keeps counting across both loops, so locked slots continue the grid after the
			// goods: with 6 goods and 2 locks, the locks take slots 6 and 7.
			int tIdx = 0;
			for (int i = 0; i < tShop.magicProductList.Count; i++, tIdx++)
			{
				AddGoods(tShop.magicProductList[i], SlotPos(tIdx), "btnBuy" + (i + 1));
			}
			//未开启的栏位, 只能开下一个
			for (int i = 0; i < tShop.unlockList.Count; i++, tIdx++)
			{
				// Only i == 0 passes _next as true, so only the first locked slot is clickable.
				AddLock(tShop.unlockList[i], SlotPos(tIdx), i == 0);
			}
		}

		private static Vector2 SlotPos(int _idx)
		{
			// Four columns 220 apart and rows 210 apart: slot 5 is column 1, row 1, giving (-110,
			// -110).
			return new Vector2(-330 + (_idx % 4) * 220, 100 - (_idx / 4) * 210);
		}

		private void AddGoods(RDMagicProduct _goods, Vector2 _pos, string _btnName)
		{
			RgContainer tCont = RgCreator.CreateContainer(mGoodsCont, "tGoods", _pos.x, _pos.y, 0);
			RgSprite tBg = RgCreator.CreateSprite(tCont, Cf.ATLAS_BASE, "panel_bg_9", 0, 0, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(200, 196);

			//商品为御守, 式神或道具之一
			string tName = string.Empty;
			RDRune tRune = _goods.rdcrb;
			RDUnit tUnit = _goods.rdccb;
			RDItem tItem = _goods.reelIconItem;
			// The first non-null of rdcrb, rdccb and reelIconItem decides the icon and name. With
			// all three null the slot shows no icon and only the count suffix, if any.
			if (tRune != null)
			{
				UtilIcon.GetRuneItem2(tCont, tRune, 0, 30, 2);
				tName = UtilText.RuneName(tRune, true);
			}
			else if (tUnit != null)
			{
				UtilIcon.GetUnitIconImage(tUnit, tCont, 0, 30, 2, 1, 0, null, null, false);
				tName = tUnit.name;
			}
			else if (tItem != null)
			{
				UtilIcon.GetItemIcon(tCont, tItem, 0, 30, 2);
				tName = tItem.name;
			}
			if (_goods.num > 1)
			{
				tName += " x" + _goods.num;
			}
			RgCreator.CreateText(tCont, tName, 0, -35, 3, 18, UIWidget.Pivot.Center, 0, 0xFAECBBFF).SetMaxWidth(190);

			// flag 1 replaces the buy button with the "yigoumai" sprite, so no listener is
			// attached.
			if (_goods.flag == 1)
			{
				RgCreator.CreateSprite(tCont, Cf.ATLAS_TEXT, "yigoumai", 0, -72, 3);
				return;
			}
			RgSprite tBuy = RgCreator.CreateSprite(tCont, Cf.ATLAS_BASE, Cf.BG_5, 0, -72, 2);
			tBuy.go.name = _btnName;
			tBuy.SetStyle(UIBasicSprite.Type.Sliced);
			tBuy.SetWH(160, 44);
			RgCreator.CreateSprite(tCont, Cf.ATLAS_BASE, UtilUI.GetPngByIdSmall((int)Cf.DropInfoTypeEnum.gold), -50, -72, 3).SetScale(0.5f);
			RgCreator.CreateText(tCont, Cf.NUM_NUM, _goods.costsilver + string.Empty, 10, -72, 3, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			UIEventListener tLis = tBuy.GetEventLis(false, true);
			// The product rides on the listener so that BuyClick can read it back from the clicked
			// object.
			tLis.parameter = _goods;
			tLis.onClick += BuyClick;
		}

		private void AddLock(RDUnlock _unlock, Vector2 _pos, bool _next)
		{
			RgContainer tCont = RgCreator.CreateContainer(mGoodsCont, "tLock", _pos.x, _pos.y, 0);
			RgSprite tBg = RgCreator.CreateSprite(tCont, Cf.ATLAS_BASE, "panel_bg_9", 0, 0, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(200, 196);
			RgSprite tLock = RgCreator.CreateSprite(tCont, Cf.ATLAS_BASE, Cf.LOCK_3, 0, 20, 2);
			// Any positive g makes the slot priced in g with the crystal icon; otherwise s and the
			// gold icon are shown. UnlockClick repeats this choice.
			bool tGem = _unlock.g > 0;
			RgCreator.CreateSprite(tCont, Cf.ATLAS_BASE, UtilUI.GetPngByIdSmall(tGem ? (int)Cf.DropInfoTypeEnum.crystal : (int)Cf.DropInfoTypeEnum.gold), -40, -60, 3).SetScale(0.5f);
			RgCreator.CreateText(tCont, Cf.NUM_NUM, (tGem ? _unlock.g : _unlock.s) + string.Empty, 10, -60, 3, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			if (!_next)
			{
				return;
			}
			tLock.go.name = "btnUnlock";
			UIEventListener tLis = tLock.GetEventLis(true, true);
			tLis.parameter = _unlock;
			tLis.onClick += UnlockClick;
		}

		private void BuyClick(GameObject _go)
		{
			RDMagicProduct tGoods = (RDMagicProduct)RgView.GetListener(_go).parameter;
			// The balance check runs before the confirmation, and the request itself sends only
			// the product's i field.
			if (Dt.inst.dCub.s < tGoods.costsilver)
			{
				UWinTool.ShowTextPrompt(this, Lang.inst().Get(1, 2) + Lang.inst().Get(2, 313), 30);
				return;
			}
			UWinTool.ShowSubmitAlert(this, Lang.inst().Get(2, 314, tGoods.costsilver, Lang.inst().Get(1, 2)), 10, delegate ()
			{
				RgNetwork.SendHttp(mRt, "action", "&key=j1&a=" + tGoods.i, 1);
			});
		}

		private void RefreshClick(GameObject _go)
		{
			RDMagicShop tShop = Dt.inst.dMagicShop;
			if (tShop == null)
			{
				return;
			}
			if (Dt.inst.dCub.g < tShop.g)
			{
				UWinTool.ShowTextPrompt(this, Lang.inst().Get(1, 1) + Lang.inst().Get(2, 313), 30);
				return;
			}
			UWinTool.SaleSurePanel(this, tShop.g, Cf.ItemKindEnum.Gem, 4, 10, delegate ()
			{
				RgNetwork.SendHttp(mRt, "action", "&key=j2", 2);
			});
		}

		private void UnlockClick(GameObject _go)
		{
			RDUnlock tUnlock = (RDUnlock)RgView.GetListener(_go).parameter;
			bool tGem = tUnlock.g > 0;
			// This uses the same currency choice as AddLock, so the checked balance matches the
			// price shown on the slot.
			if (tGem ? Dt.inst.dCub.g < tUnlock.g : Dt.inst.dCub.s < tUnlock.s)
			{
				UWinTool.ShowTextPrompt(this, Lang.inst().Get(1, tGem ? 1 : 2) + Lang.inst().Get(2, 313), 30);
				return;
			}
			UWinTool.ShowSubmitAlert(this, tGem ? Lang.inst().Get(2, 316, tUnlock.g) : Lang.inst().Get(2, 315, tUnlock.s), 10, delegate ()
			{
				RgNetwork.SendHttp(mRt, "action", "&key=j3", 3);
			});
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinMagicShop();
			mRt.RemoveUBg();
			mRt.UpdateInitial(false);
		}
	}
}

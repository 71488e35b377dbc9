/*
 * Shows a two-tab shop built on mWinShop. Init builds the frame, the resource bar, the tabs and
 * the list from the shop data already held in Dt.inst.dShopHounor, then requests "honorshop"; the
 * callbacks below redraw when answers arrive. A purchase goes through a confirm alert that sends
 * an "action" request with a key and an item id. After a purchase, the resource bar and the list
 * are rebuilt and a message is shown. mIndex is the shared state that decides which list is drawn,
 * which balance is checked and which key is sent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	//商店: 1 荣誉商品(j4), 2 幻神石商品(j5)与购买体力(j6)
	public class UWinShop : UWin
	{
		public UMain mRt;
		public RgContainer mWinShop;
		private RgContainer mTabCont;
		private RgContainer mListCont;
		private RgContainer mResCont;
		/// <summary>
		/// Active tab, kept at 1 or 2 by ChangeIndex; UpdateList, BuyGoods and the tab sprites all
		/// read it.
		/// </summary>
		private int mIndex = 1;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			// AddStatic must run first, because mWinShop, created there, is the parent of
			// everything LoadData, ChangeIndex and UpdateList build.
			AddStatic();
			LoadData();
			ChangeIndex(mIndex);
			UtilUI.SetWinNewEffect2(mWinShop);
			// The list above comes from data already cached; the answer to this request arrives
			// through ShopHounorDataFinish, which redraws it.
			RgNetwork.SendHttp(mRt, "honorshop", string.Empty, 0);
		}

		private void AddStatic()
		{
			mWinShop = RgCreator.CreateContainer(this, "mWinShop", 0, 0, 0);
			mWinShop.SetPanel(false).depth = 3;
			UtilUI.CreateCoverLayer(this, 0xFFFFFF01);

			RgTexture tBg = RgCreator.CreateTexture(mWinShop, "internalNGUI/Textures/panel_0", "panel_0", 0, -5, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			tBg.SetWH(950, 627);
			tBg.GetCollider();
			RgCreator.CreateSprite(mWinShop, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 0, 293, 1);
			RgCreator.CreateSprite(mWinShop, Cf.ATLAS_TEXT, "shangdian", 0, 296, 2);
			RgSprite tClose = RgCreator.CreateSprite(mWinShop, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 420, 290, 2);
			tClose.GetEventLis(true, true).onClick += CloseWin;

			RgSprite tFrame = RgCreator.CreateSprite(mWinShop, Cf.ATLAS_BASE, Cf.PANEL_BG_2, 70, -40, 1);
			tFrame.SetStyle(UIBasicSprite.Type.Sliced);
			tFrame.SetWH(760, 480);
		}

		//切换页签: 1 荣誉, 2 幻神石与体力
		public void ChangeIndex(int _index)
		{
			// Any value other than 2, including 0 or an unexpected parameter, falls back to tab 1.
			mIndex = _index == 2 ? 2 : 1;
			mTabCont = UtilG.Destory(mTabCont);
			mTabCont = RgCreator.CreateContainer(mWinShop, "mTabCont", 0, 0, 3);
			string[] tNames = { Lang.inst().Get(1, 5), Lang.inst().Get(1, 1) };
			for (int i = 1; i <= 2; i++)
			{
				// Tabs stack downward 90 apart, tab 1 at y 180 and tab 2 at y 90; the selected one
				// gets PANEL_BTN_3.
				RgSprite tTab = RgCreator.CreateSprite(mTabCont, Cf.ATLAS_BASE, i == mIndex ? Cf.PANEL_BTN_3 : Cf.PANEL_BTN_2, -390, 180 - (i - 1) * 90, 1);
				tTab.go.name = "btnTab" + i;
				RgCreator.CreateText(mTabCont, tNames[i - 1], -390, 180 - (i - 1) * 90, 2, 24, UIWidget.Pivot.Center, 0, 0xFAECBBFF).SetOutline(0x41322DFF, 1, 1);
				UIEventListener tLis = tTab.GetEventLis(false, true);
				tLis.parameter = i;
				// The tab number travels as the listener parameter and is read back from the
				// clicked object, rather than captured from the loop variable.
				tLis.onClick += delegate (GameObject _go) { ChangeIndex((int)RgView.GetListener(_go).parameter); };
			}
			// Rebuilding the tabs also rebuilds the list, so switching tabs needs no separate
			// call.
			UpdateList();
		}

		//资源数量
		public void LoadData()
		{
			// The whole bar is rebuilt after each purchase, so the counts follow the current
			// Dt.inst.dCub values.
			mResCont = UtilG.Destory(mResCont);
			mResCont = RgCreator.CreateContainer(mWinShop, "mResCont", 0, 0, 3);
			UtilIcon.GetResourceIcon(mResCont, -240, 250, 1, Cf.ItemKindEnum.Power);
			UtilIcon.GetResourceIcon(mResCont, -60, 250, 1, Cf.ItemKindEnum.Gem);
			RgCreator.CreateSprite(mResCont, Cf.ATLAS_BASE, "status_bg", 120, 250, 1);
			RgCreator.CreateSprite(mResCont, Cf.ATLAS_BASE, UtilUI.GetPngByIdSmall(2006), 60, 252, 2).SetScale(0.5f);
			// The number shown is dCub.pvp, the same value BuyGoods checks tab 1 prices against.
			RgCreator.CreateText(mResCont, Cf.NUM_NUM, Dt.inst.dCub.pvp + string.Empty, 183, 250, 2, 22, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
		}

		private void UpdateList()
		{
			mListCont = UtilG.Destory(mListCont);
			// The masked scroll area has the same offset as the frame from AddStatic; rows
			// register drag-scroll on its parent.
			mListCont = UtilUI.CreateMask(mWinShop, new Vector3(70, -40, 0), new Vector4(0, 0, 740, 460), 4, 4);
			RDShopHonor tShop = Dt.inst.dShopHounor;
			float tY = 180;
			// On tab 2 the power row takes y 180 and pushes the goods down by 100; it is drawn
			// even before any shop data has arrived.
			if (mIndex == 2)
			{
				//体力
				AddRow(tY, "btnBuyPower", "physical_icon", Lang.inst().Get(1, 11), string.Empty, BuyPower, null);
				tY -= 100;
			}
			// Null shop data or a null list leaves the list empty, apart from the power row on tab
			// 2.
			List<RDShopHonor.RDShopHonorItem> tList = tShop == null ? null : mIndex == 1 ? tShop.honorList : tShop.gemList;
			if (tList == null)
			{
				return;
			}
			// Rows step 100 down: the first goods row is at y 180 on tab 1 and at y 80 on tab 2.
			for (int i = 0; i < tList.Count; i++, tY -= 100)
			{
				RDShopHonor.RDShopHonorItem tItem = tList[i];
				// The price prefix reuses the tab label text; a price of 50 gives the label, a
				// space and 50.
				string tPrice = (mIndex == 1 ? Lang.inst().Get(1, 5) : Lang.inst().Get(1, 1)) + " " + tItem.price;
				// A negative cnt adds no remaining-count text. A cnt of 0 or more is shown, and 0
				// later blocks the purchase in BuyGoods.
				if (tItem.cnt >= 0)
				{
					tPrice += "   " + Lang.inst().Get(2, 98, tItem.cnt);
				}
				// AddRow gets a null icon, so it draws no frame; GoodsIcon then adds the icon to
				// the returned row. The item itself becomes the button parameter that BuyGoods
				// reads.
				GoodsIcon(AddRow(tY, "btnBuy" + (i + 1), null, GoodsName(tItem), tPrice, BuyGoods, tItem), tItem);
			}
		}

		//一行商品: 图标, 名称, 价格, 购买按钮
		private RgContainer AddRow(float _y, string _btnName, string _icon, string _name, string _price, UIEventListener.VoidDelegate _buy, object _param)
		{
			// Returns the row so callers can add widgets to it; _buy and _param go onto the buy
			// button's listener.
			RgContainer tRow = RgCreator.CreateContainer(mListCont, "tRow", 0, _y, 0);
			RgSprite tBg = RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, "panel_bg_9", 0, 0, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(720, 92);
			// Drags that start on a row still scroll the list vertically.
			tBg.SetDragScroll(mListCont.parent.tf, UIScrollView.Movement.Vertical);
			if (_icon != null)
			{
				RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, "frame_3", -300, 0, 2);
				RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, _icon, -300, 0, 3);
			}
			RgCreator.CreateText(tRow, _name, -240, 16, 3, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF).SetOutline(0x41322DFF, 1, 1);
			RgCreator.CreateText(tRow, _price, -240, -18, 3, 18, UIWidget.Pivot.Left, 0, 0xF9E6A2FF);
			RgSprite tBuy = RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, Cf.BG_3, 270, 0, 2);
			tBuy.go.name = _btnName;
			UIEventListener tLis = tBuy.GetEventLis(false, true);
			tLis.parameter = _param;
			tLis.onClick += _buy;
			RgCreator.CreateSprite(tRow, Cf.ATLAS_TEXT, "goumai", 270, 0, 3);
			return tRow;
		}

		//商品内容: kind 为 2001~2006 资源, 10万以上式神, 其余为道具
		private static string GoodsName(RDShopHonor.RDShopHonorItem _item)
		{
			string tName;
			// Ids of 100000 and above are units, so this test comes before the item lookup.
			if (_item.kind >= 100000)
			{
				tName = RDUnit.GetBaseByKindId(_item.kind).name;
			}
			else if (_item.kind >= 2001 && _item.kind <= 2006)
			{
				// Resources get an empty name, so kind 2003 with num 500 yields " x500".
				tName = string.Empty;
			}
			else
			{
				tName = RDItem.GetById(_item.kind).name;
			}
			return tName + " x" + _item.num;
		}

		private void GoodsIcon(RgContainer _row, RDShopHonor.RDShopHonorItem _item)
		{
			// Units get their own icon with no frame and return early. Resources and items share
			// frame_3 and differ only in where the sprite comes from.
			if (_item.kind >= 100000)
			{
				UtilIcon.GetUnitIconImage(RDUnit.GetBaseByKindId(_item.kind), _row, -300, 0, 2, 0.8f, 0, null, null, false);
				return;
			}
			RgCreator.CreateSprite(_row, Cf.ATLAS_BASE, "frame_3", -300, 0, 2);
			if (_item.kind >= 2001 && _item.kind <= 2006)
			{
				RgCreator.CreateSprite(_row, Cf.ATLAS_BASE, UtilUI.GetPngByIdSmall(_item.kind), -300, 0, 3);
			}
			else
			{
				// Item art is found by name, so kind 301 uses icon_award_301, scaled to 0.8.
				RgCreator.CreateSprite(_row, "internalNGUI/Atlas/IconItem/IconItem", "icon_award_" + _item.kind, -300, 0, 3).SetScale(0.8f);
			}
		}

		private void BuyPower(GameObject _go)
		{
			// After confirmation this sends j6 with no item id; the power row's button parameter
			// is null.
			UWinTool.ShowSubmitAlert(this, Lang.inst().Get(2, 610, string.Empty, Lang.inst().Get(1, 11)), 10, delegate ()
			{
				RgNetwork.SendHttp(mRt, "action", "&key=j6", 0);
			});
		}

		private void BuyGoods(GameObject _go)
		{
			RDShopHonor.RDShopHonorItem tItem = (RDShopHonor.RDShopHonorItem)RgView.GetListener(_go).parameter;
			// Captured at click time, so the confirm callback uses the tab the item was chosen on,
			// even if the tab changes before confirming.
			bool tHonor = mIndex == 1;
			// A cnt of 0 stops here; negative counts pass this check.
			if (tItem.cnt == 0)
			{
				UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 102), 30);
				return;
			}
			// Tab 1 compares the price against dCub.pvp and tab 2 against dCub.g. A price of 300
			// with a balance of 250 shows a prompt and sends nothing.
			if ((tHonor ? Dt.inst.dCub.pvp : Dt.inst.dCub.g) < tItem.price)
			{
				UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, tHonor ? 92 : 95), 30);
				return;
			}
			UWinTool.ShowSubmitAlert(this, Lang.inst().Get(2, tHonor ? 93 : 94, tItem.price), 10, delegate ()
			{
				if (tHonor)
				{
					RgNetwork.SendHttp(mRt, "action", "&key=j4&a=" + tItem.id, 0);
				}
				else
				{
					RgNetwork.SendHttp(mRt, "action", "&key=j5&a=" + tItem.id, 1);
				}
			});
		}

		//荣誉商品数据到达
		public void ShopHounorDataFinish(List<RDShopHonor.RDShopHonorItem> _list)
		{
			UpdateList();
		}

		//荣誉商品购买后
		public void BuyShopHounorDataFinish(List<RDShopHonor.RDShopHonorItem> _list, MCub _cub, string _stat)
		{
			// The resources are rebuilt along with the list; an empty _stat falls back to a
			// default message.
			LoadData();
			UpdateList();
			UWinTool.ShowTextPrompt(this, string.IsNullOrEmpty(_stat) ? Lang.inst().Get(2, 545) : _stat, 30);
		}

		//幻神石商品或体力购买后; _reward 为有奖励
		public void ShopDataFinish(string _stat, MCub _cub, bool _reward)
		{
			LoadData();
			UpdateList();
			// Unlike the honor purchase, no message is shown when _stat is empty.
			if (!string.IsNullOrEmpty(_stat))
			{
				UWinTool.ShowTextPrompt(this, _stat, 30);
			}
		}

		//奖励进邮箱
		public void MailInfo()
		{
			// Confirming the mail notice closes the shop before the mail window is refreshed.
			UtilUI.CreateLookMail(this, Lang.inst().Get(2, 237), 0, 0, delegate ()
			{
				CloseWin(null);
				mRt.UpdateWinMail();
			});
		}

		public override void CloseWin(GameObject _go)
		{
			// Order: base close, then UMain removes the shop and the background and refreshes the
			// main screen.
			base.CloseWin(_go);
			mRt.RemoveShop();
			mRt.RemoveUBg();
			mRt.UpdateInitial(false);
		}
	}
}

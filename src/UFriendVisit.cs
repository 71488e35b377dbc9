/*
 * Builds the overlay used while visiting a friend's home. A back button returns home, one button
 * opens the friend's pets and one opens the friend window. Each handler goes through mRt, which
 * owns the windows and the background.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 拜访好友主城时的界面: 查看好友的式神、打开好友界面、回到自己的主城
	public class UFriendVisit : RgContainer
	{
		public UMain mRt;
		private RgContainer mCont;

		public void Init(UMain _uMain)
		{
			mRt = _uMain;
			mCont = RgCreator.CreateContainer(this, "mFriendVisit", 0, 0, 0);

			RgContainer tBackCont = RgCreator.CreateContainer(mCont, "tBackCont", 80, 50, 1);
			tBackCont.RegulateAdapter(UIWidget.Pivot.BottomLeft);
			RgSprite tBack = RgCreator.CreateSprite(tBackCont, Cf.Path_Atlas_Base + "Base", "bg_3", 0, 0, 1);
			tBack.go.name = "btnBackHome";
			RgCreator.CreateSprite(tBackCont, Cf.Path_Atlas_Text + "Text", "fanhui", 0, 0, 2);
			tBack.GetEventLis(false).onClick += BackHome;

			RgContainer tMenuCont = RgCreator.CreateContainer(mCont, "tMenuCont", -60, 60, 1);
			tMenuCont.RegulateAdapter(UIWidget.Pivot.BottomRight);
			//好友的式神: 式神界面在拜访时显示 dFriendHome 的式神, 关闭时重建本界面
			RgSprite tPet = RgCreator.CreateSprite(tMenuCont, Cf.Path_Atlas_Base + "Base", "home_btn_shishen", -110, 0, 1);
			tPet.GetEventLis().onClick += delegate(GameObject _go)
			{
				mRt.UpdateUBg();
				mRt.UpdateWinPet();
				// Opens the background and pet window first, then removes this overlay.
				mRt.RemoveFriendVisit();
			};
			//好友界面: 拜访时关闭不回主城界面
			RgSprite tFriend = RgCreator.CreateSprite(tMenuCont, Cf.Path_Atlas_Base + "Base", "home_btn_shejiao", 0, 0, 1);
			tFriend.GetEventLis().onClick += delegate(GameObject _go)
			{
				mRt.UpdateUBg();
				// Unlike the pet button, this one leaves the visit overlay in place under the
				// friend window.
				mRt.UpdateUWinFriend();
			};
		}

		//回到自己的主城, 从聊天进入的拜访恢复聊天界面
		private void BackHome(GameObject _go)
		{
			EHomeScene.friendHome = false;
			// Only a visit that came from chat clears the return marker and reactivates the chat
			// UI, so later returns do not reopen chat.
			if (Cf.RETURN_TYPE == Cf.ReturnEntranceType.WinChart)
			{
				Cf.RETURN_TYPE = Cf.ReturnEntranceType.Undefined;
				UWinChat.OtherUIActive(true, mRt);
			}
			mRt.RemoveFriendVisit();
			// The friend-home flag is cleared before the home scene loads.
			ULoading.BeginLoadScene(RDScene.Home);
		}
	}
}

/*
 * Builds an activity notice window that has a fixed frame, a left column with one tag for each
 * news item in Dt.inst.dActivityNews, and a right pane that shows the selected item. Init must
 * call AddStatic before ActicityNoticeTag, because both the tag mask and the content mask are
 * parented to mWinActivityNotice. When a tag is clicked (and the first tag is clicked
 * automatically), ClickTag moves the highlight onto that tag and NoticeContent rebuilds the right
 * pane. mTagLight, mTagMask and mContentMask are each passed to UtilG.Destory before being
 * recreated, so a rebuild replaces the old widget instead of stacking a new one on it.
 */
using System;
using UnityEngine;
namespace mivitia.VeldeTor
{
	public class UWinActivityNotice : UWin
	{
		public UMain mRt;
		public RgContainer mWinActivityNotice;
		private RgTexture mTagLight;
		private RgContainer mTagMask;
		private RgContainer mContentMask;
		public UWinActivityNotice()
		{
		}

		public override void Init(UMain _uMain)
		{
			this.mRt = _uMain;
			this.AddStatic();
			this.ActicityNoticeTag();
			// The scale effect runs only when the container and its transform both exist.
			if (this.mWinActivityNotice != null && this.mWinActivityNotice.tf != null)
			{
				UtilUI.SetWinScaleEffect(this.mWinActivityNotice, null);
			}
		}

		private void AddStatic()
		{
			this.mWinActivityNotice = RgCreator.CreateContainer(this, "mWinActivityNotice", 0f, 0f, 0, 0f);
			// Panel depth 4 decides how this window's panel sorts against other panels.
			this.mWinActivityNotice.SetPanel(false).depth = 4;
			this.mWinActivityNotice.RegulateAdapter(UIWidget.Pivot.Bottom);
			UtilUI.CreateCoverLayer(this.mWinActivityNotice, 170u);
			RgTexture bgTexture = RgCreator.CreateTexture(this.mWinActivityNotice, "internalNGUI/Textures/activity_notice_bg", "activity_notice_bg", 0f, 240f, 2, UIWidget.Pivot.Center);
			RgTexture frameTexture = RgCreator.CreateTexture(this.mWinActivityNotice, "internalNGUI/Textures/panel_0", "panel_0", 0f, -95f, 3, UIWidget.Pivot.Center);
			// The Vector4 gives the sliced borders, so the frame can be stretched to 890x450
			// without distorting its edges.
			frameTexture.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53f, 35f, 53f, 125f));
			frameTexture.SetWH(890f, 450f);
			RgSprite rgSprite = RgCreator.CreateSprite(this.mWinActivityNotice, "internalNGUI/Atlas/Base/Base", "panel_bg_2", 0f, -102f, 4, UIWidget.Pivot.Center, 0f);
			rgSprite.SetStyle(UIBasicSprite.Type.Sliced);
			rgSprite.SetWH(845f, 395f);
			RgSprite contentBg = RgCreator.CreateSprite(this.mWinActivityNotice, "internalNGUI/Atlas/Base/Base", "panel_bg_12", 112.3f, -103f, 5, UIWidget.Pivot.Center, 0f);
			contentBg.SetStyle(UIBasicSprite.Type.Sliced);
			contentBg.SetWH(590f, 368f);
			RgSprite leftFlag = RgCreator.CreateSprite(this.mWinActivityNotice, "internalNGUI/Atlas/Base/Base", "flag_130", -440f, -280f, 4, UIWidget.Pivot.Center, 0f);
			RgSprite rgSprite2 = RgCreator.CreateSprite(this.mWinActivityNotice, "internalNGUI/Atlas/Base/Base", "flag_130", 440f, -280f, 4, UIWidget.Pivot.Center, 0f);
			// The right flag uses the same sprite as the left one and is turned 180 degrees about
			// Y, which mirrors it.
			rgSprite2.tf.localEulerAngles = new Vector3(0f, 180f, 0f);
			RgSprite rgSprite3 = RgCreator.CreateSprite(this.mWinActivityNotice, "internalNGUI/Atlas/Base/Base", "award_title_bg", 0f, 140f, 5, UIWidget.Pivot.Center, 0f);
			RgSprite rgSprite4 = RgCreator.CreateSprite(this.mWinActivityNotice, "internalNGUI/Atlas/Text/Text", "huodonggonggao", 0f, 148f, 6, UIWidget.Pivot.Center, 0f);
			RgSprite rgSprite5 = RgCreator.CreateSprite(this.mWinActivityNotice, "internalNGUI/Atlas/Base/Base", "close_btn", 435f, 280f, 10, UIWidget.Pivot.Center, 0f);
			UIEventListener eventLis = rgSprite5.GetEventLis(false, true, null);
			// The close button adds CloseWin to any handlers that are already on the listener.
			eventLis.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(eventLis.onClick, new UIEventListener.VoidDelegate(this.CloseWin));
		}

		public void ActicityNoticeTag()
		{
			RDActivityNews dActivityNews = Dt.inst.dActivityNews;
			// With no news data the method returns before it creates the mask. Since NoticeContent
			// is only reached through ClickTag, the window then shows just the static frame.
			if (dActivityNews == null)
			{
				return;
			}
			// The method is public and may run again, so the previous tag mask is released before
			// a new one is built.
			this.mTagMask = UtilG.Destory<RgContainer>(this.mTagMask);
			// The clip area is 235x370 and centred at x -300, which forms the left column beside
			// the content pane at x 112.3.
			this.mTagMask = UtilUI.CreateMask(this.mWinActivityNotice, new Vector3(-300f, -102f, 0f), new Vector4(0f, 0f, 235f, 370f), 5, 0, false, default(Vector2));
			for (int i = 0; i < dActivityNews.ts.Count; i++)
			{
				DNetActivityNews.NewsItem tDataItem = dActivityNews.ts[i];
				// Tags are stacked 86 units apart from y 140 downward. Index 0 sits at 140, index
				// 1 at 54 and index 2 at -32.
				RgContainer tTagCont = RgCreator.CreateContainer(this.mTagMask, "tTagCont", 0f, (float)(140 - i * 86), 0, 0f);
				RgTexture rgTexture = RgCreator.CreateTexture(tTagCont, "internalNGUI/Textures/panel_53", "panel_53", 0f, 0f, 3, UIWidget.Pivot.Center);
				// Dragging a tag scrolls vertically through the transform above mTagMask, so the
				// list can be moved by touching the tags themselves.
				rgTexture.SetDragScroll(this.mTagMask.parent.tf, UIScrollView.Movement.Vertical, 100f, UIScrollView.DragEffect.MomentumAndSpring, null);
				UIEventListener eventLis = rgTexture.GetEventLis(false, false, null);
				// tTagCont and tDataItem are declared inside the loop, so each closure captures
				// the values for its own tag.
				eventLis.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(eventLis.onClick, new UIEventListener.VoidDelegate(delegate(GameObject _obj)
				{
					this.ClickTag(tTagCont, tDataItem);
				}));
				RgLabel rgLabel = RgCreator.CreateText(tTagCont, string.Empty + tDataItem.title, 0f, 0f, 4, 25, UIWidget.Pivot.Center, 0f, 4209818623u);
				rgLabel.SetColor(Color.white);
				// The first tag is selected as it is built, so the content pane is filled as soon
				// as the window opens.
				if (i == 0)
				{
					this.ClickTag(tTagCont, tDataItem);
				}
			}
		}

		private void ClickTag(RgContainer _parent, DNetActivityNews.NewsItem _data)
		{
			// Only one highlight exists at a time. It is recreated under the clicked tag at depth
			// 5, which draws it above the tag texture (3) and the title label (4).
			this.mTagLight = UtilG.Destory<RgTexture>(this.mTagLight);
			this.mTagLight = RgCreator.CreateTexture(_parent, "internalNGUI/Textures/panel_54", "panel_54", 0f, 0f, 5, UIWidget.Pivot.Center);
			this.mTagLight.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(30f, 45f, 30f, 45f));
			this.mTagLight.SetWH(223f, 86f);
			this.NoticeContent(_data);
		}

		public void NoticeContent(DNetActivityNews.NewsItem _data)
		{
			DNetActivityNews.NewsItem data = _data;
			// The content pane is rebuilt from scratch for each selection.
			this.mContentMask = UtilG.Destory<RgContainer>(this.mContentMask);
			this.mContentMask = UtilUI.CreateMask(this.mWinActivityNotice, new Vector3(112.3f, -103f, 0f), new Vector4(0f, 0f, 570f, 350f), 5, 0, false, default(Vector2));
			// Labels are laid out top-left from x -280, starting at y 166. Each later label goes
			// below the one before it, lowered by that label's height plus an 8-unit gap.
			int fontSize = 20;
			float xx = -280f;
			float yy = 166f;
			float num = -8f;
			RgLabel rgLabel = RgCreator.CreateText(this.mContentMask, Lang.inst().Get(2, 620, new object[0]), xx, yy, 2, fontSize, UIWidget.Pivot.TopLeft, 0f, 4209818623u);
			rgLabel.SetColor(4294416895u);
			rgLabel.SpacingY = 4;
			rgLabel.SetMaxWidth(560);
			// A small sliced sprite sits behind each heading label, offset 2 left and 6 up so it
			// frames the heading text.
			RgSprite rgSprite = RgCreator.CreateSprite(this.mContentMask, "internalNGUI/Atlas/Base/Base", "panel_bg_9", xx - 2f, yy + 6f, 2, UIWidget.Pivot.TopLeft, 0f);
			rgSprite.SetStyle(UIBasicSprite.Type.Sliced);
			rgSprite.SetWH(85f, 30f);
			// For example, a heading 24 high moves yy to 166 - 24 - 8 = 134 for the time label.
			yy = yy - rgLabel.Height + num;
			RgLabel rgLabel2 = RgCreator.CreateText(this.mContentMask, string.Empty + data.time, xx, yy, 2, fontSize, UIWidget.Pivot.TopLeft, 0f, 4209818623u);
			rgLabel2.SetColor(4025015039u);
			rgLabel2.SpacingY = 4;
			rgLabel2.SetMaxWidth(560);
			// The text is set again after creation, this time with a trailing space.
			rgLabel2.Text = data.time + " ";
			yy = yy - rgLabel2.Height + num;
			RgLabel rgLabel3 = RgCreator.CreateText(this.mContentMask, Lang.inst().Get(2, 621, new object[0]), xx, yy, 2, fontSize, UIWidget.Pivot.TopLeft, 0f, 4209818623u);
			rgLabel3.SetColor(2231207167u);
			rgLabel3.SpacingY = 4;
			rgLabel3.SetMaxWidth(560);
			RgSprite rgSprite2 = RgCreator.CreateSprite(this.mContentMask, "internalNGUI/Atlas/Base/Base", "panel_bg_9", xx - 2f, yy + 6f, 2, UIWidget.Pivot.TopLeft, 0f);
			rgSprite2.SetStyle(UIBasicSprite.Type.Sliced);
			rgSprite2.SetWH(85f, 30f);
			yy = yy - rgLabel3.Height + num;
			RgLabel rgLabel4 = RgCreator.CreateText(this.mContentMask, string.Empty + data.id, xx, yy, 2, fontSize, UIWidget.Pivot.TopLeft, 0f, 4209818623u);
			rgLabel4.SetColor(4025015039u);
			rgLabel4.SpacingY = 4;
			rgLabel4.SetMaxWidth(560);
			rgLabel4.Text = data.id + " ";
			yy = yy - rgLabel4.Height + num;
			RgLabel rgLabel5 = RgCreator.CreateText(this.mContentMask, Lang.inst().Get(2, 622, new object[0]), xx, yy, 2, fontSize, UIWidget.Pivot.TopLeft, 0f, 4209818623u);
			rgLabel5.SetColor(4086825215u);
			rgLabel5.SpacingY = 4;
			rgLabel5.SetMaxWidth(560);
			RgSprite rgSprite3 = RgCreator.CreateSprite(this.mContentMask, "internalNGUI/Atlas/Base/Base", "panel_bg_9", xx - 2f, yy + 6f, 2, UIWidget.Pivot.TopLeft, 0f);
			rgSprite3.SetStyle(UIBasicSprite.Type.Sliced);
			rgSprite3.SetWH(85f, 30f);
			yy = yy - rgLabel5.Height + num;
			RgLabel rgLabel6 = RgCreator.CreateText(this.mContentMask, string.Empty, xx, yy, 2, fontSize, UIWidget.Pivot.TopLeft, 0f, 4209818623u);
			rgLabel6.SetColor(4025015039u);
			rgLabel6.SpacingY = 4;
			rgLabel6.SetMaxWidth(560);
			rgLabel6.Text = string.Empty + data.des;
			// yy is turned into the total content height, measured from the top edge at 170 to the
			// bottom of the description. For example, a description placed at -60 with height 100
			// gives 170 + 60 + 100 = 330.
			yy = 170f - yy + rgLabel6.Height;
			RgSprite rgSprite4 = RgCreator.CreateSprite(this.mContentMask, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 170f, 3, UIWidget.Pivot.Top, 0f);
			// The backdrop is at least 340 high and grows with the content. It also gives the
			// whole pane a surface to drag on.
			rgSprite4.SetWH(550f, (yy < 340f) ? 340f : yy);
			rgSprite4.SetColor(1u);
			// Drag scrolling is attached only when the content is taller than the 340 that fits,
			// so short notices stay fixed.
			if (yy > 340f)
			{
				rgSprite4.SetDragScroll(this.mContentMask.parent.tf, UIScrollView.Movement.Vertical, 100f, UIScrollView.DragEffect.MomentumAndSpring, null);
			}
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			this.mRt.RemoveWinActivityNotice();
			// The "ActivityNotice" key is cleared each time the window closes.
			PlayerPrefs.DeleteKey("ActivityNotice");
			Cam.instance.MoveOutCameraScene(true);
		}
	}
}

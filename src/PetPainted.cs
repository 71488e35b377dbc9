/*
 * Builds a portrait widget on an NGUI container. It holds a texture chosen by _kind, an optional
 * name plate and an optional dialog line, all placed relative to the container.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 窗口左侧的人物立绘: 立绘图, 名牌, 对话框(_frameStyle>1)里第 _line 句台词
	public class PetPainted : RgContainer
	{
		public int mKind;
		public RgTexture mFigure;

		public static PetPainted Create(RgContainer _parent, float _x, float _y, int _depth, int _kind, int _line, bool _showName, int _frameStyle, bool _flip)
		{
			PetPainted tPainted = new PetPainted();
			tPainted.go.name = "PetPainted_" + _kind;
			tPainted.SetParent(_parent);
			tPainted.SetPos(_x, _y, 0);
			tPainted.Depth = _depth;
			tPainted.mKind = _kind;
			tPainted.mFigure = RgCreator.CreateTexture(tPainted, "internalNGUI/Textures/Painted/painted_" + _kind, "painted_" + _kind, 80, 70, 0, UIWidget.Pivot.Center);
			// A 180 degree turn about Y mirrors the figure horizontally.
			if (_flip)
			{
				tPainted.mFigure.tf.localEulerAngles = new Vector3(0, 180, 0);
			}
			if (_showName)
			{
				// Each plate is a background at depth 1 with its text sprite at depth 4 on the
				// same spot, so the text draws above it.
				RgCreator.CreateSprite(tPainted, "internalNGUI/Atlas/Base/Base", "bg_55", -121, 273, 1, UIWidget.Pivot.Center);
				RgCreator.CreateSprite(tPainted, "internalNGUI/Atlas/Text/Text", "painted_name_" + _kind, -121, 273, 4, UIWidget.Pivot.Center);
			}
			if (_frameStyle > 1)
			{
				RgCreator.CreateSprite(tPainted, "internalNGUI/Atlas/Base/Base", "bg_54", 261.7f, -78, 1, UIWidget.Pivot.Center);
				RgCreator.CreateSprite(tPainted, "internalNGUI/Atlas/Text/Text", "painted_" + _kind + "_" + _line, 261.7f, -78, 4, UIWidget.Pivot.Center);
			}
			return tPainted;
		}
	}
}

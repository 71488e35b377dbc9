/*
 * A label that also carries an NGUI UIInput, added in the constructor; InitInput binds the input
 * to this label before use, and Show seeds both the label text and the input value with _name.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{



	public class RgInput : RgLabel
	{

		public UIInput mUIInput;

		public RgInput()
		{
			mUIInput = go.AddComponent<UIInput>();
		}

		/// <summary>
		/// 设置输入框的初始状态
		/// </summary>
		public override void Show(string _path, string _name)
		{
			base.Show(_path, _name);
			mUIInput.value = _name;
		}
		/// <summary>
		/// 初始化（用在这里）
		/// </summary>
		public void InitInput()
		{
			mUIInput.label = mUILabel;
			GetEventLis();
		}

		public void SetDefalutInput(string _str)
		{
			mUIInput.defaultText = _str;
		}

		public void SetHotRect(float _width, float _height)
		{
			// ShrinkContent turns off collider auto-resize through the Overflow setter before the
			// size is applied.
			Overflow = UILabel.Overflow.ShrinkContent;
			SetWH(_width, _height);
		}
		public  override void SetColor(Color _color)
		{
			// Sets only the color the input uses for active text.
			mUIInput.activeTextColor = _color;
		}

		public void SetMaxLimit(int _num = 0)
		{
			mUIInput.characterLimit = _num;
		}

		public string Value
		{
			set
			{
				if (mUIInput != null)
				{
					mUIInput.value = value;
				}
			}
			get
			{
				// Empty string when no input component exists.
				string tStr = string.Empty;
				if (mUIInput != null)
				{
					tStr = mUIInput.value;
				}
				return tStr;
			}
		}
		public bool Password
		{
			get
			{
				return mUIInput.inputType == UIInput.InputType.Password;
			}
			set
			{
				if (value)
				{
					mUIInput.inputType = UIInput.InputType.Password;
				}
				else
				{
					mUIInput.inputType = UIInput.InputType.Standard;
				}
			}
		}





	}
}

using System;
using System.Collections.Generic;
namespace mivitia.VeldeTor
{
	public class GuideManager
	{
		public GuideManager()
		{
		}

		/// <summary>
		/// Does nothing when Cf.IS_GUIDE is false or when mRt or obj is null; otherwise passes obj
		/// and the step index to the guide window.
		/// </summary>
		public static void DoGuide(object obj, UMain mRt = null, Cf.GuideStep index = Cf.GuideStep.Step_defined)
		{
			if (!Cf.IS_GUIDE)
			{
				return;
			}

			if (mRt != null && obj != null)
			{
				// Refreshes the guide window before it is used, the same call ShelterGuide makes
				// when uWinGuide is null.
				mRt.UpdateUWinGuide();
				mRt.uWinGuide.SetParentObject(obj, index);
			}
		}

		/// <summary>
		/// Same gates as DoGuide, but sends obj to SetNoCompulsionGuide with no step.
		/// </summary>
		public static void DoCompulsionGuide(object _obj, UMain _mRt = null)
		{
			if (!Cf.IS_GUIDE)
			{
				return;
			}
			UtilG.Log("obj====DoCompulsionGuide=====执行非强制引导=====" + _obj);
			UtilG.Log("mRt====DoCompulsionGuide=====执行非强制引导=====" + _mRt);

			if (_mRt != null && _obj != null)
			{
				_mRt.UpdateUWinGuide();
				_mRt.uWinGuide.SetNoCompulsionGuide(_obj);
			}
		}

		/// <summary>
		/// Ignores Cf.IS_GUIDE and calls UpdateUWinGuide first only when uWinGuide is null.
		/// </summary>
		public static void ShelterGuide()
		{
			if (UI.instance.uMain != null)
			{
				if (UI.instance.uMain.uWinGuide != null)
				{
					UI.instance.uMain.uWinGuide.ShelterGuide();
				}
				else
				{
					UI.instance.uMain.UpdateUWinGuide();
					UI.instance.uMain.uWinGuide.ShelterGuide();
				}
			}
		}

		/// <summary>
		/// Does nothing when there is no main UI or no guide window, and never calls
		/// UpdateUWinGuide.
		/// </summary>
		public static void RemoveGuideCont()
		{
			if (UI.instance.uMain != null && UI.instance.uMain.uWinGuide != null)
			{
				UI.instance.uMain.uWinGuide.RemoveGuideCont();
			}
		}

		public static List<int> IsChoosePet(int tCurId)
		{
			List<int> list = new List<int>();
			List<RDUnit> unitList = Dt.inst.dPetTest.unitList;
			string savedTeams = UnityEngine.PlayerPrefs.GetString(Dt.inst.dCub.i + "kDataTeamList_block");
			if (!string.IsNullOrEmpty(savedTeams))
			{
				string[] entries = savedTeams.Split(new char[]
				{
					';'
				});
				if (entries != null && entries.Length > 0)
				{
					// With saved data, the result starts with 1, followed by the first comma field
					// of each ';' entry: "5,a;7,b" gives [1,5,7], and no saved string gives an
					// empty list.
					list.Add(1);
					for (int i = 0; i < entries.Length; i++)
					{
						string[] fields = entries[i].Split(new char[]
						{
							','
						});
						int item = int.Parse(fields[0]);
						list.Add(item);
					}
				}
			}
			return list;
		}
	}
}

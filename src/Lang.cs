/*
 * Serves localized strings from four integer-keyed tables, and guide dialogue records from
 * mGuideData, through one lazily created instance. inst() builds a ChineseSimple and runs its Init
 * once. Get picks a table by team number, looks up the index and fills "{n}" placeholders.
 * GetGuideSayData unpacks a stored object array.
 */
using System;
using System.Collections.Generic;

namespace mivitia.VeldeTor {
    public abstract class Lang {
        protected Dictionary<int, string> mPublicDic;
        protected Dictionary<int, string> mViewDic;
        protected Dictionary<int, string> mOtherDic;
        protected Dictionary<int, string> mGuideDic;

        /// <summary>
        /// Each entry holds nine values in the order GetGuideSayData casts them: int, int, string,
        /// string, bool, int, int, bool, bool.
        /// </summary>
        protected Dictionary<int, object[]> mGuideData = new Dictionary<int, object[]>();
        protected abstract void Init();

        private static Lang mInstance = null;
        public static Lang inst() {
            if (mInstance == null) {
                mInstance = new ChineseSimple();
                mInstance.Init();
            }
            return mInstance;
        }

        public string Get(int _team, int _idx, params object[] _params) {
            // A team outside 1 to 4 keeps this empty dictionary, so the lookup misses and an empty
            // string is returned.
            Dictionary<int, string> curDic = new Dictionary<int, string>();
            switch (_team) {
                case 1:
                    curDic = mPublicDic;
                    break;
                case 2:
                    curDic = mViewDic;
                    break;
                case 3:
                    curDic = mOtherDic;
                    break;
                case 4:
                    curDic = mGuideDic;
                    break;
            }

            var str = string.Empty;
            string value;
            if (curDic.TryGetValue(_idx, out value) && value != null) {
                str = value;
            }
            // Each "{i}" is replaced by the i-th argument's text, every occurrence; e.g. "{0}
            // x{1}" with ("Gem", 3) gives "Gem x3".
            if (_params != null) {
                var tempStr = str;
                for (var i = 0; i < _params.Length; i++) {
                    tempStr = tempStr.Replace("{" + i + "}", _params[i].ToString());
                }
                str = tempStr;
            }
            return str;
        }

        //引导文字(LangTypeG)
        public string Get(int _guideIdx) {
            return Get(4, _guideIdx);
        }


        public GuideSayData GetGuideSayData(int _id) {
            GuideSayData gsd = new GuideSayData();
            // An unknown id yields a GuideSayData with default field values rather than null.
            if (mGuideData.ContainsKey(_id)) {
                var tempData = mGuideData[_id];
                gsd.leftId = (int)tempData[0];
                gsd.rightId = (int)tempData[1];
                gsd.sayStr = (string)tempData[2];
                gsd.soundName = (string)tempData[3];
                gsd.whoSay = (bool)tempData[4];
                gsd.leftFaceId = (int)tempData[5];
                gsd.rightFaceId = (int)tempData[6];
                gsd.isLeftTween = (bool)tempData[7];
                gsd.isRightTween = (bool)tempData[8];
            }
            return gsd;
        }
    }
}

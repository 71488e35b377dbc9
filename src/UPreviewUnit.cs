/*
 * Shows a single background sprite whose click disposes the current TestFight instance when one
 * exists; Init stores the UMain root and builds that sprite.
 */
using UnityEngine;

namespace mivitia.VeldeTor {
    public class UPreviewUnit : RgContainer {
        public UMain mRt;

        public void Init(UMain _uMain) {
            mRt = _uMain;
            AddStatic();
        }

        private void AddStatic() {
            RgSprite tBorder = RgCreator.CreateSprite(this, "internalNGUI/Atlas/Base/Base", "bg_75", 0, 0, 0);
            tBorder.GetEventLis(true).onClick += delegate(GameObject _tGo) {
                TestFight _quitScript = TestFight.instance;
                if (_quitScript != null) {
                    _quitScript.Dispose();
                }
            }; 
        }
    }
}

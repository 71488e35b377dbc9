/*
 * Draws the boot background. Init stores the context and adds a texture scaled to the full app
 * width with its aspect ratio kept, over a black 1280 by 800 sprite placed at depth -1.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class UBootBg : RgContainer
    {
        private UMain mRt;
        public void Init(UMain _context)
        {
            mRt = _context;
            AddStatic();
        }


        RgContainer mCont;

        void AddStatic()
        {

            mCont = RgCreator.CreateContainer(this, "mStart", 0, 0);
            RgTexture bg = RgCreator.CreateTexture(mCont, "internalNGUI/Textures/background", "background", 0, 0, 0, UIWidget.Pivot.Center);
            // The height-over-width ratio keeps the texture's proportions when its width is set to
            // the app width.
            float wScale = bg.Height / bg.Width;
            bg.SetWH(Cf.screenToAppWidth, Cf.screenToAppWidth*wScale);
            RgSprite baseSp = RgCreator.CreateSprite(mCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, -1, UIWidget.Pivot.Center);
            baseSp.SetColor(Color.black);
            baseSp.SetWH(1280, 800);
        }
    }
}

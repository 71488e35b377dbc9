/*
 * Fills the view with a black sliced sprite 50 units larger than the app screen size in each
 * dimension, created when Init is called with the UMain context.
 */
using System;
using UnityEngine;

namespace mivitia.VeldeTor
{
    public class UBg : RgContainer
    {
        public UMain mRt;
        public void Init(UMain _rt)
        {
            mRt = _rt;
            AddStatic();
        }

        void AddStatic()
        {
            RgSprite bg = RgCreator.CreateSprite(this, "internalNGUI/Atlas/Base/Base", "bg_white", 0, 0, 0);
            bg.SetStyle(UIBasicSprite.Type.Sliced);
            bg.SetColor(0x000000ff);
            bg.SetWH(Cf.screenToAppWidth + 50, Cf.screenToAppHeight + 50);
        }

    }
}

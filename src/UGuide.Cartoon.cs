/*
 * Builds and times the later scenes of the guide's cartoon intro and its closing text screen. Each
 * timed scene makes a container under CartoonCont, stretches a background to Cf.screenToAppWidth
 * by Cf.screenToAppHeight, layers more textures on it, and chains CartoonCont.RegisterDelay
 * callbacks. Where a guide voice plays, the next wait is UtilG.FloatOne of its clip length, or 0.5
 * s if Sound.instance.PlayGuide returns null. A timed scene ends by setting mIsNextCartoon and
 * calling NextCartoonDelegate(5f), while each PlayCartoon ADD method builds its scene's final
 * frame at once, with no sound or delay, before that call. SetLabelPlayText types text out through
 * TxtCont, and ShowLabel or ShowLabelADD close the sequence by fading out, destroying CartoonCont,
 * changing IsClick and IsInitScene and creating an ESummon.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
/// <summary>
/// UGuide
/// </summary>
public partial class UGuide : RgContainer
{
    #region 引导卡通
    /// <summary>
    /// Shows scene five: the background now, cartoon_5_12 with voice c009 after 0.5 s, cartoon_5_13
    /// with voice c010 after that clip, then the hand-over after the second clip. If FloatOne
    /// yields 2 and 3 for the two clips, the hand-over comes about 5.5 s after the call.
    /// </summary>
    void PlayCartoonFive()
    {
		// One variable is shared by all nested callbacks. Each RegisterDelay receives its value at
		// the moment it is called, so the wait after c009 is c009's length and the last wait is
		// c010's.
		float tflt = 0;
		RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		RgTexture tCar=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_5_1","cartoon_5_1",0,0,0);
		// Stretches the base picture to the app's screen size. The overlays below are instead
		// scaled from their own size by fltW and fltH.
		tCar.SetWH(Cf.screenToAppWidth,Cf.screenToAppHeight);
		CartoonCont.RegisterDelay(()=>{
			RgTexture tCar1=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_5_12","cartoon_5_12",195,97,1);
			tCar1.SetWH(tCar1.Width*fltW,tCar1.Height*fltH);
			// mEsound is the class-wide handle to the current guide voice. ShowLabel and
			// ShowLabelADD later pause and clear it.
			mEsound=Sound.instance.PlayGuide("c009");
			// A null handle leaves no clip length to read, so a fixed half second is used instead.
			if(mEsound!=null)
			{
				tflt=UtilG.FloatOne(mEsound.audioSource.clip.length);
			}else
			{
				tflt=0.5f;
			}
			CartoonCont.RegisterDelay(()=>{
				RgTexture tCar2=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_5_13","cartoon_5_13",-286,108,1);
				tCar2.SetWH(tCar2.Width*fltW,tCar2.Height*fltH);
				
				mEsound=Sound.instance.PlayGuide("c010");
				if(mEsound!=null)
				{
					tflt=UtilG.FloatOne(mEsound.audioSource.clip.length);
				}else
				{
					tflt=0.5f;
				}
				CartoonCont.RegisterDelay(()=>{
					// Sets the flag before handing control to NextCartoonDelegate with 5 seconds.
					mIsNextCartoon = true;
					NextCartoonDelegate(5f);
				},tflt);				
			},tflt);
		},0.5f);
    }
	
    /// <summary>
    /// Builds scene five's end state directly: the background and both overlays at the same
    /// positions and depths as in PlayCartoonFive.
    /// </summary>
    void PlayCartoonFiveADD()
    {
		RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		RgTexture tCar=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_5_1","cartoon_5_1",0,0,0);
		tCar.SetWH(Cf.screenToAppWidth,Cf.screenToAppHeight);
		RgTexture tCar1=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_5_12","cartoon_5_12",195,97,1);
		tCar1.SetWH(tCar1.Width*fltW,tCar1.Height*fltH);
		RgTexture tCar2=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_5_13","cartoon_5_13",-286,108,1);
		tCar2.SetWH(tCar2.Width*fltW,tCar2.Height*fltH);	
		NextCartoonDelegate(5f);	
    }
	
	/// <summary>
	/// Scene six runs as a timeline. Two panels and voice c011 appear at 0.3 s. Fixed steps of 0.5,
	/// 0.5, 0.2 and 0.5 s add cartoon_6_16 to 6_19, and after another 0.5 s the background turns
	/// black and cartoon_6_13 appears. After the c011 length the caption is typed with voice c012,
	/// and after the c012 length the next cartoon starts. The fixed waits add up to 2.5 s before
	/// the two clip-length waits.
	/// </summary>
	void PlayCartoonSix()
    {
		float tflt = 0;
		RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		RgTexture tCar1=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_2","cartoon_6_2",0,0,0);
		tCar1.SetWH(Cf.screenToAppWidth,Cf.screenToAppHeight);
	
		// This sub-container holds two figures scaled by fltH on both axes, which keeps their
		// aspect ratio, unlike the fltW-by-fltH overlays.
		RgContainer tCont = RgCreator.CreateContainer(tRgCont,"tCont",0,0,0,0);
		RgTexture tCar2=RgCreator.CreateTexture(tCont,"internalNGUI/Textures/Guide/cartoon_6_3","cartoon_6_3",338,-359,1,UIWidget.Pivot.Bottom);
		tCar2.SetWH(tCar2.Width*fltH,tCar2.Height*fltH);
		RgTexture tCar3=RgCreator.CreateTexture(tCont,"internalNGUI/Textures/Guide/cartoon_6_4","cartoon_6_4",-120,0,1);
		tCar3.SetWH(tCar3.Width*fltH,tCar3.Height*fltH);
		
		CartoonCont.RegisterDelay(()=>{
			RgTexture tCar4=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_14","cartoon_6_14",-249,58,2);
			tCar4.SetWH(tCar4.Width*fltW,tCar4.Height*fltH);
			RgTexture tCar5=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_15","cartoon_6_15",-243.5f,182.5f,3);
			tCar5.SetWH(tCar5.Width*fltW,tCar5.Height*fltH);
			mEsound=Sound.instance.PlayGuide("c011");
			if(mEsound!=null)
			{
				tflt=UtilG.FloatOne(mEsound.audioSource.clip.length);
			}else
			{
				tflt=0.5f;
			}			
			// This wait and the next four are fixed and do not depend on tflt.
			CartoonCont.RegisterDelay(()=>{
				RgTexture tCar6=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_16","cartoon_6_16",-297,122,3);
				tCar6.SetWH(tCar6.Width*fltW,tCar6.Height*fltH);
				CartoonCont.RegisterDelay(()=>{
					RgTexture tCar7=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_17","cartoon_6_17",-243.5f,63.5f,3);
					tCar7.SetWH(tCar7.Width*fltW,tCar7.Height*fltH);
					CartoonCont.RegisterDelay(()=>{
						RgTexture tCar8=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_18","cartoon_6_18",-243.5f,-8,3);
						tCar8.SetWH(tCar8.Width*fltW,tCar8.Height*fltH);
						CartoonCont.RegisterDelay(()=>{
							RgTexture tCar9=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_19","cartoon_6_19",-250,-68,3);
							tCar9.SetWH(tCar9.Width*fltW,tCar9.Height*fltH);
							CartoonCont.RegisterDelay(()=>{
								// Reuses the background texture as a cover with colour 0x000000FF,
								// made 100 units larger each way than the app screen.
								tCar1.SetColor(0x000000FF);
								tCar1.SetWH(Cf.screenToAppWidth+100,Cf.screenToAppHeight+100);
								RgTexture tCar10=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_13","cartoon_6_13",331,-356,0,UIWidget.Pivot.Bottom);
								tCar10.SetWH(tCar10.Width*fltH,tCar10.Height*fltH);
								// This delay still uses the c011-derived tflt, because c012 has
								// not been played when it is registered.
								CartoonCont.RegisterDelay(()=>{
									
									// The label is created empty so SetLabelPlayText can reveal
									// Lang entry (4,2) one character at a time.
									RgLabel tLable = RgCreator.CreateText(tRgCont,string.Empty,364f,246f,10,35,UIWidget.Pivot.Top,0,0xFAECBBFF);
									tLable.SetMaxWidth(35);	
									SetLabelPlayText(tLable,Lang.inst().Get(4,2),0);
									
									mEsound=Sound.instance.PlayGuide("c012");
									if(mEsound!=null)
									{
										tflt=UtilG.FloatOne(mEsound.audioSource.clip.length);
									}else
									{
										tflt=0.5f;
									}
									// At this point tflt holds the c012 length, set just above.
									CartoonCont.RegisterDelay(()=>{
										mIsNextCartoon = true;
										NextCartoonDelegate(5f);
									},tflt);										
								},tflt);
							},0.5f);
						},0.5f);
					},0.2f);
				},0.5f);
			},0.5f);
		},0.3f);
    }

	/// <summary>
	/// Builds scene six's end state at once. The caption gets its full text at creation instead of
	/// being typed, and no voice plays.
	/// </summary>
	void PlayCartoonSixADD()
    {
		RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		RgTexture tCar1=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_2","cartoon_6_2",0,0,0);
		tCar1.SetWH(Cf.screenToAppWidth,Cf.screenToAppHeight);
	
		RgContainer tCont = RgCreator.CreateContainer(tRgCont,"tCont",0,0,0,0);
		RgTexture tCar2=RgCreator.CreateTexture(tCont,"internalNGUI/Textures/Guide/cartoon_6_3","cartoon_6_3",338,-359,1,UIWidget.Pivot.Bottom);
		tCar2.SetWH(tCar2.Width*fltH,tCar2.Height*fltH);
		RgTexture tCar3=RgCreator.CreateTexture(tCont,"internalNGUI/Textures/Guide/cartoon_6_4","cartoon_6_4",-120,0,1);
		tCar3.SetWH(tCar3.Width*fltH,tCar3.Height*fltH);
		
		RgTexture tCar4=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_14","cartoon_6_14",-249,58,2);
		tCar4.SetWH(tCar4.Width*fltW,tCar4.Height*fltH);
		RgTexture tCar5=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_15","cartoon_6_15",-243.5f,182.5f,3);
		tCar5.SetWH(tCar5.Width*fltW,tCar5.Height*fltH);
		RgTexture tCar6=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_16","cartoon_6_16",-297,122,3);
		tCar6.SetWH(tCar6.Width*fltW,tCar6.Height*fltH);
		RgTexture tCar7=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_17","cartoon_6_17",-243.5f,63.5f,3);
		tCar7.SetWH(tCar7.Width*fltW,tCar7.Height*fltH);
		RgTexture tCar8=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_18","cartoon_6_18",-243.5f,-8,3);
		tCar8.SetWH(tCar8.Width*fltW,tCar8.Height*fltH);
		RgTexture tCar9=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_19","cartoon_6_19",-250,-68,3);
		tCar9.SetWH(tCar9.Width*fltW,tCar9.Height*fltH);
		
		tCar1.SetColor(0x000000FF);
		tCar1.SetWH(Cf.screenToAppWidth+100,Cf.screenToAppHeight+100);
		RgTexture tCar10=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_6_13","cartoon_6_13",331,-356,0,UIWidget.Pivot.Bottom);
		tCar10.SetWH(tCar10.Width*fltH,tCar10.Height*fltH);
		
		RgLabel tLable = RgCreator.CreateText(tRgCont,Lang.inst().Get(4,2),364f,246f,10,35,UIWidget.Pivot.Top,0,0xFAECBBFF);
		tLable.SetMaxWidth(35);	
		
		NextCartoonDelegate(5f);
    }	
	
	/// <summary>
	/// Shows scene seven: the background now, three overlays and voice c001 after 0.5 s, and the
	/// next cartoon after that clip.
	/// </summary>
	void PlayCartoonSeven()
    {
        RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		
        RgTexture tCar=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_1_2","cartoon_1_2",0,0,0);
		tCar.SetWH(Cf.screenToAppWidth,Cf.screenToAppHeight);
		
		CartoonCont.RegisterDelay(()=>{
			RgTexture tCar1=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_1_3","cartoon_1_3",-45,150,1,UIWidget.Pivot.Top);
			tCar1.SetWH(tCar1.Width*fltW,tCar1.Height*fltH);
			
			RgTexture tCar2=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_1_4","cartoon_1_4",63,-21,1);
			tCar2.SetWH(tCar2.Width*fltW,tCar2.Height*fltH);
			
			RgTexture tCar3=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_1_5","cartoon_1_5",158,-230,8);
			tCar3.SetWH(tCar3.Width*fltW,tCar3.Height*fltH);
			
			mEsound=Sound.instance.PlayGuide("c001");
			// The variable is local here, since only one clip length is needed.
			float tflt=0f;
			if(mEsound!=null)
			{
				tflt=UtilG.FloatOne(mEsound.audioSource.clip.length);
			}else
			{
				tflt=0.5f;
			}
			CartoonCont.RegisterDelay(()=>{
				mIsNextCartoon = true;
				NextCartoonDelegate(5f);
			},tflt);	
		},0.5f);
    }
	
	/// <summary>
	/// Recreates only the background and cartoon_1_5. cartoon_1_3 and cartoon_1_4 from
	/// PlayCartoonSeven are not created.
	/// </summary>
	void PlayCartoonSevenADD()
    {
		RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		RgTexture tCar=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_1_2","cartoon_1_2",0,0,0);
		tCar.SetWH(Cf.screenToAppWidth,Cf.screenToAppHeight);
		
		RgTexture tCar3=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_1_5","cartoon_1_5",158,-230,8);
		tCar3.SetWH(tCar3.Width*fltW,tCar3.Height*fltH);
		
		NextCartoonDelegate(5f);
    }
	
	/// <summary>
	/// Shows scene eight on a black backdrop: two left-anchored panels and cartoon_2_13 sliding in
	/// from above. At 0.3 s cartoon_2_14 bounces in with voice c002, and the next cartoon follows
	/// after that clip.
	/// </summary>
	void PlayCartoonEight()
    {
		RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		
		RgSprite tBg=RgCreator.CreateSprite(tRgCont,"internalNGUI/Atlas/Base/Base","bg_white",0,0,0);	
		tBg.SetStyle(UIBasicSprite.Type.Sliced);
		// The sprite is twice the app screen size each way, so it extends past the full-screen
		// background on every side.
		tBg.SetWH(Cf.screenToAppWidth*2,Cf.screenToAppHeight*2);
		tBg.SetColor(0x000000FF);
		
		// With Pivot.Left at x = -screenToAppWidth/2, the texture's left edge lines up with the
		// left edge of a full-screen texture centred at 0.
		RgTexture tCar1=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_11","cartoon_2_11",-Cf.screenToAppWidth/2,0,2,UIWidget.Pivot.Left);
		tCar1.SetWH(tCar1.Width*fltW,tCar1.Height*fltH);	
		
		float tflt = 0;
		RgTexture tCar2=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_12","cartoon_2_12",-Cf.screenToAppWidth/2,0,3,UIWidget.Pivot.Left);
		tCar2.SetWH(tCar2.Width*fltW,tCar2.Height*fltH);
		
		// Starts one app height above centre and tweens to (0, 0) over 0.2 s.
		RgTexture tCar3=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_13","cartoon_2_13",0,Cf.screenToAppHeight,2);	
		tCar3.SetWH(tCar3.Width*fltW,tCar3.Height*fltH);
		tCar3.SetTweenTowardPos(0,0,0.2f,UITweener.Style.Once);
		
		CartoonCont.RegisterDelay(()=>{
			// Created at the top edge with Pivot.Top, then set to scale 1.5 and z -500. The two
			// 0.5 s BounceIn tweens below animate its scale to 1 and its z through
			// SetTweenPosZ(500).
			RgTexture tCar4=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_14","cartoon_2_14",0,Cf.screenToAppHeight/2,3,UIWidget.Pivot.Top);	
			tCar4.SetWH(tCar4.Width*fltW,tCar4.Height*fltH);
			tCar4.SetScale(1.5f);	
			tCar4.tf.localPosition = new Vector3(0,Cf.screenToAppHeight/2,-500);
			
			mEsound=Sound.instance.PlayGuide("c002");		
				
			if(mEsound!=null)
			{
				tflt=UtilG.FloatOne(mEsound.audioSource.clip.length);
			}else
			{
				tflt=0.5f;
			}
			
			TweenScale tScale=tCar4.SetTweenTowardScale(1f,0.5f,UITweener.Style.Once);
			tScale.method = UITweener.Method.BounceIn;	
			
			TweenPosition tPosA=tCar4.SetTweenPosZ(500,0.5f,UITweener.Style.Once);
			tPosA.method = UITweener.Method.BounceIn;	
			
			CartoonCont.RegisterDelay(()=>{
				mIsNextCartoon = true;
				NextCartoonDelegate(5f);
			},tflt);
		},0.3f);
    }
	
	/// <summary>
	/// Builds scene eight's end state. cartoon_2_13 goes straight to (0, 0) and cartoon_2_14 sits
	/// at the top edge with no scale or z change.
	/// </summary>
	void PlayCartoonEightADD()
    {
		RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		RgSprite tBg=RgCreator.CreateSprite(tRgCont,"internalNGUI/Atlas/Base/Base","bg_white",0,0,0);	
		tBg.SetStyle(UIBasicSprite.Type.Sliced);
		tBg.SetWH(Cf.screenToAppWidth*2,Cf.screenToAppHeight*2);
		tBg.SetColor(0x000000FF);
		
		RgTexture tCar1=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_11","cartoon_2_11",-Cf.screenToAppWidth/2,0,2,UIWidget.Pivot.Left);
		tCar1.SetWH(tCar1.Width*fltW,tCar1.Height*fltH);	
		
		RgTexture tCar2=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_12","cartoon_2_12",-Cf.screenToAppWidth/2,0,3,UIWidget.Pivot.Left);
		tCar2.SetWH(tCar2.Width*fltW,tCar2.Height*fltH);
		RgTexture tCar3=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_13","cartoon_2_13",0,0,2);	
		tCar3.SetWH(tCar3.Width*fltW,tCar3.Height*fltH);
		
		RgTexture tCar4=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_14","cartoon_2_14",0,Cf.screenToAppHeight/2,3,UIWidget.Pivot.Top);	
		tCar4.SetWH(tCar4.Width*fltW,tCar4.Height*fltH);
		
		NextCartoonDelegate(5f);
    }
	
	/// <summary>
	/// Shows scene nine. It rebuilds scene eight's end layout and slides cartoon_2_15 up on the
	/// right. At 0.3 s cartoon_2_16 bounces in with voice c003, and the next cartoon follows after
	/// that clip.
	/// </summary>
	void PlayCartoonNine()
    {
		
		RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		
		RgSprite tBg=RgCreator.CreateSprite(tRgCont,"internalNGUI/Atlas/Base/Base","bg_white",0,0,0);	
		tBg.SetStyle(UIBasicSprite.Type.Sliced);
		tBg.SetWH(Cf.screenToAppWidth*2,Cf.screenToAppHeight*2);
		tBg.SetColor(0x000000FF);
		
		RgTexture tCar1=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_11","cartoon_2_11",-Cf.screenToAppWidth/2,0,2,UIWidget.Pivot.Left);
		tCar1.SetWH(tCar1.Width*fltW,tCar1.Height*fltH);	
		
		float tflt = 0;
		RgTexture tCar2=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_12","cartoon_2_12",-Cf.screenToAppWidth/2,0,3,UIWidget.Pivot.Left);
		tCar2.SetWH(tCar2.Width*fltW,tCar2.Height*fltH);
		
		RgTexture tCar3=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_13","cartoon_2_13",0,0,2);	
		tCar3.SetWH(tCar3.Width*fltW,tCar3.Height*fltH);
		
		RgTexture tCar4=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_14","cartoon_2_14",0,0,3,UIWidget.Pivot.Top);	
		tCar4.SetWH(tCar4.Width*fltW,tCar4.Height*fltH);
		// Placed at the top edge and z -500 directly. No tween is started on it here.
		tCar4.tf.localPosition = new Vector3(0,Cf.screenToAppHeight/2,-500);
		
		
		// Pivot.Right at x = screenToAppWidth/2 puts its right edge at the full-screen
		// background's right edge. It tweens from y = -screenToAppHeight to 0 over 0.2 s.
		RgTexture tCar5=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_15","cartoon_2_15",Cf.screenToAppWidth/2,-Cf.screenToAppHeight,4,UIWidget.Pivot.Right);	
		tCar5.SetWH(tCar5.Width*fltW,tCar5.Height*fltH);
		tCar5.SetTweenTowardPos(Cf.screenToAppWidth/2,0,0.2f,UITweener.Style.Once);
		
		CartoonCont.RegisterDelay(()=>{
			RgTexture tCar6=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_16","cartoon_2_16",Cf.screenToAppWidth/2,0,5,UIWidget.Pivot.Right);	
			tCar6.SetWH(tCar6.Width*fltW,tCar6.Height*fltH);
			tCar6.SetScale(1.5f);
			// Uses the same pop-in as cartoon_2_14 in PlayCartoonEight: scale 1.5 and z -500,
			// animated by the BounceIn tweens below.
			tCar6.tf.localPosition = new Vector3(Cf.screenToAppWidth/2,0,-500);
			mEsound=Sound.instance.PlayGuide("c003");
				
			if(mEsound!=null)
			{
				tflt=UtilG.FloatOne(mEsound.audioSource.clip.length);
			}else
			{
				tflt=0.5f;
			}
			TweenScale tScale=tCar6.SetTweenTowardScale(1f,0.5f,UITweener.Style.Once);
			tScale.method = UITweener.Method.BounceIn;	
			
			TweenPosition tPosA=tCar6.SetTweenPosZ(500,0.5f,UITweener.Style.Once);
			tPosA.method = UITweener.Method.BounceIn;		
			
			CartoonCont.RegisterDelay(()=>{
				mIsNextCartoon = true;
				NextCartoonDelegate(5f);
			},tflt);
		},0.3f);
    }
	
	/// <summary>
	/// Builds scene nine's end state with all six cartoon_2 panels at rest and no sound.
	/// </summary>
	void PlayCartoonNineADD()
    {
		RgContainer tRgCont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		
		RgSprite tBg=RgCreator.CreateSprite(tRgCont,"internalNGUI/Atlas/Base/Base","bg_white",0,0,0);	
		tBg.SetStyle(UIBasicSprite.Type.Sliced);
		tBg.SetWH(Cf.screenToAppWidth*2,Cf.screenToAppHeight*2);
		tBg.SetColor(0x000000FF);
		
		RgTexture tCar1=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_11","cartoon_2_11",-Cf.screenToAppWidth/2,0,2,UIWidget.Pivot.Left);
		tCar1.SetWH(tCar1.Width*fltW,tCar1.Height*fltH);	
		
		RgTexture tCar2=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_12","cartoon_2_12",-Cf.screenToAppWidth/2,0,3,UIWidget.Pivot.Left);
		tCar2.SetWH(tCar2.Width*fltW,tCar2.Height*fltH);
		
		RgTexture tCar3=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_13","cartoon_2_13",0,0,2);	
		tCar3.SetWH(tCar3.Width*fltW,tCar3.Height*fltH);
		
		RgTexture tCar4=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_14","cartoon_2_14",0,Cf.screenToAppHeight/2,3,UIWidget.Pivot.Top);	
		tCar4.SetWH(tCar4.Width*fltW,tCar4.Height*fltH);
		
		RgTexture tCar5=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_15","cartoon_2_15",Cf.screenToAppWidth/2,0,4,UIWidget.Pivot.Right);	
		tCar5.SetWH(tCar5.Width*fltW,tCar5.Height*fltH);
		
	

		RgTexture tCar6=RgCreator.CreateTexture(tRgCont,"internalNGUI/Textures/Guide/cartoon_2_16","cartoon_2_16",Cf.screenToAppWidth/2,0,5,UIWidget.Pivot.Right);	
		tCar6.SetWH(tCar6.Width*fltW,tCar6.Height*fltH);

		NextCartoonDelegate(5f);
    }

	
	#endregion
	
	/// <summary>
	/// Typewriter effect. Each step waits 0.05 s on TxtCont, shows the first len characters plus
	/// one padding character for each character not yet shown, then calls itself with len + 1. For
	/// a 4-character string and len 0, the steps show 0, 1, 2, 3 and then 4 characters, so the full
	/// text appears after five steps, about 0.25 s.
	/// </summary>
	void SetLabelPlayText(RgLabel label,string str,int len = 0)
    {
        TxtCont.RegisterDelay(()=>{
            //刷新字符串
            string sptyStr=string.Empty;
            // The padding keeps every intermediate text at str.Length characters. When len equals
            // the length, no padding is added.
            for(int i=0;i<str.Length-len;i++)
            {
                sptyStr+="　";
            }
            
            // Final step: show the whole string and stop recursing. An empty string reaches this
            // branch on the first step.
            if(len>=str.Length)
            {
                // If the label is null the chain stops here, and TxtCont is not recreated.
                if(label==null)
                    return;
                label.Text = str.Substring(0,len) + sptyStr;	
                if(TxtCont!=null)
                {
                  // TxtCont is destroyed and replaced by a fresh container under this object, so a
                  // later SetLabelPlayText call registers on the new one.
                  UtilG.Destory(TxtCont);	
                }
                TxtCont = RgCreator.CreateContainer(this,"TxtCont",0,0,0,0);
            }else
            {
                if(label==null)
                    return;
                label.Text = str.Substring(0,len) + sptyStr;	
                // Each recursive call only schedules the next step and returns, so the call stack
                // does not grow between characters.
                len=len+1;
                SetLabelPlayText(label,str,len);				
            }
        },0.05f);		        
    }
	
	/// <summary>
	/// Closing text screen. It shows scene nine's layout and fades a black cover in over 0.5 s,
	/// then hides the panels and types Lang entry (4,3). After 0.1 s per character it fades out,
	/// clears the cartoon and creates the summon build through ESummon.
	/// </summary>
	void ShowLabel()
	{
		RgContainer Cont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		RgSprite tBg=RgCreator.CreateSprite(Cont,"internalNGUI/Atlas/Base/Base","bg_white",0,0,0);	
		tBg.SetStyle(UIBasicSprite.Type.Sliced);
		tBg.SetWH(Cf.screenToAppWidth*2,Cf.screenToAppHeight*2);
		tBg.SetColor(0x000000FF);
		
		RgTexture tCar11=RgCreator.CreateTexture(Cont,"internalNGUI/Textures/Guide/cartoon_2_11","cartoon_2_11",-Cf.screenToAppWidth/2,0,0,UIWidget.Pivot.Left);
		tCar11.SetWH(tCar11.Width*fltW,tCar11.Height*fltH);	
		
		RgTexture tCar12=RgCreator.CreateTexture(Cont,"internalNGUI/Textures/Guide/cartoon_2_12","cartoon_2_12",-Cf.screenToAppWidth/2,0,1,UIWidget.Pivot.Left);
		tCar12.SetWH(tCar12.Width*fltW,tCar12.Height*fltH);
		
		RgTexture tCar13=RgCreator.CreateTexture(Cont,"internalNGUI/Textures/Guide/cartoon_2_13","cartoon_2_13",0,0,2);	
		tCar13.SetWH(tCar13.Width*fltW,tCar13.Height*fltH);
		
		RgTexture tCar14=RgCreator.CreateTexture(Cont,"internalNGUI/Textures/Guide/cartoon_2_14","cartoon_2_14",0,Cf.screenToAppHeight/2,3,UIWidget.Pivot.Top);	
		tCar14.SetWH(tCar14.Width*fltW,tCar14.Height*fltH);
		
		
		RgTexture tCar15=RgCreator.CreateTexture(Cont,"internalNGUI/Textures/Guide/cartoon_2_15","cartoon_2_15",Cf.screenToAppWidth/2,0,4,UIWidget.Pivot.Right);	
		tCar15.SetWH(tCar15.Width*fltW,tCar15.Height*fltH);
		

		RgTexture tCar16=RgCreator.CreateTexture(Cont,"internalNGUI/Textures/Guide/cartoon_2_16","cartoon_2_16",Cf.screenToAppWidth/2,0,5,UIWidget.Pivot.Right);	
		tCar16.SetWH(tCar16.Width*fltW,tCar16.Height*fltH);
		
		
		
		// The cover sits at depth 10, above every panel (depths 0 to 5). It is created fully
		// transparent and tweened to alpha 1 over 0.5 s, and the delay below is also 0.5 s, so the
		// panels are hidden once the cover is opaque.
		RgSprite tBgTwo=RgCreator.CreateSprite(Cont,"internalNGUI/Atlas/Base/Base","bg_white",0,0,10);	
		tBgTwo.SetStyle(UIBasicSprite.Type.Sliced);
		tBgTwo.SetWH(Cf.screenToAppWidth*2,Cf.screenToAppHeight*2);
		tBgTwo.SetColor(0x00000000);
		tBgTwo.SetTweenTowardAlpha(1f,0.5f,UITweener.Style.Once);
		
		// The left-pivoted caption starts empty for SetLabelPlayText.
		RgLabel tLable = RgCreator.CreateText(Cont,string.Empty,-320f,100f,20,25,UIWidget.Pivot.Left,0,0xFAECBBFF);
		tLable.SetSpacling(5,15);
		
		CartoonCont.RegisterDelay(()=>{
			tBg.active = false;
			tCar11.active = false;
			tCar12.active = false;
			tCar13.active = false;
			tCar14.active = false;
			tCar15.active = false;
			tCar16.active = false;
			
			string tStr_A = Lang.inst().Get(4,3);
			// mEsound is replaced by guide sound "1". It is paused and cleared below when the
			// screen closes.
			mEsound=Sound.instance.PlayGuide("1");
			
			// Reading time is 0.1 s per character. A 30-character string waits 3 s, while typing
			// it at 0.05 s per step takes about 1.55 s, so the text is complete before the fade.
			float tflt = 0.1f * tStr_A.Length;
			SetLabelPlayText(tLable,tStr_A,0);
						
			//延迟跳出卡通
			CartoonCont.RegisterDelay(()=>{
				
				// Fades the cover and the caption out together over 0.5 s.
				tBgTwo.SetTweenTowardAlpha(0f,0.5f,UITweener.Style.Once);
				tLable.SetTweenTowardAlpha(0f,0.5f,UITweener.Style.Once);
				
				// Marks the cartoon finished, clears IsClick and sets IsInitScene. These are
				// fields shared across UGuide.
				mIsNextCartoon = true;
				IsClick = false;
				IsInitScene = true;
				// CartoonCont is destroyed only after the 0.5 s fade, and the null check covers
				// the case where it is already gone.
				CartoonCont.RegisterDelay(()=>{
					if(CartoonCont!=null)
					{
						UtilG.Destory(CartoonCont);
					}
				},0.5f);
				
				// Pauses the voice with 0 and drops the handle.
				if(mEsound!=null)
				{
					mEsound.Pause(0);
					mEsound=null;
				}
                // Creates the summon build under UI.instance.uMain, passing PlayComplete, then
                // refreshes the build's silver from Dt.inst.dCsb.s.
                ESummon.Create(null, UI.instance.uMain, null, PlayComplete, Cf.BuildEnum.Summon, 0);
                EHomeScene.instance.UpdateSilverInBuild(Dt.inst.dCsb.s);
				
			},tflt);
		},0.5f);
	}
	
	/// <summary>
	/// Direct form of the closing screen: an opaque black cover and the full Lang (4,3) caption at
	/// once. After 1 s it runs the same fade, cleanup, flag changes and ESummon creation as
	/// ShowLabel.
	/// </summary>
	void ShowLabelADD()
	{
		RgContainer Cont = RgCreator.CreateContainer(CartoonCont,"tRgCont",0,0,5,0);
		RgSprite tBgW=RgCreator.CreateSprite(Cont,"internalNGUI/Atlas/Base/Base","bg_white",0,0,10);	
		tBgW.SetStyle(UIBasicSprite.Type.Sliced);
		tBgW.SetWH(Cf.screenToAppWidth*2,Cf.screenToAppHeight*2);
		tBgW.SetColor(0x000000FF);
		
		RgLabel tLableTxt = RgCreator.CreateText(Cont,Lang.inst().Get(4,3),-320f,100f,20,25,UIWidget.Pivot.Left,0,0xFAECBBFF);
		tLableTxt.SetSpacling(5,15);
		//延迟跳出卡通
		RgContainer tCont = RgCreator.CreateContainer(Cont,"tcont",0,0,0,0);
		// The 1 s delay is registered on a new child container, tCont, rather than on CartoonCont.
		tCont.RegisterDelay(()=>{
			
			tBgW.SetTweenTowardAlpha(0f,0.5f,UITweener.Style.Once);
			// Fades the caption by tweening to the same colour with alpha 00, where ShowLabel
			// tweens alpha instead.
			tLableTxt.SetTweenTowardColor(0xFAECBB00,0.5f,UITweener.Style.Once);
			
			IsInitScene = true;
			CartoonCont.RegisterDelay(()=>{
				if(CartoonCont!=null)
				{
					UtilG.Destory(CartoonCont);
				}
			},0.5f);
			
			if(mEsound!=null)
			{
				mEsound.Pause(0);
				mEsound=null;
			}	
			mIsNextCartoon = true;
			IsClick = false;
            ESummon.Create(null, UI.instance.uMain, null, PlayComplete, Cf.BuildEnum.Summon, 0);
            EHomeScene.instance.UpdateSilverInBuild(Dt.inst.dCsb.s);
		},1f);
	}
}
}

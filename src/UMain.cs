/*
 * Owns every top-level UI panel of the game as a public field and decides which of them exist at
 * each stage: boot assets, home scene and fight scene. Most panels get an Add/Remove/Update trio:
 * Add creates the panel through RgCreator.Create with this container as parent and calls its
 * Init(this), Remove passes the field to UtilG.Destory and stores the result back, and Update runs
 * Remove then Add. InitHomeUI and EnterSceneHome read guide progress through Cf.IsHaveGuide, write
 * Cf.GUIDE_STEP and Cf.GUIDE_STEP_IDX, and schedule a delayed building click in EHomeScene.
 * InitSceneUI swaps the home setup for the fight panels, and ShowAddDropTwo plays a short floating
 * reward animation.
 */
namespace mivitia.VeldeTor
{
   using System;
   using UnityEngine;
   /// <summary>
   /// UMain is itself an RgContainer. That is why this is passed as parent to every RgCreator call
   /// and to UtilUI.CreateConfirm, and why RegisterDelay, which is not declared here, can be called
   /// on it.
   /// </summary>
   public class UMain : RgContainer
  {
     /// <summary>
     /// Each field below holds the live instance of one panel: its Add method overwrites it and its
     /// Remove method reassigns it from UtilG.Destory. InitHomeUI and UpdateInitial test uRunHorse
     /// against null to decide whether to build it, so these fields also serve as presence checks.
     /// Code that caches a panel reference must re-read the field after any Update call.
     /// </summary>
     public UBg uBg;
     public UMenu uMenu;
     public UFight uFight;
     public UCover uCover;
     public UFightResult uFightResult;
     public ULoading uLoading;
     public UAccount uAccount;
     public UGuide uGuide;
     public UWinAmuletHelp uWinAmuletHelp;
     public UHomeMenu uHomeMenu;
     public UHomeInfo uHomeInfo;
     public URunHorse uRunHorse;
     public UWorldMap uWorldMap;
     public UWinUnderCity uWinUnderCity;
     public UWinSetting uWinSetting;
     public UWinTeam uWinTeam;
     public UWinSelectLevels uWinSelectLevels;
     public UWinTask uWinTask;
     public UWinTavern uWinTavern;
     public UWinTavernMes uWinTavernMes;
     public UWinJubaoxiangMes uWinJubaoxiangMes;
     public UWinWaiyumenMes uWinWaiyumenMes;
     public UWinJulingtaMes uWinJulingtaMes;
     public UWinMingshenhaoMes uWinMingshenhaoMes;
     public UWinZhaocaimaoMes uWinZhaocaimaoMes;
     public UWinCompound uWinCompound;
     public UWinMail uWinMail;
     public UWinShop uWinShop;
     public UWinPk uWinPk;
     public UWinSummon uWinSummon;
     public UWinSummonMes uWinSummonMes;
     public UWinStrength uWinStrength;
     public UWinPetEvolution uWinPetEvolution;
     public UWinMagicShop uWinMagicShop;
     public UWinMagicShopMes uWinMagicShopMes;
     public UWinPet uWinPet;
     public UWinRune uWinRune;
     public UWinDefense uWinDefense;
     public UWinStorehouse uWinStorehouse;
     public UNetwork uNetwork;
     public UWinWakeResult uWinWakeResult;
     public UWinLvUp uWinLvUp;
     public UAsset uAsset;
     public UWinFriend uWinFriend;
     public UWinChat uWinChat;
     public UWinFightSet uWinFightSet;
     public UBootBg uBootBg;
     public UWinGuide uWinGuide;
     public UWinFriendDef uWinFriendDef;
     public UFriendVisit uFriendVisit;
     /// <summary>
     /// Holds the quit confirmation from UtilUI.CreateConfirm rather than a dedicated panel type.
     /// QuitGame uses it as an open/closed toggle, and the dialog's cancel callback writes null
     /// back here.
     /// </summary>
     public RgContainer uQuitGame;
     public UWinActivity uWinActivity;
     public UWinZhaocaimao uWinZhaocaimao;
     public UWinFirstPay uWinFirstPay;
     public UWinVip uWinVip;
     public UWinYuShenTan uWinYuShenTan;
     public UWinPetResolve uWinPetResolve;
     public UWinPetFuse uWinPetFuse;
     public UWinPetFuseAndResolveMes uWinPetFuseAndResolveMes;
     public UWinPetCollection uWinPetCollection;
     public UWinNotice uWinNotice;
     public UWinShiLianTa uWinShiLianTa;
     public UWinShiLianTaMes uWinShiLianTaMes;
     public UWinFormation uWinFormation;
     public UWinAd uWinAd; 
     public UPreviewUnit uPreviewUnit;
     public UWinOnlineAward uWinOnlineAward;
     public UWinServerAward uWinServerAward;
     public UWinActivityNotice uWinActivityNotice;
     public UWinShortTermActivity uWinShortTermActivity;
     public UWinMikoBlessing uWinMikoBlessing;
     
     /// <summary>
     /// Only logs; none of the panels is created here.
     /// </summary>
     public void Init()
    {
       UtilG.Log("UMain 初始化 Init");
    }

     /// <summary>
     /// Builds the boot background first and then the asset panel. Both go through the Update form,
     /// so a second call tears down and recreates them instead of stacking copies.
     /// </summary>
     public void InitAssetUI()
    {
       
       UpdateUBootBg();
       
       
       UpdateUAsset();
       
       
    }

     /// <summary>
     /// Shows the notice window during logic setup unless the SDK reports one particular id.
     /// </summary>
     public void InitLogicUI()
    {
       
       
       // Equals is called on the literal rather than on the SDK result, so a null id compares
       // unequal instead of throwing, and the notice is still shown for it.
       if(!"2".Equals(VeldeTor.instance.theSDK.GetElmeroSDKID()))
       {
          UpdateWinNotice(); 
       }
       
    }

     /// <summary>
     /// Picks exactly one home-entry path from the guide progress. The branches are tested top to
     /// bottom and the first match wins; every path calls EnterSceneHome(true). Only the first
     /// branch looks at _guide, and the Step_three branch is the only one without a Cf.IS_GUIDE
     /// test. After the chosen branch, the iOS purchase listener starts when the SDK is ElmeroIOS.
     /// </summary>
     public void InitHomeUI(bool _guide = true)
    {
        // Example: with _guide false and IsHaveGuide(Step_one) true, this branch is skipped. If
        // IsHaveGuide(Step_one_one) is also true the second branch runs; otherwise the later tests
        // decide.
        if(_guide && Cf.IS_GUIDE && Cf.IsHaveGuide(Cf.GuideStep.Step_one))
      {
            //引导开启，小黑屋第一个引导  第一个Idx
            PlayerPrefs.DeleteKey("cartoon"+Dt.inst.dCub.i);
            // Just before this, the PlayerPrefs key formed by appending Dt.inst.dCub.i to
            // "cartoon" is deleted, so only that one stored entry is cleared. The index is reset
            // to 0 before entry and before UpdateGuide rebuilds the guide panel. Cf.GUIDE_STEP is
            // left unchanged in this branch.
            Cf.GUIDE_STEP_IDX = 0;
            
            EnterSceneHome(true);
            // The guide panel is rebuilt after EnterSceneHome(true) has returned. By then that
            // call has already removed the loading panel and run UtilG.GC.
            UpdateGuide(); 
            
      }
      else if(Cf.IS_GUIDE && Cf.IsHaveGuide(Cf.GuideStep.Step_one_one))
      {
          //小黑屋第一步引导 第二个Idx
          
          Cf.GUIDE_STEP = Cf.GuideStep.Step_one_one;
          // The step is set before entering, but the index is written only after EnterSceneHome
          // returns. The GUIDE_STEP_IDX log line at the start of EnterSceneHome therefore prints
          // the earlier index, not 1.
          EnterSceneHome(true);
          Cf.GUIDE_STEP_IDX = 1;
          UI.instance.uMain.UpdateGuide();
      }
      else if(Cf.IS_GUIDE && Cf.IsHaveGuide(Cf.GuideStep.Step_one_two))
      {
          // ShelterGuide runs first. The scene is then entered, and the home info and menu are
          // rebuilt by UpdateInitial, which also creates the marquee panel when uRunHorse is null.
          GuideManager.ShelterGuide();
          
          EnterSceneHome(true);
          UpdateInitial( false);
          if(uRunHorse==null) 
             UpdateRunHorse();
           
          // Step and index are written only inside this callback, one second later, together with
          // the guided click on the Summon building. Until it fires, Cf.GUIDE_STEP keeps its
          // earlier value for any code that reads it, including the Step_three test in
          // EnterSceneHome's creation callback.
          RegisterDelay(delegate()
        {
          Cf.GUIDE_STEP = Cf.GuideStep.Step_one_two;
          Cf.GUIDE_STEP_IDX = 2; 
          EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Summon, true);

        }, 1.0f);
      }
      else if(Cf.IsHaveGuide(Cf.GuideStep.Step_three) && !Cf.IsHaveGuide(Cf.GuideStep.Step_four_one))
      {
          //召唤医院直接进医院MainGui第5步
        
            Cf.GUIDE_STEP = Cf.GuideStep.Step_three;
            // Setting Step_three with index 1 before EnterSceneHome lets the Step_three case in
            // its creation callback schedule the click on the Summon building. That case needs
            // Cf.IS_GUIDE true, GUIDE_STEP equal to Step_three and index 1. With Cf.IS_GUIDE false
            // this branch still sets both values, but no click follows.
            Cf.GUIDE_STEP_IDX = 1;
          
            EnterSceneHome(true);
            UpdateInitial( false);
            if(uRunHorse==null) 
             UpdateRunHorse();
        
      }
      else
      {
          //正常进入
           EnterSceneHome(true);
           // Default path when no guide case matches: the scene first, then home info and menu,
           // then the marquee.
           UpdateInitial( false);
           if(uRunHorse==null) 
             UpdateRunHorse();
      }
      
      
      // Runs after whichever branch was taken. The is test keeps the as cast from producing null
      // on other SDKs.
      if (VeldeTor.instance.theSDK is ElmeroIOS) 
       {
          (VeldeTor.instance.theSDK as ElmeroIOS).IapStartListener();
       }

    }

     /// <summary>
     /// Switches audio from fight result to home, points the scene camera at the main scene and
     /// creates EHomeScene with a callback that may start a guide step. _first selects between two
     /// nearly identical blocks. The first-entry block also fades UI and scene brightness and
     /// removes the loading panel before garbage collection; the other collects first and removes
     /// the loading panel afterwards. Both callbacks hold the same four guide cases, so a change to
     /// one case must be made in both.
     /// </summary>
     public void EnterSceneHome(bool _first = false)
    {
       // Mirror of InitSceneUI, which removes the home sound and plays the fight sound.
       Sound.instance.RemoveFightResult();
       Sound.instance.PlayHome();
       Cam.instance.SetSceneCamToMainScene();
       UtilG.Log("Cf.GUIDE_STEP========="+"EnterSceneHome"+"====="+"进入主场景=======" + Cf.GUIDE_STEP);
       UtilG.Log("Cf.GUIDE_STEP_IDX========="+"EnterSceneHome"+"==="+"进入主场景========="+Cf.GUIDE_STEP_IDX);
       if(_first == true)
      {
         // The callback checks four guide cases in order and acts only on the first match. Each
         // acting case calls GuideManager.ShelterGuide and schedules
         // EHomeScene.instance.ClickGuideHouse one second later through
         // UI.instance.uMain.RegisterDelay. With Cf.IS_GUIDE false nothing happens.
         EHomeScene.Create(this, delegate()
        {

            if(Cf.IS_GUIDE)
           {
               // Chosen when IsHaveGuide(Step_four_one) is true and IsHaveGuide(Step_two) is
               // false. It sets index 1 and schedules the Transport building click with both extra
               // flags true.
               if(Cf.IsHaveGuide(Cf.GuideStep.Step_four_one) && !Cf.IsHaveGuide(Cf.GuideStep.Step_two))
             {
                  UtilG.Log("Cf.GuideStep.Step_four_one============="+"EnterSceneHome"+"================="+Cf.GuideStep.Step_four_one);  
                  Cf.GUIDE_STEP = Cf.GuideStep.Step_four_one;
                  Cf.GUIDE_STEP_IDX = 1;
               
                  GuideManager.ShelterGuide();
                  //引导开启，直接进新手第一场战斗
               
                  UI.instance.uMain.RegisterDelay(delegate()
                 {  //进入小黑屋  
                    EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Transport,true,true);
                 },1.0f);
             }
               else if(Cf.IsHaveGuide(Cf.GuideStep.Step_three) && !Cf.IsHaveGuide(Cf.GuideStep.Step_four_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_three)
             {
                  UtilG.Log("Cf.GuideStep.Step_three============="+"EnterSceneHome"+"================="+Cf.GuideStep.Step_three); 
                    // This case expects the step and index to have been set before entry, as
                    // InitHomeUI's Step_three branch does. With any index other than 1 it does
                    // nothing, not even ShelterGuide.
                    if(Cf.GUIDE_STEP_IDX == 1)
                   {
                    
                       GuideManager.ShelterGuide();
                     //召唤医院直接进医院MainGui第5步
                     UI.instance.uMain.RegisterDelay(delegate()
                      {  
                         EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Summon,true, true); 
                       },1.0f);
                   }    
                   
             }
                else if(Cf.IsHaveGuide(Cf.GuideStep.Step_six) && !Cf.IsHaveGuide(Cf.GuideStep.Step_nine))
              {
                  // Step_six case: it sets index 1 and schedules a Strength building click with a
                  // single true flag.
                  UtilG.Log("Cf.GuideStep.Step_six=============="+"EnterSceneHome"+"================"+Cf.GuideStep.Step_six);  
                  Cf.GUIDE_STEP = Cf.GuideStep.Step_six;
                  Cf.GUIDE_STEP_IDX = 1;
                  
                  GuideManager.ShelterGuide();
                  
                  UI.instance.uMain.RegisterDelay(delegate()
                 {  EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Strength,true);
                 },1.0f);
              }
                else if(Cf.IsHaveGuide(Cf.GuideStep.Step_eleven) && !Cf.IsHaveGuide(Cf.GuideStep.Step_six))
              {
                  UtilG.Log("Cf.GuideStep.Step_eleven============="+"EnterSceneHome"+"================="+Cf.GuideStep.Step_eleven);  
                  Cf.GUIDE_STEP = Cf.GuideStep.Step_eleven;
                  // Unlike the other cases, this one uses index 4, and its delayed click targets
                  // the same Strength building as the Step_six case.
                  Cf.GUIDE_STEP_IDX = 4;
                  
                  GuideManager.ShelterGuide();
                  UI.instance.uMain.RegisterDelay(delegate()
                 {  
                      EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Strength,true);
                 },1.0f);
              }
           }
         
           
           
        } );  
         
         
       
        // The loading panel is removed as soon as EHomeScene.Create returns, not from inside its
        // callback, and UtilG.GC follows.
        this.RemoveLoading();  
        //删除汤屋 ，进行gc
        UtilG.GC();
       
       
       // Both brightness values are forced to 0 at once and then handed to two-second tweens. Only
       // the first entry does this; later entries leave the current brightness alone.
       Cam.instance.SetUIBrightness(0);
       Cam.instance.SetUIBrightnessTween(false, 2f,null, 0f);
       Cam.instance.SetSceneBrightness(0);
       Cam.instance.SetSceneBrightnessTween(false, 2f,null,0f); 
       
      }
      else
      {
         // Same guide routing as the first-entry callback; keep the two in step when editing
         // either.
         EHomeScene.Create(this, delegate()
        {
            if(Cf.IS_GUIDE)
           {
               if(Cf.IsHaveGuide(Cf.GuideStep.Step_four_one) && !Cf.IsHaveGuide(Cf.GuideStep.Step_two))
             {
                  UtilG.Log("Cf.GuideStep.Step_four_one============="+"EnterSceneHome"+"================="+Cf.GuideStep.Step_four_one);  
                  Cf.GUIDE_STEP = Cf.GuideStep.Step_four_one;
                  Cf.GUIDE_STEP_IDX = 1;
               
                  GuideManager.ShelterGuide();
                  //引导开启，直接进新手第一场战斗
               
                  UI.instance.uMain.RegisterDelay(delegate()
                 {  //进入小黑屋  
                     EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Transport, true,true);
                    },1.0f);
             }
               else if(Cf.IsHaveGuide(Cf.GuideStep.Step_three) && !Cf.IsHaveGuide(Cf.GuideStep.Step_four_one) && Cf.GUIDE_STEP == Cf.GuideStep.Step_three)
             {
                  UtilG.Log("Cf.GuideStep.Step_three============="+"EnterSceneHome"+"================="+Cf.GuideStep.Step_three); 
                    if(Cf.GUIDE_STEP_IDX == 1)
                   {
                    
                       GuideManager.ShelterGuide();
                     //召唤医院直接进医院MainGui第5步
                     UI.instance.uMain.RegisterDelay(delegate()
                      {  
                           EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Summon, true,true); 
                       },1.0f);
                   }    
                   
             }
                else if(Cf.IsHaveGuide(Cf.GuideStep.Step_six) && !Cf.IsHaveGuide(Cf.GuideStep.Step_nine))
              {
                  UtilG.Log("Cf.GuideStep.Step_six=============="+"EnterSceneHome"+"================"+Cf.GuideStep.Step_six);  
                  Cf.GUIDE_STEP = Cf.GuideStep.Step_six;
                  Cf.GUIDE_STEP_IDX = 1;
                  
                  GuideManager.ShelterGuide();
                  
                  UI.instance.uMain.RegisterDelay(delegate()
                 {  
                     EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Strength,true); 
                    },1.0f);
              }
                else if(Cf.IsHaveGuide(Cf.GuideStep.Step_eleven) && !Cf.IsHaveGuide(Cf.GuideStep.Step_six))
              {
                  UtilG.Log("Cf.GuideStep.Step_eleven============="+"EnterSceneHome"+"================="+Cf.GuideStep.Step_eleven);  
                  Cf.GUIDE_STEP = Cf.GuideStep.Step_eleven;
                  Cf.GUIDE_STEP_IDX = 4;
                 
                  GuideManager.ShelterGuide();
                  UI.instance.uMain.RegisterDelay(delegate()
                 {  
                     EHomeScene.instance.ClickGuideHouse(Cf.BuildEnum.Strength,true); 
                 },1.0f); 
              }
           }
        } ); 
       
        //gc Not First Enter  
        UtilG.GC();

        // Here collection runs before the loading panel is removed, and no brightness tween
        // follows.
        this.RemoveLoading();
      }
    }

     /// <summary>
     /// Prepares the fight screen. It drops a leftover guide panel, removes the background, swaps
     /// home sound for fight sound, and rebuilds the menu, fight and cover panels in that order.
     /// </summary>
     public void InitSceneUI()
    {
       
       
       // The guide panel is removed only at Step_one with index 2. At any other step or index it
       // stays on screen into the fight.
       if(Cf.GUIDE_STEP == Cf.GuideStep.Step_one && Cf.GUIDE_STEP_IDX == 2 && UI.instance.uMain != null)
      {
          UI.instance.uMain.RemoveGuide();
      }
      
       RemoveUBg();
      
       Sound.instance.RemoveHome();
       Sound.instance.PlayFight();
       
       UpdateUMenu();
       UpdateUFight();
       UpdateUCover();
       
       
    }

     /// <summary>
     /// Toggles the quit confirmation. On the first call, with the field null, the dialog is
     /// created: its confirm callback calls Application.Quit and its cancel callback writes null
     /// back to uQuitGame. On a second call while the dialog is still open, the dialog goes through
     /// UtilG.Destory and the field takes the result.
     /// </summary>
     public void QuitGame()
    {
       if (uQuitGame == null)
      {
         uQuitGame = UtilUI.CreateConfirm(this, "退出遊戲？", delegate()
        {
          Application.Quit();
         }, delegate() { uQuitGame = null; });
      }
      else
      {
         uQuitGame = UtilG.Destory<RgContainer>(uQuitGame);
      }
    }

    /// ////////////////////bg///////////////
     public void AddUBg()
    {
       // Unlike every other Create call in this class, no second argument is passed for the
       // background.
       uBg = RgCreator.Create<UBg>(this);
       uBg.Init(this);
    }

     public void RemoveUBg()
    {
       uBg = UtilG.Destory<UBg>(uBg);
    }

     /// <summary>
     /// Every Update method has this shape. The old instance is destroyed before the new one is
     /// created and given Init(this), so the field never refers to two live panels, and any
     /// reference to the old panel held elsewhere is stale afterwards.
     /// </summary>
     public void UpdateUBg()
    {
       RemoveUBg();
       AddUBg();
    }
    /// ///////////////////menu////////////////
     public void AddUMenu()
    {
       // UMenu gets 400 as the second Create argument. Panels in this class use 0, 200, 250, 300,
       // 400, 500, 600, 700, 800, 900 and 2000 there, passed unchanged to RgCreator.
       uMenu = RgCreator.Create<UMenu>(this, 400);
       uMenu.Init(this);
    }

     public void RemoveUMenu()
    {
       uMenu = UtilG.Destory<UMenu>(uMenu);
    }

     public void UpdateUMenu()
    {
       RemoveUMenu();
       AddUMenu();
    }
    /// //////////////////fight///////////////
     public void AddUFight()
    {
       // Rebuilt by every InitSceneUI call, so each fight scene gets a new UFight instance.
       uFight = RgCreator.Create<UFight>(this, 900);
       uFight.Init(this);
    }

     public void RemoveUFight()
    {
       uFight = UtilG.Destory<UFight>(uFight);
    }

     public void UpdateUFight()
    {
       RemoveUFight();
       AddUFight();
    }
    /// ///////////////////cover//////////////
     public void AddUCover()
    {
       uCover = RgCreator.Create<UCover>(this, 300);
       uCover.Init(this);
    }

     public void RemoveUCover()
    {
       uCover = UtilG.Destory<UCover>(uCover);
    }

     public void UpdateUCover()
    {
       RemoveUCover();
       AddUCover();
    }
    /// ///////////////////fightresult///////////////
     public void AddFightResult()
    {
       uFightResult = RgCreator.Create<UFightResult>(this, 700);
       uFightResult.Init(this);
    }

     public void RemoveFightResult()
    {
       uFightResult = UtilG.Destory<UFightResult>(uFightResult);
    }

     public void UpdateFightResult()
    {
       RemoveFightResult();
       AddFightResult();
    }
    /// //////////////////loading/////////////
     public void AddLoading()
    {
       uLoading = RgCreator.Create<ULoading>(this, 800);
       uLoading.Init(this);
    }

     /// <summary>
     /// Called by both EnterSceneHome branches, so every entry into the home scene clears the
     /// loading panel.
     /// </summary>
     public void RemoveLoading()
    {
       uLoading = UtilG.Destory<ULoading>(uLoading);
    }

     public void UpdateLoading()
    {
       RemoveLoading();
       AddLoading();
    }
    /// ///////////////////////homemenu/////////
     public void AddHomeMenu()
    {
       uHomeMenu = RgCreator.Create<UHomeMenu>(this, 200);
       uHomeMenu.Init(this);
    }

     public void RemoveHomeMenu()
    {
       // Also called from RemoveInitial, together with RemoveHomeInfo, when the home screen is
       // torn down.
       uHomeMenu = UtilG.Destory<UHomeMenu>(uHomeMenu);
    }

     public void UpdateHomeMenu()
    {
       RemoveHomeMenu();
       AddHomeMenu();
    }
    /// ////////////////////setting////////////////
     public void AddWinSetting()
    {
       uWinSetting = RgCreator.Create<UWinSetting>(this, 300);
       uWinSetting.Init(this);
    }

     public void RemoveWinSetting()
    {
       uWinSetting = UtilG.Destory<UWinSetting>(uWinSetting);
    }

     public void UpdateWinSetting()
    {
       RemoveWinSetting();
       AddWinSetting();
    }
    /// ///////////////////////homeinfo///////////////
     public void AddHomeInfo()
    {
       uHomeInfo = RgCreator.Create<UHomeInfo>(this, 200);
       uHomeInfo.Init(this);
    }

     public void RemoveHomeInfo()
    {
       uHomeInfo = UtilG.Destory<UHomeInfo>(uHomeInfo);
    }

     public void UpdateHomeInfo()
    {
       RemoveHomeInfo();
       AddHomeInfo();
    }
    /// ////////////runhorse//////////
     public void AddRunHorse()
    {
       uRunHorse = RgCreator.Create<URunHorse>(this, 200);
       uRunHorse.Init(this);
    }

     public void RemoveRunHorse()
    {
       // UpdateInitial and InitHomeUI create the marquee only when this field is null. Whether the
       // next UpdateInitial rebuilds it, and sets Cf.IS_SHOWRUNHORSE_FORMAP, therefore depends on
       // what UtilG.Destory leaves here.
       uRunHorse = UtilG.Destory<URunHorse>(uRunHorse);
    }

     public void UpdateRunHorse()
    {
       RemoveRunHorse();
       AddRunHorse();
    }
    /// ///////////////////team/////////////
     public void AddWinTeam()
    {
       uWinTeam = RgCreator.Create<UWinTeam>(this, 500);
       uWinTeam.Init(this);
    }

     public void RemoveWinTeam()
    {
       uWinTeam = UtilG.Destory<UWinTeam>(uWinTeam);
    }

     public void UpdateWinTeam()
    {
       this.RemoveWinTeam();
       this.AddWinTeam();
    }
     public void AddWinSelectLevels()
    {
       uWinSelectLevels = RgCreator.Create<UWinSelectLevels>(this, 300);
       uWinSelectLevels.Init(this); 
    }

     public void RemoveWinSelectLevels()
    {
       uWinSelectLevels = UtilG.Destory<UWinSelectLevels>(uWinSelectLevels);
    }

     public void UpdateWinSelectLevels()
    {
       this.RemoveWinSelectLevels();
       this.AddWinSelectLevels();
    }
    /// //////////////////worldmap///////////
     public void AddWorldMap()
    {
       // The world map uses 250 as the second Create argument, a value no other panel here uses.
       uWorldMap = RgCreator.Create<UWorldMap>(this, 250);
       uWorldMap.Init(this);
    }

     public void RemoveWorldMap()
    {
       uWorldMap = UtilG.Destory<UWorldMap>(uWorldMap);
    }

     public void UpdateWorldMap()
    {
       RemoveWorldMap();
       AddWorldMap();
    }
    /// //////////////////task//////////////
     public void AddWinTask()
    {
       uWinTask = RgCreator.Create<UWinTask>(this, 300);
       uWinTask.Init(this);
    }

     public void RemoveWinTask()
    {
       uWinTask = UtilG.Destory<UWinTask>(uWinTask);
    }

     public void UpdateWinTask()
    {
       this.RemoveWinTask();
       this.AddWinTask();
    }
    
     public void AddWinTavern()
    {
       uWinTavern = RgCreator.Create<UWinTavern>(this, 300);
       uWinTavern.Init(this);
    }

     public void RemoveWinTavern()
    {
       uWinTavern = UtilG.Destory<UWinTavern>(uWinTavern);
    }

     public void UpdateWinTavern()
    {
       this.RemoveWinTavern();
       this.AddWinTavern();
    }
     public void AddWinTavernMes()
    {
       uWinTavernMes = RgCreator.Create<UWinTavernMes>(this, 300);
       uWinTavernMes.Init(this);
    }

     public void RemoveWinTavernMes()
    {
       uWinTavernMes = UtilG.Destory<UWinTavernMes>(uWinTavernMes);
    }

     public void UpdateWinTavernMes()
    {
       this.RemoveWinTavernMes();
       this.AddWinTavernMes();
    }
     /// <summary>
     /// The message windows from here to the Zhaocaimao one share one layout. Each Update destroys
     /// the current window before creating a new one, so each field holds at most one instance
     /// created here.
     /// </summary>
     public void AddWinJubaoxiangMes()
    {
       uWinJubaoxiangMes = RgCreator.Create<UWinJubaoxiangMes>(this, 300);
       uWinJubaoxiangMes.Init(this);
    }

     public void RemoveWinJubaoxiangMes()
    {
       uWinJubaoxiangMes = UtilG.Destory<UWinJubaoxiangMes>(uWinJubaoxiangMes);
    }

     public void UpdateWinJubaoxiangMes()
    {
       this.RemoveWinJubaoxiangMes();
       this.AddWinJubaoxiangMes();
    }
    
    public void AddWinWaiyumenMes()
       {
          uWinWaiyumenMes = RgCreator.Create<UWinWaiyumenMes>(this, 300);
          uWinWaiyumenMes.Init(this);
       }
   
        public void RemoveWinWaiyumenMes()
       {
          uWinWaiyumenMes = UtilG.Destory<UWinWaiyumenMes>(uWinWaiyumenMes);
       }
   
        public void UpdateWinWaiyumenMes()
       {
          this.RemoveWinWaiyumenMes();
          this.AddWinWaiyumenMes();
       }
    
    
    public void AddWinJulingtaMes()
       {
          uWinJulingtaMes = RgCreator.Create<UWinJulingtaMes>(this, 300);
          uWinJulingtaMes.Init(this);
       }
   
        public void RemoveWinJulingtaMes()
       {
          uWinJulingtaMes = UtilG.Destory<UWinJulingtaMes>(uWinJulingtaMes);
       }
   
        public void UpdateWinJulingtaMes()
       {
          this.RemoveWinJulingtaMes();
          this.AddWinJulingtaMes();
       }
    
    public void AddWinMingshenhaoMes()
       {
          uWinMingshenhaoMes = RgCreator.Create<UWinMingshenhaoMes>(this, 300);
          uWinMingshenhaoMes.Init(this);
       }
   
        public void RemoveWinMingshenhaoMes()
       {
          uWinMingshenhaoMes = UtilG.Destory<UWinMingshenhaoMes>(uWinMingshenhaoMes);
       }
   
        public void UpdateWinMingshenhaoMes()
       {
          this.RemoveWinMingshenhaoMes();
          this.AddWinMingshenhaoMes();
       }
    
     public void AddWinZhaocaimaoMes()
       {
          uWinZhaocaimaoMes = RgCreator.Create<UWinZhaocaimaoMes>(this, 300);
          uWinZhaocaimaoMes.Init(this);
       }
   
        public void RemoveWinZhaocaimaoMes()
       {
          uWinZhaocaimaoMes = UtilG.Destory<UWinZhaocaimaoMes>(uWinZhaocaimaoMes);
       }
   
        public void UpdateWinZhaocaimaoMes()
       {
          this.RemoveWinZhaocaimaoMes();
          this.AddWinZhaocaimaoMes();
       }
   
    
     public void AddWinCompound()
    {
       uWinCompound = RgCreator.Create<UWinCompound>(this, 300);
       uWinCompound.Init(this);
    }

     public void RemoveWinCompound()
    {
       uWinCompound = UtilG.Destory<UWinCompound>(uWinCompound);
    }

     public void UpdateWinCompound()
    {
       this.RemoveWinCompound();
       this.AddWinCompound();
    }
    /// ////////////////mail///////
     public void AddWinMail()
    {
       uWinMail = RgCreator.Create<UWinMail>(this, 300);
       uWinMail.Init(this);
    }

     public void RemoveWinMail()
    {
       uWinMail = UtilG.Destory<UWinMail>(uWinMail);
    }

     public void UpdateWinMail()
    {
       this.RemoveWinMail();
       this.AddWinMail();
    }
    /// ////////////////account///////
     public void AddAccount()
    {
       uAccount = RgCreator.Create<UAccount>(this, 300);
       uAccount.Init(this);
    }

     public void RemoveAccount()
    {
       uAccount = UtilG.Destory<UAccount>(uAccount);
    }

     public void UpdateAccount()
    {
       RemoveAccount();
       AddAccount();
    }
    /// ///////////////////shop/////////////
     public void AddShop()
    {
       uWinShop = RgCreator.Create<UWinShop>(this, 300);
       uWinShop.Init(this);
    }

     public void RemoveShop()
    {
       uWinShop = UtilG.Destory<UWinShop>(uWinShop);
    }

     public void UpdateShop()
    {
       RemoveShop();
       AddShop();
    }
    /// ///////////////////pk card/////////////
     public void AddWinPk()
    {
       uWinPk = RgCreator.Create<UWinPk>(this, 300);
       uWinPk.Init(this);
    }

     public void RemoveWinPk()
    {
       uWinPk = UtilG.Destory<UWinPk>(uWinPk);
    }

     public void UpdateWinPk()
    {
       this.RemoveWinPk();
       this.AddWinPk();
    }
    /// ///////////////////summon/////////////
     public void AddWinSummon()
    {
       uWinSummon = RgCreator.Create<UWinSummon>(this, 300);
       uWinSummon.Init(this);
    }

     public void RemoveWinSummon()
    {
       uWinSummon = UtilG.Destory<UWinSummon>(uWinSummon);
    }

     public void UpdateWinSummon()
    {
       RemoveWinSummon();
       AddWinSummon();
    }
    
    
     /// ///////////////////summon message/////////////
     public void AddWinSummonMes()
    {
       uWinSummonMes = RgCreator.Create<UWinSummonMes>(this, 300);
       uWinSummonMes.Init(this);
    }

     public void RemoveWinSummonMes()
    {
       uWinSummonMes = UtilG.Destory<UWinSummonMes>(uWinSummonMes);
    }

     public void UpdateWinSummonMes()
    {
       RemoveWinSummonMes();
       AddWinSummonMes();
    }
    /// ///////////////////strength/////////////
     public void AddWinStrength()
    {
       uWinStrength = RgCreator.Create<UWinStrength>(this, 300);
       uWinStrength.Init(this);
    }

     public void RemoveWinStrength()
    {
       uWinStrength = UtilG.Destory<UWinStrength>(uWinStrength);
    }

     public void UpdateWinStrength()
    {
       RemoveWinStrength();
       AddWinStrength();
    }
    
        ///////////////////宠物进化/////////////
     public void AddWinPetEvolution()
    {
       uWinPetEvolution = RgCreator.Create<UWinPetEvolution>(this, 300);
       uWinPetEvolution.Init(this);
    }

     public void RemoveWinPetEvolution()
    {
       uWinPetEvolution = UtilG.Destory<UWinPetEvolution>(uWinPetEvolution);
    }

     public void UpdateWinPetEvolution()
    {
       RemoveWinPetEvolution();
       AddWinPetEvolution();
    }
    
     /// ///////////////////magic shop/////////////
     public void AddWinMagicShop()
    {
       // The magic shop, its message window, the rune window and the pet collection use 400 where
       // most windows use 300.
       uWinMagicShop = RgCreator.Create<UWinMagicShop>(this, 400);
       uWinMagicShop.Init(this);
    }

     public void RemoveWinMagicShop()
    {
       uWinMagicShop = UtilG.Destory<UWinMagicShop>(uWinMagicShop);
    }

     public void UpdateWinMagicShop()
    {
       RemoveWinMagicShop();
       AddWinMagicShop();
    }
    
     /// ///////////////////magic shop_message/////////////
     public void AddWinMagicShopMes()
    {
       uWinMagicShopMes = RgCreator.Create<UWinMagicShopMes>(this, 400);
       uWinMagicShopMes.Init(this);
    }

     public void RemoveWinMagicShopMes()
    {
       uWinMagicShopMes = UtilG.Destory<UWinMagicShopMes>(uWinMagicShopMes);
    }

     public void UpdateWinMagicShopMes()
    {
       RemoveWinMagicShopMes();
       AddWinMagicShopMes();
    }
    /// ///////////////////pet prop/////////////
     public void AddWinPet()
    {
       uWinPet = RgCreator.Create<UWinPet>(this, 300);
       uWinPet.Init(this);
    }

     public void RemoveWinPet()
    {
       uWinPet = UtilG.Destory<UWinPet>(uWinPet);
    }

     public void UpdateWinPet()
    {
       RemoveWinPet();
       AddWinPet();
    }

     public void AddWinRune()
    {
       uWinRune = RgCreator.Create<UWinRune>(this, 400);
       uWinRune.Init(this);
    }

     public void RemoveWinRune()
    {
       uWinRune = UtilG.Destory<UWinRune>(uWinRune);
    }

     public void UpdateWinRune()
    {
       RemoveWinRune();
       AddWinRune();
    }
    /// ///////////////////神器召集 /////////////
     public void AddWinDefense()
    {
       uWinDefense = RgCreator.Create<UWinDefense>(this, 300);
       uWinDefense.Init(this);
    }

     public void RemoveWinDefense()
    {
       uWinDefense = UtilG.Destory<UWinDefense>(uWinDefense);
    }

     public void UpdateWinDefense()
    {
       RemoveWinDefense();
       AddWinDefense();
    }
    /// //////////////////under city////////////
     public void AddWinUnderCity()
    {
       uWinUnderCity = RgCreator.Create<UWinUnderCity>(this, 300);
       uWinUnderCity.Init(this);
    }

     public void RemoveWinUnderCity()
    {
       uWinUnderCity = UtilG.Destory<UWinUnderCity>(uWinUnderCity);
    }

     public void UpdateWinUnderCity()
    {
       this.RemoveWinUnderCity();
       this.AddWinUnderCity();
    }
    /// ///////////////////storehouse/////////////
     public void AddWinStorehouse()
    {
       uWinStorehouse = RgCreator.Create<UWinStorehouse>(this, 300);
       uWinStorehouse.Init(this);
    }

     public void RemoveWinStorehouse()
    {
       uWinStorehouse = UtilG.Destory<UWinStorehouse>(uWinStorehouse);
    }

     public void UpdateWinStorehouse()
    {
       this.RemoveWinStorehouse();
       this.AddWinStorehouse();
    }
     /// ///////////////////UGuide/////////////
     public void AddGuide()
    {
       // Created by InitHomeUI's first two guide branches through UpdateGuide, and removed by
       // InitSceneUI at Step_one index 2.
       uGuide = RgCreator.Create<UGuide>(this, 300);
       uGuide.Init(this);
    }

     public void RemoveGuide()
    {
       uGuide = UtilG.Destory<UGuide>(uGuide);
    }

     public void UpdateGuide()
    {
       this.RemoveGuide();
       this.AddGuide();
    }
    
      /// ///////////////////apmuletHelp/////////////
     public void AddWinAmuletHelp()
    {
       uWinAmuletHelp = RgCreator.Create<UWinAmuletHelp>(this, 300);
       uWinAmuletHelp.Init(this);
    }

     public void RemoveWinAmuletHelp()
    {
       uWinAmuletHelp = UtilG.Destory<UWinAmuletHelp>(uWinAmuletHelp);
    }

     public void UpdateWinAmuletHelp()
    {
       this.RemoveWinAmuletHelp();
       this.AddWinAmuletHelp();
    }
    
     /// ///////////////////winwakeresult/////////////
     public void AddWinWakeResult()
    {
       uWinWakeResult = RgCreator.Create<UWinWakeResult>(this, 300);
       uWinWakeResult.Init(this);
    }

     public void RemoveWinWakeResult()
    {
       uWinWakeResult = UtilG.Destory<UWinWakeResult>(uWinWakeResult);
    }

     public void UpdateWinWakeResult()
    {
       RemoveWinWakeResult();
       AddWinWakeResult();
    }
    
     public void AddNetwork()
    {
       // UNetwork has no Update method, so rebuilding it means calling RemoveNetwork and then
       // AddNetwork. Its 2000 is the largest Create argument in this class.
       uNetwork = RgCreator.Create<UNetwork>(this, 2000);
       uNetwork.Init(this);
    }

     public void RemoveNetwork()
    {
       uNetwork = UtilG.Destory<UNetwork>(uNetwork);
    }
    
    /// ///////////////////lvup/////////////
     public void AddWinLvUp()
    {
       uWinLvUp = RgCreator.Create<UWinLvUp>(this, 500);
       uWinLvUp.Init(this);
    }

     public void RemoveWinLvUp()
    {
       uWinLvUp = UtilG.Destory<UWinLvUp>(uWinLvUp);
    }

     public void UpdateWinLvUp()
    {
       RemoveWinLvUp();
       AddWinLvUp();
    }
    /// ////////////////asset///////
     public void AddUAsset()
    {
       // The asset panel, the boot background and the guide window below all use 0 as the Create
       // argument. InitAssetUI builds the first two.
       uAsset = RgCreator.Create<UAsset>(this, 0);
       uAsset.Init(this);
    }

     public void RemoveUAsset()
    {
       uAsset = UtilG.Destory<UAsset>(uAsset);
    }

     public void UpdateUAsset()
    {
       RemoveUAsset();
       AddUAsset();
    }
    /// ////////////////UWinFriend///////
        public void AddUWinFriend()
       {
          uWinFriend = RgCreator.Create<UWinFriend>(this, 700);
          uWinFriend.Init(this);
       }
   
        public void RemoveUWinFriend()
       {
          uWinFriend = UtilG.Destory<UWinFriend>(uWinFriend);
       }
   
        public void UpdateUWinFriend()
       {
          RemoveUWinFriend();
          AddUWinFriend();
       }
       /// ////////////////UWinChat///////
        public void AddWinChat()
       {
          uWinChat = RgCreator.Create<UWinChat>(this, 700);
          uWinChat.Init(this);
       }
   
        public void RemoveWinChat()
       {
          uWinChat = UtilG.Destory<UWinChat>(uWinChat);
       }
   
        public void UpdateWinChat()
       {
          RemoveWinChat();
          AddWinChat();
       }
   
        public void AddWinFightSet()
       {
          uWinFightSet = RgCreator.Create<UWinFightSet>(this, 700);
          uWinFightSet.Init(this);
       }
   
        public void RemoveWinFightSet()
       {
          uWinFightSet = UtilG.Destory<UWinFightSet>(uWinFightSet);
       }
   
        public void UpdateWinFightSet()
       {
          RemoveWinFightSet();
          AddWinFightSet();
       }
       
        
       
        public void AddUBootBg()
       {
          uBootBg = RgCreator.Create<UBootBg>(this, 0);
          uBootBg.Init(this);
       }
   
        public void RemoveUBootBg()
       {
          uBootBg = UtilG.Destory<UBootBg>(uBootBg);
       }
   
        public void UpdateUBootBg()
       {
          RemoveUBootBg();
          AddUBootBg();
       }
       
       /// ////////////////GuideBeforeBattle///////
        public void AddUWinGuide()
       {
          uWinGuide = RgCreator.Create<UWinGuide>(this, 0);
          uWinGuide.Init(this);
       }
   
        public void RemoveUWinGuide()
       {
          uWinGuide = UtilG.Destory<UWinGuide>(uWinGuide);
       }
   
        public void UpdateUWinGuide()
       {
          RemoveUWinGuide();
          AddUWinGuide();
       }
    
        /// ////////////////UWinFriendDef///////
        public void AddUWinFriendDef()
       {
          uWinFriendDef = RgCreator.Create<UWinFriendDef>(this, 700);
          uWinFriendDef.Init(this);
       }
   
        public void RemoveWinFriendDef()
       {
          uWinFriendDef = UtilG.Destory<UWinFriendDef>(uWinFriendDef);
       }
   
        public void UpdateWinFriendDef()
       {
          RemoveWinFriendDef();
          // The Add method here carries a U prefix that the Remove and Update names lack; search
          // for AddUWinFriendDef when tracing where this panel is created.
          AddUWinFriendDef();
       }
    /// ////////////////UFriendVisit///////
        public void AddFriendVisit()
       {
          uFriendVisit = RgCreator.Create<UFriendVisit>(this, 200);
          uFriendVisit.Init(this);
       }
   
        public void RemoveFriendVisit()
       {
          uFriendVisit = UtilG.Destory<UFriendVisit>(uFriendVisit);
       }
   
        public void UpdateFriendVisit()
       {
          RemoveFriendVisit();
          AddFriendVisit();
       }
    /// ////////////////UWinActivity///////
        public void AddWinActivity()
       {
          uWinActivity = RgCreator.Create<UWinActivity>(this, 300);
          uWinActivity.Init(this);
       }
   
        public void RemoveWinActivity()
       {
          uWinActivity = UtilG.Destory<UWinActivity>(uWinActivity);
       }
   
        public void UpdateWinActivity()
       {
          RemoveWinActivity();
          AddWinActivity();
       }
       
    /// ////////////////UWinOnlineAward///////
        public void AddWinOnlineAward()
       {
          uWinOnlineAward = RgCreator.Create<UWinOnlineAward>(this, 300);
          uWinOnlineAward.Init(this);
       }
   
        public void RemoveWinOnlineAward()
       {
          uWinOnlineAward = UtilG.Destory<UWinOnlineAward>(uWinOnlineAward);
       }
   
        public void UpdateWinOnlineAward()
       {
          RemoveWinOnlineAward();
          AddWinOnlineAward();
       }
       
       /// ////////////////UWinServerAward///////
        public void AddWinServerAward()
       {
          uWinServerAward = RgCreator.Create<UWinServerAward>(this, 300);
          uWinServerAward.Init(this);
       }
   
        public void RemoveWinServerAward()
       {
          uWinServerAward = UtilG.Destory<UWinServerAward>(uWinServerAward);
       }
   
        public void UpdateWinServerAward()
       {
          RemoveWinServerAward();
          AddWinServerAward();
       }
       
     /// ////////////////UWinActivityNotice///////
        public void AddWinActivityNotice()
       {
          uWinActivityNotice = RgCreator.Create<UWinActivityNotice>(this, 300);
          uWinActivityNotice.Init(this);
       }
   
        public void RemoveWinActivityNotice()
       {
          uWinActivityNotice = UtilG.Destory<UWinActivityNotice>(uWinActivityNotice);
       }
   
        public void UpdateWinActivityNotice()
       {
          RemoveWinActivityNotice();
          AddWinActivityNotice();
       }
    
    /// ////////////////UWinZhaocaimao///////
        public void AddWinZhaocaimao()
       {
          uWinZhaocaimao = RgCreator.Create<UWinZhaocaimao>(this, 300);
          uWinZhaocaimao.Init(this);
       }
   
        public void RemoveWinZhaocaimao()
       {
          uWinZhaocaimao = UtilG.Destory<UWinZhaocaimao>(uWinZhaocaimao);
       }
   
        public void UpdateWinZhaocaimao()
       {
          RemoveWinZhaocaimao();
          AddWinZhaocaimao();
       }
       /// ////////////////UWinFirstPay///////
        public void AddWinFirstPay()
       {
          uWinFirstPay = RgCreator.Create<UWinFirstPay>(this, 300);
          uWinFirstPay.Init(this);
       }
   
        public void RemoveWinFirstPay()
       {
          uWinFirstPay = UtilG.Destory<UWinFirstPay>(uWinFirstPay);
       }
   
        public void UpdateWinFirstPay()
       {
          RemoveWinFirstPay();
          AddWinFirstPay();
       }
        /// ////////////////UWinVip///////
        public void AddWinVip()
       {
          uWinVip = RgCreator.Create<UWinVip>(this, 300);
          uWinVip.Init(this);
       }
   
        public void RemoveWinVip()
       {
          uWinVip = UtilG.Destory<UWinVip>(uWinVip);
       }
   
        public void UpdateWinVip()
       {
          RemoveWinVip();
          AddWinVip();
       }
        /// ////////////////UWinYuShenTan///////
        public void AddWinYuShenTan()
       {
          uWinYuShenTan = RgCreator.Create<UWinYuShenTan>(this, 300);
          uWinYuShenTan.Init(this);
       }
   
        public void RemoveWinYuShenTan()
       {
          uWinYuShenTan = UtilG.Destory<UWinYuShenTan>(uWinYuShenTan);
       }
   
        public void UpdateWinYuShenTan()
       {
          RemoveWinYuShenTan();
          AddWinYuShenTan();
       }
       
        /// ////////////////UWinPetFuseAndResolveMes///////
        public void AddWinPetFuseAndResolveMes()
       {
          uWinPetFuseAndResolveMes = RgCreator.Create<UWinPetFuseAndResolveMes>(this, 300);
          uWinPetFuseAndResolveMes.Init(this);
       }
   
        public void RemoveWinPetFuseAndResolveMes()
       {
          uWinPetFuseAndResolveMes = UtilG.Destory<UWinPetFuseAndResolveMes>(uWinPetFuseAndResolveMes);
       }
   
        public void UpdateWinPetFuseAndResolveMes()
       {
          RemoveWinPetFuseAndResolveMes();
          AddWinPetFuseAndResolveMes();
       }
       
       
       
       
         /// ////////////////UPetResolve///////
        public void AddPetResolve()
       {
          uWinPetResolve = RgCreator.Create<UWinPetResolve>(this, 300);
          uWinPetResolve.Init(this);
       }
   
        public void RemoveWinPetResolve()
       {
          uWinPetResolve = UtilG.Destory<UWinPetResolve>(uWinPetResolve);
       }
   
        public void UpdateWinPetResolve()
       {
          RemoveWinPetResolve();
          // The Update calls AddPetResolve, whose name drops the Win that RemoveWinPetResolve
          // keeps. UpdateWinPetFuse likewise calls AddPetFuse.
          AddPetResolve();
       }
       /// ////////////////UPetFuse///////
        public void AddPetFuse()
       {
          uWinPetFuse = RgCreator.Create<UWinPetFuse>(this, 300);
          uWinPetFuse.Init(this);
       }
   
        public void RemoveWinPetFuse()
       {
          uWinPetFuse = UtilG.Destory<UWinPetFuse>(uWinPetFuse);
       }
   
        public void UpdateWinPetFuse()
       {
          RemoveWinPetFuse();
          AddPetFuse();
       }
       
       /// ////////////////UWinPetCollection///////
        public void AddWinPetCollection()
       {
          uWinPetCollection = RgCreator.Create<UWinPetCollection>(this, 400);
          uWinPetCollection.Init(this);
       }
   
        public void RemoveWinPetCollection()
       {
          uWinPetCollection = UtilG.Destory<UWinPetCollection>(uWinPetCollection);
       }
   
        public void UpdateWinPetCollection()
       {
          RemoveWinPetCollection();
          AddWinPetCollection();
       }
       
       /// ////////////////UWinShiLianTa///////
        public void AddWinShiLianTa()
       {
          uWinShiLianTa = RgCreator.Create<UWinShiLianTa>(this, 300);
          uWinShiLianTa.Init(this);
       }
   
        public void RemoveWinShiLianTa()
       {
          uWinShiLianTa = UtilG.Destory<UWinShiLianTa>(uWinShiLianTa);
       }
   
        public void UpdateWinShiLianTa()
       {
          RemoveWinShiLianTa();
          AddWinShiLianTa();
       }
       
       
       /// ////////////////UWinShiLianTaMes///////
        public void AddWinShiLianTaMes()
       {
          uWinShiLianTaMes = RgCreator.Create<UWinShiLianTaMes>(this, 300);
          uWinShiLianTaMes.Init(this);
       }
   
        public void RemoveWinShiLianTaMes()
       {
          uWinShiLianTaMes = UtilG.Destory<UWinShiLianTaMes>(uWinShiLianTaMes);
       }
   
        public void UpdateWinShiLianTaMes()
       {
          RemoveWinShiLianTaMes();
          AddWinShiLianTaMes();
       }
       
       
        /// <summary>
        /// AddWinFormation is private, so code outside this class can create the formation window
        /// only through UpdateWinFormation, which always runs RemoveWinFormation first.
        /// </summary>
        private void AddWinFormation()
       {
          uWinFormation = RgCreator.Create<UWinFormation>(this, 300);
          uWinFormation.Init(this);
       }
   
        public void RemoveWinFormation()
       {
          uWinFormation = UtilG.Destory<UWinFormation>(uWinFormation);
       }
   
        public void UpdateWinFormation()
       {
          RemoveWinFormation();
          AddWinFormation();
       }
    
    
         /// ////////////////公告///////
        public void AddWinNotice()
       {
          // Built during InitLogicUI through UpdateWinNotice unless the SDK id check skips it.
          uWinNotice = RgCreator.Create<UWinNotice>(this, 300);
          uWinNotice.Init(this);
       
       }
   
        public void RemoveWinNotice()
       {
          uWinNotice = UtilG.Destory<UWinNotice>(uWinNotice);
       }
   
        public void UpdateWinNotice()
       {
          RemoveWinNotice();
          AddWinNotice();
       }
   
    
     /// ////////////////看广告///////
        public void AddWinAd()
       {
          // The ad window, preview unit, short-term activity and blessing windows use 600 as the
          // Create argument.
          uWinAd = RgCreator.Create<UWinAd>(this, 600);
          uWinAd.Init(this);
       
       }
   
        public void RemoveWinAd()
       {
          uWinAd = UtilG.Destory<UWinAd>(uWinAd);
       }
   
        public void UpdateWinAd()
       {
          RemoveWinAd();
          AddWinAd();
       }
   
    
    
    
    
     /// ////////////////////预览单位///////////////////
        public void AddPreviewUnit()
       {
          uPreviewUnit = RgCreator.Create<UPreviewUnit>(this, 600);
          uPreviewUnit.Init(this);
       }
       
       
       public void RemovePreviewUnit()
      {
         uPreviewUnit = UtilG.Destory<UPreviewUnit>(uPreviewUnit);
      }
    
      public void UpdatePreviewUnit()
       {
          RemovePreviewUnit();
          AddPreviewUnit();
       }
       
       /////////////////////////////////短线活动////////////////////////////
       
        public void AddShortTermActivity(int _actionCode = 0) 
       {
          // Only this panel's Init takes an extra argument. _actionCode is forwarded unchanged and
          // defaults to 0 when the caller passes none.
          uWinShortTermActivity = RgCreator.Create<UWinShortTermActivity>(this, 600);
          uWinShortTermActivity.Init(this ,_actionCode); 
       }
       
       
       
        public void RemoveShortTermActivity()
      {
         uWinShortTermActivity = UtilG.Destory<UWinShortTermActivity>(uWinShortTermActivity);
      }
    
       public void UpdateShortTermActivity(int _actionCode = 0)
       {
          RemoveShortTermActivity();
          // The code is passed to the new instance, so a rebuild with no argument gives it 0
          // rather than the previous code.
          AddShortTermActivity(_actionCode);
       }
       
       
    
      //////////////////////////////////////祈福活动////////////////////////////
        public void AddWinMikoBlessing() 
       {
          uWinMikoBlessing = RgCreator.Create<UWinMikoBlessing>(this, 600);
          uWinMikoBlessing.Init(this); 
       }
       
        public void RemoveWinMikoBlessing()
      {
         uWinMikoBlessing = UtilG.Destory<UWinMikoBlessing>(uWinMikoBlessing);
      }
    
       public void UpdateWinMikoBlessing()
       {
          RemoveWinMikoBlessing();
          AddWinMikoBlessing();
       }
       
       
    
    
       
    ///////////////////////////////////////////////////////////////////更新fly/////////////////////////    
    
     public void UpdateCollectTween(Cf.ItemKindEnum _kind , Vector3 _worldPos, int _addNum = 0)
       {
          // Only Gem and Gold produce an animation; any other kind falls to default and does
          // nothing. A null label is passed, so the finishing callback in ShowAddDropTwo refreshes
          // no counter. Example: Gold with _addNum 30 shows the icon returned for id 2002 next to
          // the text 30.
          switch (_kind)
         {
            case Cf.ItemKindEnum.Gem:
            ShowAddDropTwo(this, null, _worldPos, UtilUI.GetPngByIdSmall(2001), _addNum, Cf.ItemKindEnum.Gem);
             break;
            case Cf.ItemKindEnum.Gold:
            ShowAddDropTwo(this, null, _worldPos, UtilUI.GetPngByIdSmall(2002), _addNum, Cf.ItemKindEnum.Gold);
             break;
            default:
             break;
         }
       } 


     /// <summary>
     /// Spawns a small container at the screen point of _worldPos holding an icon and the added
     /// amount. It moves the container with a position tween, starts a fade after one second and
     /// destroys the container when the move ends. If _numLabel is given, the label is then set
     /// from Dt.inst.dCub.g for Gem or Dt.inst.dCub.s for Gold.
     /// </summary>
     public void ShowAddDropTwo(RgContainer _parent, RgLabel _numLabel , Vector3 _worldPos , string dropIconName, int addNum, Cf.ItemKindEnum type = Cf.ItemKindEnum.Gem)
    {
      UtilG.Log("UMain ShowAddDropTwo addNum = "+addNum+", _worldPos = "+_worldPos+", type = "+type);
       
       if(type == Cf.ItemKindEnum.Gem)
      {
         // The sound path depends on type. For a type other than Gem or Gold no sound plays, but
         // the animation still runs, and the label is left untouched at the end.
         Sound.instance.Play("internalSound/Effect/main_shuijing_collect");
      } 
      else if (type == Cf.ItemKindEnum.Gold) 
      {
         Sound.instance.Play("internalSound/Effect/main_golden_collect");
      }
      // WorldToScreenPoint returns a Vector3, and assigning it to a Vector2 drops its z value.
      // NGUIMath.ScreenToPixels then turns the screen point into pixel coordinates relative to
      // _parent.tf, which is where the container is placed.
      Vector2 _pos = Cam.instance.cameraScene.WorldToScreenPoint(  _worldPos );
      Vector2 _pixels = NGUIMath.ScreenToPixels(_pos, _parent.tf);
      RgContainer tShowCont = RgCreator.CreateContainer(_parent, "tShowCont", _pixels.x, _pixels.y, 0, 0.0f);
      RgSprite _icon = RgCreator.CreateSprite(tShowCont, "internalNGUI/Atlas/Base/Base", dropIconName , -20, 3, 0, UIWidget.Pivot.Center, 0f);
      _icon.SetScale(1f);
      // Concatenating string.Empty converts the count to text, so addNum 25 gives "25" and a
      // negative amount keeps its minus sign.
      RgLabel _addNumLabel = RgCreator.CreateText(tShowCont, addNum + string.Empty,22f, 0,  22,44, UIWidget.Pivot.Left, 0.0f, 0xFAECBBFFu);
      _addNumLabel.SetOutline( Color.black , 2f, 2f);
      // The tween reference is kept because its onFinished list drives the cleanup below.
      TweenPosition _tp = tShowCont.SetTweenPos(0, 100, 1f, UITweener.Style.Once);
       // The fade is registered on the container itself, so it starts one second after creation.
       tShowCont.RegisterDelay(delegate()
      {
         tShowCont.SetTweenTowardAlpha(0f, 0.5f, UITweener.Style.Once);
      }, 1f);
      // The final true argument registers the handler as one-shot with NGUI's EventDelegate, so it
      // is removed after its first run.
      EventDelegate.Add(_tp.onFinished, delegate()
      {
         
         tShowCont = UtilG.Destory<RgContainer>(tShowCont);
        // UpdateCollectTween passes null here, so its drops only animate. A caller that passes a
        // label sees it refreshed after the animation from the Dt.inst.dCub values, not by adding
        // addNum to the shown text.
        if(_numLabel != null)
       {
         if(type == Cf.ItemKindEnum.Gem)
        {
           _numLabel.Text = Dt.inst.dCub.g + string.Empty;
        }
        else if (type == Cf.ItemKindEnum.Gold) 
        {
           _numLabel.Text = Dt.inst.dCub.s + string.Empty;
        }
       }
      }, true);
    }

     /// <summary>
     /// Tears down the home screen panels. The camera move is skipped when Cam.instance.cameraScene
     /// is null.
     /// </summary>
     public void RemoveInitial()
    {
       RemoveHomeInfo();
       RemoveHomeMenu();
       if(Cam.instance.cameraScene != null)
      {
         Cam.instance.MoveOutCameraScene(false);
      }
    }

     /// <summary>
     /// Rebuilds home info and menu and moves the scene camera with true. The marquee is created,
     /// and Cf.IS_SHOWRUNHORSE_FORMAP set to true, only when uRunHorse is null; an existing marquee
     /// is kept as it is.
     /// </summary>
     public void UpdateInitial(bool _isGuide = false)
    {
       if(uRunHorse == null)
      {
         Cf.IS_SHOWRUNHORSE_FORMAP = true;
         UpdateRunHorse();
      }
       UpdateHomeInfo();
       UpdateHomeMenu();
       Cam.instance.MoveOutCameraScene(true);
    }
	}
}

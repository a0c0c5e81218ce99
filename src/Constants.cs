/*
 * Collects the fixed values that tie the game to an Android ad and analytics layer: an app ID and
 * channel label, ad slot IDs, Java class and method names, callback names, and integer codes for
 * the kind of ad or service a callback reports on. Every member is a const, so each value is
 * compiled into the code that reads it.
 */
using UnityEngine;


/// <summary>
/// The class is not static, but every member is const and is reached through the type name.
/// </summary>
public class Constants
{
    //成长无忧
    public const string TD_APPID = "YOUR_TALKINGDATA_APP_ID";

    public const string TD_CHANNEL = "示例渠道";

    public const string FULLVIDEO_AD_PAUSE = "YOUR_FULLVIDEO_PAUSE_AD_ID";  // 全屏暂停

    public const string SpalshAdPostion = "YOUR_SPLASH_AD_ID";           // 开屏

    public const string BANNER_AD_POSTION = "YOUR_BANNER_AD_ID";         // 横幅-banner

    public const string INTERT_SOUND_AD_POSTION = "YOUR_INTERSTITIAL_SOUND_AD_ID";   //插屏广告-音效
    /// <summary>
    /// The colour-change, restart and next-level interstitial slots share one string, so a switch
    /// cannot use two of them as case labels, and a received ID cannot show which of the three it
    /// came from.
    /// </summary>
    public const string INTERT_COLOR_AD_POSTION = "YOUR_INTERSTITIAL_AD_ID";   //插屏-换色
    public const string INTERT_RESTART_AD_POSTION = "YOUR_INTERSTITIAL_AD_ID"; //插屏广告-重播
    public const string INTERT_LEVELNEXT_AD_POSTION = "YOUR_INTERSTITIAL_AD_ID";   //插屏-下一关

    /// <summary>
    /// The failure, victory and failure-reward full-screen slots also share one string, so the same
    /// limit applies to them.
    /// </summary>
    public const string FULLAD_FAILED_AD_POSTION = "YOUR_FULLSCREEN_AD_ID";      // 全屏-失败页

    public const string FULLAD_SUCESS_AD_POSTION = "YOUR_FULLSCREEN_AD_ID";      // 全屏-胜利页

    public const string FULLAD_FAILED_AD_POSTION_GAILV = "YOUR_FULLSCREEN_AD_ID";     // 全屏-失败后获得奖励

    public const string FULLAD_PAUSE_AD_POSTION = "YOUR_FULLSCREEN_PAUSE_AD_ID";       //全屏-暂停页

    public const string REWARD_LEVEL_AD_POSTION = "YOUR_REWARDED_LEVEL_AD_ID";   //激励式视频-关卡页广告位

    //------------安卓接口调用常量--------------------------------------
    public const string JAVA_CLASS = "com.changwansk.sdkwrapper.SDKWrapper";
    public const string JAVA_CLASS_HELPER = "com.changwan.game.Helper";


    //-----------------------------------------------------------------

    //    -----------Java调用Unity回调函数--------------
    public const string JAVA_CALLBAK_FUNCTION_ON_AD_FAILED = "onAdFailed";        // 请求广告失败回调
    public const string JAVA_CALLBAK_FUNCTION_ON_AD_SUCCESS = "onAdSuccess";      // 请求广告成功回调
    public const string JAVA_CALLBAK_FUNCTION_ON_AD_REWARD = "onRewardedAdVideoComplete";  //激励视频播放完成
    public const string JAVA_CALLBAK_FUNCTION_NO_AD_BANNERCLOSE = "BannerClose";      //没有广告时的banner关闭回调用t(java端banner自己加载的不回调)
    public const string JAVA_CALLBAK_FUNCTION_GET_SHOWBOXTIME = "showBoxTime";        //java获取盒子插屏显示时间回调(java端banner自己加载的不回调)

    // -----------Unity 调用Java的方法名-------------

    public const string JAVA_FUNCTION_INIT_SDK = "initSDK";   // android设置类名，main, view

    public const string JAVA_FUNCTION_GAME_OBJECT = "";

    /// <summary>
    /// This is the name of the Unity method that Java calls back.
    /// </summary>
    public const string JAVA_FUNCTION_ON_JAVA_CALL_BACK = "OnJavaCallback";     // 回调Unity的方法 静态

    public const string JAVA_FUNCTION_SHOW_BANNER = "showBannerAd";     // 展示Banner广告

    public const string JAVA_FUNCTION_SHOW_INTERSTITIAL = "showInterstitialAd";        // 展示全屏广告

    public const string JAVA_FUNCTION_SHOW_REWARD = "showRewardedAd";       // 展示激励视频

    public const string JAVA_FUNCTION_SHOW_FULLREWARD = "showFullscreenAd"; // 展示全屏视频

    public const string JAVA_FUNCTION_LOGIN = "login";          // SDK登录

    public const string JAVA_FUNCTION_EXIT_GAME = "exitGame";   //退出游戏

    public const string JAVA_FUNCTION_SHOW_XINXILIU = "showXinXiLiuAd"; //信息流广告

    public const string JAVA_FUNCTION_SHOW_NATIVE = "showNativeAd";       // 展示原生模板广告

    public const string JAVA_FUNCTION_HIDE_NATIVE = "hideNativeAd";         // 隐藏原生模板广告





	public const string JAVA_HELPER_SHOW_BANNER = "showBannerAdView";//显示banner广告视图
	public const string JAVA_HELPER_HIDE_BANNER = "hideBanner";		//隐藏banner广告视图
	public const string JAVA_FUNCTION_SHOW_BANNERVIEW = "hideBannerAd"; //隐藏banner
	public const string JAVA_FUNCTION_SHOW_BANNERDIEENABLEVIEW = "displayBannerAd";         // 显示banner

	/// <summary>
	/// This is the Java method that returns the box interstitial's display time.
	/// </summary>
	public const string JAVA_FUNCTION_GET_SHOWBOXPANELTIME = "getShowIntersTime";        //unity调用java方法-获取盒子插屏显示时间


	// java回调Unity传递的参数
	public const int CALLBACK_OBJ_BANNER = 0;	   // Banner
    /// <summary>
    /// Codes 0 to 5 are distinct and in sequence, so any other received value matches none of them.
    /// </summary>
    public const int CALLBACK_OBJ_INTERSTITIAL = 1; // 全屏广告
    public const int CALLBACK_OBJ_REWARD = 2;       // 激励视频
    public const int CALLBACK_OBJ_SPLASH = 3;       // 开屏广告
    public const int CALLBACK_OBJ_PERMISSION = 4;        // 权限申请
    public const int CALLBACK_OBJ_GAMECENTER = 5; // 个人中心


}

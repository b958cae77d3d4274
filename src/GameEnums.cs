/// <summary>
/// Enumerations that the game shares: game state, device quality, button and ad states, background
/// and effect sound sources, and character animation states, which AIHandler and AIAnimationHandler
/// pass between them to switch a character's state.
/// </summary>
public enum eGameState { None }

public enum eDEVICEQUALITY { Low, Medium, HighEnd }

public enum eBUTTON_CALL_STATE { None, AdsState, PromoCode, ResumeVideoAds, CoinVideoAds, Discount, NoAds, UnlockAllLevels, UnlockAllUpgrades, UnlockAllLevelsAndUpgrades, MoreGames, FBShare, Rate, GiftBox, YouTubeSubscribe, SignIn, ShowAchievement, ShowLeaderboard, SubmitScore, SubmitAchievement, SubscribeToUnlock }

public enum eADS_STATE { GamePlay, LevelComplete, LevelFailed, Menu, ResumePage, LevelSelection, Pause }

public enum eVIDEO_ADS_STATE { ResumeGame }

// A value indexes SoundsHandler._BGSounds.
public enum eBGSoundSource { NOSound, GamePlay, Menu }

public enum eEffectSoundSource { Button, LevelFail, LevelComplete, Carchange, Crash, hit }

public enum eANIMATIONSTATE { Idle, Walk, Run, Dead, ShootPlayer, KneeDown }

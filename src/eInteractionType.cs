/// <summary>
/// Requests sent to the phone's native side; the number of each is the request code it receives.
/// </summary>
public enum eInteractionType
{
    eHIDE_BANNER_AD,
    eSHOW_BANNER_BOTTOM_AD,
    eSHOW_FULL_SCREEN_AD,
    eSHOW_RATE_POPUP,
    eSUBMIT_SCORE,
    eSHARE_SOCIAL,
    eSHOW_SCORE,
    eMORE_GAMES
}

/// <summary>
/// Indicates the account in use.
/// </summary>
public enum GameAccount
{
    /// <summary>
    /// Account of oxo game to show our apps
    /// </summary>
    OXO,
    /// <summary>
    /// Studio account to show our apps
    /// </summary>
    NORBEVIO,
    /// <summary>
    /// Account of oxo3d game to show our apps
    /// </summary>
    OXO3D,
    /// <summary>
    /// Account of HappyBG Game to show our apps
    /// </summary>
    HAPPYBG
};

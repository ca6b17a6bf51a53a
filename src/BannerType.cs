/// <summary>
/// Indicates banner type pass in DMAD.AdSetup()
/// </summary>
public enum BannerType
{
   /// <summary>
   /// this banner type is normal std banner
   /// </summary>
   BANNER,
   /// <summary>
   /// Requires atleast width of 300 Points
   /// </summary>
   MEDIUM_RECTANGLE,
   /// <summary>
   /// Requires atleast widht of 300 Points
   /// </summary>
   IAB_BANNER,
   /// <summary>
   /// Requires atleast widht of 728 points
   /// </summary>
   LEADERBOARD,
   /// <summary>
   /// if on Screen density is greater than 720 dp then this banner type
   /// is calculated automatically else it is Banner
   /// </summary>
   SMART_BANNER

}

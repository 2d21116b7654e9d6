/*
 * Holds fixed values for the FoV setup widget: action menu ids, the default mirror settle time,
 * angle and rotation limits, the per-image time default and bounds, and the starting parameters of
 * four preset images.
 */
namespace FoVSetup.Utils
{
  public static class FovSetupConstants
  {
    // widget action menu
    public const int ActionMenuIdSettings = 10;
    public const int ActionMenuIdFullScreenMode = 11;

    // widget constants
    public const int MirrorSettleTime = 40;
    public const double AngleMin = -1;
    public const double AngleMax = 1;
    public const double RotationMin = -180;
    public const double RotationMax = 180;

    // timings
    public const int TimePerImage = 5000;
    public const double TimePerImageMin = 100;
    public const double TimePerImageMax = 60000;

    // image constants
    public static class Image0
    {
      /// <summary>
      /// The four presets raise focal power in steps of 0.5, from -0.5 up to 1.0, and set both
      /// angles to ±0.25, one preset for each sign combination, all within AngleMin..AngleMax;
      /// rotation stays 0.
      /// </summary>
      public const float FocalPower = -0.5f;
      public const float AngleX = -0.25f;
      public const float AngleY = 0.25f;
      public const float Rotation = 0.0f;
    }

    public static class Image1
    {
      public const float FocalPower = 0.0f;
      public const float AngleX = 0.25f;
      public const float AngleY = 0.25f;
      public const float Rotation = 0.0f;
    }

    public static class Image2
    {
      public const float FocalPower = 0.5f;
      public const float AngleX = -0.25f;
      public const float AngleY = -0.25f;
      public const float Rotation = 0.0f;
    }

    public static class Image3
    {
      public const float FocalPower = 1.0f;
      public const float AngleX = 0.25f;
      public const float AngleY = -0.25f;
      public const float Rotation = 0.0f;
    }
  }
}

/// <summary>
/// Per-platform switches made up of one effect-level query and seven yes-or-no feature checks.
/// </summary>
public interface IPlatformConfig
{
  bool IsHighEffect();

  bool NeedFeatureVideoH265();

  bool NeedFeatureBgm();

  bool NeedFeatureLocalVideo();

  bool NeedFeatureVip();

  bool NeedFeatureCardHoverAnimation();

  bool NeedFeatureCardHoverVideoPlay();

  bool NeedFeatureCinemaVideoPlayingLight();
}

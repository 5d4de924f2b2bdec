/*
 * Player state and media kind enums; `MediaState` starts at `NONE = -1`, so `INIT` is 0.
 */
namespace dvrplayer
{
  public enum MediaState
  {
    NONE = -1,
    INIT,
    PREPARED,
    ISPLAYING,
    PAUSE,
    START,
    STOP
  }

  public enum MediaType
  {
    VIDEO_3D,
    VIDEO_PANO
  }
}

/// <summary>
/// When a joint item steps: each frame on scaled time, each fixed step, or each frame on unscaled time.
/// Global, so that files importing both DG.Tweening and JointItems reach this one.
/// </summary>
public enum UpdateType
{
    Update,
    Fixed,
    IgnoreTimeScale
}

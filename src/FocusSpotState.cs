/// <summary>
/// The stages of SceneLoader's spot: a PRE stage lasts one frame before FOCUS (closing) or UNFOCUS
/// (opening), and NONE follows once the duration has run.
/// </summary>
public enum FocusSpotState
{
	NONE,
	PREFOCUS,
	FOCUS,
	PREUNFOCUS,
	UNFOCUS
}

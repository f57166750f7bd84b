/// <summary>
/// Scale tweens: window show, window hide, and the element pulse, which takes the default curve.
/// </summary>
public enum ETweenType
{
	window_show,
	window_hide,
	elemet_win
}

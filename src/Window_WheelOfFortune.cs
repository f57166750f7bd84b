/// <summary>
/// Wheel-of-fortune window with shadow alpha 0.88, banners allowed, and an empty OnBack so the back
/// action does nothing.
/// </summary>
public class Window_WheelOfFortune : WindowBase
{
	internal override float get_shadow_alfa() {
		return 0.88f;
	}

	public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_wheel_fortune;
	}

	internal override bool CanShowBanner()
	{
		return true;
	}

	public override void OnBack(){
	}
}
